using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zaplati.NoiNap;
using Zaplati.ZPGlobal;
using Zaplati.Tests.SqlServerLibTests;

namespace Zaplati.Tests.NoiNapTests
{
    /// <summary>
    /// A company database made by the project's own script (DBZaplatiCreate's DBZaplati resource) on the
    /// SQL Server stand-in at 127.0.0.1:ZAPLATI_SQL_PORT (default 1433), sa password ZAPLATI_SA_PASSWORD
    /// (default Zaplati2026), with one danni_rab row; Global.strPredprConn points at it.
    /// </summary>
    public sealed class NoiNapFirma : IDisposable
    {
        /// <summary>
        /// Both values can be overridden through the environment.
        /// </summary>
        static string Port { get { return Environment.GetEnvironmentVariable("ZAPLATI_SQL_PORT") ?? "1433"; } }
        static string SaPassword { get { return Environment.GetEnvironmentVariable("ZAPLATI_SA_PASSWORD") ?? "Zaplati2026"; } }

        public static string ConnStr(string db)
        {
            // Pooling is off, so no idle pooled connection stays open on the database when Dispose
            // drops it.
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + db + ";User ID=sa;Password=" + SaPassword + ";Pooling=false";
        }

        /// <summary>
        /// A new name for each fixture instance. Every "DBZaplati" in the script is replaced by it.
        /// </summary>
        public readonly string Ime = "ZpNoiNap" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public NoiNapFirma()
        {
            ResourceManager rm = new ResourceManager("DBZaplatiCreate.Properties.Resources",
                typeof(DBZaplatiCreate.FrmDobaviPredpr).Assembly);
            string script = rm.GetString("DBZaplati").Replace("DBZaplati", Ime);
            using (SqlConnection conn = new SqlConnection(ConnStr("master")))
            {
                conn.Open();
                // GO is a batch separator for client tools, not T-SQL, so the script is split on
                // lines holding only GO. Multiline makes ^ and $ match per line.
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    // Skips empty pieces, such as the one after the last GO.
                    if (batch.Trim().Length == 0) continue;
                    using (SqlCommand cmd = new SqlCommand(batch, conn)) cmd.ExecuteNonQuery();
                }
            }
            // The classifiers that kadri rows name (nkid, nkpd) and the insurance thresholds (pragove) live in
            // the main database; their tables are
            // made from the project's main script inside this database, and Global.strMainConn points here too.
            string main = rm.GetString("DBZaplatiMain");
            using (SqlConnection conn = new SqlConnection(ConnStr(Ime)))
            {
                conn.Open();
                foreach (string batch in Regex.Split(main, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    // Only the batches creating nkid, nkpd and pragove run. Every other batch of
                    // the main script is skipped.
                    if (!Regex.IsMatch(batch, @"CREATE TABLE (nkid|nkpd|pragove)\b")) continue;
                    using (SqlCommand cmd = new SqlCommand(batch, conn)) cmd.ExecuteNonQuery();
                }
            }
            // Set before SaveInDB, which is given no connection of its own.
            Global.strPredprConn = Global.strMainConn = ConnStr(Ime);
            Zaplati.ZPClasses.DanniRab rab = new Zaplati.ZPClasses.DanniRab();
            // The bulstat opens the NRA file and the report.
            rab.bulstat = "121212121";
            rab.companyName = "Фирма Тест ООД";
            rab.email = "office@firma.bg";
            rab.phone = "029876543";
            rab.gsm = "0888123456";
            if (!rab.SaveInDB())
                throw new InvalidOperationException("danni_rab");
        }

        public int Exec(string sql, params object[] param)
        {
            using (SqlConnection conn = new SqlConnection(ConnStr(Ime)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < param.Length; i++) cmd.Parameters.AddWithValue("@p" + i, param[i]);
                conn.Open();
                return cmd.ExecuteNonQuery();
            }
        }

