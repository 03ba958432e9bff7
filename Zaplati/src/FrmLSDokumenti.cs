/*
 * Builds one RTF document for every employee of a chosen unit from a .mak template. The dialog
 * collects a unit code, a reference date and a template, and bOK_Click hands them to
 * PopalniDokument, which runs through FrmInfoEkran and writes a .dok file that is then opened in
 * FrmLSMaket. PopalniDokument writes the template's first line once as a header, repeats the rest
 * once per employee with \page between copies, and ends with a single '}'. Within each copy it
 * walks the "<-...->" tags from left to right: DopPole fills tags from DanniRab and the working
 * month, ParseLSKod reads "<-card,code->" tags that index the employee's personal card, and
 * RTFCyrKamHex turns windows-1251 text into RTF hex escapes.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    public class FrmLSDokumenti : Form
    {
        /// <summary>
        /// Holds either a bare "name.mak" chosen from the combo, which is resolved against the
        /// current directory, or a full path from the file dialog. It stays null until one of them
        /// is picked, and bOK_Click then refuses to run.
        /// </summary>
        private string sIzbranFile;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox eZveno;
        private System.Windows.Forms.ComboBox cbMaket;
        private System.Windows.Forms.Button bOpenMak;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Button bZatvori;
        private System.Windows.Forms.Label lIzbranFile;
        private System.Windows.Forms.TextBox eData;
        private System.Windows.Forms.HelpProvider hlpLSDok;
        private System.Windows.Forms.Button bHelp;

        public FrmLSDokumenti()
        {
            InitializeComponent();
        }
        private void FrmLSDokumenti_Load(object sender, EventArgs e)
        {
            // With no employees loaded, OK is disabled and nothing else is filled: no unit code,
            // template list or date.
            if (Global.kadList.Count == 0) { bOK.Enabled = false; return; }
            eZveno.Text = Global.kad[0].slNo;
            DirectoryInfo di = new DirectoryInfo(Environment.CurrentDirectory);
            FileInfo[] fi = di.GetFiles("*.mak");
            cbMaket.BeginUpdate();
            foreach (FileInfo f in fi)
            {
                // Lists every *.mak file in the current directory by name without its extension,
                // so "Zaplata.mak" shows as "Zaplata".
                cbMaket.Items.Add(f.Name.Remove(f.Name.LastIndexOf(".")));
            }
            cbMaket.EndUpdate();
            if (cbMaket.Items.Count > 0)
            {
                // Setting the index raises cbMaket_SelectedIndexChanged, which already sets
                // sIzbranFile; the next line stores the same value.
                cbMaket.SelectedIndex = 0;
                sIzbranFile = cbMaket.Text + ".mak";
            }
            eData.Text = Global.rabMesec.ToString("dd-MM-yyyy");
        }
        private void bOpenMak_Click(object sender, EventArgs e)
        {
            OpenFileDialog open = new OpenFileDialog();
            open.DefaultExt = "mak";
            open.Filter = "Макети|*.mak|Всички файлове|*.*";
            open.Title = "Отваряне на макет";
            open.InitialDirectory = Environment.CurrentDirectory;
            open.RestoreDirectory = true;

            if (open.ShowDialog() != DialogResult.OK) { return; }

            // Clearing the selection fires cbMaket_SelectedIndexChanged, which returns at once on
            // -1, so the label and path set below are not overwritten.
            cbMaket.SelectedIndex = -1;
            sIzbranFile = open.FileName;
            lIzbranFile.Text = open.FileName.Substring(open.FileName.LastIndexOf("\\") + 1);
        }
        private void cbMaket_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Ignores the -1 that bOpenMak_Click sets, so a file chosen from the dialog is kept.
            if (cbMaket.SelectedIndex == -1) { return; }

            lIzbranFile.Text = "";
            sIzbranFile = cbMaket.Text + ".mak";
        }
        private void bOK_Click(object sender, EventArgs e)
        {
            // bOK has DialogResult.OK, so each early exit resets it to None to keep the dialog
            // open.
            if (string.IsNullOrEmpty(sIzbranFile)) { DialogResult = DialogResult.None; return; }

            DateTime datir;
            if (!DateTime.TryParse(eData.Text, out datir))
            {
                MessageBox.Show(this, "Невалидна дата!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                eData.Focus();
                return;
            }

            // Loads the employees of the typed unit as of the entered date. An empty result means
            // the unit code matched nothing, and the dialog stays open.
            KadriPoRedCollection kad = new KadriPoRedCollection(eZveno.Text, datir, true, 0);
            if (kad.Count == 0)
            {
                MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                DialogResult = DialogResult.None;
                return;
            }
            string izhodenFile, zaglavie;
            // The output sits beside the template with its extension swapped, e.g.
            // "C:\m\Zaplata.mak" gives "C:\m\Zaplata.dok", and a bare "Zaplata.mak" gives
            // "Zaplata.dok" in the current directory.
            izhodenFile = sIzbranFile.Remove(sIzbranFile.LastIndexOf(".")) + ".dok";
            zaglavie = "Документ " + izhodenFile;

            SpravkaMetod metod = new SpravkaMetod(PopalniDokument);
            // The parameter order here must match the casts in PopalniDokument: employees,
            // template path, output path, reference date.
            FrmInfoEkran frmInfo = new FrmInfoEkran(zaglavie, metod, new object[] { kad, sIzbranFile, izhodenFile, datir });
            frmInfo.ShowDialog(this);

            // Opens the finished .dok as a child of the form named "MainForm", titled with the
            // part after the last backslash.
            FrmLSMaket frmLSM = new FrmLSMaket(izhodenFile, true);
            frmLSM.MdiParent = Application.OpenForms["MainForm"];
            frmLSM.Text = izhodenFile.Substring(izhodenFile.LastIndexOf("\\") + 1);
            frmLSM.Show();
        }
        /// <summary>
        /// Handles the template tags that do not come from the personal card. kod_text is the whole
        /// rest of the template from the tag onward, so text.IndexOf(kod_text) finds where the
        /// unprocessed tail starts in the built text. Each branch cuts the built text there,
        /// appends the value, re-appends the template after the tag's "-&gt;", and moves ix past
        /// that "-&gt;". The caller's loop relies on this, because the built text must always end
        /// with the template from ix onward.
        /// </summary>
        internal static bool DopPole(string kod_text, ref string text, string maket, ref int ix, DanniRab dr)
        {
            if (kod_text.StartsWith("<-PREDPRIQTIE->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.companyName);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-BULSTAT->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += dr.bulstat;
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-ADRESREG->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.addressReg);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-DNES->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                // The date is formatted with a literal Cyrillic letter, which is replaced by a
                // fixed RTF hex escape because the rest of the string is plain ASCII.
                text += DateTime.Today.ToString("dd.MM.yyyyг.").Replace("г", @"\'e3");
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-DL1->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlajnost1);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-DL2->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlajnost2);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-DL3->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlajnost3);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-DL4->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlajnost4);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-IMEDL1->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlIme1);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-IMEDL2->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlIme2);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-IMEDL3->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlIme3);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-IMEDL4->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text += RTFCyrKamHex(dr.dlIme4);
                text += maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-MESEC->"))
            {
                text = text.Remove(text.IndexOf(kod_text));
                text = text + Global.rabMesec.ToString("MM.yyyyг.").Replace("г", @"\'e3");
                text = text + maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }
            else if (kod_text.StartsWith("<-MESEC") && kod_text.Contains("->") && int.TryParse(kod_text.Remove(kod_text.IndexOf("->")).Replace("<-MESEC", ""), out int cifra))
            {
                // Handles "<-MESEC" followed by a signed offset, e.g. "<-MESEC-1->" gives cifra =
                // -1 and writes the month before Global.rabMesec. The plain "<-MESEC->" is caught
                // by the branch above, and its empty offset would fail TryParse here anyway.
                text = text.Remove(text.IndexOf(kod_text));
                text = text + Global.rabMesec.AddMonths(cifra).ToString("MM.yyyyг.").Replace("г", @"\'e3");
                text = text + maket.Substring(maket.IndexOf("->", ix) + 2);
                ix = maket.IndexOf("->", ix) + 2;
                return true;
            }

            // Not an extra field, so the caller goes on to try the tag as a personal-card code.
            return false;
        }
        private void PopalniDokument(System.ComponentModel.BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kad = param[0] as KadriPoRedCollection;
            string maket_kod = "", maket_ruk = "";
            using (var sr = new StreamReader(param[1] as string, Encoding.GetEncoding(1251)))
            {
                // The first line is the RTF header and is written only once, before all employees.
                // The values are written as windows-1251 bytes, so the header names that code page
                // (Mono's RichTextBox heads a template with 1252).
                maket_ruk = sr.ReadLine().Replace(@"\ansicpg1252", @"\ansicpg1251");
                maket_kod = sr.ReadToEnd();
                // последната скоба '}' е на rtf кода
                int x = maket_kod.LastIndexOf('}');
                // Removes the template's final '}' so that copies can be chained; a single '}' is
                // written after the last employee.
                if (x > 0)
                {
                    maket_kod = maket_kod.Remove(x);
                }
                sr.Close();
            }
            DanniRab dr = new DanniRab();
            dr.LoadFromDB();
            string kod_text = "";
            int ix, l, kartonix, koditemix, promenaix;
            StreamWriter sw = new StreamWriter(param[2] as string, false, Encoding.GetEncoding(1251));
            try
            {
                sw.WriteLine(maket_ruk);
                // за всеки служител
                for (int i = 0; i < kad.Count; i++)
                {
                    // On cancel the writer is closed and the partly written .dok is left as it is.
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        sw.Close();
                        return;
                    }
                    // Progress is counted after this employee, e.g. the first of 4 reports 25.
                    worker.ReportProgress((int)((float)(i + 1) / (float)kad.Count * 100.0), kad[i]);

                    // данни за кадър
                    KadarCollection kadc = new KadarCollection((long)kad[i].kadID, (DateTime)param[3]);
                    // Each account's sums are computed before any card values are read.
                    for (int iSch = 0; iSch < kadc.schet.Count; iSch++)
                    {
                        kadc.schet[iSch].SmetniSumi();
                    }
                    // An employee without a personal card gets no copy in the document, and a
                    // warning is shown for each one skipped.
                    if (kadc.LS == null)
                    {
                        MessageBox.Show("Липсват данни за личен картон! Служителят се прескача.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        continue;
                    }

                    // всички кодове от макета
                    ix = kartonix = koditemix = promenaix = 0;
                    string poleMaketRez = maket_kod;
                    // ix marks the next unprocessed position in maket_kod. Every path through the
                    // body moves it forward, to "->" or past it, so the search for the next "<-"
                    // cannot stall on the same tag.
                    while ((ix = maket_kod.IndexOf("<-", ix)) >= 0)
                    {
                        // kod_text starts as the whole remaining template, which is what DopPole
                        // needs. For card codes it is cut below to just the tag.
                        kod_text = maket_kod.Substring(ix);

                        // ако допълнително поле
                        if (DopPole(kod_text, ref poleMaketRez, maket_kod, ref ix, dr))
                            continue;

                        // Trims the text to its first "->", e.g. "<-2,15->rest" becomes
                        // "<-2,15->".
                        if (!kod_text.EndsWith("->")) kod_text = kod_text.Remove(kod_text.IndexOf("->") + 2);
                        if (!ParseLSKod(kod_text, ref kartonix, ref koditemix))
                        {
                            // An unreadable tag, or one with no matching card field, is left in
                            // the output as written, and the search resumes from its "->".
                            ix = maket_kod.IndexOf("->", ix);
                            continue;
                        }

                        // Looks up the field by code number and card kind; both come from
                        // ParseLSKod.
                        var pole = kadc.LS[koditemix, (LKartoni)kartonix];
                        if (pole == null)
                        {
                            ix = maket_kod.IndexOf("->", ix);
                            continue;
                        }

                        // Cuts the built text at the tag, dropping the tag and everything after
                        // it; the value and the template tail are appended next.
                        poleMaketRez = poleMaketRez.Remove(poleMaketRez.IndexOf(kod_text));

                        // Finds the value in force on the reference date. l stops at the first
                        // change date after it, so stoinosti[l - 1] is used. For example, with
                        // promeni [d0, d1, d2] and d1 <= date < d2, l ends at 2 and index 1 is
                        // taken. The first change date is never compared, so with a single entry
                        // index 0 is used.
                        for (l = 1; (l < pole.promeni.Length) && (pole.promeni[l] <= (DateTime)param[3]); l++)
                        { }

                        // добавя rtf кодовете
                        switch (pole.tip)
                        {
                            case TipDanni.дата: // датите
                                poleMaketRez += pole.stoinosti[l - 1].Replace("г", @"\'e3");
                                break;
                            // Numbers and text go through RTFCyrKamHex; dates and service lengths
                            // are kept as they are, with only their Cyrillic unit letters replaced
                            // by fixed hex escapes.
                            case TipDanni.целочислен: // numeric
                            case TipDanni.текст: // text
                                poleMaketRez += RTFCyrKamHex(pole.stoinosti[l - 1]);
                                break;
                            case TipDanni.стаж: // стажовете
                                string txtTemp2 = pole.stoinosti[l - 1];
                                txtTemp2 = txtTemp2.Replace("г", @"\'e3");
                                txtTemp2 = txtTemp2.Replace("м", @"\'ec");
                                txtTemp2 = txtTemp2.Replace("д", @"\'e4");
                                poleMaketRez += txtTemp2;
                                break;
                            default:
                                poleMaketRez += pole.stoinosti[l - 1];
                                break;
                        }
                        // Re-appends the template after this tag so that the built text again ends
                        // with the unprocessed part.
                        poleMaketRez += maket_kod.Substring(maket_kod.IndexOf("->", ix) + 2);
                        ix = maket_kod.IndexOf("->", ix) + 2;
                    }

                    // No \page follows the last employee, so the document does not end with an
                    // empty page.
                    sw.WriteLine(poleMaketRez);

                    // да се сложи разделител на страници
                    if (kad.Count > 0 && i < kad.Count - 1) { sw.Write(@"\page"); }
                }

                // затваряща скоба на rtf кода
                sw.Write("}");
                sw.Flush();
            }
            finally
            {
                sw?.Dispose();
            }
        }
        /// <summary>
        /// Encodes every character, ASCII included, as a windows-1251 byte written as \' plus
        /// lowercase hex, e.g. "A" (byte 65) becomes \'41. The result is RTF text that the header's
        /// code page decodes.
        /// </summary>
        internal static string RTFCyrKamHex(string cyr_text)
        {
            byte[] bufer = Encoding.GetEncoding(1251).GetBytes(cyr_text);
            string s = "";
            for (int x = 0; x < bufer.Length; x++)
            {
                s = s + @"\'" + bufer[x].ToString("x");
            }

            return s;
        }
        /// <summary>
        /// Reads tags of the form "&lt;-card,code-&gt;". Only one character after "&lt;-" is taken
        /// as the card number, so "&lt;-2,15-&gt;" gives karton 2 and kod 15. It returns false when
        /// either number does not parse.
        /// </summary>
        internal static bool ParseLSKod(string text, ref int karton, ref int kod)
        {
            string s = text.Substring(2);
            if (!int.TryParse(s.Remove(1), out karton)) return false;
            s = s.Substring(s.IndexOf(",") + 1);
            if (!int.TryParse(s.Remove(s.IndexOf("->")), out kod)) return false;

            return true;
        }
        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens the same help topic that the form itself is registered with in
            // InitializeComponent.
            Help.ShowHelp(this, hlpLSDok.HelpNamespace, HelpNavigator.TopicId, "1050");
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
        /// Designer layout. bOK doubles as AcceptButton with DialogResult.OK, which is why
        /// bOK_Click resets DialogResult to keep the form open, and bZatvori is the Cancel button.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Panel panel1;
            System.Windows.Forms.Label label2;
            System.Windows.Forms.Panel panel2;
            System.Windows.Forms.Label label3;
            this.eData = new System.Windows.Forms.TextBox();
            this.lIzbranFile = new System.Windows.Forms.Label();
            this.bOpenMak = new System.Windows.Forms.Button();
            this.cbMaket = new System.Windows.Forms.ComboBox();
            this.eZveno = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.hlpLSDok = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            panel1 = new System.Windows.Forms.Panel();
            label2 = new System.Windows.Forms.Label();
            panel2 = new System.Windows.Forms.Panel();
            label3 = new System.Windows.Forms.Label();
            panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(41, 13);
            label1.TabIndex = 1;
            label1.Text = "Звено:";
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel1.Location = new System.Drawing.Point(-1, 81);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(198, 1);
            panel1.TabIndex = 4;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(3, 85);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(42, 13);
            label2.TabIndex = 5;
            label2.Text = "Макет:";
            // 
            // panel2
            // 
            panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel2.Controls.Add(this.eData);
            panel2.Controls.Add(label3);
            panel2.Controls.Add(this.lIzbranFile);
            panel2.Controls.Add(panel1);
            panel2.Controls.Add(this.bOpenMak);
            panel2.Controls.Add(label2);
            panel2.Controls.Add(this.cbMaket);
            panel2.Controls.Add(label1);
            panel2.Controls.Add(this.eZveno);
            panel2.Location = new System.Drawing.Point(12, 12);
            panel2.Name = "panel2";
            panel2.Size = new System.Drawing.Size(200, 154);
            panel2.TabIndex = 9;
            // 
            // eData
            // 
            this.eData.Location = new System.Drawing.Point(3, 55);
            this.eData.Name = "eData";
            this.eData.Size = new System.Drawing.Size(100, 20);
            this.eData.TabIndex = 9;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 39);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(58, 13);
            label3.TabIndex = 8;
            label3.Text = "Към дата:";
            // 
            // lIzbranFile
            // 
            this.lIzbranFile.AutoSize = true;
            this.lIzbranFile.Location = new System.Drawing.Point(3, 125);
            this.lIzbranFile.Name = "lIzbranFile";
            this.lIzbranFile.Size = new System.Drawing.Size(0, 13);
            this.lIzbranFile.TabIndex = 7;
            // 
            // bOpenMak
            // 
            this.bOpenMak.Location = new System.Drawing.Point(158, 101);
            this.bOpenMak.Name = "bOpenMak";
            this.bOpenMak.Size = new System.Drawing.Size(31, 21);
            this.bOpenMak.TabIndex = 6;
            this.bOpenMak.Text = "...";
            this.bOpenMak.UseVisualStyleBackColor = true;
            this.bOpenMak.Click += new System.EventHandler(this.bOpenMak_Click);
            // 
            // cbMaket
            // 
            this.cbMaket.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMaket.FormattingEnabled = true;
            this.cbMaket.Location = new System.Drawing.Point(3, 101);
            this.cbMaket.Name = "cbMaket";
            this.cbMaket.Size = new System.Drawing.Size(149, 21);
            this.cbMaket.TabIndex = 3;
            this.cbMaket.SelectedIndexChanged += new System.EventHandler(this.cbMaket_SelectedIndexChanged);
            // 
            // eZveno
            // 
            this.eZveno.Location = new System.Drawing.Point(3, 16);
            this.eZveno.Name = "eZveno";
            this.eZveno.Size = new System.Drawing.Size(100, 20);
            this.eZveno.TabIndex = 0;
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOK.Location = new System.Drawing.Point(56, 172);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 7;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(137, 172);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 8;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // hlpLSDok
            // 
            this.hlpLSDok.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.hlpLSDok.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 172);
            this.bHelp.Name = "bHelp";
            this.hlpLSDok.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 58;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmLSDokumenti
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(224, 207);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(panel2);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpLSDok.SetHelpKeyword(this, "1050");
            this.hlpLSDok.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.TopicId);
            this.MaximizeBox = false;
            this.Name = "FrmLSDokumenti";
            this.hlpLSDok.SetShowHelp(this, true);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Документи";
            this.Load += new System.EventHandler(this.FrmLSDokumenti_Load);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
