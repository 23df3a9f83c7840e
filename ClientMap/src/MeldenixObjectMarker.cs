/*
 * Map marker for one site whose tooltip appears only through explicit calls, never on hover. It
 * draws that tooltip through MeldenixObjectTooltip, and FToolTipShowing remembers the current choice
 * so that ToggleTooltip can flip it.
 */
namespace ClientMap
{
    using GMap.NET;
    using GMap.NET.WindowsForms;
    using System;
    using System.Drawing;

    public class MeldenixObjectMarker : Components.GMapMarkerImage
    {
        /// <summary>
        /// Mirrors the mode set by ShowTooltip and HideTooltip. It starts as false, which matches
        /// the Never mode set in the constructor.
        /// </summary>
        bool FToolTipShowing;

        public MeldenixObjectMarker(PointLatLng ALocation, Image APicture, long AID, string ATooltip) : base(ALocation, APicture, AID)
        {
            ToolTip = new MeldenixObjectTooltip(this);
            ToolTipMode = MarkerTooltipMode.Never;
            ToolTip.Fill = new SolidBrush(Color.FromArgb(255, 255, 255, 255));
            ToolTip.Stroke = new Pen(Color.FromArgb(255, 0, 0, 0), 0);
            ToolTip.Format.Alignment = StringAlignment.Near;
            ToolTip.TextPadding = new Size(15, 15);
            ToolTip.Format.Trimming = StringTrimming.None;
            ToolTip.Font = new Font(ToolTip.Font.FontFamily, 9, FontStyle.Regular);
            ToolTip.Foreground = new SolidBrush(Color.Black);

            // "<br />" tags become real line breaks so the tooltip measures and draws the text as
            // several lines.
            ToolTipText = ATooltip.Replace("<br />", Environment.NewLine);
        }

        public void ShowTooltip()
        {
            FToolTipShowing = true;
            ToolTipMode = MarkerTooltipMode.Always;
        }

        public void HideTooltip()
        {
            FToolTipShowing = false;
            ToolTipMode = MarkerTooltipMode.Never;
        }

        public void ToggleTooltip()
        {
            if (FToolTipShowing)
            {
                HideTooltip();
            }
            else
            {
                ShowTooltip();
            }
        }
    }
}