        public object Scalar(string sql, params object[] param)
        {
            using (SqlConnection conn = new SqlConnection(ConnStr(Ime)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < param.Length; i++) cmd.Parameters.AddWithValue("@p" + i, param[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        public void Dispose()
        {
            using (SqlConnection m = new SqlConnection(ConnStr("master")))
            {
                m.Open();
                // Runs once all tests of the class are done. It needs every connection to the
                // database closed.
                new SqlCommand("drop database [" + Ime + "]", m).ExecuteNonQuery();
            }
        }
    }

    public class Dekl6Tests : IClassFixture<NoiNapFirma>, IDisposable
    {
        readonly NoiNapFirma db;
        readonly string dir;
        readonly string oldDir;

        public Dekl6Tests(NoiNapFirma db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = NoiNapFirma.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
            // The culture MainForm sets for the whole program.
            CultureInfo bg = new CultureInfo("bg-BG");
            bg.NumberFormat.NumberDecimalSeparator = ".";
            bg.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = bg;
            // The declaration files are written to the working directory.
            oldDir = Environment.CurrentDirectory;
            dir = Path.Combine(Path.GetTempPath(), "noinap" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            Environment.CurrentDirectory = dir;
            // The class's tests share the database and count d6_danni rows, so each starts with an
            // empty table.
            db.Exec("delete from d6_danni");
        }

        public void Dispose()
        {
            // Disposes forms a test left open. They are copied to a list first because disposing
            // changes Application.OpenForms.
            foreach (Form f in new List<Form>(Application.OpenForms.Count > 0 ? ToList(Application.OpenForms) : new List<Form>()))
                f.Dispose();
            Environment.CurrentDirectory = oldDir;
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        static List<Form> ToList(FormCollection fc)
        {
            List<Form> l = new List<Form>();
            foreach (Form f in fc) l.Add(f);
            return l;
        }

        /// <summary>
        /// Runs a form handler; every modal window it opens (message boxes, file dialogs) is answered
        /// with Cancel. Returns the captions of those windows in order.
        /// </summary>
        static List<string> SDialozi(Action a)
        {
            List<string> zaglaviq = new List<string>();
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in ToList(Application.OpenForms))
                {
                    // Only visible modal windows are answered, so a form under test that is shown
                    // without ShowDialog is left open.
                    if (f.Modal && f.Visible)
                    {
                        zaglaviq.Add(f.Text);
                        f.DialogResult = DialogResult.Cancel;
                    }
                }
            };
            t.Start();
            try { a(); }
            finally { t.Stop(); t.Dispose(); }
            return zaglaviq;
        }

        static void Klik(Form f, string metod)
        {
            MethodInfo m = f.GetType().GetMethod(metod, BindingFlags.Instance | BindingFlags.NonPublic);
            // Handlers take (sender, EventArgs). The form itself is passed as sender.
            m.Invoke(f, new object[] { f, EventArgs.Empty });
        }

        static D6Danni Kolona(DateTime mes, DateTime data, D6VidPlastane vid, decimal doo, decimal zo, decimal dod)
        {
            D6Danni d = new D6Danni();
            d.mesec = mes;
            d.dataPlastane = data;
            d.vidPlastane = vid;
            d.doo = doo;
            d.zo = zo;
            d.dod = dod;
            return d;
        }

        /// <summary>
        /// The count and order of lines must match what the form writes. A missing line would shift
        /// every later format onto the wrong data.
        /// </summary>
        static void Shablon()
        {
            // One format line per WriteLine of FrmNapDekl6.bOK_Click, in the same order.
            File.WriteAllLines("noid6.tpl", new string[] {
                "Декларация образец 6",
                "Булстат: {0}", "Име: {0} каса {1}", "Връзка: {0} {1} {2}", "Корекция: {0} {1} {2} {3}",
                "Месец/вид: {0} {1} | {2} {3} | {4} {5} | {6} {7}",
                "ДОО: {0} {1} {2} {3}", "УПФ: {0} {1} {2} {3}", "ДЗПО: {0} {1} {2} {3}", "ППФ: {0} {1} {2} {3}",
                "ЗО: {0} {1} {2} {3}", "ГВРС: {0} {1} {2} {3}", "ДОД5: {0} {1} {2} {3}", "ДОД6: {0} {1} {2} {3}",
                "Дата: {0} {1} {2} {3}" }, Encoding.GetEncoding(1251));
        }

        [Fact]
        public void SentColumnsGoIntoTheNraFileSortedByPaymentDateAndAreNotStoredWithoutTheLetter()
        {
            Shablon();
            D6Danni izplateni = Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 10), D6VidPlastane.Изплатени, 100.5m, 40m, 0m);
            // Extra data typed in FrmD6DopDanni adds to the computed amounts.
            izplateni.dopDanni.doo = 10m;
            D6Danni avans = Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 5), D6VidPlastane.Аванс, 20m, 0m, 0m);

            FrmNapDekl6 frm = new FrmNapDekl6(new List<D6Danni> { izplateni, avans });
            List<string> dialozi = SDialozi(delegate { Klik(frm, "bOK_Click"); });

