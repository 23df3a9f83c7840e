/*
 * Shows a driver's state-change request and lets the dispatcher allow it, deny it or hide it.
 * Prepare and RefreshContent both build the label text in SetText from the message held by the
 * base class. The Allow, Deny and global-click handlers only raise parameterless events, so
 * subscribers make the decision.
 */
using System;
using System.Windows.Forms;
using External.SelviDex.Messages;
using Translator;

namespace DriverManager
{
    public partial class StateRequestMessageFrm : CommonMessageFrm {
        public StateRequestMessageFrm(External.SelviDex.Messages.StateRequest AMessage) : base(AMessage) {
            InitializeComponent();
            // Registers GlobalClick through SetGlobalClickEvents, so that clicks surface as
            // OnGlobalClick.
            SetGlobalClickEvents(this, GlobalClick);
        }

        public void Prepare() {
            // With no message, both the base preparation and the text are skipped.
            if (FMessage == null)
                return;

            base.Prepare();

            SetText();
        }

        private void SetText() {
            string StateRequestMessageText = "";
            string StateRequestText = string.Empty;

            // Only state IDs 1 to 5 get a translated name. For example, ID 3 goes through
            // Translation.Translate, and ID 7 is shown as received.
            if ((FMessage as StateRequest).NewStateID >= 1 && (FMessage as StateRequest).NewStateID <= 5)
                StateRequestText = Translation.Translate(FMessage.StateName);
            else
                StateRequestText = FMessage.StateName;

            // An empty request text falls back to the translated driverSetsState template, filled
            // with the state name.
            if (FMessage.StateText.Equals(string.Empty))
                StateRequestMessageText = string.Format(Translation.Translate("driverSetsState"), StateRequestText);
            else
                StateRequestMessageText = FMessage.StateText;

            ManagerClass.InvokeThis(this, this, () =>
            {
                this.messageTextLab.Text = StateRequestMessageText;

                this.hideBtn.TranslateControls();
                this.allowBtn.TranslateControls();
                this.denyBtn.TranslateControls();
            });
        }

        public event Action OnAllow;

        private void allowBtn_Click(object sender, EventArgs e) {
            if (OnAllow != null)
                OnAllow();
        }

        public event Action OnDeny;

        private void denyBtn_Click(object sender, EventArgs e) {
            if (OnDeny != null)
                OnDeny();
        }

        /// <summary>
        /// Rebuilds only the text and the button captions, not the base preparation.
        /// </summary>
        public override void RefreshContent() {
            if (FMessage == null)
                return;

            SetText();
        }

        private void hideBtn_Click_1(object sender, EventArgs e) {
            base.hideBtn_Click(sender, e);
        }

        public event Action OnGlobalClick;

        private void GlobalClick(object sender, MouseEventArgs e) {
            if (OnGlobalClick != null)
                OnGlobalClick();
        }
    }
}
