/*
 * Keeps a static driver model in sync with two views, a checked list box and a marker overlay on a
 * GMap control. ParseDrivers takes a batch of '|'-separated records, each ';'-separated and keyed
 * by the IMEI in field 3, and sorts it against the stored list into new, changed, renamed and
 * vanished drivers, then applies each group to the list and the map. The host must assign
 * MapControl, DriverList and MarkerOverlay before any call, because the methods use them without
 * null checks. Markers are matched to drivers by an ID equal to the IMEI parsed as a long, and a
 * checked list item means its driver's marker is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GMap.NET.WindowsForms;
using ClientMap.Properties;
using System.Drawing;
using GMap.NET;
using Translator;
using Components;

namespace ClientMap
{
    static class DriverHandler
    {
        /// <summary>
        /// The model list; the list box holds the same object references, which IndexOf in
        /// UpdateDriversOnList relies on.
        /// </summary>
        static List<RenmemexDriver> Drivers;

        /// <summary>
        /// Makes the first ParseDrivers call clear whatever items the list box already held,
        /// exactly once.
        /// </summary>
        static bool FDriverListLoaded = false;

        public static GMapControl MapControl = null;
        public static CheckedListBox DriverList = null;
        public static GMapOverlay MarkerOverlay = null;

        /// <summary>
        /// Index of the item last selected by a click outside the check box; -1 until the first
        /// such click.
        /// </summary>
        static int FCurrentlySelectedDriver = -1;
        /// <summary>
        /// Written by HandleMousePosition on a left mouse press and read by HandleDriverSelection,
        /// so the mouse handler must run before the selection handler for the same click.
        /// </summary>
        static bool FMouseDownAtDriverCheckBox = false;

        static DriverHandler()
        {
            Drivers = new List<RenmemexDriver>();
        }

        /// <summary>
        /// Raised after a batch of marker updates and before the map control is refreshed.
        /// </summary>
        public static event Action DriverUpdated;

        public static void ParseDrivers(string AData)
        {
            if (!FDriverListLoaded)
            {
                DriverList.Items.Clear();
                FDriverListLoaded = true;
            }
            LogHandler.Log("Handling driver list.");
            // A null or empty batch removes every driver from the model, the list and the map.
            if (String.IsNullOrEmpty(AData))
            {
                ClearDrivers();
                return;
            }
            List<string> currentDrivers = new List<string>();
            List<RenmemexDriver> newDrivers = new List<RenmemexDriver>();
            List<string> outdatedDrivers = new List<string>();
            List<RenmemexDriver> updatedDrivers = new List<RenmemexDriver>();
            List<string> updatedNameDrivers = new List<string>();

            string[] driverCollectionParts = AData.Split('|');
            foreach (string driverData in driverCollectionParts)
            {
                string[] parts = driverData.Split(';');
                // A record with fewer than four fields is skipped, so its driver counts as absent
                // and is removed below.
                if (parts.Length >= 4)
                {
                    // If one batch repeats an IMEI, the later record is applied over the same
                    // object, so the last one wins.
                    RenmemexDriver driver = Drivers.FirstOrDefault(ad => ad.IMEI.Equals(parts[3]));
                    if (driver == null)
                    {
                        driver = new RenmemexDriver();
                        driver.Apply(parts);
                        Drivers.Add(driver);
                        newDrivers.Add(driver);
                    }
                    else
                    {
                        driver.Apply(parts);
                        // Both flags clear when read, so each is read exactly once into a local.
                        bool changed = driver.Changed;
                        bool nameChanged = driver.NameChanged;
                        if (changed)
                        {
                            updatedDrivers.Add(driver);
                        }
                        // A renamed driver also goes into updatedNameDrivers so its list entry is
                        // rebuilt with the new name.
                        if (nameChanged)
                        {
                            updatedNameDrivers.Add(driver.IMEI);
                            if (!changed)
                            {
                                updatedDrivers.Add(driver);
                            }
                        }
                    }
                    currentDrivers.Add(parts[3]);
                }
            }


            // Iterating backwards keeps RemoveAt from shifting the entries not yet visited.
            for (int iDriver = Drivers.Count - 1; iDriver >= 0; iDriver--)
            {
                if (currentDrivers.FirstOrDefault(ed => ed.Equals(Drivers[iDriver].IMEI)) == null)
                {
                    outdatedDrivers.Add(Drivers[iDriver].IMEI);
                    Drivers.RemoveAt(iDriver);
                }
            }
            // New drivers get a list entry and a marker, changed ones are moved or restyled,
            // renamed ones are re-added to the list, and vanished ones lose both.
            AddDriversToList(newDrivers);
            AddDriversToMap(newDrivers);
            UpdateDriversOnMap(updatedDrivers);
            UpdateDriversOnList(updatedNameDrivers);
            RemoveDriversFromList(outdatedDrivers);
            RemoveDriversFromMap(outdatedDrivers);
            // The list is repainted only when a displayed name changed.
            if (updatedNameDrivers.Count > 0)
            {
                DriverList.Refresh();
            }
        }

        public static void HandleDriverSelection()
        {
            if (DriverList.SelectedIndex == -1)
            {
                return;
            }
            RenmemexDriver SelectedDriver = DriverList.SelectedItem as RenmemexDriver;
            if (SelectedDriver == null)
            {
                return;
            }
            // The IMEI must be a decimal integer string, because Convert.ToInt64 throws otherwise.
            GMapMarker Marker = MarkerOverlay.Markers.FirstOrDefault(dm => (dm as GMapMarkerImage).ID == Convert.ToInt64(SelectedDriver.IMEI));
            if (FMouseDownAtDriverCheckBox)
            {
                // itemChecked is made to hold the state before this click: for a newly selected
                // item the check is flipped here, for the current item the read state is inverted.
                // Example: an item that was unchecked gets its marker added; one that was checked
                // loses it.
                bool newItemSelected = DriverList.SelectedIndex != FCurrentlySelectedDriver;
                bool itemChecked = DriverList.GetItemChecked(DriverList.SelectedIndex);
                if (newItemSelected)
                {
                    DriverList.SetItemChecked(DriverList.SelectedIndex, !itemChecked);
                }
                else
                {
                    itemChecked = !itemChecked;
                }
                if (!itemChecked && Marker == null)
                {
                    AddDriversToMap(new List<RenmemexDriver>() { SelectedDriver });
                } else if (itemChecked && Marker != null)
                {
                    RemoveDriversFromMap(new List<string>() { SelectedDriver.IMEI });
                }
                if (newItemSelected)
                {
                    // Moves the selection back to the item chosen by the last text click, so
                    // clicking a check box does not change the focused driver.
                    DriverList.SelectedIndex = FCurrentlySelectedDriver;
                }
            }
            else
            {
                bool newItemSelected = DriverList.SelectedIndex != FCurrentlySelectedDriver;
                bool itemChecked = DriverList.GetItemChecked(DriverList.SelectedIndex);
                if (!newItemSelected)
                {
                    // Clicking the text of the current item flips its check back, so only
                    // check-box clicks change visibility.
                    DriverList.SetItemChecked(DriverList.SelectedIndex, !itemChecked);
                }
                FCurrentlySelectedDriver = DriverList.SelectedIndex;
                // A driver without a marker, for example an unchecked one, cannot be centred, so a
                // translated error is shown instead.
                if (Marker == null)
                {
                    MessageBox.Show(Translation.TranslateText("noDriverOnMap"), Translation.TranslateText("error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                MapControl.Position = new PointLatLng(Marker.Position.Lat, Marker.Position.Lng);
                // Centres the map on the marker at the preference zoom level.
                MapControl.Zoom = Preferences.ZoomLevelForDriver;
            }
        }

        public static void HandleMousePosition(MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }
            // A left press with X from 1 to 14 pixels counts as the check box; any other X counts
            // as the text, and other buttons leave the flag unchanged.
            FMouseDownAtDriverCheckBox = (e.X > 0 && e.X < 15);
        }
        static void RemoveDriversFromList(List<string> ADrivers)
        {
            foreach (string AIMEI in ADrivers)
            {
                RenmemexDriver ed = null;
                // Only the first matching item is removed.
                foreach (RenmemexDriver ad in DriverList.Items)
                {
                    if (ad.IMEI.Equals(AIMEI))
                    {
                        ed = ad;
                        break;
                    }
                }
                if (ed != null)
                {
                    DriverList.Items.Remove(ed);
                }
            }
        }
        static void AddDriversToList(List<RenmemexDriver> ADrivers)
        {
            foreach (RenmemexDriver ad in ADrivers)
            {
                // New drivers are added checked, matching the markers AddDriversToMap gives them.
                DriverList.Items.Add(ad, true);
            }
        }
        static void RemoveDriversFromMap(List<string> ADrivers)
        {
            foreach (string AIMEI in ADrivers)
            {
                GMapMarker dm = MarkerOverlay.Markers.FirstOrDefault(mk => (mk as GMapMarkerImage).ID == Convert.ToInt64(AIMEI));
                if (dm != null)
                {
                    MarkerOverlay.Markers.Remove(dm);
                }
            }
        }
        static void AddDriversToMap(List<RenmemexDriver> ADrivers)
        {
            foreach (RenmemexDriver ad in ADrivers)
            {
                DriverMarker dm = new DriverMarker(ad.Name, new PointLatLng(ad.Latitude, ad.Longitude), ad.Lights ? Resources.car_lights : Resources.car, Convert.ToInt64(ad.IMEI));
                // Shifts the image up by its full height so it is drawn above the coordinate.
                dm.Offset = new Point(dm.Offset.X, -dm.MarkerImage.Height);
                MarkerOverlay.Markers.Add(dm);
            }
        }
        static void UpdateDriversOnMap(List<RenmemexDriver> ADrivers)
        {
            foreach (RenmemexDriver ad in ADrivers)
            {
                // A changed driver that has no marker gets a new one, built the same way as in
                // AddDriversToMap.
                GMapMarker dm = MarkerOverlay.Markers.FirstOrDefault(mk => (mk as GMapMarkerImage).ID == Convert.ToInt64(ad.IMEI));
                if (dm == null)
                {
                    dm = new DriverMarker(ad.Name, new PointLatLng(ad.Latitude, ad.Longitude), ad.Lights ? Resources.car_lights : Resources.car, Convert.ToInt64(ad.IMEI));
                    dm.Offset = new Point(dm.Offset.X, -(dm as GMapMarkerImage).MarkerImage.Height);
                    MarkerOverlay.Markers.Add(dm);
                }
                else
                {
                    // The image is swapped only when the lights state differs, then position and
                    // name are always updated.
                    if ((dm as DriverMarker).Lights != ad.Lights)
                    {
                        (dm as DriverMarker).MarkerImage = ad.Lights ? Resources.car_lights : Resources.car;
                        (dm as DriverMarker).Lights = ad.Lights;
                    }
                    dm.Position = new PointLatLng(ad.Latitude, ad.Longitude);
                    (dm as DriverMarker).DriverName = ad.Name;
                }
            }
            // The event and the map refresh happen only when something was updated and a handler
            // is subscribed.
            if (ADrivers.Count > 0 && DriverUpdated != null)
            {
                DriverUpdated();
                MapControl.Refresh();
            }
        }
        static void ClearDrivers()
        {
            // FDriverListLoaded stays true, so the list is not cleared again on the next batch.
            MarkerOverlay.Markers.Clear();
            DriverList.Items.Clear();
            Drivers.Clear();
        }
        static void UpdateDriversOnList(List<string> ADrivers)
        {
            foreach (string AIMEI in ADrivers)
            {
                RenmemexDriver driver = Drivers.FirstOrDefault(ad => ad.IMEI.Equals(AIMEI));
                if (driver != null)
                {
                    // Removing and re-adding the item with its check state makes the list read
                    // ToString again for the new name; the item moves to the end.
                    int index = DriverList.Items.IndexOf(driver);
                    if (index >= 0)
                    {
                        bool selected = DriverList.GetItemChecked(index);
                        DriverList.Items.RemoveAt(index);
                        DriverList.Items.Add(driver, selected);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Driver marker with an always-visible tooltip; the DriverName setter keeps ToolTipText equal
    /// to the name.
    /// </summary>
    class DriverMarker : GMapMarkerImage
    {
        public string DriverName {
            get
            {
                return FDriverName;
            }
            set
            {
                FDriverName = value;
                ToolTipText = FDriverName;
            }
        }
        string FDriverName = String.Empty;
        public bool Lights { get; set; }
        public DriverMarker(string AName, PointLatLng ALocation, Image APicture, long AId)
            : base(ALocation, APicture, AId)
        {
            // Tooltip shows centred white 8-point text on a black box with a zero-width black pen
            // and no padding, offset up by the picture height so it clears the image.
            ToolTipMode = GMap.NET.WindowsForms.MarkerTooltipMode.Always;
            ToolTip = new DriverTooltip(this);
            ToolTip.Fill = new SolidBrush(Color.FromArgb(255, 0, 0, 0));
            ToolTip.Offset = new Point(0, -APicture.Height);
            ToolTip.Stroke = new Pen(Color.FromArgb(255, 0, 0, 0), 0);
            ToolTip.Format.Alignment = StringAlignment.Center;
            ToolTip.TextPadding = new System.Drawing.Size(0, 0);
            ToolTip.Format.Trimming = StringTrimming.None;
            ToolTip.Font = new Font(ToolTip.Font.FontFamily, 8, FontStyle.Regular);
            ToolTip.Foreground = new SolidBrush(Color.White);
            DriverName = AName;
        }
    }

    class DriverTooltip : GMapToolTip
    {
        public DriverTooltip(GMapMarker AMarker)
            : base(AMarker)
        { }

        /// <summary>
        /// Example: text 40x12, ToolTipPosition (100,200), Offset (0,-32) gives a 41x12 box
        /// starting at (100,188), since 1 is added when padding width is 0, then moved by (-20,-32)
        /// to (80,156), centring it on the position.
        /// </summary>
        public override void OnRender(Graphics g)
        {
            var s = g.MeasureString(Marker.ToolTipText, Font).ToSize();
            var p = Marker.ToolTipPosition;
            var rect = new Rectangle(p.X, Marker.ToolTipPosition.Y - s.Height, s.Width + ((TextPadding.Width == 0) ? 1 : TextPadding.Width), s.Height + TextPadding.Height);
            int x = Offset.X - s.Width / 2;
            rect.Offset(x, Offset.Y);

            g.FillRectangle(Fill, rect);
            g.DrawRectangle(Stroke, rect);

            g.DrawString(Marker.ToolTipText, Font, Foreground, rect, Format);
        }
    }
}
