/*
 * Warns that a driver did not finish a state in time, and offers OK and hide buttons. Prepare runs
 * the base preparation first. It then fills the label from the translated didNotFinishInTime
 * template and the state name, which is translated only for IDs 1 to 5.
 */
using System;
using System.Windows.Forms;
using LanveRix.External.SelviDex.Messages;
using Translator;

namespace DriverManager {
    public partial class TimeoutMessageFrm : CommonMessageFrm {
        public TimeoutMessageFrm(LanveRix.External.SelviDex.Messages.StateTimeout AMessage)
            : base(AMessage) {
            InitializeComponent();
            // Clicks registered here surface as OnGlobalClick.
            SetGlobalClickEvents(this, GlobalClick);
        }

        public void Prepare() {
            base.Prepare();

            string StateName = string.Empty;

            // For example, StateID 2 is translated, and StateID 9 keeps its received name.
            if (FMessage.StateID >= 1 && FMessage.StateID <= 5)
                StateName = Translation.Translate(FMessage.StateName);
            else
                StateName = FMessage.StateName;

            ManagerClass.InvokeThis(this, this, () =>
            {
                messageTextLab.Text = string.Format(Translation.Translate("didNotFinishInTime"), StateName);

                this.okBtn.TranslateControls();
                this.hideBtn.TranslateControls();
            });
        }

        private void hideBtn_Click_1(object sender, EventArgs e) {
            base.hideBtn_Click(sender, e);
        }

        public event Action OnDisposeMessage;

        private void okBtn_Click(object sender, EventArgs e) {
            // Subscribers are notified before Close, while the form is still open.
            if (OnDisposeMessage != null)
                OnDisposeMessage();

            Close();
        }

        public event Action OnGlobalClick;

        private void GlobalClick(object sender, MouseEventArgs e) {
            if (OnGlobalClick != null)
                OnGlobalClick();
        }
    }
}
