/*
 * Holds one monitored site's database row, name, address and map position, and derives the
 * hexadecimal receiver, line, object and subgroup codes shown for it. The constructor sets every
 * number to -1 and every string to empty, and IsValid reports whether the identifying fields have
 * since been filled in.
 */
using GMap.NET;
using GMap.NET.WindowsForms;
using System;

namespace DriverManager
{
    public class MeldenixObject
    {
        /// <summary>
        /// The backing fields keep the raw text, and the getters swap '_' for '?' on every read, so
        /// a stored "1_" reads back as "1?".
        /// </summary>
        string FReceiver_Hex;
        string FLine_Hex;

        public int DbId { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public Double Latitude { get; set; }
        public Double Longitude { get; set; }
        public int ObjectNr_Int { get; set; }
        public int Subgroup_Int { get; set; }

        public string ObjectNr_Hex
        {
            get
            {
                // A negative value means unset and gives an empty string. Otherwise the result is
                // uppercase hex without padding, so 255 gives "FF".
                if (this.ObjectNr_Int >= 0)
                    return this.ObjectNr_Int.ToString("X");
                else
                    return string.Empty;
            }
        }

        public string Receiver_Hex
        {
            get
            {
                return (FReceiver_Hex ?? string.Empty).Replace('_', '?');
            }
            set
            {
                FReceiver_Hex = value;
            }
        }

        public string Line_Hex
        {
            get
            {
                return (FLine_Hex ?? string.Empty).Replace('_', '?');
            }
            set
            {
                FLine_Hex = value;
            }
        }

        public string Subgroup_Hex
        {
            get
            {
                if (this.Subgroup_Int >= 0)
                    return this.Subgroup_Int.ToString("X");
                else
                    return string.Empty;
            }
        }

        public string ObjectNr_Full
        {
            get
            {
                // Joins the four codes with dashes even when some are empty. Receiver "1A", line
                // "3", object 255 and subgroup 0 give "1A-3-FF-0", and an unset object number
                // gives "1A-3--0".
                return string.Format("{0}-{1}-{2}-{3}", this.Receiver_Hex, this.Line_Hex, this.ObjectNr_Hex, this.Subgroup_Hex);
            }
        }

        public MeldenixObject()
        {
            this.DbId = -1;
            this.Name = string.Empty;
            this.Address = string.Empty;
            this.Latitude = 0.0;
            this.Longitude = 0.0;
            this.ObjectNr_Int = -1;
            this.Subgroup_Int = -1;
        }

        public bool IsValid()
        {
            if (this.DbId < 0)
                return false;

            if (this.ObjectNr_Int < 0)
                return false;

            // Reads through the getters, so a null backing field counts as empty here and does not
            // throw.
            if (this.Line_Hex.Equals(String.Empty))
                return false;

            if (this.Receiver_Hex.Equals(String.Empty))
                return false;

            if (this.Subgroup_Int < 0)
                return false;

            return true;
        }
    }
}
