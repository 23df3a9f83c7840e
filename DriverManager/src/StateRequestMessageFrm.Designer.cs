using System;

namespace DriverManager
{
    partial class StateRequestMessageFrm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.messageHolderTlp = new System.Windows.Forms.TableLayoutPanel();
            this.messageTextLab = new System.Windows.Forms.Label();
            this.allowBtn = new System.Windows.Forms.Button();
            this.denyBtn = new System.Windows.Forms.Button();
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
            this.footerPnl.Controls.Add(this.denyBtn);
            this.footerPnl.Controls.Add(this.allowBtn);
            this.footerPnl.Location = new System.Drawing.Point(0, 241);
            this.footerPnl.Padding = new System.Windows.Forms.Padding(7, 5, 7, 5);
            this.footerPnl.Size = new System.Drawing.Size(852, 48);
            this.footerPnl.Controls.SetChildIndex(this.hideBtn, 0);
            this.footerPnl.Controls.SetChildIndex(this.allowBtn, 0);
            this.footerPnl.Controls.SetChildIndex(this.denyBtn, 0);
            // 
            // contentPnl
            // 
            this.contentPnl.Controls.Add(this.messageHolderTlp);
            this.contentPnl.Location = new System.Drawing.Point(0, 65);
            this.contentPnl.Margin = new System.Windows.Forms.Padding(14, 11, 14, 11);
            this.contentPnl.Size = new System.Drawing.Size(852, 176);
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
            this.messageHolderTlp.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 176F));
            this.messageHolderTlp.Size = new System.Drawing.Size(852, 176);
            this.messageHolderTlp.TabIndex = 2;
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
            this.messageTextLab.Size = new System.Drawing.Size(846, 170);
            this.messageTextLab.TabIndex = 0;
            this.messageTextLab.Text = "Message";
            this.messageTextLab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // allowBtn
            // 
            this.allowBtn.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.allowBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.allowBtn.Location = new System.Drawing.Point(7, 5);
            this.allowBtn.Name = "allowBtn";
            this.allowBtn.Size = new System.Drawing.Size(162, 38);
            this.allowBtn.TabIndex = 6;
            this.allowBtn.Text = "Allow";
            this.allowBtn.UseVisualStyleBackColor = true;
            this.allowBtn.Click += new System.EventHandler(this.allowBtn_Click);
            // 
            // denyBtn
            // 
            this.denyBtn.DialogResult = System.Windows.Forms.DialogResult.No;
            this.denyBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this.denyBtn.Location = new System.Drawing.Point(169, 5);
            this.denyBtn.Margin = new System.Windows.Forms.Padding(7, 3, 3, 3);
            this.denyBtn.Name = "denyBtn";
            this.denyBtn.Size = new System.Drawing.Size(162, 38);
            this.denyBtn.TabIndex = 7;
            this.denyBtn.Text = "Deny";
            this.denyBtn.UseVisualStyleBackColor = true;
            this.denyBtn.Click += new System.EventHandler(this.denyBtn_Click);
            // 
            // StateRequestMessageFrm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.ClientSize = new System.Drawing.Size(854, 291);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(186)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "StateRequestMessageFrm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.footerPnl.ResumeLayout(false);
            this.contentPnl.ResumeLayout(false);
            this.messageHolderTlp.ResumeLayout(false);
            this.messageHolderTlp.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.TableLayoutPanel messageHolderTlp;
        private System.Windows.Forms.Label messageTextLab;
        private System.Windows.Forms.Button allowBtn;
        private System.Windows.Forms.Button denyBtn;
    }
}
