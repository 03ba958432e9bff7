/*
 * Tests payroll sheets, top-ups, recapitulations, overpaid sums and the advance insurance report
 * against a live company database, by saving objects, reading them back by their key and checking
 * the totals. The first class shares one database across its tests through the FirmaDB fixture, so
 * rows one test inserts remain for the others. The second class builds a month with two new
 * employees once and drives the Рекапитулации form the way a user would. Private handlers and
 * workers are reached by reflection, and Dialogs.Closing closes the message boxes they raise and
 * returns them so a test can count them. Tests that write files first switch the current directory
 * to a fresh temporary folder and restore it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.VedRecap;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.VedRecapTests
{
    /// <summary>
    /// Payroll sheets (Vedomost), top-ups (Doplastane), recapitulations (Rekapt) and overpaid sums (Minus) of
    /// Zaplati.VedRecap, on a company database made by the project's own script on the SQL Server stand-in
    /// (fixture FirmaDB of the ZPClasses tests).
    /// </summary>
    public class VedRecapTests : IClassFixture<FirmaDB>
    {
        /// <summary>
        /// Shared by every test of the class, so its database keeps what earlier tests stored.
        /// </summary>
        readonly FirmaDB db;
        /// <summary>
        /// The work month under which every sheet, recap and overpaid sum of the class is booked;
        /// payment dates are set separately.
        /// </summary>
        static readonly DateTime Mesec = new DateTime(2024, 3, 1);

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test; the count
        /// guard seeds the pay items only on the first run, because the database outlives the
        /// instances.
        /// </summary>
        public VedRecapTests(FirmaDB db)
        {
            this.db = db;
            if (Broi("select count(*) from pera") == 0)
            {
                db.Exec("update kat_personal set kgp_ime = N'Работници' where kgp_nom = 1");
                db.Exec("update kat_personal set kgp_ime = N'Служители' where kgp_nom = 2");
                // @p0 to @p3 fill the name, type, code and accrual flag; the summing flag is fixed
                // at 1 and the remaining flags at 0 for every seeded item.
                string pero = "insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) values (@p0, @p1, @p2, @p3, 1, 0, 0, 0, 0, 0)";
                // The accruals (codes 101 and 102) pass 1 as the accrual flag and the deductions
                // (501 to 504) pass 0; Ved and the tests below use these same codes.
                db.Exec(pero, "Основна заплата", (int)TIP_PERO.t10_ZAR_TYPE, 101, 1);
                db.Exec(pero, "Премия", (int)TIP_PERO.t18_PREMIA_TYPE, 102, 1);
                db.Exec(pero, "Аванс", (int)TIP_PERO.t42_AVANS_TYPE, 501, 0);
                db.Exec(pero, "Осиг. вноски работодател", (int)TIP_PERO.t97_OsVn_TYPE, 502, 0);
                db.Exec(pero, "ДОД", (int)TIP_PERO.t40_DOD_TYPE, 503, 0);
                db.Exec(pero, "Профсъюзен внос", (int)TIP_PERO.t60_PROFS_TYPE, 504, 0);
            }
            // Runs on every construction, after the guarded seeding, so the items are in the table
            // when it is called.
            Pero.InitNachUdr();
        }

        /// <summary>
        /// Builds an unsaved sheet for kadID in the test month with one salary accrual and three
        /// deductions (advance, tax and union dues), each marked sumira so that it counts in the
        /// totals; the text fields are left empty because only the amounts vary between calls.
        /// </summary>
        static Vedomost Ved(int kadID, DateTime plastane, decimal zaplata, decimal avans, decimal dod, decimal vnos)
        {
            Vedomost ved = new Vedomost();
            ved.kadID = kadID;
            ved.rabMesec = Mesec;
            ved.plastane = plastane;
            ved.osigStaj = ved.trudovStaj = ved.dlajnost = ved.rabDen = "";
            ved.nachisleniq.Add(new VedPero(ved, 101, "Основна заплата", true, zaplata, "", 0, TIP_PERO.t10_ZAR_TYPE, 0, -1) { sumira = true });
            ved.udrajki.Add(new VedPero(ved, 501, "Аванс", false, avans, "", 0, TIP_PERO.t42_AVANS_TYPE, 0, 0) { sumira = true });
            ved.udrajki.Add(new VedPero(ved, 503, "ДОД", false, dod, "", 0, TIP_PERO.t40_DOD_TYPE, 0, 0) { sumira = true });
            ved.udrajki.Add(new VedPero(ved, 504, "Профсъюзен внос", false, vnos, "", 0, TIP_PERO.t60_PROFS_TYPE, 0, 0) { sumira = true });
            return ved;
        }

        int Broi(string sql, params object[] param)
        {
            using (SqlConnection conn = new SqlConnection(FirmaDB.ConnStr(db.Ime)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                // Each argument gets its positional name, so the SQL must refer to @p0 for the
                // first argument, @p1 for the second, and so on.
                for (int i = 0; i < param.Length; i++) cmd.Parameters.AddWithValue("@p" + i, param[i]);
                conn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
        }

        /// <summary>
        /// Accruals are 1500 summed plus 200 not summed, and deductions are 400 summed plus an
        /// employer-paid 300; after reading the sheet back by employee and month, the totals must
        /// come to 1500 and 400 rather than 1700 and 700.
        /// </summary>
        [Fact]
        public void PayrollSheetReadBackCountsOnlySummedLinesInItsTotals()
        {
            Vedomost ved = new Vedomost();
            ved.kadID = 903;
            ved.rabMesec = Mesec;
            ved.plastane = new DateTime(2024, 4, 10);
            ved.osigStaj = ved.trudovStaj = "05г.03м.07д.";
            ved.dlajnost = "Счетоводител";
            ved.rabDen = "21.00/21.00";
            ved.otraboteniDni = 21;
            ved.nachisleniq.Add(new VedPero(ved, 101, "Основна заплата", true, 1500m, "21 дни", 0, TIP_PERO.t10_ZAR_TYPE, 0, -1) { sumira = true });
            ved.nachisleniq.Add(new VedPero(ved, 102, "Премия", true, 200m, "", 0, TIP_PERO.t18_PREMIA_TYPE, 0, -1));
            ved.udrajki.Add(new VedPero(ved, 501, "Аванс", false, 400m, "", 0, TIP_PERO.t42_AVANS_TYPE, 0, 0) { sumira = true });
            ved.udrajki.Add(new VedPero(ved, 502, "Осиг. вноски работодател", false, 300m, "", 0, TIP_PERO.t97_OsVn_TYPE, 0, 0) { otRabotodatel = true });
            // Saving sets vedID, which the sheet loaded from the database must then carry.
            Assert.True(ved.DobaviDB(null));

            // Loads by employee 903 and the test month; no other test uses this employee, so this
            // is the sheet just saved.
            Vedomost procetena = new Vedomost(903, Mesec);

            Assert.Equal(ved.vedID, procetena.vedID);
            Assert.Equal(2, procetena.nachisleniq.Count);
            Assert.Equal(2, procetena.udrajki.Count);
            // The unsummed bonus and the employer-paid contributions stay out of the employee's totals.
            Assert.Equal(1500m, procetena.obstoNachisleniq);
            Assert.Equal(400m, procetena.obstoUdrajki);
            VedPero rabotodatel = procetena.udrajki.Find(p => p.kod == 502);
            // The employer flag must come back from the database, and the line must still be left
            // out of the sum.
            Assert.True(rabotodatel.otRabotodatel);
            Assert.False(rabotodatel.sumira);
            Assert.False(procetena.nachisleniq.Find(p => p.kod == 102).sumira);
            Assert.Equal("Счетоводител", procetena.dlajnost);
        }

        /// <summary>
        /// Worked case for employee 904: the salary goes from 1000 to 1200, the advance is 400 on
        /// both sheets, tax goes from 100 to 120 and dues from 10 to 12; the expected results are
        /// sum 200, tax 20, dues 2 and net 178.
        /// </summary>
        [Fact]
        public void TopUpIsTheLaterSheetOfTheMonthLessTheEarlierOne()
        {
            // The month's summators are initialised before any Doplastane is built.
            Doplastane.InitSumatori(Mesec);
            Vedomost stara = Ved(904, new DateTime(2024, 4, 10), 1000m, 400m, 100m, 10m);
            Vedomost nova = Ved(904, new DateTime(2024, 4, 20), 1200m, 400m, 120m, 12m);
            Assert.True(stara.DobaviDB(null));
            Assert.True(nova.DobaviDB(null));

            // As the Доплащания form compares them: the later sheet of the month against the earlier one.
            Doplastane dop = new Doplastane(new Vedomost(904, Mesec), stara);

            // The advance is on both sheets and cancels out; tax and union dues go to their own columns.
            Assert.Equal(200m, dop.suma);
            Assert.Equal(20m, dop.dod);
            Assert.Equal(2m, dop.profChlenskiVnos);
            // The net is 200 - 20 - 2 = 178; the advance difference of 0 changes nothing.
            Assert.Equal(178m, dop.chistaSuma);
            // Loading the sheet by employee and month gives the later sheet of the two (the one
            // paid on the 20th), which is why it serves as the newer operand.
            Assert.Equal(nova.vedID, dop.novaVedID);
            Assert.Equal(stara.vedID, dop.staraVedID);
            // The top-up is dated by the payment date of the later sheet.
            Assert.Equal(nova.plastane, dop.dataDoplastane);
        }

        /// <summary>
        /// The Доплащания form is opened with no filter text and no top-ups in the list, and its
        /// private delete handler is invoked directly; the test passes only if no message box
        /// appears.
        /// </summary>
        [Fact]
        public void DeleteOnTopUpsOpenedWithoutRowsDoesNothing()
        {
            // The work month and the current month are both set to the test month before the form
            // is built.
            Global.rabMesec = Global.tekMesec = Mesec;
            using (FrmDoplastaniq f = new FrmDoplastaniq(""))
            {
                f.Show();
                // Processes pending window messages so the form is fully shown before the handler
                // is invoked.
                System.Windows.Forms.Application.DoEvents();
                List<string> shown = Zaplati.Tests.SqlServerLibTests.Dialogs.Closing(() =>
                    typeof(FrmDoplastaniq).GetMethod("bIztrii_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }));
                Assert.Empty(shown);
            }
        }

        /// <summary>
        /// The recap's key fields are the unit "01", the month, the corrections flag and the birth
        /// filter; the rows go into two element and column slots.
        /// </summary>
        [Fact]
        public void StoredRecapIsReadBackUnderItsOwnKeyFieldsOnly()
        {
            Rekapt rek = new Rekapt("01", Mesec, true, FilterRodeni.bezuslovno, 0, false);
            // -1 marks a recap that has not been stored yet.
            Assert.Equal(-1, rek.recID);
            // The two-part indexer gives the rows of one element and column as a map from key to
            // amount and count.
            rek[RekElementi.FRZ, 1].Add(new RekaptDanniKliuch(5, 0), new RekaptDanni(1234.56m, 21));
            rek[RekElementi.SOC_ZKPO, 2].Add(new RekaptDanniKliuch(21, 0), new RekaptDanni(10.25m, 70));

            // Saving assigns a positive recID.
            Assert.True(rek.DobaviDB(null));
            Assert.True(rek.recID > 0);

            // Built with true as its last argument, the constructor finds the stored recap by its
            // key fields and loads its rows.
            Rekapt procetena = new Rekapt("01", Mesec, true, FilterRodeni.bezuslovno, 0, true);
            Assert.Equal(rek.recID, procetena.recID);
            RekaptDanni frz = procetena[RekElementi.FRZ, 1, new RekaptDanniKliuch(5, 0)];
            Assert.Equal(1234.56m, frz.suma);
            Assert.Equal(21, frz.stoinost);
            Assert.Equal(70, procetena[RekElementi.SOC_ZKPO, 2, new RekaptDanniKliuch(21, 0)].stoinost);
            // The three-part indexer returns null when the key is missing from that column; FRZ
            // rows exist only in column 1.
            Assert.Null(procetena[RekElementi.FRZ, 2, new RekaptDanniKliuch(5, 0)]);

            // The same unit and month without corrections, or another birth filter, is another recap.
            Assert.Equal(-1, new Rekapt("01", Mesec, false, FilterRodeni.bezuslovno, 0, true).recID);
            // Changing either the corrections flag or the birth filter finds no stored recap, so
            // recID stays -1.
            Assert.Equal(-1, new Rekapt("01", Mesec, true, FilterRodeni.predi60, 0, true).recID);
        }

        /// <summary>
        /// Worked case: key 5 gives 100 - 30 = 70 and count 2 - 1 = 1, while key 7, present only in
        /// the older recap, gives 0 - 50 = -50 and count -2.
        /// </summary>
        [Fact]
        public void DifferentialRecapSubtractsRowsAndNegatesRowsOnlyTheOlderHas()
        {
            RekaptDanniKliuch k5 = new RekaptDanniKliuch(5, 0), k7 = new RekaptDanniKliuch(7, 0);
            Rekapt tekast = new Rekapt();
            tekast[RekElementi.FRZ, 1].Add(k5, new RekaptDanni(100m, 2));
            Rekapt predishen = new Rekapt();
            predishen[RekElementi.FRZ, 1].Add(k5, new RekaptDanni(30m, 1));
            predishen[RekElementi.FRZ, 1].Add(k7, new RekaptDanni(50m, 2));

            // The subtraction operator returns a new recap, as the checks on both operands below
            // confirm.
            Rekapt razlika = tekast - predishen;

            Assert.Equal(70m, razlika[RekElementi.FRZ, 1, k5].suma);
            Assert.Equal(1, razlika[RekElementi.FRZ, 1, k5].stoinost);
            Assert.Equal(-50m, razlika[RekElementi.FRZ, 1, k7].suma);
            Assert.Equal(-2, razlika[RekElementi.FRZ, 1, k7].stoinost);
            // Neither operand changes.
            Assert.Equal(100m, tekast[RekElementi.FRZ, 1, k5].suma);
            Assert.Equal(50m, predishen[RekElementi.FRZ, 1, k7].suma);
            Assert.Null(tekast[RekElementi.FRZ, 1, k7]);
        }

        [Fact]
        public void ElementNumbersOfTheOtherNumberingCloseTheirGaps()
        {
            // Pins six points of the mapping from the other element numbering, showing that
            // numbers after a gap shift down to the next element rather than keeping their
            // position.
            Assert.Equal(RekElementi.FRZ_Vsichko_jeni, Rekapt.ZWRekElementToZaplati(2));
            Assert.Equal(RekElementi.FRZ_VOkod, Rekapt.ZWRekElementToZaplati(4));
            Assert.Equal(RekElementi.DOO_Vsichko, Rekapt.ZWRekElementToZaplati(13));
            Assert.Equal(RekElementi.OtrDni, Rekapt.ZWRekElementToZaplati(30));
            Assert.Equal(RekElementi.T55_RAB, Rekapt.ZWRekElementToZaplati(36));
            Assert.Equal(RekElementi.PO_Ostatak, Rekapt.ZWRekElementToZaplati(39));
        }

        /// <summary>
        /// Stores an overpaid sum and a recovered sum for employee 901 (number 07001) and an
        /// overpaid sum for 902 (number 08001), then deletes unit 07's overpaid sums for the month;
        /// only 901's overpaid row may go.
        /// </summary>
        [Fact]
        public void RecapOverpaidSumsOfAUnitAreReplacedButRecoveredSumsStay()
        {
            // Both employees get a staff record dated before the month, under numbers of different
            // units.
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno) values (@p0, @p1, @p2)", 901, new DateTime(2024, 1, 1), "07001");
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno) values (@p0, @p1, @p2)", 902, new DateTime(2024, 1, 1), "08001");

            // What the recap saves for an employee whose deductions exceed the accruals.
            Assert.True(new Minus(new NadvzetiSumi(901, "Иван Петров", "07001", -40m), Mesec).DobaviDB());
            // The recovered sum of 15 is stored as ns_tip 1 and must survive the deletion.
            Assert.True(new Minus(901, Mesec, 15m, Minus.TipMinus.VazstanovenaSumaVed, "възст.").DobaviDB());
            Assert.True(new Minus(902, Mesec, -25m, Minus.TipMinus.NadvzetaSuma, "").DobaviDB());
            Assert.Equal(1, Broi("select count(*) from nadvzeti_sumi where kad_id = 901 and ns_tip = 0 and ns_suma = -40 and ns_belejki = ''"));

            // Deletes for unit "07" and the test month; 902's number begins with 08 and lies
            // outside that unit.
            Assert.True(Minus.IztriiMinusi("07", Mesec));

            Assert.Equal(0, Broi("select count(*) from nadvzeti_sumi where kad_id = 901 and ns_tip = 0"));
            Assert.Equal(1, Broi("select count(*) from nadvzeti_sumi where kad_id = 901 and ns_tip = 1"));
            // 902 belongs to another unit, so its overpaid sum of -25 stays.
            Assert.Equal(1, Broi("select count(*) from nadvzeti_sumi where kad_id = 902 and ns_tip = 0"));
        }

        /// <summary>
        /// The employer's "Здравно осигуряване" summator for the month holds item 101, so only item
        /// 102's 200 may appear under other accruals, not 101's 1000.
        /// </summary>
        [Fact]
        public void OtherAccrualsOfTheRecapLeaveOutThoseOfTheEmployersHealthInsuranceSummator()
        {
            Global.rabMesec = Global.tekMesec = Mesec;
            // The employer summator "Здравно осигуряване" of the month, as FrmPromBazi saves it, holds the salary.
            PeroCollection zoPera = new PeroCollection();
            zoPera.Dobavi(new Pero(101, true));
            // Summator number -508 with the salary as its only item, saved for the test month.
            Assert.True(new Sumator(-508, "Здравно осигуряване", Mesec, 0, 0, zoPera).DobaviDB(null));

            Schetovodna schet = new Schetovodna();
            // An accounting record with no database id (-1), whose collection is for the test
            // month.
            schet.schetovodni = new SchetovodnaCollection(-1, Mesec, false);
            foreach (object[] p in new[] { new object[] { 101, 1000m }, new object[] { 102, 200m } })
            {
                Pero pero = new Pero((int)p[0], true);
                pero.schetovodna = schet;
                pero.sumira = true;     // pero_fl_sum of both rows, as the accounting record loads them
                pero.sumaPero = (decimal)p[1];
                pero.smetnataSuma = true;
                // Each item is given its amount as already calculated, so the worker reads
                // sumaPero as it stands.
                schet.pera.Dobavi(pero);
            }

            // The recap worker's step for one accounting record; it reads nothing of the form itself.
            object frm = FormatterServices.GetUninitializedObject(typeof(FrmRecap));
            // The form is created without running its constructor, so it has no controls;
            // suppressing its finalizer keeps the garbage collector from finalizing an object that
            // was never initialised.
            GC.SuppressFinalize(frm);
            Rekapt rek = new Rekapt();
            // The arguments are the recap, the record, staff category 1, the month, true, and
            // NullDate in the last place, where the corrections test passes the month the
            // corrections are for.
            typeof(FrmRecap).GetMethod("DrugiNachSumi", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm,
                new object[] { rek, schet, 1, Mesec, true, Konstanti.NullDate });

            // There must be exactly one row, item 102's 200; item 101 is held by the health
            // summator and gets no row.
            Assert.Single(rek[RekElementi.NACH_Drugi, 1]);
            Assert.Equal(200m, rek[RekElementi.NACH_Drugi, 1, new RekaptDanniKliuch(new Pero(102, true).peroId, 0)].suma);
        }

        [Fact]
        public void CorrectionsRecapForOneMonthLeavesOutCorrectionsOfOtherMonths()
        {
            Global.rabMesec = Global.tekMesec = Mesec;
            Schetovodna schet = new Schetovodna();
            schet.schetovodni = new SchetovodnaCollection(-1, Mesec, false);
            // Corrections of the bonus (an accrual) and of the union dues (a deduction) for January and
            // for February, neither item being on the record itself.
            foreach (object[] k in new[] { new object[] { 102, true, 1 }, new object[] { 102, true, 2 }, new object[] { 504, false, 1 }, new object[] { 504, false, 2 } })
            {
                Tip99 kor = new Tip99();
                kor.schetovodna = schet;
                kor.korPero = new Pero((int)k[0], (bool)k[1]);
                // The corrected item and the correction are both marked as summing.
                kor.korPero.sumira = kor.sumira = true;
                kor.nachislenie = (bool)k[1];
                kor.mesec = new DateTime(2024, (int)k[2], 1);
                kor.sumaPero = 10m * (int)k[2];
                kor.smetnataSuma = true;
                schet.korekcii.Dobavi(kor);
            }

            // The recap of the corrections made in March for February, as its second run takes a record.
            object frm = FormatterServices.GetUninitializedObject(typeof(FrmRecap));
            GC.SuppressFinalize(frm);
            Rekapt rek = new Rekapt();
            // NullDate in the last place is replaced here by February, so only corrections made
            // for February may count.
            object[] param = { rek, schet, 1, Mesec, true, new DateTime(2024, 2, 1) };
            typeof(FrmRecap).GetMethod("DrugiNachSumi", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, param);
            // Both workers run in this order on the same argument array and the same recap.
            typeof(FrmRecap).GetMethod("KorekciiBezOsnovnoPero", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, param);

            // Only February's 20 reaches the bonus row; January's 10 is left out.
            Assert.Equal(20m, rek[RekElementi.NACH_Drugi, 1, new RekaptDanniKliuch(new Pero(102, true).peroId, 0)].suma);
            Assert.Equal(20m, rek[RekElementi.NACH_Vsichko, 1, new RekaptDanniKliuch(23, 0)].suma);
            // The union-dues deduction also carries only February's 20.
            Assert.Equal(20m, rek[RekElementi.UDR, 1, new RekaptDanniKliuch(new Pero(504, false).peroId, 0)].suma);
        }

        /// <summary>
        /// The worker runs twice over one record, standing for two records of a staff category; the
        /// employer-paid item must total 2 × 100 = 200 and the advance 2 × 400 = 800.
        /// </summary>
        [Fact]
        public void EmployerPaidItemOfTheRecapAddsUpItsOwnAmounts()
        {
            Global.rabMesec = Global.tekMesec = Mesec;
            Schetovodna schet = new Schetovodna();
            schet.schetovodni = new SchetovodnaCollection(-1, Mesec, false);
            Pero avans = new Pero(501, false);
            avans.schetovodna = schet;
            avans.sumira = true;
            avans.sumaPero = 400m;
            avans.smetnataSuma = true;
            schet.pera.Dobavi(avans);
            // A type-55 item paid by the employer, holding 100, added alongside the employee's
            // advance.
            Tip55 rab = new Tip55();
            rab.schetovodna = schet;
            rab.otRabotodatel = true;
            rab.sumaPero = 100m;
            rab.smetnataSuma = true;
            schet.pera.Dobavi(rab);

            // Two records of one staff category, as the recap worker takes them one after the other.
            object frm = FormatterServices.GetUninitializedObject(typeof(FrmRecap));
            GC.SuppressFinalize(frm);
            Rekapt rek = new Rekapt();
            MethodInfo udrajki = typeof(FrmRecap).GetMethod("UdrajkiSumi", BindingFlags.NonPublic | BindingFlags.Instance);
            // Both calls go to the same recap, so each total accumulates across the two runs.
            for (int i = 0; i < 2; i++)
                udrajki.Invoke(frm, new object[] { rek, schet, 1, Mesec, true, Konstanti.NullDate });

            // Employer-paid total: 100 + 100.
            Assert.Equal(200m, rek[RekElementi.UDRRAB_Vsichko, 1, new RekaptDanniKliuch(35, 0)].suma);
            // Deductions total: 400 + 400.
            Assert.Equal(800m, rek[RekElementi.UDR_Vsichko, 1, new RekaptDanniKliuch(25, 0)].suma);
        }

        /// <summary>
        /// Fills the worker's data for insured kinds 1 and 12, writes the report from its template,
        /// and checks each row, the totals and the health-insurance line in the text written.
        /// </summary>
        [Fact]
        public void OsdAvansReportFillsTheTemplatesTablesForEachInsuredKind()
        {
            Global.rabMesec = Global.tekMesec = Mesec;
            db.Exec("insert into vid_osiguren (vo_id, vo_ime) values (1, N'Работници и служители')");
            db.Exec("insert into vid_osiguren (vo_id, vo_ime) values (12, N'Членове на кооперации')");

            // The template of the report (Zaplati/tpl), found from this source file's folder upwards.
            string tpl = null;
            // Walks up from this source file's folder until a folder holding
            // Zaplati/tpl/OsDAvans.tpl is found; if none is found, tpl stays null and the copy
            // below throws.
            for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(IzvorenFail())); tpl == null && d != null; d = d.Parent)
                if (File.Exists(Path.Combine(d.FullName, "Zaplati", "tpl", "OsDAvans.tpl")))
                    tpl = Path.Combine(d.FullName, "Zaplati", "tpl", "OsDAvans.tpl");
            // A unique folder for each run, so the template copy and the report never clash with
            // another run.
            string papka = Path.Combine(Path.GetTempPath(), "osdavans" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(papka);
            File.Copy(tpl, Path.Combine(papka, "OsDAvans.tpl"));
            string predi = Environment.CurrentDirectory;
            // The culture and current folder are saved here and restored in finally.
            CultureInfo kultura = Thread.CurrentThread.CurrentCulture;
            // The culture MainForm sets for the whole program.
            CultureInfo bg = new CultureInfo("bg-BG");
            // With "." as the decimal separator, amounts are written as 1100.50, which the
            // patterns below expect.
            bg.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = bg;
            // The report is written to the current folder, next to the template copy.
            Environment.CurrentDirectory = papka;
            try
            {
                using (FrmOsdAvans f = new FrmOsdAvans())
                {
                    // What the worker gathered: ОсД of employees born before 1960 / after 1959, ЗО, ГВРС per kind.
                    object danni = typeof(FrmOsdAvans).GetField("danniOsd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
                    // dicSO holds two amounts for each insured kind, and dicGV holds one.
                    Dictionary<int, decimal[]> so = (Dictionary<int, decimal[]>)danni.GetType().GetField("dicSO").GetValue(danni);
                    Dictionary<int, decimal> gv = (Dictionary<int, decimal>)danni.GetType().GetField("dicGV").GetValue(danni);
                    so.Add(1, new decimal[] { 400m, 1100.50m });
                    so.Add(12, new decimal[] { 0m, 300m });
                    gv.Add(1, 1500.50m);
                    gv.Add(12, 0m);
                    danni.GetType().GetField("sumaZO").SetValue(danni, 1800.50m);

                    // Zapis returns true when the report was written.
                    Assert.True((bool)typeof(FrmOsdAvans).GetMethod("Zapis", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, null));
                }
                // Read while the temporary folder is still current, in code page 1251.
                string ref_ = File.ReadAllText("OsDAvans.ref", Encoding.GetEncoding(1251));
                Assert.Contains("ОсД 'Аванс' за месец", ref_);
                Assert.Matches(@"(?m)^ +1 \| +400\.00 \| +1100\.50 \| Работници и служители\r?$", ref_);
                Assert.Matches(@"(?m)^ +12 \| +0\.00 \| +300\.00 \| Членове на кооперации\r?$", ref_);
                // Totals: 400 + 0 = 400 and 1100.50 + 300 = 1400.50.
                Assert.Matches(@"(?m)^ Общо\| +400\.00 \| +1400\.50 \|", ref_);
                Assert.Contains("Осигурителен доход за ЗО: 1800.50", ref_);
                Assert.Matches(@"(?m)^ +1 \| +1500\.50 \| Работници и служители\r?$", ref_);
                // The total is 1500.50 + 0; kind 12's zero amount leaves it unchanged.
                Assert.Matches(@"(?m)^ Общо\| +1500\.50 \|", ref_);
            }
            finally
            {
                Environment.CurrentDirectory = predi;
                Thread.CurrentThread.CurrentCulture = kultura;
                // The folder is deleted on a best-effort basis; an IOException is ignored so it
                // cannot hide the test's outcome.
                try { Directory.Delete(papka, true); } catch (IOException) { }
            }
        }

        /// <summary>
        /// Returns the path of this source file, filled in at the call site through CallerFilePath.
        /// </summary>
        static string IzvorenFail([System.Runtime.CompilerServices.CallerFilePath] string izvor = "")
        {
            return izvor;
        }
    }

    /// <summary>
    /// The month's payroll sheets and recapitulations of a new company's two employees, saved as Кадри saves
    /// new ones in departments 01 and 02, the second a member of a cooperative (December 2026, a company
    /// database of its own), and a paragraph for each kind of insured with the personal insurance in it.
    /// </summary>
    public class PayrollOfNewEmployeesTests : NovaFirmaTests, IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so this captures the folder before
        /// it is changed to papka.
        /// </summary>
        readonly string predi = Environment.CurrentDirectory;
        readonly string papka = Path.Combine(Path.GetTempPath(), "zprecap" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Seeds only when the month has no employees, because the company database is kept between
        /// instances.
        /// </summary>
        public PayrollOfNewEmployeesTests(FirmaDB db) : base(db)
        {
            if (new KadriPoRedCollection(Dekemvri).Count == 0)
            {
                MonthCycleTests.Nomenklaturi(db, Dekemvri);
                db.Exec("update kat_personal set kgp_ime = @p0 where kgp_nom = 1", "Работници");
                db.Exec("insert into vid_osiguren (vo_id, vo_ime) values (12, @p0)", "Членове на кооперации");
                int kadID = 0;
                // Creating the employees may show message boxes; they are closed, and kadID is
                // left holding the second employee's id.
                Dialogs.Closing(() =>
                {
                    MonthCycleTests.NovSlujitel(db, Dekemvri, "0101", "Иван Петров Иванов", "8506154325", 2500m);
                    kadID = MonthCycleTests.NovSlujitel(db, Dekemvri, "0201", "Мария Георгиева Димитрова", "9203117653", 1800m);
                });
                // Moves the second employee to insured kind 12.
                db.Exec("update kadri set vo_id = 12 where kad_id = @p0", kadID);
                // Each paragraph is tied to one insured kind and to every item with code 64, with
                // no birth filter, for the test month.
                foreach (object[] p in new[] { new object[] { "П1", 1 }, new object[] { "П12", 12 } })
                {
                    db.Exec("insert into paragrafi (par_ime, par_info, par_dop_ime, par_osn, par_dop_osn, par_rodeni, par_rab_mesec, par_bezkosig) " +
                        "values (@p0, '', '', '', '', @p1, @p2, 0)", p[0], (int)FilterRodeni.bezuslovno, Dekemvri);
                    db.Exec("insert into par_vo (par_id, vo_id) select par_id, @p1 from paragrafi where par_ime = @p0", p[0], p[1]);
                    db.Exec("insert into par_pera (par_id, pero_id) select r.par_id, p.pero_id from paragrafi r, pera p where r.par_ime = @p0 and p.pero_kod = 64", p[0]);
                }
            }
            // Set again on every construction, whether or not this instance did the seeding.
            Pero.InitNachUdr();
            Global.promBaziRMesec = new PromBazi(Dekemvri);
            Global.usrSettings = new ZPUsrSettings(true, "");
            // The recaps write their files to the current folder.
            Directory.CreateDirectory(papka);
            // Every test of the class runs in its own empty temporary folder.
            Environment.CurrentDirectory = papka;
        }

        public void Dispose()
        {
            // Restores the folder before deleting papka.
            Environment.CurrentDirectory = predi;
            try { Directory.Delete(papka, true); } catch (IOException) { }
        }

        // Рекапитулации with two departments printed together, as a user opens it.
        static FrmRecap Forma()
        {
            // Shows the form, ticks printing by departments, chooses to print them together, gives
            // departments 01 and 02, and enters "0" in eRazredka.
            FrmRecap f = new FrmRecap();
            f.Show();
            ((System.Windows.Forms.CheckBox)Pole(f, "ckbPoPodeleniq")).Checked = true;
            ((System.Windows.Forms.RadioButton)Pole(f, "rbPodObsta")).Checked = true;
            Pole(f, "ePodeleniq").Text = "01;02";
            Pole(f, "eRazredka").Text = "0";
            return f;
        }

        // The same form set for the month's plain recap of every employee, with or without corrections.
        static FrmRecap RecapZaMeseca(bool korekcii)
        {
            // Based on Forma, with paragraphs off, corrections as given, all employees and a
            // single month.
            FrmRecap f = Forma();
            ((System.Windows.Forms.CheckBox)Pole(f, "ckbParag")).Checked = false;
            ((System.Windows.Forms.CheckBox)Pole(f, "ckbKor")).Checked = korekcii;
            ((System.Windows.Forms.RadioButton)Pole(f, "rbVsichki")).Checked = true;
            ((System.Windows.Forms.RadioButton)Pole(f, "rbMesec")).Checked = true;
            return f;
        }

        static System.Windows.Forms.Control Pole(FrmRecap f, string ime)
        {
            // Reads a private control field of the form by name.
            return (System.Windows.Forms.Control)typeof(FrmRecap).GetField(ime, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        // The form's OK: the message boxes it shows, and the combined file when one was written.
        static List<string> OK(FrmRecap f, out string fail)
        {
            // Invokes the private OK handler and collects the message boxes it raises.
            List<string> dialozi = Dialogs.Closing(() => typeof(FrmRecap).GetMethod("bOK_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty }));
            // The open forms are copied to a list first, because closing a form changes
            // Application.OpenForms.
            foreach (System.Windows.Forms.Form d in System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList())
                if (d is Zaplati.Pechat.FrmDocument) d.Close();
            // The first file matching *RecapT.ref is read in code page 1251; fail is null when the
            // run wrote no such file.
            string[] faili = Directory.GetFiles(".", "*RecapT.ref");
            fail = faili.Length == 0 ? null : File.ReadAllText(faili[0], Encoding.GetEncoding(1251));
            // Empties the folder so that a second OK in the same test reads only its own file.
            foreach (string ff in Directory.GetFiles(".")) File.Delete(ff);
            return dialozi;
        }

        // A sheet filled from the accounting record where the employee has none yet and no payment date is
        // given is saved dated today.
        [Fact]
        public void NewPayrollSheetWithoutPaymentDateIsSavedDatedToday()
        {
            // The first employee of department 01 and their accounting record for the month.
            int kadID = new KadriPoRedCollection("01", Dekemvri, true, 0)[0].kadID;
            Schetovodna schet = new KadarCollection((long)kadID, Dekemvri).schet[0];
            // Sums are calculated before the sheet is filled from the record.
            schet.SmetniSumi();

            Vedomost ved = null;
            // NullDate is passed as the payment date, and no message box may appear.
            Assert.Empty(Dialogs.Closing(() => ved = Vedomost.PopalvaneVedomost(kadID, schet, Konstanti.NullDate, Dekemvri, true)));

            Assert.True(ved.vedID > 0);
            // The stored sheet is dated today, read back by employee and month.
            Assert.Equal(DateTime.Today, new Vedomost(kadID, Dekemvri).plastane);
        }

        // Рекапитулации by paragraphs of the two departments printed together: each department's paragraph
        // is there, also the second's, which the first department has not.
        [Fact]
        public void CombinedParagraphRecapOfTwoDepartmentsHoldsBoth()
        {
            string recap;
            using (FrmRecap f = Forma())
            {
                ((System.Windows.Forms.CheckBox)Pole(f, "ckbParag")).Checked = true;
                ((System.Windows.Forms.CheckBox)Pole(f, "ckbParAvans")).Checked = false;
                // One OK with paragraphs on and advance paragraphs off must raise no message box.
                Assert.Empty(OK(f, out recap));
            }
            // The month's title, as each department's own file has it.
            Assert.StartsWith("Рекапитуалция по параграфи за м. ", recap);
            // Both paragraph headings appear in the combined file, including П12, which department
            // 01 does not have.
            Assert.Matches(@"(?m)^ +П1 +\r?$", recap);
            Assert.Matches(@"(?m)^ +П12 +\r?$", recap);
        }

        // Рекапитулации for a period of the two departments printed together: November to December is refused,
        // as department 02 has no recap of November, and the form stays open; December alone then sums each
        // department's recap once.
        [Fact]
        public void CombinedPeriodRecapConfirmedAgainCountsEachDepartmentOnce()
        {
            // Stores three recaps with corrections: department 01 for November (100) and December
            // (1000), and department 02 for December (10).
            foreach (object[] r in new[] { new object[] { "01", new DateTime(2026, 11, 1), 100m }, new object[] { "01", Dekemvri, 1000m }, new object[] { "02", Dekemvri, 10m } })
            {
                Rekapt rek = new Rekapt((string)r[0], (DateTime)r[1], true, FilterRodeni.bezuslovno, 0, false);
                rek[RekElementi.FRZ, 1].Add(new RekaptDanniKliuch(5, 0), new RekaptDanni((decimal)r[2], 0));
                Assert.True(rek.DobaviDB(null));
            }
            string recap;
            using (FrmRecap f = Forma())
            {
                ((System.Windows.Forms.CheckBox)Pole(f, "ckbParag")).Checked = false;
                ((System.Windows.Forms.CheckBox)Pole(f, "ckbKor")).Checked = true;
                ((System.Windows.Forms.RadioButton)Pole(f, "rbVsichki")).Checked = true;
                ((System.Windows.Forms.RadioButton)Pole(f, "rbPeriod")).Checked = true;
                // Months are entered as month and two-digit year.
                Pole(f, "eOtMes").Text = "11-26";
                Pole(f, "eDoMes").Text = "12-26";
                // November to December raises exactly one message, because department 02 has no
                // November recap; the form stays open for a second try.
                Assert.Single(OK(f, out recap));
                Pole(f, "eOtMes").Text = "12-26";
                // December alone gives 1000 + 10 = 1010, with each department counted once and
                // November's 100 left out.
                Assert.Empty(OK(f, out recap));
            }
            Assert.Contains("1010.00", recap);
        }

        // Рекапитулации for the month by departments printed separately, with one department given: the recap
        // opened is the file written.
        [Fact]
        public void SeparateRecapOfOneDepartmentOpensItsFile()
        {
            string recap;
            using (FrmRecap f = RecapZaMeseca(false))
            {
                ((System.Windows.Forms.RadioButton)Pole(f, "rbPodOtdelni")).Checked = true;
                // A trailing semicolon after the one department given.
                Pole(f, "ePodeleniq").Text = "01;";
                Assert.Empty(OK(f, out recap));
            }
            Assert.StartsWith("Рекапитуалция за м. ", recap);
        }

        // Рекапитулации for the month by departments with one department given, 02: its salary of 1800 alone,
        // not the company's 4300.
        [Fact]
        public void RecapOfOneDepartmentGivenHoldsOnlyThatDepartment()
        {
            string recap;
            using (FrmRecap f = RecapZaMeseca(false))
            {
                Pole(f, "ePodeleniq").Text = "02;";
                Assert.Empty(OK(f, out recap));
            }
            // Department 02's salary alone is 1800, against 2500 + 1800 = 4300 for the whole
            // company.
            Assert.Contains("Всичко ФРЗ                                    1800.00", recap);
        }

        // Department 01's employee with more deducted than accrued this month (an advance of 7500 on a salary of
        // 2500), for the recap's overpaid sums.
        void Nadvzeto(Action a)
        {
            // Inserts an advance item with code 42 only if none exists, so repeated calls add no
            // duplicates.
            db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "select @p0, @p1, 42, 0, 1, 0, 0, 0, 0, 0 where not exists (select * from pera where pero_kod = 42)", "Аванс", (int)TIP_PERO.t42_AVANS_TYPE);
            // Adds an advance of 7500 to employee 0101's record, whose salary is 2500, so
            // deductions exceed accruals.
            db.Exec("insert into schet_pera (schet_id, pero_id, double1, double2, int1) select s.schet_id, p.pero_id, 7500, 0, 0 " +
                "from schetovodna s, kadri k, pera p where s.kad_id = k.kad_id and k.k_slno = '0101' and p.pero_kod = 42");
            // The advance rows are removed even when the action fails, so later tests see no
            // overpayment; the item row itself stays.
            try { a(); }
            finally { db.Exec("delete from schet_pera where pero_id in (select pero_id from pera where pero_kod = 42)"); }
        }

        // Рекапитулации for the month of two departments printed together: a first OK naming a department
        // without employees is refused, and OK again lists department 01's overpaid sum once.
        [Fact]
        public void CombinedMonthRecapConfirmedAgainListsTheOverpaidSumOnce()
        {
            string recap = null;
            Nadvzeto(() =>
            {
                using (FrmRecap f = RecapZaMeseca(false))
                {
                    Pole(f, "ePodeleniq").Text = "01;03";
                    // Department 03 has no employees, so this OK raises exactly one message.
                    Assert.Single(OK(f, out recap));
                    Pole(f, "ePodeleniq").Text = "01;02";
                    Assert.Empty(OK(f, out recap));
                }
            });
            // The overpaid employee's name must appear exactly once, even though OK ran twice.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(recap, "Иван Петров Иванов"));
        }

        // Рекапитулации for the month with corrections of two departments printed together stores department
        // 01's overpaid sum once, also after department 02's run.
        [Fact]
        public void CombinedMonthRecapStoresEachOverpaidSumOnce()
        {
            Nadvzeto(() =>
            {
                try
                {
                    using (FrmRecap f = RecapZaMeseca(true))
                    {
                        string recap;
                        Assert.Empty(OK(f, out recap));
                    }
                    // Exactly one overpaid-sum row is stored for employee 0101 after both
                    // departments' runs.
                    Assert.Equal(1, Convert.ToInt32(SqlStandIn.Scalar(db.Ime, "select count(*) from nadvzeti_sumi n, kadri k where n.kad_id = k.kad_id and k.k_slno = '0101'")));
                }
                finally
                {
                    // The month's recaps with corrections are CombinedPeriodRecapConfirmedAgainCountsEachDepartmentOnce's.
                    db.Exec("delete from rekapt_pera where rec_id in (select rec_id from rekapitulacii where rec_korekcii = 1)");
                    // The rows in rekapt_pera are deleted before the recaps they belong to.
                    db.Exec("delete from rekapitulacii where rec_korekcii = 1");
                    // Clears every overpaid sum, so the count in other tests starts from an empty
                    // table.
                    db.Exec("delete from nadvzeti_sumi");
                }
            });
        }
    }
}
