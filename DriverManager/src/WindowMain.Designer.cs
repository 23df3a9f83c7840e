using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Components;
using DriverManager.Properties;

namespace DriverManager
{
    partial class WindowMain
    {
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Menu on top; below it one column: the tool strip, the map (with the zone panel), the
        /// drivers beside their pending events, the assigned events, and the message strip (row 4,
        /// no height while it is empty).
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainMenuMnu = new MenuStrip();
            this.mainContainerPnl = new TableLayoutPanel();
            this.toolPnl = new FlowLayoutPanel();
            this.serverStatusImg = new PictureBox();
            this.serverStatusLab = new Label();
            this.sqlStatusImg = new PictureBox();
            this.sqlStatusLab = new Label();
            this.autoPanChk = new CheckBox();
            this.togleShowObjectMarkersChk = new CheckBox();
            this.showAllObjectsImg = new PictureBox();
            this.useObjectFilterImg = new PictureBox();
            this.showAlarmedBtn = new ImageButton();
            this.showOpenBtn = new ImageButton();
            this.showClosedBtn = new ImageButton();
            this.showUnknownBtn = new ImageButton();
            this.assignDriverBtn = new Button();
            this.setObjectCoordinatesBtn = new Button();
            this.mapPnl = new Panel();
            this.MainMap = new MapControl();
            this.zonePnl = new Panel();
            this.zoneListGrd = new DataGridView();
            this.zoneButtonsPnl = new FlowLayoutPanel();
            this.addZoneBtn = new Button();
            this.delZoneBtn = new Button();
            this.saveZonesBtn = new Button();
            this.cancelZonesBtn = new Button();
            this.driversSpl = new SplitContainer();
            this.driverListGrd = new DataGridView();
            this.pendingEventsGrd = new DataGridView();
            this.assignedEventsGrd = new DataGridView();
            this.messageHolderPnl = new Panel();
            this.assignedEventMnu = new ContextMenuStrip(this.components);
            this.pendingEventMnu = new ContextMenuStrip(this.components);
            this.ActiveDriversBds = new BindingSource(this.components);
            this.AssignedEventsBds = new BindingSource(this.components);
            this.FPendingEventsBinder = new BindingSource(this.components);
            this.FStatusTimer = new System.Timers.Timer(1000);
            this.SuspendLayout();
            // 
            // mainMenuMnu
            // 
            this.settingsToolStripMenuItem = MenuItem("settingsToolStripMenuItem", "Settings", this.settingsToolStripMenuItem_Click);
            this.closeToolStripMenuItem = MenuItem("closeToolStripMenuItem", "Close", this.closeToolStripMenuItem_Click);
            this.driverToolStripMenuItem = MenuItem("driverToolStripMenuItem", "Drivers", this.driverToolStripMenuItem_Click);
            this.manageStatesMni = MenuItem("manageStatesMni", "States", this.manageStatesMni_Click);
            this.notesToolStripMenuItem = MenuItem("notesToolStripMenuItem", "Notes", this.notesToolStripMenuItem_Click);
            this.manageZonesMnu = MenuItem("manageZonesMnu", "Zones", this.manageZonesMnu_Click);
            this.refreshMnu = MenuItem("refreshMnu", "Refresh", this.refreshMnu_Click);
            this.zoom01ToolStripMenuItem = MenuItem("zoom01ToolStripMenuItem", "Zoom in 0.1", this.zoom01ToolStripMenuItem_Click);
            this.zoom01ToolStripMenuItem1 = MenuItem("zoom01ToolStripMenuItem1", "Zoom out 0.1", this.zoom01ToolStripMenuItem1_Click);
            this.showAllObjectsMnu = MenuItem("showAllObjectsMnu", "Show all objects", this.showAllObjectsMnu_Click);
            this.showObjectsMnu = MenuItem("showObjectsMnu", "Show objects", this.showObjectsMnu_Click);
            this.useObjectFilterMnu = MenuItem("useObjectFilterMnu", "Object filter", this.useObjectFilterMnu_Click);
            this.togleShowObjectMarkersMnu = MenuItem("togleShowObjectMarkersMnu", "Object markers", this.togleShowObjectMarkersMnu_Click);
            this.showAlarmsMnu = MenuItem("showAlarmsMnu", "Alarmed", this.showAlarmsMnu_Click);
            this.showOpenedMnu = MenuItem("showOpenedMnu", "Open", this.showOpenedMnu_Click);
            this.showClosedMnu = MenuItem("showClosedMnu", "Closed", this.showClosedMnu_Click);
            this.showUnknownMnu = MenuItem("showUnknownMnu", "Unknown", this.showUnknownMnu_Click);
            this.togleShowObjectMarkersMnu.CheckOnClick = true;
            this.showAlarmsMnu.CheckOnClick = true;
            this.showOpenedMnu.CheckOnClick = true;
            this.showClosedMnu.CheckOnClick = true;
            this.showUnknownMnu.CheckOnClick = true;
            this.aboutMnu = MenuItem("aboutMnu", "About", this.aboutMnu_Click);
            this.mainMenuMnu.Items.AddRange(new ToolStripItem[] {
                MenuItem("fileMnu", "File", null, this.settingsToolStripMenuItem, this.closeToolStripMenuItem),
                MenuItem("manageMnu", "Manage", null, this.driverToolStripMenuItem, this.manageStatesMni, this.notesToolStripMenuItem, this.manageZonesMnu),
                MenuItem("viewMnu", "View", null, this.refreshMnu, this.zoom01ToolStripMenuItem, this.zoom01ToolStripMenuItem1),
                MenuItem("objectsMnu", "Objects", null, this.showAllObjectsMnu, this.showObjectsMnu, this.useObjectFilterMnu, this.togleShowObjectMarkersMnu,
                    this.showAlarmsMnu, this.showOpenedMnu, this.showClosedMnu, this.showUnknownMnu),
                this.aboutMnu});
            this.mainMenuMnu.Name = "mainMenuMnu";
            this.mainMenuMnu.ItemClicked += new ToolStripItemClickedEventHandler(this.mainMenuMnu_ItemClicked);
            // 
            // toolPnl
            // 
            this.serverStatusImg.Name = "serverStatusImg";
            this.serverStatusImg.Size = new Size(24, 24);
            this.serverStatusImg.Image = Resources.connection_lost_1;
            this.serverStatusImg.Tag = 0;
            this.serverStatusImg.MouseHover += new System.EventHandler(this.serverStatusImg_MouseHover);
            this.serverStatusLab.Name = "serverStatusLab";
            this.serverStatusLab.Text = "Server";
            this.serverStatusLab.AutoSize = true;
            this.serverStatusLab.Tag = false;
            this.sqlStatusImg.Name = "sqlStatusImg";
            this.sqlStatusImg.Size = new Size(24, 24);
            this.sqlStatusImg.Image = Resources.connection_lost_1;
            this.sqlStatusImg.Tag = 0;
            this.sqlStatusImg.MouseHover += new System.EventHandler(this.sqlStatusImg_MouseHover);
            this.sqlStatusLab.Name = "sqlStatusLab";
            this.sqlStatusLab.Text = "Database";
            this.sqlStatusLab.AutoSize = true;
            this.sqlStatusLab.Tag = false;
            this.autoPanChk.Name = "autoPanChk";
            this.autoPanChk.Text = "Auto pan";
            this.autoPanChk.AutoSize = true;
            this.autoPanChk.CheckedChanged += new System.EventHandler(this.autoPanChk_CheckedChanged);
            this.togleShowObjectMarkersChk.Name = "togleShowObjectMarkersChk";
            this.togleShowObjectMarkersChk.Text = "Objects";
            this.togleShowObjectMarkersChk.AutoSize = true;
            this.togleShowObjectMarkersChk.CheckedChanged += new System.EventHandler(this.togleShowObjectMarkersChk_CheckedChanged);
            this.showAllObjectsImg.Name = "showAllObjectsImg";
            this.showAllObjectsImg.Size = new Size(24, 24);
            this.showAllObjectsImg.Image = Resources.objects_all;
            this.showAllObjectsImg.Click += new System.EventHandler(this.showAllObjectsImg_Click);
            this.showAllObjectsImg.MouseEnter += new System.EventHandler(this.showAllObjectsImg_MouseEnter);
            this.showAllObjectsImg.MouseLeave += new System.EventHandler(this.showAllObjectsImg_MouseLeave);
            this.showAllObjectsImg.MouseHover += new System.EventHandler(this.showAllObjectsImg_MouseHover);
            this.useObjectFilterImg.Name = "useObjectFilterImg";
            this.useObjectFilterImg.Size = new Size(24, 24);
            this.useObjectFilterImg.Image = Resources.objects_filter;
            this.useObjectFilterImg.Click += new System.EventHandler(this.useObjectFilter_Click);
            this.useObjectFilterImg.MouseEnter += new System.EventHandler(this.useObjectFilterImg_MouseEnter);
            this.useObjectFilterImg.MouseLeave += new System.EventHandler(this.useObjectFilterImg_MouseLeave);
            this.useObjectFilterImg.MouseHover += new System.EventHandler(this.useObjectFilterImg_MouseHover);
            ToggleButton(this.showAlarmedBtn, "showAlarmedBtn", Resources.alarmed_normal, Resources.alarmed_over, Resources.alarmed_down, Resources.alarmed_toggle, this.showAlarmedBtn_Click);
            ToggleButton(this.showOpenBtn, "showOpenBtn", Resources.object_open_normal, Resources.object_open_over, Resources.object_open_down, Resources.object_open_toggle, this.showOpenBtn_Click);
            ToggleButton(this.showClosedBtn, "showClosedBtn", Resources.object_closed_normal, Resources.object_closed_over, Resources.object_closed_down, Resources.object_closed_toggle, this.showClosedBtn_Click);
            ToggleButton(this.showUnknownBtn, "showUnknownBtn", Resources.object_unknown_normal, Resources.object_unknown_over, Resources.object_unknown_down, Resources.object_unknown_toggle, this.showUnknownBtn_Click);
            this.assignDriverBtn.Name = "assignDriverBtn";
            this.assignDriverBtn.Text = "Assign driver";
            this.assignDriverBtn.AutoSize = true;
            this.assignDriverBtn.Click += new System.EventHandler(this.assignDriverBtn_Click);
            this.setObjectCoordinatesBtn.Name = "setObjectCoordinatesBtn";
            this.setObjectCoordinatesBtn.Text = "Set object coordinates";
            this.setObjectCoordinatesBtn.AutoSize = true;
            this.setObjectCoordinatesBtn.Enabled = false;
            this.setObjectCoordinatesBtn.Click += new System.EventHandler(this.setObjectCoordinatesBtn_Click);
            this.toolPnl.Name = "toolPnl";
            this.toolPnl.Dock = DockStyle.Fill;
            this.toolPnl.Controls.AddRange(new Control[] {
                this.serverStatusImg, this.serverStatusLab, this.sqlStatusImg, this.sqlStatusLab, this.autoPanChk, this.togleShowObjectMarkersChk,
                this.showAllObjectsImg, this.useObjectFilterImg, this.showAlarmedBtn, this.showOpenBtn, this.showClosedBtn, this.showUnknownBtn,
                this.assignDriverBtn, this.setObjectCoordinatesBtn});
            // 
            // mapPnl: the map and, while zones are edited, the zone panel
            // 
            this.MainMap.Name = "MainMap";
            this.MainMap.Dock = DockStyle.Fill;
            this.zoneListGrd.Name = "zoneListGrd";
            this.zoneListGrd.Dock = DockStyle.Fill;
            this.zoneListGrd.AllowUserToAddRows = false;
            this.zoneListGrd.RowHeadersVisible = false;
            this.zoneListGrd.MultiSelect = false;
            this.zoneListGrd.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.zoneListGrd.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.zoneListGrd.Columns.AddRange(new DataGridViewColumn[] {
                FormParts.Column("ZoneNameCol", "Zone", "Name", true),
                FormParts.Column("ZoneIdCol", "ID", "ID", true)});
            this.zoneListGrd.Columns["ZoneIdCol"].ReadOnly = true;
            this.addZoneBtn = FormParts.Button("addZoneBtn", "Add", this.addZoneBtn_Click);
            this.delZoneBtn = FormParts.Button("delZoneBtn", "Delete", this.delZoneBtn_Click);
            this.saveZonesBtn = FormParts.Button("saveZonesBtn", "Save", this.saveZonesBtn_Click);
            this.cancelZonesBtn = FormParts.Button("cancelZonesBtn", "Cancel", this.cancelZonesBtn_Click);
            this.zoneButtonsPnl.Name = "zoneButtonsPnl";
            this.zoneButtonsPnl.Dock = DockStyle.Bottom;
            this.zoneButtonsPnl.AutoSize = true;
            this.zoneButtonsPnl.Controls.AddRange(new Control[] { this.addZoneBtn, this.delZoneBtn, this.saveZonesBtn, this.cancelZonesBtn });
            this.zonePnl.Name = "zonePnl";
            this.zonePnl.Dock = DockStyle.Right;
            this.zonePnl.Width = 240;
            this.zonePnl.Visible = false;
            this.zonePnl.Controls.Add(this.zoneListGrd);
            this.zonePnl.Controls.Add(this.zoneButtonsPnl);
            this.mapPnl.Name = "mapPnl";
            this.mapPnl.Dock = DockStyle.Fill;
            this.mapPnl.Controls.Add(this.MainMap);
            this.mapPnl.Controls.Add(this.zonePnl);
            // 
            // driverListGrd
            // 
            this.DriverState = FormParts.Column("DriverState", "State", "DriverState", true);
            this.DriverGSMImage = ImageColumn("DriverGSMImage", "GSM");
            this.DriverGPSImage = ImageColumn("DriverGPSImage", "GPS");
            FormParts.Grid(this.driverListGrd, "driverListGrd", this.ActiveDriversBds,
                FormParts.Column("ID", "ID", "ID", false),
                FormParts.Column("DriverName", "Driver", "DriverName", true),
                this.DriverState,
                FormParts.Column("DriverRegion", "Region", "DriverRegion", true),
                FormParts.Column("Speed", "Speed", "Speed", true),
                this.DriverGSMImage,
                this.DriverGPSImage,
                FormParts.Column("StatePriority", "", "StatePriority", false),
                FormParts.Column("GPSActive", "", "GPSActive", false),
                FormParts.Column("GSMActive", "", "GSMActive", false),
                FormParts.Column("DriverStateId", "", "DriverStateId", false),
                FormParts.Column("DriverStateKeyword", "", "DriverStateKeyword", false));
            this.driverListGrd.CellClick += new DataGridViewCellEventHandler(this.driverListGrd_CellClick);
            this.driverListGrd.CellDoubleClick += new DataGridViewCellEventHandler(this.driverListGrd_CellDoubleClick);
            this.driverListGrd.CellPainting += new DataGridViewCellPaintingEventHandler(this.driverListGrd_CellPainting);
            this.driverListGrd.CellFormatting += new DataGridViewCellFormattingEventHandler(this.driverListGrd_CellFormatting);
            this.driverListGrd.MouseWheel += new MouseEventHandler(this.driverListGrd_MouseWheel);
            // 
            // pendingEventsGrd
            // 
            this.cancelEventMn1 = MenuItem("cancelEventMn1", "Cancel event", this.cancelEventMn1_Click);
            this.pendingEventMnu.Items.Add(this.cancelEventMn1);
            this.pendingEventMnu.Name = "pendingEventMnu";
            FormParts.Grid(this.pendingEventsGrd, "pendingEventsGrd", this.FPendingEventsBinder,
                FormParts.Column("PendingEventTime", "Time", "PendingEventTime", true),
                FormParts.Column("PendingObjectID", "Object", "PendingObjectID", true),
                FormParts.Column("PendingObjectName", "Name", "PendingObjectName", true),
                FormParts.Column("PendingObjectAddress", "Address", "PendingObjectAddress", true),
                FormParts.Column("PendingEventName", "Event", "PendingEventName", true),
                FormParts.Column("PendingDriverId", "", "PendingDriverId", false),
                FormParts.Column("PendingEventId", "", "PendingEventId", false),
                FormParts.Column("PendingMeldenixId", "", "PendingMeldenixId", false));
            this.pendingEventsGrd.ContextMenuStrip = this.pendingEventMnu;
            this.driversSpl.Name = "driversSpl";
            this.driversSpl.Dock = DockStyle.Fill;
            this.driversSpl.Panel1.Controls.Add(this.driverListGrd);
            this.driversSpl.Panel2.Controls.Add(this.pendingEventsGrd);
            // 
            // assignedEventsGrd
            // 
            this.unassignEventMni = MenuItem("unassignEventMni", "Unassign event", this.unassignEventMni_Click);
            this.cancelEventMni = MenuItem("cancelEventMni", "Cancel event", this.cancelEventMni_Click);
            this.assignedEventMnu.Items.AddRange(new ToolStripItem[] { this.unassignEventMni, this.cancelEventMni });
            this.assignedEventMnu.Name = "assignedEventMnu";
            this.assignedEventMnu.Opening += new System.ComponentModel.CancelEventHandler(this.assignedEventMnu_Opening);
            this.AssignedDriverState = FormParts.Column("AssignedDriverState", "Driver state", "AssignedDriverState", true);
            FormParts.Grid(this.assignedEventsGrd, "assignedEventsGrd", this.AssignedEventsBds,
                FormParts.Column("EventTime", "Time", "EventTime", true),
                FormParts.Column("ObjectID", "Object", "ObjectID", true),
                FormParts.Column("ObjectName", "Name", "ObjectName", true),
                FormParts.Column("ObjectAddress", "Address", "ObjectAddress", true),
                FormParts.Column("EventName", "Event", "EventName", true),
                FormParts.Column("AssignedDriverName", "Driver", "AssignedDriverName", true),
                this.AssignedDriverState,
                FormParts.Column("AssignedDriverStateId", "", "AssignedDriverStateId", false),
                FormParts.Column("AssignedDriverStateKeyword", "", "AssignedDriverStateKeyword", false),
                FormParts.Column("DriverID", "", "DriverID", false),
                FormParts.Column("EventID", "", "EventID", false),
                FormParts.Column("MeldenixID", "", "MeldenixID", false));
            this.assignedEventsGrd.ContextMenuStrip = this.assignedEventMnu;
            this.assignedEventsGrd.CellFormatting += new DataGridViewCellFormattingEventHandler(this.assignedEventsGrd_CellFormatting);
            this.assignedEventsGrd.CellClick += new DataGridViewCellEventHandler(this.assignedEventsGrd_CellClick);
            this.assignedEventsGrd.CellDoubleClick += new DataGridViewCellEventHandler(this.assignedEventsGrd_CellDoubleClick);
            // 
            // mainContainerPnl
            // 
            this.messageHolderPnl.Name = "messageHolderPnl";
            this.messageHolderPnl.Dock = DockStyle.Fill;
            this.mainContainerPnl.Name = "mainContainerPnl";
            this.mainContainerPnl.Dock = DockStyle.Fill;
            this.mainContainerPnl.ColumnCount = 1;
            this.mainContainerPnl.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.mainContainerPnl.RowCount = 5;
            this.mainContainerPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 32F));
            this.mainContainerPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            this.mainContainerPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 30F));
            this.mainContainerPnl.RowStyles.Add(new RowStyle(SizeType.Percent, 20F));
            this.mainContainerPnl.RowStyles.Add(new RowStyle(SizeType.Absolute, 0F));
            this.mainContainerPnl.Controls.Add(this.toolPnl, 0, 0);
            this.mainContainerPnl.Controls.Add(this.mapPnl, 0, 1);
            this.mainContainerPnl.Controls.Add(this.driversSpl, 0, 2);
            this.mainContainerPnl.Controls.Add(this.assignedEventsGrd, 0, 3);
            this.mainContainerPnl.Controls.Add(this.messageHolderPnl, 0, 4);
            // 
            // FStatusTimer
            // 
            this.FStatusTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.StatusTimer_Elapsed);
            // 
            // WindowMain
            // 
            this.Name = "WindowMain";
            this.Text = "Driver manager";
            this.ClientSize = new Size(1280, 800);
            this.KeyPreview = true;
            this.Controls.Add(this.mainContainerPnl);
            this.Controls.Add(this.mainMenuMnu);
            this.MainMenuStrip = this.mainMenuMnu;
            this.KeyDown += new KeyEventHandler(this.WindowMain_KeyDown);
            this.MouseWheel += new MouseEventHandler(this.WindowMain_MouseWheel);
            this.Shown += new System.EventHandler(this.WindowMain_Shown);
            this.FormClosing += new FormClosingEventHandler(this.WindowMain_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private static ToolStripMenuItem MenuItem(string AName, string AText, System.EventHandler AClick, params ToolStripItem[] AItems)
        {
            ToolStripMenuItem LItem = new ToolStripMenuItem(AText, null, AItems);
            LItem.Name = AName;
            if (AClick != null)
                LItem.Click += AClick;
            return LItem;
        }

        private static void ToggleButton(ImageButton AButton, string AName, Image ANormal, Image AOver, Image ADown, Image AToggled, System.EventHandler AClick)
        {
            AButton.Name = AName;
            AButton.Size = new Size(24, 24);
            AButton.Image = ANormal;
            AButton.ImageNormal = ANormal;
            AButton.ImageOver = AOver;
            AButton.ImageDown = ADown;
            AButton.ImageToggled = AToggled;
            AButton.IsToggle = true;
            AButton.Click += AClick;
        }

        private static DataGridViewImageColumn ImageColumn(string AName, string AHeader)
        {
            DataGridViewImageColumn LColumn = FormParts.Column(new DataGridViewImageColumn(), AName, AHeader, null, true);
            LColumn.Width = 40;
            LColumn.DefaultCellStyle.NullValue = null;
            return LColumn;
        }

        #endregion

        private MenuStrip mainMenuMnu;
        private ToolStripMenuItem settingsToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem driverToolStripMenuItem;
        private ToolStripMenuItem manageStatesMni;
        private ToolStripMenuItem notesToolStripMenuItem;
        private ToolStripMenuItem manageZonesMnu;
        private ToolStripMenuItem refreshMnu;
        private ToolStripMenuItem zoom01ToolStripMenuItem;
        private ToolStripMenuItem zoom01ToolStripMenuItem1;
        private ToolStripMenuItem showAllObjectsMnu;
        private ToolStripMenuItem showObjectsMnu;
        private ToolStripMenuItem useObjectFilterMnu;
        private ToolStripMenuItem togleShowObjectMarkersMnu;
        private ToolStripMenuItem showAlarmsMnu;
        private ToolStripMenuItem showOpenedMnu;
        private ToolStripMenuItem showClosedMnu;
        private ToolStripMenuItem showUnknownMnu;
        private ToolStripMenuItem aboutMnu;
        private TableLayoutPanel mainContainerPnl;
        private FlowLayoutPanel toolPnl;
        private PictureBox serverStatusImg;
        private Label serverStatusLab;
        private PictureBox sqlStatusImg;
        private Label sqlStatusLab;
        private CheckBox autoPanChk;
        private CheckBox togleShowObjectMarkersChk;
        private PictureBox showAllObjectsImg;
        private PictureBox useObjectFilterImg;
        private ImageButton showAlarmedBtn;
        private ImageButton showOpenBtn;
        private ImageButton showClosedBtn;
        private ImageButton showUnknownBtn;
        private Button assignDriverBtn;
        private Button setObjectCoordinatesBtn;
        private Panel mapPnl;
        private MapControl MainMap;
        private Panel zonePnl;
        private DataGridView zoneListGrd;
        private FlowLayoutPanel zoneButtonsPnl;
        private Button addZoneBtn;
        private Button delZoneBtn;
        private Button saveZonesBtn;
        private Button cancelZonesBtn;
        private SplitContainer driversSpl;
        private DataGridView driverListGrd;
        private DataGridViewTextBoxColumn DriverState;
        private DataGridViewImageColumn DriverGSMImage;
        private DataGridViewImageColumn DriverGPSImage;
        private DataGridView pendingEventsGrd;
        private ContextMenuStrip pendingEventMnu;
        private ToolStripMenuItem cancelEventMn1;
        private DataGridView assignedEventsGrd;
        private DataGridViewTextBoxColumn AssignedDriverState;
        private ContextMenuStrip assignedEventMnu;
        private ToolStripMenuItem unassignEventMni;
        private ToolStripMenuItem cancelEventMni;
        private Panel messageHolderPnl;
        private BindingSource ActiveDriversBds;
        private BindingSource AssignedEventsBds;
        private BindingSource FPendingEventsBinder;
        private System.Timers.Timer FStatusTimer;

        private ToolTip FTooltip;
        private List<UserMessageItem> FUserMessages = new List<UserMessageItem>();
        private List<int> FOwnedDrivers = new List<int>();
        private ConfirmFinishMessageFrm FUnassignForm;
        private ZoneManager FZoneManager;
        private bool FShowBaseObjectMarkers;
        private string FBaseObjectMarkerQuery;
        private DataTable FActiveDrivers = new DataTable();
        private DataTable FAssignedEvents = new DataTable();
        private DataTable FPendingEvents = new DataTable();
    }
}
