using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zaplati.Spravki;
using Zaplati.VedRecap;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Tests.SqlServerLibTests;

namespace Zaplati.Tests.ZPClassesTests
{
    /// <summary>A new company (its own FirmaDB) in its first working month, December 2026.</summary>
    public abstract class NovaFirmaTests : IClassFixture<FirmaDB>
    {
        protected readonly FirmaDB db;
        protected static readonly DateTime Dekemvri = new DateTime(2026, 12, 1);

        protected NovaFirmaTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = Dekemvri;
        }
    }

    /// <summary>
    /// The month's cycle of a new company: employees saved as Кадри saves a new one, their salary and
    /// insurance on the month's accounting record, then Приключване на месеца.
    /// </summary>
    public class MonthCycleTests : NovaFirmaTests
    {
        public MonthCycleTests(FirmaDB db) : base(db) { }

        /// <summary>
        /// Pay items (salary, paid leave, tax, personal insurance, the bank payment of the net), the summators
        /// of the insurable income, of the paid-leave base and of the employee's insurance, the month's bases
        /// and tax table, a position and a kind of insured, as Сервиз and Параметри store them.
        /// </summary>
        internal static void Nomenklaturi(FirmaDB db, DateTime mes)
        {
            const string pero = "insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, " +
                "pero_fl_ros, pero_fl_gen99, pero_flag) values (@p0, @p1, @p2, @p3, 1, 0, @p4, 0, 0, 0)";
            db.Exec(pero, "Основна заплата", (int)TIP_PERO.t01_OZ1_TYPE, 1, 1, 1);
            db.Exec(pero, "ДОД", (int)TIP_PERO.t40_DOD_TYPE, 40, 0, 0);
            db.Exec(pero, "ЗО лично", (int)TIP_PERO.t47_ZO_TYPE, 47, 0, 0);
            db.Exec(pero, "ДОО лично", (int)TIP_PERO.t64_LO_TYPE, 64, 0, 0);
            db.Exec(pero, "ДЗПО лично", (int)TIP_PERO.t64_LO_TYPE, 65, 0, 0);
            db.Exec(pero, "По банка", (int)TIP_PERO.t49_BEZKP_TYPE, 501, 0, 0);
            db.Exec(pero, "Платен отпуск", (int)TIP_PERO.t11_REDOTP_TYPE, 111, 1, 1);
            const string sumator = "insert into sumatori (sum_kod, sum_ime, sum_rab_mesec, sum_t55, sum_flag) values (@p0, @p1, @p2, 0, 0); " +
                "insert into sum_pera (sum_id, pero_id) select scope_identity(), pero_id from pera where pero_kod = @p3";
            db.Exec(sumator, 1, "ФРЗ", mes, 1);
            db.Exec(sumator, 4, "База платен отпуск", mes, 1);
            db.Exec(sumator, -103, "Лично осигуряване ДОО", mes, 64);
            db.Exec(sumator, -106, "Лично ДЗПО", mes, 65);
            db.Exec("insert into tablica_dod (td_rab_mesec, td_nad, td_procent) values (@p0, 0, 10)", mes);
            db.Exec("insert into dlajnosti (dl_ime, kgp_nom) values (@p0, 1)", "Счетоводител");
            db.Exec("insert into vid_osiguren (vo_id, vo_ime) values (1, @p0)", "Работници и служители по трудово правоотношение");
            PromBazi pb = new PromBazi();
            pb.rabMesec = mes;
            pb.minZap = 1213m;
            pb.maxOsd = 4130m;
            pb.srMesKoef5 = 21.75m;
            Assert.True(pb.DobaviDB((SqlTransaction)null));
            Pero.InitNachUdr();
            Global.promBaziRMesec = new PromBazi(mes);
        }

        /// <summary>
        /// A new employee as FrmKadri.SaveKad stores one (Global.CurrentKadIx -1), hired on the 1st of mes,
        /// then the salary, the insurance items and the bank payment on the month's accounting record as
        /// Счетоводна информация stores them. Returns the new kad_id.
        /// </summary>
        internal static int NovSlujitel(FirmaDB db, DateTime mes, string slNo, string ime, string egn, decimal zaplata)
        {
            KadarCollection k = new KadarCollection(-1, mes);
            k.kadID = k[0].KadID = Kadar.GetNewKadID();
            k[0].slNo = slNo;
            k[0].ime = ime;
            k[0].egn = egn;
            k[0].dlajnost = new Dlajnost("Счетоводител");
            k[0].VO = new Vid_osiguren(1);
            k[0].osnTrudovoVazn = zaplata;
            k[0].prodRabDen = 8;
            k.palenRabDen = 8;
            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                conn.Open();
                SqlTransaction trn = conn.BeginTransaction("SaveKad");
                Assert.True(k[0].DobaviDB(trn));
                if (k.schet == null || k.schet.Count == 0)
                {
                    k.schet = new SchetovodnaCollection();
                    k.schet.Dobavi(new Schetovodna(0, k));
                }
                Assert.True(k.schet[0].DobaviDB(trn));
                if (k.stariSumi == null)
                {
                    k.stariSumi = new StariSumiCollection();
                    k.stariSumi.kad = k;
                }
                Assert.True(k.stariSumi.DobaviDB(trn));
                k.nuCollection = new NazUvoPeriodCollection();
                k.nuCollection.Dobavi(new NazUvoPeriod(mes, Konstanti.EndDate));
                k.nuCollection.kadID = k.kadID;
                k.nuCollection.ZapaziDB(trn);
                Assert.True(k.SetGrafik(new Grafik(mes), trn));
                trn.Commit();
            }
            const string pero = "insert into schet_pera (schet_id, pero_id, double1, double2, int1) " +
                "select s.schet_id, p.pero_id, @p1, 0, 0 from schetovodna s, pera p where s.kad_id = @p0 and p.pero_kod = @p2";
            db.Exec(pero, k.kadID, zaplata, 1);
            db.Exec(pero, k.kadID, 0m, 40);
            db.Exec(pero, k.kadID, 3.2m, 47);
            db.Exec(pero, k.kadID, 6.58m, 64);
            db.Exec(pero, k.kadID, 2.2m, 65);
            db.Exec(pero, k.kadID, 0m, 501);
            return (int)k.kadID;
        }

        /// <summary>
        /// Приключване на месеца of mes, with what it needs first: the payroll accrued and the recapitulation
        /// made. The close holds a transaction on the company's database and one on the main database, which
        /// are two databases as the program has them (the stand-in lets one transaction a database).
        /// </summary>
        internal static bool Prikliuchi(FirmaDB db, DateTime mes, out List<string> dialozi)
        {
            PromBazi pb = new PromBazi(mes);
            pb.nachisleniZaplati = true;
            Assert.True(pb.ObnoviDB((SqlTransaction)null));
            Assert.True(new Rekapt("", mes, true, FilterRodeni.bezuslovno, 0, false).DobaviDB(null));
            Global.kadList = new KadriPoRedCollection(mes);
            bool zatvoren = false;
            using (FirmaDB glavna = new FirmaDB())
            {
                Global.strPredprConn = FirmaDB.ConnStr(db.Ime);
                dialozi = Dialogs.Closing(() => zatvoren = MCmplt.MonthComplete(new BackgroundWorker { WorkerReportsProgress = true },
                    new DoWorkEventArgs(null)));
            }
            Global.strMainConn = Global.strPredprConn;
            return zatvoren;
        }

        // Кадри saves a new company's first two employees (the first gets kad_id 0) with their accounting
        // record and this year's old sums; Приключване на месеца then closes December: the accounting moves
        // to January, and Стари суми hold December and the new year.
        [Fact]
        public void NewEmployeesAreSavedAndTheirFirstMonthIsClosed()
        {
            Nomenklaturi(db, Dekemvri);
            int[] kadIDs = new int[2];
            Assert.Empty(Dialogs.Closing(() =>
            {
                kadIDs[0] = NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2500m);
                kadIDs[1] = NovSlujitel(db, Dekemvri, "0002", "Мария Георгиева Димитрова", "9203117653", 1800m);
            }));
            Assert.Equal(new[] { 0, 1 }, kadIDs);
            // Touching the rows counts them: an accounting record each, and this year's old sums of each.
            Assert.Equal(2, db.Exec("update schetovodna set flag = flag where rab_mesec = @p0", Dekemvri));
            Assert.Equal(2, db.Exec("update stari_sumi set mesec = mesec where godina = 2026 and mesec = 1"));

            List<string> dialozi;
            Assert.True(Prikliuchi(db, Dekemvri, out dialozi));
            Assert.Equal(new[] { 0, 1 }, new[] { Global.kadList[0].kadID, Global.kadList[1].kadID });
            // Only the next month's calendar is shown, no error.
            Assert.StartsWith("Календар", Assert.Single(dialozi));
            Assert.Equal(new DateTime(2027, 1, 1), Global.rabMesec);
            Assert.Equal(2, db.Exec("update schetovodna set flag = flag where rab_mesec = @p0", new DateTime(2027, 1, 1)));
            Assert.Equal(1, db.Exec("update stari_sumi set mesec = mesec where kad_id = 0 and godina = 2026 and mesec = 12 and ss_brutna_zaplata = 2500"));
            Assert.Equal(1, db.Exec("update stari_sumi set mesec = mesec where kad_id = 1 and godina = 2026 and mesec = 12 and ss_brutna_zaplata = 1800"));
            Assert.Equal(2, db.Exec("update stari_sumi set mesec = mesec where godina = 2027 and mesec = 1"));
        }
    }

    /// <summary>Paid leave of a new company's employee through Приключване на месеца.</summary>
    public class PaidLeaveTests : NovaFirmaTests
    {
        public PaidLeaveTests(FirmaDB db) : base(db) { }

        // A paid leave of 7-11.12, stored as Отсъствия stores it (the period on the accounting record, the
        // days marked with the item's code), stays in the closed month's old sums with its days and pay
        // (Стари суми, read by the next leave's and sick leave's pay and by Удостоверение за доходи).
        // A new employee's paid leave of 7-11.12 for the given year, stored as Отсъствия stores it; the employee's id.
        internal static int PlatenOtpusk(FirmaDB db, int godina)
        {
            MonthCycleTests.Nomenklaturi(db, Dekemvri);
            int kadID = 0;
            Dialogs.Closing(() => kadID = MonthCycleTests.NovSlujitel(db, Dekemvri, "0002", "Мария Георгиева Димитрова", "9203117653", 1800m));
            db.Exec("insert into schet_pera (schet_id, pero_id, date2, date3, int1, int2, int3) select s.schet_id, p.pero_id, @p1, @p2, 1, 1, @p3 " +
                "from schetovodna s, pera p where s.kad_id = @p0 and p.pero_kod = 111", kadID, new DateTime(2026, 12, 7), new DateTime(2026, 12, 11), godina);
            db.Exec("update kadri set k_otrd = @p1 where kad_id = @p0", kadID,
                "*;*;*;*;-;-;*111;*111;*111;*111;*111;-;-;" + string.Concat(System.Linq.Enumerable.Repeat("*;*;*;*;*;-;-;", 2)) + "*;*;*;*;");
            return kadID;
        }

        [Fact]
        public void PaidLeaveIsKeptInTheClosedMonthsOldSums()
        {
            int kadID = PlatenOtpusk(db, 2023);
            List<string> dialozi;
            Assert.True(MonthCycleTests.Prikliuchi(db, Dekemvri, out dialozi));

            // 5 days at 1800 / 21.75 = 82.76 a day.
            StariSumiRed dekemvri = new StariSumiCollection(kadID)[2026][11];
            Assert.Equal(new[] { 5m, 413.80m }, new[] { dekemvri.plOtpDni, dekemvri.plOtpSuma });
        }
    }

    /// <summary>Отсъствия: the paid leave of earlier years still unused (Неизплатен ПО, the form's button for it).</summary>
    public class PaidLeaveOfEarlierYearsTests : NovaFirmaTests
    {
        public PaidLeaveOfEarlierYearsTests(FirmaDB db) : base(db) { }

        // 10 days are left of 2024; a leave of 7-11.12 takes 5 of them, which December's old sums already hold: 5 are left.
        [Fact]
        public void DaysOfTheMonthAlreadyInItsOldSumsAreTakenOnce()
        {
            int kadID = PaidLeaveTests.PlatenOtpusk(db, 2024);
            db.Exec("insert into stari_sumi (kad_id, godina, mesec, ss_pl_otp_dni) values (@p0, 2025, 13, 20), (@p0, 2024, 13, 10)", kadID);
            Assert.Equal(1, db.Exec("update stari_sumi set ss_pomg2_dni = 5 where kad_id = @p0 and godina = 2026 and mesec = 12", kadID));

            Schetovodna s = null;
            Dialogs.Closing(() => { s = new KadarCollection((long)kadID, Dekemvri).schet[0]; s.SmetniSumi(); });
            int[] ostatak = new int[3];
            Tip11.OstavastiDniMG(ostatak, s, 3);
            Assert.Equal(5, ostatak[1]);
        }
    }

    /// <summary>
    /// Справки on the working month's payroll of two employees saved as Кадри saves new ones (December 2026,
    /// a company database of its own): the reports recompute the month's old sums from its accounting.
    /// </summary>
    public class MonthReportTests : IClassFixture<FirmaDB>, IDisposable
    {
        static readonly DateTime Dekemvri = new DateTime(2026, 12, 1);
        readonly CultureInfo kultura = Thread.CurrentThread.CurrentCulture;
        readonly string predi = Environment.CurrentDirectory;
        readonly string papka = Path.Combine(Path.GetTempPath(), "zpmesec" + Guid.NewGuid().ToString("N"));

        public MonthReportTests(FirmaDB db)
        {
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = Dekemvri;
            if (new KadriPoRedCollection(Dekemvri).Count == 0)
            {
                MonthCycleTests.Nomenklaturi(db, Dekemvri);
                Dialogs.Closing(() =>
                {
                    MonthCycleTests.NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2500m);
                    MonthCycleTests.NovSlujitel(db, Dekemvri, "0002", "Мария Георгиева Димитрова", "9203117653", 1800m);
                });
                db.Exec("insert into dati_plastane values (@p0, @p1, '1753-01-01')", Dekemvri, new DateTime(2026, 12, 27));
            }
            Pero.InitNachUdr();
            Global.promBaziRMesec = new PromBazi(Dekemvri);
            Global.usrSettings = new ZPUsrSettings(true, "");
            // The culture MainForm sets: bg-BG with '.' as the decimal separator.
            CultureInfo bg = new CultureInfo("bg-BG");
            bg.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = bg;
            // The reports read their template from, and write their file to, the current folder.
            Directory.CreateDirectory(papka);
            DirectoryInfo d = new DirectoryInfo(predi);
            while (!Directory.Exists(Path.Combine(d.FullName, "Zaplati", "tpl")))
                d = d.Parent;
            foreach (string tpl in new[] { "notedod.tpl", "payhlp.tpl", "bolnudo.tpl" })
                File.Copy(Path.Combine(d.FullName, "Zaplati", "tpl", tpl), Path.Combine(papka, tpl));
            Environment.CurrentDirectory = papka;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = predi;
            Thread.CurrentThread.CurrentCulture = kultura;
            Directory.Delete(papka, true);
        }

        // The report's worker as FrmInfoEkran runs it, then the file written as the form writes it when the
        // worker ends (ZapisSpravka, where the worker only gathers); no message box may come up.
        static string Spravka(Form f, string metod, string fail, params object[] param)
        {
            BackgroundWorker w = new BackgroundWorker { WorkerReportsProgress = true };
            Assert.Empty(Dialogs.Closing(() => f.GetType().GetMethod(metod, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(f, new object[] { w, new DoWorkEventArgs(null), param })));
            MethodInfo zapis = f.GetType().GetMethod("ZapisSpravka", BindingFlags.NonPublic | BindingFlags.Instance);
            if (zapis != null)
                Assert.True((bool)zapis.Invoke(f, null));
            return File.ReadAllText(fail, Encoding.GetEncoding(1251));
        }

        // Данъчни справки, Служебна бележка "Само за месец": for the working month the lines hold its
        // payroll (the old sums recomputed from the accounting record); for a month in which the employees
        // have no personnel record yet the note is still written, with nothing on it.
        [Fact]
        public void TaxNoteForOneMonthHoldsTheMonthsPayroll()
        {
            KadriPoRedCollection kadri = new KadriPoRedCollection("", Dekemvri, true, 0);
            string bel;
            using (FrmDanSpravka f = new FrmDanSpravka())
                bel = Spravka(f, "Belejka", "dod.ref", kadri, Dekemvri, Dekemvri, null, 8, "");
            string[] belejki = bel.Split('\f');
            Assert.Equal(2, belejki.Length);
            Assert.Contains("Иван Петров Иванов", belejki[0]);
            Assert.Matches(@" 1\. Облагаем доход \.+ +2500\.00", belejki[0]);
            // Personal insurance: 6.58% + 2.2% + 3.2% of 2500.
            Assert.Matches(@" 2\. Задължителни осигурителни вноски[^\r\n]+ +299\.50", belejki[0]);
            Assert.Matches(@"лично осигуряване \.+ +164\.50", belejki[0]);
            Assert.Matches(@"ДЗПО \.+ +55\.00", belejki[0]);
            Assert.Matches(@"здравно осигуряване \.+ +80\.00", belejki[0]);
            // 10% of 2500 - 299.50.
            Assert.Matches(@"11\. Удържан данък \.+ +220\.05", belejki[0]);
            Assert.Matches(@" 1\. Облагаем доход \.+ +1800\.00", belejki[1]);
            Assert.Matches(@"11\. Удържан данък \.+ +158\.44", belejki[1]);

            DateTime oktomvri = new DateTime(2026, 10, 1);
            using (FrmDanSpravka f = new FrmDanSpravka())
                bel = Spravka(f, "Belejka", "dod.ref", kadri, oktomvri, oktomvri, null, 8, "");
            Assert.Contains("за 10.2026", bel);
            Assert.Matches(@"Мария Георгиева Димитрова(.|\n)+11\. Удържан данък \.+ +0\.00", bel);
        }

        // Удостоверение за доходи, its net limited (the answer "Yes"): the month's net is the pay less the
        // insurance and the tax, also where the bank payment (type 49) pays it out: 2500 - 164.50 - 55.00 -
        // 80.00 - 220.05.
        [Fact]
        public void IncomeCertificateShowsTheNetOfAnEmployeePaidByBank()
        {
            string udost;
            using (FrmSprBolnichni f = new FrmSprBolnichni())
            {
                f.GetType().GetField("bOgranichiNeto", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(f, true);
                udost = Spravka(f, "SpravkaUdo", "bolnudo.ref", new KadriPoRedCollection("", Dekemvri, true, 0), Dekemvri, Dekemvri, "");
            }
            Assert.Matches(@"Иван Петров Иванов(.|\n)+12\.2026 \| +\d+ \| +2500\.00 \| +1980\.45 \|", udost);
        }

        // Помощи за деца: the month paid in December holds the taxable income of its payroll, and each
        // employee's certificate totals his own months.
        [Fact]
        public void ChildBenefitCertificateTotalsEachEmployeesOwnIncome()
        {
            string udost;
            using (FrmSprVaznagrajdeniq f = new FrmSprVaznagrajdeniq())
                udost = Spravka(f, "SpravkaPomosti", "payhlp.ref", new KadriPoRedCollection("", Dekemvri, true, 0),
                    new DateTime(2026, 10, 1), Dekemvri, 0, 0, "", false, 1m, "");
            string[] udostoverenia = udost.Split('\f');
            Assert.Equal(2, udostoverenia.Length);
            Assert.Matches(@"12\.2026 \| +2500\.00 \|", udostoverenia[0]);
            Assert.Matches(@"Всичко +\| +2500\.00 \|", udostoverenia[0]);
            Assert.Matches(@"12\.2026 \| +1800\.00 \|", udostoverenia[1]);
            Assert.Matches(@"Всичко +\| +1800\.00 \|", udostoverenia[1]);
        }
    }
}
