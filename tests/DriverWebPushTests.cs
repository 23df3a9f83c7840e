/*
 * Tests PushSender.DoPush against a live PostgreSQL database, the current user's registry and an
 * HttpListener, and read each outcome back from the newest event log entry. The constructor writes
 * the connection settings into the registry. It points MONO_EVENTLOG_TYPE at a temp folder. It
 * also stores a loopback URL on a freshly picked port in the variables row's text column. xUnit
 * builds a new instance for every test, so a key deleted or a title renamed by one test is set up
 * again before the next test. Dispose writes fixed text and title values back into the row.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using DriverWebPush;
using Microsoft.Win32;
using Npgsql;
using Xunit;

namespace Tests
{
    /// <summary>
    /// PushSender against the davp database (DriverManager/sql/setup.sh), the Mono registry and
    /// a receiver listening in the test; event log entries are written as files (MONO_EVENTLOG_TYPE).
    /// DoPush is called, as Push only adds the modal error box.
    /// </summary>
    [Collection("SelviDexClient registry")]
    public class DriverWebPushTests : IDisposable
    {
        const string DBConnectionKey = @"Software\SelviDexClient\DBConnection";
        const string Database = "Host=127.0.0.1;Database=davp;Username=davp;Password=davp";
        string FPushUrl;

        public DriverWebPushTests()
        {
            // Mono writes log entries as files under this folder, which is where LastLogEntry
            // later reads them from.
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(Path.GetTempPath(), "DriverWebPushTests-eventlog"));
            RegistryKey key = Registry.CurrentUser.CreateSubKey(DBConnectionKey);
            key.SetValue("Host", "127.0.0.1");
            key.SetValue("UserName", "davp");
            // The password is stored Base64-encoded, so PushSender must decode it before it can
            // connect.
            key.SetValue("Password", Convert.ToBase64String(Encoding.ASCII.GetBytes("davp")));
            key.Close();
            // HttpListener prefixes must end in a slash, hence the trailing slash in the URL.
            FPushUrl = string.Format("http://127.0.0.1:{0}/push/", FreePort());
            SetPushVariable("text", FPushUrl);
        }

        public void Dispose()
        {
            // This also undoes MissingVariablesRowEndsInFalse's rename, because the renamed title
            // still matches SetPushVariable's LIKE pattern.
            SetPushVariable("text", "http://127.0.0.1:8080/push");
            SetPushVariable("title", "DriverWebPush");
        }

        [Fact]
        public void PushWithValidIdsReachesTheReceiver()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(FPushUrl);
            listener.Start();
            // GetContext blocks a pool thread until exactly one request arrives; the body is read
            // in full before the response is closed, so the sender gets its reply.
            Task<string> received = Task.Run(() =>
            {
                HttpListenerContext context = listener.GetContext();
                string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                context.Response.Close();
                return body;
            });

            // The ids 7, 3 and 5 must show up in the form body, in that order, as event_id,
            // user_id and object_id.
            Assert.True(PushSender.DoPush(7, 3, 5));
            Assert.Equal("event_id=7&user_id=3&object_id=5", received.Result);
            Assert.Equal("Užklausa išsiųsta.", LastLogEntry());
            listener.Stop();
        }

        [Fact]
        public void IdBelowOneIsRefusedBeforeTheRegistryIsRead()
        {
            // The key is deleted first, so a registry read would log the registry error instead;
            // the id message therefore proves the id check comes first.
            Registry.CurrentUser.DeleteSubKey(DBConnectionKey);

            Assert.False(PushSender.DoPush(7, 0, 5));
            Assert.Equal("UserID reikšmė yra neteisinga. Reikšmė: 0.", LastLogEntry());
        }

        [Fact]
        public void MissingRegistryKeyEndsInFalse()
        {
            Registry.CurrentUser.DeleteSubKey(DBConnectionKey);

            Assert.False(PushSender.DoPush(7, 3, 5));
            // StartsWith is used because details follow the fixed opening text.
            Assert.StartsWith("Įvyko klaida bandant nuskaityti MeldenixMS kliento nustatymus iš registrų.", LastLogEntry());
        }

        [Fact]
        public void MissingVariablesRowEndsInFalse()
        {
            // The row can no longer be found under its expected title, so DoPush fails with the
            // settings message.
            SetPushVariable("title", "DriverWebPush-removed");

            Assert.False(PushSender.DoPush(7, 3, 5));
            Assert.Equal("Nepavyko nuskaityti duomenų siuntimo nustatymų iš duomenų bazės.", LastLogEntry());
        }

        [Fact]
        public void ReceiverDownEndsInFalse()
        {
            // Nothing listens on the freshly picked port, so the HTTP send fails.
            Assert.False(PushSender.DoPush(7, 3, 5));
            Assert.StartsWith("Įvyko klaida siunčiant duomenis į http serverį.", LastLogEntry());
        }

        [Fact]
        public void EventLogThatCannotBeUsedEndsInFalse()
        {
            // The log's folder lies under a plain file, so the event source can be neither found nor made.
            string file = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("MONO_EVENTLOG_TYPE", "local:" + Path.Combine(file, "eventlog"));

            // No message is checked, since the event log itself cannot be written.
            Assert.False(PushSender.DoPush(7, 3, 5));
            File.Delete(file);
        }

        static int FreePort()
        {
            // Port 0 lets the OS choose a free port; the socket is stopped right away so
            // HttpListener can bind that port.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            int port = ((IPEndPoint)socket.LocalEndpoint).Port;
            socket.Stop();
            return port;
        }

        /// <summary>
        /// Sets a column of the variables row that PushSender reads (found by either title).
        /// </summary>
        static void SetPushVariable(string AColumn, string AValue)
        {
            using (var connection = new NpgsqlConnection(Database))
            using (var command = new NpgsqlCommand("UPDATE dbo.variables SET " + AColumn + " = @value WHERE title LIKE 'DriverWebPush%'", connection))
            {
                connection.Open();
                command.Parameters.AddWithValue("value", AValue);
                command.ExecuteNonQuery();
            }
        }

        static string LastLogEntry()
        {
            EventLogEntryCollection entries = new EventLog("Application").Entries;
            // The newest entry is taken; Trim drops surrounding whitespace before the exact
            // comparisons.
            return entries[entries.Count - 1].Message.Trim();
        }
    }
}
