/*
 * Holds a named zone outline read from a semicolon-separated line of latitude/longitude pairs,
 * followed by a polygon ID and a percent-encoded name. Apply appends the parsed points to Polygon,
 * and MiddlePoint returns the centre of their bounding box.
 */
namespace ClientMap
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    internal class MeldenixZone
    {
        public string ID { get; set; }

        public string Name { get; set; }

        public List<Tuple<float, float>> Polygon { get; set; }

        public string PolygonID { get; set; }

        public MeldenixZone(string AID)
        {
            ID = AID;
            Polygon = new List<Tuple<float, float>>();
        }

        public void AddPoint(float ALatitude, float ALongitude)
        {
            Polygon.Add(new Tuple<float, float>(ALatitude, ALongitude));
        }

        public void Clear()
        {
            Polygon.Clear();
        }

        public override string ToString()
        {
            return Name;
        }

        public void Apply(string AData)
        {
            string[] items = AData.Split(';');
            Apply(items);
        }

        public void Apply(string[] AData)
        {
            // A line with an odd number of fields is ignored entirely, and the zone stays
            // unchanged.
            if (AData.Length % 2 != 0)
            {
                return;
            }

            Name = DecodeURL(AData[AData.Length - 1]);
            PolygonID = AData[AData.Length - 2];
            var separator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            try
            {
                // Every pair except the last becomes a point. Six fields give two points, with
                // field 4 as the polygon ID and field 5 as the name.
                for (int i = 0; i < AData.Length / 2 - 1; i++)
                {
                    string n1Str = AData[i * 2].Replace(',', separator[0]).Replace('.', separator[0]);
                    string n2Str = AData[i * 2 + 1].Replace(',', separator[0]).Replace('.', separator[0]);
                    Polygon.Add(new Tuple<float,float>(Convert.ToSingle(n1Str), Convert.ToSingle(n2Str)));
                }
            }
            catch
            {
                // Any unparsable coordinate clears every point, including points added earlier,
                // and appends "_ERR" to the name.
                Polygon.Clear();
                Name += "_ERR";
            }
        }

        /// <summary>
        /// Returns the midpoint of the smallest and largest values on each axis, so points (10, 20)
        /// and (14, 26) give (12, 23). With no points, the starting bounds give (0, 0).
        /// </summary>
        public Tuple<float, float> MiddlePoint()
        {
            float MaxX = -999;
            float MinX = 999;
            float MaxY = -999;
            float MinY = 999;

            foreach (Tuple<float,float> poly in Polygon)
            {
                if (poly.Item1 < MinX)
                {
                    MinX = poly.Item1;
                }

                if (poly.Item1 > MaxX)
                {
                    MaxX = poly.Item1;
                }

                if (poly.Item2 < MinY)
                {
                    MinY = poly.Item2;
                }

                if (poly.Item2 > MaxY)
                {
                    MaxY = poly.Item2;
                }
            }

            return new Tuple<float, float>((MinX + (MaxX - MinX) / 2), (MinY + (MaxY - MinY) / 2));
        }

        /// <summary>
        /// Undoes percent escapes, so "North%20Zone" becomes "North Zone".
        /// </summary>
        private string DecodeURL(string AData)
        {
            return Uri.UnescapeDataString(AData);
        }
    }
}
