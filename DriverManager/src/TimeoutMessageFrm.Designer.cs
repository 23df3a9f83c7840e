using System;

namespace DriverManager {
    partial class TimeoutMessageFrm {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent() {
            this.messageTextLab = new System.Windows.Forms.Label();
            this.messageHolderTlp = new System.Windows.Forms.TableLayoutPanel();
            this.okBtn = new System.Windows.Forms.Button();
            this.footerPnl.SuspendLayout();
            this.contentPnl.SuspendLayout();
            this.messageHolderTlp.SuspendLayout();
            this.SuspendLayout();
            // 
            // hideBtn
            // 
            this.hideBtn.Location = new System.Drawing.Point(571, 5);
            this.hideBtn.Margin = new System.Windows.Forms.Padding(7, 5, 7, 5);
            this.hideBtn.Size = new System.Drawing.Size(274, 38);
            this.hideBtn.Click += new System.EventHandler(this.hideBtn_Click_1);
            // 
            // footerPnl
            // 
            this.footerPnl.Controls.Add(this.okBtn);
            this.footerPnl.Location = new System.Drawing.Point(0, 182);
            this.footerPnl.Padding = new System.Windows.Forms.Padding(7, 5, 7, 5);
            this.footerPnl.Size = new System.Drawing.Size(852, 48);
            this.footerPnl.Controls.SetChildIndex(this.hideBtn, 0);
            this.footerPnl.Controls.SetChildIndex(this.okBtn, 0);
            // 
            // contentPnl
            // 
            this.contentPnl.Controls.Add(this.messageHolderTlp);
            this.contentPnl.Location = new System.Drawing.Point(0, 65);
            this.contentPnl.Margin = new System.Windows.Forms.Padding(14, 11, 14, 11);
            this.contentPnl.Size = new System.Drawing.Size(852, 117);
            // 
            // messageTextLab
            // 
            this.messageTextLab.AutoSize = true;
            this.messageTextLab.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.messageTextLab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageTextLab.Font = new System.Drawing.Font("Verdana", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.messageTextLab.Location = new System.Drawing.Point(3, 3);
            this.messageTextLab.Margin = new System.Windows.Forms.Padding(3);
            this.messageTextLab.Name = "messageTextLab";
            this.messageTextLab.Size = new System.Drawing.Size(846, 111);
            this.messageTextLab.TabIndex = 0;
            this.messageTextLab.Text = "Message";
            this.messageTextLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // messageHolderTlp
            // 
            this.messageHolderTlp.ColumnCount = 1;
            this.messageHolderTlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.messageHolderTlp.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 26F));
            this.messageHolderTlp.Controls.Add(this.messageTextLab, 0, 0);
            this.messageHolderTlp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.messageHolderTlp.Location = new System.Drawing.Point(0, 0);
            this.messageHolderTlp.Name = "messageHolderTlp";
            this.messageHolderTlp.RowCount = 1;
            this.messageHolderTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.messageHolderTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 116F));
            this.messageHolderTlp.Size = new System.Drawing.Size(852, 117);
            this.messageHolderTlp.TabIndex = 1;
            // 
            // okBtn
            // 
            this.okBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.okBtn.Location = new System.Drawing.Point(7, 5);
            this.okBtn.Name = "okBtn";
            this.okBtn.Size = new System.Drawing.Size(271, 38);
            this.okBtn.TabIndex = 6;
            this.okBtn.Text = "OK";
            this.okBtn.UseVisualStyleBackColor = true;
            this.okBtn.Click += new System.EventHandler(this.okBtn_Click);
            // 
            // TimeoutMessageFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.ClientSize = new System.Drawing.Size(854, 232);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TimeoutMessageFrm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "State timeout";
            this.TopMost = true;
            this.footerPnl.ResumeLayout(false);
            this.contentPnl.ResumeLayout(false);
            this.messageHolderTlp.ResumeLayout(false);
            this.messageHolderTlp.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.Label messageTextLab;
        private System.Windows.Forms.TableLayoutPanel messageHolderTlp;
        private System.Windows.Forms.Button okBtn;
    }
}
