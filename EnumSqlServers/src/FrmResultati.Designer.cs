using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace EnumSqlServers
{
	partial class FrmResultati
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
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			dgvResultati = new DataGridView();
			bSledvasti = new Button();
			lIx = new Label();
			(dgvResultati as System.ComponentModel.ISupportInitialize).BeginInit();
			SuspendLayout();
			// 
			// dgvResultati
			// 
			dgvResultati.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			dgvResultati.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			dgvResultati.Location = new Point(12, 12);
			dgvResultati.Name = "dgvResultati";
			dgvResultati.Size = new Size(372, 282);
			dgvResultati.TabIndex = 0;
			dgvResultati.CellFormatting += new DataGridViewCellFormattingEventHandler(dgvResultati_CellFormatting);
			dgvResultati.CellParsing += new DataGridViewCellParsingEventHandler(dgvResultati_CellParsing);
			// 
			// bSledvasti
			// 
			bSledvasti.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bSledvasti.Location = new Point(309, 300);
			bSledvasti.Name = "bSledvasti";
			bSledvasti.Size = new Size(75, 23);
			bSledvasti.TabIndex = 1;
			bSledvasti.Text = "Следващи";
			bSledvasti.UseVisualStyleBackColor = true;
			bSledvasti.Click += new EventHandler(bSledvasti_Click);
			// 
			// lIx
			// 
			lIx.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			lIx.AutoSize = true;
			lIx.Location = new Point(289, 305);
			lIx.Name = "lIx";
			lIx.Size = new Size(0, 13);
			lIx.TabIndex = 2;
			lIx.TextAlign = ContentAlignment.MiddleRight;
			// 
			// FrmResultati
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(396, 338);
			Controls.Add(lIx);
			Controls.Add(bSledvasti);
			Controls.Add(dgvResultati);
			Name = "FrmResultati";
			Text = "Резултати";
			(dgvResultati as System.ComponentModel.ISupportInitialize).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}

		#endregion

		private DataGridView dgvResultati;
		private Button bSledvasti;
		private Label lIx;

		private DataSet dsRes;
		private int tekIx = 0;
	}

	public partial class FrmResultati : Form
	{
		public FrmResultati(DataSet ds)
		{
			InitializeComponent();
			this.dsRes = ds;
			this.bSledvasti.Enabled = (this.dsRes.Tables.Count > 1);

			if (this.dsRes.Tables.Count > 0)
			{
				this.dgvResultati.DataSource = this.dsRes.Tables[0];
				this.lIx.Text = "0";
			}
		}

		private void bSledvasti_Click(object sender, EventArgs e)
		{
			if (this.tekIx < this.dsRes.Tables.Count - 1)
				this.tekIx++;
			else
				this.tekIx = 0;
			this.lIx.Text = this.tekIx.ToString();
			this.dgvResultati.DataSource = this.dsRes.Tables[this.tekIx];
		}

		private void dgvResultati_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
		{
			if (e.DesiredType == typeof(byte[]))
			{
				e.Value = @"Binary";
				e.ParsingApplied = true;
			}
		}

		private void dgvResultati_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
		{
			if (e.DesiredType == typeof(Image)
				&& e.Value is byte[])
			{
				using (MemoryStream memoryStream = new MemoryStream(e.Value as byte[]))
				{
					try
					{
						e.Value = Image.FromStream(memoryStream);
					}
					catch (ArgumentException)
					{
						e.Value = EnumSqlServers.Properties.Resources.Binary;
					}
					e.FormattingApplied = true;
				}
			}
		}
	}
}
