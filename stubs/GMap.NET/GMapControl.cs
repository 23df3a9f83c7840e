// Stand-in for GMap.NET's WinForms map control, written from this repository's callers: Web-Mercator
// projection (256-pixel tiles at Zoom, centred on Position) over a plain background, as no tiles are fetched.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace GMap.NET.WindowsForms
{
    public enum ScaleModes { ScaleUp, Fractional }

    public delegate void MarkerClick(GMapMarker item, MouseEventArgs e);
    public delegate void MarkerEnter(GMapMarker item);
    public delegate void MarkerLeave(GMapMarker item);
    public delegate void PolygonClick(GMapPolygon item, MouseEventArgs e);

    public class GMapControl : UserControl
    {
        private const double CMaxLat = 85.05112878;
        private PointLatLng FPosition;
        private double FZoom;
        /// <summary>Markers under the mouse, bottom first; the last one is the one drawn on top.</summary>
        private List<GMapMarker> FOver = new List<GMapMarker>();
        /// <summary>Where the drag button was pressed (or the last drag step), null when no drag can start.</summary>
        private Point? FDragFrom;

        public int MinZoom { get; set; } = 2;
        public int MaxZoom { get; set; } = 18;
        public GMaps Manager { get; private set; } = new GMaps();
        public ScaleModes ScaleMode { get; set; }
        public bool ShowCenter { get; set; }
        public MouseWheelZoomType MouseWheelZoomType { get; set; }
        public bool DisableFocusOnMouseEnter { get; set; }
        public bool IgnoreMarkerOnMouseWheel { get; set; }
        public bool CanDragMap { get; set; } = true;
        public MouseButtons DragButton { get; set; } = MouseButtons.Right;
        /// <summary>True from the first drag step until the click that ends the press (or the next press).</summary>
        public bool IsDragging { get; private set; }
        public MapProviders.GMapProvider MapProvider { get; set; }
        public ObservableCollection<GMapOverlay> Overlays { get; private set; }

        public event MarkerClick OnMarkerClick;
        public event MarkerEnter OnMarkerEnter;
        public event MarkerLeave OnMarkerLeave;
        public event PolygonClick OnPolygonClick;
        public event MapDrag OnMapDrag;

        public GMapControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
            BackColor = Color.FromArgb(229, 227, 223);
            FZoom = MinZoom;
            Overlays = new ObservableCollection<GMapOverlay>();
            Overlays.CollectionChanged += (s, e) =>
            {
                foreach (GMapOverlay o in Overlays) o.Control = this;
                Changed();
            };
        }

        public PointLatLng Position
        {
            get { return FPosition; }
            set { FPosition = value; Changed(); }
        }

        /// <summary>Kept within MinZoom..MaxZoom; fractions are kept.</summary>
        public double Zoom
        {
            get { return FZoom; }
            set { FZoom = Math.Max(MinZoom, Math.Min(MaxZoom, value)); Changed(); }
        }

        #region Projection
        private static (double X, double Y) ToWorld(PointLatLng APoint, double AZoom)
        {
            double size = 256 * Math.Pow(2, AZoom);
            double sin = Math.Sin(Math.Max(-CMaxLat, Math.Min(CMaxLat, APoint.Lat)) * Math.PI / 180);
            return ((APoint.Lng + 180) / 360 * size, (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * size);
        }

        private static PointLatLng FromWorld(double AX, double AY, double AZoom)
        {
            double size = 256 * Math.Pow(2, AZoom);
            return new PointLatLng(360 / Math.PI * Math.Atan(Math.Exp((0.5 - AY / size) * 2 * Math.PI)) - 90, AX / size * 360 - 180);
        }

        private Point FromLatLngToLocal(PointLatLng APoint)
        {
            var c = ToWorld(FPosition, FZoom);
            var p = ToWorld(APoint, FZoom);
            return new Point((int)Math.Round(p.X - c.X + Width / 2.0), (int)Math.Round(p.Y - c.Y + Height / 2.0));
        }

        public PointLatLng FromLocalToLatLng(int x, int y)
        {
            var c = ToWorld(FPosition, FZoom);
            return FromWorld(c.X + x - Width / 2.0, c.Y + y - Height / 2.0, FZoom);
        }
        #endregion

        #region Local positions
        private void Locate(GMapMarker AMarker)
        {
            Point p = FromLatLngToLocal(AMarker.Position);
            AMarker.LocalPosition = new Point(p.X + AMarker.Offset.X, p.Y + AMarker.Offset.Y);
        }

        private Point[] Locate(List<PointLatLng> APoints)
        {
            return APoints.ToArray().Select(FromLatLngToLocal).ToArray();
        }

        private void LocateAll()
        {
            foreach (GMapOverlay o in Overlays.ToList())
            {
                foreach (GMapMarker m in o.Markers.ToList()) Locate(m);
                foreach (GMapRoute r in o.Routes.ToList()) r.LocalPoints = Locate(r.Points);
                foreach (GMapPolygon p in o.Polygons.ToList()) p.LocalPoints = Locate(p.Points);
            }
        }

        public void UpdateMarkerLocalPosition(GMapMarker marker) { Locate(marker); Changed(); }
        public void UpdateRouteLocalPosition(GMapRoute route) { route.LocalPoints = Locate(route.Points); Changed(); }
        public void UpdatePolygonLocalPosition(GMapPolygon polygon) { polygon.LocalPoints = Locate(polygon.Points); Changed(); }

        /// <summary>Redraws from any thread.</summary>
        internal void Changed()
        {
            if (!IsHandleCreated) return;
            if (InvokeRequired) BeginInvoke((Action)Invalidate);
            else Invalidate();
        }
        #endregion

        #region Fitting
        /// <summary>The rectangle round all markers of the overlays with this Id; null when they have none.</summary>
        public RectLatLng? GetRectOfAllMarkers(string overlayId)
        {
            List<PointLatLng> points = Overlays.Where(o => o.Id == overlayId).SelectMany(o => o.Markers.ToList()).Select(m => m.Position).ToList();
            if (points.Count == 0) return null;
            double top = points.Max(p => p.Lat), left = points.Min(p => p.Lng);
            return new RectLatLng(top, left, points.Max(p => p.Lng) - left, top - points.Min(p => p.Lat));
        }

        /// <summary>Centres the rectangle and takes the largest zoom that shows it whole (whole levels unless ScaleMode is Fractional).</summary>
        public void SetZoomToFitRect(RectLatLng rect)
        {
            var a = ToWorld(new PointLatLng(rect.Lat, rect.Lng), 0);
            var b = ToWorld(new PointLatLng(rect.Lat - rect.HeightLat, rect.Lng + rect.WidthLng), 0);
            double zoom = Math.Log(Math.Min(Width / (b.X - a.X), Height / (b.Y - a.Y)), 2);
            Zoom = ScaleMode == ScaleModes.Fractional ? zoom : Math.Floor(zoom);
            Position = FromWorld((a.X + b.X) / 2, (a.Y + b.Y) / 2, 0);
        }

        public void ZoomAndCenterMarkers(string overlayId)
        {
            RectLatLng? rect = GetRectOfAllMarkers(overlayId);
            if (rect.HasValue) SetZoomToFitRect(rect.Value);
        }
        #endregion

        #region Drawing
        /// <summary>Overlays in list order, each with its polygons, routes and markers; then the tooltips on top.</summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            g.SmoothingMode = SmoothingMode.AntiAlias;
            LocateAll();
            List<GMapOverlay> shown = Overlays.Where(o => o.IsVisibile).ToList();
            foreach (GMapOverlay o in shown)
            {
                foreach (GMapPolygon p in o.Polygons.ToList())
                {
                    if (p.LocalPoints.Length > 2) g.FillPolygon(p.Fill, p.LocalPoints);
                    if (p.LocalPoints.Length > 1) g.DrawPolygon(p.Stroke, p.LocalPoints);
                }
                foreach (GMapRoute r in o.Routes.ToList())
                    if (r.IsVisible && r.LocalPoints.Length > 1) g.DrawLines(r.Stroke, r.LocalPoints);
                foreach (GMapMarker m in o.Markers.ToList())
                    m.OnRender(g);
            }
            foreach (GMapMarker m in shown.SelectMany(o => o.Markers.ToList()).Distinct())
                if (m.ToolTip != null && (m.ToolTipMode == MarkerTooltipMode.Always || (m.ToolTipMode == MarkerTooltipMode.OnMouseOver && m.IsMouseOver)))
                    m.ToolTip.OnRender(g);
        }
        #endregion

        #region Mouse
        /// <summary>Marks the markers under APoint as IsMouseOver, raising OnMarkerLeave and OnMarkerEnter for those that changed.</summary>
        private void Hover(Point APoint)
        {
            LocateAll();
            List<GMapMarker> over = Overlays.Where(o => o.IsVisibile).SelectMany(o => o.Markers.ToList())
                .Where(m => new Rectangle(m.LocalPosition, m.Size).Contains(APoint)).Distinct().ToList();
            List<GMapMarker> left = FOver.Except(over).ToList(), entered = over.Except(FOver).ToList();
            FOver = over;
            foreach (GMapMarker m in left) { m.IsMouseOver = false; OnMarkerLeave?.Invoke(m); }
            foreach (GMapMarker m in entered) { m.IsMouseOver = true; OnMarkerEnter?.Invoke(m); }
            if (left.Count + entered.Count > 0) Invalidate();
        }

        private static bool Inside(Point[] APolygon, Point APoint)
        {
            bool inside = false;
            for (int i = 0, j = APolygon.Length - 1; i < APolygon.Length; j = i++)
                if ((APolygon[i].Y > APoint.Y) != (APolygon[j].Y > APoint.Y)
                    && APoint.X < (double)(APolygon[j].X - APolygon[i].X) * (APoint.Y - APolygon[i].Y) / (APolygon[j].Y - APolygon[i].Y) + APolygon[i].X)
                    inside = !inside;
            return inside;
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            if (!DisableFocusOnMouseEnter) Focus();
            base.OnMouseEnter(e);
        }

        /// <summary>A press of DragButton off the markers may start a drag.</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Hover(e.Location);
            IsDragging = false;
            FDragFrom = (e.Button == DragButton && CanDragMap && FOver.Count == 0) ? e.Location : (Point?)null;
            base.OnMouseDown(e);
        }

        /// <summary>Past a 2-pixel slack a held drag pans the map with the mouse; otherwise the mouse hovers.</summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (FDragFrom.HasValue)
            {
                int dx = e.X - FDragFrom.Value.X, dy = e.Y - FDragFrom.Value.Y;
                if (IsDragging || Math.Abs(dx) + Math.Abs(dy) > 2)
                {
                    IsDragging = true;
                    FDragFrom = e.Location;
                    var c = ToWorld(FPosition, FZoom);
                    Position = FromWorld(c.X - dx, c.Y - dy, FZoom);
                    OnMapDrag?.Invoke();
                }
            }
            else Hover(e.Location);
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            FDragFrom = null;
            base.OnMouseUp(e);
        }

        /// <summary>Unless the press dragged the map: a click on a marker goes to the top marker, else to the top polygon under it; then MouseClick.</summary>
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (!IsDragging)
            {
                if (FOver.Count > 0)
                    OnMarkerClick?.Invoke(FOver[FOver.Count - 1], e);
                else
                {
                    GMapPolygon hit = Overlays.Where(o => o.IsVisibile).SelectMany(o => o.Polygons.ToList()).LastOrDefault(p => Inside(p.LocalPoints, e.Location));
                    if (hit != null) OnPolygonClick?.Invoke(hit, e);
                }
            }
            base.OnMouseClick(e);
            IsDragging = false;
        }

        /// <summary>One zoom level per wheel step, about the mouse point; IgnoreMarkerOnMouseWheel false keeps the zoom while over a marker.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!IgnoreMarkerOnMouseWheel && FOver.Count > 0) return;
            PointLatLng p = FromLocalToLatLng(e.X, e.Y);
            Zoom += Math.Sign(e.Delta);
            if (MouseWheelZoomType == MouseWheelZoomType.MousePositionAndCenter)
                Position = p;
            else
            {
                var w = ToWorld(p, FZoom);
                Position = FromWorld(w.X - e.X + Width / 2.0, w.Y - e.Y + Height / 2.0, FZoom);
            }
        }
        #endregion
    }
}
