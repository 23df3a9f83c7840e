/*
 * Computes the great-circle distance between two latitude/longitude positions given in degrees,
 * using the haversine formula on a sphere of radius 3960 miles or 6371 kilometres.
 */
using System;

namespace HaversineFormula
{
    public static class Haversine
    {
        public static double Distance(Position pos1, Position pos2, DistanceType type)
        {
            double R = (type == DistanceType.Miles) ? 3960 : 6371;
            double dLat = toRadian(pos2.Latitude - pos1.Latitude);
            double dLon = toRadian(pos2.Longitude - pos1.Longitude);
            double a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) +
                            Math.Cos(toRadian(pos1.Latitude)) * Math.Cos(toRadian(pos2.Latitude)) *
                            Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            // Rounding can push the square root just past 1, and Min clamps it so Asin never gets
            // a value outside its domain.
            double c = 2 * Math.Asin(Math.Min(1, Math.Sqrt(a)));
            var d = R * c;
            return d;
        }

        private static double toRadian(double val)
        {
            return (Math.PI / 180) * val;
        }
    }
}
