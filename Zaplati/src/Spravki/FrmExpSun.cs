/*
 * Collects the export settings for one accounting scheme, saves them, and writes a delimited
 * ledger file from the scheme's templates. The load handler fills the fields from the remembered
 * settings. The OK handler validates them, stores them, and runs Export inside a progress window.
 * If that run is not interrupted, it opens the written file as a document window. Export emits a
 * header, then one debit and one credit line for each employee with a non-zero amount.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
    public partial class FrmExpSun : Form
    {
        /// <summary>
        /// Remembered values; shown on load, overwritten and saved on OK.
        /// </summary>
        private NastroikiSun nastr;
        /// <summary>
        /// Scheme passed by the caller; its templates drive the export and its name is displayed.
        /// </summary>
        private SchetovodnaShema csShema;

        public FrmExpSun(SchetovodnaShema shema)
        {
            InitializeComponent();
            nastr = new NastroikiSun();
            csShema = shema;
        }

        /// <summary>
        /// The date defaults to the last day of the working month, e.g. a working month of February
        /// 2024 gives 29 Feb 2024.
        /// </summary>
        private void FrmExpSun_Load(object sender, EventArgs e)
        {
            DateTime mesec = Global.rabMesec;
            edtpData.data = new DateTime(mesec.Year, mesec.Month, DateTime.DaysInMonth(mesec.Year, mesec.Month));
            eOpisanie.Text = nastr.sOpisanie;
            eIzhFile.Text = nastr.sIzhFile;
            eRazdelitel.Text = nastr.sRazdelitel;
            eDepBroiZn.Text = nastr.iDepBroiZn.ToString();
            eImeShema.Text = csShema.ime;
        }

        /// <summary>
        /// The button's DialogResult is OK, so every failed check resets it to None to keep the
        /// dialog open.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            if (eOpisanie.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели описание!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eOpisanie.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            if (eIzhFile.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели име за изходния файл!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eIzhFile.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            if (eRazdelitel.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели разделител!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eRazdelitel.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            int depBroiZn;
            // Non-numeric text, zero or negative values are rejected, since the count is used to
            // cut the department code.
            if (!int.TryParse(eDepBroiZn.Text, out depBroiZn) || depBroiZn < 1)
            {
                MessageBox.Show(this, "Некоректен брой знаци за департамент!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eDepBroiZn.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            //--
            nastr.sOpisanie = eOpisanie.Text;
            nastr.sIzhFile = eIzhFile.Text;
            nastr.iDepBroiZn = depBroiZn;
            nastr.sRazdelitel = eRazdelitel.Text;
            // Settings are saved before exporting, so they are kept even if the export is then
            // interrupted.
            nastr.Zapazvane();
            //--
            object[] parametri = new object[] { csShema, eIzhFile.Text, eOpisanie.Text, eRazdelitel.Text, depBroiZn, edtpData.data };
            // Three labels, matching the three entries Export reports as progress: department,
            // name and number.
            string[] etiketi = new string[] { "Департамент:", "Име:", "Сл. №:" };
            FrmInfoEkran infoEkran = new FrmInfoEkran("Схема: " + csShema.ime, new SpravkaMetod(Export), parametri, etiketi);
            infoEkran.ShowDialog(this);
            // An interrupted run keeps this dialog open and opens no document.
            if (infoEkran.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }
            //--
            FrmDocument dokument = new FrmDocument(eIzhFile.Text, Encoding.GetEncoding(1251));
            dokument.MdiParent = Owner;
            dokument.Text = eIzhFile.Text;
            dokument.Show();
        }

        /// <summary>
        /// Runs on the progress window's background worker; param is the array built in bOK_Click.
        /// </summary>
        private void Export(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            SchetovodnaShema shema = (SchetovodnaShema)param[0];
            string izhFile = (string)param[1];
            string opisanie = (string)param[2];
            string razdelitel = (string)param[3];
            int depBroiZn = (int)param[4];
            DateTime data = (DateTime)param[5];

            // Overwrites any existing file rather than appending.
            using (StreamWriter sw = new StreamWriter(izhFile, false, Encoding.GetEncoding(1251)))
            {
                sw.WriteLine("Сметка{0}Описание{0}Журнал Тип{0}Дебит/Кредит{0}Номер на операцията{0}Дата{0}Сума{0}Период{0}Проект{0}Департамент{0}Номер на Служителя", razdelitel);

                // One list is reused for every progress report: the department, then the employee
                // name and number.
                List<string> info = new List<string> { "", "", "" };
                // {0} is the separator; {7}{8:D3} joins year and zero-padded month, so March 2024
                // gives 2024003, and {6:F2} prints the amount with two decimals.
                const string format = "{1}{0}{2}{0}EMP{0}{3}{0}{4}{0}{5}{0}{6:F2}{0}{7}{8:D3}{0}{9}{0}{10}{0}{11}";

                foreach (SchShablon shablon in shema.shabloni)
                {
                    // Keeps the first depBroiZn characters, e.g. template "0312" with 2 gives
                    // department "03"; a template shorter than the count makes Remove throw.
                    string departament = shablon.shablon.Remove(depBroiZn);
                    KadriPoRedCollection kadri = new KadriPoRedCollection(shablon.shablon, Global.rabMesec, true, 0);
                    info[0] = departament;

                    // A template with no employees triggers a warning and produces no lines.
                    if (kadri.Count == 0)
                    {
                        MessageBox.Show("Празен шаблон '" + shablon.shablon + " '!", shablon.shema.ime, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        continue;
                    }

                    for (int i = 0; i < kadri.Count; i++)
                    {
                        // Cancellation is checked once per employee; the file keeps the lines
                        // already written.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // predi60 keeps only people born before 1960, and sled59 only those born
                        // in 1960 or later.
                        if (shablon.rodeni == FilterRodeni.predi60 && kadri[i].dataRajdane.Year > 1959)
                            continue;
                        if (shablon.rodeni == FilterRodeni.sled59 && kadri[i].dataRajdane.Year < 1960)
                            continue;

                        info[1] = kadri[i].ime;
                        info[2] = kadri[i].kadSlNo;
                        // Percent within the current template, e.g. employee 3 of 12 gives 25. It
                        // is reported before the amount check, so skipped employees still advance
                        // it.
                        worker.ReportProgress((int)((float)(i + 1) / kadri.Count * 100f), info);

                        decimal suma = FrmSchetShemi.CalcSumaSlujitel(kadri[i], shablon);
                        // Amounts below 0.01 in absolute value produce no lines.
                        if (Math.Abs(suma) < 0.01m)
                            continue;

                        // The employee number is the EGN without its first two characters.
                        string slujitelNo = kadri[i].EGN.Substring(2);
                        // The debit line carries the employee number. The operation number is the
                        // date as MMyy, and the project column is empty.
                        sw.WriteLine(format, razdelitel, shablon.smetkaDebit, opisanie, "D", data.ToString("MMyy"), data.ToString("yyyyMMdd"), suma, data.Year, data.Month, "", departament, slujitelNo);
                        // The matching credit line has the same amount and leaves the employee
                        // number empty.
                        sw.WriteLine(format, razdelitel, shablon.smetkaKredit, opisanie, "C", data.ToString("MMyy"), data.ToString("yyyyMMdd"), suma, data.Year, data.Month, "", departament, "");
                    }
                }
                sw.Close();
            }
        }

        /// <summary>
        /// Settings for this export, stored in the "ExpSun" section.
        /// </summary>
        private class NastroikiSun : Nastroiki
        {
            public string sOpisanie;
            public string sIzhFile;
            public string sRazdelitel;
            public int iDepBroiZn;

            internal NastroikiSun() { }

            /// <summary>
            /// With no configuration, all four defaults apply. Otherwise each missing key falls
            /// back to its own default. A stored count that is not a number leaves iDepBroiZn at 0,
            /// which OK then rejects.
            /// </summary>
            protected override void ZarediNastroiki()
            {
                if (config == null)
                {
                    sOpisanie = "Начислени заплати";
                    sIzhFile = "ExpSun.txt";
                    sRazdelitel = ";";
                    iDepBroiZn = 2;
                    return;
                }
                //--
                if (config.Stoinosti["sOpisanie"] != null)
                    sOpisanie = config.Stoinosti["sOpisanie"].Value;
                else
                    sOpisanie = "Начислени заплати";
                //--
                if (config.Stoinosti["sIzhFile"] != null)
                    sIzhFile = config.Stoinosti["sIzhFile"].Value;
                else
                    sIzhFile = "ExpSun.txt";
                //--
                if (config.Stoinosti["sRazdelitel"] != null)
                    sRazdelitel = config.Stoinosti["sRazdelitel"].Value;
                else
                    sRazdelitel = ";";
                //--
                if (config.Stoinosti["iDepBroiZn"] != null)
                    int.TryParse(config.Stoinosti["iDepBroiZn"].Value, out iDepBroiZn);
                else
                    iDepBroiZn = 2;
            }

            /// <summary>
            /// Missing keys are added and existing ones updated; the count is stored as text.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                if (config.Stoinosti["sOpisanie"] == null)
                    config.Stoinosti.Add("sOpisanie", sOpisanie);
                else
                    config.Stoinosti["sOpisanie"].Value = sOpisanie;
                //--
                if (config.Stoinosti["sIzhFile"] == null)
                    config.Stoinosti.Add("sIzhFile", sIzhFile);
                else
                    config.Stoinosti["sIzhFile"].Value = sIzhFile;
                //--
                if (config.Stoinosti["sRazdelitel"] == null)
                    config.Stoinosti.Add("sRazdelitel", sRazdelitel);
                else
                    config.Stoinosti["sRazdelitel"].Value = sRazdelitel;
                //--
                if (config.Stoinosti["iDepBroiZn"] == null)
                    config.Stoinosti.Add("iDepBroiZn", iDepBroiZn.ToString());
                else
                    config.Stoinosti["iDepBroiZn"].Value = iDepBroiZn.ToString();
            }

            protected override void SetSectionName()
            {
                sectionName = "ExpSun";
            }
        }
    }
}
