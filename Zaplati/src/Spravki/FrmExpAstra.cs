/*
 * Exports the chosen accounting schemes as one text file in the Astra format and then shows it.
 * The form loads its last-used values from NastroikiAstra when it opens. It proposes the first
 * free folder number in the output directory. On OK it checks the input, saves the settings and
 * loads the staff for the entered unit. It then runs Export through FrmInfoEkran, and Zapis writes
 * the file from the sums in SchShemiExportBase.dicShablonSuma.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
	public partial class FrmExpAstra : SchShemiExportBase
	{
		/// <summary>
		/// Holds the last-used output directory, document number, folder name and folder number,
		/// read from the ExpAstra settings section.
		/// </summary>
		NastroikiAstra nastr;
		public FrmExpAstra(List<SchetovodnaShema> shemi) : base(shemi)
		{
			InitializeComponent();
			nastr = new NastroikiAstra();
			// File name pattern for the output: the folder number goes in place of {0}, so number
			// 3 gives Folder3.fld.
			this.sFmtFN = "Folder{0}.fld";
		}


		void FrmExpAstra_Load(object sender, EventArgs e)
		{
			// Both dates default to the last day of the working month. For example, February 2024
			// gives 29 February 2024.
			edtpDataDoc.data = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
			edtpDataSchet.data = edtpDataDoc.data;
			this.cbPapkaStatus.SelectedIndex = 0;

			eDocN.Text = nastr.iDocN.ToString();
			eIzhod.Text = nastr.sIzhDir;
			ePapkaIme.Text = nastr.sPapkaIme;
			ePapkaN.Text = nastr.iPapkaN.ToString();

			this.eImeShema.Text = this.lstShemi[0].ime;
			if (this.lstShemi.Count > 1)
			{
				this.eImeShema.Text += " + ...";
			}

			// With no existing output directory there is nothing to scan, so numbering starts at
			// 1.
			if (!Directory.Exists(eIzhod.Text))
			{
				ePapkaN.Text = "1";
				return;
			}

			// Scans upward from 1 for the first number with no file yet. If Folder1.fld and
			// Folder2.fld exist, the result is 3. This replaces the folder number just loaded from
			// settings.
			int izpNomer;
			for (izpNomer = 1; 
				File.Exists(eIzhod.Text + '\\' + string.Format(sFmtFN, izpNomer)) ||
				File.Exists(eIzhod.Text + '\\' + string.Format(sFmtFN, izpNomer));
				izpNomer++) { }
			ePapkaN.Text = izpNomer.ToString();
		}

		void bIzborDir_Click(object sender, EventArgs e)
		{
			this.fbdPat.SelectedPath = this.eIzhod.Text;
			if (this.fbdPat.ShowDialog(this) == DialogResult.OK)
			{
				this.eIzhod.Text = this.fbdPat.SelectedPath;
			}

			// The rescan runs even when the dialog is cancelled, so the proposed number always
			// matches whatever path is in the box.
			int izpNomer;
			for (izpNomer = 1;
				File.Exists(this.eIzhod.Text + '\\' + string.Format(this.sFmtFN, izpNomer)) ||
				File.Exists(this.eIzhod.Text + '\\' + string.Format(sFmtFN, izpNomer));
				izpNomer++) { }
			this.ePapkaN.Text = izpNomer.ToString();
		}

		void bOK_Click(object sender, EventArgs e)
		{
			// Each check leaves its error on the field and goes on to the next. The focus ends on
			// the last field that failed.
			errProv.Clear();
			if (this.ePapkaIme.Text == "")
			{
				errProv.SetError(this.ePapkaIme, "Не сте въвели име на папка!");
				this.ePapkaIme.Focus();
			}
			int tmpInt;
			if (this.ePapkaN.Text == "" || !int.TryParse(this.ePapkaN.Text, out tmpInt))
			{
				errProv.SetError(this.ePapkaN, "Не сте въвели номер на папка!");
				this.ePapkaN.Focus();
			}
			if (this.eDocN.Text == "" || !int.TryParse(this.eDocN.Text, out tmpInt))
			{
				errProv.SetError(this.eDocN, "Не сте въвели номер на документ!");
				this.eDocN.Focus();
			}
			if (this.eIzhod.Text == "" || !Directory.Exists(this.eIzhod.Text))
			{
				errProv.SetError(this.eIzhod, "Не сте въвели път за изходните файлове!");
				this.eIzhod.Focus();
			}
			// A non-empty error text on any of the four fields means a check above set an error.
			// Each check keeps going after a failure, so every bad field is marked in one pass.
			if (errProv.GetError(this.ePapkaIme) != "" || errProv.GetError(this.ePapkaN) != "" || errProv.GetError(this.eDocN) != "" || errProv.GetError(this.eIzhod) != "")
			{
				// bOK carries DialogResult.OK, so setting None here keeps the form open for
				// correction.
				this.DialogResult = DialogResult.None;
				return;
			}

			// Settings are saved before the unit and the export are checked, so a failed or
			// interrupted export still keeps these values.
			nastr.sPapkaIme = this.ePapkaIme.Text;
			nastr.iDocN = int.Parse(this.eDocN.Text);
			nastr.sIzhDir = this.eIzhod.Text;
			nastr.iPapkaN = int.Parse(this.ePapkaN.Text);
			nastr.Zapazvane();

			// No employees for the entered unit text is treated as an unknown unit.
			KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
			if (kadri.Count == 0)
			{
				MessageBox.Show(this, "Не съществува такова звено!", this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.DialogResult = DialogResult.None;
				return;
			}
			FrmInfoEkran frmEkran = new FrmInfoEkran("Схема: " + eImeShema.Text,
				new SpravkaMetod(this.Export),
				new object[] { kadri, lstShemi, eZveno.Text },
				new string[] { "Схема:", "Шаблон:", "Служител:" });
			frmEkran.ShowDialog(this);
			// When FrmInfoEkran reports an interruption, no file is written and the form stays
			// open.
			if (frmEkran.prekasvane)
			{
				this.DialogResult = DialogResult.None;
				return;
			}
			if (this.Zapis())
			{
				// The file just written is opened as a child of this form's owner. It is read back
				// in code page 1251, the same encoding Zapis writes with.
				FrmDocument frmDoc = new FrmDocument(eIzhod.Text + '\\' + string.Format(sFmtFN, int.Parse(ePapkaN.Text)), Encoding.GetEncoding(1251));
				frmDoc.MdiParent = this.Owner;
				frmDoc.Text = eIzhod.Text;
				frmDoc.Show();
			}
		}

		protected override bool Zapis()
		{
			// Fields in every line are separated by the ASCII unit separator (31), not by commas
			// or tabs.
			char ch = (char)(31);
			string sPath = eIzhod.Text + '\\' + string.Format(sFmtFN, int.Parse(ePapkaN.Text));
			try
			{
				using (StreamWriter apf = new StreamWriter(sPath, false, Encoding.GetEncoding(1251)))
				{
					// Header line: folder name, working month, last day of that month, and status
					// index (0 for the first list item, 1 for the second).
					apf.WriteLine("{0}{1}{2}{3}{4}{5}{6}", ePapkaIme.Text, ch,
						Global.rabMesec.ToString("yyyyMMdd"), ch,
						new DateTime(Global.rabMesec.Year, Global.rabMesec.Month,
						DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)).ToString("yyyyMMdd"), ch,
						this.cbPapkaStatus.SelectedIndex);
					for (int indShema = 0; indShema < lstShemi.Count; indShema++)
					{
						for (int indShablon = 0; indShablon < lstShemi[indShema].shabloni.Count; indShablon++)
						{
							// Only templates that have an entry in dicShablonSuma are written.
							// Templates without a computed sum are skipped.
							if (!SchShemiExportBase.dicShablonSuma.ContainsKey(lstShemi[indShema].shabloni[indShablon].shabID))
								continue;
							SchShablon sh = lstShemi[indShema].shabloni[indShablon];
							// Reads index 0 and indexes 1 through 8, so nine entries are used. The
							// first is cut to 10 characters and the rest to 12.
							List<string> lstDebit = sh.AnalitichnostiDebit(8);
							if (lstDebit[0].Length > 10)
								lstDebit[0] = lstDebit[0].Remove(10);
							for (int k = 1; k < 9; k++)
								if (lstDebit[k].Length > 12)
									lstDebit[k] = lstDebit[k].Remove(12);
							List<string> lstKredit = sh.AnalitichnostiKredit(8);
							if (lstKredit[0].Length > 10)
								lstKredit[0] = lstKredit[0].Remove(10);
							for (int k = 1; k < 9; k++)
								if (lstKredit[k].Length > 12)
									lstKredit[k] = lstKredit[k].Remove(12);
							string shName = lstShemi[indShema].ime.Length > 40 ?
								lstShemi[indShema].ime.Remove(40) : lstShemi[indShema].ime;
							// The document number is the entered number plus the scheme index.
							// With a start of 5 and three schemes, this gives 5, 6 and 7. The
							// amount is written with two decimals.
							apf.WriteLine("{0}{1}{0}{1}0{1}{2}{1}{3}{1}{4}{1}{1}{1}{5}{1}{6}{1}{6}{1}2{1}{7}{1}{8}{1}{9}{1}{10}{1}{11}{1}{12}{1}{13}{1}{14}{1}{15}{1}{1}{1}{1}{1}{1}{1}{16}{1}{17}{1}{18}{1}{19}{1}{20}{1}{21}{1}{22}{1}{23}{1}{24}{1}{1}{1}{1}{1}{1}{1}{25:F2}", indShema, ch,
							int.Parse(eDocN.Text) + indShema,
							edtpDataDoc.data.ToString("yyyyMMdd"),
							edtpDataSchet.data.ToString("yyyyMMdd"),
							shName,
							indShablon,
							lstDebit[0], lstDebit[1], lstDebit[2], lstDebit[3],
							lstDebit[4], lstDebit[5], lstDebit[6], lstDebit[7], lstDebit[8],
							lstKredit[0], lstKredit[1], lstKredit[2], lstKredit[3],
							lstKredit[4], lstKredit[5], lstKredit[6], lstKredit[7], lstKredit[8],
							SchShemiExportBase.dicShablonSuma[lstShemi[indShema].shabloni[indShablon].shabID]);
						}
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(this, ex.Message, this.Text,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		/// <summary>
		/// Maps the four export settings to string values in the ExpAstra section.
		/// </summary>
		private class NastroikiAstra : Zaplati.ZPGlobal.Nastroiki
		{
			public string sIzhDir;
			public int iDocN;
			public string sPapkaIme;
			public int iPapkaN;

			internal NastroikiAstra() { }

			protected override void ZarediNastroiki()
			{
				// Without a config, every value falls back to its default: A:\ for the directory,
				// 1 for both numbers, and an empty folder name.
				if (this.config == null)
				{
					sIzhDir = @"A:\";
					iDocN = 1;
					iPapkaN = 1;
					sPapkaIme = "";
					return;
				}

				if (this.config.Stoinosti["sIzhDir"] != null)
					sIzhDir = this.config.Stoinosti["sIzhDir"].Value;
				else
					sIzhDir = @"A:\";
				if (this.config.Stoinosti["sPapkaIme"] != null)
					sPapkaIme = this.config.Stoinosti["sPapkaIme"].Value;
				else
					sPapkaIme = "";
				// A stored value that is not a number leaves 0 here, not the default 1.
				if (this.config.Stoinosti["iDocN"] != null)
					int.TryParse(this.config.Stoinosti["iDocN"].Value, out this.iDocN);
				else
					iDocN = 1;
				if (this.config.Stoinosti["iPapkaN"] != null)
					int.TryParse(this.config.Stoinosti["iPapkaN"].Value, out this.iPapkaN);
				else
					iPapkaN = 1;
			}

			protected override void ZapazvaneNastroiki()
			{
				// Each key is added the first time and updated in place after that.
				if (this.config.Stoinosti["sIzhDir"] == null)
					this.config.Stoinosti.Add("sIzhDir", this.sIzhDir);
				else
					this.config.Stoinosti["sIzhDir"].Value = this.sIzhDir;
				if (this.config.Stoinosti["sPapkaIme"] == null)
					this.config.Stoinosti.Add("sPapkaIme", this.sPapkaIme);
				else
					this.config.Stoinosti["sPapkaIme"].Value = this.sPapkaIme;
				if (this.config.Stoinosti["iDocN"] == null)
					this.config.Stoinosti.Add("iDocN", this.iDocN.ToString());
				else
					this.config.Stoinosti["iDocN"].Value = this.iDocN.ToString();
				if (this.config.Stoinosti["iPapkaN"] == null)
					this.config.Stoinosti.Add("iPapkaN", this.iPapkaN.ToString());
				else
					this.config.Stoinosti["iPapkaN"].Value = this.iPapkaN.ToString();
			}

			protected override void SetSectionName()
			{
				this.sectionName = "ExpAstra";
			}
		}
	}
}
