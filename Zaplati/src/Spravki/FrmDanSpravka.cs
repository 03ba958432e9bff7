/*
 * Builds tax reports for the employees of one unit over a chosen range of months and writes them
 * to a text file, which is then opened in a document window. The dialog's event handlers keep the
 * options consistent, and bOK_Click validates the period, packs the choices into a bit mask and
 * hands either Belejka (one certificate per employee) or RazlikaDod (a table of DOD differences)
 * as a SpravkaMetod delegate to FrmInfoEkran. Both report methods call SmetniRedove once per
 * employee. SmetniRedove leaves its totals in the form's decimal fields, and the report methods
 * read those fields straight afterwards, so the call must come before any value is written.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.IO;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
    public partial class FrmDanSpravka : Form
    {
        /// <summary>
        /// Output file name, relative to the working directory; both report methods overwrite it
        /// and bOK_Click opens it once the run succeeds.
        /// </summary>
        private const string sRefDod = "dod.ref";
        private const string sTplDod = "notedod.tpl";
        private const string sTplDopl = "dopldod.tpl";
        /// <summary>
        /// Tax table passed to every run; it is replaced only when the FrmTablicaDod dialog returns
        /// OK.
        /// </summary>
        private TablicaDodCollection clTablicaDod;

        /// <summary>
        /// Working totals for one employee, filled by SmetniRedove and read right afterwards by
        /// Belejka or RazlikaDod; they are overwritten for each employee, so their values are only
        /// valid between one SmetniRedove call and the next.
        /// </summary>
        private decimal oblDohod;
        private decimal LO;
        private decimal ZO;
        private decimal DZPO;
        private decimal DOD;
        private decimal preizchDOD;
        private decimal danOsnova;
        private decimal namalenaDanOsn;
        private decimal vnPens;
        private decimal vnBezrab;
        private decimal vnZdravno;
        private decimal vnJivot;
        private decimal darenie5;
        private decimal darenie15;
        private decimal darenie50;
        private decimal obstoDareniq;
        private decimal namalenieInvalid;

        public FrmDanSpravka()
        {
            InitializeComponent();
            // The tax table starts out built for the working month and is what bOK_Click hands to
            // the report unless the user edits it.
            clTablicaDod = new TablicaDodCollection(Global.rabMesec);
        }

        /// <summary>
        /// Prefills the period as months in "MM-yy" form, the same form bOK_Click parses after
        /// putting "01-" in front.
        /// </summary>
        private void FrmDanSpravka_Load(object sender, EventArgs e)
        {
            // In January the default is the whole previous year: for a working month of January
            // 2024 the fields become "01-23" and "12-23".
            if (Global.rabMesec.Month == 1)
            {
                eOt.Text = new DateTime(Global.rabMesec.Year - 1, 1, 1).ToString("MM-yy");
                eDo.Text = new DateTime(Global.rabMesec.Year - 1, 12, 1).ToString("MM-yy");
            }
            else
            {
                // Otherwise the default runs from January up to the month before the working
                // month: for May 2023 it is "01-23" to "04-23".
                eOt.Text = new DateTime(Global.rabMesec.Year, 1, 1).ToString("MM-yy");
                eDo.Text = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month - 1, 1).ToString("MM-yy");
            }
        }

        private void ckbDopRab_CheckedChanged(object sender, EventArgs e)
        {
            // For an additional employer the report covers one month, so the end field is disabled
            // (bOK_Click then uses the start month as the end month) and neither recalculation nor
            // the DOD difference report can be chosen.
            ckbPreizch.Enabled = rbRazlikaDod.Enabled = eDo.Enabled = !ckbDopRab.Checked;
            // The basis options are only offered while recalculation is both enabled and ticked;
            // the period basis also needs the DOD difference report.
            rbGodishnaBaza.Enabled = ckbPreizch.Enabled && ckbPreizch.Checked;
            rbPeriod.Enabled = ckbPreizch.Enabled && ckbPreizch.Checked && rbRazlikaDod.Checked;
            ckbSamoZaMes.Enabled = !ckbDopRab.Checked && !rbRazlikaDod.Checked && !ckbPreizch.Checked;
        }

        /// <summary>
        /// Keeps the basis options, the table button, the single-month box and the December advance
        /// box in step with the recalculation box.
        /// </summary>
        private void ckbPreizch_CheckedChanged(object sender, EventArgs e)
        {
            // The DOD difference report always needs recalculation, so unticking it while that
            // report is selected ticks it again; the re-tick raises this handler once more, and
            // that pass sets the other controls.
            if (!ckbPreizch.Checked && rbRazlikaDod.Checked)
            {
                ckbPreizch.Checked = true;
                return;
            }
            rbPeriod.Enabled = ckbPreizch.Checked && rbRazlikaDod.Checked;
            rbGodishnaBaza.Enabled = bTablicaDod.Enabled = ckbPreizch.Checked;
            ckbSamoZaMes.Enabled = !ckbPreizch.Checked;
            // A certificate with recalculation is always on an annual basis.
            if (rbBelejka.Checked && rbGodishnaBaza.Enabled)
                rbGodishnaBaza.Checked = true;
            // Makes sure one basis is always chosen while recalculation is on, defaulting to the
            // period basis.
            if (!rbPeriod.Checked && !rbGodishnaBaza.Checked && ckbPreizch.Checked)
                rbPeriod.Checked = true;
            // The December advance option only applies with recalculation; unticking it when
            // recalculation goes off keeps bit 16 out of the mask built in bOK_Click.
            if (ckbPreizch.Checked)
            {
                ckbAvansDec.Enabled = true;
            }
            else
            {
                ckbAvansDec.Checked = false;
                ckbAvansDec.Enabled = false;
            }
        }

        /// <summary>
        /// When the recalculation box is disabled from elsewhere, the basis options and the table
        /// button follow it, since they mean nothing without it.
        /// </summary>
        private void ckbPreizch_EnabledChanged(object sender, EventArgs e)
        {
            rbPeriod.Enabled = rbGodishnaBaza.Enabled = bTablicaDod.Enabled = ckbPreizch.Enabled && ckbPreizch.Checked;
        }

        private void ckbSamoZaMes_CheckedChanged(object sender, EventArgs e)
        {
            // Single-month mode fixes the end month to the start month and rules out
            // recalculation, the additional employer option and the DOD difference report.
            eDo.Enabled = ckbPreizch.Enabled = ckbDopRab.Enabled = rbRazlikaDod.Enabled = !ckbSamoZaMes.Checked;
        }

        private void rbRazlikaDod_CheckedChanged(object sender, EventArgs e)
        {
            // Selecting the difference report ticks recalculation (which runs
            // ckbPreizch_CheckedChanged) and opens up the period basis.
            if (rbRazlikaDod.Checked)
                ckbPreizch.Checked = rbPeriod.Enabled = true;
            ckbDopRab.Enabled = !rbRazlikaDod.Checked;
            ckbSamoZaMes.Enabled = !rbRazlikaDod.Checked && !ckbPreizch.Checked;
        }

        private void rbBelejka_CheckedChanged(object sender, EventArgs e)
        {
            // Switching back to the certificate while recalculation is on forces the annual basis
            // and blocks the period basis.
            if (rbBelejka.Checked && ckbPreizch.Checked)
            {
                rbGodishnaBaza.Checked = true;
                rbPeriod.Enabled = false;
            }
        }

        private void bTablicaDod_Click(object sender, EventArgs e)
        {
            FrmTablicaDod frmTblDod = new FrmTablicaDod(clTablicaDod);
            // The dialog edits clTablicaDod; the form's table is replaced only on OK, so a
            // cancelled edit keeps the previous one.
            if (frmTblDod.ShowDialog(this) == DialogResult.OK)
                clTablicaDod = frmTblDod.tablicaDOD;
        }

        /// <summary>
        /// Validates the input, runs the chosen report and opens its output; each failure sets
        /// DialogResult to None, because bOK closes the dialog with OK by default.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            // The radio button decides which report method FrmInfoEkran will run.
            SpravkaMetod spr;
            if (rbBelejka.Checked)
                spr = new SpravkaMetod(Belejka);
            else
                spr = new SpravkaMetod(RazlikaDod);

            DateTime otD;
            // The "MM-yy" text is turned into a first-of-month date by adding "01-" in front, so
            // "04-23" is parsed as "01-04-23"; the result depends on the current culture's date
            // order.
            if (!DateTime.TryParse("01-" + eOt.Text, out otD))
            {
                MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOt.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
            DateTime doD;
            // A disabled end field (additional employer or single-month mode) means the period is
            // just the start month.
            if (!eDo.Enabled)
                doD = otD;
            else if (!DateTime.TryParse("01-" + eDo.Text, out doD))
            {
                MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eDo.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
            // The period must not run backwards and must not end after the current month.
            if (otD > doD || doD > Global.tekMesec)
            {
                MessageBox.Show(this, "Невалиден период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOt.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }

            // Bit mask read by the report methods: 1 additional employer, 2 recalculation, 4
            // annual basis, 8 single month, 16 December advance. An option counts only while its
            // control is both enabled and ticked, so recalculation on an annual basis gives 2 | 4
            // = 6.
            int vsichki = 0;
            if (ckbDopRab.Enabled && ckbDopRab.Checked)
                vsichki |= 1;
            if (ckbPreizch.Enabled && ckbPreizch.Checked)
                vsichki |= 2;
            if (rbGodishnaBaza.Enabled && rbGodishnaBaza.Checked)
                vsichki |= 4;
            if (ckbSamoZaMes.Enabled && ckbSamoZaMes.Checked)
                vsichki |= 8;
            // This box is unticked whenever it is disabled, so its Checked state alone is enough
            // here.
            if (ckbAvansDec.Checked)
                vsichki |= 16;

            // An empty list for the typed unit code counts as an unknown unit.
            KadriPoRedCollection kadriCl = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
            if (kadriCl.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eZveno.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
            // The report runs inside FrmInfoEkran; the argument order after the delegate matches
            // the param indexes read by Belejka and RazlikaDod.
            FrmInfoEkran frmEk = new FrmInfoEkran("Данъчни справки", spr, kadriCl, otD, doD, clTablicaDod, vsichki, eZveno.Text);
            frmEk.ShowDialog(this);
            // When the run was interrupted the dialog stays open and no document is shown.
            if (frmEk.prekasvane)
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            // Shows the report file in windows-1251, the encoding both report methods write it in,
            // as a child window of this dialog's owner.
            FrmDocument frmD = new FrmDocument(sRefDod, Encoding.GetEncoding(1251));
            frmD.MdiParent = Owner;
            frmD.Text = sRefDod;
            frmD.Show();
        }

        /// <summary>
        /// Writes one certificate per employee from notedod.tpl into dod.ref. Each value line takes
        /// the next format string from the template, so the number and order of SledvastFormat
        /// calls here must match the template's sections, including those switched on or off by
        /// Define and Undefine.
        /// </summary>
        private void Belejka(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadriCl = (KadriPoRedCollection)param[0];
            DateTime otd = (DateTime)param[1];
            DateTime dod = (DateTime)param[2];
            TablicaDodCollection tdc = (TablicaDodCollection)param[3];
            int vsichki = (int)param[4];
            bool zaDopRab = (vsichki & 1) != 0;
            bool preizch = (vsichki & 2) != 0;
            bool samoZaMes = (vsichki & 8) != 0;
            bool avansDec = (vsichki & 16) != 0;
            string zveno = (string)param[5];
            // With no table given, one is built for the end month of the period.
            if (tdc == null)
                tdc = new TablicaDodCollection(dod);

            // The employer's address line comes from data loaded from the database once for the
            // whole run.
            DanniRab dan = new DanniRab();
            dan.LoadFromDB();

            // The file is opened with overwrite, so each run replaces the previous report.
            using (StreamWriter sw = new StreamWriter(sRefDod, false, Encoding.GetEncoding(1251)))
            {
                string ss;
                for (int i = 0; i < kadriCl.Count; i++)
                {
                    // Проверява дали не е натиснат бутон Cancel.
                    if (worker.CancellationPending)
                    {
                        // Задаваме свойството Cancel в класа DoWorkEventArgs, за да се знае, кога е прекъсната работата. 
                        // Значенито на това свойство се установява от DoWork метода на BackgroundWorker.
                        e.Cancel = true;
                        return;
                    }

                    // При всяка итерация информираме останалите за напредъка на работата. 
                    // Това е събитието, което ще хване метода, който ще покаже напредъка на прогрес бара. (backgroundWorker1_ProgressChanged), 
                    // като аргументите са процента на работа и товара за обработка.
                    worker.ReportProgress((int)((float)(i + 1) / (float)kadriCl.Count * 100f), kadriCl[i]);

                    // Without other-employer data every extra amount defaults to that of a new
                    // DopRabotodatel bound to this employee.
                    DopRabotodatel dopRab = new DopRabotodatel();
                    dopRab.kadID = kadriCl[i].kadID;
                    // Other-employer data is asked for employee by employee, except for an
                    // additional-employer run or single-month mode.
                    if (!zaDopRab && !samoZaMes)
                    {
                        FrmDopRab frmDopRab = new FrmDopRab(kadriCl[i].kadID, kadriCl[i].ime, kadriCl[i].kadSlNo);
                        if (frmDopRab.ShowDialog() == DialogResult.OK)
                            dopRab = frmDopRab.dopDanni;
                        else if (MessageBox.Show("Прекъсване на процедурата?", "Разлика ДОД", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        {
                            // Answering No to the abort question steps the index back so the loop
                            // asks again for the same employee.
                            i--;
                            continue;
                        }
                        else
                        {
                            e.Cancel = true;
                            return;
                        }
                    }

                    // A form feed puts each certificate after the first on a new printed page.
                    if (i > 0)
                        sw.WriteLine((char)0x0C);
                    // The template is opened again for each employee, since every certificate
                    // reads it from the start; if it is missing, the method stops with only the
                    // earlier certificates written.
                    TplFile tf = new TplFile(sTplDod);
                    if (tf.KraiNaFile)
                    {
                        MessageBox.Show("Файлът 'notedod.tpl' не беше намерен!", "Грешка при отваряне на файл",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        tf.Close();
                        return;
                    }
                    // Recalculation switches on the template's annual sections, which also changes
                    // how many value lines follow.
                    if (preizch)
                        tf.Define("YEAR");
                    // Personal data is read as of the end month; an empty town or address leaves
                    // out that part of the template.
                    Kadar kad = new Kadar(null, kadriCl[i].kadID, dod);
                    if (kad.nasm == "")
                        tf.Undefine("TOWN");
                    else
                        tf.Define("TOWN");
                    if (kad.adres == "")
                        tf.Undefine("ADDRESS");
                    else
                        tf.Define("ADDRESS");
                    // The header lines take, in order, the company name, the BULSTAT for the
                    // working month, the employer's address, then the name (with the year on the
                    // recalculation form) and the EGN.
                    ss = tf.SledvastFormat(sw);
                    sw.WriteLine(ss, Global.predpriqtie);
                    ss = tf.SledvastFormat(sw);
                    sw.WriteLine(ss, new Bulstat(Global.rabMesec).bulstat);
                    ss = tf.SledvastFormat(sw);
                    sw.WriteLine(ss, dan.addressCor);
                    if (tf.IsDefined("YEAR"))
                    {
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dod.Year, kadriCl[i].ime);
                    }
                    else
                    {
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, kadriCl[i].ime);
                    }
                    ss = tf.SledvastFormat(sw);
                    sw.WriteLine(ss, kadriCl[i].EGN);
                    // This format goes to the town when TOWN is defined; otherwise the same format
                    // string is used by the next defined section, so no format is skipped.
                    ss = tf.SledvastFormat(sw);
                    if (tf.IsDefined("TOWN"))
                    {
                        sw.WriteLine(ss, kad.nasmBezNom);
                        ss = tf.SledvastFormat(sw);
                    }
                    if (tf.IsDefined("ADDRESS"))
                    {
                        // An empty municipality is printed as a blank line of underscores.
                        sw.WriteLine(ss, kad.obstina == "" ? "____________" : kad.obstinaBezNom, kad.adres);
                        ss = tf.SledvastFormat(sw);
                        // A single-month certificate shows the month as "MM.yyyy" (for example
                        // "04.2023"); an annual or multi-month one shows only the year.
                        if (zaDopRab || !preizch && otd == dod)
                            sw.WriteLine(ss, otd.ToString("MM.yyyy"));
                        else
                            sw.WriteLine(ss, dod.Year);
                    }
                    else if (zaDopRab || !preizch && otd == dod)
                        sw.WriteLine(ss, otd.ToString("MM.yyyy"));
                    else
                        sw.WriteLine(ss, dod.Year);

                    // Recalculation asks SmetniRedove for a full 12-month basis with caps applied;
                    // without it the totals are summed uncapped.
                    byte prei = (byte)(preizch ? 1 : 0);
                    SmetniRedove(prei, dopRab, tdc, otd, dod, samoZaMes, avansDec);
                    // The recalculation form prints the other employers' data, the reductions and
                    // the tax totals; both branches print the amount withheld here as DOD minus
                    // the amount restored by the other employer.
                    if (preizch)
                    {
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, oblDohod);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dopRab.bulstat1, dopRab.rabIme1, dopRab.oblDohod1);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dopRab.bulstat2, dopRab.rabIme2, dopRab.oblDohod2);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dopRab.bulstat3, dopRab.rabIme3, dopRab.oblDohod3);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, LO + DZPO + ZO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, LO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, DZPO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, ZO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dopRab.osChujbina);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, danOsnova);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, danOsnova);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, 0d);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, namalenieInvalid);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnPens + vnBezrab);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnPens);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnBezrab);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnZdravno + vnJivot);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnZdravno);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnJivot);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dopRab.zaOsigStaj);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, obstoDareniq);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, darenie5);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, darenie15);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, darenie50);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, namalenaDanOsn);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, preizchDOD);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, DOD - dopRab.vazstanovenDod);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dopRab.udarjanDod);
                        // The difference between recalculated and withheld tax is cut toward zero
                        // to a whole amount: 12.70 becomes 12, and -12.70 becomes -12.
                        decimal bezVazstDOD = preizchDOD - DOD + dopRab.vazstanovenDod > 0 ?
                            Math.Floor(preizchDOD - DOD + dopRab.vazstanovenDod) :
                            Math.Ceiling(preizchDOD - DOD + dopRab.vazstanovenDod);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, bezVazstDOD);
                        // A positive difference is tax still owed and a negative one is tax to
                        // return; only one of the two is ever non-zero.
                        decimal bezVr = bezVazstDOD > 0 ? bezVazstDOD : 0;
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, bezVr);
                        decimal udarj = bezVazstDOD < 0 ? Math.Abs(bezVazstDOD) : 0;
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, udarj);
                        ss = tf.SledvastFormat(sw);
                        // The final tax is the withheld DOD adjusted by the whole-amount
                        // difference: DOD 1000.40 and recalculated 1012.90 give a difference of
                        // 12, and 1012.40 is printed.
                        sw.WriteLine(ss, Math.Round(DOD + bezVr - udarj, 2, MidpointRounding.AwayFromZero));
                    }
                    else
                    {
                        // Without recalculation the form has fewer lines: no other employers, no
                        // capped donations and a zero where the tax base would go.
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, oblDohod);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, LO + DZPO + ZO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, LO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, DZPO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, ZO);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, dopRab.osChujbina);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, 0m);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, namalenieInvalid);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnPens + vnBezrab);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnPens);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnBezrab);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnZdravno + vnJivot);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnZdravno);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, vnJivot);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, darenie5);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, darenie15);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, darenie50);
                        ss = tf.SledvastFormat(sw);
                        sw.WriteLine(ss, DOD - dopRab.vazstanovenDod);
                    }
                    // One more SledvastFormat call after the last value moves through the rest of
                    // this certificate's template before it is closed.
                    ss = tf.SledvastFormat(sw);
                    tf.Close();
                }
            }
        }

        /// <summary>
        /// Writes one table of withheld versus recalculated DOD for all employees into dod.ref from
        /// dopldod.tpl, with a header, one row per employee and a totals row.
        /// </summary>
        private void RazlikaDod(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadriCl = (KadriPoRedCollection)param[0];
            DateTime otd = (DateTime)param[1];
            DateTime dod = (DateTime)param[2];
            TablicaDodCollection tdc = (TablicaDodCollection)param[3];
            // Only the annual-basis (4) and December advance (16) bits matter here; recalculation
            // is always implied.
            bool golGod = ((int)param[4] & 4) != 0;
            bool avansDec = ((int)param[4] & 16) != 0;
            string zveno = (string)param[5];

            // Called once, with the current month, before any employee's sums are read.
            StariSumiRed.InitSumatoriObnovqvane(Global.tekMesec);
            using (StreamWriter sw = new StreamWriter(sRefDod, false, Encoding.GetEncoding(1251)))
            {
                TplFile tf = new TplFile(sTplDopl);
                if (tf.KraiNaFile)
                {
                    MessageBox.Show("Файлът 'DOPLDOD.tpl' не беше намерен!", "Грешка при отваряне на файл",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tf.Close();
                    sw.Close();
                    return;
                }

                // The header shows the period as months and year: January to December 2023 becomes
                // "01 - 12, 2023 г.".
                string ss = string.Format(tf.SledvastFormat(sw), otd.ToString("MM - ") + dod.ToString("MM, yyyy г."));
                sw.WriteLine(ss);
                sw.WriteLine(tf.SledvastFormat(sw), golGod ? "на годишна база" : "за периода");
                sw.WriteLine(tf.SledvastFormat(sw), Podelenie.ImePodelenie(zveno, Global.rabMesec, true));
                // The row format is taken once and reused for every employee, so the template has
                // a single row section.
                ss = tf.SledvastFormat(sw);
                decimal obshtoDod = 0, obshtoPreizch = 0, obshtoRazl = 0;
                for (int i = 0; i < kadriCl.Count; i++)
                {
                    // Проверява дали не е натиснат бутон Cancel.
                    if (worker.CancellationPending)
                    {
                        // Задаваме свойството Cancel в класа DoWorkEventArgs, за да се знае, кога е прекъсната работата. 
                        // Значенито на това свойство се установява от DoWork метода на BackgroundWorker.
                        e.Cancel = true;
                        return;
                    }

                    // При всяка итерация информираме останалите за напредъка на работата. 
                    // Това е събитието, което ще хване метода, който ще покаже напредъка на прогрес бара. (backgroundWorker1_ProgressChanged), 
                    // като аргументите са процента на работа и товара за обработка.
                    worker.ReportProgress((int)((float)(i + 1) / (float)kadriCl.Count * 100f), kadriCl[i]);

                    // Unlike the certificate, this report always asks for other-employer data.
                    DopRabotodatel dopRab = new DopRabotodatel();
                    dopRab.kadID = kadriCl[i].kadID;
                    FrmDopRab frmDopRab = new FrmDopRab(kadriCl[i].kadID, kadriCl[i].ime, kadriCl[i].kadSlNo);
                    if (frmDopRab.ShowDialog() == DialogResult.OK)
                        dopRab = frmDopRab.dopDanni;
                    else if (MessageBox.Show("Прекъсване на процедурата?", "Разлика ДОД", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        // Answering No repeats the same employee; Yes ends the whole run as
                        // cancelled.
                        i--;
                        continue;
                    }
                    else
                    {
                        e.Cancel = true;
                        return;
                    }

                    // Passes 1 for the annual basis (12 months) and 2 for the period basis, where
                    // the months of the period are counted; both take the capped recalculation
                    // path.
                    byte prei = (byte)(golGod ? 1 : 2);
                    SmetniRedove(prei, dopRab, tdc, otd, dod, false, avansDec);
                    decimal razl;
                    // From 2011 the difference is cut toward zero to a whole amount (-7.80 becomes
                    // -7); before 2011 it is kept to two decimals (-7.80).
                    if (dod.Year >= 2011)
                    {
                        razl = preizchDOD - DOD + dopRab.vazstanovenDod < 0 ?
                            Math.Ceiling(preizchDOD - DOD + dopRab.vazstanovenDod) :
                            Math.Floor(preizchDOD - DOD + dopRab.vazstanovenDod);
                    }
                    else
                    {
                        razl = Math.Round(preizchDOD - DOD + dopRab.vazstanovenDod, 2, MidpointRounding.AwayFromZero);
                    }
                    // The row prints withheld tax net of the amount restored by the other
                    // employer, the recalculated tax and the difference; the same three values
                    // feed the totals.
                    sw.WriteLine(ss, kadriCl[i].kadSlNo, kadriCl[i].ime, DOD - dopRab.vazstanovenDod, preizchDOD, razl);
                    obshtoPreizch += preizchDOD;
                    obshtoDod += DOD - dopRab.vazstanovenDod;
                    obshtoRazl += razl;
                }
                // The totals row uses the format after the row format; a final call moves through
                // the rest of the template.
                ss = tf.SledvastFormat(sw);
                sw.WriteLine(ss, obshtoDod, obshtoPreizch, obshtoRazl);

                tf.SledvastFormat(sw);
                tf.Close();
            }
        }

        /// <summary>
        /// Fills the decimal fields for one employee over the months from otd to dod. preizch is 0
        /// for plain sums, 1 for recalculation on a 12-month basis and 2 for recalculation over the
        /// counted months of the period.
        /// </summary>
        private void SmetniRedove(byte preizch, DopRabotodatel dopDanni, TablicaDodCollection tdc,
            DateTime otd, DateTime dod, bool samoZaMes, bool avansDec)
        {
            // Resets the running sums before accumulation.
            Zanuli();

            StariSumiCollection stariSumi = new StariSumiCollection(dopDanni.kadID);
            // Returns with all figures zeroed. The caller still writes its lines from the fields.
            if (stariSumi.kadID == -1)
            {
                MessageBox.Show("Не са намерени данни от стари суми!", "Данъчни справки", MessageBoxButtons.OK, MessageBoxIcon.Error);
                danOsnova = namalenaDanOsn = namalenieInvalid = preizchDOD = obstoDareniq = 0m;
                return;
            }
            // The loop includes both end months; the sums for month m are taken from index m.Month
            // - 1, and index 12 holds an extra entry used with the December rules below.
            for (DateTime m = otd; m <= dod; m = m.AddMonths(1))
            {
                // For the current month the sums are recalculated from live data and stored into
                // the history first, so the reads below include the latest figures.
                if (m == Global.tekMesec)
                {
                    KadarCollection kadCol = new KadarCollection(dopDanni.kadID, m);
                    Schetovodna sc;
                    // With several entries for the month, the object made by SazdaiObsta() of the
                    // last one is used; otherwise the single entry is.
                    if (kadCol.schet.Count > 1)
                        sc = kadCol.schet[kadCol.schet.Count - 1].SazdaiObsta();
                    else
                        sc = kadCol.schet[0];
                    sc.SmetniSumi();
                    stariSumi.kad = kadCol;
                    stariSumi.ObnovqvaneSS(sc, 0);
                }
                PromBazi pb = new PromBazi(m);
                // A December's taxable sum is skipped only when its pay is paid in the next month
                // (rzSlMesec) and the December advance option is on.
                if (m.Month != 12 || !pb.rzSlMesec || !avansDec)
                    oblDohod += stariSumi[m.Year][m.Month - 1].oblagaemaSuma;
                // LO holds both lichno and socRazhodi.
                LO += stariSumi[m.Year][m.Month - 1].lichno;
                LO += stariSumi[m.Year][m.Month - 1].socRazhodi;
                ZO += stariSumi[m.Year][m.Month - 1].zdravno;
                DZPO += stariSumi[m.Year][m.Month - 1].dzpo;
                DOD += stariSumi[m.Year][m.Month - 1].dod;
                vnPens += stariSumi[m.Year][m.Month - 1].ddpbo;
                vnJivot += stariSumi[m.Year][m.Month - 1].ddzozj;
                // On reaching January, unless in single-month mode, the previous year's entry 12
                // is added when that year's history exists.
                if (m.Month == 1 && !samoZaMes && stariSumi[m.Year - 1] != null)
                {
                    oblDohod += stariSumi[m.Year - 1][12].oblagaemaSuma;
                    // With the December advance option the previous December's taxable sum (index
                    // 11) is also counted here.
                    if (avansDec)
                        oblDohod += stariSumi[m.Year - 1][11].oblagaemaSuma;
                    LO += stariSumi[m.Year - 1][12].lichno;
                    LO += stariSumi[m.Year - 1][12].socRazhodi;
                    ZO += stariSumi[m.Year - 1][12].zdravno;
                    DZPO += stariSumi[m.Year - 1][12].dzpo;
                    DOD += stariSumi[m.Year - 1][12].dod;
                    vnPens += stariSumi[m.Year - 1][12].ddpbo;
                    vnJivot += stariSumi[m.Year - 1][12].ddzozj;
                }
                // samoZaMes in December, when December's pay is paid in January (rzSlMesec, entry
                // 12), adds entry 12 minus December for the taxable sum and for DOD. For example,
                // 1500 in entry 12 and 1200 in December add 300.
                if (m.Month == 12 && samoZaMes && pb.rzSlMesec)
                {
                    oblDohod += stariSumi[m.Year][12].oblagaemaSuma;
                    oblDohod -= stariSumi[m.Year][11].oblagaemaSuma;
                    LO += stariSumi[m.Year][12].lichno;
                    LO += stariSumi[m.Year][12].socRazhodi;
                    ZO += stariSumi[m.Year][12].zdravno;
                    DZPO += stariSumi[m.Year][12].dzpo;
                    DOD += stariSumi[m.Year][12].dod;
                    DOD -= stariSumi[m.Year][11].dod;
                    vnPens += stariSumi[m.Year][12].ddpbo;
                    vnJivot += stariSumi[m.Year][12].ddzozj;
                }
            }
            // The other employers' income and contributions are added and everything is rounded to
            // cents, halves away from zero.
            oblDohod = Math.Round(oblDohod + dopDanni.oblDohod1 + dopDanni.oblDohod2 + dopDanni.oblDohod3, 2, MidpointRounding.AwayFromZero);
            LO = Math.Round(LO + dopDanni.LO, 2, MidpointRounding.AwayFromZero);
            ZO = Math.Round(ZO + dopDanni.ZO, 2, MidpointRounding.AwayFromZero);
            DZPO = Math.Round(DZPO + dopDanni.DZPO, 2, MidpointRounding.AwayFromZero);
            DOD = Math.Round(DOD + dopDanni.udarjanDod, 2, MidpointRounding.AwayFromZero);

            // Tax base is taxable income minus contributions and the abroad amount, floored at 0:
            // 20000 - 2000 - 800 - 400 - 0 gives 16800.
            danOsnova = namalenaDanOsn = Math.Max(0, Math.Round(oblDohod - LO - ZO - DZPO - dopDanni.osChujbina, 2, MidpointRounding.AwayFromZero));
            // The monthly disability reduction comes from the table before 2008 and is the fixed
            // 220 * 3 = 660 from 2008 on.
            if (Schetovodna.ImaDodInvalidi(dopDanni.kadID, otd, dod))
            {
                if (dod.Year < 2008)
                    namalenieInvalid = tdc[0].nad;
                else
                    namalenieInvalid = 220 * 3;
            }
            else
                namalenieInvalid = 0;
            // Months counted for the reduction: 12 for an annual basis, else the months of the
            // period, so a March to May period gives 3 and 660 * 3 = 1980.
            int bMes = 0;
            if (preizch == 1)
            {
                bMes = 12;
            }
            else
                for (DateTime mes = otd; mes <= dod; mes = mes.AddMonths(1))
                    bMes++;
            namalenieInvalid = Math.Round(namalenieInvalid * bMes, 2, MidpointRounding.AwayFromZero);
            // Without recalculation the voluntary contributions and donations are summed and
            // rounded but not capped.
            if (preizch == 0)
            {
                vnPens = Math.Round(vnPens + dopDanni.pensionni, 2, MidpointRounding.AwayFromZero);
                vnBezrab = Math.Round(vnBezrab + dopDanni.bezrabotica, 2, MidpointRounding.AwayFromZero);
                vnZdravno = Math.Round(vnZdravno + dopDanni.zdravno, 2, MidpointRounding.AwayFromZero);
                vnJivot = Math.Round(vnJivot + dopDanni.jivot, 2, MidpointRounding.AwayFromZero);
                darenie5 = Math.Round(dopDanni.darenie5, 2, MidpointRounding.AwayFromZero);
                darenie15 = Math.Round(dopDanni.darenie15, 2, MidpointRounding.AwayFromZero);
                darenie50 = Math.Round(dopDanni.darenie50, 2, MidpointRounding.AwayFromZero);
            }
            else
            {
                // Each voluntary contribution is capped at percentT55 percent of the tax base.
                vnPens = Math.Round(Math.Min(vnPens + dopDanni.pensionni, danOsnova * Konstanti.percentT55 / 100), 2, MidpointRounding.AwayFromZero);
                vnBezrab = Math.Round(Math.Min(vnBezrab + dopDanni.bezrabotica, danOsnova * Konstanti.percentT55 / 100), 2, MidpointRounding.AwayFromZero);
                vnZdravno = Math.Round(Math.Min(vnZdravno + dopDanni.zdravno, danOsnova * Konstanti.percentT55 / 100), 2, MidpointRounding.AwayFromZero);
                vnJivot = Math.Round(Math.Min(vnJivot + dopDanni.jivot, danOsnova * Konstanti.percentT55 / 100), 2, MidpointRounding.AwayFromZero);
                // Donations are capped at 5, 15 and 50 percent of taxable income; their sum is
                // capped again at 65 percent of the tax base.
                darenie5 = Math.Round(Math.Min(dopDanni.darenie5, oblDohod / 20), 2, MidpointRounding.AwayFromZero);
                darenie15 = Math.Round(Math.Min(dopDanni.darenie15, oblDohod * 15 / 100), 2, MidpointRounding.AwayFromZero);
                darenie50 = Math.Round(Math.Min(dopDanni.darenie50, oblDohod / 2), 2, MidpointRounding.AwayFromZero);
                obstoDareniq = Math.Round(Math.Min(darenie5 + darenie15 + darenie50, danOsnova * 65 / 100), 2, MidpointRounding.AwayFromZero);

                // The reduced base subtracts all capped reductions and cannot go below 0.
                namalenaDanOsn = Math.Max(0, Math.Round(danOsnova - vnPens - vnBezrab - vnZdravno - vnJivot -
                    obstoDareniq - dopDanni.zaOsigStaj - namalenieInvalid, 2, MidpointRounding.AwayFromZero)); 
                // Before 2009 the table is applied to the monthly average and multiplied back:
                // 16800 over 12 months uses Dod(1400) * 12. From 2009 on, the table is applied
                // once to the whole reduced base.
                if (dod.Year < 2009)
                {
                    preizchDOD = Math.Round(tdc.Dod(namalenaDanOsn / bMes) * bMes, 2, MidpointRounding.AwayFromZero);    // от 2009 трябва да се прекрати използването на Math.Round... така
                }
                else
                    preizchDOD = tdc.Dod(namalenaDanOsn);
            }
        }

        /// <summary>
        /// Clears only the sums that SmetniRedove accumulates or rebuilds from other-employer data;
        /// the tax base, reduced base and disability reduction are assigned outright on every path,
        /// while preizchDOD and obstoDareniq are set only on the recalculation path, the only one
        /// that reads them.
        /// </summary>
        private void Zanuli()
        {
            oblDohod = LO = ZO = DZPO = DOD = 0m;
            vnPens = vnBezrab = vnZdravno = vnJivot = 0m;
            darenie5 = darenie15 = darenie50 = 0m;
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens the same help topic that the help provider ties to this form.
            Help.ShowHelp(this, hlpDanSpr.HelpNamespace, HelpNavigator.TopicId, "105");
        }
    }
}
