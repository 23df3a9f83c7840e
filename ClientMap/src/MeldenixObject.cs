/*
 * Builds one site record from a semicolon-separated line whose fields come in a fixed order: name,
 * latitude, longitude, notes, status, priority, ID, moving flag. Apply fills the properties from
 * left to right and stops at the first field that is missing, empty or unparsable, so every later
 * property keeps its previous value. Text fields pass through DecodeHTML, which turns numeric
 * character codes back into characters.
 */
namespace ClientMap
{
    using System;
    using System.Globalization;

    internal class MeldenixObject
    {
        /// <summary>
        /// The record's status field values that mark an object.
        /// </summary>
        public enum ObjectStatus
        {
            SELECTED = 1,
            ALARM = 2
        }

        public long ID { get; set; }

        public string Name { get; set; }

        public string Notes { get; set; }

        public float Latitude { get; set; }

        public float Longitude { get; set; }

        public int Status { get; set; }

        public int Priority { get; set; }

        public bool Dynamic { get; set; }

        /// <summary>
        /// Status and Priority start at -1 and Dynamic starts at false, and they keep these values
        /// when Apply stops before reaching their fields.
        /// </summary>
        public MeldenixObject(long AID)
        {
            ID = AID;
            Status = -1;
            Priority = -1;
            Dynamic = false;
        }

        public void Apply(string AData)
        {
            string[] items = AData.Split(';');
            Apply(items);
        }

        public void Apply(string[] AData)
        {
            if (AData.Length == 0)
            {
                return;
            }

            Name = DecodeHTML(AData[0]);
            if (AData.Length < 2)
            {
                return;
            }

            // Both '.' and ',' are replaced with the current culture's decimal separator before
            // Convert.ToSingle, so "54.68" and "54,68" parse the same under any regional settings.
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            try
            {
                string valStr = AData[1];
                valStr = valStr.Replace('.', separator[0]).Replace(',', separator[0]);
                Latitude = Convert.ToSingle(valStr);
            }
            catch
            {
                return;
            }

            if (AData.Length < 3)
            {
                return;
            }

            try
            {
                string valStr = AData[2];
                valStr = valStr.Replace('.', separator[0]).Replace(',', separator[0]);
                Longitude = Convert.ToSingle(valStr);
            }
            catch
            {
                return;
            }

            if (AData.Length < 4)
            {
                return;
            }

            Notes = DecodeHTML(AData[3]);
            if (AData.Length < 5)
            {
                return;
            }

            // From the status field onward, an empty field ends parsing in the same way as a
            // missing one.
            if (String.IsNullOrEmpty(AData[4]))
            {
                return;
            }

            try
            {
                Status = Convert.ToInt32(AData[4]);
            }
            catch
            {
                return;
            }

            if (AData.Length < 6)
            {
                return;
            }

            if (String.IsNullOrEmpty(AData[5]))
            {
                return;
            }

            try
            {
                Priority = Convert.ToInt32(AData[5]);
            }
            catch
            {
                return;
            }

            if (AData.Length < 7)
            {
                return;
            }

            if (String.IsNullOrEmpty(AData[6]))
            {
                return;
            }

            try
            {
                // An ID given in the record replaces the one passed to the constructor.
                ID = Convert.ToInt64(AData[6]);
            }
            catch
            {
                return;
            }

            if (AData.Length < 8)
            {
                return;
            }

            if (String.IsNullOrEmpty(AData[7]))
            {
                return;
            }

            try
            {
                // Only the exact text "1" marks the site as moving, and any other non-empty value
                // sets it to false.
                Dynamic = AData[7] == "1";
            }
            catch
            {
                return;
            }
        }
        /// <summary>
        /// The fixed newline sequence is replaced first. After that, each "&amp;#" followed by four
        /// characters that parse as an Int16 is replaced by that character, so "&amp;#0065x"
        /// becomes "Ax". Sequences that do not parse are left in place, and the search moves on
        /// past them.
        /// </summary>
        private string DecodeHTML(string AData)
        {
            AData = AData.Replace("&#13&#10", Environment.NewLine);

            for (int p = AData.IndexOf("&#"); p > -1 && p + 6 <= AData.Length; p = AData.IndexOf("&#", p + 1))
            {
                string ChSt = AData.Substring(p + 2, 4);
                Int16 Ch;
                if (Int16.TryParse(ChSt, out Ch))
                {
                    AData = AData.Replace("&#" + ChSt, ((char)Ch).ToString());
                }
            }
            return AData;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
