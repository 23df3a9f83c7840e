namespace DriverManager
{
    partial class UserMessageItem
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.showBtn = new System.Windows.Forms.Button();
            this.infoLab = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.dateImg = new System.Windows.Forms.PictureBox();
            this.dateLab = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.timeLab = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateImg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 66F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.showBtn, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.infoLab, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 1, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(226, 43);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(226, 1276);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // showBtn
            // 
            this.showBtn.Dock = System.Windows.Forms.DockStyle.Fill;
            this.showBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.showBtn.Location = new System.Drawing.Point(2, 0);
            this.showBtn.Margin = new System.Windows.Forms.Padding(2, 0, 0, 0);
            this.showBtn.Name = "showBtn";
            this.tableLayoutPanel1.SetRowSpan(this.showBtn, 2);
            this.showBtn.Size = new System.Drawing.Size(64, 1276);
            this.showBtn.TabIndex = 0;
            this.showBtn.Text = "Show";
            this.showBtn.UseVisualStyleBackColor = true;
            this.showBtn.Click += new System.EventHandler(this.showBtn_Click);
            // 
            // infoLab
            // 
            this.infoLab.AutoSize = true;
            this.infoLab.Dock = System.Windows.Forms.DockStyle.Top;
            this.infoLab.Location = new System.Drawing.Point(73, 638);
            this.infoLab.Margin = new System.Windows.Forms.Padding(7, 0, 3, 0);
            this.infoLab.Name = "infoLab";
            this.infoLab.Size = new System.Drawing.Size(150, 14);
            this.infoLab.TabIndex = 1;
            this.infoLab.Text = "Info";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.dateImg);
            this.flowLayoutPanel1.Controls.Add(this.dateLab);
            this.flowLayoutPanel1.Controls.Add(this.pictureBox1);
            this.flowLayoutPanel1.Controls.Add(this.timeLab);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(69, 618);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(154, 17);
            this.flowLayoutPanel1.TabIndex = 2;
            // 
            // dateImg
            // 
            this.dateImg.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dateImg.ErrorImage = global::DriverManager.Properties.Resources.x_office_calendar;
            this.dateImg.Image = global::DriverManager.Properties.Resources.x_office_calendar;
            this.dateImg.InitialImage = global::DriverManager.Properties.Resources.x_office_calendar;
            this.dateImg.Location = new System.Drawing.Point(0, 0);
            this.dateImg.Margin = new System.Windows.Forms.Padding(0);
            this.dateImg.Name = "dateImg";
            this.dateImg.Size = new System.Drawing.Size(22, 17);
            this.dateImg.TabIndex = 2;
            this.dateImg.TabStop = false;
            // 
            // dateLab
            // 
            this.dateLab.AutoSize = true;
            this.dateLab.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.dateLab.Location = new System.Drawing.Point(22, 3);
            this.dateLab.Margin = new System.Windows.Forms.Padding(0);
            this.dateLab.Name = "dateLab";
            this.dateLab.Size = new System.Drawing.Size(37, 14);
            this.dateLab.TabIndex = 0;
            this.dateLab.Text = "Date";
            this.dateLab.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = global::DriverManager.Properties.Resources.clock_green;
            this.pictureBox1.Location = new System.Drawing.Point(66, 0);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(7, 0, 0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(22, 17);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            // 
            // timeLab
            // 
            this.timeLab.AutoSize = true;
            this.timeLab.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.timeLab.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.timeLab.ImageKey = "(none)";
            this.timeLab.Location = new System.Drawing.Point(88, 3);
            this.timeLab.Margin = new System.Windows.Forms.Padding(0);
            this.timeLab.Name = "timeLab";
            this.timeLab.Size = new System.Drawing.Size(36, 14);
            this.timeLab.TabIndex = 1;
            this.timeLab.Text = "Time";
            this.timeLab.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // UserMessageItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.Name = "UserMessageItem";
            this.Size = new System.Drawing.Size(226, 1276);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dateImg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button showBtn;
        private System.Windows.Forms.Label infoLab;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Label dateLab;
        private System.Windows.Forms.Label timeLab;
        private System.Windows.Forms.PictureBox dateImg;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
