/*
 * Builds a plain text listing for a chosen month from the "BPList.tpl" template and writes it to
 * the file name passed in by the caller. FileBezkasovo writes one row per person, with the IBAN
 * and the amount from SmetniSuma, while it walks the people list. FileOsigurovki first adds up
 * contributions per paragraph over all people, and opens the output only after that, writing one
 * row per paragraph. Both run inside a BackgroundWorker, check for cancellation and report
 * progress once per person, and read their inputs from a positional param array whose order the
 * caller must keep. Both output files follow the same layout: a header, a line of '=' of the same
 * length, the division name, the rows and a total row.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Drawing;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Zaplati
{
    /// <summary>
    /// Безкасово плащане на осигуровки - списъци
    /// </summary>
    public class FrmBezkSpisak : FrmBezkasovo
    {
        /// <summary>
        /// Template shared by both file builders; each SledvastFormat call on it hands back the
        /// format string used for the next block written.
        /// </summary>
        internal static string sTplBPL = "BPList.tpl";	// файл за вида; по негов образец се форматира сумарния изходен файл
        /// <summary>
        /// Name returned by ImeFile for the base form.
        /// </summary>
        internal static string sRefFN = "BPLIST.ref";

        public FrmBezkSpisak()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The base load runs first; the bank label and combo are then hidden and the form is made
        /// 90 pixels shorter, so this layout is applied on top of the base one.
        /// </summary>
        protected override void FrmBezkasovo_Load(object sender, System.EventArgs e)
        {
            base.FrmBezkasovo_Load(sender, e);

            SkriiPaneli();
            lBanka.Hide();
            cbBanka.Hide();
            this.Height -= 90;
            pOpcii.Enabled = true;
        }

        /// <summary>
        /// SkriiPaneli runs again after every base radio handler, so the panels stay hidden
        /// whichever option is picked.
        /// </summary>
        protected override void rb_CheckedChanged(object sender, System.EventArgs e)
        {
            base.rb_CheckedChanged(sender, e);
            SkriiPaneli();
        }

        protected override string ImeFile()
        {
            return sRefFN;
        }

        // вземи заглавието на формата
        protected override string Zaglavie()
        {
            return "Безкасово плащане - списъци";
        }

        // проверка имеющи ли се данни за туй; връща ненулев резултат, ако не трябва да се пуска табличния изглед и да се отива на обработка на данните
        protected override int ProverkaDanni()
        {
            return 0;
        }

        /// <summary>
        /// Reads param slots 0, 1, 2, 3, 4, 5, 6 and 8; slot 7 is not read here. Returns false if
        /// the template is missing, if the work is cancelled, or if no amount was written.
        /// </summary>
        protected override bool FileBezkasovo(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
            RadioButton rbPlastane = (RadioButton)param[1];
            Pero peroBezk = (Pero)param[2];
            Pero sledvastei = (Pero)param[8];
            string strHostEGN = (string)param[3];
            string fileName = (string)param[4];
            DateTime dateBPl = (DateTime)param[5];
            string imeObekt = (string)param[6];

            // KraiNaFile being true right after opening is taken to mean the template could not be
            // read.
            TplFile tplFile = new TplFile(sTplBPL);
            if (tplFile.KraiNaFile)
            {
                MessageBox.Show("Файлът '" + sTplBPL + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tplFile.Close();
                return false;
            }
            string strForm; ;
            // The output is overwritten rather than appended, in the code page held in
            // iEncCodePage.
            using (StreamWriter fout = new StreamWriter(fileName, false, Encoding.GetEncoding(iEncCodePage)))
            {
                strForm = tplFile.SledvastFormat(fout);
                string line = string.Format(strForm, peroBezk.imePero, Global.rabMesec.ToString("MM.yyyy г."));
                fout.WriteLine(line);
                // One '=' is written per character of the header, so a 30-character header gets a
                // 30-character underline.
                for (int i = 0; i < line.Length; i++)
                    fout.Write("=");
                fout.WriteLine();
                strForm = tplFile.SledvastFormat(fout);
                fout.WriteLine(strForm, Podelenie.ImePodelenie(imeObekt, Global.rabMesec, true));
                tplFile.Define("CONT");
                string strOsnova = VidPlastaneText(rbPlastane);
                strForm = tplFile.SledvastFormat(fout);
                fout.WriteLine(strForm, strOsnova);

                // The row format is read once before the loop and reused for every person.
                strForm = tplFile.SledvastFormat(fout);
                decimal obshtoSuma = 0;
                int filled = 0;     // брой попълнени записи до момента

                for (int i = 0; i < kadri.Count; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        tplFile.Close();
                        return false;
                    }

                    // The IBAN and the BIC from the database are only first values; SmetniSuma
                    // gets them by ref together with strBanka and may replace them.
                    string strIBAN = KadarCollection.GetIBANDB(kadri[i].kadID, Global.rabMesec);
                    string strBIC = IBAN.GetBIC(strIBAN);
                    string strBanka = "";

                    // Percent is (i + 1) / Count * 100; for the 3rd of 12 people that is 25.
                    worker.ReportProgress((int)((float)(i + 1) / kadri.Count * 100f), kadri[i]);
                    Application.DoEvents();

                    decimal iznos = SmetniSuma(peroBezk, sledvastei, rbPlastane.Name, kadri[i].kadID, Global.rabMesec, ref strIBAN, ref strBIC, ref strBanka);
                    // Skipped people do not advance filled, so the written row numbers stay
                    // consecutive.
                    if (strIBAN == "" || iznos < (decimal)0.01)     // ако няма точен IBAN или сметнатата сума е нула, не го включваме, да не се оплещяват нещата тука
                        continue;

                    obshtoSuma += iznos;

                    fout.WriteLine(strForm,    
                        ++filled, kadri[i].ime, strIBAN, iznos );
                }

                // Setting DialogResult to None keeps the form open after the message.
                if (obshtoSuma <= 0)
                {
                    MessageBox.Show("Няма служители за безкасово плащане!", "Безкасово плащане", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    DialogResult = DialogResult.None;
                    tplFile.Close();
                    return false;
                }

                strForm = tplFile.SledvastFormat(fout);
                fout.WriteLine(strForm, obshtoSuma);

                // The total format is filled with 0 only to measure its width, and that length is
                // passed to DlLicaText, whose text is written without a trailing newline.
                string lineUniv = String.Format(strForm, 0f);
                fout.Write(DanniRab.DlLicaText(lineUniv.Length));
                tplFile.Close();
                MessageBox.Show("Брой записи: " + filled + ";\r\nОбща сума: " + obshtoSuma.ToString("0.00"), 
                    "Безкасово плащане",  
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Information);
            }
            return true;
        }

        /// <summary>
        /// Uses a different param layout from FileBezkasovo: slot 1 is a short payment kind rather
        /// than a RadioButton.
        /// </summary>
        protected override bool FileOsigurovki(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadri  = (KadriPoRedCollection)param[0];
            short vidPlastane = (short)param[1];
            string fileName = (string)param[2];
            DateTime dateBPl = (DateTime)param[3];
            string imeObekt = (string)param[4];

            decimal total = 0;
            List<Paragraf> lstParagrafi = Paragraf.ParagrafiBezkasovo(Global.rabMesec);
            // With no paragraphs for the month it returns false without showing any message.
            if (lstParagrafi.Count == 0)
                return false;
            // There is one running sum per paragraph. The index of sumiParagrafi always matches the
            // index of lstParagrafi.
            List<decimal> sumiParagrafi = new List<decimal>(lstParagrafi.Count + 1);
            for (int i = 0; i < lstParagrafi.Count; i++)
                sumiParagrafi.Add(0);

            for (int idxK = 0; idxK < kadri.Count; idxK++)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return false;
                }

                worker.ReportProgress((int)((float)(idxK + 1) / kadri.Count * 100f), kadri[idxK]);
                Application.DoEvents();

                // The birth year decides which paragraphs apply, so a person without a birth date
                // cannot be placed and is skipped.
                if (kadri[idxK].dataRajdane == Konstanti.NullDate)
                {
                    MessageBox.Show("Невалидна дата на раждане, служителят " + kadri[idxK] +
                        ", сл.№ " + kadri[idxK].kadSlNo + ", ЕГН " + kadri[idxK].EGN + " се пропуска!",
                    "Безкасово плащане",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                    continue;
                }

                // With more than one entry, SazdaiObsta is called on the last one; with exactly
                // one, that entry is used as it is.
                SchetovodnaCollection schetovodnaList = new SchetovodnaCollection(kadri[idxK].kadID, Global.rabMesec, false);
                Schetovodna sch;

                // Ако има повече от една но 0-ва, трябва да се насложат текущата и 0-ва и да се изтрие 0-ва
                // Това става както при меню Печат, Осигуровки
                if (schetovodnaList.Count > 1)
                    sch = schetovodnaList[schetovodnaList.Count - 1].SazdaiObsta();
                else
                    sch = schetovodnaList[0];

                for (int i = 0; i < lstParagrafi.Count; i++)
                {
                    // Each paragraph is limited to one birth group. People born in 1960 or later
                    // skip the predi60 paragraphs, and those born earlier skip the
                    // sled59 ones.
                    if (kadri[idxK].dataRajdane.Year >= 1960 && lstParagrafi[i].rodeni == FilterRodeni.predi60 ||
                        kadri[idxK].dataRajdane.Year < 1960 && lstParagrafi[i].rodeni == FilterRodeni.sled59)
                        continue;
                    // Kind 2 sums obstoOsigOstatak over every paragraph. Any other kind sums
                    // obstoOsigAvans, and only for paragraphs whose SadarjaAvans is true. Only
                    // kind 1 passes true as the second argument of SmetniParagraf.
                    if (vidPlastane != 2 && !lstParagrafi[i].SadarjaAvans())
                        continue;
                    // The same paragraph objects serve every person, so the result fields are read
                    // right after each call, before the next person's call changes them.
                    lstParagrafi[i].SmetniParagraf(sch, vidPlastane == 1, true, sch.rabMesec);
                    if (vidPlastane != 2)
                        sumiParagrafi[ i ] += lstParagrafi[i].obstoOsigAvans;
                    else
                        sumiParagrafi[ i ] += lstParagrafi[i].obstoOsigOstatak;
                }
            }

            for (int i = 0; i < sumiParagrafi.Count; i++)
                total += sumiParagrafi[i];

            // All sums are known before the output is opened, so when the total is under 0.01 no
            // file is created.
            if (total < (decimal)0.01)
            {
                MessageBox.Show("Няма осигуровки за безкасово плащане!",
                    "Безкасово плащане",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return false;
            }

            using (StreamWriter fout = new StreamWriter(fileName, false, Encoding.GetEncoding(iEncCodePage)))
            {
                TplFile tplFile = new TplFile(sTplBPL);
                if (tplFile.KraiNaFile)
                {
                    MessageBox.Show("Файлът '" + sTplBPL + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    tplFile.Close();
                    return false;
                }
                string strForm = tplFile.SledvastFormat(fout);
                // The header names the selected payment option through izbranoPlastane.Text in
                // place of the name from peroBezk.
                string line = string.Format(strForm, "Осигуровки - " + izbranoPlastane.Text, Global.rabMesec.ToString("MM.yyyy г."));
                fout.WriteLine(line);
                for (int i = 0; i < line.Length; i++)
                    fout.Write("=");
                fout.WriteLine();
                strForm = tplFile.SledvastFormat(fout);
                fout.WriteLine(strForm, Podelenie.ImePodelenie(imeObekt, Global.rabMesec, true));
                tplFile.Define("CONT");
                tplFile.Define("OSIG");

                strForm = tplFile.SledvastFormat(fout);
                int filled = 0;     // брой попълнени записи до момента
                // The count starts at 9 to cover the lines already written above the rows. With
                // lpp = 60, the 52nd row is the first to meet the page check.
                int lpp = PrintSettings.CalcDefLinesPerPage();
                int curLinesOnPage = 9;             // текущ брой редове на страницата - след заглавния блок

                for (int i = 0; i < sumiParagrafi.Count; i++)
                {
                    // Paragraphs summing to 0.01 or less get no row, and they do not advance
                    // filled.
                    if (sumiParagrafi[i] <= (decimal)0.01)
                        continue;

                    // ако е прехвърлена долната бариера на страницата, да се вмъкне отново форматиращия ред
                    if (curLinesOnPage == lpp)
                    {
                        tplFile.file.BaseStream.Seek(0, SeekOrigin.Begin);
                        strForm = tplFile.SledvastFormat(fout);
                        curLinesOnPage = 0;
                    }

                    fout.WriteLine(strForm,
                         ++filled, lstParagrafi[i].ime + " - " + lstParagrafi[i].osnovanieBezkasovo, lstParagrafi[i].iban, sumiParagrafi[i]);
                    curLinesOnPage++;
                }

                // The grand total is the sum over all paragraphs, including those that got no row.
                strForm = tplFile.SledvastFormat(fout);
                fout.WriteLine(strForm, total);

                MessageBox.Show("Брой записи: " + filled + ";\r\nОбща сума: " + total.ToString("0.00"), 
                    "Безкасово плащане",  
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Information);
            }

            return true;
        }

        #region Windows Form Designer generated code

        private IContainer components = null;

        /// <summary>
        /// Frees the designer container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup; it only sets the scaling mode and the window text.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "Безкасово плащане на осигуровки";
        }

        #endregion
    }
}
