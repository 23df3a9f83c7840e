/*
 * Tests DriverManager's settings, connection string, registry fallback, driver list and its save
 * dialogs against the sample database. The program's state is static, so StartUp reloads the
 * settings, rebuilds the connection string and puts in a server connection that is stopped at
 * once. Modal dialogs are driven by Dialog: a Windows Forms timer ticks on the UI thread while the
 * dialog's own message loop runs. Each tick either answers a new message box with OK, keeping its
 * text, or runs the next scripted step on the dialog. Enter fills a bound text box and pushes the
 * value into its binding. Round-trip tests save through one form and check the result through a
 * fresh one. A tick-based stamp makes each run's text unique.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DriverManager;
using GMap.NET;
using Microsoft.Win32;
using Xunit;

namespace Tests
{
    /// <summary>
    /// DriverManager against the davp database that DriverManager/sql/setup.sh makes. The
    /// program's state is static, so these run one after another in one class.
    /// </summary>
    public class DriverManagerTests
    {
        /// <summary>
        /// Tests that change the connection string leave it changed, so each test starts from here.
        /// </summary>
        private static void StartUp()
        {
            ManagerClass.Settings = new SettingsManager();
            Assert.True(ManagerClass.Settings.LoadSettings());
            ManagerClass.BuildConnectionString();
            // The window follows the server link; this one never connects.
            ManagerClass.Connection = new ManagerConnection();
            ManagerClass.Connection.Stop();
        }

        /// <summary>
        /// Looks for a field first and a property second. A name that is neither makes the property
        /// lookup return null, which ends in a NullReferenceException.
        /// </summary>
        private static object Get(object AObject, string AName)
        {
            Type LType = AObject.GetType();
            const BindingFlags LFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo LField = LType.GetField(AName, LFlags);
            return LField != null ? LField.GetValue(AObject) : LType.GetProperty(AName, LFlags).GetValue(AObject);
        }

        private static void Call(object AObject, string AName, params object[] AArgs)
        {
            // Only non-public instance methods are found. Exceptions from the target come back
            // wrapped in a TargetInvocationException.
            AObject.GetType().GetMethod(AName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AObject, AArgs);
        }

        /// <summary>
        /// Runs AOpen, which shows a modal dialog of type T: each tick that finds the dialog with no
        /// message box over it takes the next of ASteps. Message boxes are answered OK, their texts
        /// kept in ABoxes.
        /// </summary>
        private static void Dialog<T>(Action AOpen, List<string> ABoxes, params Action<T>[] ASteps) where T : Form
        {
            // The steps go into a queue, so each runs once and in the given order.
            Queue<Action<T>> LSteps = new Queue<Action<T>>(ASteps);
            // A message box can stay visible for several ticks before its close takes effect, so
            // each box is recorded and answered only once.
            HashSet<Form> LAnswered = new HashSet<Form>();
            using (Timer LTimer = new Timer() { Interval = 100 })
            {
                LTimer.Tick += (s, e) =>
                {
                    List<Form> LOpen = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                    // A message box is recognised by its form's type name, and its text is read
                    // from its msgbox_text field.
                    Form LBox = LOpen.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                    T LDialog = LOpen.OfType<T>().FirstOrDefault();
                    // A visible box always takes the tick, even one already answered, so no step
                    // runs while any message box is on screen.
                    if (LBox != null && LAnswered.Add(LBox))
                    {
                        ABoxes.Add((string)Get(LBox, "msgbox_text"));
                        // Setting DialogResult on a modal form closes it. BeginInvoke does this on
                        // the box's thread after the tick has returned.
                        LBox.BeginInvoke(new Action(() => LBox.DialogResult = DialogResult.OK));
                    }
                    else if (LBox == null && LDialog != null && LSteps.Count > 0)
                    {
                        Action<T> LStep = LSteps.Dequeue();
                        // The step is queued on the dialog's thread and runs after this tick
                        // returns.
                        LDialog.BeginInvoke(new Action(() => LStep(LDialog)));
                    }
                };
                LTimer.Start();
                // AOpen returns once the modal dialog closes, and the timer ticks while it is
                // open. Leaving the using block disposes the timer.
                AOpen();
            }
            // If the dialog closed before every step ran, the leftover steps fail the test here.
            Assert.Empty(LSteps);
        }

        /// <summary>
        /// Types AText into the named box of AForm and leaves it: its binding takes the text.
        /// </summary>
        private static void Enter(Form AForm, string AName, string AText)
        {
            Control LBox = (Control)Get(AForm, AName);
            // Setting Text alone does not update the source. WriteValue pushes the value through
            // each binding without moving focus.
            LBox.Text = AText;
            foreach (Binding LBinding in LBox.DataBindings)
                LBinding.WriteValue();
        }

        [Fact]
        public void StartUpReadsTheSampleSettingsAndBuildsTheConnectionString()
        {
            StartUp();
            Assert.Equal((ushort)30006, ManagerClass.Settings.Settings.ServerPort);
            // The connection string is built from the loaded settings, with host and port joined
            // by a comma.
            Assert.Equal("Data Source=127.0.0.1,5432;Initial Catalog=davp;User ID=davp;Password=davp", ManagerClass.GConnectionString);
        }

        [Fact]
        public void WithoutASettingsFileTheClientRegistryGivesTheConnection()
        {
            RegistryKey LKey = Registry.CurrentUser.CreateSubKey(@"software\SelviDexClient\DBConnection");
            LKey.SetValue("Host", "127.0.0.1,5432");
            LKey.SetValue("UserName", "davp");
            // The registry password is stored as the Base64 of its UTF-8 bytes. The connection
            // string below shows it read back as plain text.
            LKey.SetValue("Password", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("davp")));
            Registry.CurrentUser.CreateSubKey(@"software\SelviDexClient\TCPConnection").SetValue("Host", "127.0.0.1");
            try
            {
                ManagerClass.Settings = new SettingsManager();
                Assert.True(ManagerClass.Settings.LoadSettingsFromMeldenixRegistry());
                ManagerClass.BuildConnectionString();
                Assert.Equal("Data Source=127.0.0.1,5432;Initial Catalog=davp;User ID=davp;Password=davp", ManagerClass.GConnectionString);
                // No port is written to the registry, yet ServerPort still reads 30006.
                Assert.Equal((ushort)30006, ManagerClass.Settings.Settings.ServerPort);
            }
            finally
            {
                // The whole key tree is deleted, even when an assert fails, so later runs start
                // without it.
                Registry.CurrentUser.DeleteSubKeyTree(@"software\SelviDexClient");
            }
            // A missing key leaves the settings as they were.
            Assert.False(ManagerClass.Settings.LoadSettingsFromMeldenixRegistry());
            Assert.Equal("davp", ManagerClass.Settings.Settings.SQLUserName);
        }

        [Fact]
        public void DriverSelectionListsTheAllowedDriversWithTheEventRegionFirst()
        {
            StartUp();
            // The server allows drivers 1..4: Jonas ;1;, Petras ;1;2;, Ona ;2;, Rasa ;3; (not Tomas).
            ManagerClass.ClearDrivers();
            foreach (int LDriver in new[] { 1, 2, 3, 4 })
                ManagerClass.AddDriver(LDriver);
            ManagerClass.EventID = 103;
            // Region 2 appears in the lists of drivers 3 and 2, so they lead the list; drivers 1
            // and 4 follow.
            ManagerClass.EventRegionID = 2;

            WindowMain LWindow = new WindowMain();
            try
            {
                BindingSource LDrivers = (BindingSource)Get(LWindow, "ActiveDriversBds");
                Assert.Equal(new[] { "Ona", "Petras", "Jonas", "Rasa" }, LDrivers.Cast<DataRowView>().Select(r => r["DriverName"].ToString()));
                // A window built with an event set starts in DriverSelection mode.
                Assert.Equal(ManagerMode.DriverSelection, ManagerClass.CurrentManagerMode);

                // The database status reaches the status icon on the next tick.
                Call(LWindow, "StatusTimer_Elapsed", null, null);
                Assert.Equal(2, ((PictureBox)Get(LWindow, "sqlStatusImg")).Tag);
            }
            finally
            {
                LWindow.Stop();
                LWindow.Dispose();
            }

            // With a wrong password, loading the notes fails and clears SQLServerState. The string
            // is not restored here; the next StartUp rebuilds it.
            ManagerClass.GConnectionString = ManagerClass.GConnectionString.Replace("Password=davp", "Password=wrong");
            using (ManageNotesFrm LNotes = new ManageNotesFrm())
                LNotes.LoadNotes();
            Assert.False(ManagerClass.SQLServerState);
        }

        [Fact]
        public void NotesSaveWritesChangedRemovedAndAddedNotes()
        {
            StartUp();
            string LStamp = DateTime.Now.Ticks.ToString();
            int LCount;
            string LRemoved;
            using (ManageNotesFrm LForm = new ManageNotesFrm())
            {
                LForm.LoadNotes();
                // Edits go straight into the form's note list, which holds objects with a Text
                // property.
                IList LNotes = (IList)Get(LForm, "FFinishNotesAfter");
                LCount = LNotes.Count;
                LNotes[0].GetType().GetProperty("Text").SetValue(LNotes[0], "Changed " + LStamp);
                LRemoved = (string)Get(LNotes[LCount - 1], "Text");
                // The last note is removed, and the add click appends a new note at index LCount -
                // 1, so the count is back to LCount.
                LNotes.RemoveAt(LCount - 1);
                Call(LForm, "addBtn_Click", null, null);
                LNotes[LCount - 1].GetType().GetProperty("Text").SetValue(LNotes[LCount - 1], "Added " + LStamp);
                // Save writes the differences from the loaded notes: one changed, one removed and
                // one added.
                Call(LForm, "saveBtn_Click", null, null);
                Assert.True(LForm.Changed);
            }

            using (ManageNotesFrm LForm = new ManageNotesFrm())
            {
                LForm.LoadNotes();
                List<string> LTexts = ((IList)Get(LForm, "FFinishNotesAfter")).Cast<object>().Select(n => (string)Get(n, "Text")).ToList();
                // One note removed and one added leave the count unchanged.
                Assert.Equal(LCount, LTexts.Count);
                Assert.Equal("Changed " + LStamp, LTexts[0]);
                Assert.Equal("Added " + LStamp, LTexts[LCount - 1]);
                Assert.DoesNotContain(LRemoved, LTexts);
            }

            // Notes that could not be loaded are not deleted by a save.
            using (ManageNotesFrm LForm = new ManageNotesFrm())
            {
                // The wrong password makes the load fail. The connection string is restored before
                // saving, so the save can reach the database with an empty loaded list.
                ManagerClass.GConnectionString = ManagerClass.GConnectionString.Replace("Password=davp", "Password=wrong");
                LForm.LoadNotes();
                ManagerClass.BuildConnectionString();
                Call(LForm, "saveBtn_Click", null, null);
            }
            using (ManageNotesFrm LForm = new ManageNotesFrm())
            {
                LForm.LoadNotes();
                // The count is unchanged, so the save after a failed load deleted nothing.
                Assert.Equal(LCount, ((IList)Get(LForm, "FFinishNotesAfter")).Count);
            }
        }

        /// <summary>
        /// Builds a grid with the columns ZoneManager's list needs, bound to Name and ID. The form
        /// is shown so the grid is created and holds its bound rows.
        /// </summary>
        private static DataGridView ZoneGrid(Form AForm)
        {
            DataGridView LGrid = new DataGridView();
            LGrid.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ZoneNameCol", DataPropertyName = "Name" });
            LGrid.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ZoneIdCol", DataPropertyName = "ID" });
            AForm.Controls.Add(LGrid);
            AForm.Show();
            return LGrid;
        }

        [Fact]
        public void ZoneSaveStoresANewZoneWithItsPoints()
        {
            StartUp();
            List<PointLatLng> LPoints = new List<PointLatLng>() { new PointLatLng(54.61, 25.21), new PointLatLng(54.62, 25.22), new PointLatLng(54.61, 25.23) };
            using (Form LForm = new Form())
            {
                ZoneManager LZones = new ZoneManager();
                LZones.SetListGrid(ZoneGrid(LForm));
                LZones.LoadZoneList();
                LZones.AddZone();
                // AddPoint returns true for each accepted point of the zone being added.
                foreach (PointLatLng LPoint in LPoints)
                    Assert.True(LZones.AddPoint(LPoint));
                LZones.SaveZones();
            }

            Dictionary<int, List<PointLatLng>> LLoaded = new Dictionary<int, List<PointLatLng>>();
            using (Form LForm = new Form())
            {
                ZoneManager LZones = new ZoneManager();
                // Every zone loaded from the database reports its points here, keyed by zone ID.
                LZones.OnZoneLoaded += (AName, AID, APoints) => LLoaded.Add(AID, APoints);
                LZones.SetListGrid(ZoneGrid(LForm));
                LZones.LoadZoneList();
            }
            // The new zone is taken to be the one with the highest ID, and its points must come
            // back equal and in order.
            Assert.Equal(LPoints, LLoaded[LLoaded.Keys.Max()]);
        }

        [Fact]
        public void DriverFormStoresANewDriverWithItsObjectNumberNormalisedAndRefusesATakenName()
        {
            StartUp();
            // The tick-based name is unique per run, so it cannot already be taken.
            string LName = "Driver " + DateTime.Now.Ticks;
            List<string> LBoxes = new List<string>();
            using (manageDriversFrm LForm = new manageDriversFrm())
            {
                LForm.LoadList();
                // Save is clicked as its button does (the handler, then the button's OK); the first
                // save, with Jonas's name, is refused and leaves the driver form open.
                Dialog<EditDriverFrm>(() => Call(LForm, "addBtn_Click", null, null), LBoxes,
                    f => { Enter(f, "nameEdt", "Jonas"); Enter(f, "objectNrEdt", " 1a - 3 - ff "); Call(f, "saveBtn_Click", null, null); },
                    f => { Enter(f, "nameEdt", LName); Call(f, "saveBtn_Click", null, null); f.DialogResult = DialogResult.OK; });
                Assert.True(LForm.Changed);
            }
            // Only the refusal raised a box; the second save raised none.
            Assert.Single(LBoxes);

            using (manageDriversFrm LForm = new manageDriversFrm())
            {
                LForm.LoadList();
                List<Driver> LDrivers = ((DriverList)Get(LForm, "FDrivers")).ToList();
                // The stored value " 1a - 3 - ff " comes back as 1A-3-FF-0: spaces gone, letters
                // in upper case and a fourth group 0 added.
                Assert.Equal("1A-3-FF-0", LDrivers.Single(d => d.Name == LName).ObjectNumber);
                // The refused save added no second driver with the taken name.
                Assert.Single(LDrivers, d => d.Name == "Jonas");
            }
        }

        [Fact]
        public void DriverFormThatCouldNotReadItsListsKeepsTheDriversRegionsAndZones()
        {
            StartUp();
            Driver LDriver = new Driver(1, "Jonas", "", "North; ", "", false, false, true) { Zones = new List<int> { 1 }, Regions = new List<int> { 2 } };
            // Port 1 takes no connection, so the form cannot read its lists of regions and zones.
            ManagerClass.GConnectionString = "Data Source=127.0.0.1,1;Initial Catalog=davp;User ID=davp;Password=davp";
            try
            {
                using (EditDriverFrm LForm = new EditDriverFrm())
                {
                    LForm.Prepare(LDriver);
                    Call(LForm, "saveBtn_Click", null, null);
                }
            }
            finally
            {
                // The connection string and server state flag are restored even if the save
                // throws.
                ManagerClass.BuildConnectionString();
                ManagerClass.SQLServerState = true;
            }
            // The driver's region text, zone and region must survive the save unchanged.
            Assert.Equal(new object[] { "North; ", 1, 2 }, new object[] { LDriver.Region, LDriver.Zones.Single(), LDriver.Regions.Single() });
        }

        [Fact]
        public void StatesSaveStoresAnAddedAndAnEditedStateAndKeepsTheBaseStates()
        {
            StartUp();
            string LStamp = DateTime.Now.Ticks.ToString();
            using (ManageStatesFrm LForm = new ManageStatesFrm())
            {
                LForm.LoadStates();
                LForm.Show();
                BindingList<DriverState> LStates = (BindingList<DriverState>)Get(LForm, "FStatesAfter");
                DataGridView LGrid = (DataGridView)Get(LForm, "statesGrd");
                // The current cell is put on the first row, so the delete targets that state.
                LGrid.CurrentCell = LGrid.Rows[0].Cells["StateNameCol"];
                Call(LForm, "deleteBtn_Click", null, null);
                // Editing the second state and adding a state happen on the same list that the
                // form saves.
                LStates[1].Text = "Edited " + LStamp;
                Call(LForm, "addBtn_Click", null, null);
                LStates[LStates.Count - 1].Name = "Added " + LStamp;
                // Time is given as an hours:minutes:seconds string.
                LStates[LStates.Count - 1].Time = "00:01:30";
                Call(LForm, "saveBtn_Click", null, null);
                Assert.True(LForm.Changed);
            }

            using (ManageStatesFrm LForm = new ManageStatesFrm())
            {
                LForm.LoadStates();
                List<DriverState> LStates = ((BindingList<DriverState>)Get(LForm, "FStatesAfter")).ToList();
                // The state deleted earlier still leads with ID 1, so the base state was kept.
                Assert.Equal(1, LStates[0].ID);
                Assert.Equal("Edited " + LStamp, LStates[1].Text);
                Assert.Equal(new[] { "Added " + LStamp, "00:01:30" }, new[] { LStates.Last().Name, LStates.Last().Time });
            }
        }

        [Fact]
        public void SettingsSaveWritesAChangedValueToTheFileAndTheMap()
        {
            StartUp();
            // The settings file sits next to the program's assembly. Its text is kept so the
            // finally block can write it back.
            string LFile = Path.Combine(Path.GetDirectoryName(typeof(SettingsManager).Assembly.Location), "DriverManager.xml");
            string LSaved = File.ReadAllText(LFile);
            // Adding 60 gives a value different from the stored history time.
            ushort LHistory = (ushort)(ManagerClass.Settings.Settings.HistoryTime + 60);
            WindowMain LWindow = new WindowMain();
            try
            {
                // The settings dialog is opened from its menu item. The step sets the history time
                // and saves, and the message box texts are not checked.
                Dialog<SettingsFrm>(() => Call(LWindow, "settingsToolStripMenuItem_Click", null, null), new List<string>(),
                    f => { ((NumericUpDown)Get(f, "historyTimeEdt")).Value = LHistory; Call(f, "saveBtn_Click", null, null); });
                // The saved value reaches the window's map as MaxHistoryTime.
                Assert.Equal(LHistory, ((MapControl)Get(LWindow, "MainMap")).MaxHistoryTime);
                // A fresh SettingsManager reads the file again, so the check covers what was
                // written to disk.
                SettingsManager LRead = new SettingsManager();
                Assert.True(LRead.LoadSettings());
                Assert.Equal(LHistory, LRead.Settings.HistoryTime);
                // The password is kept, but not as plain text.
                Assert.Equal("davp", LRead.Settings.SQLPassword);
                Assert.DoesNotContain("Password>davp<", File.ReadAllText(LFile));
            }
            finally
            {
                LWindow.Stop();
                LWindow.Dispose();
                // The file is restored even if an assert fails, so the changed history time does
                // not leak into other runs.
                File.WriteAllText(LFile, LSaved);
            }
        }
    }
}
