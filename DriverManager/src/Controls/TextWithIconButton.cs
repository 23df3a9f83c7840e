/*
 * A bordered user control with a picture docked left and a bold label filling the rest; the label
 * is exposed as the public field Text. ButtonWidth sets the picture's width, and ButtonHeight sets
 * the whole control's height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Translator;
using Microsoft.Win32;
using DriverManager.Properties;

namespace DriverManager.Controls
{
    public partial class TextWithIconButton : UserControl
    {
        public System.Windows.Forms.Label Text;

        public TextWithIconButton()
        {
            InitializeComponent();
        }

        #region "Internal data"

        private TextBox FTextEditor;
        private Button FSave;
        private Button FCancel;
        #endregion

        public int ButtonWidth
        {
            get { return buttonImg.Width; }
            set { buttonImg.Width = value; }
        }

        public int ButtonHeight
        {
            get { return this.Height; }
            set { this.Height = value; }
        }

        public Image ButtonImage
        {
            get { return buttonImg.Image; }
            set { buttonImg.Image = value; if (buttonImg.Image != null && buttonImg.Image.Height < this.Height)
            {
                // Centers a shorter image vertically after a 2-pixel allowance: with height 18 and
                // a 10-pixel image, res is 6 and the top padding is 3. A taller image keeps the
                // old padding.
                int res = (this.Height - buttonImg.Image.Height - 2);
                buttonImg.Padding = new Padding(2, res / 2, 0, 0);}
            }
        }

        public int ID { get; set; }

        private void TextWithIconButton_Load(object sender, EventArgs e)
        {

        }

        private void Text_DoubleClick(object sender, EventArgs e)
        {
            Text.Visible = false;
            FTextEditor = new TextBox();
            FTextEditor.Dock = DockStyle.Left;
            FTextEditor.Text = Text.Text;
        }          
    }
}
