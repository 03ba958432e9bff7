/*
 * Drives the update forms of AppServiceUpdate through reflection against an update folder built on
 * disk beside the test assembly, then checks what the forms show, download, save and print. Each
 * test instance builds that folder in its constructor and removes it in Dispose, together with a
 * temporary work folder of its own. The print tests reuse the static helpers ServiceFolder,
 * ClearService, Start, Field and Click. Forms are shown and pumped with Application.DoEvents
 * before their private controls are read. Modal message boxes and previews are answered by a
 * WinForms timer that ticks inside the modal loop the blocking handler runs.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AppServiceUpdate;
using SecurityLib;
using Xunit;
using Zaplati.Tests.PechatTests;

namespace Zaplati.Tests.AppServiceUpdateTests
{
    /// <summary>
    /// The updater as Zaplati starts it ("Zaplati 14.0.0.4 Демо <year>"), against an update folder
    /// of its own: 2026 holds 14.0.0.5 and 14.0.0.6, 2025 only the older 14.0.0.3.
    /// </summary>
    public class AppServiceUpdateTests : IDisposable
    {
        /// <summary>
        /// A folder under the temp path for this test instance, named with a GUID in hex without
        /// dashes; it holds the download test's work folder and is deleted with all its contents in
        /// Dispose.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "zp-upd-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The working directory at construction, kept because the download test moves the current
        /// directory into the work folder and all tests share one process.
        /// </summary>
        readonly string oldDir = Environment.CurrentDirectory;

        /// <summary>
        /// The service's folder is the setting's default, "updates" beside the program, which is
        /// here the test assembly's folder (FrmAppUpdate reloads the settings, so it is not set).
        /// </summary>
        internal static string ServiceFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "updates"); }
        }

        internal static void ClearService()
        {
            // Deletes the whole update tree recursively so no version from an earlier test or run
            // is left behind; a missing folder is skipped, as Directory.Delete would throw on it.
            if (Directory.Exists(ServiceFolder)) Directory.Delete(ServiceFolder, true);
        }

        public AppServiceUpdateTests()
        {
            Directory.CreateDirectory(folder);
            // Cleared before building, so the four calls below describe everything the form can
            // find.
            ClearService();
            Version(2026, "14.0.0.5", "Поправка в ведомостта.", "Help/zaplati.chm", "help 5");
            Version(2026, "14.0.0.6", "Нов отчет УП-3.", "Zaplati.exe", "exe 6");
            Version(2026, "14.0.0.6", null, "SecurityLib.dll", "lib 6");
            Version(2025, "14.0.0.3", "Стара версия.", "Zaplati.exe", "exe 3");
        }

        public void Dispose()
        {
            // Restored before the delete, so the folder being removed is no longer the current
            // directory after the download test.
            Environment.CurrentDirectory = oldDir;
            Directory.Delete(folder, true);
            ClearService();
        }

        void Version(int year, string ver, string notes, string file, string content)
        {
            string dir = Path.Combine(ServiceFolder, "Zaplati", year.ToString(), ver);
            // Forward slashes in the file name become the platform separator, so a relative name
            // with a folder in it makes a subfolder on any system.
            string path = Path.Combine(dir, "failove", file.Replace('/', Path.DirectorySeparatorChar));
            // Taking the directory of the full file path creates failove and any subfolder of the
            // file in one call.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, content);
            // Notes are stored in UTF-8 so the Cyrillic text is kept intact.
            if (notes != null) File.WriteAllText(Path.Combine(dir, "promeni.txt"), notes, Encoding.UTF8);
        }

        internal static ApplicationSettingsBase Settings
        {
            get
            {
                // Finds the updater's generated settings class by its name through reflection and
                // returns its static Default instance, read with a null target.
                Type t = typeof(FrmAppUpdate).Assembly.GetType("AppServiceUpdate.Properties.Settings");
                return (ApplicationSettingsBase)t.GetProperty("Default").GetValue(null, null);
            }
        }

        internal static T Field<T>(object o, string name)
        {
            // Reads a private instance field, such as a designer control, by name; a wrong name
            // gives a null FieldInfo and so a NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        internal static void Click(object o, string name)
        {
            // Calls a private event handler by name with a null sender and EventArgs.Empty, as a
            // click would, but without the button having to be enabled or visible.
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        internal static FrmAppUpdate Start(int year)
        {
            FrmAppUpdate frm = new FrmAppUpdate("Zaplati", "14.0.0.4", year, "Демо");
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        [Fact]
        public void NewerVersionIsFoundWithItsNotesAndFiles()
        {
            using (FrmAppUpdate frm = Start(2026))
            {
                Assert.Equal("Версия - 14.0.0.6", Field<Label>(frm, "lVersii").Text);
                Assert.Equal("Версия 14.0.0.5\r\nПоправка в ведомостта.\r\n\r\nВерсия 14.0.0.6\r\nНов отчет УП-3.\r\n\r\n",
                    Field<TextBox>(frm, "eOpisanie").Text);
                Assert.Equal(new[] { "SecurityLib.dll", "Zaplati.exe" },
                    Field<ListView>(frm, "lvFailove").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                Assert.True(Field<Button>(frm, "bSvali").Enabled);
            }
        }

        [Fact]
        public void OtherYearIsCheckedOnRefresh()
        {
            using (FrmAppUpdate frm = Start(2026))
            {
                Field<TextBox>(frm, "eGodina").Text = "2025";
                Click(frm, "bOpresni_Click");
                Assert.Equal("Не е открита по-нова версия.", Field<Label>(frm, "lVersii").Text);
                Assert.Empty(Field<ListView>(frm, "lvFailove").Items);
                Assert.False(Field<Button>(frm, "bSvali").Enabled);
            }
        }

        [Fact]
        public void ListedFilesAreDownloadedAndReplacedOnesKept()
        {
            // The work folder plays the installed program: it holds an older Zaplati.exe and
            // becomes the current directory, which the download writes into.
            string work = Path.Combine(folder, "program");
            Directory.CreateDirectory(work);
            File.WriteAllText(Path.Combine(work, "Zaplati.exe"), "exe 4");
            Environment.CurrentDirectory = work;
            using (FrmAppUpdate frm = Start(2026))
            {
                // The download asks to close Zaplati and reports the end: both are answered OK.
                Timer t = new Timer();
                t.Interval = 100;
                // Ticks run inside each message box's modal loop, so setting DialogResult on every
                // open form of that type closes it; ToList copies the set first because closing a
                // form changes OpenForms.
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        f.DialogResult = DialogResult.OK;
                };
                t.Start();
                Click(frm, "bSvali_Click");
                // Disposed once the handler returns, so no tick fires during later tests.
                t.Dispose();
            }
            Assert.Equal("exe 6", File.ReadAllText(Path.Combine(work, "Zaplati.exe")));
            Assert.Equal("lib 6", File.ReadAllText(Path.Combine(work, "SecurityLib.dll")));
            Assert.Equal("exe 4", File.ReadAllText(Path.Combine(work, "bak", "14.0.0.4", "Zaplati.exe")));
        }

        [Fact]
        public void ProxySettingsAreKeptWithThePasswordEncoded()
        {
            // The test expects the saved settings in this user.config; its bytes are taken first
            // so the finally block can put back what was there, or remove the folder when there
            // was none.
            string userConfig = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "AppServiceUpdate", "user.config");
            byte[] saved = File.Exists(userConfig) ? File.ReadAllBytes(userConfig) : null;
            try
            {
                using (FrmNastroiki frm = new FrmNastroiki())
                {
                    frm.Show();
                    Application.DoEvents();
                    // The proxy box ticked and address, user and password filled in, OK saves them
                    // and sets the dialog result to OK.
                    Field<CheckBox>(frm, "chkProxy").Checked = true;
                    Field<TextBox>(frm, "eAdres").Text = "proxy.firma.bg";
                    Field<TextBox>(frm, "ePotrebitel").Text = "ivan";
                    Field<TextBox>(frm, "eParola").Text = "Тайна-1";
                    Click(frm, "bOK_Click");
                    Assert.Equal(DialogResult.OK, frm.DialogResult);
                }
                // Reload drops cached values, so the reads below come from what was saved.
                Settings.Reload();
                Assert.True((bool)Settings["izpolzvaProxy"]);
                Assert.Equal("proxy.firma.bg", Settings["proxyAddress"]);
                Assert.Equal("ivan", Settings["proxyUser"]);
                // The stored password equals the TripleDES encoding of the typed text, with the
                // proxy address as the third argument of the encoding.
                Assert.Equal(Encrypt.EncodeTripleDES("Тайна-1", "PROXY_PASSWORD_KEY", "proxy.firma.bg"), Settings["proxyPass"]);
                // The plain password appears nowhere in the saved file.
                Assert.DoesNotContain("Тайна-1", File.ReadAllText(userConfig));

                // The check goes through the proxy that the settings describe.
                string nova, opis;
                // With the proxy switched on, the static check still returns true and the newest
                // 2026 version.
                Assert.True(FrmAppUpdate.ProverkaNovaVersiq("14.0.0.4", "Zaplati", 2026, "Демо", out nova, out opis));
                Assert.Equal("14.0.0.6", nova);

                // The dialog shows the kept values again, the password decoded.
                using (FrmNastroiki frm = new FrmNastroiki())
                {
                    frm.Show();
                    Application.DoEvents();
                    // The password box shows the decoded text, not the stored encoding.
                    Assert.Equal("Тайна-1", Field<TextBox>(frm, "eParola").Text);
                }
            }
            finally
            {
                // Puts the earlier user.config back byte for byte, or removes the settings folder
                // the test created, then reloads so later tests see the restored values.
                if (saved != null) File.WriteAllBytes(userConfig, saved);
                else if (Directory.Exists(Path.GetDirectoryName(userConfig))) Directory.Delete(Path.GetDirectoryName(userConfig), true);
                Settings.Reload();
            }
        }

        [Fact]
        public void ProxyAddressWithPortIsRefused()
        {
            using (FrmNastroiki frm = new FrmNastroiki())
            {
                frm.Show();
                Application.DoEvents();
                Field<CheckBox>(frm, "chkProxy").Checked = true;
                // An address with a port after a colon is refused.
                Field<TextBox>(frm, "eAdres").Text = "proxy.firma.bg:3128";
                Timer t = new Timer();
                t.Interval = 100;
                // The timer closes the refusal's message box with OK, so bOK_Click can return.
                t.Tick += delegate
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                        f.DialogResult = DialogResult.OK;
                };
                t.Start();
                Click(frm, "bOK_Click");
                t.Dispose();
                // The dialog result stays other than OK and the proxy flag read from the settings
                // is still false, so nothing was saved.
                Assert.NotEqual(DialogResult.OK, frm.DialogResult);
                Assert.False((bool)Settings["izpolzvaProxy"]);
            }
        }
    }

    /// <summary>The change list printed through the preview, on the test printer.</summary>
    [Collection("Pechat")]
    public class AppServiceUpdatePrintTests : IDisposable
    {
        /// <summary>
        /// Printer from the Pechat collection fixture; its TakePrinted output is split into
        /// PostScript pages in the second print test.
        /// </summary>
        readonly CupsPrinter printer;
        readonly string notes;

        public AppServiceUpdatePrintTests(CupsPrinter printer)
        {
            this.printer = printer;
            AppServiceUpdateTests.ClearService();
            string dir = Path.Combine(AppServiceUpdateTests.ServiceFolder, "Zaplati", "2026", "14.0.0.5");
            Directory.CreateDirectory(Path.Combine(dir, "failove"));
            File.WriteAllText(Path.Combine(dir, "failove", "Zaplati.exe"), "exe 5");
            // Notes for two full pages less the version line, so that the two blank lines after them go to a
            // third. A page holds as many lines of Courier New 12 as fit in the test printer's A4 within the
            // default margins, and that depends on the font the machine gives for Courier New (49 lines of
            // Nimbus Mono PS).
            PageSettings page = new PrintDocument().DefaultPageSettings;
            int lines;
            using (Font font = new Font("Courier New", 12))
                lines = (int)Math.Ceiling((page.PaperSize.Height - page.Margins.Top - page.Margins.Bottom) / font.GetHeight(100));
            notes = Path.Combine(dir, "promeni.txt");
            // With 49 lines a page this writes 97 notes, numbered 1 to 97, which with the version
            // line make 98 lines.
            File.WriteAllLines(notes, Enumerable.Range(1, 2 * lines - 1).Select(i => "Промяна " + i), Encoding.UTF8);
        }

        public void Dispose()
        {
            // Removes the update folder so the next test builds its own.
            AppServiceUpdateTests.ClearService();
        }

        /// <summary>Presses Печат промени and does in its preview what the user does, then closes it.</summary>
        static void InPreview(Action<PrintPreviewDialog> user)
        {
            using (FrmAppUpdate frm = AppServiceUpdateTests.Start(2026))
            {
                Timer t = new Timer();
                t.Interval = 200;
                // The print button opens a modal preview, so the timer polls every 200 ms for an
                // open PrintPreviewDialog, stops itself before calling the action so it runs once,
                // then closes the preview, which lets bPechat_Click return.
                t.Tick += delegate
                {
                    PrintPreviewDialog ppd = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
                    if (ppd == null) return;
                    t.Stop();
                    user(ppd);
                    ppd.Close();
                };
                t.Start();
                AppServiceUpdateTests.Click(frm, "bPechat_Click");
                t.Dispose();
            }
        }

        /// <summary>Whether each page of the preview shows any ink.</summary>
        static bool[] PreviewInk(PrintPreviewDialog ppd)
        {
            // Printing the preview's document again through a PreviewPrintController renders each
            // page to an image rather than to the printer; each image is then scanned for dark
            // pixels.
            PreviewPrintController preview = new PreviewPrintController();
            ppd.Document.PrintController = preview;
            ppd.Document.Print();
            return preview.GetPreviewPageInfo().Select(page => HasInk((Bitmap)page.Image)).ToArray();
        }

        [Fact]
        public void ChangeListIsPrintedOverSeveralPages()
        {
            bool[] ink = null;
            InPreview(ppd => ink = PreviewInk(ppd));
            // "Версия 14.0.0.5", the notes, two blank lines.
            Assert.Equal(new[] { true, true, false }, ink);
        }

        [Fact]
        public void ChangeListIsPrintedFromThePreview()
        {
            // Notes of a little more than a page: the printed page breaks are the preview's.
            File.WriteAllLines(notes, Enumerable.Range(1, 50).Select(i => "Промяна " + i), Encoding.UTF8);
            bool[] ink = null;
            InPreview(ppd =>
            {
                ink = PreviewInk(ppd);
                // The user's click on the preview's print button, the first of its tool bar.
                ToolBar bar = ppd.Controls.OfType<ToolBar>().Single();
                typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(bar, new object[] { new ToolBarButtonClickEventArgs(bar.Buttons[0]) });
            });
            // The printer output is split at each line starting with "%%Page: " and the text
            // before the first page is dropped, leaving one string per printed page.
            string[] pages = Regex.Split(printer.TakePrinted(), @"^%%Page: ", RegexOptions.Multiline).Skip(1).ToArray();
            Assert.Equal(new[] { true, true }, ink);
            // A page counts as inked when it holds a PostScript text operator, Tj after a string
            // or hex string or TJ after an array, and the printed pages must match the preview's
            // page for page.
            Assert.Equal(ink, pages.Select(page => Regex.IsMatch(page, @"\)\s*Tj|>\s*Tj|\]\s*TJ")).ToArray());
            foreach (string page in pages)
            {
                // A4 is 595 x 842 points: the lines start at the one-inch margins and stay on the page.
                Match box = Regex.Match(page, @"%%PageBoundingBox: (\d+) (\d+) \d+ (\d+)");
                // 72 points is one inch, so a left edge of 70 to 74 sits at the margin; 842 minus
                // 72 is 770, so a top of 765 to 772 sits at the top margin, and the bottom must
                // stay above half an inch.
                Assert.InRange(int.Parse(box.Groups[1].Value), 70, 74);
                Assert.InRange(int.Parse(box.Groups[3].Value), 765, 772);
                Assert.True(int.Parse(box.Groups[2].Value) > 36);
            }
        }

        static bool HasInk(Bitmap b)
        {
            // Samples every second pixel in both directions, a quarter of them, and stops at the
            // first whose HSL brightness is below one half; a blank white page returns false.
            for (int y = 0; y < b.Height; y += 2)
                for (int x = 0; x < b.Width; x += 2)
                    if (b.GetPixel(x, y).GetBrightness() < 0.5f) return true;
            return false;
        }
    }
}
