/*
 * Drives the map control the way its host does. The constructor starts an HttpListener on a free
 * loopback port, hands that address to a ClientMapHandler along with a logger, a size and a hidden
 * host form, and keeps the handler's private "map" control for the tests. Each test sets the
 * server's answer through Poll, which runs the map's refresh tick directly; it then reads private
 * lists and overlays through reflection and imitates clicks by invoking private event handlers.
 * The server thread records every "/cmd" request in FCommands. Modal dialogs that the map opens
 * are answered by a WinForms timer that ticks inside their modal loops.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ClientMap;
using GMap.NET;
using GMap.NET.WindowsForms;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The map as its host drives it: a ClientMapHandler put into a host window, polling a listener in
    /// the test that answers with the map server's text and records the commands sent to it.
    /// </summary>
    public class ClientMapTests : IDisposable
    {
        /// <summary>
        /// Two zones separated by "|": "lat;lng" pairs, then an id and a percent-encoded name.
        /// Centre has four corners and id 1. North zone has three corners and id 2, and the list
        /// shows its name as "North zone".
        /// </summary>
        const string Zones = "Zones:54.80;23.70;54.80;24.10;54.60;24.10;54.60;23.70;1;Centre|55.30;23.40;55.35;23.80;55.15;23.80;2;North%20zone";
        /// <summary>
        /// Bound to a port picked in the constructor; Dispose stops it, which also ends Serve.
        /// </summary>
        readonly HttpListener FServer = new HttpListener();
        /// <summary>
        /// Filled on the Serve thread and read by the tests, so access that must not race goes
        /// through a lock.
        /// </summary>
        readonly List<string> FCommands = new List<string>();
        readonly List<string> FLog = new List<string>();
        /// <summary>
        /// Kept in a field because the map holds only a native pointer to it, and that pointer does
        /// not keep the delegate alive.
        /// </summary>
        readonly TExternalLogger FLogger;
        readonly Form FHost = new Form();
        readonly ClientMapHandler FHandler = new ClientMapHandler();
        readonly object FFrame;
        /// <summary>
        /// Written by Poll on the test thread and read by Serve for each non-command request.
        /// </summary>
        string FAnswer = "";

        public ClientMapTests()
        {
            // Port 0 lets the system pick a free port. The probe is then stopped so that
            // HttpListener, which needs an explicit port in its prefix, can take that port.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            FServer.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            FServer.Start();
            // A background thread, so a GetContext blocked on it does not keep the test process
            // running.
            new Thread(Serve) { IsBackground = true }.Start();

            // The map's handlers are static: earlier tests' frames are still on their events, and a drag,
            // the driver selection, a check box press and the cleared first list stay.
            foreach (string e in new[] { "ZoneHandler.OnZoneFinished", "DriverHandler.DriverUpdated", "ObjectHandler.SetCoordinateView" })
                typeof(ClientMapHandler).Assembly.GetType("ClientMap." + e.Split('.')[0])
                    .GetField(e.Split('.')[1], BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            // Driver state is reset as well: no driver list loaded, no driver selected (-1) and no
            // check box press pending.
            Type drivers = typeof(ClientMapHandler).Assembly.GetType("ClientMap.DriverHandler");
            drivers.GetField("FDriverListLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            drivers.GetField("FCurrentlySelectedDriver", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, -1);
            drivers.GetField("FMouseDownAtDriverCheckBox", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
            ObjectHandler.MapDrag = false;
            ObjectHandler.UserSelection = false;
            // Decodes exactly the n bytes the map passes, with the same Encoding.Default that Pass
            // uses.
            FLogger = (d, n) => { lock (FLog) FLog.Add(Encoding.Default.GetString(d, 0, n)); };
            FHandler.SetLogger(Marshal.GetFunctionPointerForDelegate(FLogger));
            // The id=1 given here comes back as usr=1 in every command URL asserted below.
            Pass(FHandler.SetURL, string.Format("http://127.0.0.1:{0}/?id=1", port));
            FHandler.SetSize(800, 600);
            FHandler.SetParent((uint)FHost.Handle);
            // This private control holds every list, overlay and handler the tests reach.
            FFrame = Get(FHandler, "map");
        }

        public void Dispose()
        {
            // The map's windows go first: X would destroy them with the host behind Mono's back.
            FHandler.Disable();
            ((Control)FFrame).Dispose();
            ((Control)Get(FHandler, "driverZones"))?.Dispose();
            FHost.Dispose();
            // Stopping the listener makes a blocked GetContext throw, and Serve returns from its
            // catch.
            FServer.Stop();
        }

        /// <summary>
        /// Serves one request at a time. A request to "/cmd" is logged with its query string and
        /// answered "OK". Any other path is a map poll and gets the current FAnswer.
        /// </summary>
        void Serve()
        {
            while (true)
            {
                HttpListenerContext c;
                try { c = FServer.GetContext(); } catch { return; }
                // AbsolutePath leaves out the query, so "/cmd?usr=1&c=…" still counts as a
                // command.
                bool command = c.Request.Url.AbsolutePath == "/cmd";
                if (command)
                    lock (FCommands) FCommands.Add(c.Request.Url.PathAndQuery);
                byte[] b = Encoding.UTF8.GetBytes(command ? "OK" : FAnswer);
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
            }
        }

        /// <summary>One poll of the map, answered with AText.</summary>
        void Poll(string AText)
        {
            FAnswer = AText;
            // Runs the frame's refresh handler now, with a null sender, instead of waiting for its
            // timer.
            Call(FFrame, "FRefreshWorker_Tick", null, EventArgs.Empty);
            // Reset so that a poll outside Poll is answered with empty text and does not replay
            // this one.
            FAnswer = "";
        }

        /// <summary>
        /// Copies the text into unmanaged memory as the native host would. It passes a pointer and
        /// a byte count with no terminator, and frees the memory once the call returns, so the
        /// callee must copy the data before it returns.
        /// </summary>
        static void Pass(Action<IntPtr, int> AMethod, string AText)
        {
            byte[] b = Encoding.Default.GetBytes(AText);
            IntPtr p = Marshal.AllocHGlobal(b.Length);
            Marshal.Copy(b, 0, p, b.Length);
            AMethod(p, b.Length);
            Marshal.FreeHGlobal(p);
        }

        /// <summary>
        /// Looks only for non-public instance fields declared on the runtime type. An inherited or
        /// public field is not found and gives a NullReferenceException.
        /// </summary>
        static object Get(object AObject, string AField)
        {
            return AObject.GetType().GetField(AField, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AObject);
        }

        T Get<T>(string AField) { return (T)Get(FFrame, AField); }

        /// <summary>
        /// Exceptions thrown inside the invoked handler reach the test wrapped in a
        /// TargetInvocationException.
        /// </summary>
        static void Call(object AObject, string AMethod, params object[] AArgs)
        {
            AObject.GetType().GetMethod(AMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(AObject, AArgs);
        }

        void Click(string AHandler) { Call(FFrame, AHandler, null, EventArgs.Empty); }

        /// <summary>
        /// Selects the row and releases the mouse at x=50, clear of the check box. ClickCheckBox
        /// presses at x=5, on the box itself, which is how these tests tell a row click from a
        /// check box click.
        /// </summary>
        void ClickList(string AList, int AIndex)
        {
            Get<CheckedListBox>(AList).SelectedIndex = AIndex;
            Call(FFrame, AList + "_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 50, 5, 0));
        }

        void ClickCheckBox(string AList, int AIndex)
        {
            Get<CheckedListBox>(AList).SelectedIndex = AIndex;
            Call(FFrame, AList + "_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Call(FFrame, AList + "_MouseUp", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        GMapControl Map { get { return Get<GMapControl>("FMap"); } }

        /// <summary>
        /// Calls the protected Control.OnMouse… method, so the GMapControl's own overrides and
        /// subscribers run as they would for real input.
        /// </summary>
        void Mouse(string AEvent, int AX, int AY)
        {
            typeof(Control).GetMethod(AEvent, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Map, new object[] { new MouseEventArgs(MouseButtons.Left, 1, AX, AY, 0) });
        }

        /// <summary>
        /// Down then click, with no up: the map reacts on the click, at the pixel given.
        /// </summary>
        void ClickMap(int AX, int AY)
        {
            Mouse("OnMouseDown", AX, AY);
            Mouse("OnMouseClick", AX, AY);
        }

        /// <summary>
        /// Runs AAction, answering the modal forms it opens in turn from a timer that ticks inside
        /// their modal loops; returns their captions.
        /// </summary>
        static List<string> Answering(Action AAction, params Action<Form>[] AAnswers)
        {
            List<string> captions = new List<string>();
            Queue<Action<Form>> answers = new Queue<Action<Form>>(AAnswers);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Takes the newest open modal form that has not been answered yet. Each tick
                // answers at most one form, so dialogs opened one after another are answered in
                // queue order. For example, AnEmptyZoneNameIsRefused gets two captions.
                Form f = Application.OpenForms.Cast<Form>().LastOrDefault(o => o.Modal && o.DialogResult == DialogResult.None);
                if (f == null || answers.Count == 0)
                    return;
                captions.Add(f.Text);
                answers.Dequeue()(f);
            };
            timer.Start();
            AAction();
            // Disposed only after AAction returns, so every modal loop it started has already
            // ended.
            timer.Dispose();
            return captions;
        }

        static Action<Form> NameZone(string AName)
        {
            // Sets the dialog's ZoneName property through reflection, then closes the dialog with
            // OK.
            return f => { f.GetType().GetProperty("ZoneName").SetValue(f, AName); f.DialogResult = DialogResult.OK; };
        }

        [Fact]
        public void DriversAreListedDrawnAndDetailed()
        {
            // Records are separated by "|" and fields by ";". The name comes first, then latitude
            // and longitude. The 45 shows up as the speed label "45km/h" asserted below.
            Poll("Drivers:Jonas;54.90;23.90;356938035643809;10:00;09:59;45;On;Warehouse;1.2 km;1|Petras;55.05;23.55;356938035643810;10:00;10:00;0;Off;;;0");

            Assert.Equal(new[] { "Jonas", "Petras" }, Get<CheckedListBox>("driverListLst").Items.Cast<object>().Select(i => i.ToString()));
            Assert.Equal(2, Get<GMapOverlay>("DriversOverlay").Markers.Count);
            ClickList("driverListLst", 0);
            Assert.EndsWith("Jonas", Get<Label>("driverNameLab").Text);
            Assert.EndsWith("45km/h", Get<Label>("driverSpeedLab").Text);
            // The expected point is built from float literals. It therefore matches coordinates
            // that have been through single precision, not the double 54.90.
            Assert.Equal(new PointLatLng(54.90f, 23.90f), Map.Position);
            // The logger delegate from the constructor received this text.
            lock (FLog) Assert.Contains("Handling driver list.", FLog);
        }

        [Fact]
        public void ObjectsAreListedTheAlarmSelectedWithItsTooltipAndCleared()
        {
            // Bank differs from Warehouse in its fifth field (2 against 0). The test expects Bank
            // selected with its tooltip always shown, and Warehouse's tooltip never shown. Markers
            // are matched by the ID in the seventh field.
            Poll("Markers:Warehouse;54.70;23.60;Gate 2;0;1;101;0|Bank;55.10;24.30;Back door;2;1;102;0");

            CheckedListBox list = Get<CheckedListBox>("objectListLst");
            GMapOverlay objects = Get<GMapOverlay>("ObjectsOverlay");
            Assert.Equal(2, list.Items.Count);
            Assert.Equal("Bank", list.SelectedItem.ToString());
            Assert.Equal(MarkerTooltipMode.Always, objects.Markers.Cast<MeldenixObjectMarker>().Single(m => m.ID == 102).ToolTipMode);
            Assert.Equal(MarkerTooltipMode.Never, objects.Markers.Cast<MeldenixObjectMarker>().Single(m => m.ID == 101).ToolTipMode);

            Click("clearObjectsBtn_Click");
            Assert.Empty(list.Items);
            Assert.Empty(objects.Markers);
        }

        [Fact]
        public void AfterADragTheAlarmNoLongerPullsTheMapBack()
        {
            const string alarm = "Markers:Bank;55.10;24.30;Back door;2;1;102;0";
            // The first poll centres the map on the alarm; the drag then moves it away.
            Poll(alarm);
            Mouse("OnMouseDown", 100, 100);
            Mouse("OnMouseMove", 200, 150);
            Mouse("OnMouseUp", 200, 150);
            PointLatLng dragged = Map.Position;
            // The same alarm again: the map must stay where the drag left it.
            Poll(alarm);

            Assert.NotEqual(new PointLatLng(55.10f, 24.30f), dragged);
            Assert.Equal(dragged, Map.Position);
        }

        [Fact]
        public void ObjectTracksMoveTheLiveObject()
        {
            // One answer can carry several sections, separated by "\n". Object 103 starts with two
            // track points, each given as "id;lat;lng;x".
            Poll("Markers:Patrol car;54.95;24.10;Moving;0;2;103;1\nObjectTracks:103;54.95;24.10;x|103;54.98;24.18;x");
            Poll("ObjectTracks:103;55.02;24.22;x");

            GMapOverlay tracks = Get<GMapOverlay>("TrackOverlay");
            // The two track points plus the one from the next poll make 3 route points. The single
            // track marker sits on the newest point, and the object is no longer in
            // ObjectsOverlay.
            Assert.Equal(3, tracks.Routes.Single().Points.Count);
            Assert.Equal(new PointLatLng(55.02f, 24.22f), tracks.Markers.Single().Position);
            Assert.Empty(Get<GMapOverlay>("ObjectsOverlay").Markers);
        }

        [Fact]
        public void ANoteEndingInACharacterCodeKeepsItsObjectListed()
        {
            // Both objects must still be listed, so the ";" inside "&#13;" is not taken as a field
            // separator.
            Poll("Markers:Warehouse;54.70;23.60;Gate 2&#13;0;1;101;0|Bank;55.10;24.30;Back door;0;1;102;0");

            Assert.Equal(new[] { "Warehouse", "Bank" }, Get<CheckedListBox>("objectListLst").Items.Cast<object>().Select(i => i.ToString()));
        }

        [Fact]
        public void ATrackUpdateTogglesNoCheckBoxAndACheckedObjectOrDriverStaysShown()
        {
            Type handler = typeof(ClientMapHandler).Assembly.GetType("ClientMap.ObjectHandler");
            FieldInfo target = handler.GetField("FSelectionTarget", BindingFlags.NonPublic | BindingFlags.Static);
            // The selection target is set back to the enum's zero value, because this static
            // outlives earlier tests.
            target.SetValue(null, Enum.ToObject(target.FieldType, 0));
            CheckedListBox objects = Get<CheckedListBox>("objectListLst");
            GMapOverlay tracks = Get<GMapOverlay>("TrackOverlay");
            Poll("Markers:Patrol car;54.95;24.10;Moving;0;2;104;1");
            // A poll comes while the check box is still pressed.
            objects.SelectedIndex = 0;
            // MouseDown with no MouseUp leaves the check box press pending while the next poll
            // arrives.
            Call(FFrame, "objectListLst_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Poll("ObjectTracks:104;54.96;24.12;x");
            Assert.True(objects.GetItemChecked(0));
            Assert.Single(tracks.Markers);

            // Hidden, moved by a track update, then checked again.
            Poll("Markers:Patrol car;54.95;24.10;Moving;0;2;104;1");
            // One full check box click hides the object. The next poll moves it while it is
            // hidden, and the second click shows it again. It must end checked, with only one
            // marker.
            ClickCheckBox("objectListLst", 0);
            Poll("ObjectTracks:104;54.96;24.12;x");
            ClickCheckBox("objectListLst", 0);
            Assert.True(objects.GetItemChecked(0));
            Assert.Single(tracks.Markers);

            CheckedListBox drivers = Get<CheckedListBox>("driverListLst");
            Poll("Drivers:Ona;54.80;23.80;356938035649001;10:00;10:00;0;Off;;;0");
            // The same hide, update and show sequence for a driver, whose second poll moves it and
            // changes its time and speed.
            ClickCheckBox("driverListLst", 0);
            Poll("Drivers:Ona;54.81;23.82;356938035649001;10:01;10:01;20;Off;;;0");
            ClickCheckBox("driverListLst", 0);
            Assert.True(drivers.GetItemChecked(0));
            Assert.Single(Get<GMapOverlay>("DriversOverlay").Markers);
        }

        [Fact]
        public void ZonesAreListedDrawnCentredAndShownOrHiddenTogether()
        {
            Poll(Zones);

            GMapOverlay zones = Get<GMapOverlay>("ZoneOverlay");
            Assert.Equal(new[] { "Centre", "North zone" }, Get<CheckedListBox>("zoneListLst").Items.Cast<object>().Select(i => i.ToString()));
            // Point counts come from the corner pairs: 8 numbers make 4 points and 6 numbers make
            // 3.
            Assert.Equal(new[] { 4, 3 }, zones.Polygons.Select(p => p.Points.Count));
            ClickList("zoneListLst", 0);
            // The map centres on Centre: (54.80+54.60)/2 = 54.70 and (23.70+24.10)/2 = 23.90,
            // compared to 4 decimal places.
            Assert.Equal(54.70, Map.Position.Lat, 4);
            Assert.Equal(23.90, Map.Position.Lng, 4);
            Click("hideZonesBtn_Click");
            Assert.Empty(zones.Polygons);
            Click("showZonesBtn_Click");
            Assert.Equal(2, zones.Polygons.Count);

            // A new poll replaces the list, so index 0 is now South. Negative coordinates must
            // centre the same way: -33.70, -70.60.
            Poll("Zones:-33.80;-70.70;-33.80;-70.50;-33.60;-70.50;-33.60;-70.70;3;South");
            ClickList("zoneListLst", 0);
            Assert.Equal(-33.70, Map.Position.Lat, 4);
            Assert.Equal(-70.60, Map.Position.Lng, 4);
        }

        [Fact]
        public void ADrawnZoneIsSentWithAddZoneAndTheNextOneIsDrawnToo()
        {
            Answering(() => Click("addZoneBtn_Click"), NameZone("New zone"));
            // Three corners are clicked, then a fourth click 5 pixels from the first.
            ClickMap(100, 100);
            ClickMap(200, 100);
            ClickMap(150, 200);
            ClickMap(100, 95);

            // Six numbers means three lat,lng pairs: the click near the first corner closed the
            // zone instead of adding a point. The name travels percent-encoded.
            Assert.Matches(@"^/cmd\?usr=1&c=addZone&p=([0-9.]+,){6}New%20zone$", FCommands.Single());
            Answering(() => Click("addZoneBtn_Click"), NameZone("Other zone"));
            ClickMap(100, 100);
            // The second zone is drawn too: after one click, a "newpoly" polygon with one point
            // exists.
            Assert.Contains(Map.Overlays.SelectMany(o => o.Polygons), p => p.Name == "newpoly" && p.Points.Count == 1);
            // Cancelling with Yes must send no second command.
            Answering(() => Click("cancelNewZoneBtn_Click"), f => f.DialogResult = DialogResult.Yes);
            Assert.Single(FCommands);
        }

        [Fact]
        public void AnEmptyZoneNameIsRefused()
        {
            // The blank name is answered by a second dialog, closed with OK. No "polymarker"
            // overlay appears, so drawing never started.
            List<string> captions = Answering(() => Click("addZoneBtn_Click"), NameZone(" "), f => f.DialogResult = DialogResult.OK);

            Assert.Equal(2, captions.Count);
            Assert.DoesNotContain(Map.Overlays, o => o.Id == "polymarker");
        }

        [Fact]
        public void TheSelectedZoneIsDeletedWithDelZone()
        {
            Poll(Zones);
            // Index 1 is North zone, whose id 2 becomes p=2.
            Get<CheckedListBox>("zoneListLst").SelectedIndex = 1;

            Answering(() => Click("zoneDeleteBtn_Click"), f => f.DialogResult = DialogResult.Yes);
            // The Yes answer to the confirmation sends this command.
            Assert.Equal(new[] { "/cmd?usr=1&c=delZone&p=2" }, FCommands);
        }

        [Fact]
        public void SettingsPickTheHistoryLabelsAndHistoryIsDrawnAndCleared()
        {
            // Settings and History arrive in one answer. Each history point's last field becomes
            // its marker tooltip, and the points join into one route.
            Poll("Settings:15;10;2\nHistory:54.85;23.30;10:00;40|54.88;23.45;10:05;55");

            GMapOverlay history = Get<GMapOverlay>("HistoryOverlay");
            Assert.Equal(new[] { "40 km/h", "55 km/h" }, history.Markers.Select(m => m.ToolTipText));
            Assert.Equal(2, history.Routes.Single().Points.Count);
            Click("clearHistoryBtn_Click");
            Assert.Empty(history.Markers);
            Assert.Empty(history.Routes);
        }

        [Fact]
        public void FilterButtonsSendTheirCommands()
        {
            Click("filterObjectsBtn_Click");
            // This button sends the history filter command.
            Click("imageButton2_Click");

            Assert.Equal(new[] { "/cmd?usr=1&c=showObjectFilter", "/cmd?usr=1&c=showHistoryFilter" }, FCommands);
        }

        [Fact]
        public void ConfigurationThreeShowsTheClickedCoordinates()
        {
            // In configuration 3, a map click writes the clicked coordinates into coordinatesEdt
            // with six decimals.
            FHandler.SetConfiguration(3, true);
            ClickMap(100, 100);

            PointLatLng p = Map.FromLocalToLatLng(100, 100);
            Assert.Equal(string.Format("{0:0.000000},{1:0.000000}", p.Lat, p.Lng), Get<TextBox>("coordinatesEdt").Text);
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                // lt-LT uses a comma as its decimal separator. The text must still use ".", or the
                // comma between latitude and longitude would become ambiguous.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("lt-LT");
                ClickMap(200, 150);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
            p = Map.FromLocalToLatLng(200, 150);
            Assert.Equal(string.Format(CultureInfo.InvariantCulture, "{0:0.000000},{1:0.000000}", p.Lat, p.Lng), Get<TextBox>("coordinatesEdt").Text);
        }

        [Fact]
        public void TheDriverZoneChecklistHandsBackItsSql()
        {
            string sql = null;
            // Receives the SQL as bytes plus a count, decoded with the same Encoding.Default that
            // Pass uses.
            TOnZoneChecked onChecked = (d, n) => sql = Encoding.Default.GetString(d, 0, n);
            FHandler.InitDriverZones((uint)FHost.Handle);
            FHandler.SetOnItemChecked(Marshal.GetFunctionPointerForDelegate(onChecked));
            // Zone id 5 goes with the name, which appears decoded as "North zone".
            Pass((p, n) => FHandler.AddDriverZoneToList(p, n, 5, false), "North%20zone");
            // The driver id is read when an item is checked, so it can be set after the zones are
            // added.
            FHandler.SetDriverID(7);

            CheckedListBox list = (CheckedListBox)Get(Get(FHandler, "driverZones"), "zoneListLst");
            Assert.Equal("North zone", list.Items[0].ToString());
            list.SelectedIndex = 0;
            // Checking builds an INSERT for zoneid 5 and driverid 7; unchecking builds the
            // matching DELETE.
            list.SetItemChecked(0, true);
            Assert.Equal("INSERT INTO RenmemexDriverZones (zoneid, driverid) VALUES (5,7)", sql);
            list.SetItemChecked(0, false);
            Assert.Equal("DELETE FROM RenmemexDriverZones WHERE zoneid = 5 AND driverid = 7", sql);
            // A second zone, id 6, lands at index 1.
            Pass((p, n) => FHandler.AddDriverZoneToList(p, n, 6, false), "Depot");
            list.SetItemChecked(1, true);
            Assert.Equal("INSERT INTO RenmemexDriverZones (zoneid, driverid) VALUES (6,7)", sql);
            // Keeps the delegate reachable until here, since the native pointer alone does not
            // keep it alive.
            GC.KeepAlive(onChecked);
        }

        [Fact]
        public void SplitterPositionsAreRememberedForTheNextMap()
        {
            try
            {
                SplitContainer split = Get<SplitContainer>("splitRightMiddle");
                // Moving the splitter by 40 is remembered for the next ClientMapHandler created in
                // this process.
                split.SplitterDistance -= 40;
                ClientMapHandler next = new ClientMapHandler();
                next.SetSize(800, 600);
                next.SetParent((uint)FHost.Handle);
                Control nextFrame = (Control)Get(next, "map");
                Assert.Equal(split.SplitterDistance, ((SplitContainer)Get(nextFrame, "splitRightMiddle")).SplitterDistance);
                next.Disable();
                nextFrame.Dispose();
            }
            finally
            {
                // The saved positions live in map_settings.txt in the working directory. Deleting
                // it lets other tests start from the default layout.
                File.Delete("map_settings.txt");
            }
        }
    }
}
