namespace Zaplati.Pechat
{
	partial class FrmPrintSettings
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
			System.Windows.Forms.GroupBox groupBox4;
			System.Windows.Forms.Label label7;
			System.Windows.Forms.Label label8;
			System.Windows.Forms.Label label9;
			System.Windows.Forms.Label label10;
			System.Windows.Forms.GroupBox groupBox2;
			System.Windows.Forms.GroupBox groupBox3;
			System.Windows.Forms.Label label6;
			this.eTop = new System.Windows.Forms.NumericUpDown();
			this.eRight = new System.Windows.Forms.NumericUpDown();
			this.eBottom = new System.Windows.Forms.NumericUpDown();
			this.eLeft = new System.Windows.Forms.NumericUpDown();
			this.pPreview = new System.Windows.Forms.PictureBox();
			this.rbHorizontal = new System.Windows.Forms.RadioButton();
			this.rbVertical = new System.Windows.Forms.RadioButton();
			this.bPrinterSettings = new System.Windows.Forms.Button();
			this.sStatus = new System.Windows.Forms.Label();
			this.cbPrinters = new System.Windows.Forms.ComboBox();
			this.bClose = new System.Windows.Forms.Button();
			this.bApply = new System.Windows.Forms.Button();
			this.printDialog1 = new System.Windows.Forms.PrintDialog();
			this.pageSetupDialog1 = new System.Windows.Forms.PageSetupDialog();
			groupBox4 = new System.Windows.Forms.GroupBox();
			label7 = new System.Windows.Forms.Label();
			label8 = new System.Windows.Forms.Label();
			label9 = new System.Windows.Forms.Label();
			label10 = new System.Windows.Forms.Label();
			groupBox2 = new System.Windows.Forms.GroupBox();
			groupBox3 = new System.Windows.Forms.GroupBox();
			label6 = new System.Windows.Forms.Label();
			groupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.eTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eRight)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eBottom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.eLeft)).BeginInit();
			groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pPreview)).BeginInit();
			groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox4
			// 
			groupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			groupBox4.Controls.Add(this.eTop);
			groupBox4.Controls.Add(this.eRight);
			groupBox4.Controls.Add(this.eBottom);
			groupBox4.Controls.Add(this.eLeft);
			groupBox4.Controls.Add(label7);
			groupBox4.Controls.Add(label8);
			groupBox4.Controls.Add(label9);
			groupBox4.Controls.Add(label10);
			groupBox4.Location = new System.Drawing.Point(12, 7);
			groupBox4.Name = "groupBox1";
			groupBox4.Size = new System.Drawing.Size(269, 74);
			groupBox4.TabIndex = 0;
			groupBox4.TabStop = false;
			groupBox4.Text = "Полета (мм)";
			// 
			// eTop
			// 
			this.eTop.Location = new System.Drawing.Point(59, 46);
			this.eTop.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.eTop.Name = "eTop";
			this.eTop.Size = new System.Drawing.Size(54, 20);
			this.eTop.TabIndex = 3;
			this.eTop.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.eTop.ValueChanged += new System.EventHandler(this.eTop_ValueChanged);
			// 
			// eRight
			// 
			this.eRight.Location = new System.Drawing.Point(209, 20);
			this.eRight.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.eRight.Name = "eRight";
			this.eRight.Size = new System.Drawing.Size(54, 20);
			this.eRight.TabIndex = 2;
			this.eRight.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.eRight.ValueChanged += new System.EventHandler(this.eRight_ValueChanged);
			// 
			// eBottom
			// 
			this.eBottom.Location = new System.Drawing.Point(209, 46);
			this.eBottom.Minimum = new decimal(new int[] {
            13,
            0,
            0,
            0});
			this.eBottom.Name = "eBottom";
			this.eBottom.Size = new System.Drawing.Size(54, 20);
			this.eBottom.TabIndex = 4;
			this.eBottom.Value = new decimal(new int[] {
            13,
            0,
            0,
            0});
			this.eBottom.ValueChanged += new System.EventHandler(this.eBottom_ValueChanged);
			// 
			// eLeft
			// 
			this.eLeft.Location = new System.Drawing.Point(59, 20);
			this.eLeft.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.eLeft.Name = "eLeft";
			this.eLeft.Size = new System.Drawing.Size(54, 20);
			this.eLeft.TabIndex = 1;
			this.eLeft.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
			this.eLeft.ValueChanged += new System.EventHandler(this.eLeft_ValueChanged);
			// 
			// label7
			// 
			label7.AutoSize = true;
			label7.Location = new System.Drawing.Point(151, 48);
			label7.Name = "label4";
			label7.Size = new System.Drawing.Size(46, 13);
			label7.TabIndex = 6;
			label7.Text = "От долу";
			// 
			// label8
			// 
			label8.AutoSize = true;
			label8.Location = new System.Drawing.Point(6, 48);
			label8.Name = "label3";
			label8.Size = new System.Drawing.Size(46, 13);
			label8.TabIndex = 4;
			label8.Text = "От горе";
			// 
			// label9
			// 
			label9.AutoSize = true;
			label9.Location = new System.Drawing.Point(151, 22);
			label9.Name = "label2";
			label9.Size = new System.Drawing.Size(53, 13);
			label9.TabIndex = 2;
			label9.Text = "От дясно";
			// 
			// label10
			// 
			label10.AutoSize = true;
			label10.Location = new System.Drawing.Point(6, 22);
			label10.Name = "label1";
			label10.Size = new System.Drawing.Size(47, 13);
			label10.TabIndex = 0;
			label10.Text = "От ляво";
			// 
			// groupBox2
			// 
			groupBox2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			groupBox2.Controls.Add(this.pPreview);
			groupBox2.Controls.Add(this.rbHorizontal);
			groupBox2.Controls.Add(this.rbVertical);
			groupBox2.Location = new System.Drawing.Point(12, 87);
			groupBox2.Name = "groupBox2";
			groupBox2.Size = new System.Drawing.Size(269, 85);
			groupBox2.TabIndex = 0;
			groupBox2.TabStop = false;
			groupBox2.Text = "Ориентация на листа";
			// 
			// pPreview
			// 
			this.pPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.pPreview.Image = global::Pechat.Properties.Resources.Vertical_sheet;
			this.pPreview.Location = new System.Drawing.Point(213, 19);
			this.pPreview.Name = "pPreview";
			this.pPreview.Size = new System.Drawing.Size(50, 50);
			this.pPreview.TabIndex = 2;
			this.pPreview.TabStop = false;
			// 
			// rbHorizontal
			// 
			this.rbHorizontal.AutoSize = true;
			this.rbHorizontal.Location = new System.Drawing.Point(6, 52);
			this.rbHorizontal.Name = "rbHorizontal";
			this.rbHorizontal.Size = new System.Drawing.Size(97, 17);
			this.rbHorizontal.TabIndex = 6;
			this.rbHorizontal.TabStop = true;
			this.rbHorizontal.Text = "Хоризонтална";
			this.rbHorizontal.UseVisualStyleBackColor = true;
			this.rbHorizontal.CheckedChanged += new System.EventHandler(this.rbHorizontal_CheckedChanged);
			// 
			// rbVertical
			// 
			this.rbVertical.AutoSize = true;
			this.rbVertical.Location = new System.Drawing.Point(6, 19);
			this.rbVertical.Name = "rbVertical";
			this.rbVertical.Size = new System.Drawing.Size(85, 17);
			this.rbVertical.TabIndex = 5;
			this.rbVertical.TabStop = true;
			this.rbVertical.Text = "Вертикална";
			this.rbVertical.UseVisualStyleBackColor = true;
			this.rbVertical.CheckedChanged += new System.EventHandler(this.rbVertical_CheckedChanged);
			// 
			// groupBox3
			// 
			groupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			groupBox3.Controls.Add(this.bPrinterSettings);
			groupBox3.Controls.Add(this.sStatus);
			groupBox3.Controls.Add(label6);
			groupBox3.Controls.Add(this.cbPrinters);
			groupBox3.Location = new System.Drawing.Point(13, 178);
			groupBox3.Name = "groupBox3";
			groupBox3.Size = new System.Drawing.Size(269, 98);
			groupBox3.TabIndex = 0;
			groupBox3.TabStop = false;
			groupBox3.Text = "Принтер";
			// 
			// bPrinterSettings
			// 
			this.bPrinterSettings.Location = new System.Drawing.Point(187, 69);
			this.bPrinterSettings.Name = "bPrinterSettings";
			this.bPrinterSettings.Size = new System.Drawing.Size(75, 23);
			this.bPrinterSettings.TabIndex = 3;
			this.bPrinterSettings.Text = "Настройки";
			this.bPrinterSettings.UseVisualStyleBackColor = true;
			this.bPrinterSettings.Click += new System.EventHandler(this.bPrinterSettings_Click);
			// 
			// sStatus
			// 
			this.sStatus.AutoSize = true;
			this.sStatus.Location = new System.Drawing.Point(55, 43);
			this.sStatus.Name = "sStatus";
			this.sStatus.Size = new System.Drawing.Size(0, 13);
			this.sStatus.TabIndex = 2;
			this.sStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// label6
			// 
			label6.AutoSize = true;
			label6.Location = new System.Drawing.Point(8, 43);
			label6.Name = "label5";
			label6.Size = new System.Drawing.Size(44, 13);
			label6.TabIndex = 1;
			label6.Text = "Статус:";
			// 
			// cbPrinters
			// 
			this.cbPrinters.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbPrinters.DropDownWidth = 300;
			this.cbPrinters.FormattingEnabled = true;
			this.cbPrinters.Location = new System.Drawing.Point(6, 19);
			this.cbPrinters.Name = "cbPrinters";
			this.cbPrinters.Size = new System.Drawing.Size(257, 21);
			this.cbPrinters.TabIndex = 7;
			this.cbPrinters.SelectedIndexChanged += new System.EventHandler(this.cbPrinters_SelectedIndexChanged);
			// 
			// bClose
			// 
			this.bClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bClose.Location = new System.Drawing.Point(207, 282);
			this.bClose.Name = "bClose";
			this.bClose.Size = new System.Drawing.Size(75, 23);
			this.bClose.TabIndex = 9;
			this.bClose.Text = "Затвори";
			this.bClose.UseVisualStyleBackColor = true;
			this.bClose.Click += new System.EventHandler(this.bClose_Click);
			// 
			// bApply
			// 
			this.bApply.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.bApply.Location = new System.Drawing.Point(126, 282);
			this.bApply.Name = "bApply";
			this.bApply.Size = new System.Drawing.Size(75, 23);
			this.bApply.TabIndex = 8;
			this.bApply.Text = "Запази";
			this.bApply.UseVisualStyleBackColor = true;
			this.bApply.Click += new System.EventHandler(this.bApply_Click);
			// 
			// printDialog1
			// 
			this.printDialog1.UseEXDialog = true;
			// 
			// FrmPrintSettings
			// 
			this.AcceptButton = this.bClose;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(294, 317);
			this.Controls.Add(groupBox3);
			this.Controls.Add(groupBox2);
			this.Controls.Add(groupBox4);
			this.Controls.Add(this.bApply);
			this.Controls.Add(this.bClose);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPrintSettings";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Настройки на страница";
			this.Load += new System.EventHandler(this.FrmPrintSettings_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmPrintSettings_FormClosing);
			groupBox4.ResumeLayout(false);
			groupBox4.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.eTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eRight)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eBottom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.eLeft)).EndInit();
			groupBox2.ResumeLayout(false);
			groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pPreview)).EndInit();
			groupBox3.ResumeLayout(false);
			groupBox3.PerformLayout();
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button bClose;
		private System.Windows.Forms.Button bApply;
		private System.Windows.Forms.PictureBox pPreview;
		private System.Windows.Forms.RadioButton rbHorizontal;
		private System.Windows.Forms.RadioButton rbVertical;
		private System.Windows.Forms.ComboBox cbPrinters;
		private System.Windows.Forms.Label sStatus;
		private System.Windows.Forms.Button bPrinterSettings;
		private System.Windows.Forms.NumericUpDown eLeft;
		private System.Windows.Forms.NumericUpDown eTop;
		private System.Windows.Forms.NumericUpDown eRight;
		private System.Windows.Forms.NumericUpDown eBottom;
		private System.Windows.Forms.PrintDialog printDialog1;
		private System.Windows.Forms.PageSetupDialog pageSetupDialog1;
	}
}
