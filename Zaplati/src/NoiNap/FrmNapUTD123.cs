/*
 * Builds, for the employees of one unit, a comma-separated file of notification records about a
 * move to a new employer, then fills a protocol from a template, lets the user save both files and
 * opens the saved protocol. bDobavi_Click checks the input, gathers the employees and runs Uved
 * through FrmInfoEkran; Uved writes one line per employee still employed at month end via RedUved.
 * RedUved raises three counters kept across clicks. The counters decide whether the file is
 * appended to or overwritten, and they feed the label and the protocol. bOK_Click needs at least
 * one record, then calls PopalniPrPismo and ZapisNaDisketa in that order and keeps the dialog open
 * if either fails.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati.NoiNap
{
    public partial class FrmNapUTD123 : Form, INoiNapFunc
    {
        /// <summary>
        /// These names have no folder, so StreamWriter and File.Copy resolve them against the
        /// process's current directory.
        /// </summary>
        private string sNapFile = "UTD2004.TXT";
        private string sPrPismo = "UTD2004.PRN";
        /// <summary>
        /// Template read by TplFile in PopalniPrPismo; if it is not found, OK stops with an error
        /// message.
        /// </summary>
        private string sPrpTpl = "PRPUTD123.TPL";

        /// <summary>
        /// Employer data loaded once in the constructor; its bulstat goes into every record line
        /// and several protocol fields.
        /// </summary>
        private volatile DanniRab rab;

        /// <summary>
        /// Set only in ZapisNaDisketa once the user picks a target for the protocol; bOK_Click then
        /// opens that copy.
        /// </summary>
        private string sPytPrp;  //път до протокола за предаване на информацията в НАП

        /// <summary>
        /// Incremented in RedUved on the worker thread and read on the UI thread after the progress
        /// dialog closes. They are never reset after construction, so several Add clicks add up,
        /// and a sum above zero makes Uved append rather than overwrite.
        /// </summary>
        private volatile int broiZapisiRed;
        private volatile int broiZapisiKor;
        private volatile int broiZapisiIztr;

        public FrmNapUTD123()
        {
            InitializeComponent();
            rab = new DanniRab();
            rab.LoadFromDB();
            broiZapisiKor = broiZapisiIztr = broiZapisiRed = 0;

        }

        /// <summary>
        /// cbOsnovanie is left without a selection, so bDobavi_Click makes the user pick a basis.
        /// </summary>
        private void FrmNapUTD123_Load(object sender, EventArgs e)
        {
            eBulstat.Text = rab.bulstat;
            eOid.Text = new Oid(Global.rabMesec).kod.ToString();
            edtpData.data = DateTime.Today;
            Predstavitel.PopylniSpisak(cbPred);
            if (cbPred.Items.Count > 0)
                cbPred.SelectedIndex = 0;
            cbVidDanni.SelectedIndex = 0;
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bDobavi_Click(object sender, EventArgs e)
        {
            // Checks run in order and stop at the first failure, focusing the field at fault.
            if (cbOsnovanie.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали основание!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbOsnovanie.Focus();
                return;
            }
            // Only the length is checked: 9 or 13 characters pass, so "12345678" (8) is rejected
            // while the characters themselves are not examined.
            if (eNovBulstat.Text.Length != 9 && eNovBulstat.Text.Length != 13)
            {
                MessageBox.Show(this, "Невалиден булстат!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eNovBulstat.Focus();
                return;
            }
            if (eNovoIme.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели новото име на предприятието!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eNovoIme.Focus();
                return;
            }

            // An empty collection for the unit text and working month is treated as an unknown
            // unit.
            KadriPoRedCollection licaRab = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
            if (licaRab.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eZveno.Focus();
                return;
            }
            int vidDanni = cbVidDanni.SelectedIndex;
            // The basis is stored 1-based (first item gives 1), while the data kind stays 0-based:
            // 0, 1 or 2.
            int osnovanie = cbOsnovanie.SelectedIndex + 1;

            string zaglavie = Text;
            // The order of this array must match the casts at the start of Uved.
            FrmInfoEkran frmInfoEkran = new FrmInfoEkran(zaglavie, new SpravkaMetod(Uved),
                new object[] { licaRab, vidDanni, osnovanie, edtpData.data, eNovBulstat.Text, eNovoIme.Text, eZveno.Text});
            frmInfoEkran.ShowDialog(this);

            // Setting DialogResult to None keeps the form open when this runs from bOK_Click;
            // records written before the interruption are still counted.
            if (frmInfoEkran.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }
            
            // Shows regular/corrected/deletion counts, for example "3/0/0".
            lZapisi.Text = broiZapisiRed + "/" + broiZapisiKor + "/" + broiZapisiIztr;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // With no records yet, one Add is tried. If the total is still zero (a check failed or
            // every employee was skipped), the form stays open. bOK has DialogResult OK and would
            // otherwise close it.
            if (broiZapisiRed + broiZapisiKor + broiZapisiIztr == 0)
            {
                bDobavi_Click(bDobavi, e);
                if (broiZapisiRed + broiZapisiKor + broiZapisiIztr == 0)
                {
                    eZveno.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            if (!PopalniPrPismo())
            {
                DialogResult = DialogResult.None;
                return;
            }

            if (!ZapisNaDisketa())
            {
                DialogResult = DialogResult.None;
                return;
            }

            // "ANSI" selects code page 1251 and any other value selects 866. Uved and
            // PopalniPrPismo make the same choice, so the protocol is shown in the encoding it was
            // written with.
            Encoding enc;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
                enc = Encoding.GetEncoding(1251);
            else
                enc = Encoding.GetEncoding(866);
            FrmDocument frmD = new FrmDocument(sPytPrp, enc);
            // The protocol window opens as an MDI child of this dialog's owner.
            frmD.MdiParent = this.Owner;
            frmD.Text = sPytPrp;
            frmD.Show();
            Close();
        }

        /// <summary>
        /// Runs on the background worker started by FrmInfoEkran. A cancel request is checked
        /// before each employee.
        /// </summary>
        private void Uved(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kprc = (KadriPoRedCollection)param[0];
            int vidDanni = (int)param[1];
            int osnovanie = (int)param[2];
            DateTime dataPromqna = (DateTime)param[3];
            string novBulstat = (string)param[4];
            string novoIme = (string)param[5];
            string zveno = (string)param[6];

            DateTime mesec = Global.rabMesec;
            // Last day of the working month; a February in a leap year gives the 29th.
            DateTime krMes = new DateTime(mesec.Year, mesec.Month, DateTime.DaysInMonth(mesec.Year, mesec.Month));

            Encoding enc;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
                enc = Encoding.GetEncoding(1251);
            else
                enc = Encoding.GetEncoding(866);

            // Appends when earlier clicks already wrote records, otherwise starts a fresh file.
            using (StreamWriter fileUved = new StreamWriter(FileSpravka(), broiZapisiRed + broiZapisiKor + broiZapisiIztr > 0, enc))
            {
                for (int i = 0; i < kprc.Count; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Провеяваме дали работникът е напуснал 
                    NazUvoPeriodCollection nc = new NazUvoPeriodCollection((long)kprc[i].kadID);
                    // A non-default date from GetDateUvo for month end marks the person as having
                    // left. That person gets no line and no count.
                    if (nc.GetDateUvo(krMes) != default(DateTime))
                    {
                        continue;
                    }

                    // Percent done: with 4 employees, i = 0 reports 25. Skipped employees report
                    // no progress.
                    worker.ReportProgress((int)((float)(i + 1) / (float)(kprc.Count) * 100), kprc[i]);
                    Application.DoEvents();
                    RedUved(kprc[i], vidDanni, osnovanie, novBulstat, novoIme, dataPromqna, fileUved);
                }
                fileUved.Close();
            }
        }

        /// <summary>
        /// Writes one record line: kind, basis, quoted bulstat and new bulstat, day, month and year
        /// of the change, quoted EGN, the person flag, three name parts and a fixed quoted value.
        /// Fields are joined by commas.
        /// </summary>
        private void RedUved(KadarPoRed kpr, int vidDanni, int osnovanie, string novBulstat, string novoIme, DateTime dataPromqna, StreamWriter fileUved)
        {
            string razdelitel = ",";
            // вид на представянето на данните
            fileUved.Write(vidDanni + razdelitel);
            // основание
            fileUved.Write(osnovanie + razdelitel);
            // булСтат
            fileUved.Write("\"" + rab.bulstat + "\"" + razdelitel);
            // нов БулСтат
            fileUved.Write("\"" + novBulstat + "\"" + razdelitel);
            // дата на промяна на работодателя
            fileUved.Write(dataPromqna.ToString("dd") + razdelitel);
            // The change date is split into separate zero-padded fields, for example 05, 03 and
            // the four-digit year.
            fileUved.Write(dataPromqna.ToString("MM") + razdelitel);
            fileUved.Write(dataPromqna.ToString("yyyy") + razdelitel);
            // ЕГН
            fileUved.Write("\"" + kpr.EGN + "\"" + razdelitel);
            // данните се отнасят за
            int otnaseZa = (kpr.flagLnch == 0) ? 0 : 2;
            // flagLnch 0 gives 0; any other value gives 2.
            fileUved.Write(otnaseZa + razdelitel);
            // име на лицето
            // малко име
            string imeLice = Kadar.MalkoIme(kpr.ime).ToUpper();
            // Each name part is uppercased and cut to 25 characters, so a 30-character name keeps
            // its first 25.
            if (imeLice.Length > 25)
                imeLice = imeLice.Remove(25);
            fileUved.Write("\"" + imeLice + "\"" + razdelitel);
            // презиме
            imeLice = Kadar.Prezime(kpr.ime).ToUpper();
            if (imeLice.Length > 25)
                imeLice = imeLice.Remove(25);
            fileUved.Write("\"" + imeLice + "\"" + razdelitel);
            // фамилия
            imeLice = Kadar.Familia(kpr.ime).ToUpper();
            if (imeLice.Length > 25)
                imeLice = imeLice.Remove(25);
            fileUved.Write("\"" + imeLice + "\"" + razdelitel);
            fileUved.Write("\"121277044\"");
            fileUved.WriteLine();

            // Counts by kind: 0 is regular, 1 is corrected and anything else is deletion.
            if (vidDanni == 0)
                broiZapisiRed++;
            else if (vidDanni == 1)
                broiZapisiKor++;
            else broiZapisiIztr++;
        }

        // записва справката в отделен файл
        public string FileSpravka()
        {
            return sNapFile;
        }

        public string FileProtokol()
        {
            return sPrPismo;
        }

        // попълва данните в протокола
        public bool PopalniPrPismo()
        {
            // прочитаме шаблона
            TplFile prpTpl = new TplFile(sPrpTpl);

            // Проверяваме дали е работен
            if (prpTpl.KraiNaFile)
            { // Файлът не е намерен
                // Stops before the protocol file is created, so bOK_Click keeps the dialog open.
                MessageBox.Show("Файлът '" + sPrpTpl + "' не беше намерен!",
                    "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
                prpTpl.Close();
                return false;
            }

            Predstavitel pred = new Predstavitel();
            // The representative is looked up by the combo box text. The list filled in Load may
            // be empty.
            pred.getObj(cbPred.Text);

            Encoding enc;
            if (Global.appSettings.configuration.AppSettings.Settings["NoiEncoding"].Value == "ANSI")
                enc = Encoding.GetEncoding(1251);
            else
                enc = Encoding.GetEncoding(866);
            using (StreamWriter fPecat = new StreamWriter(FileProtokol(), false, enc))
            {
                // Each SledvastFormat call takes the template's next format line, so the order of
                // these calls must follow the order of placeholders in the template.
                string red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, rab.companyName.ToUpper());

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, rab.bulstat);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, rab.nasm.ToUpper());

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, rab.pk);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, rab.addressCor);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, rab.phone, rab.email);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, rab.tpNoiIme);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                // The three counters here are the same totals shown in lZapisi.
                fPecat.WriteLine(red, broiZapisiRed);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, broiZapisiKor);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, broiZapisiIztr);

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, pred.ime.ToUpper());

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                // An unset issue date (NullDate) is replaced by blanks, so the fields after it
                // keep their width.
                fPecat.WriteLine(red, pred.egn, pred.lkn,
                    (pred.lkIzdNa == Konstanti.NullDate) ? "             " : pred.lkIzdNa.ToString("dd.MM.yyyy г."));

                red = prpTpl.SledvastFormat(fPecat).ToUpper();
                fPecat.WriteLine(red, DateTime.Today.ToString("dd.MM.yyyy г."));

                // Called once more with no value to format.
                prpTpl.SledvastFormat(fPecat);

                prpTpl.Close();
                fPecat.Close();
            }

            return true;
        }

        // запис на готовите файлове върху избран от потребителя диск
        public bool ZapisNaDisketa()
        {
            // Two save dialogs, notification first and protocol second. Cancelling either returns
            // false, even if the first file was already copied.
            SaveFileDialog sfDlg = new SaveFileDialog();
            sfDlg.RestoreDirectory = true;
            sfDlg.Title = "Изберете къде да бъде записан файла.";
            try
            {

                sfDlg.FileName = FileSpravka();
                if (sfDlg.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                // Copying overwrites an existing target. Any failure is shown in the catch below
                // and the method returns false.
                File.Copy(FileSpravka(), sfDlg.FileName, true);

                sfDlg.FileName = FileProtokol();
                if (sfDlg.ShowDialog(this) != DialogResult.OK)
                {
                    return false;
                }
                // Stored before copying so bOK_Click can open the user's copy.
                sPytPrp = sfDlg.FileName;
                File.Copy(FileProtokol(), sfDlg.FileName, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            base.OnHelpRequested(hevent);
            // F1 always opens help topic 402. Setting Handled stops further help processing.
            Help.ShowHelp(this, hlpUved123.HelpNamespace, HelpNavigator.TopicId, "402");
            hevent.Handled = true;
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            Help.ShowHelp(this, hlpUved123.HelpNamespace, HelpNavigator.TopicId, "402");
        }
    }
}
