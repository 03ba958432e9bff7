/*
 * Shows, edits, saves and prints an appendix form for one sick-leave record held in a
 * DnevnikZapis. The constructor settles the absence type, from the database when the caller passes
 * NESASTESTVUVAST_TIP, and loads the employee's KadarCollection. FrmBolnPril15_Load then either
 * fills defaults and computes month periods with SmetniPeriodi for a record with no periods yet,
 * or restores the saved flags. bZapazi_Click validates the edits and copies them back into
 * dnZapis. bPechat_Click reads pril15.tpl line by line as format strings and writes a pril15.ref
 * text file that a document window then shows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using custKalendar;

namespace Zaplati.NoiNap {
	public partial class FrmBolnPril15 : Form {
		/// <summary>
		/// Template name, resolved against the current working directory because it is a relative
		/// path.
		/// </summary>
		string prilTpl = "pril15.tpl";
		/// <summary>
		/// The record being edited; the form reads it on load and writes into this same object on
		/// save.
		/// </summary>
		DnevnikZapis dnZapis;
		public FrmBolnPril15(DnevnikZapis dz, TIP_PERO tip_pero){

			InitializeComponent();
			dnZapis = dz;

			edtpDataBoln.dateTimePicker.DropDown += dateTimePicker_DropDown;
			edtpInv.dateTimePicker.DropDown += dateTimePicker_DropDown;
			edtpZapInv.dateTimePicker.DropDown += dateTimePicker_DropDown;
			edtpOsSt6.dateTimePicker.DropDown += dateTimePicker_DropDown;
			edtpOsSt12.dateTimePicker.DropDown += dateTimePicker_DropDown;
			edtpPrekratqvane.dateTimePicker.DropDown += dateTimePicker_DropDown;
			edtpPrekasvane.dateTimePicker.DropDown += dateTimePicker_DropDown;

			enTipPero = tip_pero;
			// Only this placeholder type triggers a lookup; the type is read from pera through
			// schet_pera, keyed by the record's otsID.
			if (enTipPero == TIP_PERO.NESASTESTVUVAST_TIP) {
				using (SqlConnection sqlconn = new SqlConnection(Global.strPredprConn)) {
					SqlCommand sqlcmd = new SqlCommand();
					sqlcmd.Connection = sqlconn;
					sqlcmd.CommandText = "select pero_tip from pera where pero_id in (select pero_id from schet_pera where id = @id)";
					sqlcmd.Parameters.AddWithValue("@id", dnZapis.otsID);
					try {
						sqlconn.Open();
						object ores = sqlcmd.ExecuteScalar();
						// No matching row gives null, so the form is closed before the cast below
						// would fail.
						if (ores == null) {
							MessageBox.Show(this, "Отсъствието не е разпознато!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
							this.Close();
						} else {
							enTipPero = (TIP_PERO)(int)ores;
						}
					} catch (Exception ex) {
						MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
						this.Close();
					} finally {
						sqlconn.Close();
					}
				}
			}
			// Built after the type lookup, but still built when that lookup failed, so the rest of
			// the constructor runs either way.
			kadar = new KadarCollection(dz.kadID, dz.nachalo);
		}

		/// <summary>
		/// Shared by all seven date pickers: opening a picker that holds Konstanti.NullDate sets it
		/// to today and sends Escape to close the drop-down, so the first click only fills the
		/// field.
		/// </summary>
		void dateTimePicker_DropDown(object sender, EventArgs e) {
			DateTimePicker d = (DateTimePicker)sender;
			if (d.Value == Konstanti.NullDate) {
				d.Value = DateTime.Today;
				d.Refresh();
				SendKeys.Send("{ESC}");
			}
		}

		// получаваме данните и го показваме
		private void FrmBolnPril15_Load(object sender, EventArgs e) {
			// Printing is allowed only when one flag bit of the registration's module mask is set.
			bPechat.Enabled = (((long)Global.registraciq.zapModuli & 131072L) > 0L);
			lBoln.Text = "Болничен лист № " + dnZapis.blNomer + ", Серия " + dnZapis.blSeriq.ToString() + ", Година " + dnZapis.blGodina.ToString();
			lKadar.Text = "На " + kadar[0].ime;
			lVhNo.Text = "Вх. № " + dnZapis.vhNomer.ToString() + ", записан на " + dnZapis.dataZapis.ToString("dd.MM.yyyy");
			edtpDataBoln.data = dnZapis.dataBoln;
			edtpInv.data = dnZapis.invOtData;
			edtpZapInv.data = dnZapis.zapInvData;
			eZapInvN.Text = dnZapis.zapInvN;
			eSredno.Text = dnZapis.srednoVazn.ToString("0.00");
			edtpPrekratqvane.data = dnZapis.dataPrekratqvane;
			edtpPrekasvane.data = dnZapis.dataPrekasvane;
			edtpOsSt12.data = dnZapis.dataOsSt12;
			edtpOsSt6.data = dnZapis.dataOsSt6;
			eBroi.Text = dnZapis.broiPravootn.ToString();
			ePoredenN.Text = dnZapis.poredenNomer.ToString();

			// An empty period list marks a record opened for the first time; defaults are then
			// derived from the employee data instead of restored.
			if (dnZapis.danniPeriod.Count == 0) {
				Kadar k = kadar[dnZapis.nachalo];
				// The employee's VO.id at the start date decides both the default and whether the
				// insured box can be changed; cases 11, 14 and 27 lock it unchecked.
				switch (k.VO.id) {
					case 11:
					case 14:
						ckbOsig.Checked = false;
						ckbOsig.Enabled = false;
						break;
					case 12:
						ckbOsig.Checked = false;
						ckbOsig.Enabled = true;
						break;
					case 13:
						ckbOsig.Checked = true;
						ckbOsig.Enabled = true;
						break;
					case 27:
						ckbOsig.Checked = false;
						ckbOsig.Enabled = false;
						break;
					default:
						ckbOsig.Checked = true;
						ckbOsig.Enabled = true;
						break;
				}
				// Sick-leave types other than t23_BREMIR_TYPE use the 6-month check,
				// t23_BREMIR_TYPE uses the 12-month one, and each disables the other checkbox.
				// With 0 years and 5 months of service the 6-month box stays unchecked and its
				// date picker stays enabled.
				if (Pero.IsBoln(enTipPero) && enTipPero != TIP_PERO.t23_BREMIR_TYPE) {
					// Setting Checked raises ckbOsig6_CheckedChanged when the value changes, which
					// also sets lOsig6; the next line then sets the picker again.
					ckbOsSt6.Checked = (kadar.osStajMes >= 6 || kadar.osStajGod >= 1);
					edtpOsSt6.Enabled = !ckbOsSt6.Checked;
					ckbOsSt12.Enabled = false;
				} else if (enTipPero == TIP_PERO.t23_BREMIR_TYPE) {
					ckbOsSt12.Checked = (kadar.osStajMes >= 12 || kadar.osStajGod >= 1);
					edtpOsSt12.Enabled = !ckbOsSt12.Checked;
					ckbOsSt6.Enabled = false;
				}

				// A dismissal date before the record's end date is prefilled as the termination
				// date; the NullDateNazUvo marker means no dismissal was found.
				DateTime uvolnenie = kadar.nuCollection.GetDateUvo(dnZapis.krai);
				if (uvolnenie != Konstanti.NullDateNazUvo && uvolnenie < dnZapis.krai) {
					edtpPrekratqvane.data = uvolnenie;
				}
				// A person dismissed on the start date is finally marked uninsured. The switch
				// above still decides whether the box can be edited.
				ckbOsig.Checked = ckbOsig.Checked && !kadar.IsUvo(dnZapis.nachalo);
				// Computed before binding further down, so the grid opens with the new rows.
				dnZapis.danniPeriod = SmetniPeriodi();
				// Stays disabled until bZapazi_Click succeeds, so the defaults just computed get
				// saved first.
				bZatvori.Enabled = false;
			} else {
				// This can raise ckbOsig_CheckedChanged, which enables both sub-checkboxes; the
				// lines after it run later and override that with the saved state.
				ckbOsig.Checked = dnZapis.osiguren;
				ckbOsSt12.Enabled = dnZapis.bremBoln;
				ckbOsSt12.Checked = dnZapis.osSt12;
				edtpOsSt12.Enabled = !ckbOsSt12.Checked && ckbOsSt12.Enabled;
				ckbOsSt6.Enabled = !dnZapis.bremBoln;
				ckbOsSt6.Checked = dnZapis.osSt6;
				edtpOsSt6.Enabled = !ckbOsSt6.Checked && ckbOsSt6.Enabled;
			}

			bindingPeriodi.DataSource = dnZapis.danniPeriod;
			// Under Mono the grid maps its columns to the list's properties only when it is bound anew.
			dgvPeriodi.DataSource = null;
			dgvPeriodi.DataSource = bindingPeriodi;

			Prinositel.PopylniSpisak(cbPrin);
			// The first official is preselected, because both save and print refuse an empty
			// choice.
			if (cbPrin.Items.Count > 0) cbPrin.SelectedIndex = 0;
		}
		/// <summary>
		/// Collection of the employee's records; indexed by 0 for the name and by a date for the
		/// record that applies on that day.
		/// </summary>
		KadarCollection kadar;
		/// <summary>
		/// Absence type, either as passed in or as looked up in the constructor.
		/// </summary>
		TIP_PERO enTipPero;

		private void ckbOsig_CheckedChanged(object sender, EventArgs e) {
			// Both service checkboxes follow the insured box, whether it is changed by the user or
			// by code.
			ckbOsSt12.Enabled = ckbOsSt6.Enabled = ckbOsig.Checked;
		}

		private void ckbOsig6_CheckedChanged(object sender, EventArgs e) {
			lOsig6.Enabled = edtpOsSt6.Enabled = !ckbOsSt6.Checked;
		}

		private void ckbOsig12_CheckedChanged(object sender, EventArgs e) {
			lOsig12.Enabled = edtpOsSt12.Enabled = !ckbOsSt12.Checked;
		}

		// запаметяваме данните
		private void bZapazi_Click(object sender, EventArgs e) {
			int broi, poreden;
			// Checks run in order and stop at the first failure; for example 2 contracts with
			// appendix number 3 is rejected.
			if (int.TryParse(eBroi.Text, out broi) == false || broi < 1) {
				MessageBox.Show(this, "Невалиден брой правоотношения!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else if (int.TryParse(ePoredenN.Text, out poreden) == false || poreden < 1) {
				MessageBox.Show(this, "Невалиден пореден номер на приложението!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else if (poreden > broi) {
				MessageBox.Show(this, "Поредният номер на приложението надхвърля броя правоотношения!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			} else {
				decimal srVazn;
				// An empty or non-numeric average always fails. A value below 0.01 fails only when
				// an order number has been entered, so 0 is accepted when there is no order.
				if (decimal.TryParse(eSredno.Text, out srVazn) == false || (eZapInvN.Text != "" && srVazn < 0.01M)) {
					MessageBox.Show(this, "Некоректна стойност за средно възнаграждение!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} else if (cbPrin.SelectedIndex == -1) {
					MessageBox.Show(this, "Не сте избрали длъжностно лице!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				} else {
					dnZapis.dataBoln = edtpDataBoln.data;
					dnZapis.invOtData = edtpInv.data;
					dnZapis.zapInvN = eZapInvN.Text;
					dnZapis.zapInvData = edtpZapInv.data;
					dnZapis.srednoVazn = srVazn;
					dnZapis.broiPravootn = broi;
					dnZapis.poredenNomer = poreden;
					dnZapis.dataOsSt6 = edtpOsSt6.data;
					dnZapis.dataOsSt12 = edtpOsSt12.data;
					dnZapis.dataPrekasvane = edtpPrekasvane.data;
					dnZapis.dataPrekratqvane = edtpPrekratqvane.data;
					dnZapis.osiguren = ckbOsig.Checked;
					dnZapis.osSt12 = ckbOsSt12.Checked;
					dnZapis.osSt6 = ckbOsSt6.Checked;
					// Derived from the absence type, not from a checkbox; Load and bPechat_Click
					// read this saved value.
					dnZapis.bremBoln = (enTipPero == TIP_PERO.t23_BREMIR_TYPE);

					Prinositel p = new Prinositel();
					p.getObj(cbPrin.Text);
					dnZapis.prinID = p.id;

					// Records without a positive dnevnikID are changed only in memory here.
					if (dnZapis.dnevnikID > 0) dnZapis.ObnoviDB(null);
					bZatvori.Enabled = true;
				}
			}
		}

		// принтираме Приложение №15
		private void bPechat_Click(object sender, EventArgs e) {
			if (cbPrin.SelectedIndex == -1) {
				MessageBox.Show(this, "Не сте избрали длъжностно лице!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			string sPril15Ref = "pril15.ref";
			// KraiNaFile already being true right after opening is taken to mean the template is
			// missing.
			TplFile TPLFile = new TplFile(prilTpl);
			if (TPLFile.KraiNaFile) {
				MessageBox.Show("Файлът 'pril15.tpl' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
				TPLFile.Close();
				return;
			}

			using (StreamWriter streamWriter1 = new StreamWriter(sPril15Ref, false, Encoding.GetEncoding(1251))) {
				// Each SledvastFormat call moves one step through the template, so the order of
				// calls below must match the template's layout; a skipped or extra call shifts
				// every following field. For example, a blNomer of 123 prints as 0000123.
				string line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.blNomer.ToString("0000000"), dnZapis.blSeriq, dnZapis.blGodina, dnZapis.dataBoln == Konstanti.NullDate ? dnZapis.nachalo.ToString("dd.MM.yyyy") : dnZapis.dataBoln.ToString("dd.MM.yyyy"));
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.vhNomer, dnZapis.dataZapis.ToString("dd.MM.yyyy"));
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.broiPravootn);
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.poredenNomer);

				Kadar k = kadar[dnZapis.nachalo];
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, k.lnch ? "ЛНЧ" : "ЕГН", k.egn);
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, k.VO.id);
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, (new Bulstat(Global.rabMesec)).bulstat);

				// These names are registered with the template reader before the lines that follow
				// are read. BREM follows the absence type, while the two blocks below follow the
				// saved dnZapis.bremBoln.
				if (ckbOsig.Checked) TPLFile.Define("OSIG");
				if (enTipPero == TIP_PERO.t23_BREMIR_TYPE) TPLFile.Define("BREM");
				// For t23_BREMIR_TYPE (pregnancy) records both lines of the 6-month block are read and a dash
				// is written instead. The 12-month block below does the same for all other
				// records.
				if (dnZapis.bremBoln) {		//ако е бременност болнич.
					line = TPLFile.SledvastFormat(streamWriter1);
					line = TPLFile.SledvastFormat(streamWriter1);
					streamWriter1.WriteLine("\t    -");
				} else if (ckbOsSt6.Checked) {
					TPLFile.Define("OSST6");
				} else {
					line = TPLFile.SledvastFormat(streamWriter1);
					line = TPLFile.SledvastFormat(streamWriter1);
					streamWriter1.WriteLine(line, edtpOsSt6.data.ToString("dd.MM.yyyy"));
				}
				if (!dnZapis.bremBoln) {
					line = TPLFile.SledvastFormat(streamWriter1);
					line = TPLFile.SledvastFormat(streamWriter1);
					streamWriter1.WriteLine("\t    -");
				} else if (ckbOsSt12.Checked) {
					TPLFile.Define("OSST12");
				} else {
					line = TPLFile.SledvastFormat(streamWriter1);
					line = TPLFile.SledvastFormat(streamWriter1);
					streamWriter1.WriteLine(line, edtpOsSt12.data.ToString("dd.MM.yyyy"));
				}
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.dataPrekratqvane == Konstanti.NullDate ? "" : dnZapis.dataPrekratqvane.ToString("dd.MM.yyyy"));
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.dataPrekasvane == Konstanti.NullDate ? "" : dnZapis.dataPrekasvane.ToString("dd.MM.yyyy"));

				line = TPLFile.SledvastFormat(streamWriter1);
				// One template line is reused for every period row, filled with month, year, from
				// day, to day, working days, hours and working time.
				for (int i = 0; i < dnZapis.danniPeriod.Count; i++) {
					streamWriter1.WriteLine(line, dnZapis.danniPeriod[i].mesec.Month, dnZapis.danniPeriod[i].mesec.Year, dnZapis.danniPeriod[i].otDen, dnZapis.danniPeriod[i].doDen, dnZapis.danniPeriod[i].rabDni, dnZapis.danniPeriod[i].rabChasove, dnZapis.danniPeriod[i].rabVreme);
				}

				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.invOtData == Konstanti.NullDate ? "" : dnZapis.invOtData.ToString("dd.MM.yyyy"));
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.zapInvN, dnZapis.zapInvData == Konstanti.NullDate ? "" : dnZapis.zapInvData.ToString("dd.MM.yyyy"));

				line = TPLFile.SledvastFormat(streamWriter1);
				// VO.id 16 is the same case in which SmetniPeriodi fills hours instead of days.
				streamWriter1.WriteLine(line, k.VO.id == 16 ? "средночасово" : "среднодневно");
				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, dnZapis.srednoVazn > 0M ? dnZapis.srednoVazn.ToString("0.00") : "");

				Prinositel pri = new Prinositel();
				pri.getObj(cbPrin.Text);

				line = TPLFile.SledvastFormat(streamWriter1);
				streamWriter1.WriteLine(line, pri.ime, pri.dlajnost);
				// Copies whatever template lines are left after the last field.
				streamWriter1.WriteLine(TPLFile.PosledniRedove());
				streamWriter1.Flush();
			}
			TPLFile.Close();
			GC.Collect();

            // The document window opens as a child of this form's Owner and shows the file written
            // above.
            new Pechat.FrmDocument(sPril15Ref, Encoding.GetEncoding(1251)) { MdiParent = Owner, Text = "Приложение №15" }.Show();
   		}

		// изчисляване на отработените дни/часове за всеки месец през който е отсъстващ"
		private List<DnevnikZapis.DanniPeriodBolnichen> SmetniPeriodi() {
			// One row per calendar month from nachalo up to the day before naRabota. An absence
			// starting on day 28 of a 31-day month with return on day 3 of the next gives rows 28
			// to 31 and 1 to 2.
			List<DnevnikZapis.DanniPeriodBolnichen> list = new List<DnevnikZapis.DanniPeriodBolnichen>();
			DateTime otData = dnZapis.nachalo;
			Kadar k = kadar[dnZapis.nachalo];
			do{
				DnevnikZapis.DanniPeriodBolnichen dpb = new DnevnikZapis.DanniPeriodBolnichen();
				dpb.mesec = new DateTime(otData.Year, otData.Month, 1);	//първи ден на месеца
				dpb.otDen = otData.Day;
				DateTime naRabotaTekMesec = new DateTime(otData.Year, otData.Month, 1).AddMonths(1).AddDays(-1);	//последен ден на месеца
				// A return inside this month cuts the row at the day before it; otherwise the row
				// runs to the month's end.
				if (dnZapis.naRabota <= naRabotaTekMesec) naRabotaTekMesec = dnZapis.naRabota.AddDays(-1);
				dpb.doDen = naRabotaTekMesec.Day;
				// Rounded away from zero, so 7.5 hours becomes 8.
				dpb.rabVreme = (int)Math.Round((double)k.prodRabDen, 0, MidpointRounding.AwayFromZero);
				int otrDni = 0;	// брой отработени часове/дни
				// Months after the current payroll month use the calendar; the current and earlier
				// months use the day marks stored for the employee. Both split on ';' and index by
				// day minus one.
				if (otData > new DateTime(Global.tekMesec.Year, Global.tekMesec.Month, DateTime.DaysInMonth(Global.tekMesec.Year, Global.tekMesec.Month))) {
					string sofdniTekKal = FrmKalendar.GetCalendar((SqlTransaction)null, otData); //календар
					string[] kalendar = sofdniTekKal.Split(new char[] { ';' });
					for (int i = otData.Day - 1; i < naRabotaTekMesec.Day; i++)
						if (kalendar[i].Contains("*") || kalendar[i].Contains("$")) otrDni++;
				} else {
					string sofdniDBMes = KadarCollection.GetOtrDniDB((int)kadar.kadID, otData); //DB
					string[] otrDniDBMes = sofdniDBMes.Split(new char[] { ';' });
					for (int i = otData.Day - 1; i < naRabotaTekMesec.Day; i++)
						if (otrDniDBMes[i].Contains("*") || otrDniDBMes[i].Contains("$")) otrDni++;
				}
				// VO.id 16 stores hours: 3 days at 7.5 hours give 22.5, rounded to 23. Every other
				// VO.id stores the day count.
				if (k.VO.id == 16) dpb.rabChasove = (int)Math.Round((double)(otrDni * k.prodRabDen), 0, MidpointRounding.AwayFromZero); else dpb.rabDni = otrDni;
				list.Add(dpb);
				otData = naRabotaTekMesec.AddDays(1);
			} while(otData < dnZapis.naRabota);
			return list;
		}

	}
}
