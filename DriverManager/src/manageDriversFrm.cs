/*
 * The list of drivers: LoadList reads them with their regions and zones, Add and Edit open the
 * existing EditDriverFrm and save what it returns, Delete removes the selected driver. Changed
 * tells the caller whether anything was written.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;
using Translator;

namespace DriverManager
{
    /// <summary>
    /// Every path that writes to the database (SaveDriver, deleteBtn_Click) ends by calling
    /// LoadList, whether the write succeeded or failed, so the grid always shows what the database
    /// returned rather than the edited objects.
    /// </summary>
    public class manageDriversFrm : Form
    {
        /// <summary>
        /// The grid's BindingSource is built over this one instance in the constructor, so LoadList
        /// refills it with Clear and Add and never assigns a new list.
        /// </summary>
        private DriverList FDrivers;
        private DataGridView driversGrd;
        private FlowLayoutPanel buttonsPnl;

        /// <summary>
        /// Only SaveDriver and deleteBtn_Click set this, to true and only after their database work
        /// finishes without an exception; nothing here sets it back to false.
        /// </summary>
        public bool Changed { get; private set; }

        public manageDriversFrm()
        {
            Name = "manageDriversFrm";
            Text = "Drivers";
            ClientSize = new System.Drawing.Size(520, 420);
            StartPosition = FormStartPosition.CenterParent;
            FDrivers = new DriverList();

            driversGrd = FormParts.Grid(new DataGridView(), "driversGrd", new BindingSource(FDrivers, null),
                FormParts.Column("DriverNameCol", "Driver", "Name", true),
                FormParts.Column("DriverRegionCol", "Region", "Region", true),
                FormParts.Column(new DataGridViewCheckBoxColumn(), "DriverActiveCol", "Active", "Active", true));
            // A double-click on a cell takes the same path as the Edit button, so it acts on
            // SelectedDriver(), not on the clicked cell's row as such.
            driversGrd.CellDoubleClick += (sender, e) => editBtn_Click(sender, e);

            buttonsPnl = new FlowLayoutPanel();
            buttonsPnl.Dock = DockStyle.Bottom;
            buttonsPnl.AutoSize = true;
            buttonsPnl.Controls.AddRange(new Control[] { FormParts.Button("addBtn", "Add", addBtn_Click), FormParts.Button("editBtn", "Edit", editBtn_Click),
                FormParts.Button("deleteBtn", "Delete", deleteBtn_Click), FormParts.Button("closeBtn", "Close", null) });
            ((Button)buttonsPnl.Controls["closeBtn"]).DialogResult = DialogResult.OK;

            Controls.Add(driversGrd);
            Controls.Add(buttonsPnl);
        }

        /// <summary>
        /// Both queries run on one connection and one command: the drivers first, then the zone
        /// rows attached to them by DriverID. Because Clear runs before the try, a failure partway
        /// through leaves only the drivers read so far in the list, and the error is only logged.
        /// </summary>
        public void LoadList()
        {
            FDrivers.Clear();
            try
            {
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_LoadDriverList, LConn))
                    {
                        LConn.Open();
                        // The flag turns true as soon as Open succeeds and false in the catch, so
                        // it follows whether the server could be reached and read.
                        ManagerClass.SQLServerState = true;
                        using (SqlDataReader LReader = LCommand.ExecuteReader())
                        {
                            while (LReader.Read())
                            {
                                // Any nonzero Active value counts as active, so a stored 2 shows
                                // as checked just like 1.
                                Driver LDriver = new Driver(Convert.ToInt32(LReader["ID"]), LReader["Name"].ToString(), "",
                                    Convert.ToString(LReader["Region"]), "", false, false, Convert.ToInt32(LReader["Active"]) != 0);
                                LDriver.Password = Convert.ToString(LReader["Password"]);
                                LDriver.ObjectNumber = Convert.ToString(LReader["ObjectNumber"]);
                                // Region ids are stored as ";3;5;".
                                LDriver.Regions = Convert.ToString(LReader["RegionID"]).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                                // With the parsing above, ";3;5;" becomes [3, 5], and a NULL or
                                // empty RegionID gives an empty list. A piece that is not a number
                                // makes int.Parse throw, which ends the whole load in the catch.
                                FDrivers.Add(LDriver);
                            }
                        }

                        // The first reader has to be disposed before this second ExecuteReader,
                        // because a SqlConnection allows only one open reader unless multiple
                        // active result sets are enabled.
                        LCommand.CommandText = ManagerClass.Query_LoadDriverZones;
                        using (SqlDataReader LReader = LCommand.ExecuteReader())
                        {
                            while (LReader.Read())
                            {
                                // A zone row whose DriverID matches no loaded driver is dropped.
                                // The lookup is a linear search, so cost grows with drivers times
                                // zone rows.
                                Driver LDriver = FDrivers.FirstOrDefault(d => d.ID == Convert.ToInt32(LReader["DriverID"]));
                                if (LDriver != null)
                                    LDriver.Zones.Add(Convert.ToInt32(LReader["ZoneID"]));
                            }
                        }
                    }
                }
            }
            catch (Exception LExc)
            {
                ManagerClass.SQLServerState = false;
                ManagerClass.DoLog("[ManageDrivers] Error occured while loading drivers. " + LExc.Message);
            }
        }

        private Driver SelectedDriver()
        {
            // Only the first selected row counts. The result is null when nothing is selected or
            // the row is not bound to a Driver.
            return driversGrd.SelectedRows.Count == 0 ? null : driversGrd.SelectedRows[0].DataBoundItem as Driver;
        }

        private void addBtn_Click(object sender, EventArgs e)
        {
            // SaveDriver picks insert or update by whether ID is 0, so the ID this new Driver
            // starts with decides the path.
            EditDriver(new Driver(), "addDriver");
        }

        private void editBtn_Click(object sender, EventArgs e)
        {
            if (SelectedDriver() != null)
                EditDriver(SelectedDriver(), "editDriver");
        }

        /// <summary>
        /// SaveDriver receives the same object that was passed to Prepare, and it runs only when
        /// the dialog returns OK.
        /// </summary>
        private void EditDriver(Driver ADriver, string ATitle)
        {
            using (EditDriverFrm LForm = new EditDriverFrm())
            {
                // A name is a duplicate when another loaded driver with a different ID has exactly
                // the same name; string.Equals is case-sensitive. For example, editing ID 4 "Ann"
                // against its own row is not a duplicate, but a new driver (ID 0) named "Ann" is.
                LForm.IsDuplicate += (AID, AName) => FDrivers.Any(d => d.ID != AID && d.Name.Equals(AName));
                LForm.Prepare(ADriver);
                LForm.SetTitle(ATitle);
                if (LForm.ShowDialog(this) == DialogResult.OK)
                    SaveDriver(ADriver);
            }
        }

        /// <summary>
        /// Writes the driver (a new one has ID 0) and replaces its zones, in one transaction.
        /// </summary>
        private void SaveDriver(Driver ADriver)
        {
            try
            {
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    LConn.Open();
                    using (SqlTransaction LTransaction = LConn.BeginTransaction("SaveDriver"))
                    {
                        // Every parameter, including DriverID, is added for both the insert and
                        // the update text.
                        using (SqlCommand LCommand = new SqlCommand(ADriver.ID == 0 ? ManagerClass.Query_InsertDriver : ManagerClass.Query_UpdateDriver, LConn, LTransaction))
                        {
                            LCommand.Parameters.AddWithValue("Name", ADriver.Name);
                            // A null Password is sent as DBNull, because SqlClient treats a
                            // parameter whose Value is null as not supplied.
                            LCommand.Parameters.AddWithValue("Password", (object)ADriver.Password ?? DBNull.Value);
                            LCommand.Parameters.AddWithValue("Active", ADriver.Active ? 1 : 0);
                            LCommand.Parameters.AddWithValue("ObjectNumber", ADriver.ObjectNumber);
                            // Regions are written in the form LoadList parses: [3, 5] becomes
                            // ";3;5;", and an empty list becomes "".
                            LCommand.Parameters.AddWithValue("RegionID", ADriver.Regions.Count == 0 ? "" : ";" + string.Join(";", ADriver.Regions) + ";");
                            LCommand.Parameters.AddWithValue("Region", ADriver.Region);
                            LCommand.Parameters.AddWithValue("DriverID", ADriver.ID);
                            LCommand.ExecuteNonQuery();

                            // Names are unique, so a new driver's id is found by its name.
                            if (ADriver.ID == 0)
                            {
                                // The lookup reuses the Name parameter that is already on the
                                // command. Updating DriverID afterwards points the zone statements
                                // below at the new row.
                                LCommand.CommandText = ManagerClass.Query_GetDriverIdByName;
                                ADriver.ID = Convert.ToInt32(LCommand.ExecuteScalar());
                                LCommand.Parameters["DriverID"].Value = ADriver.ID;
                            }

                            // Zones are replaced wholesale: delete all of the driver's zones, then
                            // insert each one, so an empty Zones list leaves the driver with none.
                            LCommand.CommandText = ManagerClass.Query_DeleteDriverZones;
                            LCommand.ExecuteNonQuery();
                            LCommand.CommandText = ManagerClass.Query_InsertDriverZone;
                            // ZoneID is added once with a placeholder and then overwritten for
                            // each zone, so every insert runs with the same parameter set.
                            LCommand.Parameters.AddWithValue("ZoneID", 0);
                            foreach (int LZone in ADriver.Zones)
                            {
                                LCommand.Parameters["ZoneID"].Value = LZone;
                                LCommand.ExecuteNonQuery();
                            }
                        }
                        // If anything above throws, Commit is never reached, and disposing the
                        // uncommitted transaction rolls back every statement in it.
                        LTransaction.Commit();
                    }
                }
                Changed = true;
            }
            catch (Exception LExc)
            {
                ManagerClass.DoLog("[ManageDrivers] Error occured while saving a driver. " + LExc.Message);
                MessageBox.Show(LExc.Message, Translation.TranslateText("Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            LoadList();
        }

        private void deleteBtn_Click(object sender, EventArgs e)
        {
            Driver LDriver = SelectedDriver();
            // With no selection the method returns without asking. With Yes/No buttons, anything
            // other than No means Yes.
            if (LDriver == null || MessageBox.Show(Translation.TranslateText("deleteDriverConfirm"), Translation.TranslateText("delete"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            try
            {
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    // Unlike SaveDriver, these two statements share the DriverID parameter but run
                    // without a transaction, so each one commits on its own.
                    using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_DeleteDriverZones, LConn))
                    {
                        LConn.Open();
                        LCommand.Parameters.AddWithValue("DriverID", LDriver.ID);
                        LCommand.ExecuteNonQuery();
                        LCommand.CommandText = ManagerClass.Query_DeleteDriver;
                        LCommand.ExecuteNonQuery();
                    }
                }
                Changed = true;
            }
            catch (Exception LExc)
            {
                // A failed delete is only logged, with no message box, and the list is still
                // reloaded below.
                ManagerClass.DoLog("[ManageDrivers] Error occured while deleting a driver. " + LExc.Message);
            }
            LoadList();
        }
    }
}
