/*
 * Collects a unit, a month range of at most 12 months, two summator codes and an optional currency
 * symbol with rate, then builds a per-employee certificate of monthly earnings into payhlp.ref.
 * bOK_Click checks the inputs in a fixed order and saves the summator and currency settings
 * through NastroikiSprVazn before anything is computed. It then runs SpravkaPomosti on a
 * background worker behind FrmInfoEkran, passing its inputs in an object array. SpravkaPomosti
 * writes the file line by line from formats read out of payhlp.tpl. Once the progress dialog
 * closes, the finished file is shown in an MDI document window.
 */
namespace Zaplati.Spravki
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using Zaplati.Pechat;
    using Zaplati.ZPClasses;
    using Zaplati.ZPGlobal;

    /// <summary>
    /// Modal dialog. OK runs the report and Затвори cancels. Each validation failure resets
    /// DialogResult so the form stays open.
    /// </summary>
    public class FrmSprVaznagrajdeniq : Form
    {
        /// <summary>
        /// Names of the generated report and its line template. The same names also appear as
        /// literals in bOK_Click and SpravkaPomosti, so a rename has to cover those places too.
        /// </summary>
        private const string sRefPomosti = "payhlp.ref";
        private const string sTplPomosti = "payhlp.tpl";
        private TextBox eDo;
        private TextBox eKurs;
        private TextBox eOt;
        private TextBox eSumMaiki;
        private TextBox eSumPomosti;
        private TextBox eValuta;
        private TextBox eZveno;
        /// <summary>
        /// Remembered summator codes and currency. Load copies them into the text boxes, and
        /// bOK_Click writes accepted values back through Zapazvane.
        /// </summary>
        private NastroikiSprVazn nastr;
        private IContainer components;
        private Button bOK;
        private Button bZatvori;
        private CheckBox ckbValuta;

        public FrmSprVaznagrajdeniq()
        {
            this.InitializeComponent();
            // Created after InitializeComponent but before the form is shown, so its fields are
            // already filled when the Load handler reads them.
            this.nastr = new NastroikiSprVazn();
        }

        /// <summary>
        /// Checks inputs in this order: start month, end month, ordering, length, summators,
        /// currency, unit. On the first failure it shows a message, sets DialogResult to None (bOK
        /// otherwise closes the form with OK) and focuses the box to correct.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            DateTime odMesec;
            DateTime doMesec;
            int smrMaiki;
            int smrPomosti;
            decimal kurs;
            KadriPoRedCollection kadris;
            FrmInfoEkran form;
            FrmDocument document;
            string otText = this.eOt.Text;
            // Month and year only, separated by a dash or a dot, with a one-, two- or four-digit
            // year. No day is parsed, so the result falls on the 1st, and months compare exactly.
            // For example, "03.2024" matches "MM.yyyy" and gives 1 March 2024.
            string[] formats = new string[12];
            formats[0] = "MM-yyyy";
            formats[1] = "M-yyyy";
            formats[2] = "MM-yy";
            formats[3] = "M-yy";
            formats[4] = "MM-y";
            formats[5] = "M-y";
            formats[6] = "MM.yyyy";
            formats[7] = "M.yyyy";
            formats[8] = "MM.yy";
            formats[9] = "M.yy";
            formats[10] = "MM.y";
            formats[11] = "M.y";
            if (!DateTime.TryParseExact(otText, formats, null, DateTimeStyles.None, out odMesec))
            {
                MessageBox.Show(this, "Невалиден начален месец!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.DialogResult = DialogResult.None;
                this.eOt.Focus();
            }
            else
            {
                string doText = this.eDo.Text;
                string[] formatsDo = new string[12];
                formatsDo[0] = "MM-yyyy";
                formatsDo[1] = "M-yyyy";
                formatsDo[2] = "MM-yy";
                formatsDo[3] = "M-yy";
                formatsDo[4] = "MM-y";
                formatsDo[5] = "M-y";
                formatsDo[6] = "MM.yyyy";
                formatsDo[7] = "M.yyyy";
                formatsDo[8] = "MM.yy";
                formatsDo[9] = "M.yy";
                formatsDo[10] = "MM.y";
                formatsDo[11] = "M.y";
                if (!DateTime.TryParseExact(doText, formatsDo, null, DateTimeStyles.None, out doMesec))
                {
                    MessageBox.Show(this, "Невалиден краен месец!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.None;
                    this.eDo.Focus();
                }
                else if (doMesec < odMesec)
                {
                    MessageBox.Show(this, "Невалиден период!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.None;
                    this.eOt.Focus();
                }
                else if (odMesec.AddMonths(12) <= doMesec)
                {
                    MessageBox.Show(this, "Периодът надхвърля 12 месеца!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    this.DialogResult = DialogResult.None;
                    this.eOt.Focus();
                }
                else
                {
                    // Zero means the summator is not used, because SpravkaPomosti only reads a
                    // summator when its code is above zero. An empty or disabled box therefore
                    // leaves 0.
                    smrMaiki = 0;
                    smrPomosti = 0;
                    if ((this.eSumMaiki.Enabled && (this.eSumMaiki.Text != "")) && !int.TryParse(this.eSumMaiki.Text, out smrMaiki))
                    {
                        MessageBox.Show(this, "Невалиден код на суматор за майчиство!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.DialogResult = DialogResult.None;
                        this.eSumMaiki.Focus();
                    }
                    else if ((this.eSumPomosti.Enabled && (this.eSumPomosti.Text != "")) && !int.TryParse(this.eSumPomosti.Text, out smrPomosti))
                    {
                        MessageBox.Show(this, "Невалиден код на суматор за помощи!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        this.DialogResult = DialogResult.None;
                        this.eSumPomosti.Focus();
                    }
                    else
                    {
                        // The rate stays 1 unless the currency box is ticked. Then a symbol is
                        // required, and the rate must parse in the current culture and be above
                        // zero, since every monthly amount is later divided by it.
                        kurs = 1M;
                        if (this.ckbValuta.Checked && ((this.eValuta.Text == "") || !Decimal.TryParse(this.eKurs.Text, out kurs) || (kurs <= 0M)))
                        {
                            MessageBox.Show(this, "Непълни или некоректни данни за валута!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.DialogResult = DialogResult.None;
                            this.eValuta.Focus();
                        }
                        else
                        {
                            // Summator codes are always stored. Currency and rate are stored only
                            // when ticked, so an unticked run keeps the previous pair. Saving
                            // happens before the unit check below, so settings persist even if
                            // that check fails.
                            this.nastr.iSmrMaichinstvo = smrMaiki;
                            this.nastr.iSmrPomosti = smrPomosti;
                            if (this.ckbValuta.Checked)
                            {
                                this.nastr.sValuta = this.eValuta.Text;
                                this.nastr.fKurs = kurs;
                            }
                            this.nastr.Zapazvane();
                            // An empty list for the typed unit and the working month is treated as
                            // a unit that does not exist.
                            kadris = new KadriPoRedCollection(this.eZveno.Text, Global.rabMesec, true, 0);
                            if (kadris.Count == 0)
                            {
                                MessageBox.Show(this, "Не съществува такова звено!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                this.DialogResult = DialogResult.None;
                                this.eZveno.Focus();
                            }
                            else
                            {
                                string zaglavie = this.Text;
                                // SpravkaPomosti unpacks this array by index with direct casts.
                                // Index order and boxed types (int at 3 and 4, bool at 6, decimal
                                // at 7) must match there exactly.
                                SpravkaMetod method = new SpravkaMetod(this.SpravkaPomosti);
                                object[] parametri = new object[9];
                                parametri[0] = kadris;
                                parametri[1] = odMesec;
                                parametri[2] = doMesec;
                                parametri[3] = smrMaiki;
                                parametri[4] = smrPomosti;
                                parametri[5] = this.eZveno.Text;
                                parametri[6] = this.ckbValuta.Checked;
                                parametri[7] = kurs;
                                parametri[8] = this.eValuta.Text;
                                // Captions for the three progress texts. They line up in order
                                // with the month, name and number that SpravkaPomosti puts into
                                // its progress list at indexes 0 to 2.
                                string[] namesText = new string[3];
                                namesText[0] = "Месец:";
                                namesText[1] = "Име:";
                                namesText[2] = "Сл. №:";
                                form = new FrmInfoEkran(zaglavie, method, parametri, namesText);
                                // Blocks until the worker ends or is stopped. When prekasvane is
                                // set, DialogResult is reset so this form stays open. The document
                                // window below opens in either case.
                                form.ShowDialog(this);
                                if (form.prekasvane)
                                {
                                    this.DialogResult = DialogResult.None;
                                }
                                // Reads the file the worker has just written, in the same code
                                // page 1251 it was written with, and attaches it to this dialog's
                                // owner as MDI parent.
                                document = new FrmDocument("payhlp.ref", Encoding.GetEncoding(1251));
                                document.MdiParent = base.Owner;
                                document.Text = "payhlp.ref";
                                document.Show();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The symbol and rate boxes are enabled together, only while the checkbox is ticked.
        /// </summary>
        private void ckbValuta_CheckedChanged(object sender, EventArgs e)
        {
            this.eKurs.Enabled = this.eValuta.Enabled = this.ckbValuta.Checked;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The unit defaults to slNo of the first entry in Global.kad, and the default period is
        /// always 12 months. If the working month is the current month the period ends the month
        /// before: working 05-2024 gives 05-23 to 04-24. Otherwise it ends with the working month:
        /// working 03-2024 gives 04-23 to 03-24. The "MM-yy" output is one of the accepted input
        /// formats.
        /// </summary>
        private void FrmSprVaznagrajdeniq_Load(object sender, EventArgs e)
        {
            this.eZveno.Text = Zaplati.ZPGlobal.Global.kad[0].slNo;
            if (Zaplati.ZPGlobal.Global.rabMesec == Zaplati.ZPGlobal.Global.tekMesec)
            {
                this.eOt.Text = Zaplati.ZPGlobal.Global.rabMesec.AddMonths(-12).ToString("MM-yy");
                this.eDo.Text = Zaplati.ZPGlobal.Global.rabMesec.AddMonths(-1).ToString("MM-yy");
            }
            else
            {
                this.eOt.Text = Zaplati.ZPGlobal.Global.rabMesec.AddMonths(-11).ToString("MM-yy");
                this.eDo.Text = Zaplati.ZPGlobal.Global.rabMesec.ToString("MM-yy");
            }
            this.eSumMaiki.Text = this.nastr.iSmrMaichinstvo.ToString();
            this.eSumPomosti.Text = this.nastr.iSmrPomosti.ToString();
            this.eKurs.Text = this.nastr.fKurs.ToString();
            this.eValuta.Text = this.nastr.sValuta;
            // The checkbox starts unticked on every load. The handler is called directly because
            // assigning false when it is already false raises no CheckedChanged, and the currency
            // boxes would otherwise keep their designer state.
            this.ckbValuta.Checked = false;
            this.ckbValuta_CheckedChanged(sender, e);
        }

        /// <summary>
        /// Builds the layout. bOK carries DialogResult.OK and is the AcceptButton, and bZatvori
        /// carries Cancel and is the CancelButton. The Load, Click and CheckedChanged handlers are
        /// wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.eDo = new TextBox();
            this.eOt = new TextBox();
            this.eZveno = new TextBox();
            this.eSumPomosti = new TextBox();
            this.eSumMaiki = new TextBox();
            this.eValuta = new TextBox();
            this.ckbValuta = new CheckBox();
            this.eKurs = new TextBox();
            this.bOK = new Button();
            this.bZatvori = new Button();
            Panel panel = new Panel();
            GroupBox box = new GroupBox();
            Label label = new Label();
            Label label2 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            Label label5 = new Label();
            Panel panel2 = new Panel();
            GroupBox box2 = new GroupBox();
            Label label6 = new Label();
            Label label7 = new Label();
            GroupBox box3 = new GroupBox();
            Label label8 = new Label();
            panel.SuspendLayout();
            box.SuspendLayout();
            panel2.SuspendLayout();
            box2.SuspendLayout();
            box3.SuspendLayout();
            base.SuspendLayout();
            panel.BorderStyle = BorderStyle.Fixed3D;
            panel.Controls.Add(box);
            panel.Controls.Add(this.eZveno);
            panel.Controls.Add(label5);
            panel.Location = new Point(12, 12);
            panel.Name = "panel1";
            panel.Size = new Size(0x97, 0x7a);
            panel.TabIndex = 0;
            box.Controls.Add(this.eDo);
            box.Controls.Add(this.eOt);
            box.Controls.Add(label);
            box.Controls.Add(label2);
            box.Controls.Add(label3);
            box.Controls.Add(label4);
            box.Location = new Point(3, 0x2a);
            box.Name = "groupBox1";
            box.Size = new Size(0x8d, 0x49);
            box.TabIndex = 5;
            box.TabStop = false;
            box.Text = "Период";
            this.eDo.Location = new Point(0x25, 0x2d);
            this.eDo.Name = "eDo";
            this.eDo.Size = new Size(50, 20);
            this.eDo.TabIndex = 2;
            this.eOt.Location = new Point(0x25, 0x13);
            this.eOt.Name = "eOt";
            this.eOt.Size = new Size(50, 20);
            this.eOt.TabIndex = 1;
            label.AutoSize = true;
            label.Location = new Point(0x5d, 0x30);
            label.Name = "label5";
            label.Size = new Size(0x2a, 13);
            label.TabIndex = 0;
            label.Text = "[мм-гг]";
            label2.AutoSize = true;
            label2.Location = new Point(0x5d, 0x16);
            label2.Name = "label3";
            label2.Size = new Size(0x2a, 13);
            label2.TabIndex = 0;
            label2.Text = "[мм-гг]";
            label3.AutoSize = true;
            label3.Location = new Point(6, 0x30);
            label3.Name = "label4";
            label3.Size = new Size(0x19, 13);
            label3.TabIndex = 0;
            label3.Text = "До:";
            label4.AutoSize = true;
            label4.Location = new Point(6, 0x16);
            label4.Name = "label2";
            label4.Size = new Size(0x17, 13);
            label4.TabIndex = 0;
            label4.Text = "От:";
            this.eZveno.Location = new Point(3, 0x10);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new Size(100, 20);
            this.eZveno.TabIndex = 1;
            label5.AutoSize = true;
            label5.Location = new Point(3, 0);
            label5.Name = "label1";
            label5.Size = new Size(0x29, 13);
            label5.TabIndex = 0;
            label5.Text = "Звено:";
            panel2.BorderStyle = BorderStyle.Fixed3D;
            panel2.Controls.Add(box2);
            panel2.Location = new Point(0xa9, 12);
            panel2.Name = "panel2";
            panel2.Size = new Size(0xac, 0x7a);
            panel2.TabIndex = 1;
            box2.Controls.Add(this.eSumPomosti);
            box2.Controls.Add(label8);
            box2.Controls.Add(this.eSumMaiki);
            box2.Controls.Add(label7);
            box2.Location = new Point(3, 0x2a);
            box2.Name = "grpSum";
            box2.Size = new Size(0xa2, 0x49);
            box2.TabIndex = 4;
            box2.TabStop = false;
            box2.Text = "Суматори";
            this.eSumPomosti.Location = new Point(0x7a, 0x2d);
            this.eSumPomosti.Name = "eSumPomosti";
            this.eSumPomosti.Size = new Size(0x22, 20);
            this.eSumPomosti.TabIndex = 3;
            label8.AutoSize = true;
            label8.Location = new Point(6, 0x30);
            label8.Name = "label8";
            label8.Size = new Size(0x35, 13);
            label8.TabIndex = 2;
            label8.Text = "Помощи:";
            this.eSumMaiki.Location = new Point(0x7a, 0x13);
            this.eSumMaiki.Name = "eSumMaiki";
            this.eSumMaiki.Size = new Size(0x22, 20);
            this.eSumMaiki.TabIndex = 1;
            label7.AutoSize = true;
            label7.Location = new Point(6, 0x16);
            label7.Name = "label7";
            label7.Size = new Size(0x47, 13);
            label7.TabIndex = 0;
            label7.Text = "Майчинство:";
            box3.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            box3.Controls.Add(this.eValuta);
            box3.Controls.Add(this.ckbValuta);
            box3.Controls.Add(this.eKurs);
            box3.Controls.Add(label6);
            box3.Location = new Point(12, 140);
            box3.Name = "groupBox2";
            box3.Size = new Size(0x14c, 0x2f);
            box3.TabIndex = 4;
            box3.TabStop = false;
            box3.Text = "Валута";
            this.eValuta.Location = new Point(0x7b, 0x13);
            this.eValuta.Name = "eValuta";
            this.eValuta.Size = new Size(0x2c, 20);
            this.eValuta.TabIndex = 2;
            this.ckbValuta.AutoSize = true;
            this.ckbValuta.Location = new Point(6, 0x15);
            this.ckbValuta.Name = "ckbValuta";
            this.ckbValuta.Size = new Size(0x6f, 0x11);
            this.ckbValuta.TabIndex = 1;
            this.ckbValuta.Text = "Валута (символ):";
            this.ckbValuta.UseVisualStyleBackColor = true;
            this.ckbValuta.CheckedChanged += new EventHandler(this.ckbValuta_CheckedChanged);
            this.eKurs.Location = new Point(0xd5, 0x13);
            this.eKurs.Name = "eKurs";
            this.eKurs.Size = new Size(0x35, 20);
            this.eKurs.TabIndex = 3;
            label6.AutoSize = true;
            label6.Location = new Point(0xad, 0x16);
            label6.Name = "label9";
            label6.Size = new Size(0x22, 13);
            label6.TabIndex = 0;
            label6.Text = "Курс:";
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(0xbc, 0xc1);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(0x4b, 0x17);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new Point(0x10d, 0xc1);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(0x4b, 0x17);
            this.bZatvori.TabIndex = 3;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            base.AcceptButton = this.bOK;
            base.AutoScaleDimensions = new SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.bZatvori;
            base.ClientSize = new Size(0x164, 0xe4);
            base.Controls.Add(box3);
            base.Controls.Add(this.bZatvori);
            base.Controls.Add(this.bOK);
            base.Controls.Add(panel2);
            base.Controls.Add(panel);
            base.FormBorderStyle = FormBorderStyle.Fixed3D;
            base.MaximizeBox = false;
            base.Name = "FrmSprVaznagrajdeniq";
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Справка 'Помощи за деца'";
            base.Load += new EventHandler(this.FrmSprVaznagrajdeniq_Load);
            panel.ResumeLayout(false);
            panel.PerformLayout();
            box.ResumeLayout(false);
            box.PerformLayout();
            panel2.ResumeLayout(false);
            box2.ResumeLayout(false);
            box2.PerformLayout();
            box3.ResumeLayout(false);
            box3.PerformLayout();
            base.ResumeLayout(false);
        }

        /// <summary>
        /// Worker body. For each employee it writes one certificate: header lines, one row per
        /// month of the period, an optional totals row, and a footer. The format strings come from
        /// payhlp.tpl in the order they are consumed here. Amounts for a month gather every payroll
        /// month paid in it, minus corrections booked for those payroll months in later months.
        /// </summary>
        private void SpravkaPomosti(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadris = (KadriPoRedCollection) param[0];
            DateTime odMesec = (DateTime) param[1];
            DateTime doMesec = (DateTime) param[2];
            int smrMaiki = (int) param[3];
            int smrPomosti = (int) param[4];
            string nomenkNo = (string) param[5];
            bool vValuta = (bool) param[6];
            decimal kurs = (decimal) param[7];
            string valuta = (string) param[8];
            // Without currency the amounts are divided by 1 and the currency column prints blank.
            if (!vValuta)
            {
                kurs = 1M;
                valuta = "";
            }
            // Called once, with the current month, before any StariSumiCollection in the loop is
            // built or refreshed.
            StariSumiRed.InitSumatoriObnovqvane(Global.tekMesec);
            decimal obstoOblagaema = 0M;
            decimal obstoBolnichni = 0M;
            decimal maiki = 0M;
            decimal pomosti = 0M;
            decimal obsto = 0M;
            List<string> progres = new List<string>();
            // Three empty slots so that indexes 0 (month), 1 (name) and 2 (number) can be assigned
            // before each progress report.
            string[] prazni = new string[3];
            prazni[0] = "";
            prazni[1] = "";
            prazni[2] = "";
            progres.AddRange(prazni);
            // Overwrites any previous report. The using block closes the file on every exit path,
            // including the early returns below.
            using (StreamWriter output = new StreamWriter("payhlp.ref", false, Encoding.GetEncoding(1251)))
            {
                int broi = 0;
                for (int i = 0; i < kadris.Count; i++)
                {
                    // Each employee's certificate totals only his own months.
                    obstoOblagaema = obstoBolnichni = maiki = pomosti = 0M;
                    // Each certificate after the first is preceded by a line break and a form
                    // feed, so every employee starts a new printed page.
                    if (++broi > 1)
                    {
                        output.WriteLine("\r\n" + '\f');
                    }
                    // Reopened for each employee so its formats are read from the start again.
                    // End-of-file straight after opening is treated as a missing template and
                    // stops the whole report, leaving only the certificates already written.
                    TplFile file = new TplFile("payhlp.tpl");
                    if (file.KraiNaFile)
                    {
                        MessageBox.Show("Файлът 'Payhlp.tpl' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        file.Close();
                        return;
                    }
                    else
                    {
                        // A one-month period defines A_MONTH. That selects the single-date period
                        // line and skips the totals row.
                        if (odMesec == doMesec)
                        {
                            file.Define("A_MONTH");
                        }
                        // Each SledvastFormat call takes the next format from the template, so the
                        // calls must keep this order: company, name, identity and position,
                        // period, monthly row, totals, footer. The first format's length sets the
                        // width for centering the company name and for the footer text.
                        string line = file.SledvastFormat(output);
                        int length = line.Length;
                        output.WriteLine(line, ObstiFunkcii.CenterText(Global.predpriqtie, length));
                        line = file.SledvastFormat(output);
                        output.WriteLine(line, kadris[i].ime);
                        line = file.SledvastFormat(output);
                        // The position is looked up as of the last month of the period.
                        string dlajnost = KadarCollection.GetDlajnostDB(kadris[i].kadID, doMesec);
                        output.WriteLine(line, kadris[i].EGN, dlajnost);
                        line = file.SledvastFormat(output);
                        if (file.IsDefined("A_MONTH"))
                        {
                            output.WriteLine(line, odMesec.ToString("MM.yyyy г."));
                        }
                        else
                        {
                            output.WriteLine(line, odMesec.ToString("MM.yyyy г."), doMesec.ToString("MM.yyyy г."));
                        }
                        line = file.SledvastFormat(output);
                        StariSumiCollection sumi = new StariSumiCollection(kadris[i].kadID);
                        progres[1] = kadris[i].ime;
                        progres[2] = kadris[i].kadSlNo;
                        // Steps month by month from start to end, inclusive, so at most 12 rows.
                        for (DateTime date = odMesec; date <= doMesec; date = date.AddMonths(1))
                        {
                            progres[0] = date.ToString("MMM, yyyy г.");
                            // Progress follows employees, not months. With 3 employees it reports
                            // 33 for the first one during all of its months, then 66, then 100.
                            worker.ReportProgress((int) ((((float) (i + 1)) / ((float) kadris.Count)) * 100f), progres);
                            // Checked once per month. On cancel the file is closed with the
                            // certificate cut off mid-way.
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                output.Close();
                                return;
                            }
                            decimal oblagaema = 0M;
                            decimal bolnichni = 0M;
                            decimal mesMaiki = 0M;
                            decimal mesPomosti = 0M;
                            // Payroll months paid within this month. They are listed as text like
                            // "04.24г.,05.24г.", with a comma after every entry except the last.
                            List<DateTime> plastaniq = new List<DateTime>();
                            DatiPlastane.PlastaniqVMesec(date, plastaniq);
                            string plastaniqText = "";
                            foreach (DateTime mesec in plastaniq)
                            {
                                plastaniqText = plastaniqText + mesec.ToString("MM.yyг.");
                                if (mesec != plastaniq[plastaniq.Count - 1])
                                {
                                    plastaniqText = plastaniqText + ",";
                                }
                                // In service-employee mode records are read by employee ID,
                                // otherwise by service number within the unit. A payroll month
                                // with no records shows a message and adds nothing to the row.
                                SchetovodnaCollection colls = (Global.usrSettings.rejimSpravki == RejimSpravki.slujitel) ? new SchetovodnaCollection(kadris[i].kadID, mesec, false) : new SchetovodnaCollection(kadris[i].kadSlNo, mesec, nomenkNo);
                                Schetovodna schetovodna = null;
                                if (colls.Count == 0)
                                {
                                    MessageBox.Show("Липсват данни за месец " + mesec.ToString("MM-yyyyг."), "Справки възнаграждения", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    continue;
                                }
                                // With several records, the one built by SazdaiObsta from the last
                                // record is used. SmetniSumi runs before any amount is read from
                                // it.
                                if (colls.Count > 1)
                                {
                                    schetovodna = colls[colls.Count - 1].SazdaiObsta();
                                }
                                else
                                {
                                    schetovodna = colls[0];
                                }
                                schetovodna.SmetniSumi();
                                // For the current month, the stored sums are refreshed from this
                                // record before they are read. A KadarCollection for the month is
                                // attached to both the record and the sums.
                                if (mesec == Global.tekMesec)
                                {
                                    KadarCollection ownerKad = new KadarCollection((long) kadris[i].kadID, mesec);
                                    schetovodna.ownerKad = ownerKad;
                                    sumi.kad = ownerKad;
                                    sumi.ObnovqvaneSS(schetovodna, 0);
                                }
                                // sumi is indexed by year, then month minus one. For December with
                                // rzSlMesec set, the extra slot at index 12 is also added: payroll
                                // month 12.2023 gives sumi[2023][11] plus sumi[2023][12].
                                if (mesec.Month == 12)
                                {
                                    oblagaema += sumi[mesec.Year][mesec.Month - 1].oblagaemaSuma;
                                    if (schetovodna.schetovodni.promBazi.rzSlMesec)
                                    {
                                        oblagaema += sumi[mesec.Year][12].oblagaemaSuma;
                                    }
                                }
                                else
                                {
                                    oblagaema += sumi[mesec.Year][mesec.Month - 1].oblagaemaSuma;
                                }
                                // Sick-leave base, taxable type-99 corrections and the two
                                // summators are taken unless both the payroll month and the report
                                // month are December with rzSlMesec set. KorekciiSumator for code
                                // 2 adds its result and subtracts the value it returns through its
                                // out parameter.
                                if ((mesec.Month != 12) || (date.Month != 12) || !schetovodna.schetovodni.promBazi.rzSlMesec)
                                {
                                    bolnichni += sumi[mesec.Year][mesec.Month - 1].bazaBolnSuma;
                                    PeroCollection peros = schetovodna.korekcii.PeraPoTip(TIP_PERO.t99_CORDOP_TYPE);
                                    foreach (Tip99 tip in peros)
                                    {
                                        if (tip.korPero.oblagaema)
                                        {
                                            oblagaema += tip.zakraglenaSumaPero;
                                        }
                                    }
                                    decimal korekciq = 0M;
                                    bolnichni += schetovodna.KorekciiSumator(2, Konstanti.NullDate, out korekciq);
                                    bolnichni -= korekciq;
                                    if (smrMaiki > 0)
                                    {
                                        mesMaiki += schetovodna.SumaSumator(null, smrMaiki, false);
                                    }
                                    if (smrPomosti > 0)
                                    {
                                        mesPomosti += schetovodna.SumaSumator(null, smrPomosti, false);
                                    }
                                }
                                // For every later month up to the current one that holds
                                // corrections for this payroll month, the same parts are reversed
                                // in sign. Only the first record of that later month is used, and
                                // only type-99 entries whose mesec equals this payroll month
                                // count. The same December condition applies.
                                for (DateTime slMesec = mesec.AddMonths(1); slMesec <= Global.tekMesec; slMesec = slMesec.AddMonths(1))
                                {
                                    if ((((mesec.Month != 12) || (date.Month != 12)) || !schetovodna.schetovodni.promBazi.rzSlMesec) && Schetovodna.ImaKorekciiMes(kadris[i].kadID, slMesec, false, mesec))
                                    {
                                        SchetovodnaCollection schetovodnaCollection = new SchetovodnaCollection(kadris[i].kadID, slMesec, false);
                                        if (schetovodnaCollection.Count != 0)
                                        {
                                            PeroCollection korPera = schetovodnaCollection[0].korekcii.PeraPoTip(TIP_PERO.t99_CORDOP_TYPE);
                                            foreach (Tip99 pero in korPera)
                                            {
                                                if (pero.korPero.oblagaema && (pero.mesec == mesec))
                                                {
                                                    oblagaema -= pero.zakraglenaSumaPero;
                                                }
                                            }
                                            decimal korekciqSl = 0M;
                                            bolnichni -= schetovodnaCollection[0].KorekciiSumator(2, mesec, out korekciqSl);
                                            bolnichni += korekciqSl;
                                            if (smrMaiki > 0)
                                            {
                                                mesMaiki -= schetovodnaCollection[0].KorekciiSumator(smrMaiki, mesec, out korekciqSl);
                                                mesMaiki += korekciqSl;
                                            }
                                            if (smrPomosti > 0)
                                            {
                                                mesPomosti -= schetovodnaCollection[0].KorekciiSumator(smrPomosti, mesec, out korekciqSl);
                                                mesPomosti += korekciqSl;
                                            }
                                        }
                                    }
                                }
                            }
                            // Each monthly figure is converted by the rate and then rounded to
                            // cents away from zero. For example, 250 at rate 3 gives 83.33, and
                            // 100.005 at rate 1 gives 100.01.
                            if (vValuta)
                            {
                                oblagaema = Math.Round(oblagaema / kurs, 2, MidpointRounding.AwayFromZero);
                                bolnichni = Math.Round(bolnichni / kurs, 2, MidpointRounding.AwayFromZero);
                                mesMaiki = Math.Round(mesMaiki / kurs, 2, MidpointRounding.AwayFromZero);
                                mesPomosti = Math.Round(mesPomosti / kurs, 2, MidpointRounding.AwayFromZero);
                            }
                            else
                            {
                                oblagaema = Math.Round(oblagaema, 2, MidpointRounding.AwayFromZero);
                                bolnichni = Math.Round(bolnichni, 2, MidpointRounding.AwayFromZero);
                                mesMaiki = Math.Round(mesMaiki, 2, MidpointRounding.AwayFromZero);
                                mesPomosti = Math.Round(mesPomosti, 2, MidpointRounding.AwayFromZero);
                            }
                            // The row total adds the already rounded parts, so it matches the
                            // printed columns. The arguments fill placeholders 0 to 7: month,
                            // taxable, sick leave, maternity, aid, currency, total, payroll
                            // months.
                            obsto = Math.Round(((oblagaema + bolnichni) + mesMaiki) + mesPomosti, 2, MidpointRounding.AwayFromZero);
                            output.WriteLine(line, new object[] { date.ToString("MM.yyyy"), oblagaema, bolnichni, mesMaiki, mesPomosti, valuta, obsto, plastaniqText });
                            // The running totals add the rounded, converted monthly values, so the
                            // totals row equals the sum of the printed rows.
                            obstoOblagaema += oblagaema;
                            obstoBolnichni += bolnichni;
                            maiki += mesMaiki;
                            pomosti += mesPomosti;
                        }
                        // For single-month periods the totals format is never read, so the next
                        // read lands directly on the footer format.
                        if (!file.IsDefined("A_MONTH"))
                        {
                            line = file.SledvastFormat(output);
                            obsto = Math.Round(((obstoOblagaema + obstoBolnichni) + maiki) + pomosti, 2, MidpointRounding.AwayFromZero);
                            output.WriteLine(line, new object[] { obstoOblagaema, obstoBolnichni, maiki, pomosti, valuta, obsto });
                        }
                        // The footer format is read, and its return value is not printed. The
                        // footer text is then written at the width of the first header line.
                        file.SledvastFormat(output);
                        output.WriteLine(DanniRab.DlLicaText(length));
                        file.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Settings stored under section "SprVazn". The base Nastroiki calls these overrides to
        /// name the section, load values and save them.
        /// </summary>
        private class NastroikiSprVazn : Zaplati.ZPGlobal.Nastroiki
        {
            public decimal fKurs;
            public int iSmrMaichinstvo;
            public int iSmrPomosti;
            public string sValuta;

            internal NastroikiSprVazn()
            {
            }

            protected override void SetSectionName()
            {
                this.sectionName = "SprVazn";
            }

            /// <summary>
            /// Each key is added when missing and updated otherwise. Numbers are written with
            /// ToString in the current culture, matching the culture-dependent parsing on load.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                if (this.config.Stoinosti["iSmrMaichinstvo"] == null)
                {
                    this.config.Stoinosti.Add("iSmrMaichinstvo", this.iSmrMaichinstvo.ToString());
                }
                else
                {
                    this.config.Stoinosti["iSmrMaichinstvo"].Value = this.iSmrMaichinstvo.ToString();
                }
                if (this.config.Stoinosti["iSmrPomosti"] == null)
                {
                    this.config.Stoinosti.Add("iSmrPomosti", this.iSmrPomosti.ToString());
                }
                else
                {
                    this.config.Stoinosti["iSmrPomosti"].Value = this.iSmrPomosti.ToString();
                }
                if (this.config.Stoinosti["sValuta"] == null)
                {
                    this.config.Stoinosti.Add("sValuta", this.sValuta);
                }
                else
                {
                    this.config.Stoinosti["sValuta"].Value = this.sValuta;
                }
                if (this.config.Stoinosti["fKurs"] == null)
                {
                    this.config.Stoinosti.Add("fKurs", this.fKurs.ToString());
                }
                else
                {
                    this.config.Stoinosti["fKurs"].Value = this.fKurs.ToString();
                }
            }

            /// <summary>
            /// With no config the defaults are zero codes, rate 1 and an empty symbol. A value that
            /// fails to parse leaves its field at 0. The rate and symbol are read only when their
            /// keys exist; otherwise those fields keep the values they already had.
            /// </summary>
            protected override void ZarediNastroiki()
            {
                if (this.config == null)
                {
                    this.iSmrMaichinstvo = 0;
                    this.iSmrPomosti = 0;
                    this.fKurs = 1M;
                    this.sValuta = "";
                }
                else
                {
                    int.TryParse(this.config.Stoinosti["iSmrMaichinstvo"].Value, out this.iSmrMaichinstvo);
                    int.TryParse(this.config.Stoinosti["iSmrPomosti"].Value, out this.iSmrPomosti);
                    if (this.config.Stoinosti["sValuta"] != null)
                    {
                        this.sValuta = this.config.Stoinosti["sValuta"].Value;
                    }
                    if (this.config.Stoinosti["fKurs"] != null)
                    {
                        Decimal.TryParse(this.config.Stoinosti["fKurs"].Value, out this.fKurs);
                    }
                }
            }
        }
    }
}
