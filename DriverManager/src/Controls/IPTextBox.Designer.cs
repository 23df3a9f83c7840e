namespace DriverManager.Controls
{
    partial class IPTextBox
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IPTextBox));
            this.ipBox = new System.Windows.Forms.TextBox();
            this.validationImages = new System.Windows.Forms.ImageList(this.components);
            this.validationImage = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.validationImage)).BeginInit();
            this.SuspendLayout();
            // 
            // ipBox
            // 
            this.ipBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.ipBox.Location = new System.Drawing.Point(0, 0);
            this.ipBox.Margin = new System.Windows.Forms.Padding(0);
            this.ipBox.Name = "ipBox";
            this.ipBox.Size = new System.Drawing.Size(169, 20);
            this.ipBox.TabIndex = 0;
            this.ipBox.TextChanged += new System.EventHandler(this.ipBox_TextChanged);
            this.ipBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ipBox_KeyPress);
            // 
            // validationImages
            // 
            this.validationImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("validationImages.ImageStream")));
            this.validationImages.TransparentColor = System.Drawing.Color.Transparent;
            this.validationImages.Images.SetKeyName(0, "green.png");
            this.validationImages.Images.SetKeyName(1, "red.png");
            // 
            // validationImage
            // 
            this.validationImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.validationImage.Location = new System.Drawing.Point(172, 0);
            this.validationImage.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.validationImage.Name = "validationImage";
            this.validationImage.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.validationImage.Size = new System.Drawing.Size(16, 20);
            this.validationImage.TabIndex = 1;
            this.validationImage.TabStop = false;
            // 
            // IPTextBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.validationImage);
            this.Controls.Add(this.ipBox);
            this.Name = "IPTextBox";
            this.Size = new System.Drawing.Size(188, 20);
            ((System.ComponentModel.ISupportInitialize)(this.validationImage)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox ipBox;
        private System.Windows.Forms.ImageList validationImages;
        private System.Windows.Forms.PictureBox validationImage;
    }
}
