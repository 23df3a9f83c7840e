/*
 * Wraps a checked list box of a driver's zones and turns each pending check change into a SQL
 * statement for the current DriverID, raised through OnZoneChecked. Calls arriving from other
 * threads are marshalled onto the list's UI thread with Invoke.
 */
using System;
using System.Windows.Forms;

namespace ClientMap
{
    public partial class ZoneList : UserControl
    {
        public int DriverID { get; set; }

        public event System.Action<string> OnZoneChecked;

        public ZoneList()
        {
            InitializeComponent();
            // With CheckOnClick off, a first click only selects a row; ItemCheck is raised
            // whenever a check state is about to change.
            zoneListLst.CheckOnClick = false;
            zoneListLst.ItemCheck += zoneListLst_ItemCheck;
        }

        void zoneListLst_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            if (OnZoneChecked == null)
            {
                return;
            }
            // ItemCheck fires before the new state is stored, so GetSQL still sees the old state
            // when it picks INSERT or DELETE.
            OnZoneChecked(GetSqlInvoked(e.Index));
        }

        public void Clear()
        {
            LogHandler.Log("[DriverZoneList] Clearing the list.");
            if (zoneListLst.InvokeRequired)
            {
                // Invoke runs synchronously on the UI thread, so the list is empty when Clear
                // returns.
                zoneListLst.Invoke(new Action(() =>
                { 
                    zoneListLst.Items.Clear(); 
                }));
                return;
            }
            zoneListLst.Items.Clear();
        }


        public void AddZone(string AName, int AId, bool AChecked)
        {
            if (zoneListLst.InvokeRequired)
            {
                zoneListLst.Invoke(new Action(() =>
                {
                    // Names arrive percent-encoded and are decoded for display.
                    ZoneItem itm = new ZoneItem() { Name = Uri.UnescapeDataString(AName), ZoneId = AId };
                    zoneListLst.Items.Add(itm, AChecked);
                }));
                return;
            }
            ZoneItem item = new ZoneItem() { Name = Uri.UnescapeDataString(AName), ZoneId = AId };
            zoneListLst.Items.Add(item, AChecked);
        }


        public string GetSqlInvoked(int AIndex)
        {
            if (zoneListLst.InvokeRequired)
            {
                string returnable = string.Empty;
                // Invoke blocks until the delegate has run, so returnable is already set when it
                // is returned.
                zoneListLst.Invoke(new Action(() =>
                {
                    returnable = GetSQL(AIndex);
                }));
                return returnable;
            }
            else
            {
                return GetSQL(AIndex);
            }
        }

        private string GetSQL(int AIndex)
        {
            // An empty string, meaning no statement, is returned when no row is selected or no
            // driver ID of at least 1 is set.
            if (zoneListLst.SelectedIndex == -1)
            {
                return string.Empty;
            }
            if (DriverID < 1)
            {
                return string.Empty;
            }

            ZoneItem selected = zoneListLst.Items[AIndex] as ZoneItem;
            LogHandler.Log(string.Format("[DriverZoneList] Selected item: {0}", selected.Name));

            // Example: with DriverID 5, an unchecked zone 12 yields an INSERT with values (12,5),
            // and a checked one yields a DELETE for the same pair.
            if (!zoneListLst.GetItemChecked(AIndex))
            {
                // Zone is about to be checked - user wants to insert into DB
                return string.Format("INSERT INTO RenmemexDriverZones (zoneid, driverid) VALUES ({0},{1})", selected.ZoneId, DriverID);
            }
            else
            {
                return string.Format("DELETE FROM RenmemexDriverZones WHERE zoneid = {0} AND driverid = {1}", selected.ZoneId, DriverID);
            }
        }
    }

    public class ZoneItem
    {
        public string Name { get; set; }
        public int ZoneId { get; set; }

        /// <summary>
        /// The list box displays items through ToString, so rows show the decoded name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
    }
}
