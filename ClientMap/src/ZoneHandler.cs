/*
 * Keeps the parsed zones in one static list and mirrors them into a checked list box and a red
 * polygon overlay on the map, using each zone's generated ID as the polygon name so list rows and
 * map shapes can be matched. ParseZones rebuilds all of this from server text. List clicks go
 * first through HandleMousePosition, which records whether the checkbox strip was hit, and then
 * through HandleZoneSelection, which either toggles the zone's polygon or centers the map on it.
 * BeginZone and FinishZone bracket interactive drawing: map clicks add vertices, clicking the
 * first vertex ends it, and a finished shape is raised through OnZoneFinished as a request string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Translator;

using GMap.NET;
using GMap.NET.WindowsForms;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace ClientMap
{
    /// <summary>
    /// This class will handle all the zones on the map.
    /// It will display and create all the zones.
    /// </summary>
    internal static class ZoneHandler
    {
        #region Fields

        /// <summary>
        /// Every zone from the last ParseZones call; emptied only by ClearZones, and read by
        /// ParseZones and GetNextZoneName to find names and ID suffixes already in use.
        /// </summary>
        private static List<MeldenixZone> FZones = new List<MeldenixZone>();
        /// <summary>
        /// Index of the list row last selected by clicking its text, or -1 for none;
        /// HandleZoneSelection compares against it to tell a new selection from a repeat click on
        /// the same row.
        /// </summary>
        private static int FCurrentlySelectedZone = -1;

        /// <summary>
        /// Shared UI objects assigned from outside; they are dereferenced without null checks, so
        /// they must be set before parsing or handling clicks.
        /// </summary>
        public static GMapControl MapControl = null;
        public static CheckedListBox ZoneList = null;
        public static GMapOverlay MarkerOverlay = null;

        /// <summary>
        /// Set by HandleMousePosition on each left mouse down: true when the click fell in the
        /// checkbox strip of a row.
        /// </summary>
        private static bool FMouseDownAtCheckBox = false;

        /// <summary>
        /// Drawing state that is set up by BeginZone and torn down by FinishZone; the map click
        /// handlers return early while DrawingZone is null.
        /// </summary>
        private static MeldenixZone DrawingZone = null;
        private static GMapOverlay PolygonOverlay = null;
        private static GMapPolygon DrawingPolygon = null;
        private static GMapOverlay PolygonMarkers = null;
        #endregion

        #region Events
        /// <summary>
        /// Receives the add-zone request text built by FinishZone when a drawing is completed
        /// rather than cancelled.
        /// </summary>
        public static event System.Action<string> OnZoneFinished;
        #endregion

        #region Parsers

        /// <summary>
        /// Assigns all the zones to the <see cref="FZones">local list</see>.
        /// </summary>
        /// <param name="AData">
        /// The data we acquired from the server.
        /// It will contain all the zones, separated by a "|".
        /// Each zone is semicolon separated: the points' latitude and longitude, then the polygon ID
        /// and the percent-encoded name.
        /// Example : p1.lat;p1.lng;p2.lat;p2.lng;p3.lat;p3.lng;7;zone1|p1.lat;p1.lng;p2.lat;p2.lng;p3.lat;p3.lng;8;zone2
        /// </param>
        public static void ParseZones(string AData)
        {
            LogHandler.Log("Handling zone list.");
            // Parsing replaces rather than merges: the map polygons, list rows, stored zones and
            // selection state are all reset first.
            ClearZones();

            string[] items = AData.Split('|');

            MeldenixObject lastSelection = null;

            foreach (string zone in items)
            {
                if (string.IsNullOrWhiteSpace(zone))
                {
                    // This zone is completely useless..
                    // We cannot create a zone if we don't know where the points are
                    continue;
                }
                string[] data = zone.Split(';');
                // Lines with fewer than two fields are skipped without a zone being created.
                if (data.Length >= 2)
                {
                    MeldenixZone m = new MeldenixZone("");
                    m.Apply(data);

                    // IDs are made unique per name: the highest existing ID for the same name, by
                    // string order, has its suffix after "name_" parsed and incremented. Example:
                    // for two zones named zone1, the first gets zone1_01, and the second finds
                    // zone1_01, parses 1 and gets zone1_02.
                    int j = 0;
                    List<MeldenixZone> mostSimilar = FZones.Where(fz => fz.Name.Equals(m.Name)).ToList();
                    if (mostSimilar != null && mostSimilar.Count > 0)
                    {
                        mostSimilar.Sort((x, y) => x.ID.CompareTo(y.ID));
                        try
                        {
                            j = Convert.ToInt32(mostSimilar[mostSimilar.Count - 1].ID.Substring(m.Name.Length + 1));
                        }
                        catch
                        {
                            // If that suffix is not a number, the new zone is dropped and parsing
                            // moves on to the next one.
                            continue;
                        }
                    }
                    m.ID = string.Format("{0}_{1}", m.Name, (++j).ToString("D2"));
                    FZones.Add(m);
                }
            }

            // Every parsed zone starts checked in the list and drawn on the map.
            AddZonesToList(FZones);
            AddZonesToMap(FZones);

            if (lastSelection != null)
            {
                FMouseDownAtCheckBox = false;
                SelectZone(lastSelection);
            }
        }
        #endregion

        #region CheckedListBox
        /// <summary>
        /// Shows, hides or centers the selected zone, depending on where it was clicked.
        /// </summary>
        public static void HandleZoneSelection()
        {
            if (ZoneList.SelectedIndex == -1)
                return;

            // Only rows holding a zone object are handled; anything else in the list is ignored.
            MeldenixZone z = ZoneList.SelectedItem as MeldenixZone;
            if (z == null)
                return;

            // The zone's map polygon, found through its ID; null when the zone is currently not
            // drawn.
            GMapPolygon p = MarkerOverlay.Polygons.FirstOrDefault(pl => { return pl.Name == z.ID; });
            if (FMouseDownAtCheckBox)
            {
                // True when the click landed on a row other than the one last selected by text, so
                // the check state is flipped here and the previous selection is restored
                // afterwards.
                bool shouldKeepSelectedAsBefore = !(ZoneList.SelectedIndex == FCurrentlySelectedZone);
                bool checked_ = ZoneList.GetItemChecked(ZoneList.SelectedIndex);

                if (shouldKeepSelectedAsBefore)
                {
                    ZoneList.SetItemChecked(ZoneList.SelectedIndex, !checked_);
                }
                else
                    checked_ = !checked_;

                // The map follows the toggle: a zone that is not drawn is added when checked_ is
                // false, and a drawn zone is removed whenever its polygon exists.
                if (!checked_ && p == null)
                {
                    AddZonesToMap(new List<MeldenixZone>() { z });
                }
                else if (p != null)
                {
                    RemoveZonesFromMap(new List<string>() { z.ID });
                }

                if (shouldKeepSelectedAsBefore)
                {
                    ZoneList.SelectedIndex = FCurrentlySelectedZone;
                }
            }
            else
            {
                {
                    // A text click on the row that is already selected flips its check box; a
                    // click on another row only moves the remembered selection.
                    bool shouldKeepSelectedAsBefore = !(ZoneList.SelectedIndex == FCurrentlySelectedZone);
                    bool checked_ = ZoneList.GetItemChecked(ZoneList.SelectedIndex);

                    if (!shouldKeepSelectedAsBefore)
                    {
                        ZoneList.SetItemChecked(ZoneList.SelectedIndex, !checked_);
                    }
                    FCurrentlySelectedZone = ZoneList.SelectedIndex;
                }
                
                // Centering needs the polygon on the map; a zone that is not drawn produces a
                // translated error message instead.
                if (p == null)
                {
                    MessageBox.Show(Translator.Translation.TranslateText("noZoneOnMap"),
                        Translator.Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // MiddlePoint returns latitude first and longitude second, matching the
                // PointLatLng argument order.
                Tuple<float, float> center = z.MiddlePoint();

                MapControl.Position = new PointLatLng(center.Item1, center.Item2);
            }
        }
        /// <summary>
        /// Detects if the mouse has clicked on the checkbox or just selected the zone.
        /// </summary>
        /// <param name="e"></param>
        public static void HandleMousePosition(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            // Only the horizontal position matters: x strictly between 0 and 15 pixels counts as
            // the checkbox. HandleZoneSelection reads this flag, so this must run before it for
            // the same click.
            FMouseDownAtCheckBox = (e.X > 0 && e.X < 15);
        }
        #endregion

        #region Polygon Handling

        private static void RemoveZonesFromList(List<string> AZones)
        {
            foreach (string AZone in AZones)
            {

                // Rows are matched by zone ID; IDs with no matching row are ignored.
                var p = ZoneList.Items.OfType<MeldenixZone>().ToList().FirstOrDefault(z => z.ID == AZone);
                if (p != null)
                {
                    ZoneList.Items.Remove(p);
                }
            }
        }

        private static void AddZonesToList(List<MeldenixZone> AZones)
        {
            foreach (MeldenixZone polygon in AZones)
            {
                // Rows are added checked, in line with AddZonesToMap drawing every zone.
                ZoneList.Items.Add(polygon, true);
            }
        }

        public static void RemoveZonesFromMap(List<string> AZones)
        {
            foreach (string AZone in AZones)
            {
                // AddZonesToMap names each polygon by zone ID, so the name is the lookup key; IDs
                // not on the map are skipped.
                GMapPolygon p = MarkerOverlay.Polygons.FirstOrDefault(pl => { return pl.Name == AZone; });
                if (p != null) // This zone has been drawn on the map
                {
                    MarkerOverlay.Polygons.Remove(p);
                }
            }
        }

        public static void AddZonesToMap(List<MeldenixZone> AZones)
        {
            // One 2 pixel red pen is shared by all polygons of this call, while each gets its own
            // brush of red at alpha 50 out of 255, so zones stay translucent.
            Pen p = new Pen(Color.Red);
            p.Width = 2;
            Color g = Color.FromArgb(50, 255, 0, 0);
            foreach (MeldenixZone polygon in AZones)
            {
                // Each (latitude, longitude) tuple of the zone becomes a map point, and the zone
                // ID becomes the polygon name.
                GMapPolygon gon = new GMapPolygon(polygon.Polygon.Select(pl => { return new PointLatLng(pl.Item1, pl.Item2); }).ToList(), polygon.ID);
                gon.Stroke = p;
                gon.Fill = new SolidBrush(g);
                MarkerOverlay.Polygons.Add(gon);
            }
        }

        /// <summary>
        /// Empties the map overlay, the list and the stored zones together so the three stay in
        /// step, and forgets the selected row and the checkbox flag.
        /// </summary>
        private static void ClearZones()
        {
            // Clear the cache
            MarkerOverlay.Polygons.Clear();
            ZoneList.Items.Clear();
            FZones.Clear();
            FCurrentlySelectedZone = -1;
            FMouseDownAtCheckBox = false;
        }

        /// <summary>
        /// Selects the row in code and runs the same handling as a click, so the outcome depends on
        /// FMouseDownAtCheckBox at that moment.
        /// </summary>
        private static void SelectZone(MeldenixObject AZone)
        {
            ZoneList.SelectedItem = AZone;
            HandleZoneSelection();
        }
        #endregion

        #region Location Handling
        public static void BeginZone(string AName)
        {
            // The new zone's ID takes the _01 suffix that ParseZones gives the first zone of a
            // name.
            DrawingZone = new MeldenixZone(AName + "_01");
            DrawingZone.Name = AName;

            Pen p = new Pen(Color.Red);
            p.Width = 2;
            Color g = Color.FromArgb(50, 255, 0, 0);
            DrawingPolygon = new GMapPolygon(new List<PointLatLng>(), "newpoly");
            DrawingPolygon.Stroke = p;
            DrawingPolygon.Fill = new SolidBrush(g);
            PolygonOverlay = new GMapOverlay("polyOverlay");
            PolygonMarkers = new GMapOverlay("polymarker");

            // Handlers are attached with += on each call, so each BeginZone must be matched by
            // exactly one FinishZone or every click adds duplicate vertices.
            MapControl.MouseClick += MapControl_MouseClick;
            MapControl.OnMarkerClick += MapControl_OnMarkerClick;

            // The polygon overlay is added only when no overlay with its Id is present, while the
            // marker overlay is always added.
            if (MapControl.Overlays.FirstOrDefault(mo => { return !string.IsNullOrEmpty(mo.Id) && mo.Id.Equals(PolygonOverlay.Id); }) == null)
            {
                MapControl.Overlays.Add(PolygonOverlay);
            }
            MapControl.Overlays.Add(PolygonMarkers);
            PolygonOverlay.Polygons.Add(DrawingPolygon);
        }

        public static void FinishZone(bool ACancel)
        {
            // Detaches the click handlers and removes both drawing overlays whether the drawing is
            // kept or cancelled.
            MapControl.MouseClick -= MapControl_MouseClick;
            MapControl.OnMarkerClick -= MapControl_OnMarkerClick;
            PolygonMarkers.Markers.Clear();
            MapControl.Overlays.Remove(PolygonMarkers);
            PolygonMarkers = null;

            PolygonOverlay.Polygons.Clear();
            MapControl.Overlays.Remove(PolygonOverlay);
            PolygonOverlay = null;

            if (ACancel)
            {
                DrawingPolygon.Points.Clear();
                DrawingPolygon = null;
                DrawingZone = null;
            }
            else
            {
                // Build the new zone request...
                StringBuilder builder = new StringBuilder();
                // Coordinates are written as lat,lng pairs each followed by a comma, then the
                // escaped name. Example: points (52.1, 4.3) and (52.2, 4.4) named Zone 1 give
                // &c=addZone&p=52.1,4.3,52.2,4.4,Zone%201.
                builder.Append("&c=addZone&p=");
                foreach (PointLatLng p in DrawingPolygon.Points)
                {
                    // Replacing commas with dots keeps the decimal separator a dot under cultures
                    // that format numbers with a comma, so the separating commas stay unambiguous.
                    builder.Append(p.Lat.ToString().Replace(',', '.'));
                    builder.Append(",");
                    builder.Append(p.Lng.ToString().Replace(',', '.'));
                    builder.Append(",");
                }
                builder.Append(Uri.EscapeDataString(DrawingZone.Name));

                // Nothing is sent if no handler is subscribed.
                if (OnZoneFinished != null)
                    OnZoneFinished(builder.ToString());
            }
        }

        static string Encode(byte[] AData)
        {
            string returnable = string.Empty;

            foreach (byte b in AData)
            {
                // Bytes above 127 are written as "&#" plus the decimal value with no closing ";",
                // for example 233 becomes "&#233".
                if (b > 0x7F) // Extended ascii
                {
                    returnable = returnable + "&#" + b.ToString();
                }
                else
                {
                    // Bytes up to 127 become the character with the same code.
                    returnable += ((char)b).ToString();
                }
            }
            return returnable;
        }

        public static string GetNextZoneName()
        {
            if (FZones.Count == 0)
            {
                // With no zones the first name is the translated base word followed by 1.
                return Translator.Translation.TranslateText("zone") + 1;
            }

            string baseName = Translator.Translation.TranslateText("zone");

            // Names are tried from 1 to 999 against zone names, not IDs; the first unused one is
            // returned, and if all are taken the bare base word is returned.
            for (int i = 1; i < 1000; i++)
            {
                MeldenixZone z = FZones.FirstOrDefault(iz => iz.Name.Equals(baseName + i.ToString()));
                if (z == null)
                {
                    return baseName + i.ToString();
                }
            }

            return baseName;
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Ends the drawing when the first vertex marker is clicked, which closes the polygon.
        /// </summary>
        static void MapControl_OnMarkerClick(GMapMarker item, MouseEventArgs e)
        {
            if (DrawingZone == null)
                return;

            if (e.Button != MouseButtons.Left)
                return; // Only accept left clicks.

            // MapControl_MouseClick gives the first vertex marker ID 0 and an IDString starting
            // with poly_, which these checks look for.
            if ((item as Components.GMapMarkerImage).ID != 0)
                return; // Only catch events with the first waypoint.

            if (!(item as Components.GMapMarkerImage).IDString.StartsWith("poly_"))
                return; // Do not catch all markers - just the polygon ones

            FinishZone(false);
            // Fire and end zone.
        }

        static void MapControl_MouseClick(object sender, MouseEventArgs e)
        {
            if (DrawingZone == null)
                return;

            if (e.Button != MouseButtons.Left)
                return; // Only left clicks allowed

            // The click position is converted from control pixels to latitude and longitude.
            PointLatLng p = MapControl.FromLocalToLatLng(e.X, e.Y);

            DrawingPolygon.Points.Add(p);

            // The marker ID is the number of markers already placed, so vertices are numbered from
            // 0 in click order.
            Components.GMapMarkerImage marker = new Components.GMapMarkerImage(p, 
                ClientMap.Properties.Resources.mm_20_red, PolygonMarkers.Markers.Count);
            marker.IDString = "poly_" + marker.ID;
            // Raising the marker by the image height puts its bottom edge on the clicked point.
            marker.Offset = new Point(marker.Offset.X, -ClientMap.Properties.Resources.mm_20_red.Height);

            PolygonMarkers.Markers.Add(marker);

            // Recomputes the polygon's screen positions so the new vertex is drawn at once.
            MapControl.UpdatePolygonLocalPosition(DrawingPolygon);
        }
        #endregion

        #region Deselection
        public static void Deselect()
        {
            // Forgetting the row makes the next text click on any row count as a new selection
            // rather than a repeat.
            FCurrentlySelectedZone = -1;
        }
        #endregion
    }
}
