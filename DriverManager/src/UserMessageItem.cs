/*
 * Each instance is one driver message entry: the label shows the driver name with a state text,
 * two labels show when the message was last stamped, and the Show button opens a message window.
 * The window class is picked by the message type given to the constructor, built on the first
 * show, and kept until it is hidden. Its allow, deny, finish, hide and click callbacks are passed
 * on as this control's own events. Allow and deny end with Dispose, which closes the window
 * silently and raises OnDisposeMessage. FShowing and FMessageWindow are shared state that
 * showBtn_Click, FormHidden and HideWindow keep in step.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LanveRix.External.SelviDex.Messages;
using External.SelviDex.Messages;

namespace DriverManager
{
    public partial class UserMessageItem : UserControl
    {
        /// <summary>
        /// True from a show until FormHidden or HideWindow clears it; ShowWindow checks it so an
        /// open window is not shown twice.
        /// </summary>
        private bool FShowing;
        /// <summary>
        /// Built on the first show and reused by later clicks while not null; hiding sets it to
        /// null, so the next show builds a fresh window with fresh subscriptions.
        /// </summary>
        private CommonMessageFrm FMessageWindow;
        /// <summary>
        /// Created once per item and handed to each finish-confirm window as its data source, so
        /// notes outlive a window that is hidden and rebuilt.
        /// </summary>
        private UserNoteContainer FNotes;
        /// <summary>
        /// Picks the window class in showBtn_Click and the type FMessage is cast to with "as"; a
        /// message of another type reaches the window as null.
        /// </summary>
        private MessageType FType;
        private CommonMessage FMessage;
        private WindowMain FParent;
        private DateTime FMessageTime;

        /// <summary>
        /// The date and time labels keep their designer text until MessageTime is assigned; only
        /// the Show button is translated here.
        /// </summary>
        public UserMessageItem(MessageType AType, WindowMain AParent)
        {
            InitializeComponent();

            FShowing = false;
            FMessageWindow = null;
            FType = AType;
            FParent = AParent;
            FMessageTime = DateTime.Now;
            FNotes = new UserNoteContainer();
                        
            FinishEventInMeldenix = true;

            Translator.Translation.TranslateControls(showBtn);
        }

        /// <summary>
        /// Stays true unless FinishAllowed stores the choice made in the finish-confirm window.
        /// </summary>
        public bool FinishEventInMeldenix
        {
            get; set;
        }

        public CommonMessage Message
        {
            get
            {
                return FMessage;
            }
            // Assigning null stores null but leaves the label and any open window as they were.
            set
            {
                FMessage = value;
                if (FMessage != null)
                {
                    string tmp = string.Empty;
                    // A non-empty StateText wins; otherwise state IDs 1 to 5 use their translated
                    // StateName and any other ID the translated "unknown". Example: StateID 7 with
                    // empty StateText gives DriverName + " : " + the translation of "unknown".
                    if (FMessage.StateID >= 1 && FMessage.StateID <= 5)
                    {
                        tmp = Translator.Translation.Translate(FMessage.StateName, Translator.TranslationType.Vehicle);
                    }
                    else
                    {
                        tmp = Translator.Translation.Translate("unknown", Translator.TranslationType.Vehicle);
                    }
                    this.infoLab.Text = FMessage.DriverName + " : " + (FMessage.StateText.Equals(string.Empty) ? tmp : FMessage.StateText);

                    // An open window gets the new message and is redrawn at once.
                    if (FMessageWindow != null)
                    {
                        FMessageWindow.Message = FMessage;
                        FMessageWindow.RefreshContent();
                    }
                }
            }
        }

        public bool MessageShowing
        {
            get
            {
                return FShowing;
            }
        }

        public DateTime MessageTime
        {
            get
            {
                return FMessageTime;
            }
            // The assigned value is not used: the stamp is always taken from the clock at the
            // moment of assignment.
            set
            {
                FMessageTime = DateTime.Now;
                System.Globalization.CultureInfo cul = System.Globalization.CultureInfo.CurrentCulture;
                // Month and day use the culture's date separator, with a trailing space before the
                // clock icon. Example: with separator "." on 14 March this gives "03.14 ".
                dateLab.Text = FMessageTime.ToString("MM" + cul.DateTimeFormat.DateSeparator + "dd") + " ";
                // A culture with no AM designator gets 24-hour time, for example "14:05";
                // otherwise 12-hour time with the designator, such as "02:05 PM".
                timeLab.Text = FMessageTime.ToString(cul.DateTimeFormat.AMDesignator.Equals(string.Empty) ? "HH:mm" : "hh:mm tt");

                if (FMessageWindow != null)
                {
                    FMessageWindow.Time = FMessageTime;
                }
            }
        }

        /// <summary>
        /// Returns false while no message is set, so a disposed item never matches.
        /// </summary>
        public bool CheckIdentity(int ADriverID, int AStateID)
        {
            if (FMessage == null)
            {
                return false;
            }
            
            return ((FMessage.DriverID == ADriverID) && (FMessage.StateID == AStateID));
        }

        /// <summary>
        /// Returns 0 when no message is set, as after Dispose.
        /// </summary>
        public int DriverID
        {
            get
            {
                if (FMessage != null)
                {
                    return FMessage.DriverID;
                }
                return 0;
            }
        }

        #region Events
        /// <summary>
        /// Raised only by Dispose, after the message has been cleared.
        /// </summary>
        private event Action<UserMessageItem> OnDispose;

        /// <summary>
        /// Each public event wraps a private delegate field. Add and remove read the current list,
        /// build the combined or reduced list, and swap it in with CompareExchange only if the
        /// field is unchanged, retrying otherwise, so two threads subscribing at once do not lose
        /// each other's handler.
        /// </summary>
        public event Action<UserMessageItem> OnDisposeMessage
        {
            add
            {
                Action<UserMessageItem> ev = OnDispose; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>) Delegate.Combine(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnDispose, nval, nev);
                } while (ev != nev);
            }
            remove
            {
                Action<UserMessageItem> ev = OnDispose; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Remove(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnDispose, nval, nev);
                } while (ev != nev);
            }
        }

        /// <summary>
        /// Raised by FormHidden, and by HideWindow only when asked to.
        /// </summary>
        private event Action<UserMessageItem> OnFormHide;

        public event Action<UserMessageItem> OnMessageHide
        {
            add
            {
                Action<UserMessageItem> ev = OnFormHide; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Combine(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnFormHide, nval, nev);
                } while (ev != nev);
            }
            remove
            {
                Action<UserMessageItem> ev = OnFormHide; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Remove(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnFormHide, nval, nev);
                } while (ev != nev);
            }
        }

        /// <summary>
        /// Raised on every show, whether the window is new or reused.
        /// </summary>
        private event Action<UserMessageItem> OnFormShow;

        public event Action<UserMessageItem> OnMessageShow
        {
            add
            {
                Action<UserMessageItem> ev = OnFormShow; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Combine(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnFormShow, nval, nev);
                } while (ev != nev);
            }
            remove
            {
                Action<UserMessageItem> ev = OnFormShow; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Remove(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnFormShow, nval, nev);
                } while (ev != nev);
            }
        }

        /// <summary>
        /// Raised by both StateChangeAllowed and FinishAllowed, before Dispose clears the message.
        /// </summary>
        private event Action<UserMessageItem> OnStateAllow;

        public event Action<UserMessageItem> OnAllow
        {
            add
            {
                Action<UserMessageItem> ev = OnStateAllow; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Combine(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnStateAllow, nval, nev);
                } while (ev != nev);
            }
            remove
            {
                Action<UserMessageItem> ev = OnStateAllow; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Remove(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnStateAllow, nval, nev);
                } while (ev != nev);
            }
        }

        /// <summary>
        /// Raised by StateChangeDenied, which serves the deny button of both the state request and
        /// the finish-confirm windows.
        /// </summary>
        private event Action<UserMessageItem> OnStateDeny;

        public event Action<UserMessageItem> OnDeny
        {
            add
            {
                Action<UserMessageItem> ev = OnStateDeny; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Combine(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnStateDeny, nval, nev);
                } while (ev != nev);
            }
            remove
            {
                Action<UserMessageItem> ev = OnStateDeny; Action<UserMessageItem> nev;
                do
                {
                    nev = ev;
                    Action<UserMessageItem> nval = (Action<UserMessageItem>)Delegate.Remove(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnStateDeny, nval, nev);
                } while (ev != nev);
            }
        }

        /// <summary>
        /// Handlers receive the driver ID, not this item.
        /// </summary>
        private event Action<int> OnWindowClickEvent;

        public event Action<int> OnMessageClick
        {
            add
            {
                Action<int> ev = OnWindowClickEvent; Action<int> nev;
                do
                {
                    nev = ev;
                    Action<int> nval = (Action<int>)Delegate.Combine(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnWindowClickEvent, nval, nev);
                } while (ev != nev);
            }
            remove
            {
                Action<int> ev = OnWindowClickEvent; Action<int> nev;
                do
                {
                    nev = ev;
                    Action<int> nval = (Action<int>)Delegate.Remove(nev, value);
                    ev = System.Threading.Interlocked.CompareExchange(ref OnWindowClickEvent, nval, nev);
                } while (ev != nev);
            }
        }
        #endregion

        /// <summary>
        /// Window creation and wiring happen only when no window exists. Later clicks just re-stamp
        /// the time and show the existing window again.
        /// </summary>
        private void showBtn_Click(object sender, EventArgs e)
        {
            if (FMessageWindow == null)
            {
                switch (FType)
                {
                    case MessageType.Timeout:
                        // A timeout window has no allow or deny; when it disposes, this item's
                        // Dispose runs and only OnDisposeMessage is raised.
                        FMessageWindow = new TimeoutMessageFrm(FMessage as StateTimeout);
                        (FMessageWindow as TimeoutMessageFrm).Prepare();
                        (FMessageWindow as TimeoutMessageFrm).OnDisposeMessage += Dispose;
                        (FMessageWindow as TimeoutMessageFrm).OnGlobalClick += WindowClicked;
                        break;
                    case MessageType.StateChange:
                        FMessageWindow = new StateRequestMessageFrm(FMessage as StateRequest);
                        (FMessageWindow as StateRequestMessageFrm).Prepare();
                        (FMessageWindow as StateRequestMessageFrm).OnAllow += StateChangeAllowed;
                        (FMessageWindow as StateRequestMessageFrm).OnDeny += StateChangeDenied;
                        (FMessageWindow as StateRequestMessageFrm).OnGlobalClick += WindowClicked;
                        break;
                    case MessageType.FinishEvent:
                        // Buttons and the notes source are set before Prepare.
                        FMessageWindow = new ConfirmFinishMessageFrm(FMessage as RPCConfirmFinish);
                        (FMessageWindow as ConfirmFinishMessageFrm).Buttons = ConfirmFinishMessageFrm.MessageButtons.FinishDenyHide;
                        (FMessageWindow as ConfirmFinishMessageFrm).SetDataSource(FNotes);
                        (FMessageWindow as ConfirmFinishMessageFrm).Prepare();
                        (FMessageWindow as ConfirmFinishMessageFrm).OnAllow += FinishAllowed;
                        (FMessageWindow as ConfirmFinishMessageFrm).OnDeny += StateChangeDenied;
                        (FMessageWindow as ConfirmFinishMessageFrm).OnGlobalClick += WindowClicked;
                        break;
                    default:
                        break;
                }
                // Every window type reports its own hiding through FormHidden.
                FMessageWindow.OnHide += FormHidden;
            }
            // Listeners are told of the show before the window appears.
            FShowing = true;
            if (OnFormShow != null)
            {
                OnFormShow(this);
            }
            // Pushed on each show so a reused window displays the latest stamp.
            FMessageWindow.Time = FMessageTime;
            // Show is queued with BeginInvoke on the parent window's thread and runs after this
            // handler returns.
            FParent.BeginInvoke(new Action(() =>
                {
                    FMessageWindow.Show();
                }));
        }

        /// <summary>
        /// Called by the window itself when it hides; dropping the reference makes the next show
        /// build a new window.
        /// </summary>
        private void FormHidden()
        {
            FShowing = false;            
            FMessageWindow = null;
            if (OnFormHide != null)
            {
                OnFormHide(this);
            }
        }

        /// <summary>
        /// The stamp is refreshed even when the window is already open, so the labels move to the
        /// current time without reopening.
        /// </summary>
        public void ShowWindow()
        {
            MessageTime = DateTime.Now;

            if (FShowing)
            {
                return;
            }

            showBtn_Click(this, new EventArgs());
        }

        /// <summary>
        /// Does nothing unless a window is open. Dispose passes false, so disposal raises
        /// OnDisposeMessage but not OnMessageHide.
        /// </summary>
        public void HideWindow(bool ACallHideEvent)
        {
            if (!FShowing || FMessageWindow == null)
            {
                return;
            }

            // HideSilent is used here, so FormHidden is not reached: the flag is cleared here.
            FMessageWindow.HideSilent();
            FShowing = false;
            FMessageWindow = null;
            if (OnFormHide != null)
            {
                if (ACallHideEvent)
                {
                    OnFormHide(this);
                }
            }
        }

        /// <summary>
        /// The order matters: the window is closed first, then the message is cleared, then
        /// OnDisposeMessage fires. Its handlers therefore see Message as null and DriverID as 0 and
        /// must take what they need from the item they hold.
        /// </summary>
        public void Dispose()
        {
            HideWindow(false);
            FMessageWindow = null;
            FMessage = null;
            if (OnDispose != null)
            {
                OnDispose(this);
            }
        }

        /// <summary>
        /// OnAllow is raised before Dispose so its handlers can still read Message and DriverID.
        /// </summary>
        private void StateChangeAllowed()
        {
            if (OnStateAllow != null)
            {
                OnStateAllow(this);
            }
            Dispose();
        }

        private void StateChangeDenied()
        {
            if (OnStateDeny != null)
            {
                OnStateDeny(this);
            }
            Dispose();
        }

        /// <summary>
        /// The flag and DoFinish on the message are set before OnAllow fires, so its handlers read
        /// both. This is wired only for the finish-event window, whose message is the
        /// RPCConfirmFinish type.
        /// </summary>
        private void FinishAllowed(bool AFinishInMeldenix)
        {
            FinishEventInMeldenix = AFinishInMeldenix;
            (FMessage as RPCConfirmFinish).DoFinish = true;
            if (OnStateAllow != null)
            {
                OnStateAllow(this);
            }
            Dispose();
        }

        /// <summary>
        /// Clicks are forwarded only while a message is set; after Dispose they are dropped.
        /// </summary>
        private void WindowClicked()
        {
            if (OnWindowClickEvent != null && FMessage != null)
            {
                OnWindowClickEvent(FMessage.DriverID);
            }
        }

        /// <summary>
        /// Drops the window reference without hiding it or touching FShowing, so ShowWindow still
        /// returns early while FShowing is true; a Show click then builds a new window.
        /// </summary>
        public void ResetWindow()
        {
            if (FMessageWindow != null)
            {
                FMessageWindow = null;
            }
        }

    }
}
