namespace ClientMap
{
    partial class NewZoneNameFrm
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
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
            this.enterNewZoneNameLab = new System.Windows.Forms.Label();
            this.newZoneNameEdt = new System.Windows.Forms.TextBox();
            this.okBtn = new System.Windows.Forms.Button();
            this.cancelBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // enterNewZoneNameLab
            // 
            this.enterNewZoneNameLab.AutoSize = true;
            this.enterNewZoneNameLab.Font = new System.Drawing.Font("Verdana", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.enterNewZoneNameLab.Location = new System.Drawing.Point(24, 18);
            this.enterNewZoneNameLab.Name = "enterNewZoneNameLab";
            this.enterNewZoneNameLab.Size = new System.Drawing.Size(345, 18);
            this.enterNewZoneNameLab.TabIndex = 0;
            this.enterNewZoneNameLab.Text = "Specify name of the new dislocation zone";
            // 
            // newZoneNameEdt
            // 
            this.newZoneNameEdt.Location = new System.Drawing.Point(42, 58);
            this.newZoneNameEdt.Name = "newZoneNameEdt";
            this.newZoneNameEdt.Size = new System.Drawing.Size(438, 22);
            this.newZoneNameEdt.TabIndex = 1;
            // 
            // okBtn
            // 
            this.okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okBtn.Location = new System.Drawing.Point(141, 86);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(113, 26);
            this.okBtn.TabIndex = 2;
            this.okBtn.Text = "Ok";
            this.okBtn.UseVisualStyleBackColor = true;
            // 
            // cancelBtn
            // 
            this.cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelBtn.Location = new System.Drawing.Point(260, 86);
            this.cancelBtn.Name = "cancelBtn";
            this.cancelBtn.Size = new System.Drawing.Size(113, 26);
            this.cancelBtn.TabIndex = 3;
            this.cancelBtn.Text = "Cancel";
            this.cancelBtn.UseVisualStyleBackColor = true;
            // 
            // NewZoneNameFrm
            // 
            this.AcceptButton = this.okBtn;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.CancelButton = this.cancelBtn;
            this.ClientSize = new System.Drawing.Size(516, 119);
            this.Controls.Add(this.cancelBtn);
            this.Controls.Add(this.okBtn);
            this.Controls.Add(this.newZoneNameEdt);
            this.Controls.Add(this.enterNewZoneNameLab);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewZoneNameFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NewZoneName";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private System.Windows.Forms.Label enterNewZoneNameLab;
        private System.Windows.Forms.TextBox newZoneNameEdt;
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;
		#endregion
	}
}
