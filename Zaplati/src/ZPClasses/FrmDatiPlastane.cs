/*
 * Shows and edits two dates, payment and accrual, for one month, starting from Global.rabMesec.
 * Zaredi loads a DatiPlastane for the current month and fills both boxes, leaving a box blank when
 * its date equals Konstanti.NullDate. The arrow buttons step the month and reload. Saving parses
 * both boxes, stores them on dp and calls ObnoviDB; dp is only set in Zaredi, so Load must run
 * first.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;


namespace Zaplati.ZPClasses {
	public class FrmDatiPlastane : Form {
		private DateTime mesec;
		private DatiPlastane dp;
		private IContainer components;
		private Label lMesec;
		private TextBox eDataIzpl;
		private Panel panel1;
		private TextBox eDataNach;
		private Button bPredishen;
		private Button bSledvast;
		private Button bZapazi;
		private Button bZatvori;

		public FrmDatiPlastane() {
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		private void FrmDatiPlastane_Load(object sender, EventArgs e) {
			// DateTime is copied, so stepping months never changes Global.rabMesec.
			mesec = Global.rabMesec;
			Zaredi();
		}


		private void Zaredi() {
			lMesec.Text = mesec.ToString("MMM, yyyyг.");
			dp = new DatiPlastane(mesec);
			// Blank stands for NullDate both ways: bZapazi turns an empty box back into NullDate,
			// so "no date" survives a save.
			if(dp.dataIzplastane == Konstanti.NullDate)
				eDataIzpl.Text = "";
			else
				eDataIzpl.Text = dp.dataIzplastane.ToString("dd-MM-yyyyг.");

			if(dp.dataNachislqvane == Konstanti.NullDate)
				eDataNach.Text = "";
			else
				eDataNach.Text = dp.dataNachislqvane.ToString("dd-MM-yyyyг.");
		}

		private void bPredishen_Click(object sender, EventArgs e) {
			// AddMonths clamps the day: 31 Jan steps to 28 Feb, and stepping back gives 28 Jan.
			mesec = mesec.AddMonths(-1);
			Zaredi();
		}

		private void bSledvast_Click(object sender, EventArgs e) {
			mesec = mesec.AddMonths(1);
			Zaredi();
		}

		private void bZapazi_Click(object sender, EventArgs e) {
			DateTime dIzpl, dNach;
			if(eDataIzpl.Text == "")
				dIzpl = Konstanti.NullDate;
			else if( ! DateTime.TryParse(eDataIzpl.Text, out dIzpl) || dIzpl < mesec) {
				MessageBox.Show(this, "Невалидна дата на изплащане!", 
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if(eDataNach.Text == "")
				dNach = Konstanti.NullDate;
			else if( ! DateTime.TryParse(eDataNach.Text, out dNach) || dNach < mesec) {
				MessageBox.Show(this, "Невалидна дата на начисляване!", 
						this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			// Both fields are checked before either is stored, so a rejected date leaves dp
			// unchanged.
			dp.dataIzplastane = dIzpl;
			dp.dataNachislqvane = dNach;
			dp.ObnoviDB();
			// Reloads through a new DatiPlastane so the fields show what was stored.
			Zaredi();
		}

		protected override void Dispose(bool disposing) {
			if(disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// The sample dates set here are overwritten by Zaredi on Load. Enter triggers bZapazi
		/// through AcceptButton, and Esc closes through bZatvori, whose DialogResult is Cancel.
		/// </summary>
		private void InitializeComponent() {
			lMesec = new Label();
			eDataIzpl = new TextBox();
			panel1 = new Panel();
			eDataNach = new TextBox();
			bPredishen = new Button();
			bSledvast = new Button();
			bZapazi = new Button();
			bZatvori = new Button();
			Label label1 = new Label();
			Label label2 = new Label();
			Label label3 = new Label();
			panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new Point(12, 17);
			label1.Name = "label1";
			label1.Size = new Size(43, 13);
			label1.TabIndex = 0;
			label1.Text = "Месец:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new Point(3, 6);
			label2.Name = "label2";
			label2.Size = new Size(111, 13);
			label2.TabIndex = 2;
			label2.Text = "Дата на изплащане:";
			// 
			// label3
			// 
			label3.AutoSize = true;
			label3.Location = new Point(3, 32);
			label3.Name = "label3";
			label3.Size = new Size(119, 13);
			label3.TabIndex = 2;
			label3.Text = "Дата на начисляване:";
			// 
			// lMesec
			// 
			lMesec.AutoSize = true;
			lMesec.Location = new Point(61, 17);
			lMesec.Name = "lMesec";
			lMesec.Size = new Size(69, 13);
			lMesec.TabIndex = 1;
			lMesec.Text = "Юли, 2007 г.";
			// 
			// eDataIzpl
			// 
			eDataIzpl.Location = new Point(181, 3);
			eDataIzpl.Name = "eDataIzpl";
			eDataIzpl.Size = new Size(76, 20);
			eDataIzpl.TabIndex = 0;
			eDataIzpl.Text = "21-06-2007 г.";
			// 
			// panel1
			// 
			panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			panel1.BorderStyle = BorderStyle.Fixed3D;
			panel1.Controls.Add(eDataNach);
			panel1.Controls.Add(eDataIzpl);
			panel1.Controls.Add(label3);
			panel1.Controls.Add(label2);
			panel1.Location = new Point(12, 41);
			panel1.Name = "panel1";
			panel1.Size = new Size(264, 56);
			panel1.TabIndex = 4;
			// 
			// eDataNach
			// 
			eDataNach.Location = new Point(181, 29);
			eDataNach.Name = "eDataNach";
			eDataNach.Size = new Size(76, 20);
			eDataNach.TabIndex = 1;
			eDataNach.Text = "21-06-2007 г.";
			// 
			// bPredishen
			// 
			bPredishen.Location = new Point(241, 12);
			bPredishen.Name = "bPredishen";
			bPredishen.Size = new Size(18, 23);
			bPredishen.TabIndex = 5;
			bPredishen.Text = "<";
			bPredishen.UseVisualStyleBackColor = true;
			bPredishen.Click += new EventHandler(bPredishen_Click);
			// 
			// bSledvast
			// 
			bSledvast.Location = new Point(258, 12);
			bSledvast.Name = "bSledvast";
			bSledvast.Size = new Size(18, 23);
			bSledvast.TabIndex = 5;
			bSledvast.Text = ">";
			bSledvast.UseVisualStyleBackColor = true;
			bSledvast.Click += new EventHandler(bSledvast_Click);
			// 
			// bZapazi
			// 
			bZapazi.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bZapazi.Location = new Point(120, 103);
			bZapazi.Name = "bZapazi";
			bZapazi.Size = new Size(75, 23);
			bZapazi.TabIndex = 6;
			bZapazi.Text = "Запази";
			bZapazi.UseVisualStyleBackColor = true;
			bZapazi.Click += new EventHandler(bZapazi_Click);
			// 
			// bZatvori
			// 
			bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			bZatvori.DialogResult = DialogResult.Cancel;
			bZatvori.Location = new Point(201, 103);
			bZatvori.Name = "bZatvori";
			bZatvori.Size = new Size(75, 23);
			bZatvori.TabIndex = 7;
			bZatvori.Text = "Затвори";
			bZatvori.UseVisualStyleBackColor = true;
			// 
			// FrmDatiPlastane
			// 
			this.AcceptButton = bZapazi;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = bZatvori;
			this.ClientSize = new Size(288, 138);
			this.Controls.Add(bZatvori);
			this.Controls.Add(bZapazi);
			this.Controls.Add(bSledvast);
			this.Controls.Add(bPredishen);
			this.Controls.Add(panel1);
			this.Controls.Add(lMesec);
			this.Controls.Add(label1);
			this.FormBorderStyle = FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FrmDatiPlastane";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Дати на изплащане/начисляване";
			this.Load += new EventHandler(FrmDatiPlastane_Load);
			panel1.ResumeLayout(false);
			panel1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
