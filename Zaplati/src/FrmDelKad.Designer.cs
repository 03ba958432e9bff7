namespace Zaplati
{
	partial class FrmDelKad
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
			this.sFrom = new System.Windows.Forms.Label();
			this.sTo = new System.Windows.Forms.Label();
			this.bCancel = new System.Windows.Forms.Button();
			this.bErase = new System.Windows.Forms.Button();
			this.rbDel = new System.Windows.Forms.RadioButton();
			this.rbDelAll = new System.Windows.Forms.RadioButton();
			this.cbFrom = new System.Windows.Forms.ComboBox();
			this.cbTo = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// sFrom
			// 
			this.sFrom.AutoSize = true;
			this.sFrom.Location = new System.Drawing.Point(30, 38);
			this.sFrom.Name = "sFrom";
			this.sFrom.Size = new System.Drawing.Size(20, 13);
			this.sFrom.TabIndex = 6;
			this.sFrom.Text = "От";
			// 
			// sTo
			// 
			this.sTo.AutoSize = true;
			this.sTo.Location = new System.Drawing.Point(30, 65);
			this.sTo.Name = "sTo";
			this.sTo.Size = new System.Drawing.Size(22, 13);
			this.sTo.TabIndex = 7;
			this.sTo.Text = "До";
			// 
			// bCancel
			// 
			this.bCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bCancel.Location = new System.Drawing.Point(211, 115);
			this.bCancel.Name = "bCancel";
			this.bCancel.Size = new System.Drawing.Size(75, 23);
			this.bCancel.TabIndex = 1;
			this.bCancel.Text = "Откажи";
			this.bCancel.UseVisualStyleBackColor = true;
			this.bCancel.Click += new System.EventHandler(this.bCancel_Click);
			// 
			// bErase
			// 
			this.bErase.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bErase.Location = new System.Drawing.Point(130, 115);
			this.bErase.Name = "bErase";
			this.bErase.Size = new System.Drawing.Size(75, 23);
			this.bErase.TabIndex = 0;
			this.bErase.Text = "Изтрий";
			this.bErase.UseVisualStyleBackColor = true;
			this.bErase.Click += new System.EventHandler(this.bErase_Click);
			// 
			// rbDel
			// 
			this.rbDel.AutoSize = true;
			this.rbDel.Location = new System.Drawing.Point(12, 12);
			this.rbDel.Name = "rbDel";
			this.rbDel.Size = new System.Drawing.Size(62, 17);
			this.rbDel.TabIndex = 2;
			this.rbDel.TabStop = true;
			this.rbDel.Text = "Изтрий";
			this.rbDel.UseVisualStyleBackColor = true;
			this.rbDel.CheckedChanged += new System.EventHandler(this.rbDel_CheckedChanged);
			// 
			// rbDelAll
			// 
			this.rbDelAll.AutoSize = true;
			this.rbDelAll.Location = new System.Drawing.Point(12, 89);
			this.rbDelAll.Name = "rbDelAll";
			this.rbDelAll.Size = new System.Drawing.Size(278, 17);
			this.rbDelAll.TabIndex = 5;
			this.rbDelAll.TabStop = true;
			this.rbDelAll.Text = "Изтрий информацията на кадъра за целия месец";
			this.rbDelAll.UseVisualStyleBackColor = true;
			// 
			// cbFrom
			// 
			this.cbFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbFrom.FormattingEnabled = true;
			this.cbFrom.Location = new System.Drawing.Point(53, 35);
			this.cbFrom.Name = "cbFrom";
			this.cbFrom.Size = new System.Drawing.Size(233, 21);
			this.cbFrom.TabIndex = 3;
			// 
			// cbTo
			// 
			this.cbTo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbTo.FormattingEnabled = true;
			this.cbTo.Location = new System.Drawing.Point(53, 62);
			this.cbTo.Name = "cbTo";
			this.cbTo.Size = new System.Drawing.Size(233, 21);
			this.cbTo.TabIndex = 4;
			// 
			// FrmDelKad
			// 
			this.AcceptButton = this.bErase;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(298, 150);
			this.Controls.Add(this.sTo);
			this.Controls.Add(this.sFrom);
			this.Controls.Add(this.cbTo);
			this.Controls.Add(this.cbFrom);
			this.Controls.Add(this.rbDelAll);
			this.Controls.Add(this.rbDel);
			this.Controls.Add(this.bErase);
			this.Controls.Add(this.bCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmDelKad";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Изтриване на кадър";
			this.Load += new System.EventHandler(this.FrmDelKad_Load);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Button bCancel;
		private System.Windows.Forms.Button bErase;
		private System.Windows.Forms.RadioButton rbDel;
		private System.Windows.Forms.RadioButton rbDelAll;
		private System.Windows.Forms.ComboBox cbFrom;
		private System.Windows.Forms.ComboBox cbTo;
		private System.Windows.Forms.Label sFrom;
		private System.Windows.Forms.Label sTo;
	}
}
