namespace ClientMap
{
  partial class MapFrame
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.driverDetailContainerPnl = new System.Windows.Forms.Panel();
      this.leftContainer = new System.Windows.Forms.SplitContainer();
      this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
      this.driverListLst = new System.Windows.Forms.CheckedListBox();
      this.driverListHeaderPnl = new System.Windows.Forms.Panel();
      this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
      this.clearHistoryBtn = new Components.ImageButton(this.components);
      this.imageButton2 = new Components.ImageButton(this.components);
      this.driverListHeaderLab = new System.Windows.Forms.Label();
      this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
      this.driverDetailsHeaderPnl = new System.Windows.Forms.Panel();
      this.driverDetailsHeaderLab = new System.Windows.Forms.Label();
      this.driverDetailPnl = new System.Windows.Forms.Panel();
      this.driverStatusLab = new System.Windows.Forms.Label();
      this.driverDistanceLab = new System.Windows.Forms.Label();
      this.driverObjectLab = new System.Windows.Forms.Label();
      this.driverLightsLab = new System.Windows.Forms.Label();
      this.driverSpeedLab = new System.Windows.Forms.Label();
      this.gpstimeLab = new System.Windows.Forms.Label();
      this.driverTimeLab = new System.Windows.Forms.Label();
      this.driverImeiLab = new System.Windows.Forms.Label();
      this.driverNameLab = new System.Windows.Forms.Label();
      this.rightContainerPnl = new System.Windows.Forms.Panel();
      this.rightContainer = new System.Windows.Forms.SplitContainer();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.objectListHeaderPnl = new System.Windows.Forms.Panel();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.clearObjectsBtn = new Components.ImageButton(this.components);
      this.filterObjectsBtn = new Components.ImageButton(this.components);
      this.objectListHeaderLab = new System.Windows.Forms.Label();
      this.objectListLst = new System.Windows.Forms.CheckedListBox();
      this.markerCoordLayout = new System.Windows.Forms.TableLayoutPanel();
      this.coordinatesHeaderPnl = new System.Windows.Forms.Panel();
      this.coordsHeaderLab = new System.Windows.Forms.Label();
      this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
      this.copyCorrdsBtn = new Components.ImageButton(this.components);
      this.coordinateDetailPnl = new System.Windows.Forms.Panel();
      this.coordLongitudeLab = new System.Windows.Forms.Label();
      this.coordLatitudeLab = new System.Windows.Forms.Label();
      this.coordinatesEdt = new System.Windows.Forms.TextBox();
      this.zoneLayout = new System.Windows.Forms.TableLayoutPanel();
      this.zoneListHeaderPnl = new System.Windows.Forms.Panel();
      this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
      this.hideZonesBtn = new Components.ImageButton(this.components);
      this.showZonesBtn = new Components.ImageButton(this.components);
      this.zoneDeleteBtn = new Components.ImageButton(this.components);
      this.addZoneBtn = new Components.ImageButton(this.components);
      this.zoneListHeaderLab = new System.Windows.Forms.Label();
      this.newZonePnl = new System.Windows.Forms.Panel();
      this.newZoneNameLab = new System.Windows.Forms.Label();
      this.cancelNewZoneBtn = new Components.ImageButton(this.components);
      this.zoneListLst = new System.Windows.Forms.CheckedListBox();
      this.splitLeftMiddle = new System.Windows.Forms.SplitContainer();
      this.splitRightMiddle = new System.Windows.Forms.SplitContainer();
      this.driverDetailContainerPnl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.leftContainer)).BeginInit();
      this.leftContainer.Panel1.SuspendLayout();
      this.leftContainer.Panel2.SuspendLayout();
      this.leftContainer.SuspendLayout();
      this.tableLayoutPanel5.SuspendLayout();
      this.driverListHeaderPnl.SuspendLayout();
      this.flowLayoutPanel2.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.clearHistoryBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageButton2)).BeginInit();
      this.tableLayoutPanel4.SuspendLayout();
      this.driverDetailsHeaderPnl.SuspendLayout();
      this.driverDetailPnl.SuspendLayout();
      this.rightContainerPnl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.rightContainer)).BeginInit();
      this.rightContainer.Panel1.SuspendLayout();
      this.rightContainer.Panel2.SuspendLayout();
      this.rightContainer.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.objectListHeaderPnl.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.clearObjectsBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.filterObjectsBtn)).BeginInit();
      this.markerCoordLayout.SuspendLayout();
      this.coordinatesHeaderPnl.SuspendLayout();
      this.flowLayoutPanel4.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.copyCorrdsBtn)).BeginInit();
      this.coordinateDetailPnl.SuspendLayout();
      this.zoneLayout.SuspendLayout();
      this.zoneListHeaderPnl.SuspendLayout();
      this.flowLayoutPanel3.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.hideZonesBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.showZonesBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.zoneDeleteBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.addZoneBtn)).BeginInit();
      this.newZonePnl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cancelNewZoneBtn)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.splitLeftMiddle)).BeginInit();
      this.splitLeftMiddle.Panel1.SuspendLayout();
      this.splitLeftMiddle.Panel2.SuspendLayout();
      this.splitLeftMiddle.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitRightMiddle)).BeginInit();
      this.splitRightMiddle.Panel2.SuspendLayout();
      this.splitRightMiddle.SuspendLayout();
      this.SuspendLayout();
      // 
      // driverDetailContainerPnl
      // 
      this.driverDetailContainerPnl.Controls.Add(this.leftContainer);
      this.driverDetailContainerPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.driverDetailContainerPnl.Location = new System.Drawing.Point(0, 0);
      this.driverDetailContainerPnl.Margin = new System.Windows.Forms.Padding(0);
      this.driverDetailContainerPnl.Name = "driverDetailContainerPnl";
      this.driverDetailContainerPnl.Size = new System.Drawing.Size(120, 543);
      this.driverDetailContainerPnl.TabIndex = 1;
      // 
      // leftContainer
      // 
      this.leftContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.leftContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.leftContainer.Location = new System.Drawing.Point(0, 0);
      this.leftContainer.Name = "leftContainer";
      this.leftContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.leftContainer.Panel1.Controls.Add(this.tableLayoutPanel5);
      this.leftContainer.Panel2.Controls.Add(this.tableLayoutPanel4);
      this.leftContainer.Size = new System.Drawing.Size(120, 543);
      this.leftContainer.SplitterDistance = 335;
      this.leftContainer.SplitterWidth = 6;
      this.leftContainer.TabIndex = 5;
      // 
      // tableLayoutPanel5
      // 
      this.tableLayoutPanel5.ColumnCount = 1;
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel5.Controls.Add(this.driverListLst, 0, 1);
      this.tableLayoutPanel5.Controls.Add(this.driverListHeaderPnl, 0, 0);
      this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel5.Name = "tableLayoutPanel5";
      this.tableLayoutPanel5.RowCount = 2;
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel5.Size = new System.Drawing.Size(118, 333);
      this.tableLayoutPanel5.TabIndex = 2;
      // 
      // driverListLst
      // 
      this.driverListLst.Dock = System.Windows.Forms.DockStyle.Fill;
      this.driverListLst.FormattingEnabled = true;
      this.driverListLst.Location = new System.Drawing.Point(0, 25);
      this.driverListLst.Margin = new System.Windows.Forms.Padding(0);
      this.driverListLst.Name = "driverListLst";
      this.driverListLst.Size = new System.Drawing.Size(118, 308);
      this.driverListLst.Sorted = true;
      this.driverListLst.TabIndex = 0;
      this.driverListLst.MouseDown += new System.Windows.Forms.MouseEventHandler(this.driverListLst_MouseDown);
      this.driverListLst.MouseUp += new System.Windows.Forms.MouseEventHandler(this.driverListLst_MouseUp);
      // 
      // driverListHeaderPnl
      // 
      this.driverListHeaderPnl.BackgroundImage = global::ClientMap.Properties.Resources.Header;
      this.driverListHeaderPnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.driverListHeaderPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.driverListHeaderPnl.Controls.Add(this.flowLayoutPanel2);
      this.driverListHeaderPnl.Controls.Add(this.driverListHeaderLab);
      this.driverListHeaderPnl.Dock = System.Windows.Forms.DockStyle.Top;
      this.driverListHeaderPnl.Location = new System.Drawing.Point(0, 0);
      this.driverListHeaderPnl.Margin = new System.Windows.Forms.Padding(0);
      this.driverListHeaderPnl.Name = "driverListHeaderPnl";
      this.driverListHeaderPnl.Size = new System.Drawing.Size(118, 25);
      this.driverListHeaderPnl.TabIndex = 1;
      // 
      // flowLayoutPanel2
      // 
      this.flowLayoutPanel2.BackColor = System.Drawing.Color.Transparent;
      this.flowLayoutPanel2.Controls.Add(this.clearHistoryBtn);
      this.flowLayoutPanel2.Controls.Add(this.imageButton2);
      this.flowLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Right;
      this.flowLayoutPanel2.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
      this.flowLayoutPanel2.Location = new System.Drawing.Point(74, 0);
      this.flowLayoutPanel2.Name = "flowLayoutPanel2";
      this.flowLayoutPanel2.Size = new System.Drawing.Size(42, 23);
      this.flowLayoutPanel2.TabIndex = 2;
      // 
      // clearHistoryBtn
      // 
      this.clearHistoryBtn.Cursor = System.Windows.Forms.Cursors.Hand;
      this.clearHistoryBtn.Hint = "";
      this.clearHistoryBtn.Image = global::ClientMap.Properties.Resources.clear;
      this.clearHistoryBtn.ImageDown = global::ClientMap.Properties.Resources.clear_down;
      this.clearHistoryBtn.ImageNormal = global::ClientMap.Properties.Resources.clear;
      this.clearHistoryBtn.ImageOver = global::ClientMap.Properties.Resources.clear_over;
      this.clearHistoryBtn.ImageToggled = null;
      this.clearHistoryBtn.IsToggle = false;
      this.clearHistoryBtn.Location = new System.Drawing.Point(22, 2);
      this.clearHistoryBtn.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
      this.clearHistoryBtn.Name = "clearHistoryBtn";
      this.clearHistoryBtn.SetToggled = false;
      this.clearHistoryBtn.ShowHint = false;
      this.clearHistoryBtn.Size = new System.Drawing.Size(20, 20);
      this.clearHistoryBtn.TabIndex = 0;
      this.clearHistoryBtn.TabStop = false;
      this.clearHistoryBtn.Click += new System.EventHandler(this.clearHistoryBtn_Click);
      // 
      // imageButton2
      // 
      this.imageButton2.Cursor = System.Windows.Forms.Cursors.Hand;
      this.imageButton2.Hint = "";
      this.imageButton2.Image = global::ClientMap.Properties.Resources.history;
      this.imageButton2.ImageDown = global::ClientMap.Properties.Resources.history_down;
      this.imageButton2.ImageNormal = global::ClientMap.Properties.Resources.history;
      this.imageButton2.ImageOver = global::ClientMap.Properties.Resources.history_over;
      this.imageButton2.ImageToggled = null;
      this.imageButton2.IsToggle = false;
      this.imageButton2.Location = new System.Drawing.Point(1, 2);
      this.imageButton2.Margin = new System.Windows.Forms.Padding(0, 2, 1, 0);
      this.imageButton2.Name = "imageButton2";
      this.imageButton2.SetToggled = false;
      this.imageButton2.ShowHint = false;
      this.imageButton2.Size = new System.Drawing.Size(20, 20);
      this.imageButton2.TabIndex = 1;
      this.imageButton2.TabStop = false;
      this.imageButton2.Click += new System.EventHandler(this.imageButton2_Click);
      // 
      // driverListHeaderLab
      // 
      this.driverListHeaderLab.AutoSize = true;
      this.driverListHeaderLab.BackColor = System.Drawing.Color.Transparent;
      this.driverListHeaderLab.Dock = System.Windows.Forms.DockStyle.Fill;
      this.driverListHeaderLab.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.driverListHeaderLab.ForeColor = System.Drawing.Color.White;
      this.driverListHeaderLab.Location = new System.Drawing.Point(0, 0);
      this.driverListHeaderLab.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
      this.driverListHeaderLab.Name = "driverListHeaderLab";
      this.driverListHeaderLab.Padding = new System.Windows.Forms.Padding(3, 4, 0, 0);
      this.driverListHeaderLab.Size = new System.Drawing.Size(65, 18);
      this.driverListHeaderLab.TabIndex = 1;
      this.driverListHeaderLab.Text = "Ekipažai";
      // 
      // tableLayoutPanel4
      // 
      this.tableLayoutPanel4.ColumnCount = 1;
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel4.Controls.Add(this.driverDetailsHeaderPnl, 0, 0);
      this.tableLayoutPanel4.Controls.Add(this.driverDetailPnl, 0, 1);
      this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel4.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel4.Name = "tableLayoutPanel4";
      this.tableLayoutPanel4.RowCount = 2;
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel4.Size = new System.Drawing.Size(118, 200);
      this.tableLayoutPanel4.TabIndex = 0;
      // 
      // driverDetailsHeaderPnl
      // 
      this.driverDetailsHeaderPnl.BackgroundImage = global::ClientMap.Properties.Resources.Header;
      this.driverDetailsHeaderPnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.driverDetailsHeaderPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.driverDetailsHeaderPnl.Controls.Add(this.driverDetailsHeaderLab);
      this.driverDetailsHeaderPnl.Cursor = System.Windows.Forms.Cursors.Hand;
      this.driverDetailsHeaderPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.driverDetailsHeaderPnl.Location = new System.Drawing.Point(0, 0);
      this.driverDetailsHeaderPnl.Margin = new System.Windows.Forms.Padding(0);
      this.driverDetailsHeaderPnl.Name = "driverDetailsHeaderPnl";
      this.driverDetailsHeaderPnl.Size = new System.Drawing.Size(118, 25);
      this.driverDetailsHeaderPnl.TabIndex = 2;
      this.driverDetailsHeaderPnl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.driverDetailsHeaderPnl_MouseClick);
      // 
      // driverDetailsHeaderLab
      // 
      this.driverDetailsHeaderLab.AutoSize = true;
      this.driverDetailsHeaderLab.BackColor = System.Drawing.Color.Transparent;
      this.driverDetailsHeaderLab.Dock = System.Windows.Forms.DockStyle.Fill;
      this.driverDetailsHeaderLab.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.driverDetailsHeaderLab.ForeColor = System.Drawing.Color.White;
      this.driverDetailsHeaderLab.Location = new System.Drawing.Point(0, 0);
      this.driverDetailsHeaderLab.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
      this.driverDetailsHeaderLab.Name = "driverDetailsHeaderLab";
      this.driverDetailsHeaderLab.Padding = new System.Windows.Forms.Padding(3, 4, 0, 0);
      this.driverDetailsHeaderLab.Size = new System.Drawing.Size(87, 18);
      this.driverDetailsHeaderLab.TabIndex = 1;
      this.driverDetailsHeaderLab.Text = "Informacija";
      this.driverDetailsHeaderLab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.driverDetailsHeaderPnl_MouseClick);
      // 
      // driverDetailPnl
      // 
      this.driverDetailPnl.AutoScroll = true;
      this.driverDetailPnl.Controls.Add(this.driverStatusLab);
      this.driverDetailPnl.Controls.Add(this.driverDistanceLab);
      this.driverDetailPnl.Controls.Add(this.driverObjectLab);
      this.driverDetailPnl.Controls.Add(this.driverLightsLab);
      this.driverDetailPnl.Controls.Add(this.driverSpeedLab);
      this.driverDetailPnl.Controls.Add(this.gpstimeLab);
      this.driverDetailPnl.Controls.Add(this.driverTimeLab);
      this.driverDetailPnl.Controls.Add(this.driverImeiLab);
      this.driverDetailPnl.Controls.Add(this.driverNameLab);
      this.driverDetailPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.driverDetailPnl.Location = new System.Drawing.Point(3, 28);
      this.driverDetailPnl.Name = "driverDetailPnl";
      this.driverDetailPnl.Size = new System.Drawing.Size(112, 169);
      this.driverDetailPnl.TabIndex = 3;
      // 
      // driverStatusLab
      // 
      this.driverStatusLab.AutoSize = true;
      this.driverStatusLab.Location = new System.Drawing.Point(3, 168);
      this.driverStatusLab.Name = "driverStatusLab";
      this.driverStatusLab.Size = new System.Drawing.Size(40, 13);
      this.driverStatusLab.TabIndex = 8;
      this.driverStatusLab.Text = "Status:";
      // 
      // driverDistanceLab
      // 
      this.driverDistanceLab.AutoSize = true;
      this.driverDistanceLab.Location = new System.Drawing.Point(3, 146);
      this.driverDistanceLab.Name = "driverDistanceLab";
      this.driverDistanceLab.Size = new System.Drawing.Size(52, 13);
      this.driverDistanceLab.TabIndex = 7;
      this.driverDistanceLab.Text = "Distance:";
      // 
      // driverObjectLab
      // 
      this.driverObjectLab.AutoSize = true;
      this.driverObjectLab.Location = new System.Drawing.Point(3, 125);
      this.driverObjectLab.Name = "driverObjectLab";
      this.driverObjectLab.Size = new System.Drawing.Size(41, 13);
      this.driverObjectLab.TabIndex = 6;
      this.driverObjectLab.Text = "Object:";
      // 
      // driverLightsLab
      // 
      this.driverLightsLab.AutoSize = true;
      this.driverLightsLab.Location = new System.Drawing.Point(3, 104);
      this.driverLightsLab.Name = "driverLightsLab";
      this.driverLightsLab.Size = new System.Drawing.Size(38, 13);
      this.driverLightsLab.TabIndex = 5;
      this.driverLightsLab.Text = "Lights:";
      // 
      // driverSpeedLab
      // 
      this.driverSpeedLab.AutoSize = true;
      this.driverSpeedLab.Location = new System.Drawing.Point(3, 83);
      this.driverSpeedLab.Name = "driverSpeedLab";
      this.driverSpeedLab.Size = new System.Drawing.Size(41, 13);
      this.driverSpeedLab.TabIndex = 4;
      this.driverSpeedLab.Text = "Speed:";
      // 
      // gpstimeLab
      // 
      this.gpstimeLab.AutoSize = true;
      this.gpstimeLab.Location = new System.Drawing.Point(3, 62);
      this.gpstimeLab.Name = "gpstimeLab";
      this.gpstimeLab.Size = new System.Drawing.Size(58, 13);
      this.gpstimeLab.TabIndex = 3;
      this.gpstimeLab.Text = "GPS Time:";
      // 
      // driverTimeLab
      // 
      this.driverTimeLab.AutoSize = true;
      this.driverTimeLab.Location = new System.Drawing.Point(3, 41);
      this.driverTimeLab.Name = "driverTimeLab";
      this.driverTimeLab.Size = new System.Drawing.Size(33, 13);
      this.driverTimeLab.TabIndex = 2;
      this.driverTimeLab.Text = "Time:";
      // 
      // driverImeiLab
      // 
      this.driverImeiLab.AutoSize = true;
      this.driverImeiLab.Location = new System.Drawing.Point(3, 20);
      this.driverImeiLab.Name = "driverImeiLab";
      this.driverImeiLab.Size = new System.Drawing.Size(32, 13);
      this.driverImeiLab.TabIndex = 1;
      this.driverImeiLab.Text = "IMEI:";
      // 
      // driverNameLab
      // 
      this.driverNameLab.AutoSize = true;
      this.driverNameLab.Location = new System.Drawing.Point(3, 0);
      this.driverNameLab.Name = "driverNameLab";
      this.driverNameLab.Size = new System.Drawing.Size(38, 13);
      this.driverNameLab.TabIndex = 0;
      this.driverNameLab.Text = "Name:";
      // 
      // rightContainerPnl
      // 
      this.rightContainerPnl.Controls.Add(this.rightContainer);
      this.rightContainerPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rightContainerPnl.Location = new System.Drawing.Point(0, 0);
      this.rightContainerPnl.Margin = new System.Windows.Forms.Padding(0);
      this.rightContainerPnl.Name = "rightContainerPnl";
      this.rightContainerPnl.Size = new System.Drawing.Size(118, 543);
      this.rightContainerPnl.TabIndex = 4;
      // 
      // rightContainer
      // 
      this.rightContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.rightContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.rightContainer.Location = new System.Drawing.Point(0, 0);
      this.rightContainer.Name = "rightContainer";
      this.rightContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
      this.rightContainer.Panel1.Controls.Add(this.tableLayoutPanel2);
      this.rightContainer.Panel2.Controls.Add(this.markerCoordLayout);
      this.rightContainer.Panel2.Controls.Add(this.zoneLayout);
      this.rightContainer.Size = new System.Drawing.Size(118, 543);
      this.rightContainer.SplitterDistance = 251;
      this.rightContainer.SplitterWidth = 6;
      this.rightContainer.TabIndex = 0;
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 1;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Controls.Add(this.objectListHeaderPnl, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.objectListLst, 0, 1);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 2;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(116, 249);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // objectListHeaderPnl
      // 
      this.objectListHeaderPnl.BackgroundImage = global::ClientMap.Properties.Resources.Header;
      this.objectListHeaderPnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.objectListHeaderPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.objectListHeaderPnl.Controls.Add(this.flowLayoutPanel1);
      this.objectListHeaderPnl.Controls.Add(this.objectListHeaderLab);
      this.objectListHeaderPnl.Cursor = System.Windows.Forms.Cursors.Hand;
      this.objectListHeaderPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.objectListHeaderPnl.Location = new System.Drawing.Point(0, 0);
      this.objectListHeaderPnl.Margin = new System.Windows.Forms.Padding(0);
      this.objectListHeaderPnl.Name = "objectListHeaderPnl";
      this.objectListHeaderPnl.Size = new System.Drawing.Size(116, 25);
      this.objectListHeaderPnl.TabIndex = 0;
      this.objectListHeaderPnl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.objectListHeaderPnl_MouseClick);
      // 
      // flowLayoutPanel1
      // 
      this.flowLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.flowLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
      this.flowLayoutPanel1.Controls.Add(this.clearObjectsBtn);
      this.flowLayoutPanel1.Controls.Add(this.filterObjectsBtn);
      this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
      this.flowLayoutPanel1.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
      this.flowLayoutPanel1.Location = new System.Drawing.Point(72, 0);
      this.flowLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      this.flowLayoutPanel1.Size = new System.Drawing.Size(42, 23);
      this.flowLayoutPanel1.TabIndex = 1;
      // 
      // clearObjectsBtn
      // 
      this.clearObjectsBtn.Hint = "";
      this.clearObjectsBtn.Image = global::ClientMap.Properties.Resources.clear;
      this.clearObjectsBtn.ImageDown = global::ClientMap.Properties.Resources.clear_down;
      this.clearObjectsBtn.ImageNormal = global::ClientMap.Properties.Resources.clear;
      this.clearObjectsBtn.ImageOver = global::ClientMap.Properties.Resources.clear_over;
      this.clearObjectsBtn.ImageToggled = null;
      this.clearObjectsBtn.IsToggle = false;
      this.clearObjectsBtn.Location = new System.Drawing.Point(22, 2);
      this.clearObjectsBtn.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
      this.clearObjectsBtn.Name = "clearObjectsBtn";
      this.clearObjectsBtn.SetToggled = false;
      this.clearObjectsBtn.ShowHint = false;
      this.clearObjectsBtn.Size = new System.Drawing.Size(20, 20);
      this.clearObjectsBtn.TabIndex = 0;
      this.clearObjectsBtn.TabStop = false;
      this.clearObjectsBtn.Click += new System.EventHandler(this.clearObjectsBtn_Click);
      // 
      // filterObjectsBtn
      // 
      this.filterObjectsBtn.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.filterObjectsBtn.Hint = "";
      this.filterObjectsBtn.Image = global::ClientMap.Properties.Resources.objects;
      this.filterObjectsBtn.ImageDown = global::ClientMap.Properties.Resources.objects_down;
      this.filterObjectsBtn.ImageNormal = global::ClientMap.Properties.Resources.objects;
      this.filterObjectsBtn.ImageOver = global::ClientMap.Properties.Resources.objects_over;
      this.filterObjectsBtn.ImageToggled = null;
      this.filterObjectsBtn.IsToggle = false;
      this.filterObjectsBtn.Location = new System.Drawing.Point(1, 2);
      this.filterObjectsBtn.Margin = new System.Windows.Forms.Padding(0, 2, 1, 0);
      this.filterObjectsBtn.Name = "filterObjectsBtn";
      this.filterObjectsBtn.SetToggled = false;
      this.filterObjectsBtn.ShowHint = false;
      this.filterObjectsBtn.Size = new System.Drawing.Size(20, 20);
      this.filterObjectsBtn.TabIndex = 1;
      this.filterObjectsBtn.TabStop = false;
      this.filterObjectsBtn.Click += new System.EventHandler(this.filterObjectsBtn_Click);
      // 
      // objectListHeaderLab
      // 
      this.objectListHeaderLab.AutoSize = true;
      this.objectListHeaderLab.BackColor = System.Drawing.Color.Transparent;
      this.objectListHeaderLab.Dock = System.Windows.Forms.DockStyle.Fill;
      this.objectListHeaderLab.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.objectListHeaderLab.ForeColor = System.Drawing.Color.White;
      this.objectListHeaderLab.Location = new System.Drawing.Point(0, 0);
      this.objectListHeaderLab.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
      this.objectListHeaderLab.Name = "objectListHeaderLab";
      this.objectListHeaderLab.Padding = new System.Windows.Forms.Padding(3, 4, 0, 0);
      this.objectListHeaderLab.Size = new System.Drawing.Size(67, 18);
      this.objectListHeaderLab.TabIndex = 0;
      this.objectListHeaderLab.Text = "Objektai";
      this.objectListHeaderLab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.objectListHeaderPnl_MouseClick);
      // 
      // objectListLst
      // 
      this.objectListLst.Dock = System.Windows.Forms.DockStyle.Fill;
      this.objectListLst.FormattingEnabled = true;
      this.objectListLst.Location = new System.Drawing.Point(0, 25);
      this.objectListLst.Margin = new System.Windows.Forms.Padding(0);
      this.objectListLst.Name = "objectListLst";
      this.objectListLst.Size = new System.Drawing.Size(116, 224);
      this.objectListLst.TabIndex = 1;
      this.objectListLst.MouseDown += new System.Windows.Forms.MouseEventHandler(this.objectListLst_MouseDown);
      this.objectListLst.MouseUp += new System.Windows.Forms.MouseEventHandler(this.objectListLst_MouseUp);
      // 
      // markerCoordLayout
      // 
      this.markerCoordLayout.BackColor = System.Drawing.Color.White;
      this.markerCoordLayout.ColumnCount = 1;
      this.markerCoordLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.markerCoordLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.markerCoordLayout.Controls.Add(this.coordinatesHeaderPnl, 0, 0);
      this.markerCoordLayout.Controls.Add(this.coordinateDetailPnl, 0, 1);
      this.markerCoordLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.markerCoordLayout.Location = new System.Drawing.Point(0, 0);
      this.markerCoordLayout.Name = "markerCoordLayout";
      this.markerCoordLayout.RowCount = 2;
      this.markerCoordLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.markerCoordLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.markerCoordLayout.Size = new System.Drawing.Size(116, 284);
      this.markerCoordLayout.TabIndex = 1;
      this.markerCoordLayout.Visible = false;
      // 
      // coordinatesHeaderPnl
      // 
      this.coordinatesHeaderPnl.BackgroundImage = global::ClientMap.Properties.Resources.Header;
      this.coordinatesHeaderPnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.coordinatesHeaderPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.coordinatesHeaderPnl.Controls.Add(this.coordsHeaderLab);
      this.coordinatesHeaderPnl.Controls.Add(this.flowLayoutPanel4);
      this.coordinatesHeaderPnl.Cursor = System.Windows.Forms.Cursors.Hand;
      this.coordinatesHeaderPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.coordinatesHeaderPnl.Location = new System.Drawing.Point(0, 0);
      this.coordinatesHeaderPnl.Margin = new System.Windows.Forms.Padding(0);
      this.coordinatesHeaderPnl.Name = "coordinatesHeaderPnl";
      this.coordinatesHeaderPnl.Size = new System.Drawing.Size(116, 25);
      this.coordinatesHeaderPnl.TabIndex = 0;
      this.coordinatesHeaderPnl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.coordinatesHeaderPnl_MouseClick);
      // 
      // coordsHeaderLab
      // 
      this.coordsHeaderLab.AutoSize = true;
      this.coordsHeaderLab.BackColor = System.Drawing.Color.Transparent;
      this.coordsHeaderLab.Cursor = System.Windows.Forms.Cursors.Hand;
      this.coordsHeaderLab.Dock = System.Windows.Forms.DockStyle.Fill;
      this.coordsHeaderLab.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.coordsHeaderLab.ForeColor = System.Drawing.Color.White;
      this.coordsHeaderLab.Location = new System.Drawing.Point(0, 0);
      this.coordsHeaderLab.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
      this.coordsHeaderLab.Name = "coordsHeaderLab";
      this.coordsHeaderLab.Padding = new System.Windows.Forms.Padding(3, 4, 0, 0);
      this.coordsHeaderLab.Size = new System.Drawing.Size(89, 18);
      this.coordsHeaderLab.TabIndex = 1;
      this.coordsHeaderLab.Text = "Koordinates";
      this.coordsHeaderLab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.coordinatesHeaderPnl_MouseClick);
      // 
      // flowLayoutPanel4
      // 
      this.flowLayoutPanel4.BackColor = System.Drawing.Color.Transparent;
      this.flowLayoutPanel4.Controls.Add(this.copyCorrdsBtn);
      this.flowLayoutPanel4.Cursor = System.Windows.Forms.Cursors.Hand;
      this.flowLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Right;
      this.flowLayoutPanel4.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
      this.flowLayoutPanel4.Location = new System.Drawing.Point(64, 0);
      this.flowLayoutPanel4.Name = "flowLayoutPanel4";
      this.flowLayoutPanel4.Size = new System.Drawing.Size(50, 23);
      this.flowLayoutPanel4.TabIndex = 0;
      // 
      // copyCorrdsBtn
      // 
      this.copyCorrdsBtn.Hint = "";
      this.copyCorrdsBtn.Image = global::ClientMap.Properties.Resources.copy;
      this.copyCorrdsBtn.ImageDown = global::ClientMap.Properties.Resources.copy_down;
      this.copyCorrdsBtn.ImageNormal = global::ClientMap.Properties.Resources.copy;
      this.copyCorrdsBtn.ImageOver = global::ClientMap.Properties.Resources.copy_over;
      this.copyCorrdsBtn.ImageToggled = null;
      this.copyCorrdsBtn.IsToggle = false;
      this.copyCorrdsBtn.Location = new System.Drawing.Point(29, 2);
      this.copyCorrdsBtn.Margin = new System.Windows.Forms.Padding(0, 2, 1, 0);
      this.copyCorrdsBtn.Name = "copyCorrdsBtn";
      this.copyCorrdsBtn.SetToggled = false;
      this.copyCorrdsBtn.ShowHint = false;
      this.copyCorrdsBtn.Size = new System.Drawing.Size(20, 20);
      this.copyCorrdsBtn.TabIndex = 0;
      this.copyCorrdsBtn.TabStop = false;
      this.copyCorrdsBtn.Click += new System.EventHandler(this.copyCorrdsBtn_Click);
      // 
      // coordinateDetailPnl
      // 
      this.coordinateDetailPnl.Controls.Add(this.coordLongitudeLab);
      this.coordinateDetailPnl.Controls.Add(this.coordLatitudeLab);
      this.coordinateDetailPnl.Controls.Add(this.coordinatesEdt);
      this.coordinateDetailPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.coordinateDetailPnl.Location = new System.Drawing.Point(0, 25);
      this.coordinateDetailPnl.Margin = new System.Windows.Forms.Padding(0);
      this.coordinateDetailPnl.Name = "coordinateDetailPnl";
      this.coordinateDetailPnl.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
      this.coordinateDetailPnl.Size = new System.Drawing.Size(116, 259);
      this.coordinateDetailPnl.TabIndex = 1;
      // 
      // coordLongitudeLab
      // 
      this.coordLongitudeLab.AutoSize = true;
      this.coordLongitudeLab.Location = new System.Drawing.Point(8, 61);
      this.coordLongitudeLab.Name = "coordLongitudeLab";
      this.coordLongitudeLab.Size = new System.Drawing.Size(57, 13);
      this.coordLongitudeLab.TabIndex = 4;
      this.coordLongitudeLab.Text = "Longitude:";
      // 
      // coordLatitudeLab
      // 
      this.coordLatitudeLab.AutoSize = true;
      this.coordLatitudeLab.Location = new System.Drawing.Point(8, 38);
      this.coordLatitudeLab.Name = "coordLatitudeLab";
      this.coordLatitudeLab.Size = new System.Drawing.Size(48, 13);
      this.coordLatitudeLab.TabIndex = 3;
      this.coordLatitudeLab.Text = "Latitude:";
      // 
      // coordinatesEdt
      // 
      this.coordinatesEdt.BackColor = System.Drawing.Color.White;
      this.coordinatesEdt.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.coordinatesEdt.Dock = System.Windows.Forms.DockStyle.Fill;
      this.coordinatesEdt.Location = new System.Drawing.Point(5, 5);
      this.coordinatesEdt.Name = "coordinatesEdt";
      this.coordinatesEdt.ReadOnly = true;
      this.coordinatesEdt.Size = new System.Drawing.Size(106, 20);
      this.coordinatesEdt.TabIndex = 2;
      // 
      // zoneLayout
      // 
      this.zoneLayout.ColumnCount = 1;
      this.zoneLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.zoneLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.zoneLayout.Controls.Add(this.zoneListHeaderPnl, 0, 0);
      this.zoneLayout.Controls.Add(this.newZonePnl, 0, 1);
      this.zoneLayout.Controls.Add(this.zoneListLst, 0, 2);
      this.zoneLayout.Dock = System.Windows.Forms.DockStyle.Fill;
      this.zoneLayout.Location = new System.Drawing.Point(0, 0);
      this.zoneLayout.Name = "zoneLayout";
      this.zoneLayout.RowCount = 3;
      this.zoneLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
      this.zoneLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.zoneLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.zoneLayout.Size = new System.Drawing.Size(116, 284);
      this.zoneLayout.TabIndex = 0;
      // 
      // zoneListHeaderPnl
      // 
      this.zoneListHeaderPnl.BackgroundImage = global::ClientMap.Properties.Resources.Header;
      this.zoneListHeaderPnl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.zoneListHeaderPnl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.zoneListHeaderPnl.Controls.Add(this.flowLayoutPanel3);
      this.zoneListHeaderPnl.Controls.Add(this.zoneListHeaderLab);
      this.zoneListHeaderPnl.Cursor = System.Windows.Forms.Cursors.Hand;
      this.zoneListHeaderPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.zoneListHeaderPnl.Location = new System.Drawing.Point(0, 0);
      this.zoneListHeaderPnl.Margin = new System.Windows.Forms.Padding(0);
      this.zoneListHeaderPnl.Name = "zoneListHeaderPnl";
      this.zoneListHeaderPnl.Size = new System.Drawing.Size(116, 25);
      this.zoneListHeaderPnl.TabIndex = 0;
      this.zoneListHeaderPnl.MouseClick += new System.Windows.Forms.MouseEventHandler(this.zoneListHeaderPnl_MouseClick);
      // 
      // flowLayoutPanel3
      // 
      this.flowLayoutPanel3.BackColor = System.Drawing.Color.Transparent;
      this.flowLayoutPanel3.Controls.Add(this.hideZonesBtn);
      this.flowLayoutPanel3.Controls.Add(this.showZonesBtn);
      this.flowLayoutPanel3.Controls.Add(this.zoneDeleteBtn);
      this.flowLayoutPanel3.Controls.Add(this.addZoneBtn);
      this.flowLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Right;
      this.flowLayoutPanel3.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
      this.flowLayoutPanel3.Location = new System.Drawing.Point(30, 0);
      this.flowLayoutPanel3.Name = "flowLayoutPanel3";
      this.flowLayoutPanel3.Size = new System.Drawing.Size(84, 23);
      this.flowLayoutPanel3.TabIndex = 1;
      // 
      // hideZonesBtn
      // 
      this.hideZonesBtn.Hint = "";
      this.hideZonesBtn.Image = global::ClientMap.Properties.Resources.hide;
      this.hideZonesBtn.ImageDown = global::ClientMap.Properties.Resources.hide_down;
      this.hideZonesBtn.ImageNormal = global::ClientMap.Properties.Resources.hide;
      this.hideZonesBtn.ImageOver = global::ClientMap.Properties.Resources.hide_over;
      this.hideZonesBtn.ImageToggled = null;
      this.hideZonesBtn.IsToggle = false;
      this.hideZonesBtn.Location = new System.Drawing.Point(63, 2);
      this.hideZonesBtn.Margin = new System.Windows.Forms.Padding(0, 2, 1, 0);
      this.hideZonesBtn.Name = "hideZonesBtn";
      this.hideZonesBtn.SetToggled = false;
      this.hideZonesBtn.ShowHint = false;
      this.hideZonesBtn.Size = new System.Drawing.Size(20, 20);
      this.hideZonesBtn.TabIndex = 1;
      this.hideZonesBtn.TabStop = false;
      this.hideZonesBtn.Click += new System.EventHandler(this.hideZonesBtn_Click);
      // 
      // showZonesBtn
      // 
      this.showZonesBtn.Hint = "";
      this.showZonesBtn.Image = global::ClientMap.Properties.Resources.show;
      this.showZonesBtn.ImageDown = global::ClientMap.Properties.Resources.show_down;
      this.showZonesBtn.ImageNormal = global::ClientMap.Properties.Resources.show;
      this.showZonesBtn.ImageOver = global::ClientMap.Properties.Resources.show_over;
      this.showZonesBtn.ImageToggled = null;
      this.showZonesBtn.IsToggle = false;
      this.showZonesBtn.Location = new System.Drawing.Point(43, 2);
      this.showZonesBtn.Margin = new System.Windows.Forms.Padding(0, 2, 0, 0);
      this.showZonesBtn.Name = "showZonesBtn";
      this.showZonesBtn.SetToggled = false;
      this.showZonesBtn.ShowHint = false;
      this.showZonesBtn.Size = new System.Drawing.Size(20, 20);
      this.showZonesBtn.TabIndex = 0;
      this.showZonesBtn.TabStop = false;
      this.showZonesBtn.Click += new System.EventHandler(this.showZonesBtn_Click);
      // 
      // zoneDeleteBtn
      // 
      this.zoneDeleteBtn.Hint = "";
      this.zoneDeleteBtn.Image = global::ClientMap.Properties.Resources.trash;
      this.zoneDeleteBtn.ImageDown = global::ClientMap.Properties.Resources.trash_down;
      this.zoneDeleteBtn.ImageNormal = global::ClientMap.Properties.Resources.trash;
      this.zoneDeleteBtn.ImageOver = global::ClientMap.Properties.Resources.trash_over;
      this.zoneDeleteBtn.ImageToggled = null;
      this.zoneDeleteBtn.IsToggle = false;
      this.zoneDeleteBtn.Location = new System.Drawing.Point(22, 2);
      this.zoneDeleteBtn.Margin = new System.Windows.Forms.Padding(0, 2, 1, 0);
      this.zoneDeleteBtn.Name = "zoneDeleteBtn";
      this.zoneDeleteBtn.SetToggled = false;
      this.zoneDeleteBtn.ShowHint = false;
      this.zoneDeleteBtn.Size = new System.Drawing.Size(20, 20);
      this.zoneDeleteBtn.TabIndex = 3;
      this.zoneDeleteBtn.TabStop = false;
      this.zoneDeleteBtn.Click += new System.EventHandler(this.zoneDeleteBtn_Click);
      // 
      // addZoneBtn
      // 
      this.addZoneBtn.Hint = "";
      this.addZoneBtn.Image = global::ClientMap.Properties.Resources.plus;
      this.addZoneBtn.ImageDown = global::ClientMap.Properties.Resources.plus_down;
      this.addZoneBtn.ImageNormal = global::ClientMap.Properties.Resources.plus;
      this.addZoneBtn.ImageOver = global::ClientMap.Properties.Resources.plus_over;
      this.addZoneBtn.ImageToggled = null;
      this.addZoneBtn.IsToggle = false;
      this.addZoneBtn.Location = new System.Drawing.Point(1, 2);
      this.addZoneBtn.Margin = new System.Windows.Forms.Padding(0, 2, 1, 0);
      this.addZoneBtn.Name = "addZoneBtn";
      this.addZoneBtn.SetToggled = false;
      this.addZoneBtn.ShowHint = false;
      this.addZoneBtn.Size = new System.Drawing.Size(20, 20);
      this.addZoneBtn.TabIndex = 2;
      this.addZoneBtn.TabStop = false;
      this.addZoneBtn.Click += new System.EventHandler(this.addZoneBtn_Click);
      // 
      // zoneListHeaderLab
      // 
      this.zoneListHeaderLab.AutoSize = true;
      this.zoneListHeaderLab.BackColor = System.Drawing.Color.Transparent;
      this.zoneListHeaderLab.Dock = System.Windows.Forms.DockStyle.Fill;
      this.zoneListHeaderLab.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.zoneListHeaderLab.ForeColor = System.Drawing.Color.White;
      this.zoneListHeaderLab.Location = new System.Drawing.Point(0, 0);
      this.zoneListHeaderLab.Margin = new System.Windows.Forms.Padding(3, 2, 3, 0);
      this.zoneListHeaderLab.Name = "zoneListHeaderLab";
      this.zoneListHeaderLab.Padding = new System.Windows.Forms.Padding(3, 4, 0, 0);
      this.zoneListHeaderLab.Size = new System.Drawing.Size(49, 18);
      this.zoneListHeaderLab.TabIndex = 0;
      this.zoneListHeaderLab.Text = "Zonos";
      this.zoneListHeaderLab.MouseClick += new System.Windows.Forms.MouseEventHandler(this.zoneListHeaderPnl_MouseClick);
      // 
      // newZonePnl
      // 
      this.newZonePnl.Controls.Add(this.newZoneNameLab);
      this.newZonePnl.Controls.Add(this.cancelNewZoneBtn);
      this.newZonePnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.newZonePnl.Location = new System.Drawing.Point(3, 28);
      this.newZonePnl.Name = "newZonePnl";
      this.newZonePnl.Size = new System.Drawing.Size(110, 24);
      this.newZonePnl.TabIndex = 2;
      // 
      // newZoneNameLab
      // 
      this.newZoneNameLab.AutoSize = true;
      this.newZoneNameLab.Dock = System.Windows.Forms.DockStyle.Fill;
      this.newZoneNameLab.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.newZoneNameLab.Location = new System.Drawing.Point(20, 0);
      this.newZoneNameLab.Name = "newZoneNameLab";
      this.newZoneNameLab.Size = new System.Drawing.Size(84, 17);
      this.newZoneNameLab.TabIndex = 5;
      this.newZoneNameLab.Text = "New zone";
      // 
      // cancelNewZoneBtn
      // 
      this.cancelNewZoneBtn.Dock = System.Windows.Forms.DockStyle.Left;
      this.cancelNewZoneBtn.Hint = "";
      this.cancelNewZoneBtn.Image = global::ClientMap.Properties.Resources.trash;
      this.cancelNewZoneBtn.ImageDown = global::ClientMap.Properties.Resources.trash_down;
      this.cancelNewZoneBtn.ImageNormal = global::ClientMap.Properties.Resources.trash;
      this.cancelNewZoneBtn.ImageOver = global::ClientMap.Properties.Resources.trash_over;
      this.cancelNewZoneBtn.ImageToggled = null;
      this.cancelNewZoneBtn.IsToggle = false;
      this.cancelNewZoneBtn.Location = new System.Drawing.Point(0, 0);
      this.cancelNewZoneBtn.Margin = new System.Windows.Forms.Padding(0, 0, 1, 0);
      this.cancelNewZoneBtn.Name = "cancelNewZoneBtn";
      this.cancelNewZoneBtn.SetToggled = false;
      this.cancelNewZoneBtn.ShowHint = false;
      this.cancelNewZoneBtn.Size = new System.Drawing.Size(20, 24);
      this.cancelNewZoneBtn.TabIndex = 4;
      this.cancelNewZoneBtn.TabStop = false;
      this.cancelNewZoneBtn.Click += new System.EventHandler(this.cancelNewZoneBtn_Click);
      // 
      // zoneListLst
      // 
      this.zoneListLst.Dock = System.Windows.Forms.DockStyle.Fill;
      this.zoneListLst.FormattingEnabled = true;
      this.zoneListLst.Location = new System.Drawing.Point(0, 55);
      this.zoneListLst.Margin = new System.Windows.Forms.Padding(0);
      this.zoneListLst.Name = "zoneListLst";
      this.zoneListLst.Size = new System.Drawing.Size(116, 229);
      this.zoneListLst.TabIndex = 1;
      this.zoneListLst.MouseDown += new System.Windows.Forms.MouseEventHandler(this.zoneListLst_MouseDown);
      this.zoneListLst.MouseUp += new System.Windows.Forms.MouseEventHandler(this.zoneListLst_MouseUp);
      // 
      // splitLeftMiddle
      // 
      this.splitLeftMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitLeftMiddle.Location = new System.Drawing.Point(0, 0);
      this.splitLeftMiddle.Name = "splitLeftMiddle";
      this.splitLeftMiddle.Panel1.Controls.Add(this.driverDetailContainerPnl);
      this.splitLeftMiddle.Panel2.Controls.Add(this.splitRightMiddle);
      this.splitLeftMiddle.Size = new System.Drawing.Size(656, 543);
      this.splitLeftMiddle.SplitterDistance = 120;
      this.splitLeftMiddle.TabIndex = 6;
      // 
      // splitRightMiddle
      // 
      this.splitRightMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitRightMiddle.Location = new System.Drawing.Point(0, 0);
      this.splitRightMiddle.Name = "splitRightMiddle";
      this.splitRightMiddle.Panel2.Controls.Add(this.rightContainerPnl);
      this.splitRightMiddle.Size = new System.Drawing.Size(532, 543);
      this.splitRightMiddle.SplitterDistance = 410;
      this.splitRightMiddle.TabIndex = 0;
      // 
      // MapFrame
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.splitLeftMiddle);
      this.Name = "MapFrame";
      this.Size = new System.Drawing.Size(656, 543);
      this.driverDetailContainerPnl.ResumeLayout(false);
      this.leftContainer.Panel1.ResumeLayout(false);
      this.leftContainer.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.leftContainer)).EndInit();
      this.leftContainer.ResumeLayout(false);
      this.tableLayoutPanel5.ResumeLayout(false);
      this.driverListHeaderPnl.ResumeLayout(false);
      this.driverListHeaderPnl.PerformLayout();
      this.flowLayoutPanel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.clearHistoryBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.imageButton2)).EndInit();
      this.tableLayoutPanel4.ResumeLayout(false);
      this.driverDetailsHeaderPnl.ResumeLayout(false);
      this.driverDetailsHeaderPnl.PerformLayout();
      this.driverDetailPnl.ResumeLayout(false);
      this.driverDetailPnl.PerformLayout();
      this.rightContainerPnl.ResumeLayout(false);
      this.rightContainer.Panel1.ResumeLayout(false);
      this.rightContainer.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.rightContainer)).EndInit();
      this.rightContainer.ResumeLayout(false);
      this.tableLayoutPanel2.ResumeLayout(false);
      this.objectListHeaderPnl.ResumeLayout(false);
      this.objectListHeaderPnl.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.clearObjectsBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.filterObjectsBtn)).EndInit();
      this.markerCoordLayout.ResumeLayout(false);
      this.coordinatesHeaderPnl.ResumeLayout(false);
      this.coordinatesHeaderPnl.PerformLayout();
      this.flowLayoutPanel4.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.copyCorrdsBtn)).EndInit();
      this.coordinateDetailPnl.ResumeLayout(false);
      this.coordinateDetailPnl.PerformLayout();
      this.zoneLayout.ResumeLayout(false);
      this.zoneListHeaderPnl.ResumeLayout(false);
      this.zoneListHeaderPnl.PerformLayout();
      this.flowLayoutPanel3.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.hideZonesBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.showZonesBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.zoneDeleteBtn)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.addZoneBtn)).EndInit();
      this.newZonePnl.ResumeLayout(false);
      this.newZonePnl.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.cancelNewZoneBtn)).EndInit();
      this.splitLeftMiddle.Panel1.ResumeLayout(false);
      this.splitLeftMiddle.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitLeftMiddle)).EndInit();
      this.splitLeftMiddle.ResumeLayout(false);
      this.splitRightMiddle.Panel2.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitRightMiddle)).EndInit();
      this.splitRightMiddle.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Panel driverDetailContainerPnl;
    private System.Windows.Forms.Panel rightContainerPnl;
    private System.Windows.Forms.SplitContainer rightContainer;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.TableLayoutPanel zoneLayout;
    private System.Windows.Forms.Panel objectListHeaderPnl;
    private System.Windows.Forms.Label objectListHeaderLab;
    private System.Windows.Forms.CheckedListBox objectListLst;
    private System.Windows.Forms.Panel zoneListHeaderPnl;
    private System.Windows.Forms.Label zoneListHeaderLab;
    private System.Windows.Forms.CheckedListBox zoneListLst;
    private System.Windows.Forms.SplitContainer leftContainer;
    private System.Windows.Forms.CheckedListBox driverListLst;
    private System.Windows.Forms.Panel driverListHeaderPnl;
    private System.Windows.Forms.Label driverListHeaderLab;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
    private System.Windows.Forms.Panel driverDetailsHeaderPnl;
    private System.Windows.Forms.Label driverDetailsHeaderLab;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private Components.ImageButton clearObjectsBtn;
    private Components.ImageButton filterObjectsBtn;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    private Components.ImageButton clearHistoryBtn;
    private Components.ImageButton imageButton2;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
    private Components.ImageButton showZonesBtn;
    private Components.ImageButton hideZonesBtn;
    private Components.ImageButton addZoneBtn;
    private Components.ImageButton zoneDeleteBtn;
    private System.Windows.Forms.Panel newZonePnl;
    private Components.ImageButton cancelNewZoneBtn;
    private System.Windows.Forms.Label newZoneNameLab;
    private System.Windows.Forms.Panel driverDetailPnl;
    private System.Windows.Forms.Label driverStatusLab;
    private System.Windows.Forms.Label driverDistanceLab;
    private System.Windows.Forms.Label driverObjectLab;
    private System.Windows.Forms.Label driverLightsLab;
    private System.Windows.Forms.Label driverSpeedLab;
    private System.Windows.Forms.Label gpstimeLab;
    private System.Windows.Forms.Label driverTimeLab;
    private System.Windows.Forms.Label driverImeiLab;
    private System.Windows.Forms.Label driverNameLab;
    private System.Windows.Forms.SplitContainer splitLeftMiddle;
    private System.Windows.Forms.SplitContainer splitRightMiddle;
    private System.Windows.Forms.TableLayoutPanel markerCoordLayout;
    private System.Windows.Forms.Panel coordinatesHeaderPnl;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
    private Components.ImageButton copyCorrdsBtn;
    private System.Windows.Forms.Label coordsHeaderLab;
    private System.Windows.Forms.Panel coordinateDetailPnl;
    private System.Windows.Forms.TextBox coordinatesEdt;
    private System.Windows.Forms.Label coordLongitudeLab;
    private System.Windows.Forms.Label coordLatitudeLab;
  }
}
