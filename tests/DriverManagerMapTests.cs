/*
 * Exercises the map side of WindowMain and its MapControl over the sample database, reaching
 * private fields, overlays and event handlers by reflection. InWindow sets up the static
 * ManagerClass state for each test: settings, connection string, a server connection, allowed
 * drivers 1 to 4 and the event. It then moves the sample track up to the present and builds the
 * window, showing it only if asked. Each test reads the overlays that the window fills: zoom
 * markers, driver markers, history routes, zone polygons and object markers. On the way out the
 * window is stopped and messages are pumped until the map's refresher thread has ended, and only
 * then is the window disposed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DriverManager;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DriverManager's map jobs through MapControl and ZoneManager as WindowMain joins them, on the
    /// davp sample rows of DriverManager/sql/setup.sh; the server allows drivers 1 Jonas,
    /// 2 Petras, 3 Ona and 4 Rasa.
    /// </summary>
    public class DriverManagerMapTests
    {
        /// <summary>
        /// Looks for a field first and a property second, with public and non-public instance
        /// flags. A name that is neither makes GetProperty return null, so the call ends in a
        /// NullReferenceException.
        /// </summary>
        private static object Get(object AObject, string AName)
        {
            const BindingFlags LFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo LField = AObject.GetType().GetField(AName, LFlags);
            return LField != null ? LField.GetValue(AObject) : AObject.GetType().GetProperty(AName, LFlags).GetValue(AObject);
        }

        /// <summary>
        /// Only non-public instance methods are found, and an overloaded name makes GetMethod
        /// throw. Exceptions from the handler itself come back wrapped in a
        /// TargetInvocationException.
        /// </summary>
        private static void Call(object AObject, string AName, params object[] AArgs)
        {
            AObject.GetType().GetMethod(AName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AObject, AArgs);
        }

        private static GMapOverlay Overlay(WindowMain AWindow, string AName)
        {
            // Goes through the window's MainMap to the named overlay on it.
            return (GMapOverlay)Get(Get(AWindow, "MainMap"), AName);
        }

        /// <summary>
        /// Runs ATest on the window for event AEventID (-1 for none), shown when its grids must hold
        /// rows. The map refresher waits on a shown window's thread, so it is let finish on close.
        /// </summary>
        private static void InWindow(int AEventID, bool AShow, Action<WindowMain, MapControl> ATest)
        {
            // ManagerClass state is static and other tests replace it, so the settings, connection
            // string and driver list are rebuilt on every run.
            ManagerClass.Settings = new SettingsManager();
            Assert.True(ManagerClass.Settings.LoadSettings());
            ManagerClass.Settings.LoadTranslation();
            ManagerClass.BuildConnectionString();
            ManagerClass.Connection = new ManagerConnection("127.0.0.1", 0);
            // The list is cleared first, so drivers added by an earlier test do not stay in it.
            ManagerClass.ClearDrivers();
            foreach (int LDriver in new[] { 1, 2, 3, 4 })
                ManagerClass.AddDriver(LDriver);
            ManagerClass.EventID = AEventID;
            ManagerClass.EventRegionID = -1;
            // The sample track ends a minute ago, however long ago the database was loaded.
            using (var LConnection = new Npgsql.NpgsqlConnection("Host=127.0.0.1;Database=davp;Username=davp;Password=davp"))
            using (var LCommand = new Npgsql.NpgsqlCommand("UPDATE dbo.driverhistory SET pointtime = pointtime + (localtimestamp - (SELECT MAX(pointtime) FROM dbo.driverhistory)) - interval '1 minute'", LConnection))
            {
                // The UPDATE shifts every row by the same amount, so the spacing between points is
                // kept. If the newest point is 10 days old, all points move forward 10 days less
                // one minute, which leaves the newest point a minute old. Running it again gives
                // the same times relative to now.
                LConnection.Open();
                LCommand.ExecuteNonQuery();
            }
            // The window is built after the shift, so anything it reads from the database sees the
            // moved times.
            WindowMain LWindow = new WindowMain();
            MapControl LMap = (MapControl)Get(LWindow, "MainMap");
            if (AShow)
                LWindow.Show();
            try
            {
                ATest(LWindow, LMap);
            }
            finally
            {
                // Stop comes before the wait. Join(10) alternates with DoEvents so the UI thread
                // keeps handling messages; a plain Join could block forever while the refresher
                // waits on this thread.
                LWindow.Stop();
                while (!((Thread)Get(LMap, "FRefresher")).Join(10))
                    Application.DoEvents();
                LWindow.Dispose();
            }
        }

        [Fact]
        public void DriverSelectionZoomsToTheEventObjectAndItsThreeClosestDrivers()
        {
            // The first zoom marker is the event's object, ID 3, and the driver markers are the
            // three nearest ones by the distances listed below; driver 3, the farthest, is left
            // out.
            InWindow(103, false, (AWindow, AMap) =>
            {
                // Event 103's Warehouse: Rasa 1.3 km, Petras 1.7 km, Jonas 1.9 km, Ona 3.4 km away.
                List<GMapMarker> LShown = Overlay(AWindow, "FCustomZoomMarkers").Markers.ToList();
                Assert.Equal(3, ((ObjectMarker)LShown[0]).ID);
                Assert.Equal(new[] { 1, 2, 4 }, LShown.OfType<DriverMarker>().Select(m => m.ID).OrderBy(i => i));

                // Ona parks where Rasa stands: both are as close, and both are shown.
                PointLatLng LRasa = LShown.OfType<DriverMarker>().Single(m => m.ID == 4).Position;
                // Moving driver 3 onto driver 4's position ties both at the nearest distance.
                AMap.UpdateDriverMarker(3, 3, LRasa.Lat, LRasa.Lng, "Ona", 0f);
                // Entering DriverSelection again rebuilds the zoom set. Drivers 4 and 3 tie
                // nearest and driver 2 comes next, so driver 1 drops out and three driver markers
                // remain.
                Call(AWindow, "SetManagerMode", ManagerMode.DriverSelection);
                Assert.Equal(new[] { 2, 3, 4 }, Overlay(AWindow, "FCustomZoomMarkers").Markers.OfType<DriverMarker>().Select(m => m.ID).OrderBy(i => i));
            });
        }

        [Fact]
        public void DisposingTheMapEndsItsRefresher()
        {
            // No event is set, so the map only shows the driver markers and tracks.
            InWindow(-1, false, (AWindow, AMap) =>
            {
                AMap.Dispose();
                Thread LRefresher = (Thread)Get(AMap, "FRefresher");
                // The wait is capped at 200 joins of 10 ms, about two seconds, with messages
                // pumped between them. The refresher must end from Dispose alone, before
                // InWindow's Stop; the later join in InWindow then returns at once.
                for (int i = 0; i < 200 && !LRefresher.Join(10); i++)
                    Application.DoEvents();
                Assert.False(LRefresher.IsAlive);
            });
        }

        [Fact]
        public void DriverTooltipTurnsFullOnClickAndAGPSReportMovesTheMarkerAndExtendsItsTrack()
        {
            InWindow(-1, false, (AWindow, AMap) =>
            {
                DriverMarker LJonas = Overlay(AWindow, "FDriverMarkers").Markers.OfType<DriverMarker>().Single(m => m.ID == 1);
                // The compact tooltip is only the name, with a leading space.
                Assert.Equal(" Jonas", LJonas.ToolTipText);
                Call(AMap, "FMap_OnMarkerClick", LJonas, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                // A left click switches the marker to the full tooltip, which adds the speed line.
                Assert.Equal(" Jonas" + Environment.NewLine + " Speed: -- km/h", LJonas.ToolTipText);
                // Leaving makes it compact again, hovering full.
                Call(AMap, "FMap_OnMarkerLeave", LJonas);
                Assert.Equal(" Jonas", LJonas.ToolTipText);
                Call(AMap, "FMap_OnMarkerEnter", LJonas);
                Assert.Equal(" Jonas" + Environment.NewLine + " Speed: -- km/h", LJonas.ToolTipText);
                // Without the name the compact tooltip is empty, and not shown.
                Call(AMap, "FMap_OnMarkerLeave", LJonas);
                ManagerClass.Settings.Settings.DriverTooltipElements.ShowName = false;
                // Refresh rebuilds the tooltip from the changed setting, and an empty compact text
                // sets ToolTipMode to Never.
                LJonas.Refresh();
                Assert.Equal(MarkerTooltipMode.Never, LJonas.ToolTipMode);
                // The setting is static, so it is switched back for the steps and tests that
                // follow.
                ManagerClass.Settings.Settings.DriverTooltipElements.ShowName = true;

                // The track read from the database gets the reported point.
                Func<int> LTrack = () => Overlay(AWindow, "FDriverHistory").Routes.Where(r => r.Name == "1").Sum(r => r.Points.Count);
                // The track holds three points, all inside MaxHistoryTime because of the shift in
                // InWindow.
                Assert.Equal(3, LTrack());
                // Moving the marker and extending the history are separate calls. The second one
                // adds one point, which takes the total from 3 to 4.
                AMap.UpdateDriverMarker(1, 3, 54.69, 25.28, "Jonas", 42f);
                AMap.UpdateDriverHistory(1, DateTime.Now, 54.69, 25.28, AMap.MaxHistoryTime);
                Assert.Equal(new PointLatLng(54.69, 25.28), LJonas.Position);
                Assert.Equal(4, LTrack());
            });
        }

        [Fact]
        public void AZoneDrawnOnTheMapIsSavedAndReadBack()
        {
            // The window is shown because the zone grid must hold rows for the delete below.
            InWindow(-1, true, (AWindow, AMap) =>
            {
                Call(AWindow, "manageZonesMnu_Click", null, null);
                Call(AWindow, "addZoneBtn_Click", null, null);
                foreach (Point LPoint in new[] { new Point(10, 10), new Point(60, 10), new Point(60, 50) })
                    Call(AMap, "OnMouseClickMap", null, new MouseEventArgs(MouseButtons.Left, 1, LPoint.X, LPoint.Y, 0));
                // The points come back through their text, to about 15 digits.
                Func<string[]> LLastZone = () => Overlay(AWindow, "FPolygons").Polygons.Last().Points.Select(p => p.Lat.ToString("F9") + " " + p.Lng.ToString("F9")).ToArray();
                string[] LDrawn = LLastZone();
                Assert.Equal(3, LDrawn.Length);

                // The zone with the top id is deleted in the same save, so the new zone takes its id.
                DataGridView LZones = (DataGridView)Get(AWindow, "zoneListGrd");
                // Clearing the selection first means only the one row is deleted.
                LZones.ClearSelection();
                LZones.Rows[LZones.Rows.Count - 2].Selected = true;
                Call(AWindow, "delZoneBtn_Click", null, null);
                Call(AWindow, "saveZonesBtn_Click", null, null);
                // Saving leaves zone editing, and the zone overlay is emptied.
                Assert.Empty(Overlay(AWindow, "FPolygons").Polygons);

                Call(AWindow, "manageZonesMnu_Click", null, null);
                // Opening zone management again reloads the zones from the database, and the last
                // one must match the drawn points.
                Assert.Equal(LDrawn, LLastZone());
                // Cancel leaves zone editing before InWindow closes the window.
                Call(AWindow, "cancelZonesBtn_Click", null, null);
            });
        }

        [Fact]
        public void AllObjectsShowAndTheAlarmedToggleHidesTheAlarmedOnes()
        {
            InWindow(-1, false, (AWindow, AMap) =>
            {
                // The refresher's passes are run here, one at a time.
                AMap.EnabledMapRefresh = false;
                ((Thread)Get(AMap, "FRefresher")).Join();

                // Five objects at four places: the two offices share a marker.
                Call(AWindow, "showAllObjectsMnu_Click", null, null);
                GMapOverlay LObjects = Overlay(AWindow, "FBaseObjectMarkers");
                // Five objects give four markers, because two of them share one.
                Assert.Equal(4, LObjects.Markers.Count);
                Assert.Contains(LObjects.Markers.Cast<ObjectMarker>(), m => m.Alarmed);

                Call(AWindow, "showAlarmedBtn_Click", null, null);
                // The refresher no longer runs, so the visibility change is applied by calling its
                // handler directly.
                Call(AMap, "HandleObjectMarkerVisibilityChange");
                Assert.DoesNotContain(LObjects.Markers.Cast<ObjectMarker>(), m => m.Alarmed);
                // Hidden markers move into FHiddenObjects, so shown and hidden together still
                // count four.
                Assert.Equal(4, LObjects.Markers.Count + ((List<ObjectMarker>)Get(AMap, "FHiddenObjects")).Count);
            });
        }

        [Fact]
        public void AnAssignedEventZoomsToItsObjectAndDriverAndTheViewIsKeptOnClose()
        {
            double LStart = 0;
            InWindow(-1, true, (AWindow, AMap) =>
            {
                // LStart is kept outside the lambda because the last asserts run after InWindow
                // has closed the window.
                GMapControl LMap = (GMapControl)Get(AMap, "FMap");
                LStart = LMap.Zoom;
                Call(AWindow, "zoom01ToolStripMenuItem_Click", null, null);
                // The menu item raises the zoom by 0.1, compared to six decimal places.
                Assert.Equal(LStart + 0.1, LMap.Zoom, 6);

                DataGridView LEvents = (DataGridView)Get(AWindow, "assignedEventsGrd");
                LEvents.Rows[0].Selected = true;
                DataRowView LEvent = (DataRowView)LEvents.Rows[0].DataBoundItem;
                Call(AWindow, "assignedEventsGrd_CellDoubleClick", null, new DataGridViewCellEventArgs(0, 0));
                Assert.Equal(new[] { Convert.ToInt32(LEvent["ObjectDbId"]), Convert.ToInt32(LEvent["DriverID"]) },
                    Overlay(AWindow, "FCustomZoomMarkers").Markers.Cast<MeldenixNavMarker>().Select(m => m.ID));
                Assert.NotEqual(LStart + 0.1, LMap.Zoom, 6);

                // Escape goes back to the view before the zoom.
                Call(AWindow, "WindowMain_KeyDown", null, new KeyEventArgs(Keys.Escape));
                // Escape brings back the zoom from before the event was opened, not the zoom the
                // event view used.
                Assert.Equal(LStart + 0.1, LMap.Zoom, 6);
            });
            // Closing the window stored the current zoom in the settings. The start value is
            // written back and saved so the settings file keeps what it had before.
            Assert.Equal(LStart + 0.1, ManagerClass.Settings.Settings.MapZoom, 6);
            ManagerClass.Settings.Settings.MapZoom = LStart;
            ManagerClass.Settings.SaveSettings();
        }
    }
}
