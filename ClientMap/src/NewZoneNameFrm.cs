/*
 * Dialog that asks for a new zone's name. Ok and Cancel close it with the matching DialogResult,
 * and ZoneName reads or presets the text box.
 */
namespace ClientMap
{
    using Translator;
    using System.Windows.Forms;

    internal partial class NewZoneNameFrm : Form
    {
        public NewZoneNameFrm()
        {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
            Translation.TranslateControls(this);
        }

        public string ZoneName
        {
            get { return newZoneNameEdt.Text; }
            set { newZoneNameEdt.Text = value; }
        }
    }
}
