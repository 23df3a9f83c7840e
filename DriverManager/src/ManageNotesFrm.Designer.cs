namespace DriverManager
{
  partial class ManageNotesFrm
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      this.footerPnl = new System.Windows.Forms.Panel();
      this.saveBtn = new System.Windows.Forms.Button();
      this.cancelBtn = new System.Windows.Forms.Button();
      this.pagesTbc = new System.Windows.Forms.TabControl();
      this.eventFinishNoteTbs = new System.Windows.Forms.TabPage();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.headerPnl = new System.Windows.Forms.Panel();
      this.moveDownBtn = new System.Windows.Forms.Button();
      this.moveUpBtn = new System.Windows.Forms.Button();
      this.deleteBtn = new System.Windows.Forms.Button();
      this.addBtn = new System.Windows.Forms.Button();
      this.finishingNotesGrd = new System.Windows.Forms.DataGridView();
      this.FinishNotePositionCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.FinishNoteTextCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.FinishNoteIdCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.footerPnl.SuspendLayout();
      this.pagesTbc.SuspendLayout();
      this.eventFinishNoteTbs.SuspendLayout();
      this.tableLayoutPanel1.SuspendLayout();
      this.headerPnl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.finishingNotesGrd)).BeginInit();
      this.SuspendLayout();
      // 
      // footerPnl
      // 
      this.footerPnl.Controls.Add(this.saveBtn);
      this.footerPnl.Controls.Add(this.cancelBtn);
      this.footerPnl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.footerPnl.Location = new System.Drawing.Point(0, 439);
      this.footerPnl.Name = "footerPnl";
      this.footerPnl.Size = new System.Drawing.Size(1126, 48);
      this.footerPnl.TabIndex = 2;
      // 
      // saveBtn
      // 
      this.saveBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.saveBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.saveBtn.Image = global::DriverManager.Properties.Resources.save;
      this.saveBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.saveBtn.Location = new System.Drawing.Point(835, 7);
      this.saveBtn.Name = "saveBtn";
      this.saveBtn.Size = new System.Drawing.Size(135, 35);
      this.saveBtn.TabIndex = 1;
      this.saveBtn.Text = "Save";
      this.saveBtn.UseVisualStyleBackColor = true;
      this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
      // 
      // cancelBtn
      // 
      this.cancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.cancelBtn.Location = new System.Drawing.Point(978, 7);
      this.cancelBtn.Name = "cancelBtn";
      this.cancelBtn.Size = new System.Drawing.Size(135, 35);
      this.cancelBtn.TabIndex = 0;
      this.cancelBtn.Text = "Cancel";
      this.cancelBtn.UseVisualStyleBackColor = true;
      // 
      // pagesTbc
      // 
      this.pagesTbc.Controls.Add(this.eventFinishNoteTbs);
      this.pagesTbc.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pagesTbc.Location = new System.Drawing.Point(0, 0);
      this.pagesTbc.Name = "pagesTbc";
      this.pagesTbc.SelectedIndex = 0;
      this.pagesTbc.Size = new System.Drawing.Size(1126, 439);
      this.pagesTbc.TabIndex = 3;
      // 
      // eventFinishNoteTbs
      // 
      this.eventFinishNoteTbs.Controls.Add(this.tableLayoutPanel1);
      this.eventFinishNoteTbs.Location = new System.Drawing.Point(4, 23);
      this.eventFinishNoteTbs.Name = "eventFinishNoteTbs";
      this.eventFinishNoteTbs.Padding = new System.Windows.Forms.Padding(3);
      this.eventFinishNoteTbs.Size = new System.Drawing.Size(1118, 412);
      this.eventFinishNoteTbs.TabIndex = 0;
      this.eventFinishNoteTbs.Text = "Event finishing notes";
      this.eventFinishNoteTbs.UseVisualStyleBackColor = true;
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.headerPnl, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.finishingNotesGrd, 0, 1);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 2;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Size = new System.Drawing.Size(1112, 406);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // headerPnl
      // 
      this.headerPnl.Controls.Add(this.moveDownBtn);
      this.headerPnl.Controls.Add(this.moveUpBtn);
      this.headerPnl.Controls.Add(this.deleteBtn);
      this.headerPnl.Controls.Add(this.addBtn);
      this.headerPnl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.headerPnl.Location = new System.Drawing.Point(3, 3);
      this.headerPnl.Name = "headerPnl";
      this.headerPnl.Size = new System.Drawing.Size(1106, 37);
      this.headerPnl.TabIndex = 2;
      // 
      // moveDownBtn
      // 
      this.moveDownBtn.Location = new System.Drawing.Point(499, 7);
      this.moveDownBtn.Name = "moveDownBtn";
      this.moveDownBtn.Size = new System.Drawing.Size(134, 25);
      this.moveDownBtn.TabIndex = 4;
      this.moveDownBtn.Text = "Move down";
      this.moveDownBtn.UseVisualStyleBackColor = true;
      this.moveDownBtn.Click += new System.EventHandler(this.moveDownBtn_Click);
      // 
      // moveUpBtn
      // 
      this.moveUpBtn.Location = new System.Drawing.Point(359, 7);
      this.moveUpBtn.Name = "moveUpBtn";
      this.moveUpBtn.Size = new System.Drawing.Size(134, 25);
      this.moveUpBtn.TabIndex = 3;
      this.moveUpBtn.Text = "Move up";
      this.moveUpBtn.UseVisualStyleBackColor = true;
      this.moveUpBtn.Click += new System.EventHandler(this.moveUpBtn_Click);
      // 
      // deleteBtn
      // 
      this.deleteBtn.Image = global::DriverManager.Properties.Resources.notes_minus;
      this.deleteBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.deleteBtn.Location = new System.Drawing.Point(169, 7);
      this.deleteBtn.Name = "deleteBtn";
      this.deleteBtn.Size = new System.Drawing.Size(150, 25);
      this.deleteBtn.TabIndex = 2;
      this.deleteBtn.Text = "Delete";
      this.deleteBtn.UseVisualStyleBackColor = true;
      this.deleteBtn.Click += new System.EventHandler(this.deleteBtn_Click);
      // 
      // addBtn
      // 
      this.addBtn.Image = global::DriverManager.Properties.Resources.notes_add;
      this.addBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
      this.addBtn.Location = new System.Drawing.Point(11, 7);
      this.addBtn.Name = "addBtn";
      this.addBtn.Size = new System.Drawing.Size(150, 25);
      this.addBtn.TabIndex = 0;
      this.addBtn.Text = "Add";
      this.addBtn.UseVisualStyleBackColor = true;
      this.addBtn.Click += new System.EventHandler(this.addBtn_Click);
      // 
      // finishingNotesGrd
      // 
      this.finishingNotesGrd.AllowUserToAddRows = false;
      this.finishingNotesGrd.AllowUserToDeleteRows = false;
      this.finishingNotesGrd.AllowUserToResizeRows = false;
      this.finishingNotesGrd.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
      this.finishingNotesGrd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.finishingNotesGrd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.FinishNotePositionCol,
            this.FinishNoteTextCol,
            this.FinishNoteIdCol});
      this.finishingNotesGrd.Dock = System.Windows.Forms.DockStyle.Fill;
      this.finishingNotesGrd.Location = new System.Drawing.Point(3, 46);
      this.finishingNotesGrd.MultiSelect = false;
      this.finishingNotesGrd.Name = "finishingNotesGrd";
      this.finishingNotesGrd.RowHeadersVisible = false;
      this.finishingNotesGrd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      this.finishingNotesGrd.Size = new System.Drawing.Size(1106, 357);
      this.finishingNotesGrd.TabIndex = 3;
      this.finishingNotesGrd.SelectionChanged += new System.EventHandler(this.finishingNotesGrd_SelectionChanged);
      // 
      // FinishNotePositionCol
      // 
      this.FinishNotePositionCol.DataPropertyName = "Position";
      dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle1.BackColor = System.Drawing.Color.LightGray;
      dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.FinishNotePositionCol.DefaultCellStyle = dataGridViewCellStyle1;
      this.FinishNotePositionCol.FillWeight = 1F;
      this.FinishNotePositionCol.HeaderText = "Position";
      this.FinishNotePositionCol.Name = "FinishNotePositionCol";
      this.FinishNotePositionCol.ReadOnly = true;
      this.FinishNotePositionCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      // 
      // FinishNoteTextCol
      // 
      this.FinishNoteTextCol.DataPropertyName = "Text";
      this.FinishNoteTextCol.FillWeight = 9F;
      this.FinishNoteTextCol.HeaderText = "Note";
      this.FinishNoteTextCol.Name = "FinishNoteTextCol";
      this.FinishNoteTextCol.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      // 
      // FinishNoteIdCol
      // 
      this.FinishNoteIdCol.DataPropertyName = "Id";
      this.FinishNoteIdCol.FillWeight = 1F;
      this.FinishNoteIdCol.HeaderText = "ID";
      this.FinishNoteIdCol.Name = "FinishNoteIdCol";
      this.FinishNoteIdCol.Visible = false;
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.DataPropertyName = "Position";
      dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
      dataGridViewCellStyle2.BackColor = System.Drawing.Color.LightGray;
      dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle2;
      this.dataGridViewTextBoxColumn1.FillWeight = 1F;
      this.dataGridViewTextBoxColumn1.HeaderText = "Position";
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      this.dataGridViewTextBoxColumn1.Width = 82;
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.DataPropertyName = "Text";
      this.dataGridViewTextBoxColumn2.FillWeight = 9F;
      this.dataGridViewTextBoxColumn2.HeaderText = "Note";
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
      this.dataGridViewTextBoxColumn2.Width = 739;
      // 
      // dataGridViewTextBoxColumn3
      // 
      this.dataGridViewTextBoxColumn3.DataPropertyName = "Id";
      this.dataGridViewTextBoxColumn3.FillWeight = 1F;
      this.dataGridViewTextBoxColumn3.HeaderText = "ID";
      this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
      this.dataGridViewTextBoxColumn3.Visible = false;
      // 
      // ManageNotesFrm
      // 
      this.AcceptButton = this.saveBtn;
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.cancelBtn;
      this.ClientSize = new System.Drawing.Size(1126, 487);
      this.Controls.Add(this.pagesTbc);
      this.Controls.Add(this.footerPnl);
      this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
      this.Name = "ManageNotesFrm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "ManageNotes";
      this.footerPnl.ResumeLayout(false);
      this.pagesTbc.ResumeLayout(false);
      this.eventFinishNoteTbs.ResumeLayout(false);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.headerPnl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.finishingNotesGrd)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion

    private System.Windows.Forms.Panel footerPnl;
    private System.Windows.Forms.Button saveBtn;
    private System.Windows.Forms.Button cancelBtn;
    private System.Windows.Forms.TabControl pagesTbc;
    private System.Windows.Forms.TabPage eventFinishNoteTbs;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.Panel headerPnl;
    private System.Windows.Forms.Button deleteBtn;
    private System.Windows.Forms.Button addBtn;
    private System.Windows.Forms.DataGridView finishingNotesGrd;
    private System.Windows.Forms.Button moveDownBtn;
    private System.Windows.Forms.Button moveUpBtn;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private System.Windows.Forms.DataGridViewTextBoxColumn FinishNotePositionCol;
    private System.Windows.Forms.DataGridViewTextBoxColumn FinishNoteTextCol;
    private System.Windows.Forms.DataGridViewTextBoxColumn FinishNoteIdCol;
  }
}
