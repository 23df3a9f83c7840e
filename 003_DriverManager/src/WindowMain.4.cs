using GMap.NET.WindowsForms;
using LanveRix.RPC;
using External.SelviDex.Messages;
using System.Windows.Forms;
using System.Collections.Concurrent;
using Translator;
using DriverManager.Properties;
using GMap.NET;
using HaversineFormula;
using Microsoft.VisualBasic;
using System.Dynamic;

namespace DriverManager
{
    public partial class WindowMain : Form
    {
        /// <summary>
        /// Shared by every form instance because it is static; a lock on it serializes code across
        /// all windows, not just within one.
        /// </summary>
        private static object FCS = new object();

        public WindowMain()
        {
            InitializeComponent();
            Translation.TranslateControls(this);

            MainMap.Parent = this;
            MainMap.MaxHistoryTime = ManagerClass.Settings.Settings.HistoryTime;
            MainMap.MaxInactiveTime = ManagerClass.Settings.Settings.InactiveTime;
            MainMap.Start();
            FStatusTimer.Start();
            SetMapLocation(ManagerClass.Settings.Settings.MapLatitude, ManagerClass.Settings.Settings.MapLongitude, ManagerClass.Settings.Settings.MapZoom);

            // An event given by the host opens the window to pick its driver.
            SetManagerMode(ManagerClass.EventID > 0 ? ManagerMode.DriverSelection : ManagerMode.Free);
            RefreshActiveDriverTable();
            RefreshAssignedEventsTable();
        }

        /// <summary>
        /// Whether the last database access worked; the status timer shows it through sqlStatusLab.
        /// </summary>
        private bool SQLStatus
        {
            get { return ManagerClass.SQLServerState; }
            set { ManagerClass.SQLServerState = value; }
        }

        /// <summary>
        /// Free mode leaves the event the window was opened for, so EventID and EventRegionID go
        /// back to -1.
        /// </summary>
        private void SetManagerMode(ManagerMode AMode)
        {
            ManagerClass.DoLog(string.Format("[MAIN] Manager mode {0}.", AMode));
            if (AMode == ManagerMode.Free)
            {
                ManagerClass.EventID = -1;
                ManagerClass.EventRegionID = -1;
            }
            ManagerClass.CurrentManagerMode = AMode;
            SetWindowTitle();
        }

        /// <summary>
        /// Both tables are reloaded on the UI thread, as socket threads call these too.
        /// </summary>
        private void RefreshActiveDriverTable()
        {
            ManagerClass.InvokeThis(this, this, RefreshActiveDriverTable_);
        }

        private void RefreshAssignedEventsTable()
        {
            ManagerClass.InvokeThis(this, this, RefreshAssignedEventsTable_);
        }

        /// <summary>
        /// The drivers' recent positions come with the map jobs; nothing is read here yet.
        /// </summary>
        private void RefreshDriverHistory()
        {
        }
    }
}
