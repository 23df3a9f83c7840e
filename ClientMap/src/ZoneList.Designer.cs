namespace ClientMap
{
    partial class ZoneList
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.zoneListLst = new System.Windows.Forms.CheckedListBox();
            this.SuspendLayout();
            // 
            // zoneListLst
            // 
            this.zoneListLst.Dock = System.Windows.Forms.DockStyle.Fill;
            this.zoneListLst.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.zoneListLst.FormattingEnabled = true;
            this.zoneListLst.Location = new System.Drawing.Point(0, 0);
            this.zoneListLst.Name = "zoneListLst";
            this.zoneListLst.Size = new System.Drawing.Size(311, 99);
            this.zoneListLst.TabIndex = 0;
            // 
            // ZoneList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.zoneListLst);
            this.Name = "ZoneList";
            this.Size = new System.Drawing.Size(311, 99);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.CheckedListBox zoneListLst;
    }
}