            string nra = File.ReadAllText("NRA62007.TXT", Encoding.GetEncoding(1251));
            // An empty column slot is 13 commas. A filled column also spans 13 commas:
            // "03,2024,05.04.2024,0,1,20.00," and seven more. The file always holds four slots.
            string prazen = new string(',', 13);
            // The advance paid 5 April comes first although it was listed second. 110.50 is 100.50
            // computed plus 10 typed in.
            Assert.Equal("\"121212121\",\"ФИРМА ТЕСТ ООД\",0,\"office@firma.bg\",\"029876543\",\"0888123456\"," +
                "03,2024,05.04.2024,0,1,20.00,,,,,,,," +
                "03,2024,10.04.2024,0,2,110.50,,,,40.00,,,," +
                prazen + prazen + "\"121277044\"" + Environment.NewLine + "\u001a", nra);

            string refFile = File.ReadAllText("Dekl6.ref", Encoding.GetEncoding(1251));
            Assert.Contains("Булстат: 121212121", refFile);
            // The report lists the columns in the same payment-date order.
            Assert.Contains("ДОО: 20.00 110.50", refFile);

            // No letter template here: OK stops before the letter and the copy, so nothing is recorded as
            // sent.
            Assert.Contains("НАП - Декларация №6", dialozi);
            Assert.False(File.Exists("PRPISMO.PRN"));
            Assert.Equal(0, Convert.ToInt32(db.Scalar("select count(*) from d6_danni")));
        }

