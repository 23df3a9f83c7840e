/*
 * Draws a marker's tooltip as a white box with a pointer below it, sized to the measured text plus
 * padding and centred horizontally over the marker.
 */
namespace ClientMap
{
    using GMap.NET.WindowsForms;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    internal class MeldenixObjectTooltip : GMapToolTip
    {
        public MeldenixObjectTooltip(GMapMarker AMarker) : base(AMarker)
        { }

        public override void OnRender(Graphics g)
        {
            int markerHeight = (Marker as Components.GMapMarkerImage).MarkerImage.Height;
            int offserFromEnd = markerHeight / 2;

            Size s = g.MeasureString(Marker.ToolTipText, Font).ToSize();
            Rectangle rect = new Rectangle(Marker.ToolTipPosition.X, Marker.ToolTipPosition.Y - s.Height - TextPadding.Height, s.Width + TextPadding.Width, s.Height + TextPadding.Height);
            int x = -rect.Width / 2 - 1;
            // The box is moved a fixed 35 pixels up and half its width left, and the image height
            // survives only in offserFromEnd.
            markerHeight = -35;
            rect.Offset(x, markerHeight);

            using (GraphicsPath rr = new GraphicsPath())
            {
                // The outline leaves a 20-pixel gap centred on the bottom edge and joins its ends
                // at the tip. With a 40-pixel image the tip sits at rectEnd + 35 - 20, which is 20
                // pixels above ToolTipPosition.Y.
                int cutWidth = 20;
                int cutStart = (rect.Width - cutWidth) / 2;
                int rectEnd = (rect.Y + rect.Height);
                rr.AddLine(rect.X, rectEnd, rect.X, rectEnd - rect.Height);
                rr.AddLine(rect.X, rectEnd - rect.Height, rect.X + rect.Width, rectEnd - rect.Height);
                rr.AddLine(rect.X + rect.Width, rectEnd - rect.Height, rect.X + rect.Width, rectEnd);
                rr.AddLine(rect.X + rect.Width, rectEnd, rect.X + rect.Width - cutStart, rectEnd);
                rr.AddLine(rect.X + rect.Width - cutStart, rectEnd, rect.X + rect.Width / 2, rectEnd - markerHeight - offserFromEnd);
                rr.AddLine(rect.X + rect.Width / 2, rectEnd - markerHeight - offserFromEnd, rect.X + cutStart, rectEnd);
                rr.CloseFigure();

                g.FillPath(Fill, rr);
                g.DrawPath(Stroke, rr);
            }

            // The text is inset by half the padding, which is 7 pixels with the marker's 15-pixel
            // padding.
            Rectangle textRect = new Rectangle(rect.X + TextPadding.Width / 2, rect.Y + TextPadding.Height / 2, s.Width + 5, s.Height);
            g.DrawString(Marker.ToolTipText, Font, Foreground, textRect, Format);
        }
    }
}
