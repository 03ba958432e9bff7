namespace Zaplati
{
	partial class FrmLog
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

		private void InitializeComponent()
		{
			this.lbLogDay = new System.Windows.Forms.ListBox();
			this.eLog = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// lbLogDay
			// 
			this.lbLogDay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.lbLogDay.FormattingEnabled = true;
			this.lbLogDay.Location = new System.Drawing.Point(12, 12);
			this.lbLogDay.Name = "lbLogDay";
			this.lbLogDay.Size = new System.Drawing.Size(94, 550);
			this.lbLogDay.TabIndex = 0;
			this.lbLogDay.SelectedIndexChanged += new System.EventHandler(this.lbLogDay_SelectedIndexChanged);
			// 
			// eLog
			// 
			this.eLog.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.eLog.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.eLog.Location = new System.Drawing.Point(112, 12);
			this.eLog.Name = "eLog";
			this.eLog.ReadOnly = true;
			this.eLog.Size = new System.Drawing.Size(768, 550);
			this.eLog.TabIndex = 1;
			this.eLog.Text = "";
			// 
			// FrmLog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(892, 571);
			this.Controls.Add(this.eLog);
			this.Controls.Add(this.lbLogDay);
			this.Name = "FrmLog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "История на кадрова информация";
			this.Load += new System.EventHandler(this.FrmLog_Load);
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.ListBox lbLogDay;
		private System.Windows.Forms.RichTextBox eLog;
	}
}
