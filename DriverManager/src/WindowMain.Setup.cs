using GMap.NET.WindowsForms;
using LanveRix.RPC;
using External.SelviDex.Messages;
using System;
using System.Data;
using System.Data.SqlClient;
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
            MainMap.OnRequestObjectStates += PopulateObjectStates;
            MainMap.OnRequestSimplifiedObjectStates += PopulateSimplifiedObjectStates;
            MainMap.OnRequestObjectAlarms += PopulateObjectAlarms;
            MainMap.OnRequestObjectStateColors += PopulateObjectStateColors;
            // One zone manager edits the zones on the map whenever they are managed.
            FZoneManager = new ZoneManager();
            FZoneManager.SetListGrid(zoneListGrd);
            FZoneManager.OnAddZone += MainMap.InitializePolygon;
            FZoneManager.OnZoneRename += MainMap.RenamePolygon;
            FZoneManager.OnDeleteZone += MainMap.DeletePolygon;
            FZoneManager.OnZoneLoaded += MainMap.AddPolygon;
            MainMap.OnAddPolygonPoint += FZoneManager.AddPoint;
            MainMap.OnPolygonSelect += FZoneManager.SelectZone;
            MainMap.OnPolygonPointChange += FZoneManager.SetPointLocation;
            MainMap.MaxHistoryTime = ManagerClass.Settings.Settings.HistoryTime;
            MainMap.MaxInactiveTime = ManagerClass.Settings.Settings.InactiveTime;
            MainMap.Start();
            FStatusTimer.Start();
            SetMapLocation(ManagerClass.Settings.Settings.MapLatitude, ManagerClass.Settings.Settings.MapLongitude, ManagerClass.Settings.Settings.MapZoom);

            // An event given by the host opens the window to pick its driver: the tables are
            // loaded for that mode first, then the mode shows the drivers closest to the event.
            ManagerClass.CurrentManagerMode = ManagerClass.EventID > 0 ? ManagerMode.DriverSelection : ManagerMode.Free;
            RefreshActiveDriverTable();
            RefreshAssignedEventsTable();
            RefreshDriverHistory();
            SetManagerMode(ManagerClass.CurrentManagerMode);

            // The server status starts from the link's state and follows it.
            serverStatusLab.Tag = ManagerClass.Connection.Connected;
            ManagerClass.Connection.OnConnectionStateChanged += (AConnected) => serverStatusLab.Tag = AConnected;
            ManagerClass.Connection.OnMessageReceived += DispatchMessage;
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
        /// back to -1. Leaving free mode saves the view that Escape restores. Zones are shown and
        /// edited only in DrawZone mode.
        /// </summary>
        private void SetManagerMode(ManagerMode AMode)
        {
            ManagerClass.DoLog(string.Format("[MAIN] Manager mode {0}.", AMode));
            if (ManagerClass.CurrentManagerMode == ManagerMode.Free && AMode != ManagerMode.Free)
                MainMap.SaveLocation();
            zonePnl.Visible = AMode == ManagerMode.DrawZone;
            MainMap.PolygonDrawingMode = AMode == ManagerMode.DrawZone;
            MainMap.ClearPolygons();
            switch (AMode)
            {
                case ManagerMode.Free:
                    ManagerClass.EventID = -1;
                    ManagerClass.EventRegionID = -1;
                    break;
                case ManagerMode.DriverSelection:
                    // The event's object and the three drivers closest to it.
                    MeldenixObject LObject = GetMeldenixObject();
                    if (LObject != null)
                        MainMap.ZoomToObjectAndClosestDrivers(LObject, 3);
                    break;
                case ManagerMode.ZoomToObjectAndDriver:
                    if (assignedEventsGrd.SelectedRows.Count > 0)
                    {
                        DataRowView LEvent = (DataRowView)assignedEventsGrd.SelectedRows[0].DataBoundItem;
                        MainMap.CenterObjectAndDriver((LEvent["ObjectDbId"] as int?) ?? 0, Convert.ToInt32(LEvent["DriverID"]));
                    }
                    break;
                case ManagerMode.DrawZone:
                    FZoneManager.LoadZoneList();
                    break;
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
        /// The drivers' positions of the last HistoryTime seconds, drawn as their tracks.
        /// </summary>
        private void RefreshDriverHistory()
        {
            try
            {
                DataTable LHistory = new DataTable();
                LHistory.Columns.Add("DriverID", typeof(int));
                LHistory.Columns.Add("Time", typeof(DateTime));
                LHistory.Columns.Add("Latitude", typeof(double));
                LHistory.Columns.Add("Longitude", typeof(double));
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_LoadDriverHistory, LConn))
                    {
                        LCommand.Parameters.AddWithValue("FromTime", DateTime.Now.AddSeconds(-ManagerClass.Settings.Settings.HistoryTime));
                        SQLConnect(LConn);
                        using (SqlDataReader LReader = LCommand.ExecuteReader())
                        {
                            while (LReader.Read())
                                LHistory.Rows.Add(LReader["DriverID"], LReader["Time"], LReader["Latitude"], LReader["Longitude"]);
                        }
                    }
                }
                ManagerClass.InvokeThis(this, this, () => MainMap.DrawDriverHistory(LHistory));
            }
            catch (Exception e)
            {
                ManagerClass.DoLog("Error occured while trying to refresh driver history: " + e.Message);
            }
        }
    }
}
