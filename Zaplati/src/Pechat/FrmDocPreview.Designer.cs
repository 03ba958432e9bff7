namespace Zaplati.Pechat
{
	partial class FrmDocPreview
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
			this.eDocument = new System.Windows.Forms.RichTextBox();
			this.bOpen = new System.Windows.Forms.Button();
			this.lbEncodings = new System.Windows.Forms.ListBox();
			this.bCancel = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label3;
			label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new System.Drawing.Point(389, 3);
			label3.Name = "label1";
			label3.Size = new System.Drawing.Size(56, 13);
			label3.TabIndex = 2;
			label3.Text = "Кодиране";
			// 
			// eDocument
			// 
			this.eDocument.BackColor = System.Drawing.SystemColors.Window;
			this.eDocument.DetectUrls = false;
			this.eDocument.Dock = System.Windows.Forms.DockStyle.Left;
			this.eDocument.Font = new System.Drawing.Font("Courier New", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.eDocument.Location = new System.Drawing.Point(0, 0);
			this.eDocument.Name = "eDocument";
			this.eDocument.ReadOnly = true;
			this.eDocument.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Horizontal;
			this.eDocument.Size = new System.Drawing.Size(380, 331);
			this.eDocument.TabIndex = 0;
			this.eDocument.Text = "";
			this.eDocument.WordWrap = false;
			// 
			// bOpen
			// 
			this.bOpen.Location = new System.Drawing.Point(392, 199);
			this.bOpen.Name = "bOpen";
			this.bOpen.Size = new System.Drawing.Size(120, 23);
			this.bOpen.TabIndex = 2;
			this.bOpen.Text = "Отвори файл";
			this.bOpen.UseVisualStyleBackColor = true;
			this.bOpen.Click += new System.EventHandler(this.bOpen_Click);
			// 
			// lbEncodings
			// 
			this.lbEncodings.FormattingEnabled = true;
			this.lbEncodings.Items.AddRange(new object[] {
            "Default",
            "Cyrillic (Windows)",
            "Cyrillic (DOS)",
            "Cyrillic (ISO)",
            "Cyrillic (KOI8-R)",
            "Cyrillic (KOI8-U)",
            "Cyrillic (Mac)",
            "ASCII",
            "Unicode (UTF-7)",
            "Unicode (UTF-8)"});
			this.lbEncodings.Location = new System.Drawing.Point(392, 19);
			this.lbEncodings.Name = "lbEncodings";
			this.lbEncodings.Size = new System.Drawing.Size(120, 173);
			this.lbEncodings.TabIndex = 1;
			this.lbEncodings.SelectedIndexChanged += new System.EventHandler(this.lbEncodings_SelectedIndexChanged);
			// 
			// bCancel
			// 
			this.bCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bCancel.Location = new System.Drawing.Point(437, 296);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 3;
			this.bCancel.Text = "Затвори";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// FrmDocPreview
			// 
			this.AcceptButton = this.bOpen;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bCancel;
			this.ClientSize = new System.Drawing.Size(524, 331);
			this.Controls.Add(this.bCancel);
			this.Controls.Add(this.lbEncodings);
			this.Controls.Add(label3);
			this.Controls.Add(this.bOpen);
			this.Controls.Add(this.eDocument);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmDocPreview";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmDocPreview";
			this.Load += new System.EventHandler(this.FrmDocPreview_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.RichTextBox eDocument;
		private System.Windows.Forms.Button bOpen;
		private System.Windows.Forms.ListBox lbEncodings;
		private System.Windows.Forms.Button bCancel;
	}
}
