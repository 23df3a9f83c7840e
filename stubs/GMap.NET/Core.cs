// Stand-in for GMap.NET (core types and map providers), written from this repository's callers.
using System.Collections.Generic;

namespace GMap.NET
{
    public struct PointLatLng
    {
        public double Lat { get; set; }
        public double Lng { get; set; }

        public PointLatLng(double ALat, double ALng) { Lat = ALat; Lng = ALng; }

        public static bool operator ==(PointLatLng A, PointLatLng B) { return A.Lat == B.Lat && A.Lng == B.Lng; }
        public static bool operator !=(PointLatLng A, PointLatLng B) { return !(A == B); }
        public override bool Equals(object AObj) { return AObj is PointLatLng && this == (PointLatLng)AObj; }
        public override int GetHashCode() { return Lat.GetHashCode() ^ Lng.GetHashCode(); }
    }

    public struct SizeLatLng
    {
        public double HeightLat { get; set; }
        public double WidthLng { get; set; }

        public SizeLatLng(double AHeightLat, double AWidthLng) { HeightLat = AHeightLat; WidthLng = AWidthLng; }
    }

    /// <summary>Lat and Lng are the north-west corner; the rectangle reaches HeightLat south and WidthLng east.</summary>
    public struct RectLatLng
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
        public double WidthLng { get; set; }
        public double HeightLat { get; set; }

        internal RectLatLng(double ALat, double ALng, double AWidthLng, double AHeightLat)
        {
            Lat = ALat; Lng = ALng; WidthLng = AWidthLng; HeightLat = AHeightLat;
        }

        /// <summary>Grows the rectangle by ASize on every side.</summary>
        public void Inflate(SizeLatLng ASize)
        {
            Lat += ASize.HeightLat;
            Lng -= ASize.WidthLng;
            HeightLat += 2 * ASize.HeightLat;
            WidthLng += 2 * ASize.WidthLng;
        }
    }

    public enum AccessMode { ServerAndCache }

    public enum MouseWheelZoomType { MousePositionAndCenter, MousePositionWithoutCenter }

    public delegate void MapDrag();

    /// <summary>Tile manager settings; with no tiles here the mode is only kept.</summary>
    public class GMaps
    {
        public AccessMode Mode { get; set; }
    }
}

namespace GMap.NET.MapProviders
{
    /// <summary>A tile source; only its name is kept, as no tiles are fetched.</summary>
    public class GMapProvider
    {
        public string Name { get; private set; }

        internal GMapProvider(string AName) { Name = AName; }

        public override string ToString() { return Name; }
    }

    public static class GMapProviders
    {
        public static readonly GMapProvider GoogleMap = new GMapProvider("Google map");
        public static readonly List<GMapProvider> List = new List<GMapProvider> { GoogleMap, new GMapProvider("Open street map") };
    }
}
