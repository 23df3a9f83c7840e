/*
 * The static hub every part of the driver manager calls: the log, the settings, the server
 * connection, the database connection string and state, the event this window was opened for and
 * the callbacks that report back on it, the drivers the server allows, and a few shared helpers.
 * The SQL texts live in ManagerClass.Queries.cs.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace DriverManager
{
    public static partial class ManagerClass
    {
        #region Log

        private static object FLogLock = new object();

        /// <summary>
        /// Writes a time-stamped line to DriverManager.log beside the assembly and to the console.
        /// </summary>
        public static void DoLog(string AMessage)
        {
            string LLine = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + AMessage;
            lock (FLogLock)
            {
                Console.WriteLine(LLine);
                try
                {
                    File.AppendAllText(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "DriverManager.log"), LLine + Environment.NewLine);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region Threads and windows

        /// <summary>
        /// Runs AAction on ATarget's UI thread and waits for it; on that thread, or before the
        /// target has a handle, it runs at once.
        /// </summary>
        public static void InvokeThis(Control AOwner, Control ATarget, Action AAction)
        {
            if (ATarget != null && ATarget.InvokeRequired)
                ATarget.Invoke(AAction);
            else
                AAction();
        }

        /// <summary>
        /// Posts AAction to ATarget's UI thread and returns without waiting.
        /// </summary>
        public static void BeginInvokeThis(Control AOwner, Control ATarget, Action AAction)
        {
            ATarget.BeginInvoke(AAction);
        }

        [DllImport("user32.dll")]
        public static extern bool EnableWindow(IntPtr hWnd, bool bEnable);

        #endregion

        #region Settings, server and database

        public static SettingsManager Settings;
        public static ManagerConnection Connection;

        public static string GConnectionString;

        /// <summary>
        /// True while the last database access worked.
        /// </summary>
        public static bool SQLServerState;

        /// <summary>
        /// Builds GConnectionString for the davp database from the SQL settings.
        /// </summary>
        public static void BuildConnectionString()
        {
            SqlConnectionStringBuilder LBuilder = new SqlConnectionStringBuilder();
            LBuilder.DataSource = Settings.Settings.SQLServer;
            LBuilder.InitialCatalog = "davp";
            LBuilder.UserID = Settings.Settings.SQLUserName;
            LBuilder.Password = Settings.Settings.SQLPassword;
            GConnectionString = LBuilder.ConnectionString;
        }

        #endregion

        #region Host event

        public static ManagerMode CurrentManagerMode = ManagerMode.None;

        /// <summary>
        /// The event being dispatched and its region; -1 when there is none.
        /// </summary>
        public static int EventID = -1;
        public static int EventRegionID = -1;
        public static int UserID;
        public static int Sender;

        public static TEventOperation EventAssigned;
        public static TEventOperation EventCancelled;
        public static TEventOperation EventFinished;

        /// <summary>
        /// The host's object filter dialog; null when the host has none.
        /// </summary>
        public static Action ShowObjectFilter;

        #endregion

        #region Allowed drivers

        private static List<int> FDrivers = new List<int>();

        public static int MaxDrivers;

        public static void ClearDrivers()
        {
            lock (FDrivers)
                FDrivers.Clear();
        }

        public static void AddDriver(int ADriverID)
        {
            lock (FDrivers)
                FDrivers.Add(ADriverID);
        }

        public static bool HasDriver(int ADriverID)
        {
            lock (FDrivers)
                return FDrivers.Contains(ADriverID);
        }

        #endregion

        #region Helpers

        public static bool IsEqual(DriverTooltipConfig AFirst, DriverTooltipConfig ASecond)
        {
            return AFirst.ShowName == ASecond.ShowName && AFirst.ShowSpeed == ASecond.ShowSpeed &&
                   AFirst.ShowLatitude == ASecond.ShowLatitude && AFirst.ShowLongitude == ASecond.ShowLongitude;
        }

        public static bool IsEqual(ObjectTooltipConfig AFirst, ObjectTooltipConfig ASecond)
        {
            return AFirst.ShowName == ASecond.ShowName && AFirst.ShowAddress == ASecond.ShowAddress &&
                   AFirst.ShowNumber == ASecond.ShowNumber && AFirst.ShowLatitude == ASecond.ShowLatitude &&
                   AFirst.ShowLongitude == ASecond.ShowLongitude;
        }

        /// <summary>
        /// Reads a number written with either '.' or ',' as its decimal separator.
        /// </summary>
        public static double GetDouble(string AValue)
        {
            return double.Parse(AValue.Replace(',', '.'), CultureInfo.InvariantCulture);
        }

        public static double GetDouble(double? AValue)
        {
            return AValue.GetValueOrDefault();
        }

        /// <summary>
        /// Paints every pixel of AFrom colour in ABitmap with ATo.
        /// </summary>
        public static void ChangeColour(Bitmap ABitmap, Color AFrom, Color ATo)
        {
            for (int x = 0; x < ABitmap.Width; x++)
                for (int y = 0; y < ABitmap.Height; y++)
                    if (ABitmap.GetPixel(x, y).ToArgb() == AFrom.ToArgb())
                        ABitmap.SetPixel(x, y, ATo);
        }

        public static Bitmap ObjectAlarmed;
        public static Bitmap ObjectUnknown;
        public static Bitmap ObjectOpen;
        public static Bitmap ObjectClosed;

        #endregion
    }
}