        [Fact]
        public void DodColumnsPaidInTheWorkingMonthMergeIntoOneColumnAtMonthEnd()
        {
            Shablon();
            FrmNapDekl6 frm = new FrmNapDekl6(new List<D6Danni> {
                Kolona(new DateTime(2024, 2, 1), new DateTime(2024, 3, 10), D6VidPlastane.ДОД, 0m, 0m, 15m),
                Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 3, 20), D6VidPlastane.ДОД, 0m, 0m, 25.25m),
                // Paid in April: not part of a March declaration.
                Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 5), D6VidPlastane.ДОД, 0m, 0m, 7m) });
            SDialozi(delegate { Klik(frm, "bOK_Click"); });

            string nra = File.ReadAllText("NRA62007.TXT", Encoding.GetEncoding(1251));
            string prazen = new string(',', 13);
            // The February column paid 10 March and the March one paid 20 March merge into one: 15
            // + 25.25 = 40.25, dated 31.03.2024. The 7 paid in April is left out.
            Assert.Equal("\"121212121\",\"ФИРМА ТЕСТ ООД\",0,\"office@firma.bg\",\"029876543\",\"0888123456\"," +
                "03,2024,31.03.2024,0,8,,,,,,,40.25,," +
                prazen + prazen + prazen + "\"121277044\"" + Environment.NewLine + "\u001a", nra);
        }

        [Fact]
        public void ResendingSentColumnsLeavesOneRowPerColumn()
        {
            Shablon();
            // With a letter template present, OK gets past the letter and the copy and records the
            // columns as sent.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PRPNOI07.tpl"), "PRPNOI07.tpl");
            // The letter and the file are shown in the document window, which reads the user's settings.
            ZPUsrSettings usrSettings = Global.usrSettings;
            // Restored in the finally block.
            Global.usrSettings = new ZPUsrSettings(true, "");
            // Stored before the form is built, so DanniZaMesec reads them back as already-sent
            // columns.
            Assert.True(Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 5), D6VidPlastane.Аванс, 20m, 0m, 0m).DobaviDB());
            Assert.True(Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 10), D6VidPlastane.Изплатени, 60m, 25m, 0m).DobaviDB());

            // Изпратени данни за декл. №6 sends the columns read back from the table (bDisketa_Click); the copy
            // of the file is saved as kopie.txt, every message box is closed.
            FrmNapDekl6 frm = new FrmNapDekl6(D6Danni.DanniZaMesec(new DateTime(2024, 3, 1)));
            string kopie = Path.Combine(dir, "kopie.txt");
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in ToList(Application.OpenForms))
                {
                    if (!f.Modal || !f.Visible) continue;
                    // Only the save dialog is filled: the path goes into its second combo box and
                    // it is accepted. Every other modal window is closed.
                    if (f.Text != "Изберете къде да бъде записан файла.") { f.Close(); continue; }
                    f.Controls.OfType<ComboBox>().ElementAt(1).Text = kopie;
                    ((Button)f.AcceptButton).PerformClick();
                }
            };
            t.Start();
            // Cleared first so the dialog does not open in a folder left by an earlier test.
            Dialogs.ForgetLastFolder();
            try { Klik(frm, "bOK_Click"); }
            finally
            {
                t.Stop();
                t.Dispose();
                Global.usrSettings = usrSettings;
                // This test's folder goes.
                Dialogs.ForgetLastFolder();
            }

            Assert.True(File.Exists(kopie));
            List<D6Danni> redove = D6Danni.DanniZaMesec(new DateTime(2024, 3, 1));
            // Two rows, not four: resending replaced the stored rows instead of adding to them.
            // The advance, paid first, comes first.
            Assert.Equal(2, redove.Count);
            Assert.Equal(20m, redove[0].obstoDoo);
            Assert.Equal(25m, redove[1].obstoZo);
        }

        // Допълнителни данни with a tax on a paid column: OK is refused, and accepted once the payment
        // type is ДОД.
        [Fact]
        public void ExtraDataWithATaxAreAcceptedOnceThePaymentTypeIsDod()
        {
            D6Danni kol = Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 10), D6VidPlastane.Изплатени, 0m, 0m, 0m);
            kol.dopDanni.dod = 5m;
            using (FrmD6DopDanni frm = new FrmD6DopDanni(kol))
            {
                ((CheckBox)frm.Controls.Find("ckbZanuli", true)[0]).Checked = true;
                // OK is preset. A refused OK resets it to None, and the single dialog is the
                // refusal message.
                frm.DialogResult = DialogResult.OK;
                Assert.Single(SDialozi(delegate { Klik(frm, "bOK_Click"); }));
                Assert.Equal(DialogResult.None, frm.DialogResult);

                ((ComboBox)frm.Controls.Find("cbPlastane", true)[0]).SelectedIndex = (int)D6VidPlastane.ДОД;
                frm.DialogResult = DialogResult.OK;
                Klik(frm, "bOK_Click");
                Assert.Equal(DialogResult.OK, frm.DialogResult);
            }
        }

        [Fact]
        public void SentColumnsAreListedByMonthAndDeletedFromTheGrid()
        {
            D6Danni feb = Kolona(new DateTime(2024, 2, 1), new DateTime(2024, 3, 10), D6VidPlastane.Изплатени, 50m, 20m, 0m);
            D6Danni mart = Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 10), D6VidPlastane.Изплатени, 60m, 25m, 0m);
            mart.dopDanni.dod2 = 3.5m;
            D6Danni martKor = Kolona(new DateTime(2024, 3, 1), new DateTime(2024, 4, 12), D6VidPlastane.Доп_плащане, 5m, 0m, 0m);
            martKor.korekcii = true;
            Assert.True(feb.DobaviDB());
            Assert.True(mart.DobaviDB());
            Assert.True(martKor.DobaviDB());

            FrmIzprateniDekl6 frm = new FrmIzprateniDekl6();
            frm.Show();
            Application.DoEvents();
            DataGridView dgv = (DataGridView)frm.Controls.Find("dgvDanni", true)[0];
            // The working month is selected at both ends on load: only March is listed.
            Assert.Equal(2, dgv.Rows.Count - (dgv.AllowUserToAddRows ? 1 : 0));
            Assert.Equal(new DateTime(2024, 4, 10), dgv.Rows[0].Cells["dataPlastane"].Value);
            Assert.Equal("Изплатени", dgv.Rows[0].Cells["vidPlStr"].Value);
            Assert.Equal(60m, (decimal)dgv.Rows[0].Cells["doo"].Value);
            Assert.Equal(3.5m, (decimal)dgv.Rows[0].Cells["dod2"].Value);
            Assert.Equal(true, dgv.Rows[1].Cells["korekcii"].Value);
            Assert.Equal("Доп. плащане", dgv.Rows[1].Cells["vidPlStr"].Value);

            // Only the correction row is selected, so only it is deleted. February's row must
            // survive.
            dgv.ClearSelection();
            dgv.Rows[1].Selected = true;
            Klik(frm, "bIztrii_Click");
            Assert.Equal(1, D6Danni.DanniZaMesec(new DateTime(2024, 3, 1)).Count);
            Assert.Equal(1, D6Danni.DanniZaMesec(new DateTime(2024, 2, 1)).Count);
            frm.Close();
        }
    }
}
