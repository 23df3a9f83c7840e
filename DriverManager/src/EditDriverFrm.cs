/*
 * Lets the user edit a Driver through a copy made in Prepare. The name, password, active flag and
 * object number are bound to that copy, and two grids list every region and zone read from SQL
 * Server, with the driver's own ticked. Save checks for a duplicate name through the IsDuplicate
 * event and checks the object number's format, rewriting it in a fixed form. It then copies the
 * ticked regions and zones into the copy and Assigns the copy onto the caller's Driver. Prepare
 * must run before the form is shown, because the Save handler reads both driver fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Text.RegularExpressions;
using Translator;

namespace DriverManager
{
    public partial class EditDriverFrm : Form
    {
        /// <summary>
        /// Rows shown in zonesGrd; each grid's checkbox column edits the Selected property of these
        /// items through the binding source.
        /// </summary>
        private BindingList<DriverZone> FZoneList;
        private BindingSource FZoneSource;
        /// <summary>
        /// Working copy that the controls edit; it reaches the caller's object only through Assign
        /// in saveBtn_Click.
        /// </summary>
        private Driver FDriverAfter;
        /// <summary>
        /// The caller's Driver; it is written only on a successful save.
        /// </summary>
        private Driver FDriverBefore;
        private BindingList<DriverRegion> FRegionList;
        private BindingSource FRegionSource;
        // Set when a list could not be read: saving then keeps the driver's regions or zones.
        private bool FRegionListFailed;
        private bool FZoneListFailed;

        public EditDriverFrm()
        {
            InitializeComponent();

            // Only the designer's Selected, Name and hidden ID columns are shown, so extra
            // DriverZone properties get no column.
            zonesGrd.AutoGenerateColumns = false;
            FZoneList = new BindingList<DriverZone>(); 
            FZoneSource = new BindingSource(FZoneList, null);
            zonesGrd.DataSource = FZoneSource;

            FRegionList = new BindingList<DriverRegion>(); 
            FRegionSource = new BindingSource(FRegionList, null);
            regionsGrd.DataSource = FRegionSource;
        }

        /// <summary>
        /// Sends every close other than a successful Save, such as the window's close box, through
        /// the cancel handler.
        /// </summary>
        private void EditDriverFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (DialogResult != DialogResult.OK)
            {
                cancelBtn_Click(sender, new EventArgs());
            }
        }

        private void cancelBtn_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Call once per form: the DataBindings.Add calls would bind the same property a second
        /// time.
        /// </summary>
        public void Prepare(Driver d)
        {
            Translation.TranslateControls(this);

            FDriverBefore = d;
            // The copy must exist before ReloadRegionList, which reads its Regions to set each
            // row's tick.
            FDriverAfter = d.Copy();

            nameEdt.DataBindings.Add("Text", FDriverAfter, "Name");
            passwordEdt.DataBindings.Add("Text", FDriverAfter, "Password");
            ActiveChk.DataBindings.Add("Checked", FDriverAfter, "Active");
            objectNrEdt.DataBindings.Add("Text", FDriverAfter, "ObjectNumber");
            
            ReloadRegionList();

            // Zones are ticked only after loading, so ids with no matching zone row are skipped,
            // and a later save drops them from Zones.
            ReloadZoneList();
            CheckZonesByList(FDriverAfter.Zones);
        }

        public void SetTitle(string ATitle)
        {
            // Runs through ManagerClass.InvokeThis, and the title is translated before it is set.
            ManagerClass.InvokeThis(this, this, delegate() { this.Text = Translation.Translate(ATitle); });
        }

        private void ReloadRegionList()
        {
            FRegionList.Clear();

            // Any failure, including a failed Open, is logged by the outer catch and leaves the
            // list empty or partly filled. SQLServerState records whether the connection opened.
            SqlConnection con = new SqlConnection(ManagerClass.GConnectionString);
            try
            {
                try
                {
                    con.Open();
                    ManagerClass.SQLServerState = true;
                }
                catch
                {
                    ManagerClass.SQLServerState = false;
                    throw;
                }

                try
                {
                    using (SqlCommand cmd = new SqlCommand(ManagerClass.Query_LoadRegionList, con))
                    {
                        SqlDataReader reader = cmd.ExecuteReader();
                        try
                        {
                            while (reader.Read())
                            {
                                int regionId = Convert.ToInt32(reader["Id"]);
                                // Region rows get their tick while being read, unlike zones, which
                                // are ticked afterwards in CheckZonesByList.
                                bool isSelected = FDriverAfter.Regions.Contains(regionId);
                                FRegionList.Add(new DriverRegion(regionId, reader["Name"].ToString(), isSelected));
                            }
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            catch (Exception e)
            {
                ManagerClass.DoLog("Error while loading the region list. " + e.Message);
                FRegionListFailed = true;
            }
        }

        private void ReloadZoneList()
        {
            FZoneList.Clear();

            SqlConnection con = new SqlConnection(ManagerClass.GConnectionString);
            try
            {
                try
                {
                    con.Open();
                    ManagerClass.SQLServerState = true;
                }
                catch
                {
                    ManagerClass.SQLServerState = false;
                    throw;
                }

                try
                {
                    using (SqlCommand cmd = new SqlCommand(ManagerClass.Query_LoadZoneList, con))
                    {
                        SqlDataReader reader = cmd.ExecuteReader();
                        try
                        {
                            while (reader.Read())
                            {
                                // Every zone starts unticked; CheckZonesByList sets the driver's
                                // zones afterwards.
                                FZoneList.Add(new DriverZone(Convert.ToInt32(reader["ID"]), false, reader["Name"].ToString()));
                            }
                        }
                        finally
                        {
                            reader.Close();
                        }
                    }
                }
                finally
                {
                    con.Close();
                }
            }
            catch (Exception e)
            {
                ManagerClass.DoLog("Error while loading the zone list. " + e.Message);
                FZoneListFailed = true;
            }
        }

        private void CheckZonesByList(List<int> AZones)
        {
            // If an id appears twice, its zone is simply ticked again.
            foreach (int z in AZones)
            {
                DriverZone oz = FZoneList.FirstOrDefault(o => o.ID == z);
                if (oz != null)
                {
                    oz.Selected = true;
                }
            }
        }

        /// <summary>
        /// Replaces the list's contents rather than merging, so unticked zones disappear; the order
        /// follows the grid, not the old list.
        /// </summary>
        private void CheckedZonesToList(List<int> AZones)
        {
            AZones.Clear();
            foreach (DriverZone oz in FZoneList)
            {
                if (oz.Selected)
                {
                    AZones.Add(oz.ID);
                }
            }
        }

        private void CheckedRegionsToList(List<int> ARegions)
        {
            ARegions.Clear();
            foreach (DriverRegion r in FRegionList)
            {
                if (r.Selected)
                {
                    ARegions.Add(r.ID);
                }
            }
        }

        private void saveBtn_Click(object sender, EventArgs e)
        {
            // The duplicate lookup runs only when the name changed (case-sensitively) and someone
            // handles IsDuplicate.
            if (!FDriverBefore.Name.Equals(FDriverAfter.Name) && IsDuplicate != null && IsDuplicate(FDriverAfter.ID, FDriverAfter.Name))
            {
                MessageBox.Show(Translation.Translate("failSaveDriver_DuplicateName"), Translation.Translate("duplicateName"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                nameEdt.Focus();
                // saveBtn's DialogResult is OK, so resetting it to None keeps the form open for
                // correction.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            if (!IsObjectNumberValid())
            {
                MessageBox.Show(Translation.TranslateText("failSaveDriver_InvalidObjectNr"), Translation.TranslateText("badObjectNr"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                objectNrEdt.Focus();
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            // Selections are copied into the working copy only after both checks pass, and only
            // from lists that were read. Assign then pushes them to the caller's object, which
            // stays untouched on cancel.
            if (!FZoneListFailed)
                CheckedZonesToList(FDriverAfter.Zones);
            if (!FRegionListFailed)
            {
                CheckedRegionsToList(FDriverAfter.Regions);
                FDriverAfter.Region = SelectedRegionNamesToString();
            }

            // Runs only when both checks have passed; on an early return the caller's Driver is
            // unchanged.
            FDriverBefore.Assign(FDriverAfter); 
        }

        /// <summary>
        /// For ticked regions North and South this returns "North; South; ", keeping the trailing
        /// separator, and returns an empty string when none is ticked.
        /// </summary>
        private string SelectedRegionNamesToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            
            try
            {
                List<DriverRegion> colle = FRegionList.Where(r => r.Selected == true).ToList();
                foreach (DriverRegion d in colle)
                    builder.Append(d.Name + "; ");
            }
            catch { }

            return builder.ToString();
        }

        /// <summary>
        /// Also normalizes: on success it writes the canonical form into FDriverAfter.ObjectNumber.
        /// An empty box counts as valid and leaves the value as it is.
        /// </summary>
        private bool IsObjectNumberValid()
        {
            if (objectNrEdt.Text.Equals(String.Empty))
                return true;

            // All spaces are removed, not only the outer ones, so "1a - 3 - 4567" becomes
            // "1a-3-4567".
            string line = objectNrEdt.Text.Trim().Replace(" ", "");

            if (line.Equals(String.Empty))
            {
                objectNrEdt.Text = String.Empty;
                return true;
            }

            List<string> values = line.Split('-').ToList();

            // Empty pieces from doubled or edge dashes are dropped, so "12--3-4567-" yields three
            // parts.
            for (int i = values.Count - 1; i > -1; i--)
                if (values[i].Trim().Equals(String.Empty))
                    values.RemoveAt(i);

            // Needs at least three parts; any part beyond the fourth is ignored.
            if (values.Count < 3)
                return false;
            
            // First part: one or two hex digits. The second part must be exactly one, and the
            // third one to six.
            Regex reg2_1 = new Regex("^([0-9a-fA-F]){1,2}$");
            if (!reg2_1.IsMatch(values[0]))
                return false;

            Regex reg1 = new Regex("^([0-9a-fA-F]){1}$");
            if (!reg1.IsMatch(values[1]))
                return false;

            Regex reg6 = new Regex("^([0-9a-fA-F]){1,6}$");
            if (!reg6.IsMatch(values[2]))
                return false;

            // Example: "1a-3-4567" becomes "1A-3-4567", and the branch below adds "-0" to give
            // "1A-3-4567-0".
            FDriverAfter.ObjectNumber = values[0].ToUpper() + "-" + values[1].ToUpper() + "-" + values[2].ToUpper();

            if (values.Count < 4)
            {
                FDriverAfter.ObjectNumber += "-0";
                return true;   
            }

            // An optional fourth part of one or two hex digits replaces the default "-0", so
            // "12-3-4567-ff" becomes "12-3-4567-FF".
            Regex reg2_2 = new Regex("^([0-9a-fA-F]){1,2}$");
            if (!reg2_2.IsMatch(values[3]))
                return false;

            FDriverAfter.ObjectNumber += "-" + values[3].ToUpper();

            return true;
        }

        /// <summary>
        /// Gets the driver's ID and new name and returns true when another driver already uses that
        /// name.
        /// </summary>
        public event Func<int, string, bool> IsDuplicate;
    }
}
