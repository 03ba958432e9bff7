using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using Xunit;
using Zaplati.NoiNap;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.NoiNapTests
{
    /// <summary>
    /// Declaration 1 made with the "Добави" button. EMPL2000.TXT and nois.ref are read back from a
    /// temporary working directory.
    /// </summary>
    public class Dekl1Tests : IClassFixture<NoiNapFirma>, IDisposable
    {
        readonly NoiNapFirma db;
        readonly string dir;
        readonly string oldDir;

        public Dekl1Tests(NoiNapFirma db)
        {
            this.db = db;
            // Both connections point at the fixture database, because the classifier tables are
            // created there as well.
            Global.strPredprConn = Global.strMainConn = NoiNapFirma.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
            // Amounts in the file, such as 86.40, rely on "." as the decimal separator and no
            // group separator.
            CultureInfo bg = new CultureInfo("bg-BG");
            bg.NumberFormat.NumberDecimalSeparator = ".";
            bg.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture = bg;
            oldDir = Environment.CurrentDirectory;
            dir = Path.Combine(Path.GetTempPath(), "noinap1" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            // The declaration files land in the current directory. Each test gets its own folder,
            // and Dispose restores the old one.
            Environment.CurrentDirectory = dir;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = oldDir;
            // A file still held open only leaves the folder behind; it does not fail the test.
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        /// <summary>
        /// One employee of unit slNo, appointed for all of March 2024 with worked weekdays, and that
        /// month's accounting record and base values.
        /// </summary>
        internal static void Sluzitel(NoiNapFirma db, int kadId, string slNo)
        {
            // March 2024: rest days on the weekends, worked otherwise.
            string otrd = "*;-;-;*;*;*;*;*;-;-;*;*;*;*;*;-;-;*;*;*;*;*;-;-;*;*;*;*;*;-;-;";
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (@p0, @p1, @p3, 'Мария Иванова Петрова', '8501010000', 0, " +
                "'1753-01-01', '1753-01-01', 2, 0, 0, 8, 8, 1000, '1753-01-01', '1753-01-01', '1753-01-01', '1753-01-01', " +
                "'1753-01-01', 0, 0, 0, 0, 0, 0, 5, 0, 0, 1, 12, 10, @p2)", kadId, new DateTime(2024, 3, 1), otrd, slNo);
            // The fixture database is shared by the class's tests and each test calls this once,
            // so vo_id 1 is deleted before it is inserted again.
            db.Exec("delete from vid_osiguren where vo_id = 1");
            db.Exec("insert into vid_osiguren (vo_id, vo_ime) values (1, @p0)", "Работници и служители по трудово правоотношение");
            // The end date 9998-12-31 keeps the appointment open past any month the tests use.
            db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (@p0, @p1, @p2)",
                kadId, new DateTime(2020, 1, 1), new DateTime(9998, 12, 31));
            db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@p0, @p1, @p2, 0, 0)",
                kadId, new DateTime(2024, 3, 1), new DateTime(2024, 3, 31));

            // The month's base values, as MainForm loads them for the working month.
            PromBazi pb = new PromBazi();
            pb.rabMesec = Global.rabMesec;
            pb.minZap = 933m;
            pb.maxOsd = 3750m;
            // Saving must succeed. Global.promBaziRMesec is then reloaded from the database rather
            // than taken from pb.
            Assert.True(pb.ObnoviDB((System.Data.SqlClient.SqlTransaction)null));
            Global.promBaziRMesec = new PromBazi(Global.rabMesec);
        }

        /// <summary>
        /// Picks the unit option, types the unit and the data type index, then runs the private
        /// handler. Returns the form so lZapisi can be read.
        /// </summary>
        static FrmNapDekl1 Dobavi(string zveno, int vidDanni)
        {
            FrmNapDekl1 frm = new FrmNapDekl1();
            ((System.Windows.Forms.RadioButton)frm.Controls.Find("rbZveno", true)[0]).Checked = true;
            frm.Controls.Find("eZveno", true)[0].Text = zveno;
            ((System.Windows.Forms.ComboBox)frm.Controls.Find("cbVidDanni", true)[0]).SelectedIndex = vidDanni;
            typeof(FrmNapDekl1).GetMethod("bDobavi_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(frm, new object[] { frm, EventArgs.Empty });
            return frm;
        }

        [Fact]
        public void AnEmployeeOfTheUnitGetsOneRecordInTheFileAndTheReport()
        {
            // Each test uses its own kad_id and unit. Employees left by other tests in the shared
            // database are then outside the unit and add no records.
            Sluzitel(db, 5101, "7701");

            // "Добави" for the unit 7701, regular data: the records are written by the background job
            // that FrmInfoEkran runs.
            FrmNapDekl1 frm = Dobavi("7701", 0);
            Assert.Equal("1", frm.Controls.Find("lZapisi", true)[0].Text);

            // Both output files are in Windows-1251.
            string[] redove = File.ReadAllLines("EMPL2000.TXT", Encoding.GetEncoding(1251));
            Assert.Single(redove);
            Assert.StartsWith("\"121212121\",\"8501010000\",0,\"ПЕТРОВА\",\"МИ\",03,2024,0,1,8,", redove[0]);
            string spravka = File.ReadAllText("nois.ref", Encoding.GetEncoding(1251));
            Assert.Contains("* 7701", spravka);
            // 21 is the number of worked days in March 2024: 1 March, plus four weeks of five
            // weekdays.
            Assert.Contains("|03.2024|     21|       0|", spravka);
        }

        // Declaration 1 reads the health contributions as declaration 6 does: with no service sumator
        // -116, from the type-47 items.
        [Fact]
        public void HealthContributionOfTheType47ItemIsInTheRecord()
        {
            Sluzitel(db, 5103, "7703");
            string pero = "insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, @p1, @p2, @p3, 1, 0, @p3, 0, 0, 0); select cast(scope_identity() as int)";
            int zaplata = Convert.ToInt32(db.Scalar(pero, "Основна заплата", (int)TIP_PERO.t10_ZAR_TYPE, 101, 1));
            int zo = Convert.ToInt32(db.Scalar(pero, "Здравно осигуряване", (int)TIP_PERO.t47_ZO_TYPE, 601, 0));
            Pero.InitNachUdr();
            // The insurance-income sumator (code 1) of the month holds the salary.
            object sum = db.Scalar("insert into sumatori (sum_kod, sum_ime, sum_rab_mesec, sum_t55, sum_flag) values (1, @p0, @p1, 0, 0); " +
                "select cast(scope_identity() as int)", "Осигурителен доход", new DateTime(2024, 3, 1));
            db.Exec("insert into sum_pera (sum_id, pero_id) values (@p0, @p1)", sum, zaplata);
            object schet = db.Scalar("select schet_id from schetovodna where kad_id = 5103");
            db.Exec("insert into schet_pera (schet_id, pero_id, double1, int1) values (@p0, @p1, 1800, 21)", schet, zaplata);
            db.Exec("insert into schet_pera (schet_id, pero_id, double1) values (@p0, @p1, 4.8)", schet, zo);

            Dobavi("7703", 0);
            // ДОО, ДЗПО, ППФ, ЗО (4.8% of 1800.00), ДОД
            Assert.EndsWith(",0.00,0.00,0.00,86.40,0.00", File.ReadAllLines("EMPL2000.TXT", Encoding.GetEncoding(1251))[0]);
        }

        // Sick leave on 12-14 March: its days are service days, counted among those without contributions.
        [Fact]
        public void SickLeaveDaysAreServiceDaysWithoutContributions()
        {
            Sluzitel(db, 5104, "7704");
            db.Exec("update kadri set k_otrd = @p0 where kad_id = 5104",
                "*;-;-;*;*;*;*;*;-;-;*;*201;*201;*201;*;-;-;*;*;*;*;*;-;-;*;*;*;*;*;-;-;");
            int boln = Convert.ToInt32(db.Scalar("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, @p1, 201, 1, 1, 0, 0, 0, 0, 0); select cast(scope_identity() as int)", "Болничен", (int)TIP_PERO.t20_BOLN_TYPE));
            Pero.InitNachUdr();
            // date1 and date2 are both 12 March and date3 is 14 March. That gives the 3 days
            // checked below.
            db.Exec("insert into schet_pera (schet_id, pero_id, date1, date2, date3) select schet_id, @p0, @p1, @p1, @p2 from schetovodna where kad_id = 5104",
                boln, new DateTime(2024, 3, 12), new DateTime(2024, 3, 14));

            Dobavi("7704", 0);
            // 21 working days in service, 3 of them without contributions; in insurance 1-11 and from 15 March.
            Assert.StartsWith("\"121212121\",\"8501010000\",0,\"ПЕТРОВА\",\"МИ\",03,2024,0,1,8,\"0\",\"\",5,\"0\",21,3,0,11,15,0,",
                File.ReadAllLines("EMPL2000.TXT", Encoding.GetEncoding(1251))[0]);
            Assert.Contains("|03.2024|     21|       3|", File.ReadAllText("nois.ref", Encoding.GetEncoding(1251)));
        }

        [Fact]
        public void ADeletionRecordCarriesCode8AndNoSums()
        {
            Sluzitel(db, 5102, "7702");
            // Data type index 3 produces a deletion. The record code after the year is 8 where the
            // regular record has 0.
            FrmNapDekl1 frm = Dobavi("7702", 3);
            Assert.Equal("1", frm.Controls.Find("lZapisi", true)[0].Text);

            string[] redove = File.ReadAllLines("EMPL2000.TXT", Encoding.GetEncoding(1251));
            Assert.Single(redove);
            Assert.StartsWith("\"121212121\",\"8501010000\",0,\"ПЕТРОВА\",\"МИ\",03,2024,8,1,8,", redove[0]);
            Assert.EndsWith(",0.00,0.00,0.00,0.00,0.00,0.00,0.00,0.00,0.00,0.00", redove[0]);
            // The report marks a deleted unit with "З", where a regular one shows "*".
            Assert.Contains("З 7702", File.ReadAllText("nois.ref", Encoding.GetEncoding(1251)));
        }
    }
}
