/*
 * Keeps a route of timestamped positions for each driver ID. The first point for a driver creates
 * its route and later points extend it. Pruning drops points older than a time span, and readers
 * get a driver's points or an empty list. Every member runs under the same lock, so calls from
 * different threads never touch the dictionary at once.
 */
using System;
using System.Collections.Generic;
using GMap.NET;
using GMap.NET.WindowsForms;
using Translator;

namespace DriverManager
{
    public class HistoryManager
    {
        Dictionary<Int32, DriverRoute> FRoutes;

        public HistoryManager()
        {
            FRoutes = new Dictionary<int, DriverRoute>();
        }

        public void AddPointFor(Int32 ADriverID, DateTime APointTime, Double ALatitude, Double ALongitude)
        {
            lock (FCS)
                if (!FRoutes.ContainsKey(ADriverID))
                    FRoutes.Add(ADriverID, new DriverRoute(APointTime, ALatitude, ALongitude));
                else
                    FRoutes[ADriverID].AddPoint(APointTime, ALatitude, ALongitude);
        }

        public void RemoveOlderThan(Int32 AMinutes)
        {
            // Takes minutes, so 5 becomes 300 seconds. Routes left empty stay in the dictionary
            // here, unlike in RemoveOlderThanFor.
            lock (FCS)
                foreach (KeyValuePair<Int32, DriverRoute> route in FRoutes)
                    route.Value.RemoveOlderThan(AMinutes * 60);            
        }

        public void RemoveOlderThanFor(Int32 ASeconds, Int32 ADriverID)
        {
            lock (FCS)
            {
                if (!FRoutes.ContainsKey(ADriverID)) return;

                FRoutes[ADriverID].RemoveOlderThan(ASeconds);
                // A route with no points left is dropped, so HasRoute then reports false for that
                // driver.
                if (FRoutes[ADriverID].IsEmpty())
                    FRoutes.Remove(ADriverID);

            }

        }

        public List<PointLatLng> GetRouteFor(int ADriverID)
        {
            lock (FCS)
            {
                if (FRoutes.ContainsKey(ADriverID))
                    return FRoutes[ADriverID].GetPoints();
            }
            return new List<PointLatLng>();
        }

        public Boolean HasRoute(Int32 ADriverID)
        {
            lock (FCS)
                return FRoutes.ContainsKey(ADriverID);
        }

        public void RemoveRoute(Int32 ADriverID)
        {
            if (!HasRoute(ADriverID)) return;

            lock(FCS)
                FRoutes.Remove(ADriverID);
        }

        /// <summary>
        /// Static, so every HistoryManager instance shares this one lock.
        /// </summary>
        private static Object FCS = new Object();
    }

}
