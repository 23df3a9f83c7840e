namespace DriverManager
{
    partial class EditDriverFrm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.MainTlp = new System.Windows.Forms.TableLayoutPanel();
            this.ActiveChk = new System.Windows.Forms.CheckBox();
            this.nameLab = new System.Windows.Forms.Label();
            this.passwordLab = new System.Windows.Forms.Label();
            this.zonesGrd = new System.Windows.Forms.DataGridView();
            this.ZoneSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.saveBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.nameEdt = new System.Windows.Forms.TextBox();
            this.passwordEdt = new System.Windows.Forms.TextBox();
            this.regionsGrd = new System.Windows.Forms.DataGridView();
            this.RegionSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.objectNrLab = new System.Windows.Forms.Label();
            this.objectNrEdt = new System.Windows.Forms.TextBox();
            this.driverObjNumberHelperLab = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZoneName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ZoneId = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RegionName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.RegionID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.MainTlp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zonesGrd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.regionsGrd)).BeginInit();
            this.SuspendLayout();
            // 
            // MainTlp
            // 
            this.MainTlp.ColumnCount = 4;
            this.MainTlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MainTlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MainTlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MainTlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.MainTlp.Controls.Add(this.ActiveChk, 1, 3);
            this.MainTlp.Controls.Add(this.nameLab, 0, 0);
            this.MainTlp.Controls.Add(this.passwordLab, 0, 1);
            this.MainTlp.Controls.Add(this.zonesGrd, 0, 4);
            this.MainTlp.Controls.Add(this.saveBtn, 1, 6);
            this.MainTlp.Controls.Add(this.cancelBtn, 2, 6);
            this.MainTlp.Controls.Add(this.nameEdt, 1, 0);
            this.MainTlp.Controls.Add(this.passwordEdt, 1, 1);
            this.MainTlp.Controls.Add(this.regionsGrd, 2, 4);
            this.MainTlp.Controls.Add(this.objectNrLab, 0, 2);
            this.MainTlp.Controls.Add(this.objectNrEdt, 1, 2);
            this.MainTlp.Controls.Add(this.driverObjNumberHelperLab, 3, 2);
            this.MainTlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainTlp.Location = new System.Drawing.Point(0, 0);
            this.MainTlp.Name = "MainTlp";
            this.MainTlp.RowCount = 7;
            this.MainTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.MainTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.MainTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.MainTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.MainTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.MainTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 27F));
            this.MainTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 43F));
            this.MainTlp.Size = new System.Drawing.Size(767, 436);
            this.MainTlp.TabIndex = 0;
            // 
            // ActiveChk
            // 
            this.ActiveChk.AutoSize = true;
            this.MainTlp.SetColumnSpan(this.ActiveChk, 2);
            this.ActiveChk.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ActiveChk.Location = new System.Drawing.Point(205, 132);
            this.ActiveChk.Margin = new System.Windows.Forms.Padding(14, 3, 3, 3);
            this.ActiveChk.Name = "ActiveChk";
            this.ActiveChk.Size = new System.Drawing.Size(365, 37);
            this.ActiveChk.TabIndex = 8;
            this.ActiveChk.Text = "Active";
            this.ActiveChk.UseVisualStyleBackColor = true;
            // 
            // nameLab
            // 
            this.nameLab.AutoSize = true;
            this.nameLab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.nameLab.Location = new System.Drawing.Point(0, 0);
            this.nameLab.Margin = new System.Windows.Forms.Padding(0);
            this.nameLab.Name = "nameLab";
            this.nameLab.Size = new System.Drawing.Size(191, 43);
            this.nameLab.TabIndex = 0;
            this.nameLab.Text = "Name";
            this.nameLab.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // passwordLab
            // 
            this.passwordLab.AutoSize = true;
            this.passwordLab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.passwordLab.Location = new System.Drawing.Point(0, 43);
            this.passwordLab.Margin = new System.Windows.Forms.Padding(0);
            this.passwordLab.Name = "passwordLab";
            this.passwordLab.Size = new System.Drawing.Size(191, 43);
            this.passwordLab.TabIndex = 1;
            this.passwordLab.Text = "Password";
            this.passwordLab.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // zonesGrd
            // 
            this.zonesGrd.AllowUserToAddRows = false;
            this.zonesGrd.AllowUserToDeleteRows = false;
            this.zonesGrd.AllowUserToResizeColumns = false;
            this.zonesGrd.AllowUserToResizeRows = false;
            this.zonesGrd.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.zonesGrd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.zonesGrd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.zonesGrd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ZoneSelected,
            this.ZoneName,
            this.ZoneId});
            this.MainTlp.SetColumnSpan(this.zonesGrd, 2);
            this.zonesGrd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zonesGrd.Location = new System.Drawing.Point(14, 172);
            this.zonesGrd.Margin = new System.Windows.Forms.Padding(14, 0, 14, 0);
            this.zonesGrd.MultiSelect = false;
            this.zonesGrd.Name = "zonesGrd";
            this.zonesGrd.RowHeadersVisible = false;
            this.zonesGrd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.zonesGrd.Size = new System.Drawing.Size(354, 194);
            this.zonesGrd.TabIndex = 3;
            // 
            // ZoneSelected
            // 
            this.ZoneSelected.DataPropertyName = "Selected";
            this.ZoneSelected.FillWeight = 1F;
            this.ZoneSelected.HeaderText = "";
            this.ZoneSelected.Name = "ZoneSelected";
            this.ZoneSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ZoneSelected.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // saveBtn
            // 
            this.saveBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.saveBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.saveBtn.Image = global::DriverManager.Properties.Resources.save;
            this.saveBtn.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveBtn.Location = new System.Drawing.Point(207, 400);
            this.saveBtn.Margin = new System.Windows.Forms.Padding(16, 7, 2, 7);
            this.saveBtn.Name = "saveBtn";
            this.saveBtn.Size = new System.Drawing.Size(173, 29);
            this.saveBtn.TabIndex = 5;
            this.saveBtn.Text = "Save";
            this.saveBtn.UseVisualStyleBackColor = true;
            this.saveBtn.Click += new System.EventHandler(this.saveBtn_Click);
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cancelBtn.Location = new System.Drawing.Point(384, 400);
            this.cancelBtn.Margin = new System.Windows.Forms.Padding(2, 7, 16, 7);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(173, 29);
            this.cancelBtn.TabIndex = 6;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            this.cancelBtn.Click += new System.EventHandler(this.cancelBtn_Click);
            // 
            // nameEdt
            // 
            this.nameEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MainTlp.SetColumnSpan(this.nameEdt, 2);
            this.nameEdt.Location = new System.Drawing.Point(198, 10);
            this.nameEdt.Margin = new System.Windows.Forms.Padding(7, 3, 14, 3);
            this.nameEdt.MaxLength = 50;
            this.nameEdt.Name = "nameEdt";
            this.nameEdt.Size = new System.Drawing.Size(361, 22);
            this.nameEdt.TabIndex = 0;
            this.nameEdt.WordWrap = false;
            // 
            // passwordEdt
            // 
            this.passwordEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MainTlp.SetColumnSpan(this.passwordEdt, 2);
            this.passwordEdt.Location = new System.Drawing.Point(198, 53);
            this.passwordEdt.Margin = new System.Windows.Forms.Padding(7, 3, 14, 3);
            this.passwordEdt.MaxLength = 20;
            this.passwordEdt.Name = "passwordEdt";
            this.passwordEdt.PasswordChar = '*';
            this.passwordEdt.Size = new System.Drawing.Size(361, 22);
            this.passwordEdt.TabIndex = 1;
            // 
            // regionsGrd
            // 
            this.regionsGrd.AllowUserToAddRows = false;
            this.regionsGrd.AllowUserToDeleteRows = false;
            this.regionsGrd.AllowUserToResizeColumns = false;
            this.regionsGrd.AllowUserToResizeRows = false;
            this.regionsGrd.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.regionsGrd.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.regionsGrd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.regionsGrd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.RegionSelected,
            this.RegionName,
            this.RegionID});
            this.MainTlp.SetColumnSpan(this.regionsGrd, 2);
            this.regionsGrd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.regionsGrd.Location = new System.Drawing.Point(396, 172);
            this.regionsGrd.Margin = new System.Windows.Forms.Padding(14, 0, 14, 0);
            this.regionsGrd.MultiSelect = false;
            this.regionsGrd.Name = "regionsGrd";
            this.regionsGrd.RowHeadersVisible = false;
            this.regionsGrd.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.regionsGrd.Size = new System.Drawing.Size(357, 194);
            this.regionsGrd.TabIndex = 7;
            // 
            // RegionSelected
            // 
            this.RegionSelected.DataPropertyName = "Selected";
            this.RegionSelected.FalseValue = "False";
            this.RegionSelected.FillWeight = 1F;
            this.RegionSelected.HeaderText = "";
            this.RegionSelected.Name = "RegionSelected";
            this.RegionSelected.TrueValue = "True";
            // 
            // objectNrLab
            // 
            this.objectNrLab.AutoSize = true;
            this.objectNrLab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.objectNrLab.Location = new System.Drawing.Point(0, 86);
            this.objectNrLab.Margin = new System.Windows.Forms.Padding(0);
            this.objectNrLab.Name = "objectNrLab";
            this.objectNrLab.Size = new System.Drawing.Size(191, 43);
            this.objectNrLab.TabIndex = 9;
            this.objectNrLab.Text = "Object";
            this.objectNrLab.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // objectNrEdt
            // 
            this.objectNrEdt.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.MainTlp.SetColumnSpan(this.objectNrEdt, 2);
            this.objectNrEdt.Location = new System.Drawing.Point(198, 96);
            this.objectNrEdt.Margin = new System.Windows.Forms.Padding(7, 3, 14, 3);
            this.objectNrEdt.MaxLength = 14;
            this.objectNrEdt.Name = "objectNrEdt";
            this.objectNrEdt.Size = new System.Drawing.Size(361, 22);
            this.objectNrEdt.TabIndex = 10;
            // 
            // driverObjNumberHelperLab
            // 
            this.driverObjNumberHelperLab.AutoSize = true;
            this.driverObjNumberHelperLab.Location = new System.Drawing.Point(573, 101);
            this.driverObjNumberHelperLab.Margin = new System.Windows.Forms.Padding(0, 15, 3, 0);
            this.driverObjNumberHelperLab.Name = "driverObjNumberHelperLab";
            this.driverObjNumberHelperLab.Size = new System.Drawing.Size(107, 14);
            this.driverObjNumberHelperLab.TabIndex = 11;
            this.driverObjNumberHelperLab.Text = "(eg. 12-3-4567)";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn1.FillWeight = 7F;
            this.dataGridViewTextBoxColumn1.HeaderText = "Zone";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Width = 246;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn2.FillWeight = 1F;
            this.dataGridViewTextBoxColumn2.HeaderText = "ID";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.Visible = false;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.DataPropertyName = "Name";
            this.dataGridViewTextBoxColumn3.FillWeight = 7F;
            this.dataGridViewTextBoxColumn3.HeaderText = "Region";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.Width = 310;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ID";
            this.dataGridViewTextBoxColumn4.FillWeight = 1F;
            this.dataGridViewTextBoxColumn4.HeaderText = "ID";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.Visible = false;
            // 
            // ZoneName
            // 
            this.ZoneName.DataPropertyName = "Name";
            this.ZoneName.FillWeight = 7F;
            this.ZoneName.HeaderText = "Zone";
            this.ZoneName.Name = "ZoneName";
            this.ZoneName.ReadOnly = true;
            // 
            // ZoneId
            // 
            this.ZoneId.DataPropertyName = "ID";
            this.ZoneId.FillWeight = 1F;
            this.ZoneId.HeaderText = "ID";
            this.ZoneId.Name = "ZoneId";
            this.ZoneId.ReadOnly = true;
            this.ZoneId.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.ZoneId.Visible = false;
            // 
            // RegionName
            // 
            this.RegionName.DataPropertyName = "Name";
            this.RegionName.FillWeight = 7F;
            this.RegionName.HeaderText = "Region";
            this.RegionName.Name = "RegionName";
            // 
            // RegionID
            // 
            this.RegionID.DataPropertyName = "ID";
            this.RegionID.FillWeight = 1F;
            this.RegionID.HeaderText = "ID";
            this.RegionID.Name = "RegionID";
            this.RegionID.Visible = false;
            // 
            // EditDriverFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(767, 436);
            this.Controls.Add(this.MainTlp);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1080, 1074);
            this.MinimumSize = new System.Drawing.Size(422, 428);
            this.Name = "EditDriverFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Driver";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.EditDriverFrm_FormClosing);
            this.MainTlp.ResumeLayout(false);
            this.MainTlp.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.zonesGrd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.regionsGrd)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel MainTlp;
        private System.Windows.Forms.CheckBox ActiveChk;
        private System.Windows.Forms.Label nameLab;
        private System.Windows.Forms.Label passwordLab;
        private System.Windows.Forms.DataGridView zonesGrd;
        private System.Windows.Forms.Button saveBtn;
        private System.Windows.Forms.Button cancelBtn;
        private System.Windows.Forms.TextBox nameEdt;
        private System.Windows.Forms.TextBox passwordEdt;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ZoneSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZoneName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ZoneId;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridView regionsGrd;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn RegionSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn RegionName;
        private System.Windows.Forms.DataGridViewTextBoxColumn RegionID;
        private System.Windows.Forms.Label objectNrLab;
        private System.Windows.Forms.TextBox objectNrEdt;
        private System.Windows.Forms.Label driverObjNumberHelperLab;
    }
}
