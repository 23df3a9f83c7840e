/*
 * A draggable Windows Forms window shows a CommonMessage's driver name and a timestamp in its
 * header, and leaves content and footer panels for derived forms. Each constructor starts a
 * background thread that, once a second, passes ManagerClass.InvokeThis a call to
 * ManagerClass.EnableWindow for this form's handle. hideBtn_Click, Hide and HideSilent abort that
 * thread before Close, and only the first two raise OnHide. Prepare reads FMessage, so the message
 * must be set first.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using External.SelviDex.Messages;

using Settings = DriverManager.Properties.Settings;

namespace DriverManager
{
	public class CommonMessageFrm : Form
	{
		#region Protected properties ... ... ...
		/// <summary>
		/// Null after the parameterless constructor; the state and driver properties then return 0
		/// or "" and their setters do nothing.
		/// </summary>
		protected CommonMessage FMessage;
		protected DateTime FMessageTime;

		#endregion

		#region Private properties ... ... ...

		/// <summary>
		/// Set on a left mouse-down and cleared on a left mouse-up; FMouseX and FMouseY hold the
		/// last screen cursor position.
		/// </summary>
		private bool FMouseIsDown;
		private int FMouseX;
		private int FMouseY;
		private Thread FEnabler;
		#endregion

		#region Designer fields
		private IContainer components = null;
		private Panel headerPnl;
		private TableLayoutPanel headerTlp;
		protected Label driverNameLab;
		protected Label messageTimeLab;
		protected Button hideBtn;
		protected Panel footerPnl;
		protected Panel contentPnl;
		private Panel borderPnl;
		#endregion

		#region Logic
		public CommonMessageFrm()
		{
			InitializeComponent();
			FMessage = null;
			FMouseIsDown = false;
			// The thread runs EnableThis, whose loop ends only when an exception leaves it, such
			// as the abort done when hiding.
			FEnabler = new Thread(EnableThis);
			FEnabler.Name = "WindowEnablerThread";
			FEnabler.Start();
		}

		/// <summary>
		/// Walks the control tree recursively, so pressing any descendant starts a drag and calls
		/// AFunction. Buttons get no MouseMove, so they do not move the window. Handlers are added
		/// on every call, so a second call attaches them twice.
		/// </summary>
		protected void SetGlobalClickEvents(Control AParent, MouseEventHandler AFunction)
		{
			foreach (Control obj in AParent.Controls)
			{
				obj.MouseDown += (sender, e) => { CommonMessageFrm_MouseDown(sender, e); AFunction(sender, e); };
				if (!(obj is Button))
					obj.MouseMove += MouseMove;
				obj.MouseUp += MouseUp;
				SetGlobalClickEvents(obj, AFunction);
			}
		}

		public CommonMessageFrm(CommonMessage AMessage)
		{
			InitializeComponent();
			FMessage = AMessage;
			FMouseIsDown = false;
			FEnabler = new Thread(EnableThis);
			FEnabler.Name = "WindowEnablerThread";
			FEnabler.Start();
		}

		public void Prepare()
		{
			Time = DateTime.Now;
			driverNameLab.Text = FMessage.DriverName;
		}

		public virtual CommonMessage Message
		{
			get { return FMessage; }
			set { FMessage = value; }
		}

		public int StateID
		{
			get { return (FMessage != null ? FMessage.StateID : 0); }
			set { if (FMessage != null) FMessage.StateID = value; }
		}
		public string StateName
		{
			get { return (FMessage != null ? FMessage.StateName : ""); }
			set { if (FMessage != null) FMessage.StateName = value; }
		}
		public string StateText
		{
			get { return (FMessage != null ? FMessage.StateText : ""); }
			set { if (FMessage != null) FMessage.StateText = value; }
		}
		public string DriverName
		{
			get { return (FMessage != null ? FMessage.DriverName : ""); }
			set { if (FMessage != null) FMessage.DriverName = value; }
		}
		public int DriverID
		{
			get { return (FMessage != null ? FMessage.DriverID : 0); }
			set { if (FMessage != null) FMessage.DriverID = value; }
		}
		public DateTime Time
		{
			get { return FMessageTime; }
			set
			{
				// Marshals to the UI thread when needed. The label shows the short date, " | ",
				// then the long time.
				if (messageTimeLab.InvokeRequired)
				{
					this.Invoke((MethodInvoker)(() =>
					{
						messageTimeLab.Text = value.ToShortDateString() + " | " + value.ToLongTimeString();
					}));
				}
				else
					messageTimeLab.Text = value.ToShortDateString() + " | " + value.ToLongTimeString();

				FMessageTime = value;
			}
		}

		public void hideBtn_Click(object sender, EventArgs e)
		{
			FEnabler.Abort();
			if (OnHide != null)
				OnHide();
			Close();
		}

		public new void Hide()
		{
			hideBtn_Click(this, new EventArgs());
		}

		public void HideSilent()
		{
			FEnabler.Abort();
			Close();
		}

		public event Action OnHide;

		public virtual void RefreshContent()
		{
		}


		protected virtual event Action OnGlobalClick;

		protected virtual event Action OnDisposeMessage;


		private void CommonMessageFrm_FormClosed(object sender, FormClosedEventArgs e)
		{
		}
		#endregion

		#region Hotkeys
		private void CommonMessageFrm_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Tab)
			{
				// Tab moves forward through tab stops, wrapping at the end. Marking it handled
				// stops the default handling from also running.
				SelectNextControl(ActiveControl, true, true, true, true);
				e.Handled = true;
			}
		}

		private void CommonMessageFrm_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter clicks the focused button. It is marked handled for any focused control, so
			// Enter never reaches it.
			if (e.KeyChar == '\r' && ActiveControl != null)
			{
				if (ActiveControl is Button)
				{
					(ActiveControl as Button).PerformClick();
				}
				e.Handled = true;
			}
		}
		#endregion

		#region Mouse properties
		private void CommonMessageFrm_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				FMouseIsDown = true;
				FMouseX = Cursor.Position.X;
				FMouseY = Cursor.Position.Y;
				return;
			}
		}

		private new void MouseMove(object sender, MouseEventArgs e)
		{
			if (FMouseIsDown)
			{
				// Uses the screen cursor delta, so it does not matter which control raised the
				// event. For example, a move from (100,50) to (110,45) shifts Left by 10 and Top
				// by -5.
				int MouseDifX = Cursor.Position.X - FMouseX;
				int MouseDifY = Cursor.Position.Y - FMouseY;
				FMouseX = Cursor.Position.X;
				FMouseY = Cursor.Position.Y;
				Left += MouseDifX;
				Top += MouseDifY;
				return;
			}
		}

		private new void MouseUp(object sender, MouseEventArgs e)
		{
			if (FMouseIsDown && e.Button == MouseButtons.Left)
			{
				FMouseIsDown = false;
			}
		}
		#endregion

		private void EnableThis()
		{
			try
			{
				// An empty catch lets an abort end the thread without further handling here.
				while (true)
				{
					Thread.Sleep(1000);
					ManagerClass.InvokeThis(this, this, () => ManagerClass.EnableWindow(Handle, true));
				}
			}
			catch
			{

			}
		}

		#region Designer
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.headerPnl = new Panel();
			this.headerTlp = new TableLayoutPanel();
			this.driverNameLab = new Label();
			this.messageTimeLab = new Label();
			this.footerPnl = new Panel();
			this.hideBtn = new Button();
			this.contentPnl = new Panel();
			this.borderPnl = new Panel();
			this.headerPnl.SuspendLayout();
			this.headerTlp.SuspendLayout();
			this.footerPnl.SuspendLayout();
			this.borderPnl.SuspendLayout();
			this.SuspendLayout();
			// 
			// headerPnl
			// 
			this.headerPnl.Controls.Add(this.headerTlp);
			this.headerPnl.Dock = DockStyle.Top;
			this.headerPnl.Location = new Point(0, 0);
			this.headerPnl.Name = "headerPnl";
			this.headerPnl.Size = new Size(1008, 64);
			this.headerPnl.TabIndex = 2;
			// 
			// headerTlp
			// 
			this.headerTlp.ColumnCount = 3;
			this.headerTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333F));
			this.headerTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.headerTlp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33334F));
			this.headerTlp.Controls.Add(this.driverNameLab, 2, 0);
			this.headerTlp.Controls.Add(this.messageTimeLab, 0, 0);
			this.headerTlp.Dock = DockStyle.Fill;
			this.headerTlp.Location = new Point(0, 0);
			this.headerTlp.Name = "headerTlp";
			this.headerTlp.RowCount = 1;
			this.headerTlp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.headerTlp.RowStyles.Add(new RowStyle(SizeType.Absolute, 64F));
			this.headerTlp.Size = new Size(1008, 64);
			this.headerTlp.TabIndex = 0;
			// 
			// driverNameLab
			// 
			this.driverNameLab.AutoSize = true;
			this.driverNameLab.BorderStyle = BorderStyle.FixedSingle;
			this.driverNameLab.Dock = DockStyle.Fill;
			this.driverNameLab.Location = new Point(674, 2);
			this.driverNameLab.Margin = new Padding(3, 2, 3, 3);
			this.driverNameLab.Name = "driverNameLab";
			this.driverNameLab.Size = new Size(331, 59);
			this.driverNameLab.TabIndex = 2;
			this.driverNameLab.Text = "Driver";
			this.driverNameLab.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// messageTimeLab
			// 
			this.messageTimeLab.AutoSize = true;
			this.messageTimeLab.BorderStyle = BorderStyle.FixedSingle;
			this.messageTimeLab.Dock = DockStyle.Fill;
			this.messageTimeLab.Location = new Point(3, 2);
			this.messageTimeLab.Margin = new Padding(3, 2, 3, 3);
			this.messageTimeLab.Name = "messageTimeLab";
			this.messageTimeLab.Size = new Size(329, 59);
			this.messageTimeLab.TabIndex = 1;
			this.messageTimeLab.Text = "Time";
			this.messageTimeLab.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// footerPnl
			// 
			this.footerPnl.Controls.Add(this.hideBtn);
			this.footerPnl.Dock = DockStyle.Bottom;
			this.footerPnl.Location = new Point(0, 251);
			this.footerPnl.Name = "footerPnl";
			this.footerPnl.Padding = new Padding(7, 6, 7, 6);
			this.footerPnl.Size = new Size(1008, 49);
			this.footerPnl.TabIndex = 3;
			// 
			// hideBtn
			// 
			this.hideBtn.DialogResult = DialogResult.Ignore;
			this.hideBtn.Dock = DockStyle.Right;
			this.hideBtn.Location = new Point(671, 6);
			this.hideBtn.Margin = new Padding(7, 6, 7, 6);
			this.hideBtn.Name = "hideBtn";
			this.hideBtn.Size = new Size(330, 37);
			this.hideBtn.TabIndex = 5;
			this.hideBtn.Text = "Hide";
			this.hideBtn.UseVisualStyleBackColor = true;
			// 
			// contentPnl
			// 
			this.contentPnl.Dock = DockStyle.Fill;
			this.contentPnl.Location = new Point(0, 64);
			this.contentPnl.Margin = new Padding(14, 11, 14, 11);
			this.contentPnl.Name = "contentPnl";
			this.contentPnl.Size = new Size(1008, 187);
			this.contentPnl.TabIndex = 4;
			// 
			// borderPnl
			// 
			this.borderPnl.BorderStyle = BorderStyle.FixedSingle;
			this.borderPnl.Controls.Add(this.contentPnl);
			this.borderPnl.Controls.Add(this.footerPnl);
			this.borderPnl.Controls.Add(this.headerPnl);
			this.borderPnl.Dock = DockStyle.Fill;
			this.borderPnl.Location = new Point(0, 0);
			this.borderPnl.Name = "borderPnl";
			this.borderPnl.Size = new Size(1010, 302);
			this.borderPnl.TabIndex = 0;
			// 
			// CommonMessageFrm
			// 
			this.AutoScaleDimensions = new SizeF(8F, 14F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(1010, 302);
			this.Controls.Add(this.borderPnl);
			this.Font = new Font("Verdana", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(186)));
			this.KeyPreview = true;
			this.Name = "CommonMessageFrm";
			this.FormClosed += new FormClosedEventHandler(this.CommonMessageFrm_FormClosed);
			this.KeyDown += new KeyEventHandler(this.CommonMessageFrm_KeyDown);
			this.KeyPress += new KeyPressEventHandler(this.CommonMessageFrm_KeyPress);
			this.MouseDown += new MouseEventHandler(this.CommonMessageFrm_MouseDown);
			this.headerPnl.ResumeLayout(false);
			this.headerTlp.ResumeLayout(false);
			this.headerTlp.PerformLayout();
			this.footerPnl.ResumeLayout(false);
			this.borderPnl.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
