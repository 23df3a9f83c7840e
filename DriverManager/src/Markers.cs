/*
 * Builds map markers whose balloon tooltips come from format strings. In these strings each
 * [element] placeholder is replaced with a value or removed, and each [n] becomes a line break.
 * Mouse enter, leave and click on the base marker set state flags and then call the virtual
 * GenerateTooltipText. The driver marker's override chooses the full or compact format from those
 * flags, fills the driver elements the settings allow, and then decides whether the tooltip shows.
 * One static lock is shared by all markers and guards both tooltip rebuilding and pen swapping.
 * The file also holds the tooltip-element settings, a selectable region, and a route point with a
 * comparer that orders points by time.
 */
using System;
using System.Collections.Generic;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing;
using Components;

namespace DriverManager
{
    public class MeldenixNavMarker : GMapMarkerImage
    {
        protected string FTooltipTextFormat;
        protected string FTooltipCompactTextFormat;
        protected bool FTooltipCompact;
        protected bool FToolTipHidden;
        protected bool FMarkerActive;
        protected bool FMarkerActivatedByClick;
        protected bool FUseCompactTooltipFormat;
        /// <summary>
        /// Static, so a single lock serialises tooltip work across every marker instance.
        /// </summary>
        protected static object FCS = new object();

        /// <summary>
        /// The driver and object markers keep int IDs over the shared marker's long ID.
        /// </summary>
        public new int ID
        {
            get { return (int)base.ID; }
            set { base.ID = value; }
        }

        /// <summary>
        /// The tooltip is created hidden, with mode Never, and with a white fill and a 1-pixel
        /// black outline. Both format strings start as "N/A" until a caller sets them.
        /// </summary>
        public MeldenixNavMarker(PointLatLng p, Image image, int AID) 
            : base(p, image, AID) 
        {
            FTooltipTextFormat = "N/A";
            FTooltipCompact = true;
            FToolTipHidden = false;
            FMarkerActivatedByClick = false;
            FTooltipCompactTextFormat = "N/A";
            
            // Tooltip
            this.ToolTipMode = MarkerTooltipMode.Never;
            this.ToolTip = new GMap.NET.WindowsForms.ToolTips.GMapBaloonToolTip(this);
            this.ToolTip.Fill = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
            this.ToolTip.Offset = new Point(-7, -28);
            this.ToolTip.Stroke = new Pen(Color.FromArgb(255, 0, 0, 0), 1f);
            this.ToolTip.Format.Alignment = StringAlignment.Near;
            this.ToolTip.TextPadding = new Size(10, 10);
            this.ToolTip.Format.Trimming = StringTrimming.None;
        }

        /// <summary>
        /// The tooltip stays hidden only when it is marked hidden and the marker is not entered. In
        /// every other case it is always shown.
        /// </summary>
        protected void HandleTooltipVisibility()
        {
            if ((FToolTipHidden) && (!FMarkerActive))
            {
                ToolTipMode = MarkerTooltipMode.Never;
            }
            else
            {
                ToolTipMode = MarkerTooltipMode.Always;
            }
        }
        /// <summary>
        /// Compact format is used when the compact flag is set and either the tooltip is hidden or
        /// the marker is not entered. A click overrides this and always gives the full format. For
        /// example, with compact on and hidden off, the marker shows compact when idle, full while
        /// the pointer is over it, and full after a click.
        /// </summary>
        protected void HandleTooltipMode()
        {
            FUseCompactTooltipFormat = false;
            if ((FToolTipHidden) && (FTooltipCompact))
                FUseCompactTooltipFormat = true;
            else
            {
                if ((!FToolTipHidden) && (FTooltipCompact) && (!FMarkerActive))
                    FUseCompactTooltipFormat = true;
            }

            if (FMarkerActivatedByClick)
                FUseCompactTooltipFormat = false;
        }

        /// <summary>
        /// Empty in the base class. Subclasses build the text here, and Enter, Leave and Click call
        /// it.
        /// </summary>
        protected virtual void GenerateTooltipText()
        { 
        }

        public string TooltipTextFormat
        {
            get { return FTooltipTextFormat; }
            set { FTooltipTextFormat = value; }
        }
        public string TooltipCompactTextFormat
        {
            get { return FTooltipCompactTextFormat; }
            set { FTooltipCompactTextFormat = value; }
        }
        public bool TooltipCompact
        {
            get { return FTooltipCompact; }
            set { FTooltipCompact = value; }
        }
        /// <summary>
        /// The new pen is assigned before the old one is disposed, all under the shared lock. This
        /// keeps the tooltip from drawing with a disposed pen during a rebuild.
        /// </summary>
        public void TooltipStrokeColor(Color AColor)
        {
            lock (FCS)
            {
                Pen LOld = ToolTip.Stroke;
                ToolTip.Stroke = new Pen(AColor, 1f);
                LOld.Dispose();
            }
        }

