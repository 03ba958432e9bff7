/*
 * A dialog that exports the sums of one or more accounting schemes to a tab-separated text file.
 * On OK it checks that the typed department has a roster for the working month and asks for a
 * target file. It then runs Export through a progress window and, unless that run is cancelled,
 * calls Zapis to write one line per summed template and opens the file in a document window.
 * sFmtFN carries the file name from the constructor default through to Zapis, and NastroikiKonto
 * remembers the last export folder.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using custKalendar;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
    /// <summary>
    /// Uses the inherited lstShemi, dicShablonSuma and sFmtFN, and overrides the base's Zapis.
    /// </summary>
    public class FrmExpKonto : SchShemiExportBase
    {
        /// <summary>
        /// Created in the constructor. Its sLastDir seeds the save dialog's folder and is updated
        /// after each chosen file.
        /// </summary>
        private NastroikiKonto nastr;
        private IContainer components;
        private Button bZatvori;
        private Button bOK;
        private TextBox eImeShema;
        private Edit_DateTimePicker edtpDataDoc;
        private FolderBrowserDialog fbdPat;
        private ErrorProvider errProv;
        private TextBox eZveno;
        private TextBox eID;

        /// <summary>
        /// The scheme list goes to the base. sFmtFN gets a default name that the save dialog offers
        /// and then replaces.
        /// </summary>
        public FrmExpKonto(List<SchetovodnaShema> shemi)
            : base(shemi)
        {
            InitializeComponent();
            nastr = new NastroikiKonto();
            sFmtFN = "ExpZaplati.txt";
        }

        private void FrmExpKonto_Load(object sender, EventArgs e)
        {
            // The document date defaults to the last day of the working month, so a 30-day month
            // shows its 30th.
            edtpDataDoc.data = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month,
                DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
            // Expects at least one scheme in lstShemi, because index 0 is read unconditionally.
            eImeShema.Text = lstShemi[0].ime;
            // When there are several schemes, only the first name is shown, followed by " + ...".
            if (lstShemi.Count > 1)
                eImeShema.Text += " + ...";
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            errProv.Clear();
            // Loads the roster of the typed department for the working month. An empty roster is
            // treated as an unknown department.
            KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
            if (kadri.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // bOK carries DialogResult.OK, so resetting it to None keeps the form open and
                // lets the user correct the department.
                DialogResult = DialogResult.None;
                return;
            }

            SaveFileDialog sfdFile = new SaveFileDialog();
            sfdFile.Filter = "Текстови файлове|*.txt";
            sfdFile.AddExtension = true;
            sfdFile.CheckPathExists = true;
            sfdFile.DefaultExt = ".txt";
            sfdFile.FileName = sFmtFN;
            sfdFile.FilterIndex = 0;
            sfdFile.RestoreDirectory = true;
            sfdFile.Title = "Изберете файл за експорта";
            sfdFile.ValidateNames = true;
            // An empty sLastDir means no folder was saved yet, so the dialog keeps its own default
            // directory.
            if (nastr.sLastDir!="")
                sfdFile.InitialDirectory = nastr.sLastDir;
            if (sfdFile.ShowDialog(this) != DialogResult.OK)
            {
                DialogResult = DialogResult.None;
                return;
            }
            sFmtFN = sfdFile.FileName;
            // The folder of the chosen file is saved so the next export starts there.
            nastr.sLastDir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(sfdFile.FileName));
            // The folder is persisted before the export runs, so it is remembered even if writing
            // later fails.
            nastr.Zapazvane();

            string sTxt = "Схема: " + eImeShema.Text;
            SpravkaMetod pr = new SpravkaMetod(Export);
            // Export is wrapped in a SpravkaMetod delegate and handed to the modal FrmInfoEkran
            // together with its arguments: the roster, the schemes and the department text. The
            // window's prekasvane flag is read after it closes.
            FrmInfoEkran fpr = new FrmInfoEkran(sTxt, (Delegate)pr, new object[] { kadri, lstShemi, eZveno.Text },
                new string[] { "Схема:", "Шаблон:", "Служител:" });
            fpr.ShowDialog(this);
            // A cancelled export writes nothing and leaves the dialog open.
            if (fpr.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }
            // On true the file opens as an MDI child of Owner in code page 1251. On false the
            // error has already been shown and the form still closes with OK.
            if (Zapis())
            {
                FrmDocument frmFile = new FrmDocument(sFmtFN, Encoding.GetEncoding(1251));
                frmFile.MdiParent = Owner;
                frmFile.Text = System.IO.Path.GetFileName(sFmtFN);
                frmFile.Show();
            }
        }

        /// <summary>
        /// Walks schemes, then templates, in list order, so output lines follow that order. Any
        /// exception is reported in a message box and turns into false.
        /// </summary>
        protected override bool Zapis()
        {
            // Character 9 is the tab that separates the fields.
            const char sep = (char)9;
            string outPath = sFmtFN;
            // For a working month of March 2011 this is 31.03.2011, whatever date the user picked.
            DateTime datDoc = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month,
                DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
            try
            {
                // This overwrites the file in code page 1251, the same encoding the viewer uses to
                // open it.
                using (System.IO.StreamWriter sw = new System.IO.StreamWriter(outPath, false, Encoding.GetEncoding(1251)))
                {
                    for (int j = 0; j < lstShemi.Count; j++)
                        for (int i = 0; i < lstShemi[j].shabloni.Count; i++)
                        {
                            // Only templates that received a sum in dicShablonSuma produce a line.
                            // The rest are skipped silently.
                            if (dicShablonSuma.ContainsKey(lstShemi[j].shabloni[i].shabID))
                            {
                                SchShablon sh = lstShemi[j].shabloni[i];
                                // Both lists are indexed at 0 and 1, so each must hold at least
                                // two entries.
                                List<string> deb = sh.AnalitichnostiDebit(2);
                                List<string> cre = sh.AnalitichnostiKredit(2);
                                // s becomes the description column. The amount is later formatted
                                // with "0.00" under the current culture, so 1234.5 is written as
                                // 1234.50 or 1234,50.
                                string s;
                                // The description falls back in order: the template text, the
                                // summator name, the item name when osd is ОсД_без, and finally the
                                // enum name with underscores turned to spaces.
                                if (lstShemi[j].shabloni[i].opisanie == "")
                                {
                                    if (lstShemi[j].shabloni[i].sumator != null)
                                        s = lstShemi[j].shabloni[i].sumator.ime;
                                    else
                                        if (lstShemi[j].shabloni[i].osd == SchShablon.OsD.ОсД_без)
                                            s = lstShemi[j].shabloni[i].pero.imePero;
                                        else
                                            s = lstShemi[j].shabloni[i].osd.ToString().Replace('_', ' ');
                                }
                                else
                                    s = lstShemi[j].shabloni[i].opisanie;
                                // Columns are the last day of the month, two debit analytics, two
                                // credit analytics, the amount with two decimals, "000", the
                                // description, two empty fields and the chosen document date.
                                sw.WriteLine("{0}{1}{2}{1}{3}{1}{4}{1}{5}{1}{6}{1}{7}{1}{8}{1}{1}{1}{9}",
                                    datDoc.ToString("dd.MM.yyyy"), sep, deb[0], deb[1], cre[0], cre[1],
                                    dicShablonSuma[lstShemi[j].shabloni[i].shabID].ToString("0.00"), "000", s, edtpDataDoc.data.ToString("dd.MM.yyyy"));
                            }
                        }
                }
                return true;
            }
            catch (Exception exc)
            {
                // Returning false makes bOK_Click skip opening the viewer.
                MessageBox.Show(this, exc.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns errProv, so disposing it releases the error provider.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The fixed data value given to edtpDataDoc here is replaced in
        /// FrmExpKonto_Load.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            edtpDataDoc = new Edit_DateTimePicker();
            bZatvori = new Button();
            bOK = new Button();
            eImeShema = new TextBox();
            fbdPat = new FolderBrowserDialog();
            errProv = new ErrorProvider(components);
            eZveno = new TextBox();
            eID = new TextBox();
            Label label3 = new Label();
            Label label1 = new Label();
            Label label8 = new Label();
            Label label2 = new Label();
            ((ISupportInitialize)errProv).BeginInit();
            SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(215, 42);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(36, 13);
            label3.TabIndex = 4;
            label3.Text = "Дата:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(42, 13);
            label1.TabIndex = 14;
            label1.Text = "Схема:";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new System.Drawing.Point(12, 42);
            label8.Name = "label8";
            label8.Size = new System.Drawing.Size(41, 13);
            label8.TabIndex = 15;
            label8.Text = "Звено:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(140, 42);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(21, 13);
            label2.TabIndex = 15;
            label2.Text = "ID:";
            // 
            // edtpDataDoc
            // 
            edtpDataDoc.data = new DateTime(2011, 3, 1, 0, 0, 0, 0);
            edtpDataDoc.Location = new System.Drawing.Point(257, 38);
            edtpDataDoc.maxDate = new DateTime(9998, 12, 31, 0, 0, 0, 0);
            edtpDataDoc.minDate = new DateTime(1753, 1, 1, 0, 0, 0, 0);
            edtpDataDoc.Name = "edtpDataDoc";
            edtpDataDoc.nulevaData = new DateTime(1754, 1, 1, 0, 0, 0, 0);
            edtpDataDoc.Size = new System.Drawing.Size(81, 20);
            edtpDataDoc.TabIndex = 3;
            edtpDataDoc.text = "01-03-2011г.";
            // 
            // bZatvori
            // 
            bZatvori.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bZatvori.DialogResult = DialogResult.Cancel;
            bZatvori.Location = new System.Drawing.Point(263, 75);
            bZatvori.Name = "bZatvori";
            bZatvori.Size = new System.Drawing.Size(75, 23);
            bZatvori.TabIndex = 6;
            bZatvori.Text = "Затвори";
            bZatvori.UseVisualStyleBackColor = true;
            // 
            // bOK
            // 
            bOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            bOK.DialogResult = DialogResult.OK;
            bOK.Location = new System.Drawing.Point(182, 75);
            bOK.Name = "bOK";
            bOK.Size = new System.Drawing.Size(75, 23);
            bOK.TabIndex = 5;
            bOK.Text = "OK";
            bOK.UseVisualStyleBackColor = true;
            bOK.Click += new EventHandler(bOK_Click);
            // 
            // eImeShema
            // 
            eImeShema.Location = new System.Drawing.Point(60, 12);
            eImeShema.Name = "eImeShema";
            eImeShema.ReadOnly = true;
            eImeShema.Size = new System.Drawing.Size(278, 20);
            eImeShema.TabIndex = 0;
            eImeShema.TabStop = false;
            // 
            // errProv
            // 
            errProv.ContainerControl = this;
            // 
            // eZveno
            // 
            eZveno.Location = new System.Drawing.Point(60, 39);
            eZveno.Name = "eZveno";
            eZveno.Size = new System.Drawing.Size(73, 20);
            eZveno.TabIndex = 1;
            // 
            // eID
            // 
            eID.Location = new System.Drawing.Point(167, 39);
            eID.Name = "eID";
            eID.Size = new System.Drawing.Size(42, 20);
            eID.TabIndex = 2;
            // 
            // FrmExpKonto
            // 
            AcceptButton = bOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = bZatvori;
            ClientSize = new System.Drawing.Size(350, 110);
            Controls.Add(edtpDataDoc);
            Controls.Add(eID);
            Controls.Add(eZveno);
            Controls.Add(label3);
            Controls.Add(label2);
            Controls.Add(label8);
            Controls.Add(bZatvori);
            Controls.Add(bOK);
            Controls.Add(eImeShema);
            Controls.Add(label1);
            FormBorderStyle = FormBorderStyle.Fixed3D;
            MaximizeBox = false;
            Name = "FrmExpKonto";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Протокол Конто";
            Load += new EventHandler(FrmExpKonto_Load);
            ((ISupportInitialize)errProv).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Keeps the last export folder under section "ExpKonto", and falls back to empty when the
        /// config or key is missing.
        /// </summary>
        private class NastroikiKonto : ZPGlobal.Nastroiki
        {
            /// <summary>
            /// Holds an empty string when no folder has been stored.
            /// </summary>
            public string sLastDir;

            protected override void ZarediNastroiki()
            {
                // A missing config or a missing key both leave sLastDir empty, so the save dialog
                // falls back to its default folder.
                if (config == null) 
                    sLastDir = "";
                else
                if (config.Stoinosti["sLastDir"] != null)
                    sLastDir = config.Stoinosti["sLastDir"].Value;
                else
                    sLastDir = "";
            }

            protected override void ZapazvaneNastroiki()
            {
                // The first save adds the key, and later saves overwrite its value.
                if (config.Stoinosti["sLastDir"] == null)
                    config.Stoinosti.Add("sLastDir", sLastDir);
                else 
                    config.Stoinosti["sLastDir"].Value = sLastDir;
            }

            protected override void SetSectionName()
            {
                // Names the settings section that holds sLastDir.
                sectionName = "ExpKonto";
            }
        }
    }
}
