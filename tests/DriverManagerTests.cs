using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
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
    /// DriverManager against the davp database that 003_DriverManager/sql/setup.sh makes. The
    /// program's state is static, so these run one after another in one class.
    /// </summary>
    public class DriverManagerTests
    {
        private static void StartUp()
        {
            ManagerClass.Settings = new SettingsManager();
            Assert.True(ManagerClass.Settings.LoadSettings());
            ManagerClass.BuildConnectionString();
            // The window follows the server link; this one never connects.
            ManagerClass.Connection = new ManagerConnection();
            ManagerClass.Connection.Stop();
        }

        private static object Get(object AObject, string AName)
        {
            Type LType = AObject.GetType();
            const BindingFlags LFlags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
            FieldInfo LField = LType.GetField(AName, LFlags);
            return LField != null ? LField.GetValue(AObject) : LType.GetProperty(AName, LFlags).GetValue(AObject);
        }

        private static void Call(object AObject, string AName, params object[] AArgs)
        {
            AObject.GetType().GetMethod(AName, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(AObject, AArgs);
        }

        [Fact]
        public void StartUpReadsTheSampleSettingsAndBuildsTheConnectionString()
        {
            StartUp();
            Assert.Equal((ushort)30006, ManagerClass.Settings.Settings.ServerPort);
            Assert.Equal("Data Source=127.0.0.1,5432;Initial Catalog=davp;User ID=davp;Password=davp", ManagerClass.GConnectionString);
        }

        [Fact]
        public void WithoutASettingsFileTheClientRegistryGivesTheConnection()
        {
            RegistryKey LKey = Registry.CurrentUser.CreateSubKey(@"software\SelviDexClient\DBConnection");
            LKey.SetValue("Host", "127.0.0.1,5432");
            LKey.SetValue("UserName", "davp");
            LKey.SetValue("Password", Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("davp")));
            Registry.CurrentUser.CreateSubKey(@"software\SelviDexClient\TCPConnection").SetValue("Host", "127.0.0.1");
            try
            {
                ManagerClass.Settings = new SettingsManager();
                Assert.True(ManagerClass.Settings.LoadSettingsFromMeldenixRegistry());
                ManagerClass.BuildConnectionString();
                Assert.Equal("Data Source=127.0.0.1,5432;Initial Catalog=davp;User ID=davp;Password=davp", ManagerClass.GConnectionString);
                Assert.Equal((ushort)30006, ManagerClass.Settings.Settings.ServerPort);
            }
            finally
            {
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
            ManagerClass.EventRegionID = 2;

            WindowMain LWindow = new WindowMain();
            try
            {
                BindingSource LDrivers = (BindingSource)Get(LWindow, "ActiveDriversBds");
                Assert.Equal(new[] { "Ona", "Petras", "Jonas", "Rasa" }, LDrivers.Cast<DataRowView>().Select(r => r["DriverName"].ToString()));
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
                IList LNotes = (IList)Get(LForm, "FFinishNotesAfter");
                LCount = LNotes.Count;
                LNotes[0].GetType().GetProperty("Text").SetValue(LNotes[0], "Changed " + LStamp);
                LRemoved = (string)Get(LNotes[LCount - 1], "Text");
                LNotes.RemoveAt(LCount - 1);
                Call(LForm, "addBtn_Click", null, null);
                LNotes[LCount - 1].GetType().GetProperty("Text").SetValue(LNotes[LCount - 1], "Added " + LStamp);
                Call(LForm, "saveBtn_Click", null, null);
                Assert.True(LForm.Changed);
            }

            using (ManageNotesFrm LForm = new ManageNotesFrm())
            {
                LForm.LoadNotes();
                List<string> LTexts = ((IList)Get(LForm, "FFinishNotesAfter")).Cast<object>().Select(n => (string)Get(n, "Text")).ToList();
                Assert.Equal(LCount, LTexts.Count);
                Assert.Equal("Changed " + LStamp, LTexts[0]);
                Assert.Equal("Added " + LStamp, LTexts[LCount - 1]);
                Assert.DoesNotContain(LRemoved, LTexts);
            }
        }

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
                foreach (PointLatLng LPoint in LPoints)
                    Assert.True(LZones.AddPoint(LPoint));
                LZones.SaveZones();
            }

            Dictionary<int, List<PointLatLng>> LLoaded = new Dictionary<int, List<PointLatLng>>();
            using (Form LForm = new Form())
            {
                ZoneManager LZones = new ZoneManager();
                LZones.OnZoneLoaded += (AName, AID, APoints) => LLoaded.Add(AID, APoints);
                LZones.SetListGrid(ZoneGrid(LForm));
                LZones.LoadZoneList();
            }
            Assert.Equal(LPoints, LLoaded[LLoaded.Keys.Max()]);
        }
    }
}
