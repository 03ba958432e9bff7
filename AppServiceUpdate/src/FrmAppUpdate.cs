/*
 * Checks a remote update service for a newer version of a program, shows the change notes and the
 * list of files, and on request downloads those files into paths relative to the working
 * directory. Before a file is overwritten, the existing copy is moved under bak/<old version>.
 * After the download, the files the service marks are run one after another. The load handler must
 * run before downloading or printing, because it fills the new version, the file list, the run
 * indices and the change text that the other handlers read. When printing, the change text is
 * split into lines, and the count field carries the next line from one page to the next.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using AppServiceUpdate.peltador.Update;
using System.Diagnostics;
using System.IO;
using SecurityLib;
using AppServiceUpdate.Properties;
using System.Net;

namespace AppServiceUpdate {
    public class FrmAppUpdate : Form {
        System.ComponentModel.IContainer components;
        Button bOpresni;
        Label lVersii;
        ListView lvFailove;
        ColumnHeader colFilename;
        TextBox eOpisanie;
        TextBox eGodina;
        Button bSvali;
        Button bNastroiki;
        ProgressBar pbProgres;
        Button bPechat;

        /// <summary>
        /// Constructor arguments plus the results of the last check; every handler reads these, and
        /// only the load handler refreshes them.
        /// </summary>
        string sPrograma;
        string sStaraVersiq;
        string sNovaVersiq;
        string sOpisanie;
        string sBulstat;
        int iGodina;
        bool bImaNova;
        /// <summary>
        /// Paths relative to the working directory, as returned for the new version. They are shown
        /// in the list and used as both download names and target paths.
        /// </summary>
        string[] failove;
        /// <summary>
        /// Indices into failove of the downloaded files that are executed after the download.
        /// </summary>
        int[] updateIx;
        /// <summary>
        /// Print state: the change text split on '\n', and the index of the next line to draw,
        /// carried across PrintPage calls.
        /// </summary>
        string[] linesPromeni;
        int count;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label1;
            System.Windows.Forms.Label label2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmAppUpdate));
            this.bOpresni = new System.Windows.Forms.Button();
            this.lVersii = new System.Windows.Forms.Label();
            this.lvFailove = new System.Windows.Forms.ListView();
            this.colFilename = new System.Windows.Forms.ColumnHeader();
            this.eOpisanie = new System.Windows.Forms.TextBox();
            this.eGodina = new System.Windows.Forms.TextBox();
            this.bSvali = new System.Windows.Forms.Button();
            this.bNastroiki = new System.Windows.Forms.Button();
            this.pbProgres = new System.Windows.Forms.ProgressBar();
            this.bPechat = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 122);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(117, 13);
            label1.TabIndex = 5;
            label1.Text = "Файлове за сваляне:";
            // 
            // label2
            // 
            label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(175, 15);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(46, 13);
            label2.TabIndex = 6;
            label2.Text = "Година:";
            // 
            // bOpresni
            // 
            this.bOpresni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bOpresni.Location = new System.Drawing.Point(12, 305);
            this.bOpresni.Name = "bOpresni";
            this.bOpresni.Size = new System.Drawing.Size(75, 23);
            this.bOpresni.TabIndex = 3;
            this.bOpresni.Text = "Опресни";
            this.bOpresni.UseVisualStyleBackColor = true;
            this.bOpresni.Click += new System.EventHandler(this.bOpresni_Click);
            // 
            // lVersii
            // 
            this.lVersii.AutoSize = true;
            this.lVersii.Location = new System.Drawing.Point(12, 15);
            this.lVersii.Name = "lVersii";
            this.lVersii.Size = new System.Drawing.Size(47, 13);
            this.lVersii.TabIndex = 4;
            this.lVersii.Text = "Версия:";
            // 
            // lvFailove
            // 
            this.lvFailove.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lvFailove.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colFilename});
            this.lvFailove.FullRowSelect = true;
            this.lvFailove.Location = new System.Drawing.Point(12, 146);
            this.lvFailove.Name = "lvFailove";
            this.lvFailove.Size = new System.Drawing.Size(268, 127);
            this.lvFailove.TabIndex = 2;
            this.lvFailove.UseCompatibleStateImageBehavior = false;
            this.lvFailove.View = System.Windows.Forms.View.Details;
            // 
            // colFilename
            // 
            this.colFilename.Text = "Файл";
            this.colFilename.Width = 259;
            // 
            // eOpisanie
            // 
            this.eOpisanie.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.eOpisanie.Location = new System.Drawing.Point(12, 38);
            this.eOpisanie.Multiline = true;
            this.eOpisanie.Name = "eOpisanie";
            this.eOpisanie.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.eOpisanie.Size = new System.Drawing.Size(268, 73);
            this.eOpisanie.TabIndex = 1;
            // 
            // eGodina
            // 
            this.eGodina.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.eGodina.Location = new System.Drawing.Point(227, 12);
            this.eGodina.MaxLength = 4;
            this.eGodina.Name = "eGodina";
            this.eGodina.Size = new System.Drawing.Size(53, 20);
            this.eGodina.TabIndex = 0;
            // 
            // bSvali
            // 
            this.bSvali.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bSvali.Location = new System.Drawing.Point(205, 305);
            this.bSvali.Name = "bSvali";
            this.bSvali.Size = new System.Drawing.Size(75, 23);
            this.bSvali.TabIndex = 7;
            this.bSvali.Text = "Свали";
            this.bSvali.UseVisualStyleBackColor = true;
            this.bSvali.Click += new System.EventHandler(this.bSvali_Click);
            // 
            // bNastroiki
            // 
            this.bNastroiki.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bNastroiki.Location = new System.Drawing.Point(93, 305);
            this.bNastroiki.Name = "bNastroiki";
            this.bNastroiki.Size = new System.Drawing.Size(75, 23);
            this.bNastroiki.TabIndex = 8;
            this.bNastroiki.Text = "Настройки";
            this.bNastroiki.UseVisualStyleBackColor = true;
            this.bNastroiki.Click += new System.EventHandler(this.bNastroiki_Click);
            // 
            // pbProgres
            // 
            this.pbProgres.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.pbProgres.Location = new System.Drawing.Point(12, 279);
            this.pbProgres.Name = "pbProgres";
            this.pbProgres.Size = new System.Drawing.Size(268, 20);
            this.pbProgres.TabIndex = 9;
            // 
            // bPechat
            // 
            this.bPechat.Location = new System.Drawing.Point(178, 117);
            this.bPechat.Name = "bPechat";
            this.bPechat.Size = new System.Drawing.Size(102, 23);
            this.bPechat.TabIndex = 10;
            this.bPechat.Text = "Печат промени";
            this.bPechat.UseVisualStyleBackColor = true;
            this.bPechat.Click += new System.EventHandler(this.bPechat_Click);
            // 
            // FrmAppUpdate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(292, 340);
            this.Controls.Add(this.bPechat);
            this.Controls.Add(this.pbProgres);
            this.Controls.Add(this.bNastroiki);
            this.Controls.Add(this.bSvali);
            this.Controls.Add(this.eGodina);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.eOpisanie);
            this.Controls.Add(this.lvFailove);
            this.Controls.Add(this.lVersii);
            this.Controls.Add(this.bOpresni);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new System.Drawing.Size(300, 300);
            this.Name = "FrmAppUpdate";
            this.Text = "Form1";
            this.Load += new System.EventHandler(this.FrmAppUpdate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Settings.Default.Upgrade() copies user settings saved by a previous application version,
        /// so proxy settings carry over.
        /// </summary>
        public FrmAppUpdate(string programa, string versiq, int godina, string bulstat) {
            InitializeComponent();
            this.sPrograma = programa;
            this.sStaraVersiq = versiq;
            this.sBulstat = bulstat;
            this.iGodina = godina;
            AppServiceUpdate.Properties.Settings.Default.Upgrade();
            Text = "Ъпдейти за '" + sPrograma + "' версия " + sStaraVersiq;
        }

        /// <summary>
        /// Also called by the refresh and settings buttons. It clears the list, the text and the
        /// progress bar, then repeats the whole check with the current year.
        /// </summary>
        void FrmAppUpdate_Load(object sender, EventArgs e) {
            lvFailove.Items.Clear();
            eOpisanie.Text = "";
            sOpisanie = "";
            eGodina.Text = iGodina.ToString();
            pbProgres.Value = 0;
            string[] opis, versii;
            bImaNova = ProverkaNovaVersiq(sStaraVersiq, sPrograma, iGodina, sBulstat, out this.sNovaVersiq, out opis, out versii);
            if (!bImaNova) {
                // If there is no newer version, an empty version string shows a fixed message; any
                // other text from the service is shown as it is.
                if (sNovaVersiq == "")
                    lVersii.Text = "Не е открита по-нова версия.";
                else
                    lVersii.Text = sNovaVersiq;
                bSvali.Enabled = false;
                return;
            }
            // извеждаме информация за промени в актуалната версия и версиите, които са ги включват
            lVersii.Text = "Версия - " + sNovaVersiq;
            // Reads opis[i] for each entry in versii, so the service must return both arrays with
            // the same length.
            for (int i = 0; i < versii.Length; i++) {
                sOpisanie += "Версия "+versii[i] + "\n";
                sOpisanie += opis[i] + "\n\n";
            }
            // A multiline TextBox needs "\r\n" to break lines. sOpisanie keeps plain '\n' because
            // the print handler splits on it.
            this.eOpisanie.Text += sOpisanie.Replace("\n", "\r\n");
            UpdateService update = new UpdateService();
            failove = update.FailoveZaVersiq(sPrograma, sNovaVersiq, sBulstat, out updateIx);
            // извеждаме списъка с файлове за сваляне и активираме бутона за сваляне
            lvFailove.Items.Clear();
            for (int i = 0; i < failove.Length; i++) {
                lvFailove.Items.Add(failove[i]);
            }
            bSvali.Enabled=true;
        }

        /// <summary>
        /// If the year does not parse, a warning is shown and the stored year and displayed data
        /// stay as they were.
        /// </summary>
        private void bOpresni_Click(object sender, EventArgs e) {
            int god;
            if (int.TryParse(eGodina.Text, out god)) {
                this.iGodina = god;
                FrmAppUpdate_Load(this, new EventArgs());
            } else
                MessageBox.Show(this, "Невалидна стойност за година!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void bSvali_Click(object sender, EventArgs e) {
            // Takes the second dot-separated part of the version, so the version needs at least
            // one dot. For example, "3.1.7" gives "1", which asks for confirmation because of
            // registration.
            string stepen = sNovaVersiq.Split('.')[1];
            
            if (stepen == "1") {
                DialogResult dr = MessageBox.Show(this, "Версия " + this.sNovaVersiq + " изисква регистрация, сигурни ли сте, че искате да я свалите сега?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dr == DialogResult.No)
                    return;
            }
            #region свали файловете
            // The || short-circuits: an empty file list returns without showing the
            // close-the-program prompt, and so does Cancel.
            if ((failove == null || failove.Length == 0) ||
                (MessageBox.Show(this, "Ако програмата '"+sPrograma+"' е стартирана, трябва да я затворите!", 
                                    this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.Cancel))
                    return;
            pbProgres.Maximum = failove.Length;
            for (int i=0; i<failove.Length;i++) {
                // The bar is set to i+1 before each file, so it shows the file being handled.
                // DoEvents lets the form repaint during the blocking loop.
                pbProgres.Value = i+1;
                Application.DoEvents();
                string dir = Path.GetDirectoryName(failove[i]);
                // A file in the working directory has an empty directory part, so nothing is
                // created for it.
                if ((dir != "") && (!Directory.Exists(dir)))
                    Directory.CreateDirectory(dir);
                // ако същестува файлът, го запазваме преди това в директория на текущата версия
                if (File.Exists(failove[i])) {
                    // Example: file "lib/a.dll" with old version "2.0" is backed up to
                    // bak/2.0/lib/a.dll.
                    string dirBak = Path.Combine(Path.Combine("bak", sStaraVersiq), dir);
                    if (!Directory.Exists(dirBak))
                        Directory.CreateDirectory(dirBak);
                    // An old backup is deleted first because File.Move throws when the destination
                    // already exists.
                    if (File.Exists(Path.Combine(Path.Combine("bak", sStaraVersiq), failove[i])))
                        File.Delete(Path.Combine(Path.Combine("bak", sStaraVersiq), failove[i]));
                    File.Move(failove[i], Path.Combine(Path.Combine("bak", sStaraVersiq), failove[i]));
                }
                // изтегляме и записваме файла
                UpdateService update = new UpdateService();
                byte[] buf = update.GetFile(sPrograma, sNovaVersiq, failove[i], sBulstat);
                // WriteAllBytes creates or overwrites the target with the downloaded bytes.
                File.WriteAllBytes(failove[i], buf);
            }
            #endregion

            #region пусни update файловете (ако има такива)
            if (updateIx.Length > 0) {
                // The marked files run in index order, and each one must exit before the next
                // starts.
                for (int i = 0; i < updateIx.Length; i++) {
                    Process exec = new Process();
                    try {
                        exec.StartInfo = new ProcessStartInfo(failove[updateIx[i]]);
                        exec.Start();
                        exec.WaitForExit();
                    } finally {
                        if (exec != null)
                            exec.Dispose();
                    }
                }
            }
            #endregion
            MessageBox.Show(this, "Обновяването приключи.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void bNastroiki_Click(object sender, EventArgs e) {
            FrmNastroiki nastroiki = new FrmNastroiki();
            // Only OK re-runs the check, so changed proxy settings take effect at once.
            DialogResult dr = nastroiki.ShowDialog();
            if (dr == DialogResult.OK)
                FrmAppUpdate_Load(this, new EventArgs());
        }

        // версия за нормални proxy
        public static bool ProverkaNovaVersiq(string staraVer, string prog, int godina, string buls, out string novaVer, out string opis) {
            // When the proxy flag is set, it builds an HTTP proxy from the stored address, user
            // and decoded password, then asks the service whether a newer version exists.
            UpdateService update = new UpdateService();
            if ((bool)Settings.Default["izpolzvaProxy"]) {
                WebProxy webProxy = new WebProxy();
                UriBuilder builder = new UriBuilder("HTTP", (string)Settings.Default["proxyAddress"]);
                webProxy.Address = builder.Uri;
                string passw = Encrypt.DecodeTripleDES((string)Settings.Default["proxyPass"], "PROXY_PASSWORD_KEY", (string)Settings.Default["proxyAddress"]);
                // Everything from the first NUL character of the decoded password onward is
                // dropped before it is used as a credential.
                if (passw.IndexOf('\0') >= 0)
                    passw = passw.Remove(passw.IndexOf('\0'));
                webProxy.Credentials = new NetworkCredential((string)Settings.Default["proxyUser"], passw);
                update.Proxy = webProxy;
            }
            return update.ImaNovaVer(staraVer, prog, godina, buls, out novaVer, out opis);
        }

        // версия с описания по отделни версии
        public static bool ProverkaNovaVersiq(string staraVer, string prog, int godina, string buls, out string novaVer, out string[] opis, out string[] versii) {
            // Same proxy setup as the other overload, but it also returns a description and a name
            // for each version. The load handler uses this overload.
            UpdateService update = new UpdateService();
            if ((bool)Settings.Default["izpolzvaProxy"]) {
                WebProxy webProxy = new WebProxy();
                UriBuilder builder = new UriBuilder("HTTP", (string)Settings.Default["proxyAddress"]);
                webProxy.Address = builder.Uri;
                string passw = Encrypt.DecodeTripleDES((string)Settings.Default["proxyPass"], "PROXY_PASSWORD_KEY", (string)Settings.Default["proxyAddress"]);
                if (passw.IndexOf('\0') >= 0)
                    passw = passw.Remove(passw.IndexOf('\0'));
                webProxy.Credentials = new NetworkCredential((string)Settings.Default["proxyUser"], passw);
                update.Proxy = webProxy;
            }
            return update.ImaNovaVer(staraVer, prog, godina, buls, out novaVer, out opis, out versii);
        }

        private void bPechat_Click(object sender, EventArgs e) {
            // Resetting count makes the preview start at the first line of the current change
            // text.
            this.linesPromeni = this.sOpisanie.Split('\n');
            this.count = 0;
            PrintPreviewDialog ppd = new PrintPreviewDialog();
            ppd.Name = "Промени за версия " + this.sNovaVersiq;
            PrintDocument doc = new PrintDocument();
            doc.DocumentName = ppd.Name;
            doc.PrintPage += new PrintPageEventHandler(doc_PrintPage);
            ppd.Document = doc;
            // Mono's preview print button only writes "do print here" (and the preview leaves the document on its
            // own controller): the button's click prints the document on the printer here.
            foreach (Control c in ppd.Controls)
                if (c is ToolBar)
                    ((ToolBar)c).ButtonClick += delegate(object s, ToolBarButtonClickEventArgs a) {
                        // Equals on a boxed int matches only a Tag that is an int 0. Clicks on
                        // other toolbar buttons are left unchanged.
                        if (0.Equals(a.Button.Tag)) {
                            doc.PrintController = new StandardPrintController();
                            // The preview already ran to the last page, which reset count to 0, so
                            // this print starts again from the first line.
                            doc.Print();
                        }
                    };
            ppd.ShowDialog(this);
        }

        private void doc_PrintPage(object sender, PrintPageEventArgs e) {
            float linesPerPage = 0;
            float yPos = 0;
            float leftMargin = e.MarginBounds.Left;
            float topMargin = e.MarginBounds.Top;
            int lineCount = 0;
            Font font = new Font("Courier New", 12);
            // Mono's PostScript graphics (the one with an empty visible clip) draws in points whatever the page
            // unit: the hundredths of an inch are scaled to points, as the preview places them.
            if (e.Graphics.VisibleClipBounds.IsEmpty)
                e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(0.72f, 0, 0, 0.72f, 0, 0);
            // Line heights in hundredths of an inch, the page's unit, on the printer and in the preview alike
            // (Mono's preview would measure them in pixels of its 96 dpi bitmap, with more lines a page).
            linesPerPage = e.MarginBounds.Height / font.GetHeight(100);
            while (lineCount < linesPerPage && count < linesPromeni.Length) {
                yPos = topMargin + (lineCount * font.GetHeight(100));
                SizeF ss = e.Graphics.MeasureString(linesPromeni[count], font);
                // A positive dr means the measured line is wider than the width allowed here.
                int dr = (int)Math.Ceiling(ss.Width) - (e.MarginBounds.Width-e.MarginBounds.Y);
                if (dr > 0) {
                    // Converts the excess width into a character count using the width of "A" in
                    // the fixed-width font. For example, 50 divided by a width of 10 gives 5.
                    int brZnCountDr = (int)Math.Ceiling(dr/e.Graphics.MeasureString("A", font).Width);
                    // The line is cut at the last space before the dropped characters and drawn as
                    // two lines, using two line slots on the page.
                    int lastSpace = this.linesPromeni[count].Substring(0, this.linesPromeni[count].Length - brZnCountDr).LastIndexOf(" ");
                    e.Graphics.DrawString(this.linesPromeni[count].Substring(0, lastSpace), font, System.Drawing.Brushes.Black, leftMargin, yPos);
                    lineCount++;
                    yPos = topMargin + (lineCount * font.GetHeight(100));
                    e.Graphics.DrawString(this.linesPromeni[count].Substring(lastSpace + 1), font, System.Drawing.Brushes.Black, leftMargin, yPos);
                    lineCount++;
                    this.count++;
                                    
                }else{
                    e.Graphics.DrawString(this.linesPromeni[count], font, System.Drawing.Brushes.Black, leftMargin, yPos);
                    this.count++;
                    lineCount++;
                }
            }
            // After the last line, count goes back to 0 so the next preview or print starts from
            // the beginning.
            if (count < linesPromeni.Length)
                e.HasMorePages = true;
            else {
                e.HasMorePages = false;
                this.count = 0;
            }

        }
    }
}
