namespace DriverManager.Controls
{
    partial class TextWithIconButton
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
            this.Text = new System.Windows.Forms.Label();
            this.buttonImg = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.buttonImg)).BeginInit();
            this.SuspendLayout();
            // 
            // Text
            // 
            this.Text.AutoSize = true;
            this.Text.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Text.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.Text.Location = new System.Drawing.Point(24, 0);
            this.Text.Name = "Text";
            this.Text.Padding = new System.Windows.Forms.Padding(3, 2, 0, 0);
            this.Text.Size = new System.Drawing.Size(54, 17);
            this.Text.TabIndex = 1;
            this.Text.Text = "Zone 1";
            this.Text.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Text.DoubleClick += new System.EventHandler(this.Text_DoubleClick);
            // 
            // buttonImg
            // 
            this.buttonImg.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonImg.Image = global::DriverManager.Properties.Resources.circle_blue__1_;
            this.buttonImg.Location = new System.Drawing.Point(0, 0);
            this.buttonImg.Name = "buttonImg";
            this.buttonImg.Size = new System.Drawing.Size(24, 18);
            this.buttonImg.TabIndex = 0;
            this.buttonImg.TabStop = false;
            // 
            // TextWithIconButton
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.Text);
            this.Controls.Add(this.buttonImg);
            this.Name = "TextWithIconButton";
            this.Size = new System.Drawing.Size(290, 18);
            this.Load += new System.EventHandler(this.TextWithIconButton_Load);
            ((System.ComponentModel.ISupportInitialize)(this.buttonImg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox buttonImg;
    }
}
