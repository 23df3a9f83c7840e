using System;
using System.Drawing;
using System.Globalization;
using GMap.NET;
using GMap.NET.WindowsForms;
using Components;
using ClientMap.Properties;

namespace ClientMap
{
    /// <summary>
    /// Draws the route of the server's "History:" section: records "lat;lng;time;speed" separated by
    /// '|'. Each point gets a marker labelled by Preferences.HistoryViewMode (0 none, 1 time, else
    /// speed).
    /// </summary>
    internal static class HistoryHandler
    {
        public static GMapControl MapControl = null;
        public static GMapOverlay MarkerOverlay = null;

        public static void ParseHistory(string AData)
        {
            LogHandler.Log("Handling history.");
            // Every section replaces the route drawn before.
            ClearHistory();
            if (String.IsNullOrWhiteSpace(AData))
                return;
            GMapRoute lRoute = new GMapRoute("history");
            lRoute.Stroke = new Pen(Color.Blue, 2);
            // Coordinates may come with either '.' or ',', as in the sibling parsers.
            char lSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
            foreach (string lEntry in AData.Split('|'))
            {
                string[] lData = lEntry.Split(';');
                // Records with fewer than four fields are skipped.
                if (lData.Length < 4)
                    continue;
                PointLatLng lPoint = new PointLatLng(
                    Convert.ToDouble(lData[0].Replace('.', lSeparator).Replace(',', lSeparator)),
                    Convert.ToDouble(lData[1].Replace('.', lSeparator).Replace(',', lSeparator)));
                lRoute.Points.Add(lPoint);
                GMapMarkerImage lMarker = new GMapMarkerImage(lPoint, Resources.mm_20_blue, lRoute.Points.Count);
                lMarker.Offset = new Point(lMarker.Offset.X, -lMarker.MarkerImage.Height);
                if (Preferences.HistoryViewMode != 0)
                {
                    lMarker.ToolTip = new GMapToolTip(lMarker);
                    lMarker.ToolTipMode = MarkerTooltipMode.Always;
                    lMarker.ToolTipText = (Preferences.HistoryViewMode == 1) ? lData[2] : String.Format("{0} km/h", lData[3]);
                }
                MarkerOverlay.Markers.Add(lMarker);
            }
            MarkerOverlay.Routes.Add(lRoute);
            MapControl.UpdateRouteLocalPosition(lRoute);
        }

        public static void ClearHistory()
        {
            MarkerOverlay.Markers.Clear();
            MarkerOverlay.Routes.Clear();
        }
    }
}
