/*
 * Sends an event, user and object ID as a form POST to a URL held in a database, logging each
 * stage to the Windows Application event log. DoPush works in a fixed order: it ensures the log
 * source exists, validates the IDs, reads the SQL Server host, user and Base64-encoded password
 * from the current user's registry, reads the target URL from a variables table, and then posts
 * the IDs. Each stage that fails writes an error entry and returns false, so a stage runs only
 * after every earlier one succeeded. Push wraps DoPush and turns a false result into an error
 * dialog.
 */
using System;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DriverWebPush
{
    public static class PushSender
    {
        /// <summary>
        /// Every entry this class writes uses this source, which is registered under the
        /// Application log on first use.
        /// </summary>
        private static readonly string EventLogSource = "MeldenixMS.DriverWebPush";
        
        /// <summary>
        /// Returns true only when the POST completes without an exception; every earlier failure
        /// returns false after logging, except a failure to register the log source.
        /// </summary>
        public static bool DoPush(int AEventID, int AUserID, int AObjectID)
        {
            // Checking or creating an event source needs rights that a normal user may lack; without
            // them there is no log to write to, so the push ends in false.
            try
            {
                if (!EventLog.SourceExists(EventLogSource))
                {
                    EventLog.CreateEventSource(EventLogSource, "Application");
                }
            }
            catch (Exception)
            {
                return false;
            }

            // This is written before validation, so each call that gets past the source check
            // leaves at least this entry.
            EventLog.WriteEntry(EventLogSource, "Siunčiama užklausa...", EventLogEntryType.Information);

            // IDs must be positive. For example, an event ID of 0 or -5 stops here with an error
            // entry that includes the rejected value, before the registry or database is touched.
            if (AEventID < 1)
            {
                EventLog.WriteEntry(EventLogSource, string.Format("EventID reikšmė yra neteisinga. Reikšmė: {0}.", AEventID), EventLogEntryType.Error);
                return false;
            }
            if (AUserID < 1)
            {
                EventLog.WriteEntry(EventLogSource, string.Format("UserID reikšmė yra neteisinga. Reikšmė: {0}.", AUserID), EventLogEntryType.Error);
                return false;
            }
            if (AObjectID < 1)
            {
                EventLog.WriteEntry(EventLogSource, string.Format("ObjectID reikšmė yra neteisinga. Reikšmė: {0}.", AObjectID), EventLogEntryType.Error);
                return false;
            }

            string dbServer  = string.Empty;
            string dbUser    = string.Empty;
            string dbPasword = string.Empty;
            
            #region Nuskaityti MeldenixMS kliento nustatymus iš registrų
            
            try
            {
                // HKCU\Software\SelviDexClient\DBConnection
                
                RegistryKey dbConnection = Registry.CurrentUser.OpenSubKey(Path.Combine("Software", "SelviDexClient", "DBConnection"));

                // Missing values default to an empty string instead of null, so the whitespace
                // check below rejects them.
                object serverObject   = dbConnection.GetValue("Host"    , string.Empty, RegistryValueOptions.None);
                object userObject     = dbConnection.GetValue("UserName", string.Empty, RegistryValueOptions.None);
                object paswordObject  = dbConnection.GetValue("Password", string.Empty, RegistryValueOptions.None);
                dbConnection.Close();

                dbServer  = serverObject.ToString();
                dbUser    = userObject.ToString();
                dbPasword = paswordObject.ToString();

                if (string.IsNullOrWhiteSpace(dbServer) || string.IsNullOrWhiteSpace(dbUser) || string.IsNullOrWhiteSpace(dbPasword))
                {
                    EventLog.WriteEntry(
                        source  : EventLogSource, 
                        message : "Viena ar kelios reikšmės, nuskaitytos iš MeldenixMS kliento registrų, yra tuščios.",
                        type    : EventLogEntryType.Error
                        );
                    return false;
                }

                // The stored password is Base64 text. Invalid Base64 throws a FormatException that
                // the catch logs, and the decoded bytes are read as ASCII, so bytes above 127 turn
                // into '?'.
                byte[] passwordData = Convert.FromBase64String(dbPasword);
                dbPasword = Encoding.ASCII.GetString(passwordData);
            }
            catch (Exception ex)
            {
                EventLog.WriteEntry(
                    source  : EventLogSource, 
                    message : string.Format("Įvyko klaida bandant nuskaityti MeldenixMS kliento nustatymus iš registrų. Klaida:{0}", ex.Message), 
                    type    : EventLogEntryType.Error
                );
                return false;
            }

            #endregion

            #region Nuskaityti apsileidimo nustatymus iš DB

            string  driverWebPushURL    = string.Empty;
            bool    useHTTPSCertificate = false;

            // The builder quotes the values it is given, so characters such as ';' in the password
            // cannot break the connection string syntax.
            var dbConnStringBuilder = new SqlConnectionStringBuilder();
            dbConnStringBuilder.DataSource     = dbServer;
            dbConnStringBuilder.InitialCatalog = "davp";
            dbConnStringBuilder.UserID         = dbUser;
            dbConnStringBuilder.Password       = dbPasword;
            // A two-second connect timeout makes an unreachable server fail fast instead of
            // blocking the caller.
            dbConnStringBuilder.ConnectTimeout = 2;
            string dbConnString = dbConnStringBuilder.ConnectionString;

            // Only the first returned row is read, and the query has no ORDER BY, so if several
            // rows share this title, the server decides which one is used.
            string query =
                @"SELECT [text], [val1], [val2], [val3] FROM davp.dbo.variables WHERE [title] = 'DriverWebPush'";

            using (var conn = new SqlConnection(dbConnString))
            using (var sqlCmd = new SqlCommand(query, conn))
            {
                try
                {
                    conn.Open();
                    using (var reader = sqlCmd.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            driverWebPushURL    = Convert.IsDBNull(reader["text"]) ? string.Empty : reader["text"].ToString();
                            // This flag is true only for the exact string "Yes"; "yes", NULL or
                            // any other value gives false.
                            useHTTPSCertificate = !Convert.IsDBNull(reader["val1"]) && reader["val1"].ToString() == "Yes";
                        }
                        else
                        {
                            EventLog.WriteEntry(
                                source  : EventLogSource, 
                                message : "Nepavyko nuskaityti duomenų siuntimo nustatymų iš duomenų bazės.", 
                                type    : EventLogEntryType.Error
                            );
                            // Returning from inside the using blocks still disposes the reader,
                            // command and connection.
                            return false;
                        }
                    }
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(
                        source  : EventLogSource, 
                        message : string.Format("Įvyko klaida jungiantis prie duomenų bazės {0}. Klaida:{1}", dbServer, ex.Message), 
                        type    : EventLogEntryType.Error
                    );
                    return false;
                }
            }

            // A NULL text column was mapped to an empty string above, so NULL and blank URLs both
            // stop here.
            if (string.IsNullOrWhiteSpace(driverWebPushURL))
            {
                EventLog.WriteEntry(
                    source  : EventLogSource, 
                    message : "Duomenų bazėje neįrašytas siuntimo adresas.", 
                    type    : EventLogEntryType.Error
                );
                return false;
            }
            
            #endregion

            #region Siunti duomenis į serverį
            // UploadValues sends the collection as an application/x-www-form-urlencoded POST, for
            // example event_id=12&user_id=3&object_id=7. WebClient throws a WebException on a
            // non-success HTTP status, so a rejected request is logged and returns false just like
            // a network error.
            using (var httpClient = new WebClient())
            {
                var requestParametersObj = new NameValueCollection();
                requestParametersObj["event_id"]  = AEventID.ToString();
                requestParametersObj["user_id"]   = AUserID.ToString();
                requestParametersObj["object_id"] = AObjectID.ToString();
                
                try
                {
                    byte[] responsebytes = httpClient.UploadValues(driverWebPushURL, requestParametersObj);
                    // The response is decoded with the system's default ANSI code page.
                    string responsebody = Encoding.Default.GetString(responsebytes);
                }
                catch (Exception ex)
                {
                    EventLog.WriteEntry(
                        source  : EventLogSource, 
                        message : string.Format("Įvyko klaida siunčiant duomenis į http serverį. Klaida:{0}.", ex.Message), 
                        type    : EventLogEntryType.Error
                    );
                    return false;
                }
            }
            #endregion

            EventLog.WriteEntry(
                source  : EventLogSource, 
                message : "Užklausa išsiųsta.", 
                type    : EventLogEntryType.Information
            );

            return true;
        }
        
        /// <summary>
        /// Shows a message box with a fixed text and has no other effect.
        /// </summary>
        public static void LoadMe()
        {
            MessageBox.Show("attach");
        }
        
        /// <summary>
        /// Returns the same value as DoPush. The user sees only a fixed error dialog, so the cause
        /// of a failure has to be looked up in the event log under the source above.
        /// </summary>
        public static bool Push(int AEventID, int AUserID, int AObjectID)
        {
            if (!PushSender.DoPush(AEventID, AUserID, AObjectID))
            {
                MessageBox.Show(
                    "Siunčiant duomenis įvyko klaida."      + Environment.NewLine +
                    "Pakartokite veiksmą."                  + Environment.NewLine +
                    "Jeigu klaida kartojasi, praneškite apie ją administratoriui.",
                    "Klaida", MessageBoxButtons.OK, MessageBoxIcon.Error );
                return false;
            }

            return true;
        }
    }
}
