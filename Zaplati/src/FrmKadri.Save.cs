/*
 * Validates the personnel edit form and saves one record for the change date held in cDataPromqna.
 * SaveKad runs its checks in a fixed order, and each failed or declined check shows a message and
 * returns false. It then builds a KadarCollection k, either from a clone of the current Global.kad
 * entry or with a newly issued KadID, and copies the form fields into k[0] and the service totals
 * into k. Inside one SQL transaction it checks for duplicates, aligns service-number lengths,
 * inserts the record and, for a new record, its dependent rows. Only after the commit does it
 * rebuild Global.kadList, reset Global.CurrentKadIx, refresh the search form and append a text log
 * entry.
 */
using System;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.IO;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati
{
	public partial class FrmKadri : Form
	{
		/// <summary>
		/// Returns true only after the transaction commits and the log is written; every refusal,
		/// cancel or database error returns false. When askForNewPeriod is true and bNov still has
		/// its default colour, the user confirms the save date or picks another one in
		/// FrmKadChange. Cancelling that dialog aborts before anything is written.
		/// </summary>
		private bool SaveKad(bool askForNewPeriod)
		{
			// The rights check comes first, so a user without edit rights sees no other prompt.
			if (!Global.prava.kadRedak) {
				MessageBox.Show("Нямате права да променяте кадровата информация!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			if (this.eSlNo.Text.Length < 1) {
				MessageBox.Show("Не сте въвели служебен номер!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			// The current record's KadID and the change date are passed along with the number, so
			// whether an existing number counts as a clash is decided inside IfSlNoExists with
			// that context.
			if (Kadar.IfSlNoExists(this.eSlNo.Text, Global.kad[0].KadID, cDataPromqna)) {
				MessageBox.Show("Въвели сте съществуващ служебен номер!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			if (this.eIme.Text.Length < 1) {
				MessageBox.Show("Не е въведено име!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			// The three spacing rules together allow only single inner spaces: "Ivan Petrov"
			// passes, while " Ivan", "Ivan  Petrov" and "Ivan " are each rejected.
			if (this.eIme.Text[0]==' ') {
				MessageBox.Show("Името не може да започва с интервал!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			if (this.eIme.Text.IndexOf("  ")>-1) {
				MessageBox.Show("Името не може да съдържа два или повече интервала\nнепосредствено един след друг!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			if (this.eIme.Text.EndsWith(" ")) {
				MessageBox.Show("Името не може да завършва с интервал!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			if (eDlajnost.Text.Length == 0) {
				MessageBox.Show("Не е въведена длъжност!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			// This flag is set only when the EGN box is unchecked, the EGN passes IsEGNCorrect, no
			// birth date is entered and the user agrees. The date itself is derived further down,
			// after all remaining checks have passed. When ckbEgn is checked, the EGN is not
			// validated at all.
			bool putLuchNaChd = false;
			if (!ckbEgn.Checked) {
				if (!Kadar.IsEGNCorrect(this.eEgn.Text)) {
					DialogResult result = MessageBox.Show("Некоректно въведен ЕГН!\nДа бъде ли запазен този ЕГН?",
					                                      "Кадрова информация", MessageBoxButtons.YesNo,
					                                      MessageBoxIcon.Question);
					if (result == DialogResult.No) return false;
				} else if (edtpRD.data == Konstanti.NullDate &&
				           MessageBox.Show("Желаете ли да се генерира автоматично датата на раждане?", "Кадрова информация",
				                           MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					putLuchNaChd = true;
			}
			// This is the hour cap for the insured-service hours field: the legal full day when it
			// is above zero, otherwise the employee's own day. With ePalenRabDen "8", a value of
			// 7.5 passes and 9 is rejected.
			float dnevenNorm;
			// Months must be 0–11 and days 0–31. Empty or non-numeric text makes int.Parse or
			// float.Parse throw, and that lands in the single catch below.
			try {
				if (int.Parse(this.eOsStajMes.Text) > 11 ||
				    int.Parse(this.eOsStajMes.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за осигурителен стаж - месеци!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				if (int.Parse(this.eOsStajDen.Text) > 31 ||
				    int.Parse(this.eOsStajDen.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за осигурителен стаж - дни!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				dnevenNorm = ((float.Parse(this.ePalenRabDen.Text) > 0) ? float.Parse(this.ePalenRabDen.Text) :
				              float.Parse(this.eRabDen.Text));
				if (float.Parse(this.eOsStajChas.Text) > dnevenNorm ||
				    float.Parse(this.eOsStajChas.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за осигурителен стаж - часове!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				if (int.Parse(this.eTrStajKlasMes.Text) > 11 ||
				    int.Parse(this.eTrStajKlasMes.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за трудов стаж - месеци!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				if (int.Parse(this.eTrStajKlasDen.Text) > 31 ||
				    int.Parse(this.eTrStajKlasDen.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за трудов стаж - дни!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				if (int.Parse(this.eTrStajPredprMes.Text) > 11 ||
				    int.Parse(this.eTrStajPredprMes.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за трудов стаж в предприятието - месеци!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				if (int.Parse(this.eTrStajPredprDen.Text) > 31 ||
				    int.Parse(this.eTrStajPredprDen.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за трудов стаж в предприятието - дни!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				if (int.Parse(this.eTrStajSysMes.Text) > 11 ||
				    int.Parse(this.eTrStajSysMes.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за трудов стаж в системата - месеци!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
				if (int.Parse(this.eTrStajSysDen.Text) > 31 ||
				    int.Parse(this.eTrStajSysDen.Text) < 0) {
					MessageBox.Show("Некоректно въведена стойност за трудов стаж в системата - дни!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
					return false;
				}
			} catch (Exception) {
				MessageBox.Show("Некоректно въведена стойност за стаж!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			//Поредния номер на ИД не е приемем колекция - единичен е
			int oid;
			// Accepts 1–99, or -1 as a special value. Text "0" or "100" is rejected, and so is
			// text that does not parse.
			if (!int.TryParse(this.eOID.Text, out oid) || (oid < 1 && oid != -1) || oid > 99) {
				MessageBox.Show("Некоректен пореден номер на икономическа дейност!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
				return false;
			}
			//Запомняме старата дата на промяна,
			//защото cDataPromqna може да бъде променена по-долу,
			//а за лога се ползват старите данни
			DateTime cDtPN = new DateTime(cDataPromqna.Ticks);
			// The date question is short-circuited: it is shown only when askForNewPeriod is true
			// and bNov is at its default colour. Otherwise the save proceeds with the current
			// cDataPromqna.
			if (askForNewPeriod && bNov.BackColor == bNovDefaultColor &&
			    MessageBox.Show("Желаете ли да запазите промените към дата " +
			                    cDataPromqna.ToShortDateString() + "?",
			                    "Запазване на кадрова информация",
			                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) {
				FrmKadChange fFrmKadChange = new FrmKadChange(cDataPromqna);
				if (fFrmKadChange.ShowDialog() == DialogResult.OK) {
					cDataPromqna = fFrmKadChange.dateToSave;
				} else {
					return false;
				}
			}
			// k holds a first element from construction. The new-record branch below writes into
			// it directly, while the edit branch replaces it.
			KadarCollection k = new KadarCollection(-1, cDataPromqna);
			//Логване на промяна в кадъра
			string logPromSt = "", logPromKdrSt = "", logNIKad = "";
			// Editing an existing record: the Global.kad entry valid at the chosen date is cloned
			// into k. The schedule is cloned, while otraboteniDni and schet are assigned from
			// Global.kad.
			if (Global.CurrentKadIx > -1) {
				k.Iztrii(0);
				k.Dobavi(Global.kad[cDataPromqna].Clone());
				k.kadID = k[0].KadID;
				k.grafik = Global.kad.grafik.Clone();
				k.otraboteniDni = Global.kad.otraboteniDni;
				k.schet = Global.kad.schet;
				// HasFormChangedKadar returns the field-by-field differences. The header is
				// prepended to them, and it shows the old EGN from the entry at the original date
				// cDtPN next to the new EGN typed in the form.
				HasFormChangedKadar(out logPromSt);
				logPromSt = "===== РЕДАКЦИЯ НА КАДЪР ==================================================================================\r\n" +
					"===== " + string.Format("{0, 16}                                                        Работен месец: {1, 7} =====\r\n",
					                         DateTime.Now.ToString("dd-MM-yyyy HH:mm"),
					                         Global.rabMesec.ToString("MM-yyyy")) +
					"===== " + string.Format("Потребител: {0, -15}                                                                    =====\r\n",
					                         Global.tekushtPotrebitel) +
					"===== " + string.Format("Кадър ID: {0, 5}       Старо ЕГН: {1, 10}       Ново ЕГН {2, 10}       Период: {3, 10} =====\r\n",
					                         k.kadID, Global.kad[cDtPN].egn, this.eEgn.Text,
					                         cDataPromqna.ToString("dd-MM-yyyy")) +
					"==========================================================================================================" +
					logPromSt;
				// Collection-level differences are logged separately, and the closing separator is
				// appended to them.
				HasFormChangedKadarCollection(out logPromKdrSt);
				logPromKdrSt += "\r\n==========================================================================================================\r\n\r\n\r\n";
			} else {
				// New record: the same new id goes to both the collection and its first element. A
				// negative id means no id could be issued.
				k.kadID = k[0].KadID = Kadar.GetNewKadID();
				if (k[0].KadID < 0) {
					MessageBox.Show("Грешка при запазване на кадър!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
					return false;
				}
				logPromSt = "===== НОВ КАДЪР ==========================================================================================\r\n" +
					"===== " + string.Format("{0, 16}                                                        Работен месец: {1, 7} =====\r\n",
					                         DateTime.Now.ToString("dd-MM-yyyy HH:mm"),
					                         Global.rabMesec.ToString("MM-yyyy")) +
					"===== " + string.Format("Потребител: {0, -15}                                                                    =====\r\n",
					                         Global.tekushtPotrebitel) +
					"===== " + string.Format("Кадър ID: {0, 5}                                                             Период: {1, 10} =====\r\n",
					                         k.kadID, cDataPromqna.ToString("dd-MM-yyyy")) +
					"==========================================================================================================\r\n";
				// For a new record every form value is logged. A non-empty logNIKad later also
				// triggers the appointment-dates block of the log.
				logNIKad = string.Format("Служебен номер:\r\n   {0}\r\n", this.eSlNo.Text);
				logNIKad += string.Format("Длъжност:\r\n   {0}\r\n", this.eDlajnost.Text);
				logNIKad += string.Format("Име:\r\n   {0}\r\n", this.eIme.Text);
				logNIKad += string.Format("ЕГН:\r\n   {0}\r\n", this.eEgn.Text);
				logNIKad += string.Format("Пол:\r\n   {0}\r\n", this.cbPol.Text);
				logNIKad += string.Format("Образование:\r\n   {0}\r\n", this.eObrazovanie.Text);
				logNIKad += string.Format("Лична карта №:\r\n   {0}\r\n", this.eLKN.Text);
				logNIKad += string.Format("Лична карта издадена на:\r\n   {0}\r\n", this.edtpLKIzd.text);
				logNIKad += string.Format("Лична карта издадена от:\r\n   {0}\r\n", this.eLKOt.Text);
				logNIKad += string.Format("Дата на раждане:\r\n   {0}\r\n", this.edtpRD.text);
				logNIKad += string.Format("Област:\r\n   {0}\r\n", this.eOblast.Text);
				logNIKad += string.Format("Община:\r\n   {0}\r\n", this.eObstina.Text);
				logNIKad += string.Format("Населено място:\r\n   {0}\r\n", this.eNasm.Text);
				logNIKad += string.Format("Район:\r\n   {0}\r\n", this.eRaion.Text);
				logNIKad += string.Format("Адрес:\r\n   {0}\r\n", this.eAdres.Text);
				logNIKad += string.Format("Пощенски код:\r\n   {0}\r\n", this.ePK.Text);
				logNIKad += string.Format("Държава:\r\n   {0}\r\n", this.cbStrana.Text);
				logNIKad += string.Format("Адрес в чужбина:\r\n   {0}\r\n", this.eAdresChujb.Text);
				logNIKad += string.Format("e-mail:\r\n   {0}\r\n", this.eEmail.Text);
				logNIKad += string.Format("Проект:\r\n   {0}\r\n", this.eProekt.Text);
				logNIKad += string.Format("Без СО:\r\n   {0}\r\n", (ckbBezSO.Checked) ? "Без СО" : "Със СО");
				logNIKad += string.Format("Трудов договор ВО:\r\n   {0}\r\n", this.cbVO.Text);
				logNIKad += string.Format("Система на заплащане:\r\n   {0}\r\n", this.cbSysZap.Text);
				logNIKad += string.Format("Класове върху типове:\r\n   {0}\r\n", this.cbKlasove.Text);
				logNIKad += string.Format("Основание за напускане:\r\n   {0}\r\n", this.cbUvoOsn.Text);
				logNIKad += string.Format("Код по КИД:\r\n   {0}\r\n", this.eNKID.Text);
				logNIKad += string.Format("Квалификационна група:\r\n   {0}\r\n", this.cbKvGrupa.Text);
				logNIKad += string.Format("Код по НКПД:\r\n   {0}\r\n", this.eNKPD.Text);
				logNIKad += string.Format("Пореден номер на ИД:\r\n   {0}\r\n", this.eOID.Text);
				logNIKad += string.Format("Продължителност на работния ден:\r\n   {0}\r\n", this.eRabDen.Text);
				logNIKad += string.Format("Законоустановен работен ден:\r\n   {0}\r\n", this.ePalenRabDen.Text);
				logNIKad += string.Format("График:\r\n   {0}\r\n", grafik.ime);
				logNIKad += string.Format("IBAN:\r\n   {0}\r\n", this.eIBAN.Text);
				logNIKad += string.Format("IBAN за НОИ:\r\n   {0}\r\n", this.eNoiIBAN.Text);
				logNIKad += string.Format("BIC за НОИ:\r\n   {0}\r\n", this.eBic.Text);
				logNIKad += string.Format("Деклариран в НОИ:\r\n   {0}\r\n", (this.ckbNoiDekl.Checked) ? "деклариран" : "не е деклариран");
				logNIKad += string.Format("Осигурителен стаж години:\r\n   {0}\r\n", this.eOsStajGod.Text);
				logNIKad += string.Format("Осигурителен стаж месеци:\r\n   {0}\r\n", this.eOsStajMes.Text);
				logNIKad += string.Format("Осигурителен стаж дни:\r\n   {0}\r\n", this.eOsStajDen.Text);
				logNIKad += string.Format("Осигурителен стаж часове:\r\n   {0}\r\n", this.eOsStajChas.Text);
				logNIKad += string.Format("Трудов стаж за клас години:\r\n   {0}\r\n", this.eTrStajKlasGod.Text);
				logNIKad += string.Format("Трудов стаж за клас месеци:\r\n   {0}\r\n", this.eTrStajKlasMes.Text);
				logNIKad += string.Format("Трудов стаж за клас дни:\r\n   {0}\r\n", this.eTrStajKlasDen.Text);
				logNIKad += string.Format("Трудов стаж в системата години:\r\n   {0}\r\n", this.eTrStajSysGod.Text);
				logNIKad += string.Format("Трудов стаж в системата месеци:\r\n   {0}\r\n", this.eTrStajSysMes.Text);
				logNIKad += string.Format("Трудов стаж в системата дни:\r\n   {0}\r\n", this.eTrStajSysDen.Text);
				logNIKad += string.Format("Трудов стаж в предприятието години:\r\n   {0}\r\n", this.eTrStajPredprGod.Text);
				logNIKad += string.Format("Трудов стаж в предприятието месеци:\r\n   {0}\r\n", this.eTrStajPredprMes.Text);
				logNIKad += string.Format("Трудов стаж в предприятието дни:\r\n   {0}\r\n", this.eTrStajPredprDen.Text);
				logNIKad += string.Format("Осигурителен стаж от предходния месец:\r\n   {0}\r\n", this.eOsStajPMes.Text);
				logNIKad += string.Format("Трудов стаж от предходния месец:\r\n   {0}\r\n", this.eTrStajPMes.Text);
				logNIKad += string.Format("Основание на трудов договор:\r\n   {0}\r\n", this.eDogOsn.Text);
				logNIKad += string.Format("Основно трудово възнаграждение:\r\n   {0}\r\n", this.eOTVazn.Text);
				logNIKad += string.Format("Договор №:\r\n   {0}\r\n", this.eDogN.Text);
				logNIKad += string.Format("Дата на договора:\r\n   {0}\r\n", this.edtpDogData.text);
				logNIKad += string.Format("Срок на договора:\r\n   {0}\r\n", this.edtpDogSrok.text);
				logNIKad += string.Format("Допълнително споразумение №:\r\n   {0}\r\n", this.eDopSporazN.Text);
				logNIKad += string.Format("Дата на допълнително споразумение:\r\n   {0}\r\n", this.edtpDopSporazData.text);
				logNIKad += string.Format("Заповед №:\r\n   {0}\r\n", this.eZapN.Text);
				logNIKad += string.Format("Дата на заповед:\r\n   {0}\r\n", this.edtpZapData.text);
				logNIKad += string.Format("Срок на заповед:\r\n   {0}\r\n", this.edtpZapSrok.text);
			}
			// The position is resolved from its text, and a negative Id is treated as a save
			// failure before any transaction is opened.
			k[0].dlajnost = new Dlajnost(eDlajnost.Text);
			if (k[0].dlajnost.Id < 0) {
				MessageBox.Show("Грешка при запазване на кадър!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return false;
			}
			k[0].gVO = new GVidOsiguren();
			k[0].gVD = new GVidDohod();
			// Index 0 of the qualification-group list means none and maps to 0. Any other choice
			// parses the first two characters of its text, so an entry starting "03" gives 3.
			int tmIx = 0;
			if (cbKvGrupa.SelectedIndex > 0)
				tmIx = int.Parse(cbKvGrupa.Text.Substring(0, 2));
			k[0].kvGrupa = new Kv_grupa(tmIx);
			string tmpSt = "";
			// Only the leading digits are kept: "4711 text" gives "4711", and text starting with a
			// letter gives an empty string. In that case the year-only constructor is used.
			if (eNKID.Text.Length > 0)
				for (int i = 0; i < eNKID.Text.Length; i++) {
					if (!char.IsNumber(this.eNKID.Text, i)) break;
					tmpSt += this.eNKID.Text.Substring(i, 1);
				}
			if (tmpSt.Length == 0)
				k[0].nkid = new Nkid(Global.rabMesec.Year);
			else
				k[0].nkid = new Nkid(tmpSt, Global.rabMesec.Year);
			tmpSt = "";
			if (eNKPD.Text.Length > 0)
				for (int i = 0; i < eNKPD.Text.Length; i++) {
					if (!char.IsNumber(this.eNKPD.Text, i)) break;
					tmpSt += this.eNKPD.Text.Substring(i, 1);
				}
			if (tmpSt.Length == 0)
				k[0].nkpd = new Nkpd(Global.rabMesec.Year);
			else k[0].nkpd = new Nkpd(tmpSt, Global.rabMesec.Year);
			// For each of these three codes, text longer than two characters has its first two
			// characters parsed. Shorter text uses -1 or 0 as shown. A parse failure is swallowed
			// and leaves k[0]'s current value in place.
			try {
				int tmpNum = (this.cbUvoOsn.Text.Length > 2) ? int.Parse(this.cbUvoOsn.Text.Substring(0, 2)) : -1;
				k[0].uvoOsnovanie = new UvoOsn(tmpNum);
			} catch (Exception) {
			}
			try {
				int tmpNum = (this.eDogOsn.Text.Length > 2) ? int.Parse(this.eDogOsn.Text.Substring(0, 2)) : 0;
				k[0].osnovanieDogovor = new DogOsn(tmpNum);
			} catch (Exception) {
			}
			try {
				int tmpNum = (this.cbVO.Text.Length > 2) ? int.Parse(this.cbVO.Text.Substring(0, 2)) : -1;
				k[0].VO = new Vid_osiguren(tmpNum);
			} catch (Exception) {
			}
			k[0].dataDogovor = this.edtpDogData.data;
			k[0].dataPromqna = this.cDataPromqna;
			// The birth date is taken from the EGN digits in this order: year (0–1), month (2–3),
			// day (4–5). Years below 20 fall in the 2000s and the rest in the 1900s. A month above
			// 40 has 40 subtracted and forces the 2000s. For example, 85/03/12 gives 1985-03-12
			// and 05/43/07 gives 2005-03-07. A parse failure leaves the date field as it was.
			if (putLuchNaChd) {
				int godina = 0, mesec = 0, den = 0;
				bool rdErr = false;
				try {
					godina = int.Parse(this.eEgn.Text.Substring(0, 2));
					if (godina < 20)
						godina += 2000;
					else
						godina += 1900;
					mesec = int.Parse(this.eEgn.Text.Substring(2, 2));
					if (mesec > 40) {
						mesec -= 40;
						godina = godina % 100 + 2000;
					}
					den = int.Parse(this.eEgn.Text.Substring(4, 2));
				} catch (Exception) {
					rdErr = true;
				}
				if (!rdErr) edtpRD.data = new DateTime(godina, mesec, den);
			}
			// This is read after the optional derivation, so a generated birth date is the one
			// stored.
			k[0].dataRChujd = this.edtpRD.data;
			k[0].dopSporazumenie = this.edtpDopSporazData.data;
			k[0].srokDogovor = this.edtpDogSrok.data;
			k[0].ZapData = this.edtpZapData.data;
			k[0].ZapSrok = this.edtpZapSrok.data;
			k[0].adres = this.eAdres.Text;
			k[0].adresChujbina = this.eAdresChujb.Text;
			k[0].egn = this.eEgn.Text;
			k[0].email = this.eEmail.Text;
			k[0].ime = this.eIme.Text;
			k[0].lnch = this.ckbEgn.Checked;
			k[0].obrazovanie = this.eObrazovanie.Text;
			k[0].PK = this.ePK.Text;
			// With nothing selected, gender and country fall back to 0 and to an empty string.
			if (cbPol.SelectedIndex > -1)
				k[0].pol = cbPol.SelectedIndex;
			else
				k[0].pol = 0;
			k[0].proekt = this.eProekt.Text;
			int tmIndx = cbStrana.SelectedIndex;
			if (tmIndx > -1)
				k[0].strana = cbStrana.Items[tmIndx].ToString();
			else
				k[0].strana = "";
			k[0].LKIzdadenaNa = this.edtpLKIzd.data;
			k[0].LKIzdadenaOt = this.eLKOt.Text;
			k[0].LKNomer = this.eLKN.Text;
			// Region, municipality and settlement come from the eOblastTmp, eObstinaTmp and
			// eNasmTmp fields, not from the text boxes that the new-record log prints.
			k[0].oblast = this.eOblastTmp;
			k[0].obstina = this.eObstinaTmp;
			k[0].nasm = this.eNasmTmp;
			k[0].raion = this.eRaion.Text;
			k[0].noiBic = this.eBic.Text;
			k[0].IBAN = this.eIBAN.Text;
			// An invalid IBAN only produces a warning, and the save continues with the value as
			// entered. The same holds for the NOI IBAN below.
			if (k[0].IBAN.Length > 0) {
				IBAN ibn = new IBAN(k[0].IBAN);
				if (!ibn.IsIbanCorrect()) {
					MessageBox.Show("Некоректно въведен IBAN!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
				}
			}
			k[0].noiDekl = this.ckbNoiDekl.Checked;
			k[0].noiIBAN = this.eNoiIBAN.Text;
			if (k[0].noiIBAN.Length > 0) {
				IBAN noiIBN = new IBAN(k[0].noiIBAN);
				if (!noiIBN.IsIbanCorrect()) {
					MessageBox.Show("Некоректно въведен IBAN за НОИ!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Warning);
				}
			}
			// Service totals belong to the collection k, not to k[0]. Each empty field is stored
			// as 0.
			if (this.eOsStajGod.Text != "")
				k.osStajGod = int.Parse(this.eOsStajGod.Text);
			else k.osStajGod = 0;
			if (this.eOsStajMes.Text != "")
				k.osStajMes = int.Parse(this.eOsStajMes.Text);
			else k.osStajMes = 0;
			if (this.eOsStajDen.Text != "")
				k.osStajDni = int.Parse(this.eOsStajDen.Text);
			else k.osStajDni = 0;
			if (this.eOsStajChas.Text != "")
				k.osStajChas = float.Parse(this.eOsStajChas.Text);
			else k.osStajChas = 0.0f;
			if (this.eTrStajKlasGod.Text != "")
				k.trStajGod = int.Parse(this.eTrStajKlasGod.Text);
			else k.trStajGod = 0;
			if (this.eTrStajKlasMes.Text != "")
				k.trStajMes = int.Parse(this.eTrStajKlasMes.Text);
			else k.trStajMes = 0;
			if (this.eTrStajKlasDen.Text != "")
				k.trStajDni = int.Parse(this.eTrStajKlasDen.Text);
			else k.trStajDni = 0;
			if (this.eTrStajPredprGod.Text != "")
				k.trStajPredprGod = int.Parse(this.eTrStajPredprGod.Text);
			else k.trStajPredprGod = 0;
			if (this.eTrStajPredprMes.Text != "")
				k.trStajPredprMes = int.Parse(this.eTrStajPredprMes.Text);
			else k.trStajPredprMes = 0;
			if (this.eTrStajPredprDen.Text != "")
				k.trStajPredprDni = int.Parse(this.eTrStajPredprDen.Text);
			else k.trStajPredprDni = 0;
			if (this.eTrStajSysGod.Text != "")
				k.trStajSisGod = int.Parse(this.eTrStajSysGod.Text);
			else k.trStajSisGod = 0;
			if (this.eTrStajSysMes.Text != "")
				k.trStajSisMes = int.Parse(this.eTrStajSysMes.Text);
			else k.trStajSisMes = 0;
			if (this.eTrStajSysDen.Text != "")
				k.trStajSisDni = int.Parse(this.eTrStajSysDen.Text);
			else k.trStajSisDni = 0;
			if (this.eOsStajPMes.Text != "")
				k.osStajChasPMes = float.Parse(this.eOsStajPMes.Text);
			else k.osStajChasPMes = 0.0f;
			if (this.eTrStajPMes.Text != "")
				k.trStajDniPMes = int.Parse(this.eTrStajPMes.Text);
			else k.trStajDniPMes = 0;
			k[0].bezSO = this.ckbBezSO.Checked;
			k[0].Klasove = cbKlasove.SelectedIndex;
			k[0].nomerDogovor = this.eDogN.Text;
			k[0].nomerDopSporaz = this.eDopSporazN.Text;
			k[0].ZapN = this.eZapN.Text;
			k[0].oid = oid;
			// An empty salary is stored as 0. Text that does not parse as a decimal focuses the
			// field and aborts.
			if (this.eOTVazn.Text == "")
				k[0].osnTrudovoVazn = 0;
			else {
				try {
					k[0].osnTrudovoVazn = decimal.Parse(this.eOTVazn.Text);
				} catch (Exception) {
					eOTVazn.Focus();
					MessageBox.Show("Некоректно въведено основно трудово възнаграждение!",
					                "Кадрова информация", MessageBoxButtons.OK,
					                MessageBoxIcon.Error);
					return false;
				}
			}
			// Non-numeric working-day text becomes 0 through TryParse, and the positive-value
			// check below then rejects it.
			float rabDen;
			if (this.eRabDen.Text == "")
				k[0].prodRabDen = 0;
			else k[0].prodRabDen = float.TryParse(this.eRabDen.Text, out rabDen) ? rabDen : 0;
			if (this.ePalenRabDen.Text == "")
				k.palenRabDen = 0;
			else k.palenRabDen = float.Parse(this.ePalenRabDen.Text);
			// Both day lengths must be above zero. An employee day longer than the legal day, such
			// as 10 against 8, needs an explicit Yes to continue.
			if (k[0].prodRabDen <= 0) {
				eRabDen.Focus();
				MessageBox.Show("Не е въведена продължителност на работния ден на кадъра!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return false;
			}
			if (k.palenRabDen <= 0) {
				ePalenRabDen.Focus();
				MessageBox.Show("Не е въведена продължителност на законоустановения пълен работен ден!",
				                "Кадрова информация", MessageBoxButtons.OK,
				                MessageBoxIcon.Error);
				return false;
			}
			if (k[0].prodRabDen > k.palenRabDen)
			if (MessageBox.Show("Продължителността на работня ден на кадъра надхвърля законоустановения пълен работен ден!", "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return false;
			// System of pay falls back to index 0 when nothing is selected.
			if (this.cbSysZap.SelectedIndex > -1)
				k[0].sisZap = this.cbSysZap.SelectedIndex;
			else k[0].sisZap = 0;
			k[0].slNo = this.eSlNo.Text;
			k.belejki = this.eBelejka.Text;
			// If the connection cannot be opened or the transaction cannot start, the method
			// returns false without a message.
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlTransaction trn;
			try {
				if (conn.State != ConnectionState.Open) conn.Open();
				trn = conn.BeginTransaction("SaveKad");
			} catch (Exception) {
				return false;
			}
			try {
				SqlCommand cmd = new SqlCommand();
				cmd.Transaction = trn;
				cmd.Connection = trn.Connection;
				// The duplicate checks cover the calendar month of the change date. A change date
				// in February of a leap year gives day 1 to day 29.
				DateTime otData = new DateTime(cDataPromqna.Year, cDataPromqna.Month, 1);
				DateTime doData = new DateTime(cDataPromqna.Year, cDataPromqna.Month,
				                               DateTime.DaysInMonth(cDataPromqna.Year, cDataPromqna.Month));
				// Each duplicate query looks for another kad_id with the same value and a change
				// date in that month. Answering No throws, and the catch below rolls the whole
				// transaction back. Each reader is closed before the command is reused, since the
				// connection runs one reader at a time.
				if (k[0].IBAN.Length > 0) {
					cmd.CommandText = "SELECT k_iban FROM kadri WHERE k_iban=@stoinost AND kad_id<>@kadID AND k_data_promqna>=@otData AND k_data_promqna<=@doData";
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@stoinost", k[0].IBAN);
					cmd.Parameters.AddWithValue("@kadID", Global.kad.kadID);
					cmd.Parameters.AddWithValue("@otData", otData);
					cmd.Parameters.AddWithValue("@doData", doData);
					SqlDataReader rdr = cmd.ExecuteReader();
					if (rdr.HasRows &&
					    MessageBox.Show("Въведеният IBAN вече съществува!\nДа бъде ли запазен дублиращият се IBAN?", "Kadar::SaveKad",
					                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
						rdr.Close();
						throw new Exception();
					}
					rdr.Close();
				}
				// The EGN check runs on every save, whatever the EGN checkbox holds.
				cmd.CommandText = "SELECT k_egn FROM kadri WHERE k_egn=@stoinost AND kad_id<>@kadID AND k_data_promqna>=@otData AND k_data_promqna<=@doData";
				cmd.Parameters.Clear();
				cmd.Parameters.AddWithValue("@stoinost", k[0].egn);
				cmd.Parameters.AddWithValue("@kadID", Global.kad.kadID);
				cmd.Parameters.AddWithValue("@otData", otData);
				cmd.Parameters.AddWithValue("@doData", doData);
				SqlDataReader rdr2 = cmd.ExecuteReader();
				if (rdr2.HasRows &&
				    MessageBox.Show("Въведеният ЕГН вече съществува!\nДа бъде ли запазен дублиращият се ЕГН?", "Kadar::SaveKad",
				                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
					rdr2.Close();
					throw new Exception();
				}
				rdr2.Close();
				if (k[0].noiIBAN.Length > 0) {
					cmd.CommandText = "SELECT k_noiiban FROM kadri WHERE k_noiiban=@stoinost AND kad_id<>@kadID AND k_data_promqna>=@otData AND k_data_promqna<=@doData";
					cmd.Parameters.Clear();
					cmd.Parameters.AddWithValue("@stoinost", k[0].noiIBAN);
					cmd.Parameters.AddWithValue("@kadID", Global.kad.kadID);
					cmd.Parameters.AddWithValue("@otData", otData);
					cmd.Parameters.AddWithValue("@doData", doData);
					SqlDataReader rdr3 = cmd.ExecuteReader();
					if (rdr3.HasRows &&
					    MessageBox.Show("Въведеният IBAN за НОИ вече съществува!\nДа бъде ли запазен дублиращият се IBAN за НОИ?", "Kadar::SaveKad",
					                    MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No) {
						rdr3.Close();
						throw new Exception();
					}
					rdr3.Close();
				}
				// The first entry of Global.kadList sets the expected service-number length. A
				// shorter number can be padded with trailing '0' characters, so "12" against a
				// length of 4 becomes "1200". A longer number can make EqKadSlnoLen lengthen all
				// existing numbers inside this same transaction. Declining either offer rolls back
				// and returns false.
				if (Global.kadList.Count > 0) {
					if (k[0].slNo.Length < Global.kadList[0].kadSlNo.Length) {
						if (MessageBox.Show("Въведеният служебен номер е по-кратък от останалите, вече съществуващи номера.\nЖелаете ли програмата автоматично да го допълни със символи '0' до достигане на коректна дължина?",
						                    "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
						    DialogResult.Yes) {
							int cI = k[0].slNo.Length;
							for (int i = 0; i < (Global.kadList[0].kadSlNo.Length - cI); i++)
								k[0].slNo += "0";
						} else {
							try { trn.Rollback("SaveKad"); } catch (Exception) { }
							return false;
						}
					} else if (k[0].slNo.Length > Global.kadList[0].kadSlNo.Length) {
						if (MessageBox.Show("Въведеният служебен номер е по-дълъг от останалите, вече съществуващи номера.\nЖелаете ли програмата автоматично да допълни служебните номера в базата данни със символи '0' до достигане на коректна дължина?\nЩе бъдат променени всички съществуващи служебни номера!!!",
						                    "Кадрова информация", MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
						    DialogResult.Yes) {
							if (!Kadar.EqKadSlnoLen(trn, k[0].slNo.Length)) {
								try { trn.Rollback("SaveKad"); } catch (Exception) { }
								return false;
							}
						} else {
							try { trn.Rollback("SaveKad"); } catch (Exception) { }
							return false;
						}
					}
				}
				//Вмъкни кадъра
				if (!k[0].DobaviDB(trn)) {
					throw new Exception();
				}
				//при нов кадър!!!
				if (Global.CurrentKadIx < 0) {
					if (k.schet == null || k.schet.Count == 0) {
						k.schet = new SchetovodnaCollection();
						k.schet.Dobavi(new Schetovodna(0, k));
					}
					if (!k.schet[0].DobaviDB(trn)) {
						throw new Exception();
					}
					if (k.stariSumi == null) {
						k.stariSumi = new StariSumiCollection();
						k.stariSumi.kad = k;
					}
					if (!k.stariSumi.DobaviDB(trn)) {
						throw new Exception();
					}
					if (k.grafik == null)
						k.grafik = new Grafik(this.cDataPromqna);
					k.nuCollection = Global.kad.nuCollection;
					k.nuCollection.kadID = k.kadID;
					k.nuCollection.ZapaziDB(trn);
				}
				// If no accounting entry starts on the change day, the entry valid at that date is
				// split at that day with Promqna. Then the form's schedule is saved.
				bool haveCurSch = false;
				for (int i = 0; i < k.schet.Count; i++)
					if (k.schet[i].otDen == this.cDataPromqna.Day) {
					haveCurSch = true;
					break;
				}
				if (!haveCurSch) k.schet[this.cDataPromqna].Promqna(this.cDataPromqna.Day, trn);
				k.SetGrafik(grafik, trn);
				// Nothing is persisted until this commit. Any exception rolls back, and the
				// finally block closes the connection on every path, including the early returns
				// above.
				trn.Commit();
			} catch (Exception) {
				try { trn.Rollback("SaveKad"); } catch (Exception) { }
				return false;
			} finally {
				conn.Close();
			}
			// The list is rebuilt from the database so the saved record's position can be found,
			// and CurrentKadIx points at it from then on.
			Global.kadList = new KadriPoRedCollection(Global.rabMesec);
			Global.CurrentKadIx = Global.kadList.IndexOf(k[0].KadID);
			for (int i = 0; i < Global.kad.schet.Count; i++) {
				Schetovodna.ResetSmqtaneSchet(Global.kad.schet[i].schetID, Global.rabMesec);
			}
			//Включвай бутона за уволнение!
			if (!this.bNazUvo.Enabled) {
				this.bNazUvo.Enabled = true;
				this.bNazUvo_Click(this, null);
			}
			//Актуализирай образованията
			if (!eObrazovanie.AutoCompleteCustomSource.Contains(eObrazovanie.Text))
				eObrazovanie.AutoCompleteCustomSource.Add(eObrazovanie.Text);
			Global.frmTyrsene.InitTyrseneCollection(Global.rabMesec);
			string tmpSN = "";
			// The appointment and dismissal dates are written only for a new record. The
			// NullDateNazUvo and EndDate markers are printed as question marks instead of dates.
			if (logNIKad.Length > 0) {
				tmpSN += "Дати на назначаване и уволнение:\r\n";
				for (int a = 0; a < Global.kad.nuCollection.Count; a++)
					tmpSN += String.Format("   {0} - {1}\r\n",
					                              ((Global.kad.nuCollection[a].From == Konstanti.NullDateNazUvo) ? "??????????" :
					                              Global.kad.nuCollection[a].From.ToString("dd-MM-yyyy")),
					                              ((Global.kad.nuCollection[a].To == Konstanti.EndDate) ? "??????????" :
					                              Global.kad.nuCollection[a].To.ToString("dd-MM-yyyy")));
				tmpSN += "==========================================================================================================\r\n\r\n\r\n";
			}
			//Прави запис в лог файла
			if (Global.logDir.Length > 0) {
				StreamWriter stmW = new StreamWriter(Global.logDir + DateTime.Now.ToString("yyyyMMdd") + ".klg", true, Encoding.Unicode);
				stmW.Write(logPromSt + logPromKdrSt + logNIKad + tmpSN);
				stmW.Flush();
				stmW.Close();
			}
			return true;
		}
	}
}
