/*
 * A map marker drawn as an image centred on its position (Offset is minus half the image size),
 * carrying a numeric ID (a database ID or an IMEI) and a free-form IDString.
 */
using System;
using GMap.NET;
using GMap.NET.WindowsForms;
using System.Drawing;

namespace Components
{
    public class GMapMarkerImage : GMapMarker
    {
        public long ID { get; set; }
        public string IDString { get; set; }
        private Image img;
        public Image MarkerImage
        {
            get { return img; }
            set
            {
                img = value;
                if (img != null)
                {
                    Size = img.Size;
                    Offset = new Point(-Size.Width / 2, -Size.Height / 2);
                }
            }
        }

        public Nullable<float> Bearing;

        public GMapMarkerImage(PointLatLng p, Image image, long AID)
            : base(p)
        {
            ID = AID;
            img = image;
            if (img == null)
                return;
            Size = img.Size;
            Offset = new Point(-Size.Width / 2, -Size.Height / 2);
        }

        public override void OnRender(Graphics g)
        {
            if (img == null)
                return;

            g.DrawImage(img, LocalPosition.X, LocalPosition.Y, Size.Width, Size.Height);
        }
    }
}
