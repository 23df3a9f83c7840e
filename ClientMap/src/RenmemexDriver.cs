/*
 * Holds one driver's state parsed from a ';'-separated record and reports what the last parse
 * changed. Apply fills fields in fixed positional order (name, latitude, longitude, IMEI, app
 * time, GPS time, speed, lights, object, distance to zone, active) and stops at the first missing
 * field or the first number that fails to parse, leaving later fields as they were. Changed and
 * NameChanged are one-shot flags: reading either returns it and clears it.
 */
using System;
using System.Globalization;

namespace ClientMap
{
    class RenmemexDriver
    {
        public string Name { get; set; }
        public float Latitude { get; set; }
        public float Longitude { get; set; }
        public string IMEI { get; set; }
        public string AppTime { get; set; }
        public string GPSTime { get; set; }
        public int Speed { get; set; }
        public string SpeedKm {
            get
            {
                // Speed divided by 1000 and multiplied by 60, formatted with the current culture;
                // Speed 500 gives 0.5 * 60 = "30".
                return (((float)Speed / 1000) * 60).ToString();
            }
        }
        public bool Lights { get; set; }
        public string Object { get; set; }
        public string DistanceToZone { get; set; }
        public bool Active { get; set; }

        private bool FChanged;
        public bool Changed {
            // The read clears the flag, so a second read returns false until the next Apply sets
            // it again.
            get { bool res = FChanged;FChanged = false; return res; }
            internal set { FChanged = value; }
        }

        private bool FNameChanged;
        public bool NameChanged {
            get { bool res = FNameChanged;FNameChanged = false; return res; }
            internal set { FNameChanged = value; }
        }
        public RenmemexDriver()
        {
            FChanged = false;
            FNameChanged = false;
        }
        public void Apply(string AData)
        {
            string[] parts = AData.Split(';');
            Apply(parts);
        }
        public void Apply(string[] AData)
        {
            // Both flags are reset first so they describe only this call.
            Changed = false;
            NameChanged = false;
            if (AData.Length == 0)
            {
                return;
            }
            string tempName = AData[0];
            // On the first parse Name is null, so any name counts as both a change and a rename.
            if (!tempName.Equals(Name))
            {
                Changed = true;
                NameChanged = true;
            }
            Name = tempName;

            if (AData.Length < 2 )
            {
                return;
            }

            // Both '.' and ',' become the current culture's decimal separator, so "54.7" and
            // "54,7" parse the same; with a comma culture "54.7" becomes "54,7".
            string sep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            float tempLat;
            try
            {
                string val = AData[1];
                val = val.Replace('.', sep[0]).Replace(',', sep[0]);
                tempLat = Convert.ToSingle(val);
                if (tempLat != Latitude)
                {
                    Changed = true;
                }
                Latitude = tempLat;
            }
            catch
            {
                // A failed number parse ends Apply; flags already set by earlier fields stay set.
                return;
            }
            if (AData.Length < 3)
            {
                return;
            }

            float tempLong;
            try
            {
                string val = AData[2];
                val = val.Replace('.', sep[0]).Replace(',', sep[0]);
                tempLong = Convert.ToSingle(val);
                if (tempLong != Longitude)
                {
                    Changed = true;
                }
                Longitude = tempLong;
            }
            catch
            {
                return;
            }

            if (AData.Length < 4)
            {
                return;
            }
            string tempIMEI = AData[3];
            if (!tempIMEI.Equals(IMEI))
            {
                Changed = true;
            }
            IMEI = tempIMEI;

            if (AData.Length < 5)
            {
                return;
            }
            string tempAppTime = AData[4];
            if (!tempAppTime.Equals(AppTime))
            {
                Changed = true;
            }
            AppTime = tempAppTime;

            if (AData.Length < 6)
            {
                return;
            }
            string tempGPSTime = AData[5];
            if (!tempGPSTime.Equals(GPSTime))
            {
                Changed = true;
            }
            GPSTime = tempGPSTime;

            if (AData.Length < 7)
            {
                return;
            }
            int tempSpeed;
            try
            {
                // An empty speed field is stored as -1.
                tempSpeed = Convert.ToInt32(String.IsNullOrEmpty(AData[6]) ? "-1" : AData[6]);
                if (tempSpeed != Speed)
                {
                    Changed = true;
                }
                Speed = tempSpeed;
            }
            catch
            {
                return;
            }

            if (AData.Length < 8)
            {
                return;
            }
            // Only the exact, case-sensitive text "On" turns lights on.
            bool tempLights = AData[7].Equals("On");
            if (tempLights != Lights)
            {
                Changed = true;
            }
            Lights = tempLights;

            if (AData.Length < 9)
            {
                return;
            }
            string tempObject = AData[8];
            if (!tempObject.Equals(Object))
            {
                Changed = true;
            }
            Object = tempObject;

            if (AData.Length < 10)
            {
                return;
            }
            string tempDistanceToZone = AData[9];
            if (!tempDistanceToZone.Equals(DistanceToZone))
            {
                Changed = true;
            }
            DistanceToZone = tempDistanceToZone;

            if (AData.Length < 11)
            {
                return;
            }
            // Only the exact text "1" marks the driver active.
            bool tempActive = AData[10].Equals("1");
            if (tempActive != Active)
            {
                Changed = true;
            }
            Active = tempActive;
        }
        public override string ToString()
        {
            // This text is what the list box shows; the IMEI is the fallback when the name is
            // empty.
            if (String.IsNullOrEmpty(Name))
            {
                return IMEI;
            }
            else
            {
                return Name;
            }
        }
    }
}