        public bool TootipHidden
        {
            get { return FToolTipHidden; }
            set { FToolTipHidden = value; }
        }
        /// <summary>
        /// Numeric values are turned into text with ToString(), which uses the current culture's
        /// formatting.
        /// </summary>
        protected void HandleTooltipElement(
            bool AShow, 
            string AElement, 
            ref string ATootlip, 
            double AValue)
        {
            HandleTooltipElement(AShow, AElement, ref ATootlip, AValue.ToString());
        }
        /// <summary>
        /// When shown, "[AElement]" is replaced by the text that TranslateText returns for the
        /// element name, used as a composite format with AValue as {0}. When hidden, the
        /// placeholder is removed together with one neighbouring [n]. A string without the
        /// placeholder is left unchanged either way.
        /// </summary>
        protected void HandleTooltipElement(
            bool AShow, 
            string AElement, 
            ref string ATootlip, 
            string AValue)
        {
            int ix = ATootlip.IndexOf("[" + AElement + "]");
            if (AShow)
            {
                if (ix > -1)
                {
                    ATootlip = ATootlip.Replace(
                        "[" + AElement + "]",
                        string.Format(Translator.Translation.TranslateText(AElement), AValue));
                }
            }
            else
            {
                if (ix > -1)
                {
                    bool newLine = false;
                    bool lastElement = false;
                    bool lastLine = false;
                    // newLine is true when the placeholder opens the string or comes straight
                    // after an [n].
                    if (ix == 0)
                    {
                        newLine = true;
                    }
                    else if (ix > 2)
                    {
                        newLine = (ATootlip.Substring(ix - 3, 3).Equals("[n]"));
                    }

                    // lastLine is true when an [n] directly follows the placeholder. lastElement
                    // is true when that [n] is followed by more text.
                    if ((ix + AElement.Length + 2) < (ATootlip.Length - 3))
                    {
                        lastLine = ATootlip.Substring(ix + AElement.Length + 2, 3).Equals("[n]");
                    }
                    lastElement = lastLine && (ATootlip.Length > (ix + AElement.Length + 5));

                    // Trace for "[A][n][B]". Hiding B gives newLine true and lastLine false, so
                    // "[n][B]" is removed and "[A]" is left. Hiding A gives ix 0 and lastLine
                    // true, so "[A][n]" is removed and "[B]" is left.
                    ATootlip =
                        ATootlip.Replace(
                            (lastLine ? "" : ((newLine) && (!lastElement) && (ix > 0)) ? "[n]" : "") +
                            "[" + AElement + "]" +
                            (lastLine ? ((newLine) ? "[n]" : "") : ""),
                            "");
                }
            }
        }

        /// <summary>
        /// Marks the marker as entered, which HandleTooltipMode and HandleTooltipVisibility read,
        /// and then rebuilds the tooltip.
        /// </summary>
        public void Enter()
        {
            ManagerClass.DoLog(string.Format("Entered marker {0}.", ID));
            FMarkerActive = true;
            GenerateTooltipText();
        }
        /// <summary>
        /// Also clears the click flag, so the next rebuild can return to the compact format.
        /// </summary>
        public void Leave()
        {
            ManagerClass.DoLog(string.Format("Left marker {0}.", ID));
            FMarkerActive = false;
            FMarkerActivatedByClick = false;
            GenerateTooltipText();
        }
        /// <summary>
        /// Sets the click flag, which forces the full format until Leave is called.
        /// </summary>
        public void Click()
        {
            ManagerClass.DoLog(string.Format("Marker {0} clicked.", ID));
            FMarkerActivatedByClick = true;
            GenerateTooltipText();
        }
        /// <summary>
        /// Does nothing in the base class. DriverMarker overrides it to rebuild its tooltip.
        /// </summary>
        virtual public void Refresh()
        {
        }
    }

    /// <summary>
    /// Shows a driver's name, speed and position in its tooltip.
    /// </summary>
    public class DriverMarker : MeldenixNavMarker
    {
        private String FDriverName;
        private float FSpeed;
        public DriverMarker(
            PointLatLng p, Image image, int AID,
            string ADriverName)
            : base(p, image, AID)
        {
            FDriverName = ADriverName;
            FSpeed = 0F;
            GenerateTooltipText();
        }
        /// <summary>
        /// Chains to the name-only constructor, which already builds the tooltip with speed 0. The
        /// tooltip is then built a second time with the given speed.
        /// </summary>
        public DriverMarker(
            PointLatLng p, 
            Image image, int AID,
            string ADriverName, 
            float ASpeed)
            : this(p, image, AID, ADriverName)
        {
            FSpeed = ASpeed;
            GenerateTooltipText();
        }

