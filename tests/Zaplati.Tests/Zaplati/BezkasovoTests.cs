/*
 * Builds a bank payment list for one month on the fixture's company database and checks both the
 * summary message and the text file written. The constructor points the global connection strings
 * and months at that database. It also copies BPList.tpl from beside the assembly into a new
 * temporary folder and makes that folder the working directory. Dispose restores the directory and
 * the user settings, then deletes the folder. The test inserts two employees with a salary item
 * and a bank payment item. It then calls the form's private FileBezkasovo by reflection with a
 * hand-built argument array.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
// the form helpers (private field, handler call) of the updater tests
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// Файл > Безкасово плащане > Списъци on a company database (fixture FirmaDB), with the program's
    /// templates beside Zaplati.exe copied into the working folder, as the program runs from its own.
    /// </summary>
    public class BezkasovoTests : IClassFixture<FirmaDB>, IDisposable
    {
        /// <summary>
        /// The payroll month; the constructor makes it both the working and the current month, and
        /// every inserted record uses it.
        /// </summary>
        static readonly DateTime Mesec = new DateTime(2024, 3, 1);
        readonly FirmaDB db;
        readonly string oldDir = Environment.CurrentDirectory;
        /// <summary>
        /// A unique folder per test instance, so repeated runs never meet each other's files.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "bezk" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured at construction, before the test replaces Global.usrSettings, so Dispose can
        /// put the earlier object back.
        /// </summary>
        readonly ZPUsrSettings usrSettings = Global.usrSettings;

        public BezkasovoTests(FirmaDB db)
        {
            this.db = db;
            // The company and main connection strings both point at the same fixture database.
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = Mesec;
            Directory.CreateDirectory(folder);
            // File.Copy without overwrite throws if the target exists; the folder was just created
            // with a new Guid, so it is empty.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(FrmBezkSpisak).Assembly.Location), "BPList.tpl"), Path.Combine(folder, "BPList.tpl"));
            // BPLIST.ref is a relative name, so it is written to and read back from this folder.
            Environment.CurrentDirectory = folder;
        }

        public void Dispose()
        {
            // Restored before the delete so the folder is no longer the current directory when it
            // is removed.
            Environment.CurrentDirectory = oldDir;
            Global.usrSettings = usrSettings;
            Directory.Delete(folder, true);
        }

        // Two employees paid by bank: a row each with the amount of the bank item (accruals less
        // deductions of the month) and the total.
        [Fact]
        public void ListHasARowAPersonAndTheTotal()
        {
            // One insert statement is used for both employees; parameters supply id, month,
            // number, name, IBAN and the work-day string, and every other column takes a fixed
            // value.
            string kadri = "insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_iban, k_otrd) values (@p0, @p1, @p2, @p3, " +
                "'8001010000', 0, '1753-01-01', '1753-01-01', 1, 0, 0, 8, 8, 0, '1753-01-01', '1753-01-01', '1753-01-01', " +
                "'1753-01-01', '1753-01-01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, @p4, @p5)";
            // Three entries plus four repetitions of seven give 31 semicolon-ended entries, one
            // for each day of March.
            string otrd = "*;-;-;" + string.Concat(Enumerable.Repeat("*;*;*;*;*;-;-;", 4));
            db.Exec(kadri, 5101, Mesec, "5101", "Иван Петров", "BG80BNBG96611020345678", otrd);
            db.Exec(kadri, 5102, Mesec, "5102", "Мария Иванова", "BG44UNCR70001512345678", otrd);
            foreach (int kad in new[] { 5101, 5102 })
            {
                db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (@p0, @p1, @p2)", kad, new DateTime(2020, 1, 1), new DateTime(9998, 12, 31));
                // One schetovodna record per employee for the month; the schet_pera inserts below
                // attach items to it through kad_id.
                db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@p0, @p1, @p2, 0, 0)", kad, Mesec, new DateTime(2024, 3, 31));
            }
            // The month's salaries (type 01) and the bank payment item (type 49) on both records.
            string pero = "insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, @p1, @p2, @p3, 1, 0, 0, 0, 0, 0)";
            db.Exec(pero, "Основна заплата", (int)TIP_PERO.t01_OZ1_TYPE, 101, 1);
            db.Exec(pero, "Безкасово плащане", (int)TIP_PERO.t49_BEZKP_TYPE, 549, 0);
            string schetPero = "insert into schet_pera (schet_id, pero_id, double1, double2, int1, string1, string2) " +
                "select s.schet_id, p.pero_id, @p2, 0, 0, '', '' from schetovodna s, pera p where s.kad_id = @p0 and p.pero_kod = @p1";
            // The select pairs the employee's record with the item of the given code; double1
            // holds the amount, and 2100 + 1850.50 = 3950.50 is the total expected below.
            db.Exec(schetPero, 5101, 101, 2100m);
            db.Exec(schetPero, 5102, 101, 1850.50m);
            db.Exec(schetPero, 5101, 549, 0m);
            db.Exec(schetPero, 5102, 549, 0m);
            Pero.InitNachUdr();
            Global.promBaziRMesec = new PromBazi(Mesec);
            // The form's settings are read from the common user settings.
            Global.usrSettings = new ZPUsrSettings(true, "");
            // A demo installation (no modules), made without Registraciq()'s connection, which it leaves open.
            Global.registraciq = (Registraciq)FormatterServices.GetUninitializedObject(typeof(Registraciq));

            using (FrmBezkSpisak frm = new FrmBezkSpisak())
            {
                Dialogs.Closing(() => frm.Show());
                ComboBox cbKod = Forms.Field<ComboBox>(frm, "cbKod");
                // Single fails unless exactly one item in the combo has code 549, the bank item
                // inserted above.
                Pero bezk = (Pero)cbKod.Items.Cast<object>().Single(p => ((Pero)p).kodPero == 549);
                // What its OK hands to the worker: the employees with the item, the kind of payment, the item, ..., the list's file.
                KadriPoRedCollection kc = new KadriPoRedCollection(Schetovodna.KadriSKod("", Mesec, bezk.peroId, "", null), Mesec, 0);
                // The order must match what FileBezkasovo expects; BPLIST.ref is the output file,
                // relative to the working folder.
                object[] param = { kc, Forms.Field<RadioButton>(frm, "rbZaplata"), bezk, "", "BPLIST.ref", DateTime.Today, "", "", null };
                // The worker has progress and cancellation enabled but is never started, so the
                // method runs on the test thread.
                BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                bool ok = false;
                // The bool result is captured inside the Closing action; the single message must
                // report 2 records and the 3950.50 total.
                Assert.Contains("Брой записи: 2;\r\nОбща сума: 3950.50", Dialogs.Closing(() => ok = (bool)typeof(FrmBezkSpisak)
                    .GetMethod("FileBezkasovo", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(frm, new object[] { worker, new DoWorkEventArgs(null), param })).Single());
                Assert.True(ok);
            }
            // Read with code page 1251, the Windows Cyrillic encoding, so the names compare as
            // text.
            string[] redove = File.ReadAllLines("BPLIST.ref", Encoding.GetEncoding(1251));
            Assert.Equal("Списък за безкасово плащане: Безкасово плащане за 03.2024 г.", redove[0]);
            Assert.Contains("Плащане: Заплати", redove);
            // A row holds a right-aligned ordinal, the name, the IBAN and the amount with two
            // decimals, with bars between the columns.
            Assert.Contains(redove, r => System.Text.RegularExpressions.Regex.IsMatch(r, @"^ +1 \| Иван Петров +\| BG80BNBG96611020345678 +\| +2100\.00$"));
            Assert.Contains(redove, r => System.Text.RegularExpressions.Regex.IsMatch(r, @"^ +2 \| Мария Иванова +\| BG44UNCR70001512345678 +\| +1850\.50$"));
            // The total row has no ordinal and an empty IBAN column.
            Assert.Contains(redove, r => System.Text.RegularExpressions.Regex.IsMatch(r, @"^ +\| Общо +\| +\| +3950\.50$"));
        }
    }
}
