/*
 * Tests the payment-order edit form, its preview report and the amount-in-words helper by driving
 * the WinForms forms directly. Private fields and click handlers are reached by reflection. A
 * modal dialog opened by a handler keeps that handler's call from returning, so a WinForms Timer
 * polls the open forms, reads the dialog and closes it. The second class prints and exports the
 * report with the printer passed to its constructor, then checks the PostScript page box and the
 * dark pixels inside each text box of the exported PNG. Primer supplies the sample order both
 * classes start from.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Platejni;
using Xunit;
using Zaplati.Tests.PechatTests;
using Zaplati.Tests.SqlServerLibTests;

namespace Zaplati.Tests.PlatejniTests
{
    public class PlatejniTests
    {
        // The sample order Platejni's Program starts with.
        internal static Platejno Primer()
        {
            // A new instance is built on each call, so a test can change one order without
            // touching another, as PreviewShowsOnePagePerOrder does with b.
            Platejno p = new Platejno();
            p.bankaIme = "Банка ДСК-ЕАД";
            p.bankaKlon = "оф. София";
            p.bankaAdres = "кл. Калоян";
            p.dataPredstavqne = new DateTime(2013, 5, 16);
            p.poluchatel = "ТД на НАП";
            p.poluchatelBanka = "Си Банк АД";
            p.poluchatelIBAN = "BG27BUIB98888193944400";
            p.poluchatelBIC = "BUIBBGSF";
            p.suma = 324.65m;
            p.osnovanie = "Осигуровки за м. 04.2013";
            p.dataDokument = new DateTime(2013, 5, 16);
            p.periodOt = new DateTime(2013, 4, 1);
            p.periodDo = new DateTime(2013, 4, 30);
            p.zadaljenoLice = "ЕТ \"Примерна Фирма\"";
            p.bulstat = "1234567890";
            p.nareditel = "ЕТ \"Примерна Фирма\"";
            p.nareditelIBAN = "BG00STSA00000000000000";
            p.nareditelBIC = "STSABGSF";
            p.platejnaSistema = "БИСЕРА";
            p.vidPlastane = "111111";
            return p;
        }

        private static T Field<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a misspelt field name shows up as a
            // NullReferenceException and a wrong T as an InvalidCastException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static void Click(object o, string name)
        {
            try
            {
                // The handler gets a null sender and EventArgs.Empty, so it must not use its
                // sender.
                o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                // Reflection wraps whatever the handler throws, and rethrowing InnerException
                // shows the handler's own exception type to the test.
                throw ex.InnerException;
            }
        }

        // The report's text boxes as the viewer shows them, by text box name.
        private static string Shown(Form report, string textBox)
        {
            // Passing true searches nested controls too, and Assert.Single fails when the name is
            // missing or repeated, as it is on a report with several pages.
            Control[] found = report.Controls.Find(textBox, true);
            Assert.Single(found);
            return found[0].Text;
        }

        [Fact]
        public void EditedFieldsAreKeptAndPreviewed()
        {
            Platejno pl = Primer();
            using (FrmPlatejnoDanni frm = new FrmPlatejnoDanni(pl))
            {
                frm.Show();
                // DoEvents lets the shown form handle its pending messages before its fields are
                // edited.
                Application.DoEvents();
                Field<TextBox>(frm, "ePolIBAN").Text = "BG80BNBG96611020345678";
                Field<TextBox>(frm, "eSuma").Text = "1500.50";
                Field<TextBox>(frm, "eOsnovanie").Text = "Данъци за м. 05.2013";
                // With the EGN option chosen, the number typed into eBulstat is stored in EGN and
                // bulstat is saved empty, as the asserts below expect.
                Field<RadioButton>(frm, "rbEgn").Checked = true;
                Field<TextBox>(frm, "eBulstat").Text = "7501010010";
                Field<TextBox>(frm, "eNomDoc").Text = "0042";
                Field<TextBox>(frm, "ePoqsneniq").Text = "за април";

                // "Печат" opens the preview modally; it is read and closed from a timer tick.
                string shownSuma = null, shownIban = null, shownEgn = null, shownNomDoc = null, shownPoqsneniq = null;
                // This Timer ticks on the UI thread, so it still fires inside the modal loop that
                // bPechat_Click enters.
                Timer t = new Timer();
                t.Interval = 200;
                t.Tick += delegate
                {
                    Form rep = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is FrmPlatejnoReport);
                    // Ticks before the report opens do nothing, and stopping the timer makes the
                    // values get read only once.
                    if (rep == null) return;
                    t.Stop();
                    shownSuma = Shown(rep, "tb_suma");
                    shownIban = Shown(rep, "tb_poluchatelIBANIntervali");
                    shownEgn = Shown(rep, "tb_EGN");
                    shownNomDoc = Shown(rep, "tb_nomerDokument");
                    shownPoqsneniq = Shown(rep, "tb_poqsneniq");
                    // Closing the report ends its modal loop, which lets the Click call below
                    // return.
                    rep.Close();
                };
                t.Start();
                // The call blocks until the preview closes, so the test hangs here if the report
                // never opens.
                Click(frm, "bPechat_Click");
                t.Dispose();

                Assert.Equal("BG80BNBG96611020345678", pl.poluchatelIBAN);
                Assert.Equal(1500.50m, pl.suma);
                Assert.Equal("Данъци за м. 05.2013", pl.osnovanie);
                Assert.Equal("7501010010", pl.EGN);
                Assert.Equal("", pl.bulstat);
                Assert.Equal("1500.50", shownSuma);
                // The preview puts a space between the IBAN's characters, so the 22 characters
                // become a 43-character string.
                Assert.Equal("B G 8 0 B N B G 9 6 6 1 1 0 2 0 3 4 5 6 7 8", shownIban);
                Assert.Equal("7501010010", shownEgn);
                Assert.Equal("0042", shownNomDoc);
                Assert.Equal("за април", shownPoqsneniq);
            }
        }

        [Fact]
        public void AmountThatIsNoNumberIsRefused()
        {
            Platejno pl = Primer();
            using (FrmPlatejnoDanni frm = new FrmPlatejnoDanni(pl))
            {
                frm.Show();
                Application.DoEvents();
                Field<TextBox>(frm, "eSuma").Text = "12,3x";
                Field<TextBox>(frm, "ePolIBAN").Text = "BG80BNBG96611020345678";
                // The warning and the preview are modal; a timer tick notes and closes them.
                Form shown = null;
                Timer t = new Timer();
                t.Interval = 200;
                t.Tick += delegate
                {
                    // Any visible form owned by frm matches, so the same tick closes the warning
                    // after the first click and the preview after the second. The timer keeps
                    // running until it is disposed.
                    Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(o => o.Owner == frm && o.Visible);
                    if (f == null) return;
                    shown = f;
                    // Setting DialogResult on a modal form closes it and ends its ShowDialog.
                    f.DialogResult = DialogResult.OK;
                };
                t.Start();
                Click(frm, "bPechat_Click");
                Assert.NotNull(shown);
                // The first form is not the preview, so the bad amount stops printing, and neither
                // the amount nor the IBAN typed with it is stored.
                Assert.False(shown is FrmPlatejnoReport);
                Assert.Equal(324.65m, pl.suma);
                Assert.Equal("BG27BUIB98888193944400", pl.poluchatelIBAN);

                // A comma is taken as the decimal separator too.
                Field<TextBox>(frm, "eSuma").Text = "12,5";
                // shown still holds the warning until a tick finds the preview and replaces it.
                Click(frm, "bPechat_Click");
                t.Dispose();
                Assert.True(shown is FrmPlatejnoReport);
                Assert.Equal(12.5m, pl.suma);
            }
        }

        [Fact]
        public void ThousandsTakeTheFeminineOneAndTwo()
        {
            // The expected text includes the leading space and the double space before "лв.". The
            // 1 in 21000 and the 2 in 102000 take their feminine forms before "хиляди".
            Assert.Equal(" двадесет и една хиляди  лв. 00 ст.", Platejno.SumaSlovom(21000m));
            Assert.Equal(" сто и две хиляди  лв. 00 ст.", Platejno.SumaSlovom(102000m));
        }

        [Fact]
        public void PreviewShowsOnePagePerOrder()
        {
            Platejno a = Primer();
            Platejno b = Primer();
            b.suma = 12.5m;
            b.poluchatel = "ТД на НАП Пловдив";
            using (FrmPlatejnoReport rep = new FrmPlatejnoReport(new System.Collections.Generic.List<Platejno> { a, b }, "Платежни по параграфи", false))
            {
                rep.Show();
                Application.DoEvents();
                Control[] sumi = rep.Controls.Find("tb_suma", true);
                // Find returns one tb_suma per page in page order, so the amounts come back as a
                // then b, and 12.5m is shown with two decimals as "12.50".
                Assert.Equal(new[] { "324.65", "12.50" }, sumi.Select(c => c.Text).ToArray());
                Assert.Equal("ТД на НАП Пловдив", rep.Controls.Find("tb_poluchatel", true)[1].Text);
                // The leva of 324.65 are spelled out in words, while the 65 stotinki stay as
                // digits.
                Assert.Equal("  триста двадесет и четири лв. 65 ст.", rep.Controls.Find("tb_sumaSlovom", true)[0].Text);
            }
        }
    }

    /// <summary>The viewer's Print and Export, with the CUPS printer of <see cref="CupsPrinter"/>.</summary>
    [Collection("Pechat")]
    public class PlatejniPechatTests
    {
        readonly CupsPrinter printer;

        public PlatejniPechatTests(CupsPrinter printer)
        {
            this.printer = printer;
        }

        /// <summary>Runs what the user does in the next modal dialog with this caption once it shows.</summary>
        static void WhenShown(string caption, Action<Form> user)
        {
            // Every 100 ms the timer looks for a visible modal form with exactly this caption. It
            // disposes itself on the first match, so user runs once. WhenShown has to be called
            // before the click that opens the dialog, because that click blocks.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible && f.Text == caption);
                if (dlg == null) return;
                timer.Stop();
                timer.Dispose();
                user(dlg);
            };
            timer.Start();
        }

        /// <summary>
        /// A pixel counts as dark when its HSL brightness is below 0.5. GetPixel throws if r
        /// reaches outside the bitmap.
        /// </summary>
        static int DarkPixels(Bitmap bmp, Rectangle r)
        {
            int n = 0;
            for (int y = r.Top; y < r.Bottom; y++)
                for (int x = r.Left; x < r.Right; x++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.5f) n++;
            return n;
        }

        [Fact]
        public void PrintAndExportDrawTheOrderInsideThePage()
        {
            // A GUID in the file name keeps repeated runs from sharing a file, and the finally
            // below deletes it.
            string png = Path.Combine(Path.GetTempPath(), "zaplati-platejno-" + Guid.NewGuid().ToString("N") + ".png");
            using (FrmPlatejnoReport rep = new FrmPlatejnoReport(PlatejniTests.Primer(), "Печат платежно", true))
            {
                rep.Show();
                Application.DoEvents();
                // The toolbar belongs to the viewer control rvPlatejno, and Single fails unless it
                // holds exactly one ToolStrip.
                ToolStrip bar = rep.Controls.Find("rvPlatejno", true)[0].Controls.OfType<ToolStrip>().Single();
                Func<string, ToolStripItem> item = text => bar.Items.Cast<ToolStripItem>().Single(i => i.Text == text);

                WhenShown("Print", dlg => ((Button)dlg.AcceptButton).PerformClick());
                item("Print").PerformClick();
                string ps = printer.TakePrinted();
                // Splitting at each line that starts with "%%Page: " gives the prologue plus one
                // part per page, so a one-page print yields 2 parts.
                string[] pages = Regex.Split(ps, @"^%%Page: ", RegexOptions.Multiline);
                Assert.Equal(2, pages.Length);
                // The page has to contain a TJ or Tj show operator, which means text is drawn as
                // PostScript text.
                Assert.Matches(@"\]\s*TJ|\)\s*Tj|>\s*Tj", pages[1]);
                // A4 is 595 x 842 points; the order lies inside its one-inch margins.
                Match box = Regex.Match(pages[1], @"%%PageBoundingBox: (\d+) (\d+) (\d+) (\d+)");
                Assert.True(box.Success);
                // The groups are llx, lly, urx and ury. The limits 70, 525 = 595 - 70 and 772 =
                // 842 - 70 let the box reach at most two points into the 72-point margins.
                Assert.InRange(int.Parse(box.Groups[1].Value), 70, 100);
                Assert.InRange(int.Parse(box.Groups[3].Value), 400, 525);
                Assert.InRange(int.Parse(box.Groups[4].Value), 400, 772);

                Dialogs.ForgetLastFolder();
                WhenShown("Save As", dlg =>
                {
                    // The second ComboBox of the dialog receives the full path, and ElementAt
                    // throws if there are fewer than two.
                    dlg.Controls.OfType<ComboBox>().ElementAt(1).Text = png;
                    ((Button)dlg.AcceptButton).PerformClick();
                });
                item("Export").PerformClick();
                try
                {
                    using (Bitmap page = new Bitmap(png))
                        // The amount and the recipient are drawn inside their boxes.
                        foreach (string tb in new[] { "tb_suma", "tb_poluchatel" })
                        {
                            // The text box's bounds in the viewer are used as pixel coordinates in
                            // the exported page. Inflate(-3, -3) trims 3 pixels from each side so
                            // the box's border is not counted.
                            Rectangle r = rep.Controls.Find(tb, true)[0].Bounds;
                            r.Inflate(-3, -3);
                            Assert.True(DarkPixels(page, r) > 20, tb);
                        }
                }
                finally
                {
                    // The file is deleted even when an assertion fails, and by then the Bitmap has
                    // already been disposed inside the try.
                    File.Delete(png);
                }
            }
        }
    }
}
