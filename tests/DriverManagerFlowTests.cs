using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DriverManager;
using External.SelviDex.Messages;
using GMap.NET.WindowsForms;
using LanveRix.Data;
using LanveRix.External.SelviDex.Messages;
using LanveRix.RPC;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DriverManager's jobs through the dispatch server: the window runs on the test thread with its
    /// ManagerConnection linked over loopback to a socket of the test that stands where the server is.
    /// Needs the davp database of DriverManager/sql/setup.sh.
    /// </summary>
    public class DriverManagerFlowTests
    {
        private Socket FListener;
        private Socket FPeer;
        /// <summary>
        /// Filled by the RPCSocket's receive callbacks and drained by Next on the test thread.
        /// </summary>
        private BlockingCollection<RPCMessage> FSent;
        /// <summary>
        /// The answer the box timer gives to each message box; a test switches it to No when it
        /// needs a refusal.
        /// </summary>
        private DialogResult FAnswer = DialogResult.Yes;
        private List<string> FBoxes = new List<string>();
        /// <summary>
        /// Set by the ManagerClass callbacks that Run installs, to the event id reported as
        /// assigned or finished.
        /// </summary>
        private int FAssigned, FFinished;

        /// <summary>
        /// Walks up the base types for fields, because GetField on a derived type does not return a
        /// base class's private fields. If no field is found, it falls back to a property on the
        /// runtime type; a missing property gives a NullReferenceException.
        /// </summary>
        private static object Get(object AObject, string AName)
        {
            const BindingFlags LFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            for (Type LType = AObject.GetType(); LType != null; LType = LType.BaseType)
            {
                FieldInfo LField = LType.GetField(AName, LFlags);
                if (LField != null)
                    return LField.GetValue(AObject);
            }
            return AObject.GetType().GetProperty(AName, LFlags).GetValue(AObject);
        }

        private static void Call(object AObject, string AName, params object[] AArgs)
        {
            AObject.GetType().GetMethod(AName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AObject, AArgs);
        }

        /// <summary>
        /// Waits up to 10 seconds, pumping Windows messages every 10 ms so the window can handle
        /// incoming messages and timers meanwhile. The final assert evaluates the condition once
        /// more, so a timeout fails the test.
        /// </summary>
        private static void Until(Func<bool> ACondition)
        {
            DateTime LEnd = DateTime.Now.AddSeconds(10);
            while (!ACondition() && DateTime.Now < LEnd)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(ACondition());
        }

        /// <summary>
        /// The next message the window sent to the server (pings aside).
        /// </summary>
        private T Next<T>()
        {
            RPCMessage LMessage = null;
            // Once TryTake succeeds, LMessage is set and the condition short-circuits. Without
            // that check, the extra evaluation inside Until's final assert would take a second
            // message and lose it.
            Until(() => LMessage != null || FSent.TryTake(out LMessage));
            // IsType requires the exact type, so any other message arriving first fails the test.
            return Assert.IsType<T>(LMessage);
        }

        private void NextRelease(int ADriverID)
        {
            OwnershipRequest LRelease = Next<OwnershipRequest>();
            // The next message must release ownership of this driver.
            Assert.Equal(new object[] { ADriverID, OwneshipType.Release }, new object[] { LRelease.DriverID, LRelease.RequestType });
        }

        /// <summary>
        /// The own window of the one message item the main window holds, once it shows.
        /// </summary>
        private static Form Shown(WindowMain AWindow)
        {
            List<UserMessageItem> LItems = (List<UserMessageItem>)Get(AWindow, "FUserMessages");
            // Waits until exactly one message item exists and its own window is visible. Tests
            // therefore close each item before expecting the next one.
            Until(() => LItems.Count == 1 && Get(LItems[0], "FMessageWindow") is Form && ((Form)Get(LItems[0], "FMessageWindow")).Visible);
            return (Form)Get(LItems[0], "FMessageWindow");
        }

        private void Reply(RPCMessage AMessage)
        {
            // Sends raw bytes on the accepted socket, as the server would.
            FPeer.Send(RPCManager.Pack(AMessage));
        }

        private static void Select(DataGridView AGrid, string AColumn, object AValue)
        {
            // Equals compares the boxed cell value, so the value's type must match the column's
            // type, such as int for an id.
            DataGridViewRow LRow = AGrid.Rows.Cast<DataGridViewRow>().First(r => r.Cells[AColumn].Value.Equals(AValue));
            // The current cell is set to the first visible cell, because a hidden cell cannot
            // become the current cell.
            AGrid.CurrentCell = LRow.Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        }

        private void Accept()
        {
            // Blocks until the window's connection arrives. The health test calls this again after
            // closing the peer, so the window's reconnection is accepted.
            FPeer = FListener.Accept();
            RPCSocket LReader = new RPCSocket();
            LReader.GotMessage += (s, m) => { if (!(m is ManagerPing)) FSent.Add(m); };
            LReader.BeginReceive(FPeer);
        }

        /// <summary>
        /// Opens the window for AEventID against the test's server socket; message boxes are answered
        /// with FAnswer and their texts kept in FBoxes.
        /// </summary>
        private void Run(int AEventID, Action<WindowMain> ATest)
        {
            ManagerClass.Settings = new SettingsManager();
            // Settings must load from their file; the connection string and translation are built
            // from them.
            Assert.True(ManagerClass.Settings.LoadSettings());
            ManagerClass.Settings.LoadTranslation();
            ManagerClass.BuildConnectionString();
            ManagerClass.ClearDrivers();
            // Only drivers 1 to 4 are registered, so messages about any other driver id find no
            // match.
            foreach (int LDriver in new[] { 1, 2, 3, 4 })
                ManagerClass.AddDriver(LDriver);
            // -1 opens the window with no event to assign. Only the assignment test passes a real
            // event.
            ManagerClass.EventID = AEventID;
            ManagerClass.EventRegionID = -1;
            ManagerClass.EventAssigned = (ASender, AEvent) => FAssigned = AEvent;
            ManagerClass.EventFinished = (ASender, AEvent) => FFinished = AEvent;

            FSent = new BlockingCollection<RPCMessage>();
            FListener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            FListener.Bind(new IPEndPoint(IPAddress.Loopback, 0));
            FListener.Listen(1);
            ManagerClass.Connection = new ManagerConnection();
            // The listen backlog of 1 holds this connection until Accept takes it on the next
            // line.
            ManagerClass.Connection.Connect("127.0.0.1", (UInt16)((IPEndPoint)FListener.LocalEndPoint).Port);
            Accept();

            // Each box's text is recorded once, although it may be answered on several ticks
            // before it closes.
            HashSet<Form> LAnswered = new HashSet<Form>();
            System.Windows.Forms.Timer LBoxTimer = new System.Windows.Forms.Timer() { Interval = 100 };
            LBoxTimer.Tick += (s, e) =>
            {
                // A box of another thread may open or close meanwhile: answered until it closes.
                try
                {
                    // The list is copied first, because OpenForms can change while another
                    // thread's box opens or closes; that change is the InvalidOperationException
                    // caught below.
                    foreach (Form LBox in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Visible).ToList())
                    {
                        if (LAnswered.Add(LBox))
                            FBoxes.Add((string)Get(LBox, "msgbox_text"));
                        // The answer is set through BeginInvoke, on the thread that owns the box.
                        LBox.BeginInvoke(new Action(() => LBox.DialogResult = FAnswer));
                    }
                }
                catch (InvalidOperationException)
                {
                }
            };
            LBoxTimer.Start();
            // Created after the box timer starts, so boxes the window shows while loading are
            // answered too.
            WindowMain LWindow = new WindowMain();
            try
            {
                LWindow.Show();
                ATest(LWindow);
            }
            finally
            {
                // The connection goes first, so no further server messages arrive during teardown.
                ManagerClass.Connection.Dispose();
                Call(LWindow, "DeleteAllMessages");
                LWindow.Stop();
                // The map refresher waits on the window's thread: it is let finish first.
                while (!((Thread)Get(Get(LWindow, "MainMap"), "FRefresher")).Join(10))
                    Application.DoEvents();
                LWindow.Dispose();
                LBoxTimer.Dispose();
                FPeer.Close();
                FListener.Close();
            }
        }

        [Fact]
        public void AssignSendsTheEventAndItsReplyFreesTheWindow()
        {
            Run(104, w =>
            {
                DataGridView LDrivers = (DataGridView)Get(w, "driverListGrd");
                // Ona is driver 3 in the test data.
                int LRow = LDrivers.Rows.Cast<DataGridViewRow>().First(r => r.Cells["DriverName"].Value.Equals("Ona")).Index;
                // The header's double-click assigns nothing.
                Call(w, "driverListGrd_CellDoubleClick", null, new DataGridViewCellEventArgs(0, -1));
                Call(w, "driverListGrd_CellDoubleClick", null, new DataGridViewCellEventArgs(0, LRow));
                AssignEvent LSent = Next<AssignEvent>();
                Assert.Equal(new[] { 3, 104 }, new[] { LSent.DriverId, LSent.MeldenixEventId });

                // Answering the assignment fires EventAssigned with 104, puts the window back in
                // Free mode and clears its current event to -1.
                Reply(new AssignEvent(LSent, AssignmentResult.AssignedAsActive));
                Until(() => FAssigned == 104);
                Assert.Equal(ManagerMode.Free, ManagerClass.CurrentManagerMode);
                Assert.Equal(-1, ManagerClass.EventID);
            });
        }

        [Fact]
        public void UnassignTakesOwnershipConfirmsThenUnassignsAndReleases()
        {
            Run(-1, w =>
            {
                Select((DataGridView)Get(w, "assignedEventsGrd"), "DriverID", 1);
                Call(w, "unassignEventMni_Click", null, null);
                OwnershipRequest LAsk = Next<OwnershipRequest>();
                // Unassigning first asks the server to acquire driver 1, marked with the pending
                // operation.
                Assert.Equal(new object[] { 1, Operation.EventUnassignment, OwneshipType.Acquire }, new object[] { LAsk.DriverID, LAsk.PendingOperation, LAsk.RequestType });

                // Granting ownership (true) opens the unassign form. Finishing it sends the
                // unassignment, a FinishEventEarly note and a release, in that order.
                Reply(new OwnershipRequest(1, true, Operation.EventUnassignment, OwneshipType.Acquire, 0));
                Until(() => Get(w, "FUnassignForm") != null && ((Form)Get(w, "FUnassignForm")).Visible);
                Call(Get(w, "FUnassignForm"), "finishBtn_Click", null, null);
                UnassignEvent LUnassign = Next<UnassignEvent>();
                Assert.Equal(new[] { 1, 1, 101 }, new[] { LUnassign.DriverID, LUnassign.EventID, LUnassign.MeldenixEventID });
                Assert.Equal(GenerateEventNote.NoteType.FinishEventEarly, Next<GenerateEventNote>().Type);
                NextRelease(1);
                // Once released, the driver is no longer in the window's owned list.
                Assert.DoesNotContain(1, (List<int>)Get(w, "FOwnedDrivers"));
            });
        }

        [Fact]
        public void CancellingAnAssignedOrPendingEventUnassignsItOnceOwned()
        {
            Run(-1, w =>
            {
                Select((DataGridView)Get(w, "assignedEventsGrd"), "DriverID", 1);
                Call(w, "cancelEventMni_Click", null, null);
                Assert.Equal(Operation.EventCancellation, Next<OwnershipRequest>().PendingOperation);
                // When cancelling, the grant leads straight to the unassignment and a CancelEvent
                // note, with no form in between.
                Reply(new OwnershipRequest(1, true, Operation.EventCancellation, OwneshipType.Acquire, 0));
                UnassignEvent LUnassign = Next<UnassignEvent>();
                Assert.Equal(new[] { 1, 1, 101 }, new[] { LUnassign.DriverID, LUnassign.EventID, LUnassign.MeldenixEventID });
                Assert.Equal(GenerateEventNote.NoteType.CancelEvent, Next<GenerateEventNote>().Type);

                // Jonas's waiting event 103 in the pending list.
                Select((DataGridView)Get(w, "driverListGrd"), "DriverName", "Jonas");
                // Loads the pending list for the driver selected above.
                Call(w, "LoadPendingEvents");
                Select((DataGridView)Get(w, "pendingEventsGrd"), "PendingMeldenixId", 103);
                Call(w, "cancelEventMn1_Click", null, null);
                Assert.Equal(Operation.EventCancellation, Next<OwnershipRequest>().PendingOperation);
                Reply(new OwnershipRequest(1, true, Operation.EventCancellation, OwneshipType.Acquire, 0));
                LUnassign = Next<UnassignEvent>();
                // Event 3, Meldenix event 103, is the pending one. Its note type is
                // CancelPendingEvent.
                Assert.Equal(new[] { 1, 3, 103 }, new[] { LUnassign.DriverID, LUnassign.EventID, LUnassign.MeldenixEventID });
                Assert.Equal(GenerateEventNote.NoteType.CancelPendingEvent, Next<GenerateEventNote>().Type);
                // Each cancellation showed one message box, answered with the default Yes.
                Assert.Equal(2, FBoxes.Count);
            });
        }

        [Fact]
        public void StateRequestIsClaimedAnsweredAndCancelled()
        {
            Run(-1, w =>
            {
                List<UserMessageItem> LItems = (List<UserMessageItem>)Get(w, "FUserMessages");
                Panel LStrip = (Panel)Get(w, "messageHolderPnl");
                Reply(new StateRequest(3, "state_driving", "", "Ona", 3, 4));
                Form LRequest = Shown(w);
                // A click on the request window claims the driver: acquire ownership of driver 3.
                Call(LRequest, "GlobalClick", null, null);
                OwnershipRequest LClaim = Next<OwnershipRequest>();
                Assert.Equal(new object[] { 3, OwneshipType.Acquire }, new object[] { LClaim.DriverID, LClaim.RequestType });
                Call(LRequest, "allowBtn_Click", null, null);
                StateRequest LAllowed = Next<StateRequest>();
                // When allowed, StateID equals the requested state 4. The item is removed at once.
                Assert.Equal(new[] { 4, 3, 4 }, new[] { LAllowed.StateID, LAllowed.DriverID, LAllowed.NewStateID });
                Assert.Empty(LItems);

                Reply(new StateRequest(1, "state_free", "", "Rasa", 4, 3));
                Call(Shown(w), "denyBtn_Click", null, null);
                StateRequest LDenied = Next<StateRequest>();
                // When denied, StateID stays 1, the request's first argument, while NewStateID
                // keeps the request's 3.
                Assert.Equal(new[] { 1, 4, 3 }, new[] { LDenied.StateID, LDenied.DriverID, LDenied.NewStateID });

                // A hidden request waits on the strip until the driver cancels it.
                Reply(new StateRequest(1, "state_free", "", "Rasa", 4, 3));
                // Hiding closes the window but leaves the item on the message strip.
                Call(Shown(w), "hideBtn_Click_1", null, null);
                Assert.Contains(LItems[0], LStrip.Controls.Cast<Control>());
                // The driver's cancellation removes both the item and its control on the strip.
                Reply(new CancelStateRequest(1, "state_free", "", "Rasa", 4));
                Until(() => LItems.Count == 0);
                Assert.Empty(LStrip.Controls);
            });
        }

        [Fact]
        public void StateTimeoutShowsItsWindowUntilOK()
        {
            Run(-1, w =>
            {
                List<UserMessageItem> LItems = (List<UserMessageItem>)Get(w, "FUserMessages");
                Reply(new StateTimeout(3, "state_driving", "", "Jonas", 1));
                // A StateTimeout is shown in a TimeoutMessageFrm.
                Form LTimeout = Assert.IsType<TimeoutMessageFrm>(Shown(w));
                Call(LTimeout, "okBtn_Click", null, null);
                Assert.Empty(LItems);
                // OK removes the item and hides the window.
                Assert.False(LTimeout.Visible);
            });
        }

        [Fact]
        public void FinishConfirmationAllowedFinishesTheEventAndDeniedIsForwarded()
        {
            Run(-1, w =>
            {
                Reply(new RPCConfirmFinish(5, "state_finished", "", "Petras", 2, false));
                Form LConfirm = Shown(w);
                ListBox LNotes = (ListBox)Get(LConfirm, "notesLst");
                // The notes list is filled from the database, and the last note is picked.
                Assert.NotEqual(0, LNotes.Items.Count);
                LNotes.SelectedIndex = LNotes.Items.Count - 1;
                Call(LConfirm, "finishBtn_Click", null, null);
                RPCConfirmFinish LAllowed = Next<RPCConfirmFinish>();
                Assert.True(LAllowed.DoFinish);
                // Allowing sends DoFinish with the selected note's ID.
                Assert.Equal(((UserNote)LNotes.SelectedItem).ID, LAllowed.NoteId);
                // Petras is the last driver on event 102: it is finished and he is released.
                NextRelease(2);
                Assert.Equal(102, FFinished);

                Reply(new RPCConfirmFinish(5, "state_finished", "", "Jonas", 1, false));
                // Denying is forwarded with DoFinish false for driver 1.
                Call(Shown(w), "denyBtn_Click", null, null);
                RPCConfirmFinish LDenied = Next<RPCConfirmFinish>();
                Assert.Equal(1, LDenied.DriverID);
                Assert.False(LDenied.DoFinish);
            });
        }

        [Fact]
        public void DriversFinishStateIsAskedThenReleasedOrAnsweredWithError()
        {
            Run(-1, w =>
            {
                // A Finish state asks with a box. The default Yes releases driver 2 and finishes
                // event 102.
                Reply(new RPCDriverStateChanged(2, (int)ExtendedState.Finish, "Petras"));
                NextRelease(2);
                Assert.Equal(102, FFinished);

                // With No, the window sends driver 1 an Error state instead.
                FAnswer = DialogResult.No;
                Reply(new RPCDriverStateChanged(1, (int)ExtendedState.Finish, "Jonas"));
                RPCDriverStateChanged LError = Next<RPCDriverStateChanged>();
                Assert.Equal(new[] { 1, (int)ExtendedState.Error }, new[] { LError.DriverID, LError.StateID });
                // One box per Finish state: the first answered Yes, the second No.
                Assert.Equal(2, FBoxes.Count);
            });
        }

        [Fact]
        public void ObjectCoordinatesAreRequestedAndEachResultIsShown()
        {
            Run(-1, w =>
            {
                Select((DataGridView)Get(w, "assignedEventsGrd"), "DriverID", 1);
                Call(w, "setObjectCoordinatesBtn_Click", null, null);
                SetObjectCoordinates LRequest = Next<SetObjectCoordinates>();
                Assert.Equal(new[] { 1, 101 }, new[] { LRequest.DriverID, LRequest.EventID });

                SetObjectCoordinateResult[] LResults = (SetObjectCoordinateResult[])Enum.GetValues(typeof(SetObjectCoordinateResult));
                foreach (SetObjectCoordinateResult LResult in LResults)
                    Reply(new SetObjectCoordinatesResponse(54.68, 25.28, "Bank branch", LResult));
                // One box appears before the results, then one per result. The box right after
                // carries the coordinates, each result's text differs, and every result after the
                // first names the object.
                Until(() => FBoxes.Count == 1 + LResults.Length);
                Assert.Contains("54.68", FBoxes[1]);
                Assert.Equal(LResults.Length, FBoxes.Skip(1).Distinct().Count());
                Assert.All(FBoxes.Skip(2), t => Assert.Contains("Bank branch", t));
            });
        }

        [Fact]
        public void FeatureMaxDriversLimitsTheDriverTable()
        {
            Run(-1, w =>
            {
                BindingSource LDrivers = (BindingSource)Get(w, "ActiveDriversBds");
                // Only drivers 1 and 3 are allowed. The table narrows to Jonas and Ona, who have
                // those ids in the test data.
                Feature_MaxDrivers LAllowed = new Feature_MaxDrivers(10);
                LAllowed.AddDriver(1);
                LAllowed.AddDriver(3);
                Reply(LAllowed);
                Until(() => LDrivers.Cast<DataRowView>().Select(r => r["DriverName"].ToString()).SequenceEqual(new[] { "Jonas", "Ona" }));
            });
        }

        [Fact]
        public void PositionsListAndZoneChangesReachTheMapAndTables()
        {
            Run(-1, w =>
            {
                IList LMarkers = (IList)Get(Get(Get(w, "MainMap"), "FDriverMarkers"), "Markers");
                // Driver 5 is not among the drivers Run registers, so no marker of its position
                // may appear.
                Reply(new DriverGPSChanged(5, "Tomas", new Location(54.6855, 25.2805) { TimeStamp = DateTime.Now }));
                Reply(new DriverGPSChanged(3, "Ona", new Location(54.6905, 25.2905) { TimeStamp = DateTime.Now }));
                Until(() => LMarkers.Cast<GMapMarker>().Any(m => m.Position.Lat == 54.6905));
                Assert.DoesNotContain(LMarkers.Cast<GMapMarker>(), m => m.Position.Lat == 54.6855);

                // Zones are reloaded only while they are being managed.
                int LZones = 0;
                ((ZoneManager)Get(w, "FZoneManager")).OnZoneLoaded += (AName, AID, APoints) => LZones++;
                foreach (RPCMessage LChange in new RPCMessage[] { new ZoneListChanged(), new DriverListChanged(), new StateListChanged() })
                {
                    // The current objects are captured before the change, so the wait below can
                    // see the window replace them.
                    object LTable = Get(w, "FActiveDrivers"), LEvents = Get(w, "FAssignedEvents");
                    Reply(LChange);
                    // Driver and state changes reload the assigned events too: they show both.
                    if (!(LChange is ZoneListChanged))
                        Until(() => Get(w, "FActiveDrivers") != LTable && Get(w, "FAssignedEvents") != LEvents);
                }
                // None of the three changes loaded a zone outside zone drawing.
                Assert.Equal(0, LZones);
                // In DrawZone mode, a zone list change reloads the zones through OnZoneLoaded.
                Call(w, "SetManagerMode", ManagerMode.DrawZone);
                LZones = 0;
                Reply(new ZoneListChanged());
                Until(() => LZones > 0);
            });
        }

        [Fact]
        public void RefreshChecksHealthAndTheStatusIconsFollowServerAndDatabase()
        {
            Run(-1, w =>
            {
                Label LServer = (Label)Get(w, "serverStatusLab");
                PictureBox LServerImg = (PictureBox)Get(w, "serverStatusImg");
                PictureBox LSQLImg = (PictureBox)Get(w, "sqlStatusImg");
                // The status timer is stopped so the test runs StatusTimer_Elapsed itself and sees
                // each tick's icon.
                Call(w, "StopStatusTimer");
                Call(w, "refreshMnu_Click", null, null);
                Next<CheckHealth>();
                Call(w, "StatusTimer_Elapsed", null, null);
                // Tag 2 is the icon once the health check has passed.
                Assert.Equal(2, LServerImg.Tag);

                // The server goes: the icon blinks until the connection's retry gets through again.
                FPeer.Close();
                // The label's Tag turns false when the window loses the server connection.
                Until(() => !(bool)LServer.Tag);
                List<object> LBlink = new List<object>();
                for (int i = 0; i < 2; i++)
                {
                    Call(w, "StatusTimer_Elapsed", null, null);
                    LBlink.Add(LServerImg.Tag);
                }
                // While the server is gone, the icon alternates between 0 and 1 on each tick.
                Assert.Equal(new object[] { 0, 1 }, LBlink);
                // A new accepted connection lets the window's retry get through, and the label's
                // Tag turns true again.
                Accept();
                Until(() => (bool)LServer.Tag);
                Call(w, "StatusTimer_Elapsed", null, null);
                Assert.Equal(2, LServerImg.Tag);

                string LConnection = ManagerClass.GConnectionString;
                // A wrong password makes the next refresh's database check fail, so the SQL icon
                // leaves 2 until the string is restored.
                ManagerClass.GConnectionString = LConnection.Replace("Password=davp", "Password=wrong");
                Call(w, "refreshMnu_Click", null, null);
                Call(w, "StatusTimer_Elapsed", null, null);
                Assert.NotEqual(2, LSQLImg.Tag);
                ManagerClass.GConnectionString = LConnection;
                Call(w, "refreshMnu_Click", null, null);
                Call(w, "StatusTimer_Elapsed", null, null);
                Assert.Equal(2, LSQLImg.Tag);
            });
        }
    }
}