        /// <summary>
        /// Setting Speed rebuilds the tooltip straight away.
        /// </summary>
        public float Speed
        {
            get { return FSpeed; }
            set { FSpeed = value; GenerateTooltipText(); }
        }
        /// <summary>
        /// Runs entirely under the shared lock. If driver tooltips are turned off in the settings,
        /// the tooltip is hidden and nothing is built.
        /// </summary>
        protected override void GenerateTooltipText()
        {
            lock (FCS)
            {
                if (!ManagerClass.Settings.Settings.ShowDriverTooltip)
                {
                    ToolTipMode = MarkerTooltipMode.Never;
                    return;
                }

                HandleTooltipMode();

                // HandleTooltipMode must run first, because this line reads the flag it sets. The
                // four substitutions that follow run in order on the same local string. A speed of
                // exactly 0 is shown as "--", and any other speed gets one decimal place, so
                // 12.345 becomes "12.3".
                string tooltip = FUseCompactTooltipFormat ? FTooltipCompactTextFormat : FTooltipTextFormat;

                // Driver Name 
                HandleTooltipElement(
                    ManagerClass.Settings.Settings.DriverTooltipElements.ShowName,
                    "driverMarkerElement_Name",
                    ref tooltip, FDriverName);

                // Driver Speed
                HandleTooltipElement(
                    ManagerClass.Settings.Settings.DriverTooltipElements.ShowSpeed,
                    "driverMarkerElement_Speed",
                    ref tooltip, FSpeed == 0.0F ? "--" : FSpeed.ToString("0.0"));

                // Latitude
                HandleTooltipElement(
                    ManagerClass.Settings.Settings.DriverTooltipElements.ShowLatitude,
                    "driverMarkerElement_Latitude",
                    ref tooltip, Position.Lat);

                // Longitude
                HandleTooltipElement(
                    ManagerClass.Settings.Settings.DriverTooltipElements.ShowLongitude,
                    "driverMarkerElement_Longitude",
                    ref tooltip, Position.Lng);

                // If every element was removed and nothing is left, the tooltip is hidden instead
                // of showing an empty balloon.
                if (tooltip.Equals(string.Empty))
                {
                    ToolTipMode = MarkerTooltipMode.Never;
                    return;
                }

                // Process new lines
                ToolTipText = " " + tooltip.Replace("[n]", Environment.NewLine + " ").TrimEnd();
                // Before this, each [n] was turned into a line break followed by a space, so every
                // line starts indented by one space, and trailing whitespace was trimmed.
                // Visibility is set last, after the text is complete.
                HandleTooltipVisibility();
            }

        }
        override public void Refresh()
        {
            GenerateTooltipText();
        }
    }

    /// <summary>
    /// Settings flags for the driver tooltip elements. All of them start false.
    /// </summary>
    public class DriverTooltipConfig
    {
        public bool ShowName { get; set; }
        public bool ShowSpeed { get; set; }
        public bool ShowLatitude { get; set; }
        public bool ShowLongitude { get; set; }
        public DriverTooltipConfig()
        {
            ShowName = false;
            ShowSpeed = false;
            ShowLatitude = false;
            ShowLongitude = false;
        }
        /// <summary>
        /// MemberwiseClone is enough here, because every field is a bool, so the copy is fully
        /// independent.
        /// </summary>
        public object Copy()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// Settings flags for object tooltip elements. All of them start false, and Copy is a
    /// member-wise clone of bools.
    /// </summary>
    public class ObjectTooltipConfig
    {
        public bool ShowName { get; set; }
        public bool ShowAddress { get; set; }
        public bool ShowNumber { get; set; }
        public bool ShowLatitude { get; set; }
        public bool ShowLongitude { get; set; }
        public ObjectTooltipConfig()
        {
            ShowName = false;
            ShowAddress = false;
            ShowNumber = false;
            ShowLatitude = false;
            ShowLongitude = false;
        }
        public object Copy()
        {
            return this.MemberwiseClone();
        }
    }

    /// <summary>
    /// A region id and name with a selection flag. The two-argument constructor leaves the region
    /// unselected.
    /// </summary>
    public class DriverRegion
    {
        public int ID { get; set; }
        public string Name { get; set; }
        public bool Selected { get; set; }
        public DriverRegion(int AID, string AName)
        {
            ID = AID;
            Name = AName;
            Selected = false;
        }
        public DriverRegion(int AID, string AName, bool ASelected)
        {
            ID = AID;
            Name = AName;
            Selected = ASelected;
        }
    }

    /// <summary>
    /// One timestamped position along a route.
    /// </summary>
    class RoutePoint
    {
        public DateTime PointTime { get; set; }
        public PointLatLng Point { get; set; }

        public RoutePoint(DateTime APointTime, PointLatLng APoint)
        {
            PointTime = APointTime;
            Point = APoint;
        }
    }

    /// <summary>
    /// Orders route points by PointTime, earliest first, for example when sorting a
    /// List&lt;RoutePoint&gt;.
    /// </summary>
    class PointComparer : IComparer<RoutePoint>
    {
        public int Compare(RoutePoint p1, RoutePoint p2)
        {
            return p1.PointTime.CompareTo(p2.PointTime);
        }
    }
}
