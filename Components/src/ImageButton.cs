/*
 * A PictureBox that acts as a button by swapping its image: ImageNormal at rest, ImageOver while
 * the pointer is inside and ImageDown while the left button is held, each falling back to a
 * simpler image when unset. FMouseOver and FButtonDown record pointer and button state between
 * events. While the button is held, entering or leaving does not change the image, and release
 * picks the hover or normal image. When ShowHint is set, each hover rebuilds a tooltip showing the
 * translated Hint. A toggle button (IsToggle) flips its toggled state on each click; while toggled
 * it rests on ImageToggled instead of ImageNormal.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using Translator;

namespace Components
{
    public class ImageButton : PictureBox
    {
        protected string FHint;
        protected bool FShowHint;
        protected ToolTip FTooltip;

        protected Image FImageOver;
        protected Image FImageDown;
        protected Image FImageNormal;
        protected Image FImageToggled;
        protected bool FIsToggle;
        protected bool FToggled;

        /// <summary>
        /// Set on enter and cleared on leave; read on release to choose between ImageOver and
        /// ImageNormal.
        /// </summary>
        private bool FMouseOver;
        /// <summary>
        /// True from left-button press to release; while set, enter and leave keep the pressed
        /// image.
        /// </summary>
        private bool FButtonDown;

        private IContainer components;

        public ImageButton()
            : base()
        {
            InitializeComponent();

            FHint = string.Empty;
            FShowHint = false;
            FTooltip = null;

            FImageDown = null;
            FImageOver = null;
            FImageNormal = null;
            FImageToggled = null;

            FMouseOver = false;
            FButtonDown = false;
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one leaves the fields at their type defaults,
        /// so Hint starts as null rather than empty.
        /// </summary>
        public ImageButton(IContainer container)
        {
            container.Add(this);

            InitializeComponent();
        }

        public string Hint
        {
            get { return FHint; }
            set { FHint = value; }
        }

        public bool ShowHint
        {
            get { return FShowHint; }
            set { FShowHint = value; }
        }

        public void SetTooltip(ref ToolTip ATooltip)
        {
            FTooltip = ATooltip;
        }

        protected override void OnMouseHover(EventArgs e)
        {
            // Any earlier tooltip, whether set through SetTooltip or made by a previous hover, is
            // disposed before a new one is made, so hovers do not pile up tooltips on the control.
            if (FShowHint)
            {
                if (FTooltip != null)
                {
                    FTooltip.Dispose();
                    GC.Collect();
                }
            }

            if (FShowHint)
            {
                FTooltip = new ToolTip();
                // The hint is translated at each hover rather than when Hint is set.
                FTooltip.SetToolTip(this, Translator.Translation.Translate(FHint, TranslationType.Basic));
            }
            
            base.OnMouseHover(e);
        }

        [Description("Picture to be displayed when mouse is over component.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Image ImageOver
        {
            get { return FImageOver; }
            set { FImageOver = value; }
        }

        [Description("Picture to be displayed when mouse left button is down.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Image ImageDown
        {
            get { return FImageDown; }
            set { FImageDown = value; }
        }

        [Description("Picture to be displayed when button is in normal state.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Image ImageNormal
        {
            get { return FImageNormal; }
            set { FImageNormal = value; }
        }

        [Description("Picture to be displayed when button is in toggled state.")]
        [Category("Appearance")]
        [Browsable(true)]
        public Image ImageToggled
        {
            get { return FImageToggled; }
            set { FImageToggled = value; }
        }

        public bool IsToggle
        {
            get { return FIsToggle; }
            set { FIsToggle = value; }
        }

        /// <summary>
        /// The toggled state; setting it shows the image the button rests on.
        /// </summary>
        public bool SetToggled
        {
            get { return FToggled; }
            set { FToggled = value; Image = ImageRest; }
        }

        private Image ImageRest
        {
            get { return FToggled && FImageToggled != null ? FImageToggled : FImageNormal; }
        }

        protected override void OnClick(EventArgs e)
        {
            if (FIsToggle)
            {
                FToggled = !FToggled;
            }

            base.OnClick(e);
        }

        /// <summary>
        /// Within this class, every image change goes through this wrapper to base.Image.
        /// </summary>
        [Browsable(false)]
        private Image Image
        {
            get { return base.Image; }
            set { base.Image = value; }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            FMouseOver = true;

            // The try/finally makes base.OnMouseEnter, and with it the MouseEnter event, run even
            // on the early return while the button is held.
            try
            {
                if (FButtonDown)
                {
                    return;
                }

                if (FImageOver != null)
                {
                    Image = FImageOver;
                }
                else
                {
                    Image = FImageNormal;
                }
            }
            finally
            {
                base.OnMouseEnter(e);
            }
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            FMouseOver = false;

            try
            {
                if (FButtonDown)
                {
                    return;
                }

                Image = ImageRest;
            }
            finally
            {
                base.OnMouseLeave(e);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FButtonDown = true;

                // Fallback order is ImageDown, then ImageOver, then ImageNormal; other mouse
                // buttons change nothing here but still reach base.OnMouseDown.
                if (FImageDown != null)
                {
                    Image = FImageDown;
                }
                else if (FImageOver != null)
                {
                    Image = FImageOver;
                }
                else
                {
                    Image = FImageNormal;
                }
            }

            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                FButtonDown = false;

                // ImageOver is shown only if the pointer is still counted as inside; otherwise
                // the image the button rests on is shown.
                if (FMouseOver && FImageOver != null)
                {
                    Image = FImageOver;
                }
                else
                {
                    Image = ImageRest;
                }
            }

            base.OnMouseUp(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (FTooltip != null)
                {
                    FTooltip.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
