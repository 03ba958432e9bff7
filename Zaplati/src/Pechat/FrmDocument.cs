/*
 * Edits, saves and prints a document, either as plain text (TD_OBIKNOVEN) or as rich text (the
 * other two kinds). Load picks the printer, reads the file, fills the font list and restores the
 * saved font and size. Print and preview both collect their choices from FrmPrint and build a
 * PrintDocument. Its BeginPrint handler resets the page counters, QueryPageSettings advances
 * currentPageNumber, and PrintPage draws the page from prSettings.pages. For rich text, CalcPages
 * recounts pages on a worker thread that hands the count back to the UI thread. The flag bInit
 * mutes the font handlers while code writes the combo boxes, and docChanged records unsaved edits
 * for FormClosing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using Zaplati.ZPGlobal;
using System.Text;

namespace Zaplati.Pechat
{
    public partial class FrmDocument : System.Windows.Forms.Form
    {
        /// <summary>
        /// The field's default is TD_OBIKNOVEN, the plain-text path. The three-argument constructor
        /// picks TD_LSDOKUMENT. In this file, TD_LSMAKET and TD_LSDOKUMENT differ only in the
        /// extension and filter that SaveAsFile offers.
        /// </summary>
        protected enum TipDokument { TD_OBIKNOVEN, TD_LSMAKET, TD_LSDOKUMENT };

        /// <summary>
        /// An empty name means the document has no file yet: Load starts a blank document and Save
        /// falls through to SaveAsFile.
        /// </summary>
        protected string fileName = "";
        /// <summary>
        /// A 1-based page range chosen in FrmPrint. The value fromPage - 1 seeds the counters that
        /// QueryPageSettings advances.
        /// </summary>
        protected int fromPage = 1, toPage = 1;
        /// <summary>
        /// An empty string means the header or footer is not drawn at all.
        /// </summary>
        protected string header = "", footer = "";

        /// <summary>
        /// Rebuilt in Load and again after the print settings dialog. Its pages list holds the
        /// start of each page: a line index for plain text, and a character position for rich text
        /// (BeginPrint reads it that way).
        /// </summary>
        protected PrintSettings prSettings;
        protected TipDokument enTipDok;
        /// <summary>
        /// A snapshot of eDocument.Lines, taken when printing or preview starts. The plain-text
        /// page handler reads only this copy.
        /// </summary>
        protected string[] lines;
        /// <summary>
        /// The number printed on the first printed page; firstPageOffset is added to it for each
        /// later page.
        /// </summary>
        protected int firstPageNumber = 1;
        /// <summary>
        /// Condensed printing. Line widths are measured at half, and lines are drawn with a GDI
        /// font half as wide as normal.
        /// </summary>
        protected bool kondenziran;

        /// <summary>
        /// Set while eDocument_SelectionChanged writes the font combo boxes, so that their change
        /// handlers return at once instead of reapplying a font to the selection.
        /// </summary>
        protected bool bInit = false;    // preodolqva problema s complete eventite
        /// <summary>
        /// At most one count runs at a time; CalcPages returns early while this thread is alive.
        /// </summary>
        private Thread calcPagesThread;

        /// <summary>
        /// The text captured by CalcPages, passed to PagesCount inside the worker's delegate.
        /// </summary>
        private volatile string rtbText;

        protected bool pageNumber;
        protected bool showDate;
        /// <summary>
        /// Seeded to fromPage - 1 and increased once per drawn plain-text page.
        /// </summary>
        protected int printedPages;
        /// <summary>
        /// The 1-based page being printed. It starts at fromPage - 1, and QueryPageSettings raises
        /// it to fromPage before the first page is drawn.
        /// </summary>
        protected int currentPageNumber;
        /// <summary>
        /// How many numbered pages have been drawn so far in this job, added to firstPageNumber.
        /// </summary>
        protected int firstPageOffset;
        /// <summary>
        /// Set the first time the long-line warning is shown, so that each print job asks at most
        /// once.
        /// </summary>
        private bool cont;
        /// <summary>
        /// The character index where the next rich-text page starts. FormatRange returns the new
        /// value after rendering each page.
        /// </summary>
        protected int parviSimvolStr;

        /// <summary>
        /// Without a file name, Load opens an empty plain-text document.
        /// </summary>
        public FrmDocument()
        {
            InitializeComponent();
            // Code page 1251 (Windows Cyrillic) is the default encoding, used for the status bar
            // and for saving.
            enc = System.Text.Encoding.GetEncoding(1251);
        }

        /// <summary>
        /// Opens the named file as plain text, read with the given encoding.
        /// </summary>
        public FrmDocument(string aFileName, System.Text.Encoding aEnc)
        {
            InitializeComponent();
            enc = aEnc;
            fileName = aFileName;
        }
        
        /// <summary>
        /// Opens the named file as an RTF document: enTipDok becomes TD_LSDOKUMENT, and Load uses
        /// RichTextBox.LoadFile.
        /// </summary>
        public FrmDocument(string aFileName, System.Text.Encoding aEnc, bool rtf)
        {
            InitializeComponent();
            enc = aEnc;
            fileName = aFileName;
            enTipDok = TipDokument.TD_LSDOKUMENT;
        }

        protected void FrmDocument_Load(object sender, System.EventArgs e)
        {
            // The bold, italic, align and colour toolbar is shown only for rich-text documents.
            tsFormat.Visible = enTipDok != TipDokument.TD_OBIKNOVEN;

            prSettings = new PrintSettings();

            // With no printer installed, the name "no" is used; IsPrinterValid then fails and the
            // print button is disabled.
            if (PrinterSettings.InstalledPrinters.Count < 1)
                prSettings.printerName = "no";
            else
            {
                // Only when the saved printer is "no" does the loop look for the system default
                // printer. Otherwise printerName stays as the PrintSettings constructor left it.
                if (Global.appSettings.currentPrinter == "no")

                    foreach (string strPrinter in PrinterSettings.InstalledPrinters)
                    {
                        // Each installed printer is probed through a fresh PrinterSettings. The
                        // first one reporting IsDefaultPrinter wins, and the loop stops there.
                        PrinterSettings prSettings_ = new PrinterSettings();
                        prSettings_.PrinterName = strPrinter;
                        if (prSettings_.IsDefaultPrinter)
                        {
                            prSettings.printerName = strPrinter;
                            break;
                        }
                    }
            }

            if (!PrintSettings.IsPrinterValid(prSettings.printerName))
            {
                tsbPrint.Enabled = false;
            }
            else
                tsbPrint.Enabled = true;

            if (fileName != "")		// отваря файл
            {
                Text = fileName;
                eDocument.Text = "";
                try
                {
                    // Plain text is read whole with the chosen encoding, and pages are counted
                    // over its lines.
                    if (enTipDok == TipDokument.TD_OBIKNOVEN)
                    {
                        eDocument.Text = File.ReadAllText(fileName, enc);

                        prSettings.PagesCount(eDocument.Lines);
                    }
                    else
                    {
                        // Before loading, the control's wrap width is set to the value
                        // CalcDefPageWidth derives from the screen's horizontal DPI. Pages are
                        // then counted from the control handle and its text.
                        eDocument.RightMargin = PrintSettings.CalcDefPageWidth(eDocument.CreateGraphics().DpiX);
                        eDocument.LoadFile(fileName,RichTextBoxStreamType.RichText);
                        prSettings.PagesCount(eDocument.Handle, eDocument.Text);
                    }
                }
                catch (Exception exc)
                {
                    // After a failed read, Load stops here. The font list stays empty, the status
                    // bar is not filled, and docChanged keeps whatever the TextChanged events set.
                    MessageBox.Show(exc.Message, "Файлът '" + fileName + "' не може да бъде отворен.", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            else		// отваря нов файл
            {
                // A new rich-text document gets the same wrap width as a loaded one.
                if (enTipDok != TipDokument.TD_OBIKNOVEN)
                {
                    eDocument.RightMargin = PrintSettings.CalcDefPageWidth(eDocument.CreateGraphics().DpiX);
                }
                prSettings.PagesCount(eDocument.Lines);
            }
            
            // True only if the user's saved font also passed the 8-point test below.
            bool bNamerenShriftOk = false;
            tscbShrift.BeginUpdate();
            foreach (FontFamily oneFont in installedFonts.Families)
            {
                // for some reason, not all fonts are valid registered and throw an exception on high dpi
                try {
                    // Building a throwaway 8-point regular font is the test; a family that throws
                    // is left out of the list.
                    new Font(oneFont, 8, FontStyle.Regular);
                } catch(Exception) {
                    continue;
                }
                tscbShrift.Items.Add(oneFont.Name);
                if (Global.usrSettings.docFont == oneFont.Name)
                    bNamerenShriftOk = true;
            }
            tscbShrift.EndUpdate();

            // The status bar shows the encoding name, and page 1 until SelectionChanged computes
            // the real page.
            ssEncoding.Text = enc.EncodingName;
            ssCurrentPage.Text = "1";
            // Rich text keeps per-selection fonts, so it skips restoring the saved font and size.
            // It only refreshes the status bar and clears docChanged, which loading the text had
            // set.
            if (enTipDok != TipDokument.TD_OBIKNOVEN)
            {
                eDocument_SelectionChanged(sender, e);
                docChanged = false;
                return;
            }

            // The size is restored before the font, so the font handler that fires next parses a
            // filled size box.
            int iShriftRazmerIndex = tscbShriftRazmer.Items.IndexOf(Global.usrSettings.docFontSize.ToString());

            // If the saved size is not in the list, index 4 is used; in the designer list 6, 7, 8,
            // 9, 10, that index is "10".
            if (iShriftRazmerIndex > -1)
                tscbShriftRazmer.SelectedIndex = iShriftRazmerIndex;
            else
                tscbShriftRazmer.SelectedIndex = 4;

            // Setting SelectedIndex raises tscbShrift_SelectedIndexChanged, which applies the font
            // to the whole control and stores it in usrSettings. If the saved font is missing,
            // Courier New is tried, then the first listed family.
            if (bNamerenShriftOk)
                tscbShrift.SelectedIndex = tscbShrift.Items.IndexOf(Global.usrSettings.docFont);
            else
            {
                tscbShrift.SelectedIndex = tscbShrift.Items.IndexOf("Courier New");
                if (tscbShrift.SelectedIndex < 0)
                    tscbShrift.SelectedIndex = 0;
            }

            // Setting Text and Font above raised TextChanged, which set docChanged. It is cleared
            // last so that a freshly opened document counts as unsaved only after a real edit.
            eDocument_SelectionChanged(sender, e);
            docChanged = false;
        }

        /// <summary>
        /// Appending goes through the Text setter, so TextChanged fires and the document is marked
        /// changed.
        /// </summary>
        public void DobaviText(string text)
        {
            eDocument.Text += text;
        }

        /// <summary>
        /// Writes the rich text to the file. Mono's RichTextBox writes a Cyrillic letter as \' and its
        /// three-digit code, which no RTF reader (its own included) reads back; it goes as \u instead.
        /// </summary>
        protected void ZapisRtf(string fn)
        {
            File.WriteAllText(fn, System.Text.RegularExpressions.Regex.Replace(eDocument.Rtf, @"\\'(4[0-5][0-9A-F])",
                m => @"\uc0\u" + Convert.ToInt32(m.Groups[1].Value, 16) + " "), Encoding.ASCII);
        }

        /// <summary>
        /// Writes to the current fileName, so callers must make sure it is not empty. Any exception
        /// makes the method return false and leaves docChanged set.
        /// </summary>
        protected virtual bool SaveFile()
        {
            {
                try
                {
                    // The control's text separates lines with "\n" alone. Plain text is written
                    // with "\r\n" line ends in the document's encoding; rich text goes through
                    // ZapisRtf.
                    if (enTipDok == TipDokument.TD_OBIKNOVEN)
                        File.WriteAllText(fileName, eDocument.Text.Replace("\n","\r\n"), enc);
                    else
                        ZapisRtf(fileName);
                }
                catch (Exception)
                {
                    return false;
                }
                docChanged = false;
                return true;
            }
        }

        protected virtual bool SaveAsFile()
        {
            // Each document kind gets its own default extension and filter: .mak for TD_LSMAKET,
            // .dok for TD_LSDOKUMENT, and .ref for plain text.
            if (enTipDok == TipDokument.TD_LSMAKET)
            {
                SaveFileDlg.DefaultExt = "mak";
                SaveFileDlg.Filter = "Макети|*.mak|Всички файлове|*.*";
            }
            else if (enTipDok == TipDokument.TD_LSDOKUMENT)
            {
                SaveFileDlg.DefaultExt = "dok";
                SaveFileDlg.Filter = "Документи|*.dok|Всички файлове|*.*";
            }
            else
            {
                SaveFileDlg.DefaultExt = "ref";
                SaveFileDlg.Filter = "Справки|*.ref|Всички файлове|*.*";
            }

            SaveFileDlg.FileName = Path.GetFileName(fileName);
            // A cancelled dialog returns true, so callers show no error. docChanged stays set, so
            // FormClosing keeps the form open.
            if (SaveFileDlg.ShowDialog() != DialogResult.OK)
                return true;

            FrmEncodings frmEncodings = new FrmEncodings();
            // Only plain text asks for an encoding; cancelling that dialog also returns true
            // without saving. For rich text, enc is still taken from frmEncodings at the end.
            if (enTipDok == TipDokument.TD_OBIKNOVEN)
                if (frmEncodings.ShowDialog() == DialogResult.Cancel)
                    return true;

            try
            {
                // Plain text is written with the encoding just chosen; rich text goes through
                // ZapisRtf and its ASCII output.
                if (enTipDok == TipDokument.TD_OBIKNOVEN)
                    File.WriteAllText(SaveFileDlg.FileName, eDocument.Text.Replace("\n", "\r\n"), frmEncodings.enc);
                else
                    ZapisRtf(SaveFileDlg.FileName);
            }
            catch (Exception)
            {
                // A failed write leaves fileName, enc and the window title unchanged.
                return false;
            }

            // Only after a successful write does the form adopt the new path and encoding, and
            // only then does it clear docChanged.
            enc = frmEncodings.enc;
            ssEncoding.Text = enc.EncodingName;
            fileName = SaveFileDlg.FileName;
            Text = fileName;
            docChanged = false;
            return true;
        }

        /// <summary>
        /// Without a file name, Save behaves as Save As.
        /// </summary>
        protected void tsbSave_Click(object sender, System.EventArgs e)
        {
            if (fileName != "")
            {
                if (!SaveFile())
                    MessageBox.Show("Грешка при запазване на файла!", "Грешка", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
                if (!SaveAsFile())
                    MessageBox.Show("Грешка при запазване на файла!", "Грешка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        protected void tsbSaveAs_Click(object sender, System.EventArgs e)
        {
            if (!SaveAsFile())
                MessageBox.Show("Грешка при запазване на файла!", "Грешка", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Prints one rich-text page. Header, date, footer and page number are drawn first in
        /// 8-point type of the chosen family, then the control renders its own text into the page.
        /// Pages continue until the whole text has been rendered.
        /// </summary>
        protected virtual void printLSDoc_printPage(object sender, PrintPageEventArgs e)
        {
            float leftMargin = e.PageBounds.Left + prSettings.inLeft;
            float topMargin = e.PageBounds.Top + prSettings.inTop;
            float pageHeight = e.PageBounds.Height - prSettings.inTop - prSettings.inBottom;
            float pageWidth = e.PageBounds.Width - prSettings.inLeft - prSettings.inRight;
            StringFormat stringFormat = new StringFormat();

            stringFormat.Alignment = StringAlignment.Near;
            stringFormat.LineAlignment = StringAlignment.Near;

            StringFormat stringFormat2 = new StringFormat();
            stringFormat2.Alignment = StringAlignment.Center;
            stringFormat2.LineAlignment = StringAlignment.Center;

            // The font comes from the two combo boxes. Only its family is used here, for the
            // 8-point decorations.
            fnt = new Font(tscbShrift.Text, float.Parse(tscbShriftRazmer.Text), FontStyle.Regular);

            // header
            if (this.header != "")
            {
                // The header is centred in an 8-point band that starts 30 units below the page
                // top.
                Font fnt1 = new Font(fnt.FontFamily, 8);
                float hy = e.PageBounds.Top + 30;
                RectangleF rectHeader = new RectangleF(leftMargin, hy, pageWidth, fnt1.GetHeight(e.Graphics));
                e.Graphics.DrawString(this.header, fnt1, Brushes.Black, rectHeader, stringFormat2);
            }

            // The date, footer and page number all share one band that starts 70 units above the
            // page bottom.
            Font fnt2 = new Font(fnt.FontFamily, 8);

            // date
            float y = e.PageBounds.Bottom - 70;
            if (this.showDate)
            {
                float x_ = e.PageBounds.Left + 50;
                RectangleF rectDate = new RectangleF(x_, y, 150, fnt2.GetHeight(e.Graphics));
                e.Graphics.DrawString(DateTime.Now.ToString("dd-MM-yyyyг.|"), fnt2, Brushes.Black, rectDate, stringFormat);
            }

            // footer
            if (this.footer != "")
            {
                RectangleF rectFooter = new RectangleF(leftMargin, y, pageWidth, fnt2.GetHeight(e.Graphics));
                e.Graphics.DrawString(this.footer, fnt2, Brushes.Black, rectFooter, stringFormat2);
            }

            // page number	
            if (this.pageNumber)
            {
                float x_ = e.PageBounds.Right - 100;
                RectangleF rectNum = new RectangleF(x_, y, 100, fnt2.GetHeight(e.Graphics));
                // The format "|{0,5}" right-aligns the number in five places. For example,
                // firstPageNumber 3 with offset 1 gives "|    4".
                e.Graphics.DrawString(string.Format("|{0,5}", (firstPageNumber + firstPageOffset).ToString()), fnt2, Brushes.Black, rectNum, stringFormat);
                firstPageOffset++;
            }

            // The device context must be released before the Graphics object is used again.
            IntPtr pdc = e.Graphics.GetHdc();

            // The Margins built in tsbPrint_Click hold the absolute right and bottom edges in
            // Right and Bottom, so Right - Left is the printable width. For example, on a page 850
            // wide with inLeft 50 and inRight 50, Margins is (50, 800, …) and the width is 750.
            // FormatRange renders from parviSimvolStr and returns where the next page starts.
            parviSimvolStr = Win32GDI.FormatRange(eDocument.Handle, eDocument.Text, false, pdc, e.PageBounds, new Rectangle(e.PageSettings.Margins.Left, e.PageSettings.Margins.Top, e.PageSettings.Margins.Right - e.PageSettings.Margins.Left, e.PageSettings.Margins.Bottom - e.PageSettings.Margins.Top), parviSimvolStr, eDocument.TextLength);
            e.Graphics.ReleaseHdc(pdc);

            if (parviSimvolStr < eDocument.TextLength)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
        }

        /// <summary>
        /// Prints one plain-text page, using lines prSettings.pages[currentPageNumber - 1] up to
        /// the next page's first line. currentPageNumber was already advanced by QueryPageSettings.
        /// </summary>
        protected virtual void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            // A page past the last counted page cancels the job instead of indexing past the pages
            // list.
            if (currentPageNumber > prSettings.pages.Count)
            {
                e.HasMorePages = false;
                e.Cancel = true;
                return;
            }

            float lineYPos = 0;

            float leftMargin = e.PageBounds.Left + prSettings.inLeft;
            float topMargin = e.PageBounds.Top + prSettings.inTop;
            float pageHeight = e.PageBounds.Height - prSettings.inTop - prSettings.inBottom;
            float pageWidth = e.PageBounds.Width - prSettings.inLeft - prSettings.inRight;

            string line = "";

            int totalLines = lines.Length;
            int startLine = prSettings.pages[currentPageNumber - 1];
            int endLine = currentPageNumber < prSettings.pages.Count ? prSettings.pages[currentPageNumber] : totalLines;

            // A first pass only measures the page's lines. In condensed mode a line counts as too
            // wide when half its measured width exceeds pageWidth. The warning appears once per
            // job, and any answer other than Yes cancels printing.
            for (int i = startLine; i < endLine; i++)
            {
                if (i >= totalLines)
                    break;
                // Form feeds mark page breaks in the text but are not printed.
                line = lines[i].Replace("\f", "");
                if ((kondenziran && (e.Graphics.MeasureString(line, fnt).Width / 2) > pageWidth) || (!kondenziran && e.Graphics.MeasureString(line, fnt).Width > pageWidth))
                    if (!cont)
                    {
                        cont = true;
                        if (MessageBox.Show(this, "Редът е по-дълъг от ширината на страницата!\nЖелаете ли да продължите печатането", "Печат", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                        {
                            e.HasMorePages = false;
                            e.Cancel = true;
                            break;
                        }
                    }    
            }
            if (!e.Cancel)
            {
                // Mono's PostScript graphics (the one with an empty visible clip) draws text in points whatever
                // the page unit, and clips a layout rectangle elsewhere than the text: there the hundredths of an
                // inch are scaled to points (the same graphics serves every page), and the text is not clipped to
                // its one-line rectangle.
                if (e.Graphics.VisibleClipBounds.IsEmpty)
                    e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(0.72f, 0, 0, 0.72f, 0, 0);
                // NoWrap keeps each line on its single row, and NoClip lets the text extend beyond
                // its one-line rectangle.
                StringFormat stringFormat = new StringFormat(StringFormatFlags.NoClip | StringFormatFlags.NoWrap);
                stringFormat.Alignment = StringAlignment.Near;
                stringFormat.LineAlignment = StringAlignment.Near;

                StringFormat stringFormat2 = new StringFormat(StringFormatFlags.NoClip);
                stringFormat2.Alignment = StringAlignment.Center;
                stringFormat2.LineAlignment = StringAlignment.Center;

                // header
                if (this.header != "")
                {
                    Font fnt1 = new Font(fnt.FontFamily, 8);
                    float hy = e.PageBounds.Top + 30;
                    RectangleF rectHeader = new RectangleF(leftMargin, hy, pageWidth, fnt1.GetHeight(e.Graphics));
                    e.Graphics.DrawString(this.header, fnt1, Brushes.Black, rectHeader, stringFormat2);
                }

                Font fnt2 = new Font(fnt.FontFamily, 8);

                // date
                float y = e.PageBounds.Bottom - 70;
                if (showDate)
                {
                    float x_ = e.PageBounds.Left + 50;
                    RectangleF rectDate = new RectangleF(x_, y, 150, fnt2.GetHeight(e.Graphics));
                    e.Graphics.DrawString(DateTime.Now.ToString("dd-MM-yyyyг.|"), fnt2, Brushes.Black, rectDate, stringFormat);
                }

                // footer
                if (this.footer != "")
                {
                    RectangleF rectFooter = new RectangleF(leftMargin, y, pageWidth, fnt2.GetHeight(e.Graphics));
                    e.Graphics.DrawString(this.footer, fnt2, Brushes.Black, rectFooter, stringFormat2);
                }

                // page number	
                if (this.pageNumber)
                {
                    float x_ = e.PageBounds.Right - 100;
                    RectangleF rectNum = new RectangleF(x_, y, 100, fnt2.GetHeight(e.Graphics));
                    e.Graphics.DrawString(string.Format("|{0,5}", (firstPageNumber + firstPageOffset).ToString()), fnt2, Brushes.Black, rectNum, stringFormat);
                    firstPageOffset++;
                }
                // The job continues by default. It stops when the text runs out or when toPage has
                // been drawn.
                e.HasMorePages = true;

                int i = startLine;
                // Condensed lines are drawn with raw GDI on the printer's device context, using a
                // font whose average character width is halved.
                if (kondenziran)
                {
                    IntPtr hDC = e.Graphics.GetHdc();
                    LOGFONT lf = new LOGFONT();
                    // LOGFONT heights are in device pixels, and a negative value asks for that
                    // character height. For example, 10 points at 600 dpi gives -round(10 × 600 /
                    // 72) = -83.
                    lf.lfHeight = -(int)Math.Round((fnt.Size * Win32GDI.GetDeviceCaps(hDC, (int)DeviceCap.LOGPIXELSY) / 72));
                    lf.lfFaceName = fnt.FontFamily.Name;
                    int width = (int)Math.Round(pageWidth * Win32GDI.GetDeviceCaps(hDC, (int)DeviceCap.LOGPIXELSX) / 72);
                    IntPtr hOld, hFont;
                    // A first font is created only to read its average character width through
                    // GetTextMetrics. The second font uses half that width.
                    hFont = Win32GDI.CreateFontIndirect(lf);
                    TEXTMETRIC tm = new TEXTMETRIC();
                    // hOld keeps the device context's own font, so it can be selected back before
                    // the context is released.
                    hOld = Win32GDI.SelectObject(hDC, hFont);
                    Win32GDI.GetTextMetrics(hDC, tm);
                    lf.lfWidth = (int)Math.Round((float)tm.tmAveCharWidth / 2);
                    hFont = Win32GDI.CreateFontIndirect(lf);
                    // Selecting the narrow font returns the first, measuring font, which is
                    // deleted here. The metrics are then read again, this time for the narrow
                    // font.
                    Win32GDI.DeleteObject(Win32GDI.SelectObject(hDC, hFont));
                    Win32GDI.GetTextMetrics(hDC, tm);
                    // The line pitch is the narrow font's height plus its external leading, in
                    // device units.
                    int lineHeight = tm.tmHeight + tm.tmExternalLeading;
                    while (i < endLine)
                    {
                        if (i > totalLines)
                        {
                            e.HasMorePages = false;
                            break;
                        }
                        line = lines[i].Replace("\f", "");
                        lineYPos = topMargin + (i - startLine) * lineHeight;
                        RECT rc = new RECT(new Rectangle((int)leftMargin, (int)lineYPos, width, lineHeight));
                        // The left edge is scaled to device pixels in the same way as the width
                        // above.
                        rc.Left = rc.Left * Win32GDI.GetDeviceCaps(hDC, (int)DeviceCap.LOGPIXELSX) / 72;
                        Win32GDI.DrawText(hDC, line, line.Length, rc, 0);
                        i++;
                    }

                    // The narrow font is deleted before the original font is reselected, and the
                    // context is released last.
                    Win32GDI.DeleteObject(hFont);
                    Win32GDI.SelectObject(hDC, hOld);
                    e.Graphics.ReleaseHdc(hDC);
                }
                else
                {
                    while (i < endLine)
                    {
                        if (i >= totalLines)
                        {
                            e.HasMorePages = false;
                            break;
                        }
                        line = lines[i].Replace("\f", "");
                        // Each line goes one font height below the previous one, measured from the
                        // top margin.
                        lineYPos = topMargin + (i - startLine) * fnt.GetHeight(e.Graphics);
                        RectangleF actRectangle = new RectangleF(leftMargin, lineYPos, pageWidth, fnt.GetHeight(e.Graphics));
                        e.Graphics.DrawString(line, fnt, Brushes.Black, actRectangle, stringFormat);
                        i++;
                    }
                }
                
                printedPages++;
                // Drawing the last requested page ends the job even if more pages exist.
                if (currentPageNumber == toPage)
                    e.HasMorePages = false;
            }
        }

        /// <summary>
        /// PrintDocument raises QueryPageSettings before each PrintPage. Because the counter starts
        /// at fromPage - 1, the first page drawn is fromPage.
        /// </summary>
        protected virtual void printDoc_QueryPageSettins(object sender, QueryPageSettingsEventArgs e)
        {
            currentPageNumber++;
        }

        /// <summary>
        /// Nothing happens for an empty document. Any exception while setting up or printing is
        /// shown in a message box.
        /// </summary>
        protected void tsbPrint_Click(object sender, System.EventArgs e)
        {
            if (eDocument.Text.Length < 1)
                return;
            try
            {
                FrmPrint frmPrint;
                // FrmPrint gets the current page count; its last argument is true only for plain
                // text.
                if (enTipDok == TipDokument.TD_OBIKNOVEN)
                    frmPrint = new FrmPrint(prSettings.PagesCount(eDocument.Lines), "Принтиране", true);
                else
                    frmPrint = new FrmPrint(prSettings.PagesCount(eDocument.Handle, eDocument.Text), "Принтиране", false);

                if (frmPrint.ShowDialog() == DialogResult.OK)
                {
                    fromPage = frmPrint.FromPage;
                    toPage = frmPrint.ToPage;
                    header = frmPrint.Header;
                    footer = frmPrint.Footer;
                    pageNumber = frmPrint.PageNumber;
                    firstPageNumber = frmPrint.FirstPageNumber;
                    showDate = frmPrint.ShowDate;

                    System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();
                    printDoc.DocumentName = this.Text;
                    printDoc.PrinterSettings.PrinterName = prSettings.printerName;
                    printDoc.DefaultPageSettings.Landscape = prSettings.landscape;
                    // Margins are built as (left, full width minus right, top, full height minus
                    // bottom). printLSDoc_printPage relies on this layout to get the printable
                    // rectangle.
                    printDoc.DefaultPageSettings.Margins = new Margins(prSettings.inLeft, printDoc.DefaultPageSettings.Bounds.Width - prSettings.inRight, prSettings.inTop, printDoc.DefaultPageSettings.Bounds.Height - prSettings.inBottom);
                    printDoc.BeginPrint += printDoc_BeginPrint;
                    if (enTipDok == TipDokument.TD_OBIKNOVEN)
                        printDoc.PrintPage += printDoc_PrintPage;
                    else
                        printDoc.PrintPage += printLSDoc_printPage;
                    printDoc.QueryPageSettings += printDoc_QueryPageSettins;

                    // These counters are also reset in printDoc_BeginPrint, which runs at the
                    // start of every print pass.
                    printedPages = fromPage - 1;
                    currentPageNumber = fromPage - 1;
                    cont = false;
                    firstPageOffset = 0;

                    // lines ends up referring to the control's Lines array as it stands now.
                    lines = new string[eDocument.Lines.Length];
                    lines = eDocument.Lines;

                    kondenziran = frmPrint.kondenziran;

                    printDoc.Print();
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }

        /// <summary>
        /// Same setup as printing, but the document goes to a modeless preview window inside the
        /// MDI parent. The preview can print the document more than once, so each pass starts from
        /// BeginPrint's reset.
        /// </summary>
        protected void tsbPrintPreview_Click(object sender, System.EventArgs e)
        {
            if (eDocument.Text.Length < 1)
                return;
            FrmPrint frmPrint;
            if (enTipDok == TipDokument.TD_OBIKNOVEN)
                frmPrint = new FrmPrint(prSettings.PagesCount(eDocument.Lines), "Преглед преди печат", true);
            else
                frmPrint = new FrmPrint(prSettings.PagesCount(eDocument.Handle, eDocument.Text), "Преглед преди печат", false);

            if (frmPrint.ShowDialog() == DialogResult.Cancel)
                return;

            fromPage = frmPrint.FromPage;
            toPage = frmPrint.ToPage;
            header = frmPrint.Header;
            footer = frmPrint.Footer;
            pageNumber = frmPrint.PageNumber;
            firstPageNumber = frmPrint.FirstPageNumber;
            showDate = frmPrint.ShowDate;

            kondenziran = frmPrint.kondenziran;

            System.Drawing.Printing.PrintDocument printPreviewDoc = new System.Drawing.Printing.PrintDocument();
            printPreviewDoc.DocumentName = this.Text;
            printPreviewDoc.PrinterSettings.PrinterName = prSettings.printerName;
            printPreviewDoc.DefaultPageSettings.Landscape = prSettings.landscape;
            printPreviewDoc.DefaultPageSettings.Margins = new Margins(prSettings.inLeft, printPreviewDoc.DefaultPageSettings.Bounds.Width - prSettings.inRight, prSettings.inTop, printPreviewDoc.DefaultPageSettings.Bounds.Height - prSettings.inBottom);

            if (enTipDok == TipDokument.TD_OBIKNOVEN)
                printPreviewDoc.PrintPage += printDoc_PrintPage;
            else
                printPreviewDoc.PrintPage += printLSDoc_printPage;
            printPreviewDoc.QueryPageSettings += printDoc_QueryPageSettins;
            printPreviewDoc.BeginPrint += printDoc_BeginPrint;
            // EndPrint is attached only for preview. It ends the rich text control's range
            // formatting after each pass.
            printPreviewDoc.EndPrint += printDoc_EndPrint;

            printedPages = fromPage - 1;
            currentPageNumber = fromPage - 1;
            cont = false;
            firstPageOffset = 0;

            lines = new string[eDocument.Lines.Length];
            lines = eDocument.Lines;

            PrintPreviewDialog previewDialog = new PrintPreviewDialog();
            previewDialog.MdiParent = MdiParent;
            previewDialog.Document = printPreviewDoc;
            previewDialog.Show();
        }

        /// <summary>
        /// An invalid printer cancels the job before any page is drawn.
        /// </summary>
        protected virtual void printDoc_BeginPrint(object sender, PrintEventArgs e)
        {
            if (!PrintSettings.IsPrinterValid(prSettings.printerName))
            {
                e.Cancel = true;
                return;
            }

            printedPages = fromPage - 1;
            currentPageNumber = fromPage - 1;
            cont = false;
            firstPageOffset = 0;
            // For rich text this is the first character of fromPage. The plain-text path does not
            // read it.
            parviSimvolStr = prSettings.pages[fromPage - 1];
        }

        protected virtual void printDoc_EndPrint(object sender, PrintEventArgs e)
        {
            // Tells the rich text control, through Win32GDI, that range formatting has ended.
            Win32GDI.FormatRangeDone(eDocument.Handle);
        }

        protected void tsbPrintSettings_Click(object sender, System.EventArgs e)
        {
            // After the settings dialog closes, prSettings is rebuilt, lines per page are
            // recomputed for the current font, and the status bar page count is refreshed.
            FrmPrintSettings frmPrintSettings = new FrmPrintSettings();
            frmPrintSettings.ShowDialog();

            prSettings = new PrintSettings();
            prSettings.CalcLinesPerPage(fnt);
            if (enTipDok == TipDokument.TD_OBIKNOVEN)
                ssPagesCount.Text = prSettings.PagesCount(eDocument.Lines).ToString();
            else
                ssPagesCount.Text = prSettings.PagesCount(eDocument.Handle, eDocument.Text).ToString();

            tscbShrift.SelectedIndex = tscbShrift.SelectedIndex;

            // The print button follows the validity of the printer now in prSettings.
            if (!PrintSettings.IsPrinterValid(prSettings.printerName))
            {
                tsbPrint.Enabled = false;
                return;
            }
            tsbPrint.Enabled = true;
        }

        /// <summary>
        /// For plain text, the font applies to the whole control, is saved in usrSettings, and
        /// triggers a page recount. For rich text, only the selection changes, and it keeps its own
        /// size and style where it has a single font.
        /// </summary>
        protected virtual void tscbShrift_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (bInit)
                return;

            if (tscbShrift.SelectedIndex > -1)
            {
                if (enTipDok == TipDokument.TD_OBIKNOVEN)
                {
                    fnt = new Font(tscbShrift.Text, float.Parse(tscbShriftRazmer.Text), FontStyle.Regular);
                    eDocument.Font = fnt;

                    Global.usrSettings.docFont = tscbShrift.Text;

                    prSettings.CalcLinesPerPage(fnt);
                    ssPagesCount.Text = prSettings.PagesCount(eDocument.Lines).ToString();
                    eDocument_SelectionChanged(sender, e);
                    ssEncoding.Text = enc.EncodingName;
                    return;
                }
                // SelectionFont is null when the selection mixes fonts. The size box is used then,
                // with a regular style.
                if (eDocument.SelectionFont != null)
                    eDocument.SelectionFont = new Font(tscbShrift.Text, eDocument.SelectionFont.Size, eDocument.SelectionFont.Style);
                else
                    eDocument.SelectionFont = new Font(tscbShrift.Text, float.Parse(tscbShriftRazmer.Text), FontStyle.Regular);
                CalcPages();
            }
        }

        /// <summary>
        /// Also wired to TextChanged, so a typed size applies immediately. Text that does not parse
        /// as a number is ignored.
        /// </summary>
        protected virtual void tscbShriftRazmer_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (bInit)
                return;

            float f;
            if (!float.TryParse(tscbShriftRazmer.Text, out f))
                return;

            if (enTipDok == TipDokument.TD_OBIKNOVEN)
            {
                fnt = new Font(tscbShrift.Text, f);
                eDocument.Font = fnt;

                // The size is stored as an integer, and the list items are all whole numbers.
                Global.usrSettings.docFontSize = int.Parse(tscbShriftRazmer.Text);

                prSettings.CalcLinesPerPage(fnt);
                ssPagesCount.Text = prSettings.PagesCount(eDocument.Lines).ToString();
                ssEncoding.Text = enc.EncodingName;
                return;
            }
            // In rich text the size applies only to a non-empty selection; a bare caret changes
            // nothing.
            if (eDocument.SelectedText.Length > 0)
            {
                if (eDocument.SelectionFont != null)
                    eDocument.SelectionFont = new Font(eDocument.SelectionFont.FontFamily, f, eDocument.SelectionFont.Style);
                else
                    eDocument.SelectionFont = new Font(tscbShrift.Text, f, FontStyle.Regular);
                CalcPages();
            }
        }

        protected void eDocument_TextChanged(object sender, System.EventArgs e)
        {
            if (bInit)
                return;
            // Any edit marks the document unsaved. Rich text also starts a background page
            // recount, because wrapping may have moved page breaks.
            docChanged = true;
            if (enTipDok != TipDokument.TD_OBIKNOVEN)
                CalcPages();
        }

        protected virtual void eDocument_SelectionChanged(object sender, System.EventArgs e)
        {
            if (enTipDok == TipDokument.TD_OBIKNOVEN)
            {
                // Caret position and current page are computed only below 5000 lines. Above that
                // they are blanked, although the line and page totals are still shown.
                if (eDocument.Lines.Length < 5000)
                {
                    int col = 0, line = 0;
                    int position = eDocument.SelectionStart;
                    line = eDocument.GetLineFromCharIndex(position);

                    Point pt = eDocument.GetPositionFromCharIndex(position);

                    pt.X = 0;
                    // The column is the caret's index minus the index of the character at x = 0 on
                    // the caret's row.
                    col = position - eDocument.GetCharIndexFromPosition(pt);

                    int iBrNoviStranici = 0;
                    iBrNoviStranici = eDocument.Text.Substring(0,position).Split(new char[] {'\f'}).Length - 1;

                    line -= iBrNoviStranici;

                    if (line < 0 || line > eDocument.Lines.Length)
                        return;
                    if (eDocument.Lines.Length > 0)
                    {
                        // A caret on an empty line always shows column 1.
                        if (eDocument.Lines[line] == "")
                            col = 0;
                    }
                    else
                        col = 0;

                    ssCaretPosition.Text = String.Format("{0}:{1}", ++col, ++line);
                    ssCurrentPage.Text = prSettings.CurrentPage(line).ToString();
                }
                else
                {
                    ssCaretPosition.Text = "";
                    ssCurrentPage.Text = "";
                }
                ssLinesCount.Text = eDocument.Lines.Length.ToString();
                ssPagesCount.Text = prSettings.PagesCount(eDocument.Lines).ToString();
                return;
            }

            ssLinesCount.Text = eDocument.Lines.Length.ToString();

            // For rich text, page numbers are refreshed only when no count thread is alive;
            // otherwise DoCalcPages updates the total when it finishes.
            if (calcPagesThread == null || !calcPagesThread.IsAlive)
            {
                ssCurrentPage.Text = prSettings.CurrentPageFromCharPos(eDocument.SelectionStart).ToString();
                ssPagesCount.Text = prSettings.pages.Count.ToString();
            }

            // A mixed-font selection leaves the format buttons and the font combo boxes as they
            // were.
            if (eDocument.SelectionFont == null)
                return;

            if (eDocument.SelectionFont.Bold)
                tsbBold.BackColor = SystemColors.ButtonFace;
            else
                tsbBold.BackColor = SystemColors.Control;

            if (eDocument.SelectionFont.Italic)
                tsbItalic.BackColor = SystemColors.ButtonFace;
            else
                tsbItalic.BackColor = SystemColors.Control;

            // bInit stops the combo boxes' change handlers from reapplying the font to the
            // selection while its own size and name are displayed.
            bInit = true;
            tscbShriftRazmer.Text = eDocument.SelectionFont.Size.ToString();
            tscbShrift.Text = eDocument.SelectionFont.Name;
            bInit = false;
        }

        protected void FrmDocument_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Yes saves and lets the form close once the save succeeded, No closes without saving,
            // and Cancel keeps the form open.
            if (docChanged)
            {
                DialogResult response;
                response = MessageBox.Show("Документът " + Text + " не е запазен.\nЖелаете ли да го запазите?", "Запазване", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                if (response == DialogResult.Yes)
                {
                    if (fileName != "")
                        SaveFile();
                    else
                    {
                        SaveAsFile();
                    }
                    // The form closes only if the save cleared docChanged. A failed or cancelled
                    // save keeps it open.
                    e.Cancel = docChanged;
                    return;
                }
                if (response == DialogResult.Cancel)
                    e.Cancel = true;
            }
        }

        protected void smUndo_Click(object sender, System.EventArgs e)
        {
            eDocument.Undo();
        }

        protected void tsmRedo_Click(object sender, System.EventArgs e)
        {
            eDocument.Redo();
        }

        protected void tsmCut_Click(object sender, System.EventArgs e)
        {
            eDocument.Cut();
        }

        protected void tsmCopy_Click(object sender, System.EventArgs e)
        {
            eDocument.Copy();
        }

        protected void tsmPaste_Click(object sender, System.EventArgs e)
        {
            eDocument.Paste();
        }

        protected void tsmDelete_Click(object sender, System.EventArgs e)
        {
            // Replacing the selection with an empty string deletes it without touching the
            // clipboard.
            eDocument.SelectedText = "";
        }

        /// <summary>
        /// Intentionally empty here; derived forms can override it.
        /// </summary>
        protected virtual void tsmIzborPole_Click(object sender, System.EventArgs e)
        {
        }

        protected void tsmSelectAll_Click(object sender, System.EventArgs e)
        {
            eDocument.SelectAll();
        }

        private void tsmNovaStranica_Click(object sender, EventArgs e)
        {
            if (enTipDok == TipDokument.TD_OBIKNOVEN)
            {
                // In plain text a page break is a form feed character, which the printer and the
                // page counters look for.
                eDocument.SelectedText = "\f";
            }
            else
            {
                int pos = eDocument.SelectionStart;
                // A marker is typed in and then replaced in the RTF by the \page control word. Any
                // other "<-NEW_PAGE->" in the text would be replaced too. Reassigning Rtf resets
                // the caret, so the saved position is restored after the pages are recounted.
                eDocument.SelectedText = "<-NEW_PAGE->";
                eDocument.Rtf = eDocument.Rtf.Replace("<-NEW_PAGE->", "\\page ");
                CalcPages();
                eDocument.SelectionStart = pos;
            }
            docChanged = true;
        }

        protected void menuPopUp_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Items are looked up by name, so these names must match the Name values set in the
            // designer.
            menuPopUp.Items["tsmUndo"].Enabled = eDocument.CanUndo;
            menuPopUp.Items["tsmRedo"].Enabled = eDocument.CanRedo;
            menuPopUp.Items["tsmCut"].Enabled = menuPopUp.Items["tsmCopy"].Enabled = menuPopUp.Items["tsmDelete"].Enabled = eDocument.SelectionLength > 0;
            // Paste is enabled only when the clipboard holds plain text.
            menuPopUp.Items["tsmPaste"].Enabled = eDocument.CanPaste(DataFormats.GetFormat(DataFormats.Text));
        }

        private void tsbExpExcel_Click(object sender, EventArgs e)
        {
            // The export dialog receives the control's current lines.
            FrmExpExcel frmExpExcel = new FrmExpExcel(eDocument.Lines);
            frmExpExcel.ShowDialog(this);
        }

        private void tsbFind_Click(object sender, EventArgs e)
        {
            if (tseFind.Text.Length > 0)
            {
                // The search runs forward from the end of the current selection, is
                // case-sensitive, and does not wrap. For example, in "abcabc" with "abc" selected
                // at 0, the next match found is at 3.
                int fi = eDocument.Text.IndexOf(tseFind.Text, eDocument.SelectionStart + eDocument.SelectionLength);
                if (fi >= 0 && eDocument.SelectionStart + tseFind.Text.Length < eDocument.Text.Length)
                {
                    eDocument.SelectionStart = fi;
                    eDocument.SelectionLength = tseFind.Text.Length;
                }
            }
        }

        private void FrmDocument_KeyDown(object sender, KeyEventArgs e)
        {
            // F3 repeats the search. The designer sets KeyPreview, so the form sees the key before
            // the editor does.
            if (e.KeyCode == Keys.F3 && tseFind.Text.Length > 0)
                tsbFind_Click(sender, e);
        }

        private void tseFind_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter in the search box runs the search.
            if (e.KeyCode == Keys.Return && tseFind.Text.Length > 0)
                tsbFind_Click(sender, e);
        }

        /// <summary>
        /// Toggles bold on the selection and shades the button to match; a mixed-font selection is
        /// left alone. Italic and underline below work the same way.
        /// </summary>
        protected virtual void tsbBold_Click(object sender, EventArgs e)
        {
            if (eDocument.SelectionFont == null)
                return;

            FontStyle fStyle;
            if (!eDocument.SelectionFont.Bold)
            {
                tsbBold.BackColor = SystemColors.ButtonFace;
                fStyle = eDocument.SelectionFont.Style;
                fStyle |= FontStyle.Bold;
                // The new font keeps the selection's family, size and other style bits; only Bold
                // is added or removed.
                eDocument.SelectionFont = new Font(eDocument.SelectionFont, fStyle);
            }
            else
            {
                tsbBold.BackColor = SystemColors.Control;
                fStyle = eDocument.SelectionFont.Style;
                fStyle &= ~FontStyle.Bold;
                eDocument.SelectionFont = new Font(eDocument.SelectionFont, fStyle);
            }
        }

        protected virtual void tsbItalic_Click(object sender, EventArgs e)
        {
            if (eDocument.SelectionFont == null)
                return;

            FontStyle fStyle;
            if (!eDocument.SelectionFont.Italic)
            {
                tsbItalic.BackColor = SystemColors.ButtonFace;
                fStyle = eDocument.SelectionFont.Style;
                fStyle |= FontStyle.Italic;
                eDocument.SelectionFont = new Font(eDocument.SelectionFont, fStyle);
            }
            else
            {
                tsbItalic.BackColor = SystemColors.Control;
                fStyle = eDocument.SelectionFont.Style;
                fStyle &= ~FontStyle.Italic;
                eDocument.SelectionFont = new Font(eDocument.SelectionFont, fStyle);
            }
        }

        private void tsbUnderline_Click(object sender, EventArgs e)
        {
            if (eDocument.SelectionFont == null)
                return;

            FontStyle fStyle;
            if (!eDocument.SelectionFont.Underline)
            {
                tsbUnderline.BackColor = SystemColors.ButtonFace;
                fStyle = eDocument.SelectionFont.Style;
                fStyle |= FontStyle.Underline;
                eDocument.SelectionFont = new Font(eDocument.SelectionFont, fStyle);
            }
            else
            {
                tsbUnderline.BackColor = SystemColors.Control;
                fStyle = eDocument.SelectionFont.Style;
                fStyle &= ~FontStyle.Underline;
                eDocument.SelectionFont = new Font(eDocument.SelectionFont, fStyle);
            }
        }

        /// <summary>
        /// Alignment applies to the paragraphs the selection touches.
        /// </summary>
        private void tsbAlignLeft_Click(object sender, EventArgs e)
        {
            eDocument.SelectionAlignment = HorizontalAlignment.Left;
        }

        private void tsbAlignCenter_Click(object sender, EventArgs e)
        {
            eDocument.SelectionAlignment = HorizontalAlignment.Center;
        }

        private void tsbAlignRight_Click(object sender, EventArgs e)
        {
            eDocument.SelectionAlignment = HorizontalAlignment.Right;
        }

        private void tsbColor_Click(object sender, EventArgs e)
        {
            // The colour applies only when the colour dialog returns OK.
            if (dlgColor.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                return;
            eDocument.SelectionColor = dlgColor.Color;
        }

        /// <summary>
        /// A request that arrives while a count is running is dropped. The next text change or
        /// formatting step starts a new count.
        /// </summary>
        protected void CalcPages()
        {
            if (calcPagesThread != null && calcPagesThread.IsAlive)
                return;
            // The text is copied to the volatile field before the thread starts, and the control
            // handle is passed as the thread argument.
            rtbText = eDocument.Text;
            calcPagesThread = new Thread(DoCalcPages);
            calcPagesThread.Start(eDocument.Handle);
        }

        /// <summary>
        /// The whole count runs inside Invoke, so the UI thread does the work while this thread
        /// waits. An InvalidOperationException from Invoke, for example when the form's window is
        /// gone, is swallowed.
        /// </summary>
        protected void DoCalcPages(object richTB)
        {
            IntPtr rtbHandle = (IntPtr)richTB;
            try
            {
                Invoke((MethodInvoker)delegate
                {
                    prSettings.PagesCount(rtbHandle, rtbText);
                    ssPagesCount.Text = prSettings.pages.Count.ToString();
                });
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Snaps the child window to one half of the MDI client when it is dragged so that the
        /// cursor is within 10 pixels of the left or right edge.
        /// </summary>
        private void FrmDocument_LocationChanged(object sender, EventArgs e)
        {
            if (MdiParent == null)
                return;
            MdiClient mc = null;
            // The MDI client is found among the parent's controls; the last one found is used.
            foreach (Control ctrl in MdiParent.Controls)
            {
                if (ctrl is MdiClient)
                    mc = (MdiClient)ctrl;
            }

            Point p = MdiParent.PointToClient(Cursor.Position);

            if (p.X < 10)
            {
                Location = new Point(0, 0);
                // The width is half of the client minus a scroll bar. For example, a client 1000
                // wide with a 17-pixel scroll bar gives 983 / 2 = 491.
                Size = new Size((mc.Width - SystemInformation.VerticalScrollBarWidth) / 2, mc.Height - SystemInformation.HorizontalScrollBarHeight - 5);
            }
            // With the same figures, the right snap happens past x = 973 and places the window at
            // x = 491.
            if (MdiParent.PointToClient(Cursor.Position).X > mc.Width - SystemInformation.VerticalScrollBarWidth - 10)
            {
                Location = new Point((mc.Width - SystemInformation.VerticalScrollBarWidth) / 2, 0);
                Size = new Size((mc.Width - SystemInformation.VerticalScrollBarWidth) / 2, mc.Height - SystemInformation.HorizontalScrollBarHeight - 5);
            }
        }
    }
}
