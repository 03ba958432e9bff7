/*
 * Tests of employee lists, class bonus bands, appointment periods and employee fields, run against
 * a FirmaDB fixture whose connection string the constructors put in Global. EmployeeListsTests
 * sets March 2024 as the working month so that its April queries ask for a month other than the
 * working one. Its first test writes personnel rows straight into kadri and kad_naz_uvo and reads
 * them back through two KadriPoRedCollection constructors. EmployeeFieldsTests builds its employee
 * with MonthCycleTests' helpers and checks the report field chooser's names against the employee's
 * indexer.
 */
using System;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.ZPClassesTests
{
    public class EmployeeListsTests : IClassFixture<FirmaDB>
    {
        readonly FirmaDB db;

        public EmployeeListsTests(FirmaDB db)
        {
            this.db = db;
            // Both connections go to the fixture's database, so every collection built below reads
            // the rows these tests insert.
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
        }

        // An employee born on 15 March 2005 (EGN month 43), with two records in April 2024, listed
        // for April while the working month is still March.
        [Fact]
        public void EmployeeBornIn2005IsListedOnceForTheAskedMonthWithHisBirthDate()
        {
            const int kadId = 5301;
            // The EGN's month 43 marks a birth after 2000 (43 - 40 = 3), so 05/43/15 gives 15
            // March 2005; the '1753-01-01' values are SQL Server's smallest datetime.
            string sql = "insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_proekt) values (@p0, @p1, '5301', 'Мария Иванова', " +
                "'0543150000', 0, '1753-01-01', '1753-01-01', 2, 0, 0, 8, 8, 1000, '1753-01-01', '1753-01-01', '1753-01-01', " +
                "'1753-01-01', '1753-01-01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, '')";
            // Two rows for the same employee differ only in k_data_promqna; the assertions expect
            // the 20 April row as the one listed.
            db.Exec(sql, kadId, new DateTime(2024, 4, 2));
            db.Exec(sql, kadId, new DateTime(2024, 4, 20));
            // An appointment from 2 April with a far-off end date keeps the employee appointed
            // throughout April.
            db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (@p0, @p1, @p2)",
                kadId, new DateTime(2024, 4, 2), new DateTime(9998, 12, 31));
            DateTime april = new DateTime(2024, 4, 1);

            Assert.Equal(new DateTime(2005, 3, 15), new KadarPoRed(kadId, new DateTime(2024, 4, 30)).dataRajdane);

            // Both overloads, with their different argument orders, must give one entry and the
            // same latest row.
            KadriPoRedCollection naznacheni = new KadriPoRedCollection("5301", april, false, 0);
            Assert.Equal(1, naznacheni.Count);
            Assert.Equal(new DateTime(2024, 4, 20), naznacheni[0].dataPromqna);
            Assert.Equal(new DateTime(2005, 3, 15), naznacheni[0].dataRajdane);

            KadriPoRedCollection zveno = new KadriPoRedCollection("5301", april, 0, true);
            Assert.Equal(1, zveno.Count);
            Assert.Equal(new DateTime(2024, 4, 20), zveno[0].dataPromqna);
            Assert.Equal(new DateTime(2005, 3, 15), zveno[0].dataRajdane);
        }

        // Class bonus bands from Класове > Генериране: 0 years 2%, 5 years 3.5%, 10 years 5%.
        [Fact]
        public void ClassBonusTakesTheBandReachedByTheService()
        {
            KlasCollection klasove = new KlasCollection();
            klasove.Dobavi(new KlasStaj(0m, 1, 2m, Global.rabMesec));
            klasove.Dobavi(new KlasStaj(5m, 1, 3.5m, Global.rabMesec));
            klasove.Dobavi(new KlasStaj(10m, 1, 5m, Global.rabMesec));

            // The band taken is the highest whose years are reached: 7.25 passes 5 but not 10, so
            // 3.5%; 0.5 only reaches the 0-year band.
            Assert.Equal(2m, klasove.Procent(0.5m, 1));
            Assert.Equal(3.5m, klasove.Procent(7.25m, 1));
            Assert.Equal(5m, klasove.Procent(12m, 1));
            // No band was added with 2 as its second argument, so 2 gives 0.
            Assert.Equal(0m, klasove.Procent(7.25m, 2));
        }

        // A leave of June inside a year-long appointment.
        [Fact]
        public void PeriodAddedInsideAnotherKeepsThePeriodsInDateOrder()
        {
            NazUvoPeriodCollection periodi = new NazUvoPeriodCollection();
            periodi.Dobavi(new NazUvoPeriod(new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
            periodi.Dobavi(new NazUvoPeriod(new DateTime(2024, 6, 1), new DateTime(2024, 6, 30)));

            // The June leave cuts the year into 1.1-31.5, June itself and 1.7-31.12, in date
            // order.
            Assert.Equal(3, periodi.Count);
            Assert.Equal(new DateTime(2024, 5, 31), periodi[0].To);
            Assert.Equal(new DateTime(2024, 6, 1), periodi[1].From);
            Assert.Equal(new DateTime(2024, 7, 1), periodi[2].From);
        }
    }

    /// <summary>Кадрова информация's fields as the field chooser of the reports (FrmIzborPole) names them.</summary>
    public class EmployeeFieldsTests : NovaFirmaTests
    {
        public EmployeeFieldsTests(FirmaDB db) : base(db) { }

        // Every field named as the chooser offers it gives the employee's value, the NKPD code among them.
        [Fact]
        public void EachOfferedFieldGivesTheEmployeesValue()
        {
            MonthCycleTests.Nomenklaturi(db, Dekemvri);
            int kadID = 0;
            Dialogs.Closing(() => kadID = MonthCycleTests.NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2500m));
            Kadar k = new KadarCollection((long)kadID, Dekemvri)[0];
            // Setting the NKPD, the supplementary agreement number and oid gives those fields a
            // value to compare.
            k.nkpd = new Nkpd("24116001", "Счетоводител", 2026);
            k.nomerDopSporaz = "17";
            k.oid = 1;

            // The attribute's field names must follow the indexer's numbering: name i has to give
            // the same value as position i.
            string[] poleta = ((ImeGrupaAttribute)typeof(Kadar).GetCustomAttributes(typeof(ImeGrupaAttribute), false)[0]).poleta;
            for (int i = 0; i < poleta.Length; i++)
                Assert.Equal(k[i, TipDanni.код], k[poleta[i], TipDanni.код]);
        }
    }
}
