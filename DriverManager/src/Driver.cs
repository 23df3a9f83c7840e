/*
 * Holds one driver's record and a bindable list of drivers. Driver keeps scalar fields plus two
 * lists of integer ids, one for zones and one for regions. Copy and Assign both give the target
 * fresh lists, so later list edits on one object never reach the other. The == operator compares
 * every field by value, with the lists compared as sets of ids. DriverList is a BindingList whose
 * search matches the start of each item's property text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

namespace DriverManager
{
    public class Driver : INotifyPropertyChanged
    {
        private int FID;
        private string FName;
        private string FState;
        private string FRegion;
        private string FSpeed;
        private bool FGPS;
        private bool FGSM;
        private bool FActive;
        private string FPassword;
        private List<int> FZones;
        private List<int> FRegions;
        private string FObjectNumber;

        // Implement INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name. Only the Name, Region and Active
        /// setters call it, so a binding sees changes to those three properties and to no others.
        /// </summary>
        void Changed(string AProperty)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(AProperty));
        }

        /// <summary>
        /// Strings start empty and both lists start empty, so the field-by-field comparisons in ==
        /// and the list checks have values to work on. FPassword is left null; == compares it with
        /// the static string.Equals.
        /// </summary>
        public Driver()
        {
            FID = 0;
            FName = "";
            FState = "";
            FRegion = "";
            FSpeed = "";
            FGPS = false;
            FGSM = false;
            FActive = false;
            FZones = new List<int>();
            FRegions = new List<int>();
            FObjectNumber = string.Empty;
        }
        /// <summary>
        /// Zones, Regions and ObjectNumber start empty whatever the arguments are, and Password is
        /// left null.
        /// </summary>
        public Driver(
            int AID,
            string AName,
            string AState,
            string ARegion,
            string ASpeed,
            bool AGPSActive,
            bool AGSMActive,
            bool AActive)
        {
            FID = AID;
            FName = AName;
            FState = AState;
            FRegion = ARegion;
            FSpeed = ASpeed;
            FGPS = AGPSActive;
            FGSM = AGSMActive;
            FActive = AActive;
            FZones = new List<int>();
            FRegions = new List<int>();
            FObjectNumber = string.Empty;
        }

        public int ID
        {
            get { return FID; }
            set { FID = value; }
        }
        public string Name
        {
            get { return FName; }
            set { FName = value; Changed("Name"); }
        }
        public string State
        {
            get { return FState; }
            set { FState = value; }
        }
        public string Region
        {
            get { return FRegion; }
            set { FRegion = value; Changed("Region"); }
        }
        public string Speed
        {
            get { return FSpeed; }
            set { FSpeed = value; }
        }
        public bool GPSActive
        {
            get { return FGPS; }
            set { FGPS = value; }
        }
        public bool GSMActive
        {
            get { return FGSM; }
            set { FGSM = value; }
        }
        public bool Active
        {
            get { return FActive; }
            set { FActive = value; Changed("Active"); }
        }
        public List<int> Zones
        {
            get { return FZones; }
            set { FZones = value; }
        }
        public string ObjectNumber
        {
            get { return FObjectNumber; }
            set { FObjectNumber = value; }
        }
        /// <summary>
        /// MemberwiseClone copies every field, so the clone would share both lists with this
        /// object. Replacing them with new lists makes list edits on either object stay local.
        /// </summary>
        public Driver Copy()
        {
            Driver driver = (Driver)this.MemberwiseClone();
            driver.Zones = new List<int>(Zones);
            driver.Regions = new List<int>(Regions);
            return driver;
        }
        public List<int> Regions
        {
            get { return FRegions; }
            set { FRegions = value; }
        }
        public string Password
        {
            get { return FPassword; }
            set { FPassword = value; }
        }

        /// <summary>
        /// Goes through the property setters, so the Name, Region and Active assignments raise
        /// PropertyChanged on this object. Zones and Regions are copied into new lists rather than
        /// shared with ASource.
        /// </summary>
        public void Assign(Driver ASource)
        {
            this.ID = ASource.ID;
            this.Name = ASource.Name;
            this.Password = ASource.Password;
            this.Region = ASource.Region;
            this.Speed = ASource.Speed;
            this.State = ASource.State;
            this.Active = ASource.Active;
            this.GSMActive = ASource.GSMActive;
            this.GPSActive = ASource.GPSActive;
            this.Zones = new List<int>(ASource.Zones);
            this.Regions = new List<int>(ASource.Regions);
            this.ObjectNumber = ASource.ObjectNumber;
        }

        /// <summary>
        /// Equal when the counts match and every id in Zones occurs in AZones, so order is ignored.
        /// With duplicates, [1,1,2] and [1,2,2] also compare equal, because only the count and the
        /// membership of this list's items are checked.
        /// </summary>
        public bool ZoneEquals(List<int> AZones)
        {
            if (this.Zones.Count != AZones.Count)
                return false;

            foreach (int ID in Zones)
                if (!AZones.Contains(ID))
                    return false;

            return true;
        }

        /// <summary>
        /// Uses the same count-and-membership test as ZoneEquals, applied to Regions.
        /// </summary>
        public bool RegionEquals(List<int> ARegions)
        {
            if (this.Regions.Count != ARegions.Count)
                return false;

            foreach (int ID in Regions)
                if (!ARegions.Contains(ID))
                    return false;
            return true;
        }

        /// <summary>
        /// Null is handled first by casting to object, which stops these checks from calling the
        /// operator again. Two nulls are equal, and one null with one instance is unequal.
        /// Otherwise every field must match.
        /// </summary>
        public static bool operator ==(Driver d1, Driver d2)
        {
            if ((null != (object)d1) && (null == (object)d2))
                return false;

            if ((null == (object)d1) && (null == (object)d2))
                return true;

            // Reached only when d1 is null and d2 is not.
            if (null == (object)d1)
                return false;

            return
                    (d1.FID == d2.FID) &&
                    (d1.FName.Equals(d2.FName)) &&
                    (d1.FState.Equals(d2.FState)) &&
                    (d1.FRegion.Equals(d2.FRegion)) &&
                    (d1.FSpeed.Equals(d2.FSpeed)) &&
                    (d1.FGPS == d2.FGPS) &&
                    (d1.FGSM == d2.FGSM) &&
                    (d1.FActive == d2.FActive) &&
                    (string.Equals(d1.FPassword, d2.FPassword)) &&
                    (d1.ZoneEquals(d2.Zones)) &&
                    (d1.RegionEquals(d2.Regions)) &&
                    (d1.ObjectNumber.Equals(d2.ObjectNumber));
        }
        public static bool operator !=(Driver d1, Driver d2)
        {
            return !(d1 == d2);
        }
    }

    /// <summary>
    /// Turns on BindingList searching, so a bound view's Find uses FindCore below.
    /// </summary>
    public class DriverList : BindingList<Driver>
    {
        protected override bool SupportsSearchingCore
        {
            get { return true; }
        }
        /// <summary>
        /// Returns the index of the first item whose property value, as text, starts with the key's
        /// text, or -1 if none does. String.StartsWith(string) is case-sensitive and uses the
        /// current culture. For example, key "Jo" matches a Name of "John" but not "john".
        /// </summary>
        protected override int FindCore(PropertyDescriptor prop, object key)
        {
            for (int ix = 0; ix < this.Count; ++ix)
                if (prop.GetValue(Items[ix]).ToString().StartsWith(key.ToString()))
                    return ix;
            return -1;
        }
    }
}
