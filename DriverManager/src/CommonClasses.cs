/*
 * Holds the data types for a driver view: a list of map points with timestamps, a driver's status
 * record, and zones made of numbered points. DriverRoute guards its list with one lock, keeps it
 * sorted after each insert, trims points by age and hands out coordinates in a new list.
 * DriverState raises a change notification on every property set and offers static helpers that
 * convert between seconds and "HH:MM:SS" text and map a priority to a colour. DriverState,
 * DriverZone and DriverZonePoint compare by field values through == and != and make shallow copies
 * with Copy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;

namespace DriverManager
{
    public class DriverRoute
    {
        /// <summary>
        /// Re-sorted with FPointComparer after every insert, and only read or changed while FCS is
        /// held.
        /// </summary>
        private List<RoutePoint> FRoute;
        private PointComparer FPointComparer;
        /// <summary>
        /// Static, so one lock is shared by every DriverRoute instance: calls on different routes
        /// wait for each other too.
        /// </summary>
        private static Object FCS = new Object();

        public DriverRoute()
        {
            FRoute = new List<RoutePoint>();
            FPointComparer = new PointComparer();
        }

        public DriverRoute(DateTime APointTime, double ALatitude, double ALongitude)
        {
            FRoute = new List<RoutePoint>();
            FPointComparer = new PointComparer();
            AddPoint(APointTime, ALatitude, ALongitude);
        }

        public void AddPoint(DateTime APointTime, double ALatitude, double ALongitude)
        {
            lock (FCS)
            {
                try
                {
                    // The whole list is re-sorted on each add rather than inserted at a found
                    // position. Any exception from adding or sorting is swallowed, so the caller
                    // gets no sign that the point was not stored.
                    FRoute.Add(new RoutePoint(APointTime, new GMap.NET.PointLatLng(ALatitude, ALongitude)));
                    FRoute.Sort(FPointComparer);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Drops points whose time plus ASeconds is earlier than the current local time. With
        /// ASeconds = 60, a point stamped 100 s ago is removed and one stamped 30 s ago stays.
        /// </summary>
        public void RemoveOlderThan(int ASeconds)
        {
            List<RoutePoint> ToDelete;
            lock (FCS)
            {
                if (FRoute.Count == 0)
                    return;
                TimeSpan HowOld = TimeSpan.FromSeconds(ASeconds);
                // Matches are collected into a separate list first, because removing from FRoute
                // while the LINQ query still enumerates it would throw.
                ToDelete = FRoute.Where(r => (r.PointTime + HowOld < DateTime.Now)).ToList();
                foreach (RoutePoint point in ToDelete)
                    FRoute.Remove(point);
            }
        }

        /// <summary>
        /// Returns a new list, so the caller can use it after the lock is released without seeing
        /// later adds or removals.
        /// </summary>
        public List<GMap.NET.PointLatLng> GetPoints()
        {
            lock (FCS)
            {
                if (FRoute.Count == 0)
                    return new List<GMap.NET.PointLatLng>();
                return FRoute.Select(r => r.Point).ToList<GMap.NET.PointLatLng>();
            }
        }

        public bool IsEmpty()
        {
            lock (FCS)
            {
                return FRoute.Count == 0;
            }
        }
    }

    /// <summary>
    /// Display record for one driver. Priority and Time are held as text, and the constructors
    /// accept either ints or strings for them.
    /// </summary>
    public class DriverState : INotifyPropertyChanged
    {
        private int FID;
        private string FName;
        private string FPriority;
        private string FText;
        private string FTime;
        public event PropertyChangedEventHandler PropertyChanged;

        public int ID
        {
            get { return FID; }
            set
            {
                FID = value;
                Changed("ID");
            }
        }

        public string Name
        {
            get { return FName; }
            set
            {
                FName = value;
                Changed("Name");
            }
        }

        public string Priority
        {
            get { return FPriority; }
            set
            {
                FPriority = value;
                Changed("Priority");
            }
        }

        public string Text
        {
            get { return FText; }
            set
            {
                FText = value;
                Changed("Text");
            }
        }

        public string Time
        {
            get { return FTime; }
            set
            {
                FTime = value;
                Changed("Time");
            }
        }

        public DriverState(int AID, string AName, int APriority, string AText, int ATime)
        {
            ID = AID;
            Name = AName;
            Priority = APriority.ToString();
            Text = AText;
            // The int overloads format seconds with TimeSpan, e.g. 3725 gives "01:02:05". From one
            // day upward TimeSpan adds a day part (90000 gives "1.01:00:00"), unlike TimeToString,
            // which caps hours at 99.
            Time = TimeSpan.FromSeconds(ATime).ToString();
        }

        public DriverState(int AID, string AName, string APriority, string AText, int ATime)
        {
            ID = AID;
            Name = AName;
            Priority = APriority;
            Text = AText;
            Time = TimeSpan.FromSeconds(ATime).ToString();
        }

        public DriverState(int AID, string AName, int APriority, string AText, string ATime)
        {
            ID = AID;
            Name = AName;
            Priority = APriority.ToString();
            Text = AText;
            Time = ATime;
        }

        public DriverState(int AID, string AName, string APriority, string AText, string ATime)
        {
            ID = AID;
            Name = AName;
            Priority = APriority;
            Text = AText;
            Time = ATime;
        }

        /// <summary>
        /// Every setter calls this, including during construction, but no handler can be attached
        /// before the constructor returns.
        /// </summary>
        private void Changed(string AProperty)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(AProperty));
        }

        public DriverState Copy()
        {
            // The event's backing field is copied too, so the copy notifies the same subscribers
            // as the original.
            return this.MemberwiseClone() as DriverState;
        }

        /// <summary>
        /// Goes through the setters, so subscribers receive five notifications even when values do
        /// not change.
        /// </summary>
        public void Assign(DriverState AState)
        {
            this.ID = AState.ID;
            this.Name = AState.Name;
            this.Priority = AState.Priority;
            this.Text = AState.Text;
            this.Time = AState.Time;
        }

        /// <summary>
        /// Null cases first: both null is equal, and exactly one null is unequal. After that,
        /// s1.Name and s1.Text must not be null, since Equals is called on them.
        /// </summary>
        public static bool operator ==(DriverState s1, DriverState s2)
        {
            if (((object)s1 != null) && ((object)s2 == null))
                return false;
            if (((object)s1 == null) && ((object)s2 == null))
                return true;
            if ((object)s1 == null)
                return false;
            return ((s1.ID == s2.ID) && (s1.Name.Equals(s2.Name)) && (s1.Priority == s2.Priority) &&
                    (s1.Text.Equals(s2.Text)) && (s1.Time.Equals(s2.Time)));
        }

        public static bool operator !=(DriverState s1, DriverState s2)
        {
            return ((s1 == s2) == false);
        }

        /// <summary>
        /// Falls back to object.Equals, which is reference equality. Two distinct states with equal
        /// fields are therefore == but not Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DriverState))
                return false;
            return base.Equals(obj);
        }

        /// <summary>
        /// State ids 1 to 5 have names. Any other id gives an empty string.
        /// </summary>
        public static string DefaultName(int AStateID)
        {
            switch (AStateID)
            {
                case 1:
                    return "idle";
                case 2:
                    return "waitingForConfirmation";
                case 3:
                    return "movingToObject";
                case 4:
                    return "arrivedToObject";
                case 5:
                    return "confirmCompletion";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Parses "H:M:S" into seconds, clamping hours to 0..99 and minutes and seconds to 0..59. A
        /// missing or unparsable part counts as 0, since TryParse sets its output to 0 on failure.
        /// E.g. "01:75:30" clamps minutes to 59: 3600 + 3540 + 30 = 7170. "5" gives 18000. The
        /// largest result is 359999.
        /// </summary>
        public static int TimeToInt(string ATime)
        {
            if (String.IsNullOrEmpty(ATime))
                return 0;
            string[] Items = ATime.Split(new char[] { ':' });
            int res = 0;
            int H = 0;
            int M = 0;
            int S = 0;
            if ((Items.Length > 0) && (Int32.TryParse(Items[0], out H)))
            {
                if (H > 99) H = 99;
                if (H < 0) H = 0;
            }
            if ((Items.Length > 1) && (Int32.TryParse(Items[1], out M)))
            {
                if (M > 59) M = 59;
                if (M < 0) M = 0;
            }
            if ((Items.Length > 2) && (Int32.TryParse(Items[2], out S)))
            {
                if (S > 59) S = 59;
                if (S < 0) S = 0;
            }
            res = (H * 3600) + (M * 60) + S;
            return res;
        }

        /// <summary>
        /// Splits seconds into hours, minutes and seconds, e.g. 3725 gives 1, 2, 5 and "01:02:05".
        /// Only hours are capped, so 360000 gives "99:00:00", while 363725 gives "99:02:05".
        /// </summary>
        public static string TimeToString(int ATime)
        {
            int H = 0;
            int M = 0;
            int S = 0;
            H = (ATime / 3600);
            M = ((ATime - H * 3600) / 60);
            S = (ATime - (H * 3600) - (M * 60));
            if (H > 99) H = 99;
            return String.Format("{0:D2}:{1:D2}:{2:D2}", H, M, S);
        }

        /// <summary>
        /// Priorities 1 to 5 each have their own colour. Any other value gets the priority-1
        /// colour.
        /// </summary>
        public static Color ColorByPriority(int APriority)
        {
            switch (APriority)
            {
                case 1:
                    return Color.FromArgb(255, 84, 185, 78);
                case 2:
                    return Color.FromArgb(255, 140, 198, 63);
                case 3:
                    return Color.FromArgb(255, 236, 192, 40);
                case 4:
                    return Color.FromArgb(255, 238, 154, 35);
                case 5:
                    return Color.FromArgb(255, 237, 31, 36);
                // fallback - > 1
                default:
                    return Color.FromArgb(255, 84, 185, 78);
            }
        }
    }

    /// <summary>
    /// A named zone with a selection flag and a stored count of its points. The count is set by the
    /// caller, not computed here.
    /// </summary>
    public class DriverZone
    {
        private int FID;
        private bool FSelected;
        private string FName;

        public int PointCount { get; set; }

        public DriverZone()
        {
            FID = 0;
            FSelected = false;
            FName = "";
            PointCount = 0;
        }
        public DriverZone(int AID, bool ASelected, string AName)
        {
            FID = AID;
            FSelected = ASelected;
            FName = AName;
            PointCount = 0;
        }
        /// <summary>
        /// Chains to the three-argument constructor, then overwrites the zero count it set.
        /// </summary>
        public DriverZone(int AID, bool ASelected, string AName, int APointCount) : this(AID, ASelected, AName)
        {
            PointCount = APointCount;
        }
        public int ID
        {
            get { return FID; }
            set { FID = value; }
        }

        public bool Selected
        {
            get { return FSelected; }
            set { FSelected = value; }
        }

        public string Name
        {
            get { return FName; }
            set { FName = value; }
        }

        /// <summary>
        /// Same null rules as DriverState. Beyond that it compares all four fields, and s1.Name
        /// must not be null.
        /// </summary>
        public static bool operator ==(DriverZone s1, DriverZone s2)
        {
            if (((object)s1 != null) && ((object)s2 == null))
                return false;
            if (((object)s1 == null) && ((object)s2 == null))
                return true;
            if ((object)s1 == null)
                return false;
            return ((s1.ID == s2.ID) && (s1.Name.Equals(s2.Name)) && (s1.Selected == s2.Selected) && (s1.PointCount == s2.PointCount));
        }

        public static bool operator !=(DriverZone s1, DriverZone s2)
        {
            return ((s1 == s2) == false);
        }

        /// <summary>
        /// As in DriverState, this is reference equality, not the field comparison used by ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is DriverZone))
                return false;
            return base.Equals(obj);
        }

        public DriverZone Copy()
        {
            // Shallow copy. Every field is a value or a string, so changing the copy's properties
            // leaves the original as it was.
            return this.MemberwiseClone() as DriverZone;
        }
    }

    /// <summary>
    /// One point of a zone: its own id, the owning zone's id, coordinates and a Position value.
    /// </summary>
    public class DriverZonePoint
    {
        public int ID { get; set; }
        public int ZoneId { get; set; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public int Position { get; set; }

        /// <summary>
        /// Position is not set here and stays 0 unless the five-argument constructor is used.
        /// </summary>
        public DriverZonePoint()
        {
            ID = 0;
            ZoneId = 0;
            Latitude = 0;
            Longitude = 0;
        }

        public DriverZonePoint(int AId) : this()
        {
            ID = AId;
        }

        public DriverZonePoint(int AId, int AZoneId) : this(AId)
        {
            ZoneId = AZoneId;
        }

        public DriverZonePoint(int AId, int AZoneId, double ALatitude, double ALongitude) : this(AId, AZoneId)
        {
            Latitude = ALatitude;
            Longitude = ALongitude;
        }

        /// <summary>
        /// Each overload chains to the next shorter one, so every field not given keeps the default
        /// set by the parameterless constructor.
        /// </summary>
        public DriverZonePoint(int AId, int AZoneId, double ALatitude, double ALongitude, int APosition) : this(AId, AZoneId, ALatitude, ALongitude)
        {
            Position = APosition;
        }

        public static bool operator ==(DriverZonePoint s1, DriverZonePoint s2)
        {
            if (((object)s1 != null) && ((object)s2 == null))
                return false;
            if (((object)s1 == null) && ((object)s2 == null))
                return true;
            if ((object)s1 == null)
                return false;
            // Coordinates are compared with exact double equality, so values that differ only by
            // rounding make the points unequal.
            return ((s1.ID == s2.ID) && (s1.ZoneId == s2.ZoneId) && (s1.Latitude == s2.Latitude) && (s1.Longitude == s2.Longitude) && (s1.Position == s2.Position));
        }

        public static bool operator !=(DriverZonePoint s1, DriverZonePoint s2)
        {
            return ((s1 == s2) == false);
        }

        public override bool Equals(object obj)
        {
            if (!(obj is DriverZonePoint))
                return false;
            // Reference equality again, so two points with equal fields are == but not Equals.
            return base.Equals(obj);
        }

        public DriverZonePoint Copy()
        {
            return this.MemberwiseClone() as DriverZonePoint;
        }
    }
}
