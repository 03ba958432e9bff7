/*
 * Builds an income certificate for every person in a unit over a range of months, for use with
 * sick leave. bOK_Click checks the unit and the month range and asks whether net sums should be
 * capped, which sets bOgranichiNeto. It then clears spisakDanni and hands SpravkaUdo to
 * FrmInfoEkran along with its arguments. SpravkaUdo reads each person's stored monthly sums, fills
 * spisakDanni with one DanniUdo per person, and keeps a running total in obsto. ZapisSpravka then
 * writes bolnudo.ref from the bolnudo.tpl template, one page per person, and the finished file
 * opens as a document window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;
using Zaplati.ZPClasses;
using Zaplati.Pechat;
using Zaplati.ZPGlobal;

namespace Zaplati.Spravki
{
    /// <summary>
    /// Съдържа логиката за попълване на удостоверение за доходите
    /// </summary>
    public class FrmSprBolnichni : Form
    {
        #region -------------------------- ПУБЛИЧНИ МЕТОДИ И СВОЙСТВА ------------------------

        /// <summary>
        /// Създава формата
        /// </summary>
        public FrmSprBolnichni()
        {
            InitializeComponent();

            // The dictionary is created once per form and cleared by bOK_Click before each run, so
            // results from an earlier run never mix into a new one.
            spisakDanni = new Dictionary<string, DanniUdo>();
        }

        #endregion

        #region  -------------------------- ЧАСТНИ ДАННИ, МЕТОДИ И СВОЙСТВА ------------------------


        /// <summary>
        /// Файл, в който се записва резултатът от справката
        /// </summary>
        const string sRefUdo = "bolnudo.ref";
        /// <summary>
        /// Шаблон за генериране на всички справки
        /// </summary>
        const string sTplUdo = "bolnudo.tpl";

        /// <summary>
        /// Данни за бр.дни общо, брутна зп., нетна зп. и бр.дни осигуровки за отделно лице за 1 месец
        /// </summary>
        private class DanniMesec
        {
            /// <summary>
            /// Брой дни работа
            /// </summary>
            public int otrDni;
            /// <summary>
            /// Брутна зп.
            /// </summary>
            public decimal bruto;
            /// <summary>
            /// Нетна зп.
            /// </summary>
            public decimal neto;
            /// <summary>
            /// Средно нетна
            /// </summary>
            public decimal srednoNeto;
            /// <summary>
            /// Брой дни осигуровки
            /// </summary>
            public int dniOtp;
            /// <summary>
            /// Брой дни болнични
            /// </summary>
            public int dniRab;
            /// <summary>
            /// Сума за обезщетение
            /// </summary>
            public decimal obezstSuma;
            /// <summary>
            /// Средна сума за обезщетение
            /// </summary>
            public decimal srednoObezst;
            /// <summary>
            /// Бр.дни неплати
            /// </summary>
            public int dniNepl;

            /// <summary>
            /// Returns a new object and changes neither operand, so "obsto += month" replaces obsto
            /// each time. Example: 20 days and 1000 net, plus 22 days and 1100 net, gives 42 days,
            /// 2100 net and an average of 50.
            /// </summary>
            public static DanniMesec operator +(DanniMesec d1, DanniMesec d2)
            {
                DanniMesec d3 = new DanniMesec();
                d3.otrDni = d1.otrDni + d2.otrDni;
                d3.bruto = d1.bruto + d2.bruto;
                d3.neto = d1.neto + d2.neto;
                // Counts and sums are added field by field; the averages are recomputed from the
                // summed totals, the same way each month's averages are.
                d3.srednoNeto = d3.otrDni > 0 ? d3.neto / d3.otrDni : 0;
                d3.dniOtp = d1.dniOtp + d2.dniOtp;
                d3.dniRab = d1.dniRab + d2.dniRab;
                d3.obezstSuma = d1.obezstSuma + d2.obezstSuma;
                d3.srednoObezst = d3.dniOtp > 0 ? d3.obezstSuma / d3.dniOtp : 0;
                d3.dniNepl = d1.dniNepl + d2.dniNepl;
                return d3;
            }
        }

        /// <summary>
        /// Данни за бр.дни общо, брутна зп., нетна зп. и бр.дни осигуровки за едно лице за период
        /// </summary>
        private class DanniUdo
        {
            /// <summary>
            /// Име на лице
            /// </summary>
            public string imeKad;
            /// <summary>
            /// ЕГН на лице
            /// </summary>
            public string egnKad;
            /// <summary>
            /// Данни за бр.дни; зп. и осигуровки за отделен месец
            /// </summary>
            public Dictionary<DateTime, DanniMesec> danniMes;
            /// <summary>
            /// Данни за общо отработени дни, суми за БЗ и ДОО, бр.дни при осигуровки
            /// през периода
            /// </summary>
            public DanniMesec obsto;

            /// <summary>
            /// obsto starts with every field at zero, so the first "+=" gives exactly that month's
            /// values.
            /// </summary>
            public DanniUdo()
            {
                danniMes = new Dictionary<DateTime, DanniMesec>();
                obsto = new DanniMesec();
            }
        }

        /// <summary>
        /// Масив [кад.номер; данни за бр.дни общо; брутна зп и нетна зп и бр.дни осигуровки]
        /// </summary>
        Dictionary<string, DanniUdo> spisakDanni;


        /// <summary>
        /// Флаг дали да се ограничи нетната сума до максималния осигурителен доход
        /// </summary>
        bool bOgranichiNeto;

        /// <summary>
        /// Метод във втора нишка за генериране на справката за доходите по болничен лист
        /// </summary>
        /// <param name="worker">BackgroundWorker</param>
        /// <param name="e"></param>
        /// <param name="param"></param>
        private void SpravkaUdo(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // The slots must match the order of the arguments that bOK_Click passes to
            // FrmInfoEkran: person list, first month, last month, unit text.
            KadriPoRedCollection kadriPoRed = (KadriPoRedCollection)param[0];
            DateTime otMesec = (DateTime)param[1];
            DateTime doMesec = (DateTime)param[2];
            string  imeZveno =(string)param[3];

            // Called once before the person loop, with the current month that the loop later
            // compares against.
            StariSumiRed.InitSumatoriObnovqvane(Global.tekMesec);
           
            for (int i = 0; i < kadriPoRed.Count; i++)
            {
              
                DanniUdo danni = new DanniUdo();
                danni.imeKad = kadriPoRed[i].ime;
                danni.egnKad = kadriPoRed[i].EGN;

                // Each month of the range adds exactly one key to danniMes, even when there is no
                // data, so a six-month range gives six lines per person. otMesec is day 1 because
                // bOK_Click puts "01-" in front of the text, and AddMonths keeps it on day 1.
                for (DateTime tekMes = otMesec; tekMes <= doMesec; tekMes = tekMes.AddMonths(1))
                {
                    DanniMesec danniMes = new DanniMesec();
                    // Built again for every month of the same person. A negative kadID leaves an
                    // all-zero month that still appears in the output.
                    StariSumiCollection stsum = new StariSumiCollection(kadriPoRed[i].kadID);
                    if (stsum.kadID < 0) //няма нищо по ведомости
                    {
                        danni.danniMes.Add(tekMes, danniMes);
                        continue;
                    }
                    // On cancel, the method returns before the current person is added to
                    // spisakDanni, so only people finished earlier are kept.
                    if (worker.CancellationPending) 
                    {
                        e.Cancel = true;
                        return;
                    }
                    // Runs once per month but uses the person's index, so every month of the
                    // second of four people reports 50.
                    worker.ReportProgress(
                        (int)((float)(i + 1) / kadriPoRed.Count * 100), kadriPoRed[i]);

                    //ако е текущия месец са коригирани ( евентуално )
                    if (tekMes == Global.tekMesec)
                    {
                        // For the current month, the sums are rebuilt from the working payroll.
                        // With several accounting records the last one's SazdaiObsta result is
                        // used, otherwise the only record. SmetniSumi runs and its result goes
                        // through ObnovqvaneSS before stsum is replaced with the refreshed
                        // collection.
                        KadarCollection kadcol = new KadarCollection((long)kadriPoRed[i].kadID, Global.rabMesec);
                        Schetovodna s;
                        if (kadcol.schet.Count > 1)
                        {
                            s = kadcol.schet[kadcol.schet.Count - 1].SazdaiObsta();
                        }
                        else
                        {
                            s = kadcol.schet[0];
                        }
                        s.SmetniSumi();
                        kadcol.stariSumi.ObnovqvaneSS(s, 0);
                        stsum = kadcol.stariSumi;
                    }
                    // With no data for the year, the month stays at zero and obsto is left
                    // unchanged.
                    if (stsum[tekMes.Year] == null)
                    {
                        danni.danniMes.Add(tekMes, danniMes);
                        continue;
                    }
                    // The yearly data is indexed by month from zero, hence Month-1. Paid leave
                    // days are counted as worked days.
                    danniMes.otrDni =  stsum[tekMes.Year][tekMes.Month-1].otrDni +
                                       stsum[tekMes.Year][tekMes.Month-1].plOtpDni;
                    danniMes.bruto = stsum[tekMes.Year][tekMes.Month-1].brutnaZaplata;
                    // Yes to the capping question uses the stored neto. Otherwise the net is
                    // rebuilt as tax base minus dod plus the sick-pay base sum, for example 1500 -
                    // 120 + 200 = 1580.
                    if (bOgranichiNeto)
                    {
                        danniMes.neto = stsum[tekMes.Year][tekMes.Month-1].neto;
                    }
                    else
                    {
                        danniMes.neto = stsum[tekMes.Year][tekMes.Month-1].danachnaOsnova -
                                        stsum[tekMes.Year][tekMes.Month-1].dod +
                                        stsum[tekMes.Year][tekMes.Month-1].bazaBolnSuma;
                    }
                    // A month with no worked days gets an average of 0 instead of a division by
                    // zero.
                    if (danniMes.otrDni > 0)
                    {
                        danniMes.srednoNeto = danniMes.neto / danniMes.otrDni;
                    }
                    else
                    {
                        danniMes.srednoNeto = 0;
                    }
                    danniMes.dniOtp = stsum[tekMes.Year][tekMes.Month-1].bazaBolnDni;
                    danniMes.dniRab = stsum[tekMes.Year][tekMes.Month-1].bolnRLDni;
                    // Unpaid days are what is left of the working days. For example, 22 working
                    // days, 18 worked and 3 insured gives 1.
                    danniMes.dniNepl = stsum[tekMes.Year][tekMes.Month-1].rabDni -
                                       danniMes.otrDni - danniMes.dniOtp;
                    danniMes.obezstSuma = stsum[tekMes.Year][tekMes.Month-1].bazaBolnSuma;
                    if (danniMes.dniOtp > 0)
                    {
                        danniMes.srednoObezst = danniMes.obezstSuma / danniMes.dniOtp;
                    }
                    else
                    {
                        danniMes.srednoObezst = 0;
                    }
                    danni.danniMes.Add(tekMes, danniMes);
                    // Only months that reach this line add to obsto. Months skipped by continue
                    // show up as zero lines and contribute nothing to the total.
                    danni.obsto += danniMes;
                }
                // The lock guards the shared dictionary. A second person with the same kadSlNo
                // would make Add throw ArgumentException.
                lock (spisakDanni)
                {
                    spisakDanni.Add(kadriPoRed[i].kadSlNo, danni);
                }
            }
            return;
        }

        /// <summary>
        /// Методът записва данните във файла на справката по шаблона от TPL файла
        /// </summary>
        private bool ZapisSpravka()
        {
            // KraiNaFile right after opening is treated as a missing template. The stream is
            // closed and nothing is written.
            TplFile tplFile = new TplFile(sTplUdo);                
            if (tplFile.KraiNaFile)
            {                
                MessageBox.Show("Файлът 'bolnudo.tpl' не беше намерен!",
                    "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tplFile.Close();
                return false;
            }

            string bulstat = new Bulstat(Global.rabMesec).bulstat;
            // Keys are sorted as strings, not numbers, so "10", "2" and "9" stay in that order.
            string[] kadSlNo = new string[spisakDanni.Keys.Count];
            //Кадрите, които ще влязат в справката НЕ са подредени по кад.номераци!
            spisakDanni.Keys.CopyTo(kadSlNo, 0);
            Array.Sort(kadSlNo);

            // The output file is overwritten on every run and encoded in code page 1251.
            using (StreamWriter file = new StreamWriter(sRefUdo, false, Encoding.GetEncoding(1251)))
            {
                for (int i = 0; i < kadSlNo.Length; i++)
                {
                    // Template lines are read in a fixed order for each person: company, BULSTAT,
                    // name, EGN, month line, total line, then the rest. Each WriteLine fills the
                    // placeholders of the line just read.
                    string tekRed = tplFile.SledvastFormat(file); 
                    file.WriteLine(tekRed, Global.predpriqtie);
                    tekRed = tplFile.SledvastFormat(file);
                    file.WriteLine(tekRed, bulstat);
                    tekRed = tplFile.SledvastFormat(file);
                    file.WriteLine(tekRed, spisakDanni[kadSlNo[i]].imeKad);
                    tekRed = tplFile.SledvastFormat(file);
                    file.WriteLine(tekRed, spisakDanni[kadSlNo[i]].egnKad);
                    tekRed = tplFile.SledvastFormat(file);

                    //за всеки месец

                    foreach (KeyValuePair<DateTime,DanniMesec> dMes in spisakDanni[kadSlNo[i]].danniMes)
                    {
                        // The same format line is reused for every month, with ten values in the
                        // order month (MM.yyyy), days, gross, net, average net, insured days, sick
                        // days, benefit sum, average benefit and unpaid days. Months appear in the
                        // order the dictionary enumerates them.
                        file.WriteLine(tekRed,
                           dMes.Key.ToString("MM.yyyy"), 
                           dMes.Value.otrDni,
                           dMes.Value.bruto,
                           dMes.Value.neto,
                           dMes.Value.srednoNeto,
                           dMes.Value.dniOtp,
                           dMes.Value.dniRab,
                           dMes.Value.obezstSuma,
                           dMes.Value.srednoObezst,
                           dMes.Value.dniNepl);
                    }

                    // The total line takes the same nine values from obsto, without the month.
                    tekRed = tplFile.SledvastFormat(file);
                    file.WriteLine(tekRed,
                        spisakDanni[kadSlNo[i]].obsto.otrDni,
                        spisakDanni[kadSlNo[i]].obsto.bruto,
                        spisakDanni[kadSlNo[i]].obsto.neto,
                        spisakDanni[kadSlNo[i]].obsto.srednoNeto,
                        spisakDanni[kadSlNo[i]].obsto.dniOtp,
                        spisakDanni[kadSlNo[i]].obsto.dniRab,
                        spisakDanni[kadSlNo[i]].obsto.obezstSuma,
                        spisakDanni[kadSlNo[i]].obsto.srednoObezst,
                        spisakDanni[kadSlNo[i]].obsto.dniNepl);

                    // The rest of the template closes the page, and "\f" starts a new page.
                    // Rewinding the stream and calling OtNachalo lets the next person read the
                    // template from its first line again. If the template then reports its end,
                    // the method stops with false, and the using block still closes what was
                    // already written.
                    string tekChar = tplFile.PosledniRedove();
                    file.WriteLine(tekChar);
                    file.WriteLine("\f");
                    tplFile.file.BaseStream.Position = 0;
                    tplFile.OtNachalo();
                    if (tplFile.KraiNaFile)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Метод, който се изпълнява при натискане на бутона OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bOK_Click(object sender, EventArgs e)
        {
            DateTime otMes;
            // The text is expected as MM-yyyy and is parsed as day 1 of that month.
            // DialogResult.None cancels the OK set on bOK, so the dialog stays open for
            // correction.
            if (!DateTime.TryParse("01-" + eOt.Text, out otMes))
            {
                MessageBox.Show(this, "Невалидна дата!", this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOt.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            DateTime doMes;
            if (!DateTime.TryParse("01-" + eDo.Text, out doMes))
            {
                MessageBox.Show(this, "Невалидна дата!", this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eDo.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            // The start month must not be after the end month, and the end month must not be after
            // Global.tekMesec.
            if (otMes > doMes || doMes > Global.tekMesec)
            {
                MessageBox.Show(this, "Невалиден период!", this.Text,
                               MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOt.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            // The list for the entered unit in the working month. An empty list is treated as a
            // unit that does not exist.
            KadriPoRedCollection kadriPoRed = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
            if (kadriPoRed.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", this.Text,
                                     MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eZveno.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            DialogResult rezultat = MessageBox.Show(this,
                "Да бъдат ли ограничени нетните суми до максималния осигуретелен доход?",
                "Удостоверение за доходите", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Read by SpravkaUdo in the net calculation, so it must be set before the run starts.
            bOgranichiNeto = (rezultat == DialogResult.Yes);

            spisakDanni.Clear();

            String t = this.Text;
            SpravkaMetod m = null;
            m = new SpravkaMetod(SpravkaUdo);
            // The info screen is modal, so ZapisSpravka runs only after SpravkaUdo has finished or
            // been interrupted.
            FrmInfoEkran frInfo = new FrmInfoEkran(t, m, kadriPoRed, otMes, doMes, eZveno.Text);
            frInfo.ShowDialog(this);
            // When interrupted, no file is written and the dialog stays open.
            if (frInfo.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }

            //***************Запис на резултатните данни ******************

            if (!ZapisSpravka())
            {
                // When writing fails, the document window is not opened.
                return;
            }
            // The result opens as an MDI child of this dialog's owner, with the file name as its
            // title.
            FrmDocument frDocument = new FrmDocument(sRefUdo, Encoding.GetEncoding(1251));
            frDocument.MdiParent = this.Owner;
            frDocument.Text = sRefUdo;
            frDocument.Show();
        }

        /// <summary>
        /// Метод, който се изпълнява при зареждане на формата
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FrmSprBolnichni_Load(object sender, EventArgs e)
        {
            // The default range is the six months ending at the working month, in the same MM-yyyy
            // form that bOK_Click parses.
            eOt.Text = Global.rabMesec.AddMonths(-5).ToString("MM-yyyy");
            eDo.Text = Global.rabMesec.ToString("MM-yyyy");
        }

        /// <summary>
        /// Метод, който се изпълнява при кликване върху бутона за HELP
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens the same help topic, 104, that F1 reaches through hlpSprBoln's settings in
            // InitializeComponent.
            Help.ShowHelp(this, hlpSprBoln.HelpNamespace, HelpNavigator.TopicId, "104");
        }

        #endregion

        #region -------------------------- ЕЛЕМЕНТИ НА ФОРМАТА ------------------------

        private IContainer components = null;
        private Button bOK;
        private Button bZatvori;
        private Button bHelp;
        private HelpProvider hlpSprBoln;
        private TextBox eZveno;
        private TextBox eDo;
        private TextBox eOt;

        /// <summary>
        /// Releases the container only when called from Dispose(), not from the finalizer.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// bOK carries DialogResult.OK and is the AcceptButton, so Enter runs bOK_Click, which sets
        /// DialogResult to None to keep the form open on errors. bZatvori closes the form as Cancel
        /// without code of its own.
        /// </summary>
        private void InitializeComponent()
        {
            this.eDo = new TextBox();
            this.eOt = new TextBox();
            this.eZveno = new TextBox();
            this.bOK = new Button();
            this.bZatvori = new Button();
            this.bHelp = new Button();
            this.hlpSprBoln = new HelpProvider();
            Panel panel1 = new Panel();
            Panel panel2 = new Panel();
            Label label5 = new Label();
            Label label6 = new Label();
            Label label1 = new Label();
            Label label7 = new Label();
            Label label8 = new Label();
            panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(this.eDo);
            panel1.Controls.Add(this.eOt);
            panel1.Controls.Add(label5);
            panel1.Controls.Add(this.eZveno);
            panel1.Controls.Add(label6);
            panel1.Controls.Add(label1);
            panel1.Controls.Add(label7);
            panel1.Controls.Add(label8);
            panel1.Location = new Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(257, 60);
            panel1.TabIndex = 0;
            // 
            // panel2
            // 
            panel2.BorderStyle = BorderStyle.FixedSingle;
            panel2.Location = new Point(109, -2);
            panel2.Name = "panel2";
            panel2.Size = new Size(1, 60);
            panel2.TabIndex = 3;
            // 
            // eDo
            // 
            this.eDo.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.eDo.Location = new Point(147, 28);
            this.eDo.Name = "eDo";
            this.eDo.Size = new Size(50, 20);
            this.eDo.TabIndex = 3;
            // 
            // eOt
            // 
            this.eOt.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            this.eOt.Location = new Point(147, 2);
            this.eOt.Name = "eOt";
            this.eOt.Size = new Size(50, 20);
            this.eOt.TabIndex = 2;
            // 
            // label5
            // 
            label5.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            label5.AutoSize = true;
            label5.Location = new Point(203, 31);
            label5.Name = "label5";
            label5.Size = new Size(42, 13);
            label5.TabIndex = 0;
            label5.Text = "[мм-гг]";
            // 
            // eZveno
            // 
            this.eZveno.Location = new Point(3, 29);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new Size(100, 20);
            this.eZveno.TabIndex = 1;
            // 
            // label6
            // 
            label6.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            label6.AutoSize = true;
            label6.Location = new Point(203, 5);
            label6.Name = "label6";
            label6.Size = new Size(42, 13);
            label6.TabIndex = 0;
            label6.Text = "[мм-гг]";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 6);
            label1.Name = "label1";
            label1.Size = new Size(41, 13);
            label1.TabIndex = 0;
            label1.Text = "Звено:";
            // 
            // label7
            // 
            label7.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            label7.AutoSize = true;
            label7.Location = new Point(116, 31);
            label7.Name = "label7";
            label7.Size = new Size(25, 13);
            label7.TabIndex = 0;
            label7.Text = "До:";
            // 
            // label8
            // 
            label8.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            label8.AutoSize = true;
            label8.Location = new Point(116, 5);
            label8.Name = "label8";
            label8.Size = new Size(23, 13);
            label8.TabIndex = 0;
            label8.Text = "От:";
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(113, 78);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new Point(194, 78);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(75, 23);
            this.bZatvori.TabIndex = 2;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bHelp
            // 
            this.bHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bHelp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.bHelp.Location = new Point(12, 78);
            this.bHelp.Name = "bHelp";
            this.bHelp.Size = new Size(23, 23);
            this.bHelp.TabIndex = 3;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new EventHandler(this.bHelp_Click);
            // 
            // hlpSprBoln
            // 
            this.hlpSprBoln.HelpNamespace = "Zaplati.chm";
            // 
            // FrmSprBolnichni
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new Size(281, 113);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel1);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.hlpSprBoln.SetHelpKeyword(this, "104");
            this.hlpSprBoln.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmSprBolnichni";
            this.hlpSprBoln.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Удостоверение за доходи";
            this.Load += new EventHandler(this.FrmSprBolnichni_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
