/*
 * Tests that drive FrmDocument, FrmPrint, FrmPrintSettings, FrmDocPreview, FrmExpExcel and
 * PrintSettings on the shared CUPS printer of the "Pechat" collection. Each test object gets its
 * own temporary folder, fresh user settings under its own XDG_CONFIG_HOME, and currentPrinter
 * "no"; Dispose closes the forms collected in forms and puts the environment and settings back.
 * Modal dialogs are answered through WhenShown, a WinForms timer armed before the click that opens
 * them, because that click blocks until the dialog closes. Output is checked two ways: preview
 * pages rendered to images and scanned for dark pixels by Ink, and the printed PostScript split by
 * PrintedPages and searched for text and clip boxes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;
using Zaplati.Pechat;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.PechatTests
{
    /// <summary>
    /// Documents opened in FrmDocument, previewed and printed the way its tool bar does it, with the CUPS printer
    /// of <see cref="CupsPrinter"/>. The user's settings are the common ones (ZPUsrSettings(true, "")), with a
    /// font that the machine has.
    /// </summary>
    [Collection("Pechat")]
    public class PechatTests : IDisposable
    {
        /// <summary>
        /// The collection fixture, shared by every test in "Pechat"; the constructor deletes its
        /// output file so that TakePrinted sees only this test's job.
        /// </summary>
        readonly CupsPrinter printer;
        readonly string folder;
        /// <summary>
        /// Every form a test opens, previews included, so that Dispose can free them even when an
        /// assertion fails halfway.
        /// </summary>
        readonly List<Form> forms = new List<Form>();
        /// <summary>
        /// Read by the field initializer, before the constructor changes it, so that Dispose can
        /// restore the value the process had; restoring null removes the variable again.
        /// </summary>
        readonly string xdgConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        /// <summary>
        /// Captured before the constructor replaces Global.usrSettings, and put back in Dispose so
        /// later tests see the original object.
        /// </summary>
        readonly ZPUsrSettings usrSettings = Global.usrSettings;

        public PechatTests(CupsPrinter printer)
        {
            this.printer = printer;
            // The "N" format gives 32 hex digits without hyphens, so each test object gets a fresh
            // folder name.
            folder = Path.Combine(Path.GetTempPath(), "zaplati-pechat-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            if (File.Exists(printer.OutputFile))
                File.Delete(printer.OutputFile);
            // Mono's hover timer fails on a window that is gone; the pointer is kept off the forms.
            Cursor.Position = new Point(Screen.PrimaryScreen.Bounds.Width - 1, Screen.PrimaryScreen.Bounds.Height - 1);

            // Each test starts from settings of its own (ApplicationData is XDG_CONFIG_HOME under Mono).
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(folder, "config"));
            // Built only after XDG_CONFIG_HOME points into this test's folder, so anything it
            // reads or writes under ApplicationData stays with this test.
            Global.usrSettings = new ZPUsrSettings(true, "");
            // The later assertions depend on this font and these margins. 20 mm is 78 hundredths
            // of an inch (20 / 25.4 × 100) and 57 points (20 / 25.4 × 72). pageOrientation false
            // is portrait: the settings test sets it to true through rbHorizontal and then expects
            // Landscape.
            Global.usrSettings.docFont = "DejaVu Sans Mono";
            Global.usrSettings.docFontSize = 10;
            Global.usrSettings.pageLeftMargin = 20;
            Global.usrSettings.pageRightMargin = 20;
            Global.usrSettings.pageTopMargin = 20;
            Global.usrSettings.pageBottomMargin = 20;
            Global.usrSettings.pageOrientation = false;
            // As MainForm leaves it when the saved printer is not installed.
            Global.appSettings.currentPrinter = "no";
        }

        public void Dispose()
        {
            // A form may already be disposed, for example after it was closed, so only live ones
            // are disposed.
            foreach (Form f in forms)
                if (!f.IsDisposed)
                    f.Dispose();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdgConfig);
            Global.usrSettings = usrSettings;
            // Only an IOException is ignored, so an undeletable folder does not fail the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        // ---- helpers ----

        string TextFile(int lines)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 1; i <= lines; i++)
                sb.Append("Ред " + i + " от ведомостта, заплата " + (i * 100) + " лв.\r\n");
            string path = Path.Combine(folder, "spravka.ref");
            // Written in Windows-1251, matching the encoding that the tests pass to FrmDocument.
            File.WriteAllText(path, sb.ToString(), Encoding.GetEncoding(1251));
            return path;
        }

        string RtfFile(int paragraphs)
        {
            // The RTF header declares code page 1251 and the same monospaced font as the settings.
            // The paragraph text is given as \'hh escapes, so the file itself is pure ASCII.
            StringBuilder sb = new StringBuilder("{\\rtf1\\ansi\\ansicpg1251\\deff0{\\fonttbl{\\f0\\fmodern DejaVu Sans Mono;}}\\f0\\fs20 ");
            for (int i = 1; i <= paragraphs; i++)
                sb.Append("\\'c4\\'ee\\'ea\\'f3\\'ec\\'e5\\'ed\\'f2 " + i + ": \\'f1\\'eb\\'f3\\'e6\\'e8\\'f2\\'e5\\'eb\\'ff\\'f2 \\'ef\\'ee\\'eb\\'f3\\'f7\\'e0\\'e2\\'e0 \\'e7\\'e0\\'ef\\'eb\\'e0\\'f2\\'e0 \\'e7\\'e0 \\'ec\\'e5\\'f1\\'e5\\'f6\\'e0.\\par ");
            sb.Append("}");
            string path = Path.Combine(folder, "dokument.dok");
            // ASCII is enough, because every non-ASCII character is escaped in the RTF source.
            File.WriteAllText(path, sb.ToString(), Encoding.ASCII);
            return path;
        }

        FrmDocument Open(FrmDocument frm)
        {
            // The form is registered before Show, so Dispose still frees it if showing it throws.
            forms.Add(frm);
            frm.Show();
            return frm;
        }

        static T Field<T>(object o, string name)
        {
            // Walks up the base types because GetField does not return private fields declared on
            // a base class. The exception names the runtime type when no class in the chain has
            // the field.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        static void Click(object o, string handler)
        {
            try
            {
                // Calls a tool-bar handler by name with a null sender, as a click would.
                // Unwrapping TargetInvocationException makes the test report the handler's own
                // exception instead of the reflection wrapper.
                typeof(FrmDocument).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .Invoke(o, new object[] { null, EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        static string Status(FrmDocument frm, string label)
        {
            // Looks the label up by its name key in the status strip's items.
            return ((ToolStripStatusLabel)Field<StatusStrip>(frm, "statusStrip").Items[label]).Text;
        }

        /// <summary>Runs what the user does in the next modal dialog of type T once it shows.</summary>
        static void WhenShown<T>(Action<T> user) where T : Form
        {
            // A WinForms timer ticks from the message loop, and that loop keeps running inside a
            // modal dialog's ShowDialog. So the action runs while the click that opened the dialog
            // is still blocked. The helper must therefore be called before that click.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    T dlg = f as T;
                    if (dlg != null && dlg.Visible)
                    {
                        // Stopped and disposed before the user action, so that dialogs opened by
                        // that action cannot trigger it a second time.
                        timer.Stop();
                        timer.Dispose();
                        user(dlg);
                        return;
                    }
                }
            };
            timer.Start();
        }

        static T Control<T>(Form f, string name) where T : Control
        {
            // Find searches nested containers; a missing name throws on [0].
            return (T)f.Controls.Find(name, true)[0];
        }

        /// <summary>
        /// The tests expect the preview still to be open after its click handler returns; this
        /// returns null when no preview is open.
        /// </summary>
        static PrintPreviewDialog OpenPreview()
        {
            foreach (Form f in Application.OpenForms)
                if (f is PrintPreviewDialog)
                    return (PrintPreviewDialog)f;
            return null;
        }

        /// <summary>The pages of a document as the preview draws them.</summary>
        static Image[] PreviewPages(PrintDocument doc)
        {
            // Prints the document again through a PreviewPrintController, which draws each page
            // into an Image instead of sending it to a printer. Using preview.Document keeps the
            // preview's own page setup, so the array length is the page count.
            PreviewPrintController pc = new PreviewPrintController();
            doc.PrintController = pc;
            doc.Print();
            PreviewPageInfo[] info = pc.GetPreviewPageInfo();
            Image[] pages = new Image[info.Length];
            for (int i = 0; i < info.Length; i++)
                pages[i] = info[i].Image;
            return pages;
        }

        /// <summary>Dark pixels of a page and the left- and topmost of them.</summary>
        static int Ink(Image page, out int left, out int top)
        {
            // Copies the page to a 32-bit ARGB bitmap and counts the pixels that are mostly opaque
            // with R, G and B all below 128. The tests compare left and top with hundredths of an
            // inch. On a page without ink both stay at int.MaxValue.
            Bitmap bmp = new Bitmap(page);
            left = int.MaxValue;
            top = int.MaxValue;
            int count = 0;
            BitmapData data = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // Stride is the byte length of a row, so each row holds Stride / 4 pixels, and pixel
            // (x, y) sits at y × Stride / 4 + x.
            int[] px = new int[data.Stride / 4 * bmp.Height];
            System.Runtime.InteropServices.Marshal.Copy(data.Scan0, px, 0, px.Length);
            // The bits are unlocked right after copying; the loop reads only the managed array.
            bmp.UnlockBits(data);
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                {
                    // FromArgb(int) unpacks alpha, red, green and blue from the packed 32-bit
                    // value of a Format32bppArgb pixel.
                    Color c = Color.FromArgb(px[y * data.Stride / 4 + x]);
                    if (c.A > 128 && c.R < 128 && c.G < 128 && c.B < 128)
                    {
                        count++;
                        left = Math.Min(left, x);
                        top = Math.Min(top, y);
                    }
                }
            return count;
        }

        /// <summary>The pages of a printed PostScript file, each with whether it shows any text.</summary>
        static bool[] PrintedPages(string ps)
        {
            // Splits the PostScript at each "%%Page: " comment that starts a line. Piece 0 is the
            // prolog, so "prolog %%Page: 1 … %%Page: 2 …" gives three pieces and two page flags,
            // and a file with no page comment gives an empty array.
            string[] pages = Regex.Split(ps, @"^%%Page: ", RegexOptions.Multiline);
            bool[] text = new bool[pages.Length - 1];
            for (int i = 1; i < pages.Length; i++)
                text[i - 1] = Regex.IsMatch(pages[i], @"\]\s*TJ|\)\s*Tj|>\s*Tj");
            return text;
        }

        // ---- the jobs ----

        [Fact]
        public void AReportOpensInTheDocumentFormAndItsPreviewShowsEveryPage()
        {
            FrmDocument frm = Open(new FrmDocument(TextFile(150), Encoding.GetEncoding(1251)));

            // No printer was saved, so the form takes the default one and remembers it.
            Assert.Equal(CupsPrinter.Name, Global.appSettings.currentPrinter);
            Assert.True(Field<ToolStripButton>(frm, "tsbPrint").Enabled);
            // The status bar counts the empty line after the file's final CRLF.
            Assert.Equal("151", Status(frm, "ssLinesCount"));
            int pages = int.Parse(Status(frm, "ssPagesCount"));
            // More than one page, so that the check of every page below covers page breaks.
            Assert.True(pages > 1);

            // Armed before the click, because the preview opens only after the Print button of
            // FrmPrint is pressed.
            WhenShown<FrmPrint>(dlg => Control<Button>(dlg, "bPrint").PerformClick());
            Click(frm, "tsbPrintPreview_Click");
            PrintPreviewDialog preview = OpenPreview();
            Assert.NotNull(preview);
            forms.Add(preview);

            Image[] shown = PreviewPages(preview.Document);
            Assert.Equal(pages, shown.Length);
            foreach (Image page in shown)
            {
                int left, top;
                // More than 1000 dark pixels on every page, so no page comes out blank.
                Assert.True(Ink(page, out left, out top) > 1000);
                // Text starts at the 20 mm margins: 78 hundredths of an inch from the page's edge.
                Assert.InRange(left, 70, 100);
                Assert.InRange(top, 70, 100);
            }
        }

        [Fact]
        public void ACondensedReportIsPrintedPageForPage()
        {
            FrmDocument frm = Open(new FrmDocument(TextFile(150), Encoding.GetEncoding(1251)));
            int pages = int.Parse(Status(frm, "ssPagesCount"));

            WhenShown<FrmPrint>(dlg =>
            {
                Control<CheckBox>(dlg, "ckbKondenziran").Checked = true;
                Control<Button>(dlg, "bPrint").PerformClick();
            });
            // TakePrinted polls every 100 ms, up to 300 times, for a file that ends with %%EOF.
            Click(frm, "tsbPrint_Click");

            // Condensed lines go through Win32GDI (CreateFontIndirect, GetTextMetrics, DrawText).
            bool[] printed = PrintedPages(printer.TakePrinted());
            // One printed page for each page in the status bar, and every printed page shows text.
            Assert.Equal(pages, printed.Length);
            Assert.All(printed, Assert.True);
        }

        [Fact]
        public void AReportIsPrintedFromThePrintFormWithItsHeaderAndPageNumbers()
        {
            FrmDocument frm = Open(new FrmDocument(TextFile(150), Encoding.GetEncoding(1251)));
            int pages = int.Parse(Status(frm, "ssPagesCount"));

            WhenShown<FrmPrint>(dlg =>
            {
                Control<CheckBox>(dlg, "ckbHeader").Checked = true;
                Control<TextBox>(dlg, "eHeader").Text = "Ведомост за заплати";
                Control<CheckBox>(dlg, "ckbFooter").Checked = true;
                Control<CheckBox>(dlg, "ckbPageNumber").Checked = true;
                Control<CheckBox>(dlg, "ckbData").Checked = false;
                Control<CheckBox>(dlg, "ckbDrugo").Checked = false;
                Control<Button>(dlg, "bPrint").PerformClick();
            });
            Click(frm, "tsbPrint_Click");

            string ps = printer.TakePrinted();
            bool[] printed = PrintedPages(ps);
            Assert.Equal(pages, printed.Length);
            Assert.All(printed, Assert.True);
            // What each page inks (cairo's box of it, in points from the A4's lower left corner, 595 x 842):
            // from the 20 mm (57 pt) left margin, up to the header 30 hundredths of an inch (22 pt) below the
            // top edge and down to the page number 70 hundredths (50 pt) above the bottom edge.
            MatchCollection boxes = Regex.Matches(ps, @"%%EndPageSetup\s+q (\d+) (\d+) \d+ (\d+) rectclip");
            Assert.Equal(pages, boxes.Count);
            foreach (Match box in boxes)
            {
                int left = int.Parse(box.Groups[1].Value), bottom = int.Parse(box.Groups[2].Value);
                Assert.InRange(left, 55, 60);
                // Distance from the top edge: for example, bottom 40 and height 780 give 842 − 40
                // − 780 = 22 points, within 15–25.
                Assert.InRange(842 - bottom - int.Parse(box.Groups[3].Value), 15, 25);
                Assert.InRange(bottom, 35, 50);
            }
        }

        [Fact]
        public void ARichTextDocumentIsPreviewedAndPrintedToAFile()
        {
            // The third argument opens the file as rich text, and the formatting tool bar shows
            // for it.
            FrmDocument frm = Open(new FrmDocument(RtfFile(120), Encoding.GetEncoding(1251), true));
            Assert.True(Field<ToolStrip>(frm, "tsFormat").Visible);
            // The pages are counted by Win32GDI.FormatRange on the printer's measurement graphics.
            int pages = int.Parse(Status(frm, "ssPagesCount"));
            Assert.True(pages > 1);

            WhenShown<FrmPrint>(dlg => Control<Button>(dlg, "bPrint").PerformClick());
            Click(frm, "tsbPrintPreview_Click");
            PrintPreviewDialog preview = OpenPreview();
            Assert.NotNull(preview);
            forms.Add(preview);
            Image[] shown = PreviewPages(preview.Document);
            Assert.True(shown.Length > 1);
            int left, top;
            Assert.All(shown, page => Assert.True(Ink(page, out left, out top) > 1000));

            // Every print opens FrmPrint again, so a second answer is armed for this click.
            WhenShown<FrmPrint>(dlg => Control<Button>(dlg, "bPrint").PerformClick());
            Click(frm, "tsbPrint_Click");
            bool[] printed = PrintedPages(printer.TakePrinted());
            // The pages counted through FormatRange match the pages sent to the printer.
            Assert.Equal(pages, printed.Length);
            Assert.All(printed, Assert.True);
        }

        [Fact]
        public void PageSettingsAreKeptForTheNextDocument()
        {
            FrmDocument first = Open(new FrmDocument(TextFile(40), Encoding.GetEncoding(1251)));
            WhenShown<FrmPrintSettings>(dlg =>
            {
                // 45 mm left margin and landscape; Apply stores them in Global.usrSettings, and
                // Close then dismisses the dialog.
                Control<NumericUpDown>(dlg, "eLeft").Value = 45;
                Control<RadioButton>(dlg, "rbHorizontal").Checked = true;
                Control<Button>(dlg, "bApply").PerformClick();
                Control<Button>(dlg, "bClose").PerformClick();
            });
            Click(first, "tsbPrintSettings_Click");

            Assert.Equal(45, Global.usrSettings.pageLeftMargin);
            Assert.True(Global.usrSettings.pageOrientation);
            // Changing the page settings leaves the chosen printer as it was.
            Assert.Equal(CupsPrinter.Name, Global.appSettings.currentPrinter);

            FrmDocument next = Open(new FrmDocument(TextFile(40), Encoding.GetEncoding(1251)));
            WhenShown<FrmPrint>(dlg => Control<Button>(dlg, "bPrint").PerformClick());
            Click(next, "tsbPrintPreview_Click");
            PrintPreviewDialog preview = OpenPreview();
            forms.Add(preview);
            // The next document takes its orientation from the global settings, not from the first
            // form.
            Assert.True(preview.Document.DefaultPageSettings.Landscape);
            Image page = PreviewPages(preview.Document)[0];
            int left, top;
            // Only the leftmost dark pixel matters here; the pixel count is discarded.
            Ink(page, out left, out top);
            // 45 mm is 177 hundredths of an inch.
            Assert.InRange(left, 170, 200);
        }

        [Fact]
        public void ThePrintDialogRemembersTheLastHeaderAndFooter()
        {
            // The first argument becomes ToPage (7), with FromPage at 1, as the assertions below
            // show.
            FrmPrint dlg = new FrmPrint(7, "Принтиране", true);
            forms.Add(dlg);
            WhenShown<FrmPrint>(d =>
            {
                Control<CheckBox>(d, "ckbHeader").Checked = true;
                Control<TextBox>(d, "eHeader").Text = "Ведомост за заплати 03.2026";
                Control<CheckBox>(d, "ckbFooter").Checked = true;
                Control<CheckBox>(d, "ckbPageNumber").Checked = true;
                Control<NumericUpDown>(d, "eFirstPageNumber").Value = 5;
                Control<Button>(d, "bPrint").PerformClick();
            });
            // The Print button closes the dialog with OK, and its properties then hold the entered
            // values.
            Assert.Equal(DialogResult.OK, dlg.ShowDialog());
            Assert.Equal("Ведомост за заплати 03.2026", dlg.Header);
            Assert.True(dlg.PageNumber);
            Assert.Equal(5, dlg.FirstPageNumber);
            Assert.Equal(1, dlg.FromPage);
            Assert.Equal(7, dlg.ToPage);

            // A new dialog that is cancelled right away still shows the previous header, page
            // numbering and first page number, so these are loaded when it opens.
            FrmPrint again = new FrmPrint(3, "Принтиране", true);
            forms.Add(again);
            WhenShown<FrmPrint>(d => Control<Button>(d, "bCancel").PerformClick());
            again.ShowDialog();
            Assert.True(Control<CheckBox>(again, "ckbHeader").Checked);
            Assert.Equal("Ведомост за заплати 03.2026", Control<TextBox>(again, "eHeader").Text);
            Assert.True(Control<CheckBox>(again, "ckbPageNumber").Checked);
            Assert.Equal(5, (int)Control<NumericUpDown>(again, "eFirstPageNumber").Value);
        }

        [Fact]
        public void APageBreakInsertedBeforeAWordKeepsTheWord()
        {
            string path = Path.Combine(folder, "pismo.dok");
            File.WriteAllText(path, "{\\rtf1\\ansi\\ansicpg1251\\deff0{\\fonttbl{\\f0\\fmodern DejaVu Sans Mono;}}\\f0\\fs20 Zaplata za mart\\par }", Encoding.ASCII);
            FrmDocument frm = Open(new FrmDocument(path, Encoding.GetEncoding(1251), true));
            RichTextBox doc = Field<RichTextBox>(frm, "eDocument");
            // The first lowercase "za" in "Zaplata za mart" is at index 8, the start of the word,
            // because "Zaplata" begins with a capital Z.
            doc.SelectionStart = doc.Text.IndexOf("za");
            doc.SelectionLength = 0;
            Click(frm, "tsmNovaStranica_Click");
            // The page break goes in before the caret, so the word after it stays whole.
            Assert.Contains("za mart", doc.Text);
        }

        [Fact]
        public void AChangedDocumentStaysOpenWhenItsSaveOnClosingIsCancelled()
        {
            // A new empty document whose text is then changed, so that closing it asks to save.
            FrmDocument frm = Open(new FrmDocument());
            Field<RichTextBox>(frm, "eDocument").Text = "Заплата за март";
            // "Save?" is answered Yes, the Save As dialog Cancel.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // A snapshot of the open forms, because setting DialogResult closes forms and
                // changes Application.OpenForms during the loop. On every tick, each visible modal
                // form is answered: Mono's MessageBoxForm with Yes, anything else with Cancel.
                Form[] open = new Form[Application.OpenForms.Count];
                ((System.Collections.ICollection)Application.OpenForms).CopyTo(open, 0);
                foreach (Form f in open)
                    if (f.Modal && f.Visible)
                        f.DialogResult = f.GetType().Name == "MessageBoxForm" ? DialogResult.Yes : DialogResult.Cancel;
            };
            timer.Start();
            // Close runs the closing handler synchronously; the timer answers its dialogs from
            // their nested message loops.
            frm.Close();
            timer.Dispose();
            // Cancelling the Save As dialog cancels the close, so the form stays open.
            Assert.False(frm.IsDisposed);
            Assert.True(frm.Visible);
        }

        [Fact]
        public void AnRtfFileIsOpenedWithTheCodePageOfItsHeader()
        {
            string path = Path.Combine(folder, "pismo.rtf");
            // Here the code page value ends at a backslash; the next file covers a space.
            File.WriteAllText(path, "{\\rtf1\\ansi\\ansicpg866\\deff0 text\\par }", Encoding.ASCII);
            using (FrmDocPreview dlg = new FrmDocPreview(path))
            {
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.True(dlg.RTF);
                Assert.Equal(866, dlg.enc.CodePage);
            }
            // The code page may end with a space instead of a backslash.
            File.WriteAllText(path, "{\\rtf1\\ansi\\ansicpg1251 \\deff0 text\\par }", Encoding.ASCII);
            using (FrmDocPreview dlg = new FrmDocPreview(path))
            {
                Assert.Equal(DialogResult.OK, dlg.ShowDialog());
                Assert.Equal(1251, dlg.enc.CodePage);
            }
        }

        [Fact]
        public void AnExportToExcelCutsLinesAtASeparatorOfTwoCharacters()
        {
            // The separator ";;" is two characters long, so the line splits into three fields and
            // the names contain no stray ";".
            using (FrmExpExcel frm = new FrmExpExcel(new[] { "Иван Петров;;1250.00;;март" }))
            {
                Field<CheckBox>(frm, "ckbTab").Checked = false;
                Field<TextBox>(frm, "eSimvol").Text = ";;";
                // The private splitter is called directly, without showing the form.
                typeof(FrmExpExcel).GetMethod("RazdeliPoSimvol", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, null);
                Assert.Equal(new List<string> { "Иван Петров", "1250.00", "март" }, frm.lstData[0]);
            }
        }

        [Fact]
        public void AnExportToExcelCutsShownLinesAtTabs()
        {
            using (FrmExpExcel frm = new FrmExpExcel(new[] { "Иван Петров\t1250.00\tмарт" }))
            {
                frm.Show();
                // With ckbTab checked the line is split at tabs, and the separator box is not set.
                Field<CheckBox>(frm, "ckbTab").Checked = true;
                typeof(FrmExpExcel).GetMethod("RazdeliPoSimvol", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, null);
                Assert.Equal(new List<string> { "Иван Петров", "1250.00", "март" }, frm.lstData[0]);
            }
        }

        // ---- rules of PrintSettings ----

        [Fact]
        public void AFormFeedEndsItsPageButNoEmptyPageFollowsTheLast()
        {
            PrintSettings ps = new PrintSettings();
            // Lines per page follow from the font and the page. More than 12 lines fit, so the
            // only page breaks here come from the form feeds.
            ps.CalcLinesPerPage(new Font("DejaVu Sans Mono", 10));
            Assert.True(ps.LinesPerPage > 12);

            string[] lines = new string[12];
            for (int i = 0; i < lines.Length; i++)
                lines[i] = "ред " + i;
            lines[4] = "край на първата страница\f";
            lines[11] = "край\f";
            // The form feed on index 4 ends page 1. The one on the last line adds no empty page,
            // so there are 2 pages.
            Assert.Equal(2, ps.PagesCount(lines));
            // pages holds the 0-based first line of each page.
            Assert.Equal(new List<int> { 0, 5 }, ps.pages);
            // CurrentPage takes the 1-based line of the caret.
            Assert.Equal(1, ps.CurrentPage(5));
            Assert.Equal(2, ps.CurrentPage(6));
            Assert.Equal(2, ps.CurrentPage(12));
        }

        [Fact]
        public void APageHoldsAsManyLinesAsFitAlsoAfterAFormFeed()
        {
            PrintSettings ps = new PrintSettings();
            ps.CalcLinesPerPage(new Font("DejaVu Sans Mono", 10));
            int perPage = ps.LinesPerPage;

            string[] lines = new string[2 * perPage];
            for (int i = 0; i < lines.Length; i++)
                lines[i] = "ред " + i;
            Assert.Equal(2, ps.PagesCount(lines));
            Assert.Equal(new List<int> { 0, perPage }, ps.pages);

            // A form feed alone on the first line, then one full page.
            lines = new string[perPage + 1];
            // A form feed on the first line ends page 1 after that one line. The remaining perPage
            // lines all fit on page 2, so the pages start at 0 and 1.
            lines[0] = "\f";
            for (int i = 1; i < lines.Length; i++)
                lines[i] = "ред " + i;
            Assert.Equal(2, ps.PagesCount(lines));
            Assert.Equal(new List<int> { 0, 1 }, ps.pages);
        }

        [Fact]
        public void WithoutAPrinterRichTextIsOnePage()
        {
            PrintSettings ps = new PrintSettings();
            // Reads the "no" that the constructor put into currentPrinter.
            Assert.Equal("no", ps.printerName);
            // Without a printer, rich text counts as a single page, and any character position
            // falls on page 1.
            Assert.Equal(1, ps.PagesCount(IntPtr.Zero, "Документ без принтер"));
            Assert.Equal(1, ps.CurrentPageFromCharPos(7));
        }

        [Fact]
        public void RichTextWithNoTextIsOnePage()
        {
            // With the CUPS printer chosen, empty text is still one page, not zero.
            Global.appSettings.currentPrinter = CupsPrinter.Name;
            PrintSettings ps = new PrintSettings();
            Assert.Equal(1, ps.PagesCount(IntPtr.Zero, ""));
            Assert.Equal(1, ps.CurrentPageFromCharPos(0));
        }

        [Fact]
        public void AnUninstalledPrinterIsNotValid()
        {
            // Only the printer that CUPS lists is valid; "no" and an empty name are not.
            Assert.True(PrintSettings.IsPrinterValid(CupsPrinter.Name));
            Assert.False(PrintSettings.IsPrinterValid("no"));
            Assert.False(PrintSettings.IsPrinterValid(""));
        }
    }
}
