/*
 * Asks for a department and writes one of two fixed-width text reports on paid leave. One report
 * shows leave left from the three previous years with its value. The other shows this year's leave
 * reserve and the accrued leave still unused. On OK the department's employees for the working
 * month are loaded, a calculation method runs through FrmInfoEkran and fills a per-employee result
 * dictionary, and then a writer builds the file from that dictionary and opens it in a document
 * window. The writer must run after the calculation, and both walk the same employee collection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
	/// <summary>
	/// The two result dictionaries are the only state shared between the calculation methods and
	/// the file writers.
	/// </summary>
	public class FrmNeizplPOMG : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private TextBox eZveno;
		private Button bOK;
		private Button bZatvori;
		private CheckBox ckbIndexirane;
		private RadioButton rbRezerva;
		private RadioButton rbNOMG;
		/// <summary>
		/// Keyed by kadID; filled under a lock by SpravkaNOMG and read by ZapisSpravkaNOMG.
		/// </summary>
		private Dictionary<int, DanniNOMG> globalResNOMG;
		/// <summary>
		/// Keyed by kadID; filled under a lock by SpravkaRezerva and read by ZapisSpravkaRezerva.
		/// </summary>
		private Dictionary<int, DanniRezerva> globalResRezerva;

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
			this.rbRezerva = new System.Windows.Forms.RadioButton();
			this.rbNOMG = new System.Windows.Forms.RadioButton();
			this.ckbIndexirane = new System.Windows.Forms.CheckBox();
			System.Windows.Forms.Label label1 = new Label();
			this.eZveno = new System.Windows.Forms.TextBox();
			Panel pFiltri = new Panel();
			this.bOK = new System.Windows.Forms.Button();
			this.bZatvori = new System.Windows.Forms.Button();
			pFiltri.SuspendLayout();
			this.SuspendLayout();

			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(3, 6);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(41, 13);
			label1.TabIndex = 0;
			label1.Text = "Звено:";

			pFiltri.Anchor = ((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top) | AnchorStyles.Bottom;
			pFiltri.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			pFiltri.Controls.Add(this.rbRezerva);
			pFiltri.Controls.Add(this.rbNOMG);
			pFiltri.Controls.Add(this.ckbIndexirane);
			pFiltri.Controls.Add(label1);
			pFiltri.Controls.Add(this.eZveno);
			pFiltri.Location = new System.Drawing.Point(12, 12);
			pFiltri.Name = "panel1";
			pFiltri.Size = new System.Drawing.Size(156, 100);
			pFiltri.TabIndex = 0;

			// 
			// rbRezerva
			// 
			this.rbRezerva.AutoSize = true;
			this.rbRezerva.Location = new System.Drawing.Point(6, 52);
			this.rbRezerva.Name = "rbRezerva";
			this.rbRezerva.Size = new System.Drawing.Size(129, 17);
			this.rbRezerva.TabIndex = 4;
			this.rbRezerva.Text = "Резерва тек. година";
			this.rbRezerva.UseVisualStyleBackColor = true;
			// 
			// rbNOMG
			// 
			this.rbNOMG.AutoSize = true;
			this.rbNOMG.Checked = true;
			this.rbNOMG.Location = new System.Drawing.Point(6, 29);
			this.rbNOMG.Name = "rbNOMG";
			this.rbNOMG.Size = new System.Drawing.Size(120, 17);
			this.rbNOMG.TabIndex = 3;
			this.rbNOMG.TabStop = true;
			this.rbNOMG.Text = "Неизплатен ПОМГ";
			this.rbNOMG.UseVisualStyleBackColor = true;
			// 
			// ckbIndexirane
			// 
			this.ckbIndexirane.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.ckbIndexirane.AutoSize = true;
			this.ckbIndexirane.Location = new System.Drawing.Point(6, 75);
			this.ckbIndexirane.Name = "ckbIndexirane";
			this.ckbIndexirane.Size = new System.Drawing.Size(94, 17);
			this.ckbIndexirane.TabIndex = 5;
			this.ckbIndexirane.Text = "Индексиране";
			this.ckbIndexirane.UseVisualStyleBackColor = true;
			// 
			// eZveno
			// 
			this.eZveno.Anchor = (((AnchorStyles.Left | AnchorStyles.Right) | AnchorStyles.Top));
			this.eZveno.Location = new System.Drawing.Point(50, 3);
			this.eZveno.Name = "eZveno";
			this.eZveno.Size = new System.Drawing.Size(99, 20);
			this.eZveno.TabIndex = 1;
			// 
			// bOK
			// 
			this.bOK.Anchor = ((AnchorStyles.Left | AnchorStyles.Bottom));
			this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.bOK.Location = new System.Drawing.Point(12, 118);
			this.bOK.Name = "bOK";
			this.bOK.Size = new System.Drawing.Size(75, 23);
			this.bOK.TabIndex = 2;
			this.bOK.Text = "OK";
			this.bOK.UseVisualStyleBackColor = true;
			this.bOK.Click += new System.EventHandler(this.bOK_Click);
			// 
			// bZatvori
			// 
			this.bZatvori.Anchor = ((AnchorStyles.Right | AnchorStyles.Bottom));
			this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bZatvori.Location = new System.Drawing.Point(93, 118);
			this.bZatvori.Name = "bZatvori";
			this.bZatvori.Size = new System.Drawing.Size(75, 23);
			this.bZatvori.TabIndex = 3;
			this.bZatvori.Text = "Затвори";
			this.bZatvori.UseVisualStyleBackColor = true;
			// 
			// FrmNeizplPOMG
			// 
			this.AcceptButton = this.bOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bZatvori;
			this.ClientSize = new System.Drawing.Size(180, 153);
			this.Controls.Add(pFiltri);
			this.Controls.Add(this.bZatvori);
			this.Controls.Add(this.bOK);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.Name = "FrmNeizplPOMG";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Неизплатен ПО";
			pFiltri.ResumeLayout(false);
			pFiltri.PerformLayout();
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Both dictionaries are created once per form instance and are not cleared between runs.
		/// </summary>
		public FrmNeizplPOMG()
		{
			InitializeComponent();
			globalResNOMG = new Dictionary<int, DanniNOMG>();
			globalResRezerva = new Dictionary<int, DanniRezerva>();
        }

		/// <summary>
		/// A relative name shared by both reports, so each run replaces the file the previous run
		/// wrote.
		/// </summary>
		private static string sprFN = "SprPOMG.ref";

		/// <summary>
		/// bOK has DialogResult OK, so the form closes after this handler unless a branch sets
		/// DialogResult to None.
		/// </summary>
		private void bOK_Click(object sender, EventArgs e)
		{
			// An empty collection is taken to mean the department does not exist in the working
			// month.
			KadriPoRedCollection kprc = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, false, 0);
			if (kprc.Count == 0)
			{
				MessageBox.Show("Звено '" + eZveno.Text + "' не съществува в м. " + Global.rabMesec.ToString("MMM, yyyyг."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				// Overrides the OK button's DialogResult so the dialog stays open for the user to
				// correct the department.
				DialogResult = System.Windows.Forms.DialogResult.None;
				eZveno.Focus();
				return;
			}

			if (rbNOMG.Checked)
			{
				SpravkaMetod f = new SpravkaMetod(SpravkaNOMG);
				// The array order must match the casts in SpravkaNOMG: the collection at index 0
				// and the indexing flag at index 1.
				FrmInfoEkran frm = new FrmInfoEkran(this.Text, f, new object[] { kprc, ckbIndexirane.Checked });
				frm.ShowDialog(this);
				// Cancelling the progress screen keeps this dialog open and writes no file.
				if (frm.prekasvane)
				{
					DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}

				ZapisSpravkaNOMG(kprc, eZveno.Text);
				// The file is opened with the same code page it was written in and shown as an MDI
				// child of this dialog's owner.
				FrmDocument FrmSpr = new FrmDocument(sprFN, Encoding.GetEncoding(1251));
				FrmSpr.MdiParent = this.Owner;
				FrmSpr.Text = sprFN;
				FrmSpr.Show();
			}
			else
			{
				SpravkaMetod f = new SpravkaMetod(SpravkaRezerva);
				// The reserve calculation takes only the collection, because it does not read the
				// indexing checkbox.
				FrmInfoEkran frm = new FrmInfoEkran(this.Text, f, new object[] { kprc });
				frm.ShowDialog(this);
				if (frm.prekasvane)
				{
					DialogResult = System.Windows.Forms.DialogResult.None;
					return;
				}

				ZapisSpravkaRezerva(kprc, eZveno.Text);
				FrmDocument FrmSpr = new FrmDocument(sprFN, Encoding.GetEncoding(1251));
				FrmSpr.MdiParent = this.Owner;
				FrmSpr.Text = sprFN;
				FrmSpr.Show();
			}
		}

		/// <summary>
		/// The attribute names param index 0, which holds the employee collection.
		/// </summary>
		[RazdelqneSpravkaAttribute(paramIx = 0)]
		private void SpravkaNOMG(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, object[] param)
		{
			KadriPoRedCollection kprc = (KadriPoRedCollection)param[0];
			bool indexirane = (bool)param[1];
			Dictionary<int, DanniNOMG> resultats = new Dictionary<int, DanniNOMG>();
			for (int i = 0; i < kprc.Count; i++)
			{
				if (worker.CancellationPending == true)
				{
					e.Cancel = true;
					return;
				}

				// Example: the first of 4 employees reports 25 percent.
				worker.ReportProgress((int)(((float)(i + 1) / (float)kprc.Count) * 100), kprc[i]);
				System.Windows.Forms.Application.DoEvents();

				// Loads the employee's accounting entries for the working month and builds a
				// record from the last one, which SmetniSumi then computes.
				SchetovodnaCollection sch = new SchetovodnaCollection(kprc[i].kadID, Global.rabMesec, false);
				// Uses the last entry of the collection, so every employee in kprc needs at least
				// one entry.
				Schetovodna sh = sch[sch.Count - 1].SazdaiObsta();
				sh.SmetniSumi();

				int[] ostavastiDni = new int[3];
				// Fills the three slots in the year order described on DanniNOMG.
				Tip11.OstavastiDniMG(ostavastiDni, sh, 3);
                // Employees with no days left in any of the three years are left out of the
                // report.
                if (ostavastiDni[0] == 0 && ostavastiDni[1] == 0 && ostavastiDni[2] == 0)
                    continue;
				// A single daily amount per employee, indexed only when the checkbox was ticked,
				// is applied to all three years.
				decimal sumaOtp = Otsastvie.Tip11SumaDen(sh, Global.rabMesec, indexirane, 10, true);
				DanniNOMG danni = new DanniNOMG();
                for (int j = 0; j < 3; j++)
                {
					danni.ostavastiDni[j] = ostavastiDni[j];
					// Example: a daily amount of 45.125 and 3 days gives 135.375, rounded to
					// 135.38.
					danni.sumi[j] = Math.Round(sumaOtp * (decimal)ostavastiDni[j], 2, MidpointRounding.AwayFromZero);
                }
				// Dictionary.Add throws if the same kadID appears twice in kprc.
				resultats.Add(kprc[i].kadID, danni);
			}

			// Results are built in a local dictionary and merged only at the end, so a cancelled
			// run adds nothing to the shared one.
			lock (globalResNOMG)
			{
                foreach (var item in resultats)
                {
                    globalResNOMG.Add(item.Key, item.Value);
                }
            }
		}

		/// <summary>
		/// Writes a title, the department name, a header with the three previous years, one row per
		/// stored result and a totals line.
		/// </summary>
		private void ZapisSpravkaNOMG(KadriPoRedCollection kprc, string zveno)
		{
			// Overwrites the file in the current directory. The code-page 1251 encoding must match
			// the one used to open the file afterwards.
			using (StreamWriter sw = new StreamWriter(sprFN, false, Encoding.GetEncoding(1251)))
			{
				sw.WriteLine("Неизползвани дни платен отпуск от минали години за " + Global.rabMesec.Year.ToString() + " г.");
				sw.WriteLine("\r\n" + Podelenie.ImePodelenie(zveno, Global.rabMesec, true) + "\r\n");
				string formS;
				// A four-digit year plus " г." is 7 characters, the same width as the day columns
				// in the rows below.
				formS = "  № |{0}|{1}|{2}|    Сума    |{3}|    Сума    |{4}|    Сума    |";
				string str;
				str = String.Format(formS,
					ObstiFunkcii.CenterText("Сл. №", 12), 
					ObstiFunkcii.CenterText("Име", 35),
					(Global.rabMesec.Year - 1).ToString() + " г.",
					(Global.rabMesec.Year - 2).ToString() + " г.",
					(Global.rabMesec.Year - 3).ToString() + " г.");
				sw.WriteLine(str);
				// The underline is as long as the header line.
				for (int i = 0; i < str.Length; i++)
					sw.Write("_");
				sw.WriteLine();

                // Totals are built only from the rows actually written, so they match the printed
                // rows.
                int[] totalOD = new int[3];
				decimal[] totalSD = new decimal[3];

                for (int i = 0; i < kprc.Count; i++)
				{
					// Employees without a stored result get no row, but the row number comes from
					// their position in kprc, so numbering can skip values.
					if (!globalResNOMG.ContainsKey(kprc[i].kadID))
						continue;

					DanniNOMG dN = globalResNOMG[kprc[i].kadID];

					for (int j = 0; j < 3; j++)
					{
						totalOD[j] += dN.ostavastiDni[j];
						totalSD[j] += dN.sumi[j];
                    }

					// The number, service number and name are padded to 4, 12 and 35 characters.
					// Days take 7 characters and amounts take 12 with two decimals, matching the
					// header widths.
					sw.WriteLine("{0}|{1}|{2}|{3,7}|{4, 12:F2}|{5,7}|{6, 12:F2}|{7,7}|{8, 12:F2}|",
						ObstiFunkcii.PodravnqvaneText((i + 1).ToString(), 4, HorizontalAlignment.Left),
						ObstiFunkcii.PodravnqvaneText(kprc[i].kadSlNo, 12, HorizontalAlignment.Left),
						ObstiFunkcii.PodravnqvaneText(kprc[i].ime, 35, HorizontalAlignment.Left),
						dN.ostavastiDni[0], dN.sumi[0],
						dN.ostavastiDni[1], dN.sumi[1],
						dN.ostavastiDni[2], dN.sumi[2]);
				}
				for (int i = 0; i < str.Length; i++)
					sw.Write("_");
				sw.WriteLine();

				// Width 53 is the width of the number, service-number and name columns with their
				// separators (5 + 12 + 1 + 35), so "Общо:" ends under the name column.
				sw.WriteLine("{0,53}|{1,7}|{2, 12:F2}|{3,7}|{4, 12:F2}|{5,7}|{6, 12:F2}|",
					"Общо:", totalOD[0], totalSD[0], totalOD[1], totalSD[1], totalOD[2], totalSD[2]);

			}
		}

		/// <summary>
		/// Index 0 holds the previous year, index 1 the year before that, and index 2 three years
		/// back, matching the header order.
		/// </summary>
		private class DanniNOMG
		{
			public int[] ostavastiDni;
			public decimal[] sumi;

			public DanniNOMG()
			{
				ostavastiDni = new int[3];
				sumi = new decimal[3];
			}
		}

		/// <summary>
		/// For each employee, uses the last accounting entry and this year's leave record to find
		/// the days left and the accrued days not yet used, and values both at the employee's daily
		/// amount.
		/// </summary>
		private void SpravkaRezerva(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, object[] param)
		{
			KadriPoRedCollection kprc = (KadriPoRedCollection)param[0];
			Dictionary<int, DanniRezerva> resultats = new Dictionary<int, DanniRezerva>();
			for (int i = 0; i < kprc.Count; i++)
			{
				if (worker.CancellationPending == true)
				{
					e.Cancel = true;
					return;
				}

				worker.ReportProgress((int)(((float)(i + 1) / (float)kprc.Count) * 100), kprc[i]);
				System.Windows.Forms.Application.DoEvents();

				KadarCollection kcr = new KadarCollection(kprc[i].kadID, Global.rabMesec);
				// Takes the last entry of kcr.schet, so every employee needs at least one.
				Schetovodna sh = kcr.schet[kcr.schet.Count - 1].SazdaiObsta();
				sh.SmetniSumi();

				// The reserve report always passes true for indexing; the checkbox is ignored
				// here.
				decimal sumaOtp = Otsastvie.Tip11SumaDen(sh, Global.rabMesec, true, 10, true);

				DanniRezerva danni = new DanniRezerva();
				// The leave record for the working year supplies polagast, izpolzvan and ostatak,
				// used below.
				LSPlatenOtpusk lSPlatenOtpusk = new LSPlatenOtpusk(kcr, Global.rabMesec.Year);

				// Only employees with leave still remaining this year are reported.
				if (lSPlatenOtpusk.ostatak != 0)
                {
					// The cast to double avoids integer division: 20 / 12 gives 1.666…, not 1.
					double rezGodOsn = (double)lSPlatenOtpusk.polagast / 12;
					// Leave accrued so far this year, pro rata by month. Example: 20 days a year
					// in month 6 gives 10.
					double rezGod = rezGodOsn * Global.rabMesec.Month;
					danni.dniRezerva = lSPlatenOtpusk.ostatak;
					// The reserve covers all remaining days, not just the accrued part. Example:
					// 12 days at 45.50 gives 546.00.
					danni.sumaRezerva = Math.Round(sumaOtp * danni.dniRezerva, 2, MidpointRounding.AwayFromZero);
					// The cast truncates: 20 days in month 7 gives 11.67, counted as 11. With 4
					// days used in month 6, 10 - 4 = 6 days.
					int neizpolzvaniDni = (int)rezGod - lSPlatenOtpusk.izpolzvan;
					// If leave used already covers what has accrued, the unused days and amount
					// stay 0.
					if (neizpolzvaniDni > 0)
					{
						danni.dniNPO = neizpolzvaniDni;
						danni.sumaNPO = Math.Round(sumaOtp * danni.dniNPO, 2, MidpointRounding.AwayFromZero);
					}
					// Employees with ostatak of 0 are not added, so they get no row in the report.
					resultats.Add(kprc[i].kadID, danni);
                }
			}

			lock (globalResRezerva)
			{
				foreach (var item in resultats)
				{
					globalResRezerva.Add(item.Key, item.Value);
				}
			}
		}

		/// <summary>
		/// dniRezerva and sumaRezerva hold the remaining days and their value. dniNPO and sumaNPO
		/// hold the accrued unused days and their value, and stay 0 when none are unused.
		/// </summary>
		private class DanniRezerva
		{
			public int dniRezerva;
			public decimal sumaRezerva;
			public int dniNPO;
			public decimal sumaNPO;

			public DanniRezerva()
			{
			}
		}

		/// <summary>
		/// Same layout as the other report, but with a two-line title ending at the last day of the
		/// working month and two column groups of days and amount.
		/// </summary>
		private void ZapisSpravkaRezerva(KadriPoRedCollection kprc, string zveno)
		{
			using (StreamWriter sw = new StreamWriter(sprFN, false, Encoding.GetEncoding(1251)))
			{
				sw.WriteLine("Дни и суми резерва платен отпуск за " + Global.rabMesec.Year + "г. и");
				// The last day of the working month, for example 29.02 for February of a leap
				// year.
				sw.WriteLine(" неизползван платен отпуск за " + Global.rabMesec.Year + " към " + new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)).ToString("dd.MM.yyyy") + "г.");
				sw.WriteLine("\r\n" + Podelenie.ImePodelenie(zveno, Global.rabMesec, true) + "\r\n");
				string formS;
				string str;
				formS = "  № |{0}|{1}|      Резерва     |  Неизползван НПО |";
				str = String.Format(formS,
					ObstiFunkcii.CenterText("Сл. №", 12),
					ObstiFunkcii.CenterText("Име", 35));
				sw.WriteLine(str);
				// The blank 12- and 35-wide fields keep the day and amount sub-headings under
				// their group headings. The day columns here are 5 wide.
				sw.WriteLine("    |{0, 12}|{1,35}| Дни |    Сума    | Дни |    Сума    |", "", "");
				for (int i = 0; i < str.Length; i++)
					sw.Write("_");
				sw.WriteLine();

				int totalOD = 0;
				int totalNPO = 0;
				decimal totalSD = 0;
				decimal totalNPOSum = 0;

				// As in the other report, row numbers come from the position in kprc, so skipped
				// employees leave gaps.
				for (int i = 0; i < kprc.Count; i++)
				{
					if (!globalResRezerva.ContainsKey(kprc[i].kadID))
						continue;

					DanniRezerva dN = globalResRezerva[kprc[i].kadID];
					totalOD += dN.dniRezerva;
					totalSD += dN.sumaRezerva;
					totalNPO += dN.dniNPO;
					totalNPOSum += dN.sumaNPO;

					sw.WriteLine("{0}|{1}|{2}|{3,5}|{4, 12:F2}|{5,5}|{6, 12:F2}|",
						ObstiFunkcii.PodravnqvaneText((i + 1).ToString(), 4, HorizontalAlignment.Left),
						ObstiFunkcii.PodravnqvaneText(kprc[i].kadSlNo, 12, HorizontalAlignment.Left),
						ObstiFunkcii.PodravnqvaneText(kprc[i].ime, 35, HorizontalAlignment.Left),
						dN.dniRezerva, dN.sumaRezerva, dN.dniNPO, dN.sumaNPO);
				}
				for (int i = 0; i < str.Length; i++)
					sw.Write("_");
				sw.WriteLine();

				// Width 53 places "Общо:" to end under the name column, as in the other report,
				// followed by the four column totals.
				sw.WriteLine("{0,53}|{1,5}|{2, 12:F2}|{3,5}|{4, 12:F2}|",
					"Общо:", totalOD, totalSD, totalNPO, totalNPOSum);
			}
		}
	}
}
