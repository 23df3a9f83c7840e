/*
 * Asks the dispatcher to confirm that a driver finishes an event (or is taken off it). It shows the
 * state text, offers the finishing notes to pick one from, and asks whether the host event is
 * finished too. Allow reports that choice through OnAllow; Deny or Cancel raise OnDeny.
 */
using System;
using System.Data.SqlClient;
using System.Drawing;
using System.Windows.Forms;
using LanveRix.External.SelviDex.Messages;
using Translator;

namespace DriverManager
{
    public class ConfirmFinishMessageFrm : CommonMessageFrm
    {
        public enum MessageButtons { FinishDenyHide, FinishCancel }

        /// <summary>
        /// The Type of the finishing notes in NavigatorNotes.
        /// </summary>
        private const int FinishingNoteType = 16;

        private UserNoteContainer FNotes;
        private MessageButtons FButtons;
        private Label messageTextLab;
        private ListBox notesLst;
        private CheckBox finishEventChk;
        private Button finishBtn;
        private Button denyBtn;

        public ConfirmFinishMessageFrm(RPCConfirmFinish AMessage) : base(AMessage)
        {
            messageTextLab = new Label();
            messageTextLab.Name = "messageTextLab";
            messageTextLab.Dock = DockStyle.Fill;
            messageTextLab.TextAlign = ContentAlignment.MiddleCenter;
            messageTextLab.Font = new Font("Verdana", 14F);
            notesLst = new ListBox();
            notesLst.Name = "notesLst";
            notesLst.Dock = DockStyle.Right;
            notesLst.Width = 360;
            notesLst.DisplayMember = "Text";
            notesLst.Visible = false;
            finishEventChk = new CheckBox();
            finishEventChk.Name = "finishEventChk";
            finishEventChk.Text = "Finish the event";
            finishEventChk.Dock = DockStyle.Bottom;
            finishEventChk.Checked = ManagerClass.Settings.Settings.EventFinishAction;
            contentPnl.Controls.Add(messageTextLab);
            contentPnl.Controls.Add(notesLst);
            contentPnl.Controls.Add(finishEventChk);

            finishBtn = FormParts.Button("finishBtn", "Finish", finishBtn_Click);
            denyBtn = FormParts.Button("denyBtn", "Deny", denyBtn_Click);
            finishBtn.Dock = DockStyle.Left;
            denyBtn.Dock = DockStyle.Left;
            footerPnl.Controls.Add(denyBtn);
            footerPnl.Controls.Add(finishBtn);
            hideBtn.Click += hideBtn_Click;

            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            SetGlobalClickEvents(this, GlobalClick);
        }

        /// <summary>
        /// FinishDenyHide offers Finish, Deny and Hide; FinishCancel offers Finish and Cancel.
        /// </summary>
        public MessageButtons Buttons
        {
            get { return FButtons; }
            set
            {
                FButtons = value;
                denyBtn.Name = FButtons == MessageButtons.FinishCancel ? "cancelBtn" : "denyBtn";
                denyBtn.Text = FButtons == MessageButtons.FinishCancel ? "Cancel" : "Deny";
                hideBtn.Visible = FButtons == MessageButtons.FinishDenyHide;
            }
        }

        /// <summary>
        /// The notes the operator picks from; Prepare fills them with the finishing notes.
        /// </summary>
        public void SetDataSource(UserNoteContainer ANotes)
        {
            FNotes = ANotes;
            notesLst.DataSource = FNotes.GetDataSource();
            notesLst.Visible = true;
        }

        public void Prepare()
        {
            if (FMessage == null)
                return;

            base.Prepare();
            RefreshContent();
            if (FNotes != null)
                LoadNotes();
        }

        /// <summary>
        /// Prepares the window for the given event of the driver, shown beside the driver's name.
        /// </summary>
        public void PrepareEx(int AEventID)
        {
            Prepare();
            driverNameLab.Text = FMessage.DriverName + " | " + AEventID;
        }

        public override void RefreshContent()
        {
            if (FMessage == null)
                return;

            // As in the other message windows, only the base states 1..5 have translated names.
            string LStateName = FMessage.StateID >= 1 && FMessage.StateID <= 5 ? Translation.TranslateText(FMessage.StateName) : FMessage.StateName;
            messageTextLab.Text = FMessage.StateText.Equals(string.Empty) ? LStateName : FMessage.StateText;
            hideBtn.TranslateControls();
            denyBtn.TranslateControls();
        }

        private void LoadNotes()
        {
            FNotes.Clear();
            try
            {
                using (SqlConnection LConn = new SqlConnection(ManagerClass.GConnectionString))
                {
                    using (SqlCommand LCommand = new SqlCommand(ManagerClass.Query_LoadAllNavigatorNotes, LConn))
                    {
                        LConn.Open();
                        using (SqlDataReader LReader = LCommand.ExecuteReader())
                        {
                            while (LReader.Read())
                            {
                                if (Convert.ToInt32(LReader["Type"]) == FinishingNoteType)
                                    FNotes.Add(new UserNote(OriginType.User, LReader["Text"].ToString(), Convert.ToInt32(LReader["Id"])));
                            }
                        }
                    }
                }
            }
            catch (Exception LExc)
            {
                ManagerClass.DoLog("Error occured while loading finishing notes. " + LExc.Message);
            }
        }

        public event Action<bool> OnAllow;
        public event Action OnDeny;
        public event Action OnGlobalClick;

        /// <summary>
        /// The picked note goes with the confirmation.
        /// </summary>
        private void finishBtn_Click(object sender, EventArgs e)
        {
            UserNote LNote = notesLst.Visible ? notesLst.SelectedItem as UserNote : null;
            if (LNote != null)
                (FMessage as RPCConfirmFinish).NoteId = LNote.ID;

            if (OnAllow != null)
                OnAllow(finishEventChk.Checked);
        }

        private void denyBtn_Click(object sender, EventArgs e)
        {
            if (OnDeny != null)
                OnDeny();
        }

        private void GlobalClick(object sender, MouseEventArgs e)
        {
            if (OnGlobalClick != null)
                OnGlobalClick();
        }
    }
}
