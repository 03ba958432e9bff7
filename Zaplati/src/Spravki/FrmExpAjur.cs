/*
 * Exports the chosen accounting scheme as a text file of one delimited line per template, written
 * in Windows code page 1251. Load fills the inputs from saved settings and the working month. OK
 * validates the inputs, saves the settings, runs Export and then opens the written file in an MDI
 * child window. Export totals each template through a progress dialog and splits the debit and
 * credit accounts at "/". If the user stops a total, Export returns false and the dialog stays
 * open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.Pechat;
using Zaplati.ZPGlobal;

namespace Zaplati.Spravki
{
    public class FrmExpAjur : Form
    {
        NastroikiAjur nastr;
        SchetovodnaShema csShema;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox eImeShema;
        private System.Windows.Forms.TextBox eOpisanie;
        private System.Windows.Forms.TextBox eIzhFile;
        private custKalendar.Edit_DateTimePicker edtpDataReg;
        private custKalendar.Edit_DateTimePicker edtpDataDok;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bZatvori;

        /// <summary>
        /// Persisted export settings kept under section "ExpAjur". Each value falls back to a
        /// default when there is no stored config or when its key is missing.
        /// </summary>
        class NastroikiAjur : Nastroiki
        {
            public DateTime dtDataReg;
            public String sOpisanie;
            public String sIzhFile;

            internal NastroikiAjur() { }

            protected override void ZarediNastroiki()
            {
                if (config == null)
                {
                    sOpisanie = "Начислени заплати";
                    sIzhFile = "ExpAjur.txt";
                    dtDataReg = DateTime.Today;
                }
                else
                {
                    if (config.Stoinosti["sOpisanie"] != null) sOpisanie = config.Stoinosti["sOpisanie"].Value;
                    else sOpisanie = "Начислени заплати";

                    if (config.Stoinosti["sIzhFile"] != null) sIzhFile = config.Stoinosti["sIzhFile"].Value;
                    else sIzhFile = "ExpAjur.txt";

                    // If the stored text does not parse, TryParse leaves dtDataReg as
                    // DateTime.MinValue rather than today.
                    if (config.Stoinosti["dtDataReg"] != null) DateTime.TryParse(config.Stoinosti["dtDataReg"].Value, out dtDataReg);
                    else dtDataReg = DateTime.Today;
                }
            }

            /// <summary>
            /// Requires a non-null config. Missing keys are added and existing ones are
            /// overwritten. The date is stored with the current culture's ToString, which is the
            /// culture TryParse reads it back with.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                if (config.Stoinosti["sOpisanie"] == null) config.Stoinosti.Add("sOpisanie", sOpisanie);
                else config.Stoinosti["sOpisanie"].Value = sOpisanie;

                if (config.Stoinosti["sIzhFile"] == null) config.Stoinosti.Add("sIzhFile", sIzhFile);
                else config.Stoinosti["sIzhFile"].Value = sIzhFile;

                if (config.Stoinosti["dtDataReg"] == null) config.Stoinosti.Add("dtDataReg", dtDataReg.ToString());
                else config.Stoinosti["dtDataReg"].Value = dtDataReg.ToString();
            }

            protected override void SetSectionName()
            {
                sectionName = "ExpAjur";
            }
        }

        public FrmExpAjur(SchetovodnaShema shema)
        {
            InitializeComponent();
            nastr = new NastroikiAjur();

            csShema = shema;
        }

        private void FrmExpAjur_Load(object sender, EventArgs e)
        {
            // The document date is the last day of the working month, so a 30-day month gives day
            // 30.
            edtpDataDok.data = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
            eOpisanie.Text = nastr.sOpisanie;
            edtpDataReg.data = nastr.dtDataReg;
            eIzhFile.Text = nastr.sIzhFile;

            eImeShema.Text = csShema.ime;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            if (eOpisanie.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели описание!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eOpisanie.Focus();
                // Setting None cancels the close that bOK's DialogResult.OK would otherwise cause,
                // which keeps the form open for correction.
                DialogResult = DialogResult.None;
                return;
            }

            if (eIzhFile.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели име за изходния файл!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eIzhFile.Focus();
                DialogResult = DialogResult.None;
                return;
            }

            //Запазване на настройки
            nastr.sOpisanie = eOpisanie.Text;
            nastr.dtDataReg = edtpDataReg.data;
            nastr.sIzhFile = eIzhFile.Text;
            // Settings are saved before exporting, so they persist even if the export is stopped.
            nastr.Zapazvane();

            if (!Export(csShema, eIzhFile.Text, eOpisanie.Text, edtpDataDok.data, edtpDataReg.data))
            {
                DialogResult = DialogResult.None;
                return;
            }

            // The viewer reads the file with the same 1251 encoding it was written in. It is
            // parented to this dialog's owner.
            FrmDocument fd = new FrmDocument(eIzhFile.Text, Encoding.GetEncoding(1251));
            fd.MdiParent = this.Owner;
            fd.Text = eIzhFile.Text;
            fd.Show();
        }

        /// <summary>
        /// Overwrites fn (append is false). Returns false when the user interrupts a template's
        /// summation, and any lines already written stay in the file.
        /// </summary>
        private bool Export(SchetovodnaShema shema, String fn, String opisanie, DateTime dataDok, DateTime dataReg)
        {
            using (StreamWriter sw = new StreamWriter(fn, false, Encoding.GetEncoding(1251)))
            {
                foreach (SchShablon sh in shema.shabloni)
                {
                    decimal suma = 0;

                    //Сумиране на сумите
                    FrmInfoEkran fie = new FrmInfoEkran(Text, new SpravkaMetodRes(FrmSchetShemi.CalcSumaShab), new object[] { sh }, new string[] { "Схема:", "Шаблон:", "Служител:" });
                    fie.ShowDialog(this);
                    if (fie.prekasvane) return false;
                    // The progress dialog runs CalcSumaShab for this template and leaves its total
                    // boxed as a decimal in resultat.
                    suma = (decimal)fie.resultat;

                    String smetkaD = sh.smetkaDebit;
                    String analitD = "";
                    // The account is split only when "/" appears after the first character. For
                    // example, "503/12" gives account "503" and analytic "12". With no "/", or a
                    // leading one, the whole string is the account and the analytic is empty.
                    int ciftaN = sh.smetkaDebit.IndexOf("/");
                    if (ciftaN > 0)
                    {
                        smetkaD = sh.smetkaDebit.Remove(ciftaN);
                        analitD = sh.smetkaDebit.Substring(ciftaN + 1);
                    }
                    String smetkaK = sh.smetkaKredit;
                    String analitK = "";
                    ciftaN = sh.smetkaKredit.IndexOf("/");
                    if (ciftaN > 0)
                    {
                        smetkaK = sh.smetkaKredit.Remove(ciftaN);
                        analitK = sh.smetkaKredit.Substring(ciftaN + 1);
                    }

                    // Fields are separated by "#" and groups by "@@", ending in six zero fields.
                    // The sum uses two decimals in the current culture, so 1234.5 is written as
                    // "1234.50" or "1234,50".
                    sw.WriteLine("{0}@@#{1}##{2}##987#{3}#{4}#####{5,1}@@{6}@@{7}@@{8}@@{9}@@{10, 0:F2}#0#0#0#0#0#0@@", "СВОП", dataDok.ToString("dd.MM.yyyy"), "СОП", dataReg.ToString("dd.MM.yyyy"), "МО", opisanie, smetkaD, analitD, smetkaK, analitK, suma);
                }
                sw.Close();
            }
            return true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Labels and panels are locals, so only the inputs and buttons are fields. bOK and
        /// bZatvori act as the Accept and Cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.edtpDataReg = new custKalendar.Edit_DateTimePicker();
            this.edtpDataDok = new custKalendar.Edit_DateTimePicker();
            this.eOpisanie = new System.Windows.Forms.TextBox();
            this.eIzhFile = new System.Windows.Forms.TextBox();
            this.eImeShema = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel panel2 = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(42, 13);
            label1.TabIndex = 0;
            label1.Text = "Схема:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(60, 13);
            label2.TabIndex = 2;
            label2.Text = "Описание:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 33);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(102, 13);
            label3.TabIndex = 4;
            label3.Text = "Дата на документ:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 58);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(118, 13);
            label4.TabIndex = 6;
            label4.Text = "Дата на регистрация:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(1, 6);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(120, 13);
            label5.TabIndex = 8;
            label5.Text = "Име на изходен файл:";
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.edtpDataReg);
            panel1.Controls.Add(this.edtpDataDok);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(label3);
            panel1.Controls.Add(this.eOpisanie);
            panel1.Controls.Add(label2);
            panel1.Location = new System.Drawing.Point(12, 36);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(268, 93);
            panel1.TabIndex = 10;
            // 
            // edtpDataReg
            // 
            this.edtpDataReg.data = new System.DateTime(2008, 3, 6, 0, 0, 0, 0);
            this.edtpDataReg.Location = new System.Drawing.Point(172, 55);
            this.edtpDataReg.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDataReg.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDataReg.Name = "edtpDataReg";
            this.edtpDataReg.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
            this.edtpDataReg.Size = new System.Drawing.Size(89, 20);
            this.edtpDataReg.TabIndex = 9;
            this.edtpDataReg.text = "06-03-2008г.";
            // 
            // edtpDataDok
            // 
            this.edtpDataDok.data = new System.DateTime(2008, 3, 6, 0, 0, 0, 0);
            this.edtpDataDok.Location = new System.Drawing.Point(172, 29);
            this.edtpDataDok.maxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.edtpDataDok.minDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.edtpDataDok.Name = "edtpDataDok";
            this.edtpDataDok.nulevaData = new System.DateTime(1754, 1, 1, 0, 0, 0, 0);
            this.edtpDataDok.Size = new System.Drawing.Size(89, 20);
            this.edtpDataDok.TabIndex = 8;
            this.edtpDataDok.text = "06-03-2008г.";
            // 
            // eOpisanie
            // 
            this.eOpisanie.Location = new System.Drawing.Point(69, 3);
            this.eOpisanie.Name = "eOpisanie";
            this.eOpisanie.Size = new System.Drawing.Size(192, 20);
            this.eOpisanie.TabIndex = 3;
            // 
            // panel2
            // 
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.eIzhFile);
            panel2.Controls.Add(label5);
            panel2.Location = new System.Drawing.Point(12, 130);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(268, 30);
            panel2.TabIndex = 11;
            // 
            // eIzhFile
            // 
            this.eIzhFile.Location = new System.Drawing.Point(127, 3);
            this.eIzhFile.Name = "eIzhFile";
            this.eIzhFile.Size = new System.Drawing.Size(134, 20);
            this.eIzhFile.TabIndex = 9;
            // 
            // eImeShema
            // 
            this.eImeShema.Location = new System.Drawing.Point(60, 12);
            this.eImeShema.Name = "eImeShema";
            this.eImeShema.ReadOnly = true;
            this.eImeShema.Size = new System.Drawing.Size(215, 20);
            this.eImeShema.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(124, 166);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 12;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(205, 166);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 13;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // FrmExpAjur
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(292, 201);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.Controls.Add(panel2);
            this.Controls.Add(panel1);
            this.Controls.Add(this.eImeShema);
            this.Controls.Add(label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmExpAjur";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Експорт към Ажур";
            this.Load += new System.EventHandler(this.FrmExpAjur_Load);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
