/*
 * The start of the driver manager. In the product a host program opens the window for its operator
 * and the event being dispatched and receives the assigned / cancelled / finished callbacks; here
 * the start plays that part: the optional arguments are [userId [eventId [regionId]]], and each
 * callback writes a log line.
 */
using System;
using System.Windows.Forms;

namespace DriverManager
{
    static class Program
    {
        [STAThread]
        static void Main(string[] AArgs)
        {
            ManagerClass.UserID = AArgs.Length > 0 ? int.Parse(AArgs[0]) : 0;
            ManagerClass.EventID = AArgs.Length > 1 ? int.Parse(AArgs[1]) : -1;
            ManagerClass.EventRegionID = AArgs.Length > 2 ? int.Parse(AArgs[2]) : -1;
            ManagerClass.EventAssigned = (ASender, AEventID) => ManagerClass.DoLog(string.Format("[HOST] Event {0} assigned.", AEventID));
            ManagerClass.EventCancelled = (ASender, AEventID) => ManagerClass.DoLog(string.Format("[HOST] Event {0} cancelled.", AEventID));
            ManagerClass.EventFinished = (ASender, AEventID) => ManagerClass.DoLog(string.Format("[HOST] Event {0} finished.", AEventID));

            ManagerClass.Settings = new SettingsManager();
            if (!ManagerClass.Settings.LoadSettings())
                ManagerClass.Settings.LoadSettingsFromMeldenixRegistry();
            ManagerClass.Settings.LoadTranslation();
            ManagerClass.BuildConnectionString();

            ManagerClass.Connection = new ManagerConnection();

            Application.EnableVisualStyles();
            WindowMain LWindow = new WindowMain();
            // The server sends the allowed drivers as a manager connects: the link is made once the
            // window listens and has its handle, so they reach it on its own thread.
            LWindow.Load += (sender, e) => ManagerClass.Connection.Connect(ManagerClass.Settings.Settings.ServerIP, ManagerClass.Settings.Settings.ServerPort);
            // Closing only hides the window; the host would go on, the start ends here.
            LWindow.VisibleChanged += (sender, e) => { if (!LWindow.Visible) Application.ExitThread(); };
            Application.Run(LWindow);
        }
    }
}
