/*
 * Builds the advance payroll sheet as a fixed-width text file and opens it for viewing. The dialog
 * restores its last choices from the nested settings class on load. The OK handler validates the
 * input, saves the choices, checks that matching staff exist and passes an option mask and values
 * to a progress screen that runs Vedomost. Vedomost runs its own query and writes "Avans.ref",
 * which is then opened in a document window. Each failed check sets DialogResult to None so the
 * dialog stays open for correction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using SqlServerLib;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.VedRecap
{
    public class FrmVedAvans : Form
    {
        /// <summary>
        /// Dialog choices kept in the "VedAvans" settings section between runs.
        /// </summary>
        private class NastroikiVedAvans : Nastroiki
        {
            /// <summary>
            /// Stored as "1" or "0"; loading treats any other text as false.
            /// </summary>
            public bool bPrazna;
            public bool bKasovo;
            /// <summary>
            /// Holds the item's kodPero, which Load looks up again by text prefix in the combo box.
            /// </summary>
            public int iAvKod;
            /// <summary>
            /// Blank lines printed after each sheet row; bOK_Click only stores values from 0 to 6.
            /// </summary>
            public int iRazredka;

            internal NastroikiVedAvans()
            {
            }

            protected override void ZarediNastroiki()
            {
                // With no stored section, every setting falls back to false or 0.
                if (config == null)
                {
                    bPrazna = false;
                    bKasovo = false;
                    iAvKod = 0;
                    iRazredka = 0;
                    return;
                }
                bPrazna = config.Stoinosti["bPrazna"].Value == "1";
                bKasovo = config.Stoinosti["bKasovo"].Value == "1";
                // A missing or unparsable value leaves 0.
                int.TryParse(config.Stoinosti["iAvKod"].Value, out iAvKod);
                int.TryParse(config.Stoinosti["iRazredka"].Value, out iRazredka);
            }

            /// <summary>
            /// Each key is added on first save and overwritten afterwards.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                // Values are written as "1" or "0" so that the == "1" test in ZarediNastroiki
                // reads them back unchanged.
                if (config.Stoinosti["bPrazna"] == null)
                {
                    config.Stoinosti.Add("bPrazna", (bPrazna ? "1" : "0"));
                }
                else
                {
                    config.Stoinosti["bPrazna"].Value = (bPrazna ? "1" : "0");
                }
                if (config.Stoinosti["bKasovo"] == null)
                {
                    config.Stoinosti.Add("bKasovo", (bKasovo ? "1" : "0"));
                }
                else
                {
                    config.Stoinosti["bKasovo"].Value = (bKasovo ? "1" : "0");
                }
                if (config.Stoinosti["iAvKod"] == null)
                {
                    config.Stoinosti.Add("iAvKod", iAvKod.ToString());
                }
                else
                {
                    config.Stoinosti["iAvKod"].Value = iAvKod.ToString();
                }
                if (config.Stoinosti["iRazredka"] == null)
                {
                    config.Stoinosti.Add("iRazredka", iRazredka.ToString());
                }
                else
                {
                    config.Stoinosti["iRazredka"].Value = iRazredka.ToString();
                }
            }

            protected override void SetSectionName()
            {
                sectionName = "VedAvans";
            }
        }

        /// <summary>
        /// Created in the constructor. Load reads its fields, and bOK_Click overwrites them and
        /// saves them.
        /// </summary>
        private FrmVedAvans.NastroikiVedAvans nastr;
        private IContainer components;
        /// <summary>
        /// Not saved in the settings, so each opening starts on the current month, which the
        /// designer checks by default.
        /// </summary>
        private RadioButton rbSledvastMes;
        private RadioButton rbTekMes;
        private CheckBox ckbKasovo;
        private CheckBox ckbPrazna;
        /// <summary>
        /// Unit text of up to 12 characters. It filters staff, matches service numbers by prefix in
        /// the query and names the unit in the sheet heading.
        /// </summary>
        private TextBox eZveno;
        private TextBox eRazredka;
        private ComboBox cbAvans;
        private Button bZatvori;
        /// <summary>
        /// Carries DialogResult.OK and is the AcceptButton, so Enter also runs bOK_Click.
        /// </summary>
        private Button bOK;
        private HelpProvider hlpVedAvans;
        private Button bHelp;

        public FrmVedAvans()
        {
            this.InitializeComponent();
            this.nastr = new FrmVedAvans.NastroikiVedAvans();
        }

        private void FrmVedAvans_Load(object sender, EventArgs e)
        {
            // Fills the list with every item of the advance type. bOK_Click casts the selected
            // entry back to Pero.
            new PeroCollection(TipPeroCollection.vsichki).PeraPoTip(TIP_PERO.t42_AVANS_TYPE)
                .PopalniSpisak(this.cbAvans.Items);
            // FindString matches the first item whose text starts with the saved code. If nothing
            // matches, the first item is used.
            this.cbAvans.SelectedIndex = this.cbAvans.FindString(this.nastr.iAvKod.ToString());
            // With an empty list the index stays -1, and bOK_Click then refuses to continue.
            if (this.cbAvans.SelectedIndex == -1 && (this.cbAvans.Items.Count > 0))
            {
                this.cbAvans.SelectedIndex = 0;
            }
            this.eRazredka.Text = this.nastr.iRazredka.ToString();
            this.ckbKasovo.Checked = this.nastr.bKasovo;
            this.ckbPrazna.Checked = this.nastr.bPrazna;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            if (this.cbAvans.SelectedIndex == -1)
            {
                MessageBox.Show(this, "Не сте избрали код, за който да се изготви ведомостта!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.cbAvans.Focus();
                // bOK carries DialogResult.OK, so a failed check has to reset it to keep the
                // dialog open.
                base.DialogResult = DialogResult.None;
                return;
            }
            // The cast relies on the list having been filled with Pero objects in Load.
            Pero pero = (Pero)this.cbAvans.SelectedItem;
            int razredka;
            // Spacing is the number of blank lines after each row and must be 0 to 6; the text box
            // holds one character.
            if (!int.TryParse(this.eRazredka.Text, out razredka) || (razredka < 0) || (razredka > 6))
            {
                MessageBox.Show(this, "Невалидна стойност за разредка!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.eRazredka.Focus();
                base.DialogResult = DialogResult.None;
                return;
            }
            // Settings are saved before the staff lookup, so they persist even when no staff are
            // found.
            this.nastr.iAvKod = pero.kodPero;
            this.nastr.iRazredka = razredka;
            this.nastr.bKasovo = this.ckbKasovo.Checked;
            this.nastr.bPrazna = this.ckbPrazna.Checked;
            this.nastr.Zapazvane();
            // Staff ids are selected by unit text, working month and the item's id. Vedomost
            // builds its rows from its own query, so this collection is used here to stop an empty
            // run.
            List<int> kadri_id = Schetovodna.KadriSKod(this.eZveno.Text, Global.rabMesec, pero.peroId, "", null);
            KadriPoRedCollection kadriPoRed = new KadriPoRedCollection(kadri_id, Global.rabMesec, 0);
            if (kadriPoRed.Count == 0)
            {
                MessageBox.Show(this, "Не са открити служители с аванс по избраното перо!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.eZveno.Focus();
                base.DialogResult = DialogResult.None;
                return;
            }
            // The three options travel as one int in the worker's parameters: 1 means next month,
            // 2 a blank form, 4 cash-payment filtering.
            int opcii = 0;
            if (this.rbSledvastMes.Checked)
            {
                opcii |= 1;
            }
            if (this.ckbPrazna.Checked)
            {
                opcii |= 2;
            }
            if (this.ckbKasovo.Checked)
            {
                opcii |= 4;
            }
            // The order of this array must match the indexes that Vedomost reads: 0 staff, 1
            // option mask, 2 item, 3 spacing, 4 unit text.
            FrmInfoEkran frmInfoEkran = new FrmInfoEkran("Ведомост 'Аванс'", new SpravkaMetod(this.Vedomost), new object[]
            {
                kadriPoRed,
                opcii,
                pero,
                razredka,
                this.eZveno.Text
            }, new string[]
            {
                "Операция:",
                "Служебен №:",
                "Име:"
            });
            // Returns when the progress screen closes, either after the work finishes or after it
            // is interrupted.
            frmInfoEkran.ShowDialog(this);
            // Keeps this dialog open after an interrupted run.
            if (frmInfoEkran.prekasvane)
            {
                base.DialogResult = DialogResult.None;
            }
            // Opened after either outcome, as an MDI child of the window that owns this dialog,
            // using the same code page the file was written in.
            FrmDocument frmDocument = new FrmDocument("Avans.ref", Encoding.GetEncoding(1251));
            frmDocument.MdiParent = base.Owner;
            frmDocument.Text = "Avans.ref";
            frmDocument.Show();
        }

        /// <summary>
        /// The progress screen's work method. It takes every input from param rather than from the
        /// dialog's controls, then writes the heading, the unit name, the column header, one line
        /// per staff member and a closing block.
        /// </summary>
        private void Vedomost(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadriPoRedCollection = (KadriPoRedCollection)param[0];
            // The file is overwritten on each run and written in code page 1251, which the viewer
            // below also uses to read it.
            StreamWriter streamWriter = new StreamWriter("Avans.ref", false, Encoding.GetEncoding(1251));
            Pero pero = (Pero)param[2];
            bool sledvastMes = ((int)param[1] & 1) == 1;
            bool prazna = (((int)param[1] & 2) != 0);
            bool kasovo = (((int)param[1] & 4) != 0);
            int razredka = (int)param[3];
            string zveno = (string)param[4];
            // Its length sets the width of the underline rules and of the closing block.
            string antet = "   №  Служебен №                 Име                    Сума       Подпис  ";
            string zaglavieFormat = "Ведомост 'Аванс' за месец {0}";
            // Bit 1 of the option mask shifts the heading month by 0 or 1. For example, a working
            // month of March gives a heading of April when "next month" is chosen.
            string zaglavie = string.Format(zaglavieFormat, Global.rabMesec.AddMonths((int)param[1] & 1).ToString("MMM, yyyyг."));
            streamWriter.WriteLine(zaglavie);
            // Underlines the heading to its exact length.
            for (int i = 0; i < zaglavie.Length; i++)
            {
                streamWriter.Write("=");
            }
            // The unit name sits between blank lines, below the heading's underline.
            streamWriter.WriteLine("\r\n\r\n" + Podelenie.ImePodelenie(zveno, Global.rabMesec, true) + "\r\n");
            streamWriter.WriteLine(antet);
            for (int i = 0; i < antet.Length; i++)
            {
                streamWriter.Write("_");
            }
            streamWriter.WriteLine("\r\n");
            // suma holds the current row's amount. obsto is the running total printed at the end.
            decimal suma = 0m;
            decimal obsto = 0m;
            // The corrections flag of the working month's database selects accounts whose flag bit
            // 2 is set (2) or clear (0). The month is formatted as MM-dd-yyyy for the query.
            string sql = string.Empty;
            // Bit 1 also picks the amount column: double2 for next month, double1 otherwise.
            // Single quotes in the unit text are doubled so it stays inside the LIKE literal. The
            // kadri subquery takes the latest staff record dated before the account's end date.
            sql = string.Format("select k_slno, k_ime, {0} from kadri k inner join schetovodna s on k.kad_id = s.kad_id and s.rab_mesec = '{1}' and s.flag & 2 = {2} and k_data_promqna = (select max(k_data_promqna) from kadri where kad_id = s.kad_id and k_data_promqna < s.do_data) inner join schet_pera sp on sp.schet_id = s.schet_id and sp.pero_id = {3} where k_slno like '{4}%'", sledvastMes ? "double2" : "double1", Global.rabMesec.ToString("MM-dd-yyyy"), Global.promBaziRMesec.izvajdaneKorekcii ? 2 : 0, pero.peroId, (zveno ?? string.Empty).Replace("'", "''"));
            if (kasovo)
            {
                // With cash filtering on, any account that also carries an item of pero_tip 49 is
                // dropped.
                sql += " and not exists(select schet_id from schet_pera where pero_id in (select pero_id from pera where pero_tip = 49) and schet_id = sp.schet_id)";
            }
            // Rows and their numbers follow the service-number order.
            sql += " order by k_slno";
            List<string> progres = new List<string>();
            progres.Add("Извличане на данни");
            progres.Add("");
            progres.Add("");
            // The three strings fill the progress screen's three captions: operation, service
            // number and name. Only the last two change per row.
            worker.ReportProgress(0, progres);
            // The whole result is loaded before writing starts. Cancellation is checked only
            // inside the row loop.
            DataTable dataTable = SqlServerQuery.ExecuteReader(Global.strPredprConn, sql);
            progres[0] = "Запис";
            // Numbering is i + 1. For example, a skipped third row leaves the numbers 1, 2, 4.
            for (int i = 0; i < dataTable.Rows.Count; i++)
            {
                DataRow dataRow = dataTable.Rows[i];
                if (worker.CancellationPending)
                {
                    // On cancel the file is closed with only the rows written so far.
                    e.Cancel = true;
                    streamWriter.Close();
                    return;
                }
                progres[1] = dataRow[0].ToString();
                progres[2] = dataRow[1].ToString();
                // Progress is a percentage of rows handled, e.g. row 3 of 12 gives 25.
                worker.ReportProgress((int)(((float)(i + 1) / (float)dataTable.Rows.Count) * 100f), progres);
                suma = (decimal)dataRow[2];
                // Amounts under 0.01 are not printed and not totalled. The row number still comes
                // from the query index, so skipped rows leave gaps in the numbering.
                if (!(suma < 0.01m))
                {
                    string ime = dataRow[1].ToString();
                    // Names are cut to 35 characters to fit the fixed-width name column.
                    ime = ((ime.Length > 35) ? ime.Remove(35) : ime);
                    if (prazna)
                    {
                        // A blank form replaces the amount with a dotted field, and the signature
                        // column is dotted in both layouts.
                        streamWriter.WriteLine("{0,4} {1,-12} {2,-35}   ........   ........", i + 1, dataRow[0], ime);
                    }
                    else
                    {
                        streamWriter.WriteLine("{0,4} {1,-12} {2,-35} {3,12:F2} ........", i + 1, dataRow[0], ime, suma);
                    }
                    // With a spacing of 2, each printed row is followed by two empty lines.
                    // Skipped rows add none.
                    for (int j = 0; j < razredka; j++)
                    {
                        streamWriter.WriteLine();
                    }
                    obsto += suma;
                }
            }
            // Closes the table with a rule as wide as the header.
            for (int i = 0; i < antet.Length; i++)
            {
                streamWriter.Write("_");
            }
            // A blank form prints no amounts, so it also gets no total.
            if (prazna)
            {
                streamWriter.WriteLine("\r\n");
                // The closing block comes from DanniRab.DlLicaText and is sized to the header
                // width.
                streamWriter.Write(DanniRab.DlLicaText(antet.Length));
                streamWriter.Close();
                return;
            }
            // The row layout is 4+1+12+1+35 = 53 characters before the amount. Right-aligning
            // "Общо:" to 53 therefore puts the total under the amount column.
            streamWriter.WriteLine("\r\n{0, 53} {1, 12:F2}", "Общо:", obsto);
            streamWriter.Write(DanniRab.DlLicaText(antet.Length));
            streamWriter.Close();
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens the same help topic as the form's own F1 keyword.
            Help.ShowHelp(this, this.hlpVedAvans.HelpNamespace, HelpNavigator.TopicId, "601");
        }

        protected override void Dispose(bool disposing)
        {
            // components is disposed only on an explicit dispose, not during finalization.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The spacing box accepts one character and the unit box twelve. OK and
        /// Close are the Accept and Cancel buttons. The form and the "?" button use help topic 601
        /// from the help file.
        /// </summary>
        private void InitializeComponent()
        {
            this.eRazredka = new TextBox();
            this.cbAvans = new ComboBox();
            this.ckbKasovo = new CheckBox();
            this.ckbPrazna = new CheckBox();
            this.eZveno = new TextBox();
            this.rbSledvastMes = new RadioButton();
            this.rbTekMes = new RadioButton();
            this.bZatvori = new Button();
            this.bOK = new Button();
            this.hlpVedAvans = new HelpProvider();
            this.bHelp = new Button();
            Panel panel1 = new Panel();
            Label label3 = new Label();
            Label label2 = new Label();
            Label label1 = new Label();
            GroupBox groupBox2 = new GroupBox();
            panel1.SuspendLayout();
            groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            panel1.BorderStyle = BorderStyle.Fixed3D;
            panel1.Controls.Add(this.eRazredka);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.cbAvans);
            panel1.Controls.Add(label2);
            panel1.Controls.Add(this.ckbKasovo);
            panel1.Controls.Add(this.ckbPrazna);
            panel1.Controls.Add(this.eZveno);
            panel1.Controls.Add(label1);
            panel1.Location = new Point(12, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(243, 111);
            panel1.TabIndex = 0;
            // 
            // eRazredka
            // 
            this.eRazredka.Location = new Point(210, 71);
            this.eRazredka.MaxLength = 1;
            this.eRazredka.Name = "eRazredka";
            this.eRazredka.Size = new Size(26, 20);
            this.eRazredka.TabIndex = 7;
            this.eRazredka.Text = "0";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(153, 55);
            label3.Name = "label3";
            label3.Size = new Size(83, 13);
            label3.TabIndex = 6;
            label3.Text = "Разредка [0-6]:";
            // 
            // cbAvans
            // 
            this.cbAvans.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbAvans.FormattingEnabled = true;
            this.cbAvans.Location = new Point(3, 71);
            this.cbAvans.Name = "cbAvans";
            this.cbAvans.Size = new Size(147, 21);
            this.cbAvans.TabIndex = 5;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new Point(3, 55);
            label2.Name = "label2";
            label2.Size = new Size(41, 13);
            label2.TabIndex = 4;
            label2.Text = "Аванс:";
            // 
            // ckbKasovo
            // 
            this.ckbKasovo.AutoSize = true;
            this.ckbKasovo.Location = new Point(125, 26);
            this.ckbKasovo.Name = "ckbKasovo";
            this.ckbKasovo.Size = new Size(111, 17);
            this.ckbKasovo.TabIndex = 3;
            this.ckbKasovo.Text = "Касово плащане";
            this.ckbKasovo.UseVisualStyleBackColor = true;
            // 
            // ckbPrazna
            // 
            this.ckbPrazna.AutoSize = true;
            this.ckbPrazna.Location = new Point(125, 3);
            this.ckbPrazna.Name = "ckbPrazna";
            this.ckbPrazna.Size = new Size(101, 17);
            this.ckbPrazna.TabIndex = 2;
            this.ckbPrazna.Text = "Празна форма";
            this.ckbPrazna.UseVisualStyleBackColor = true;
            // 
            // eZveno
            // 
            this.eZveno.Location = new Point(3, 22);
            this.eZveno.MaxLength = 12;
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new Size(100, 20);
            this.eZveno.TabIndex = 1;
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
            // groupBox2
            // 
            groupBox2.Controls.Add(this.rbSledvastMes);
            groupBox2.Controls.Add(this.rbTekMes);
            groupBox2.Location = new Point(12, 129);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new Size(243, 42);
            groupBox2.TabIndex = 2;
            groupBox2.TabStop = false;
            groupBox2.Text = "Формат";
            // 
            // rbSledvastMes
            // 
            this.rbSledvastMes.AutoSize = true;
            this.rbSledvastMes.Location = new Point(131, 19);
            this.rbSledvastMes.Name = "rbSledvastMes";
            this.rbSledvastMes.Size = new Size(106, 17);
            this.rbSledvastMes.TabIndex = 1;
            this.rbSledvastMes.Text = "Следващ месец";
            this.rbSledvastMes.UseVisualStyleBackColor = true;
            // 
            // rbTekMes
            // 
            this.rbTekMes.AutoSize = true;
            this.rbTekMes.Checked = true;
            this.rbTekMes.Location = new Point(6, 19);
            this.rbTekMes.Name = "rbTekMes";
            this.rbTekMes.Size = new Size(93, 17);
            this.rbTekMes.TabIndex = 0;
            this.rbTekMes.TabStop = true;
            this.rbTekMes.Text = "Текущ месец";
            this.rbTekMes.UseVisualStyleBackColor = true;
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bZatvori.DialogResult = DialogResult.Cancel;
            this.bZatvori.Location = new Point(180, 177);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new Size(75, 23);
            this.bZatvori.TabIndex = 4;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            this.bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.bOK.DialogResult = DialogResult.OK;
            this.bOK.Location = new Point(99, 177);
            this.bOK.Name = "bOK";
            this.bOK.Size = new Size(75, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new EventHandler(this.bOK_Click);
            // 
            // hlpVedAvans
            // 
            this.hlpVedAvans.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.bHelp.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            this.hlpVedAvans.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new Point(12, 177);
            this.bHelp.Name = "bHelp";
            this.hlpVedAvans.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new Size(23, 23);
            this.bHelp.TabIndex = 58;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new EventHandler(this.bHelp_Click);
            // 
            // FrmVedAvans
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new Size(267, 212);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(groupBox2);
            this.Controls.Add(panel1);
            this.FormBorderStyle = FormBorderStyle.Fixed3D;
            this.hlpVedAvans.SetHelpKeyword(this, "601");
            this.hlpVedAvans.SetHelpNavigator(this, HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmVedAvans";
            this.hlpVedAvans.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Ведомост 'Аванс'";
            this.Load += new EventHandler(this.FrmVedAvans_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
