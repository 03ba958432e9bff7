/*
 * Exercises the piece-work classes and their forms against a throwaway company database that the
 * SdelnoDB fixture creates from the project's own script. The fixture sets the process-wide Global
 * connection strings and month, which each test sets again in its constructor. Helpers create
 * teams, orders, operations, earnings and employees, and each test then checks amounts read back
 * through the classes, the forms or plain SQL. Forms are driven without a user: private controls
 * and handlers are reached by name through the Forms helpers, and Validating is raised by
 * reflection so that bindings write the typed text back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Sdelno;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;

namespace Zaplati.Tests.SdelnoTests
{
    /// <summary>
    /// A company database made by the project's own script (DBZaplatiCreate's DBZaplati resource) on the
    /// SQL Server stand-in at 127.0.0.1:ZAPLATI_SQL_PORT (default 1433), with three employees and the
    /// coefficient kinds that the piece-work classes cache on first use.
    /// </summary>
    public sealed class SdelnoDB : IDisposable
    {
        /// <summary>
        /// Read on every call, so the environment variable wins over the default port.
        /// </summary>
        static string Port { get { return Environment.GetEnvironmentVariable("ZAPLATI_SQL_PORT") ?? "1433"; } }
        static string SaPassword { get { return Environment.GetEnvironmentVariable("ZAPLATI_SA_PASSWORD") ?? "Zaplati2026"; } }

        /// <summary>
        /// Every test connection goes through here; only the catalog changes, between master for
        /// creating and Ime for the tests.
        /// </summary>
        public static string ConnStr(string db)
        {
            // Pooling is off, so closing a connection really ends its session on the server and no
            // pooled session keeps the database in use when Dispose drops it.
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + db + ";User ID=sa;Password=" + SaPassword + ";Pooling=false";
        }

        /// <summary>
        /// The month that all teams, earnings, accounting records and reports in these tests belong
        /// to; helpers turn a day number into a date by adding days to it.
        /// </summary>
        public static readonly DateTime Mesec = new DateTime(2024, 3, 1);
        /// <summary>
        /// "ZpSdelno" plus the first 8 hex digits of a new GUID, so each fixture instance gets its
        /// own database name.
        /// </summary>
        public readonly string Ime = "ZpSdelno" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SdelnoDB()
        {
            // The creation script is a string resource in the DBZaplatiCreate assembly, located
            // through one of its types.
            ResourceManager rm = new ResourceManager("DBZaplatiCreate.Properties.Resources",
                typeof(DBZaplatiCreate.FrmDobaviPredpr).Assembly);
            // Every occurrence of the script's database name is replaced, so it creates and uses
            // Ime instead.
            string script = rm.GetString("DBZaplati").Replace("DBZaplati", Ime);
            using (SqlConnection conn = new SqlConnection(ConnStr("master")))
            {
                conn.Open();
                // GO is a batch separator of the SQL tools, not T-SQL, so the script is cut at
                // lines holding only GO; Multiline makes ^ and $ match at each line.
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    // Splitting leaves empty pieces, for example after a final GO, which are
                    // skipped rather than sent.
                    if (batch.Trim().Length == 0) continue;
                    using (SqlCommand cmd = new SqlCommand(batch, conn)) cmd.ExecuteNonQuery();
                }
            }
            // The piece-work classes connect through these globals, so they must point at the new
            // database before anything is loaded.
            Global.strPredprConn = Global.strMainConn = ConnStr(Ime);
            Global.rabMesec = Global.tekMesec = Mesec;
            // Three employees, 101 to 103, whose staff number is the ID as text.
            for (int kad = 101; kad <= 103; kad++)
                Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch) values (@p0, @p1, @p2, @p3, '8503120000', 0)",
                    kad, Mesec, kad.ToString(), "Служител " + kad);
            // KoeficientBrig reads its kinds once, so they are in place before any test runs.
            Exec("insert into sdelno_koef_nom (koef_ime, koef_flagove) values (N'Квалификация', 0)");
            Exec("insert into sdelno_koef_nom (koef_ime, koef_flagove) values (N'Стаж', 0)");
            Exec("insert into sdelno_koef_nom (koef_ime, koef_flagove) values (N'Брой служители', 2)");
            // Built after the inserts so the month's employee list holds 101 to 103.
            Global.kadList = new KadriPoRedCollection(Mesec);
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

        public void Dispose()
        {
            // Себестойности's report leaves its connection open, so the database may still be in use.
            SqlStandIn.DropDatabase(Ime);
        }
    }

    /// <summary>
    /// xUnit shares one SdelnoDB across all tests of this class, so rows made by one test are still
    /// there in the next.
    /// </summary>
    public class SdelnoTests : IClassFixture<SdelnoDB>
    {
        readonly SdelnoDB db;

        /// <summary>
        /// xUnit makes a new instance per test and the Global fields are static, so each test
        /// resets them to this fixture's database and month.
        /// </summary>
        public SdelnoTests(SdelnoDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = SdelnoDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = SdelnoDB.Mesec;
        }

        /// <summary>
        /// Makes a team of the month with the given members and one order of the given amount, as FrmBrigKoef
        /// does, and sets each member's coefficients (in the order of the kinds: qualification, seniority,
        /// headcount).
        /// </summary>
        static Porachka NovaBrigada(string ime, decimal suma, Dictionary<int, float[]> koeficienti, Klient klient = null)
        {
            // The team is saved before members are added and the order before it is linked, so
            // both have IDs when the next calls need them.
            Brigada b = new Brigada();
            b.brigada = ime;
            Assert.True(b.DobaviDB());
            foreach (int kad in koeficienti.Keys)
                Assert.True(b.DobaviKadar(kad));
            Porachka por = new Porachka();
            por.nomer = "П-" + ime;
            if (klient != null) por.klient = klient;
            Assert.True(por.DobaviDB());
            BrigadaKoef bk = new BrigadaKoef(b);
            Assert.True(bk.DobaviPorachka(por));
            // The order's link on the team, with one coefficient list per member indexed in the
            // kinds' order; the loop below overwrites the first values of each list.
            PorachkaKoef pk = bk.KoeficientiZaPorachka(por.ID);
            pk.dopSuma = suma;
            foreach (KeyValuePair<int, float[]> kv in koeficienti)
                for (int i = 0; i < kv.Value.Length; i++)
                    pk.kadKoeficienti[kv.Key][i].koeficient = kv.Value[i];
            pk.Zapazi(0);
            return por;
        }

        /// <summary>
        /// Loads every team of the month anew from the database and returns the one holding the
        /// order, so assertions see what was saved, not in-memory objects; fails the test if no
        /// team has it.
        /// </summary>
        static BrigadaKoef Zaredena(Porachka por)
        {
            List<Brigada> brigadi = new List<Brigada>();
            Brigada.PopalniSpisak(brigadi, SdelnoDB.Mesec);
            foreach (BrigadaKoef bk in BrigadaKoef.KoeficientiBrigadi(brigadi))
                if (bk.SadarjaPorachka(por.ID))
                    return bk;
            throw new Exception("team not found");
        }

        [Fact]
        public void TeamAmountIsSplitByTheProductOfEachMembersCoefficients()
        {
            // Weights 1.5 x 2 = 3 and 1 x 1 = 1 (the headcount factor 1/2 is the same for both): 750 and 250.
            Porachka por = NovaBrigada("А", 1000m, new Dictionary<int, float[]> {
                { 101, new float[] { 1.5f, 2f, 1f } },
                { 102, new float[] { 1f, 1f, 1f } } });

            BrigadaKoef bk = Zaredena(por);
            // One entry per member, not per order.
            Assert.Equal(2, bk.sumiKadri.Count);
            Assert.Equal(750m, bk.sumiKadri[101][por.ID].suma);
            Assert.Equal(250m, bk.sumiKadri[102][por.ID].suma);
            Assert.Equal(1000m, bk.SumaBrigada());

            // The shares written for the transfer into the payroll are read back per team.
            Assert.True(bk.ZapaziSumiDB());
            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                conn.Open();
                Dictionary<int, decimal> sumi = BrigadaKoef.SumiZaKadar(101, SdelnoDB.Mesec, conn);
                Assert.Equal(750m, sumi[bk.brigada.ID]);
            }
        }

        [Fact]
        public void HeadcountWeightsAreRoundedToThreePlacesAndEachShareToCents()
        {
            // Three members, each 1/3 rounded to 0.333: 100 / 0.999 x 0.333 = 33.33 each, 99.99 in all.
            Porachka por = NovaBrigada("Б", 100m, new Dictionary<int, float[]> {
                { 101, new float[] { 1f, 1f, 1f } },
                { 102, new float[] { 1f, 1f, 1f } },
                { 103, new float[] { 1f, 1f, 1f } } });

            BrigadaKoef bk = Zaredena(por);
            foreach (int kad in new[] { 101, 102, 103 })
            {
                // An exact float comparison, so the weight must be stored as 0.333f itself.
                Assert.Equal(0.333f, bk.sumiKadri[kad][por.ID].koef);
                Assert.Equal(33.33m, bk.sumiKadri[kad][por.ID].suma);
            }
        }

        [Fact]
        public void AnOrderAddedToOrTakenOffATeamLeavesTheOthersAsTheyWere()
        {
            // The first order holds 30 x 1.00 of the team's earnings; a second order is added with the amount shared.
            Operaciq op = NovaOperaciq(61, "Опаковане", 1m);
            Porachka prva = NovaBrigada("Ж", 0m, new Dictionary<int, float[]> { { 101, new float[] { 1f, 1f, 1f } } });
            BrigZarabotka zar = new BrigZarabotka();
            zar.brigID = Zaredena(prva).brigada.ID;
            zar.operaciq = op;
            zar.broi = 30m;
            zar.porachka = prva;
            Assert.True(zar.DobaviDB());
            BrigadaKoef bk = Zaredena(prva);
            int vrazka = bk.KoeficientiZaPorachka(prva.ID).ID;
            // Set before the second order is added, so adding it must not touch the first order's
            // earnings or its link ID, both checked below.
            bk.obstaSuma = true;
            Porachka vtora = new Porachka();
            vtora.nomer = "Ж-2";
            Assert.True(vtora.DobaviDB());
            Assert.True(bk.DobaviPorachka(vtora));
            Assert.Equal(30m, bk.KoeficientiZaPorachka(prva.ID).sumaZar);
            Assert.Equal(vrazka, bk.KoeficientiZaPorachka(prva.ID).ID);

            // Taking the first order off the team leaves the second one on it.
            Assert.True(bk.IztriiPorachka(prva));
            // Reloaded from the database, so this checks the stored team, not only bk.
            Assert.False(Zaredena(vtora).SadarjaPorachka(prva.ID));

            // An order put on a team without members has no coefficients; it is taken off the team all the same.
            Brigada b = new Brigada();
            b.brigada = "И";
            Assert.True(b.DobaviDB());
            Porachka treta = new Porachka();
            treta.nomer = "И-1";
            Assert.True(treta.DobaviDB());
            Assert.True(new BrigadaKoef(b).DobaviPorachka(treta));
            // Each call builds a new BrigadaKoef, so removal and the final empty list are read
            // from the database.
            Assert.True(new BrigadaKoef(b).IztriiPorachka(treta));
            Assert.Empty(new BrigadaKoef(b).porachki);
        }

        [Fact]
        public void EarningsAreCountTimesRateRoundedAwayFromZeroOrTheFixedSum()
        {
            Operaciq op = new Operaciq();
            op.kod = 7;
            op.operaciq = "Шев";
            op.mqrka = "бр.";
            op.razcenka = 0.01m;
            Assert.True(op.DobaviDB());
            Operaciq.OpresniOperacii();

            Zarabotka poBroi = new Zarabotka();
            poBroi.kadID = 103;
            poBroi.operaciq = Operaciq.operacii[op.ID];
            poBroi.broi = 2.5m;
            poBroi.dataOt = SdelnoDB.Mesec.AddDays(4);
            Assert.True(poBroi.DobaviDB());
            // Copies poBroi's employee and operation; only its day and the fixed sum differ.
            Zarabotka gotova = new Zarabotka(poBroi);
            gotova.dataOt = SdelnoDB.Mesec.AddDays(1);
            gotova.tvardaSuma = true;
            gotova.gotovaSuma = 12.5m;
            Assert.True(gotova.DobaviDB());

            List<Zarabotka> zar = Zarabotka.ZarabotkiZaKadar(103, SdelnoDB.Mesec);
            Assert.Equal(2, zar.Count);
            // Ordered by day: the fixed sum (day 2) first, then 2.5 x 0.01 = 0.025 -> 0.03 (day 5).
            Assert.True(zar[0].tvardaSuma);
            Assert.Equal(12.5m, zar[0].smetnataSuma);
            Assert.False(zar[1].tvardaSuma);
            // 0.025 lies at the midpoint; rounding away from zero gives 0.03, where banker's
            // rounding would give 0.02.
            Assert.Equal(0.03m, zar[1].smetnataSuma);
            Assert.Equal("Шев", zar[1].operaciq.operaciq);

            // An operation is found by its code, as FrmBrigZarabotki looks it up.
            Operaciq poKod = new Operaciq(7, true);
            Assert.Equal(op.ID, poKod.ID);
            Assert.Equal("Шев", poKod.operaciq);
        }

        [Fact]
        public void FinishedOrdersAreLeftOutOfTheCurrentList()
        {
            Klient kl = new Klient();
            kl.klient = "Клиент ООД";
            Assert.True(kl.DobaviDB());
            Porachka otvorena = new Porachka();
            otvorena.nomer = "Т-1";
            otvorena.klient = kl;
            Assert.True(otvorena.DobaviDB());
            Porachka prikliuchena = new Porachka();
            prikliuchena.nomer = "Т-2";
            prikliuchena.prikliuchena = true;
            Assert.True(prikliuchena.DobaviDB());

            List<Porachka> tekushti = new List<Porachka>();
            // true asks for current orders only; the false call below asks for all of them.
            Porachka.PopalniSpisak(tekushti, true);
            Assert.Contains(otvorena, tekushti);
            Assert.DoesNotContain(prikliuchena, tekushti);
            // The client is loaded with the order, so its name is readable from the listed item.
            Assert.Equal("Клиент ООД", tekushti.Find(p => p.Equals(otvorena)).klient.klient);

            List<Porachka> vsichki = new List<Porachka>();
            Porachka.PopalniSpisak(vsichki, false);
            Assert.Contains(prikliuchena, vsichki);
        }

        /// <summary>
        /// An employee of the month with accounting records ending on the given days, as the payroll keeps them.
        /// </summary>
        void NovSlujitel(int kad, params int[] krainiDni)
        {
            // Unlike the fixture's employees, these have vo_id 1 and an appointment row whose
            // range covers the fixture's month.
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, vo_id) values (@p0, @p1, @p2, @p3, '8503120000', 0, 1)",
                kad, SdelnoDB.Mesec, kad.ToString(), "Служител " + kad);
            db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (@p0, @p1, @p2)", kad, new DateTime(2020, 1, 1), new DateTime(9998, 12, 31));
            // Each day becomes the end date of one accounting record in the month, stored in the
            // order given.
            foreach (int den in krainiDni)
                db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@p0, @p1, @p2, 0, 0)", kad, SdelnoDB.Mesec, SdelnoDB.Mesec.AddDays(den - 1));
            // Rebuilt so the new employee is in the month's list used by the forms.
            Global.kadList = new KadriPoRedCollection(SdelnoDB.Mesec);
        }

        /// <summary>
        /// Returns the instance from the refreshed Operaciq.operacii cache rather than op, so later
        /// lookups meet the same cached object.
        /// </summary>
        static Operaciq NovaOperaciq(int kod, string ime, decimal razcenka)
        {
            Operaciq op = new Operaciq();
            op.kod = kod;
            op.operaciq = ime;
            op.razcenka = razcenka;
            Assert.True(op.DobaviDB());
            Operaciq.OpresniOperacii();
            return Operaciq.operacii[op.ID];
        }

        /// <summary>
        /// den is a day of the month starting at 1; a null order leaves the earning without one.
        /// </summary>
        static void NovaZarabotka(int kad, Operaciq op, int den, decimal broi, Porachka por)
        {
            Zarabotka zar = new Zarabotka();
            zar.kadID = kad;
            zar.operaciq = op;
            zar.dataOt = SdelnoDB.Mesec.AddDays(den - 1);
            zar.broi = broi;
            if (por != null) zar.porachka = por;
            Assert.True(zar.DobaviDB());
        }

        /// <summary>What a user's typing into a box and leaving it does: the box's Validating, where a binding writes the text back.</summary>
        static void Napuska(TextBox box, string text)
        {
            box.Text = text;
            // Validating normally fires only when focus moves, which does not happen without a
            // user, so the protected OnValidating is invoked directly.
            typeof(Control).GetMethod("OnValidating", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new CancelEventArgs() });
        }

        [Fact]
        public void EditingTheItemChosenLastLeavesTheOneChosenBeforeUnchanged()
        {
            Operaciq staro = NovaOperaciq(31, "Гладене", 0.5m);
            // Операции: an operation is chosen, then "+" and a name is typed for the new one.
            using (FrmOperacii frm = new FrmOperacii())
            {
                frm.Show();
                ListBox lb = Forms.Field<ListBox>(frm, "lbOperacii");
                // Selects the saved operation, then "+" starts a new one; typing must change the
                // new item and leave the selected one unchanged.
                lb.SelectedIndex = lb.Items.IndexOf(staro);
                Forms.Click(frm, "bDobavi_Click");
                Napuska(Forms.Field<TextBox>(frm, "eOperaciq"), "Проба");
                Assert.Equal("Гладене", ((Operaciq)lb.Items[lb.Items.IndexOf(staro)]).operaciq);
            }

            // Бригадни заработки: the second entry's quantity is typed; the total counts the first one at 100.
            Brigada b = new Brigada();
            b.brigada = "Г";
            Assert.True(b.DobaviDB());
            Assert.True(b.DobaviKadar(101));
            foreach (decimal broi in new[] { 100m, 10m })
            {
                BrigZarabotka zar = new BrigZarabotka();
                zar.brigID = b.ID;
                zar.operaciq = staro;
                zar.broi = broi;
                Assert.True(zar.DobaviDB());
            }
            using (FrmBrigZarabotki frm = new FrmBrigZarabotki())
            {
                frm.Show();
                Forms.Field<ComboBox>(frm, "cbBrigadi").SelectedItem = b;
                ListBox lb = Forms.Field<ListBox>(frm, "lbZarabotki");
                lb.SelectedIndex = 0;
                lb.SelectedIndex = 1;
                // With rate 0.50 the total is (100 + 60) x 0.50 = 80; the first entry counts at
                // its own 100, not at the typed value.
                Napuska(Forms.Field<TextBox>(frm, "eBroi"), "60");
                Forms.Click(frm, "bZapazi_Click");
                // Formatted with ToString("C") in the current culture, as the box shows it.
                Assert.Equal(80m.ToString("C"), Forms.Field<TextBox>(frm, "eObstaSuma").Text);
            }

            // Бригадни коеф.: the extra sum typed for the second order stays out of the first one.
            BrigadaKoef bk = new BrigadaKoef(b);
            foreach (string nomer in new[] { "Г-1", "Г-2" })
            {
                Porachka por = new Porachka();
                por.nomer = nomer;
                Assert.True(por.DobaviDB());
                Assert.True(bk.DobaviPorachka(por));
            }
            using (FrmBrigKoef frm = new FrmBrigKoef())
            {
                frm.Show();
                Forms.Field<ComboBox>(frm, "cbBrigadi").SelectedItem = b;
                ListBox lb = Forms.Field<ListBox>(frm, "lbPorachki");
                // The extra sum is typed with the second order selected; switching to the first
                // must not carry it over.
                lb.SelectedIndex = 1;
                Napuska(Forms.Field<TextBox>(frm, "eDopSuma"), "50");
                lb.SelectedIndex = 0;
                Assert.Equal(0m, Forms.Field<BrigadaKoef>(frm, "tekBrigadaKoef").KoeficientiZaPorachka(((Porachka)lb.Items[0]).ID).dopSuma);
            }
        }

        [Fact]
        public void DailyListShowsTheEarningsOfTheTeamEntered()
        {
            // Staff numbers 7701 (team 77) and 7801 (team 78), each with an earning on an order on day 3.
            Operaciq op = NovaOperaciq(71, "Подгъв", 1m);
            Porachka por = new Porachka();
            por.nomer = "Н-1";
            Assert.True(por.DobaviDB());
            foreach (int kad in new[] { 7701, 7801 })
            {
                db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch) values (@p0, @p1, @p2, @p3, '8503120000', 0)",
                    kad, SdelnoDB.Mesec, kad.ToString(), "Служител " + kad);
                NovaZarabotka(kad, op, 3, 10m, por);
            }
            // An earning entered with no order, on day 5; a change of 7701's record on day 15 and an earning on day 20.
            NovaZarabotka(7701, op, 5, 6m, null);
            // A second kadri row for 7701, dated from day 15, so the employee has two records in
            // the month; the day-20 earning must still appear only once.
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch) values (7701, @p0, '7701', N'Служител 7701', '8503120000', 0)",
                SdelnoDB.Mesec.AddDays(14));
            NovaZarabotka(7701, op, 20, 4m, por);
            using (FrmPodnevna frm = new FrmPodnevna())
            {
                // Team 77 is entered; 7801's earning on day 3 must not be listed.
                Forms.Field<TextBox>(frm, "eZveno").Text = "77";
                Forms.Field<TextBox>(frm, "eOtDen").Text = "1";
                Forms.Field<TextBox>(frm, "eDoDen").Text = "31";
                Forms.Click(frm, "bZaredi_Click");
                List<string> redove = new List<string>();
                foreach (DataGridViewRow r in Forms.Field<DataGridView>(frm, "dgvResults").Rows)
                    redove.Add(r.Cells[0].Value + " " + r.Cells[1].Value + " " + r.Cells[7].Value);
                Assert.Equal(new[] { "03-03-2024 7701 Н-1", "05-03-2024 7701 ", "20-03-2024 7701 Н-1" }, redove);
            }
        }

        [Fact]
        public void SavingTeamCoefficientsLeavesOutAKindAMemberHasNoValueFor()
        {
            // The member's seniority value is missing, as for a kind added after the coefficients were set.
            Porachka por = NovaBrigada("К", 100m, new Dictionary<int, float[]> { { 101, new float[] { 0.5f, 1f, 1f } } });
            BrigadaKoef bk = Zaredena(por);
            // Removes only the seniority value of this member on this order, keeping qualification
            // and headcount.
            db.Exec("delete from sdelno_brigada_koef where brp_id = @p0 and koef_id = (select koef_id from sdelno_koef_nom where koef_ime = N'Стаж')",
                bk.KoeficientiZaPorachka(por.ID).ID);
            using (FrmBrigKoef frm = new FrmBrigKoef())
            {
                frm.Show();
                Forms.Field<ComboBox>(frm, "cbBrigadi").SelectedItem = bk.brigada;
                Forms.Click(frm, "bZapazi_Click");
            }
            // Three kinds exist, yet two values remain: saving did not put the missing kind back.
            Assert.Equal(2, Zaredena(por).KoeficientiZaPorachka(por.ID).kadKoeficienti[101].Count);
        }

        [Fact]
        public void TransferWritesEachPeriodsEarningsAndTheTeamShareIntoThePieceWorkItem()
        {
            // Accounting records for days 1-10 and 11-31; a piece-work item (type 10) and a salary item (type 1).
            NovSlujitel(104, 10, 31);
            // The second employee's records are stored out of order: days 31 and 10.
            NovSlujitel(106, 31, 10);
            // Shared insert for the two pay items; only name, type and code differ.
            string pero = "insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, @p1, @p2, 1, 1, 0, 0, 0, 0, 0)";
            db.Exec(pero, "Заплата", (int)TIP_PERO.t01_OZ1_TYPE, 101);
            db.Exec(pero, "Сделна заработка", (int)TIP_PERO.t10_ZAR_TYPE, 110);
            // Reloads the pay items so the new ones are known before the form loads.
            Pero.InitNachUdr();
            // Earnings on days 3 and 5 (40.00 and 12.50) and day 20 (25.00); a team share of 300.00.
            Operaciq op = NovaOperaciq(41, "Шев", 0.25m);
            // Rate 0.25: 160 pieces give 40.00, 50 give 12.50 and 100 give 25.00.
            NovaZarabotka(104, op, 3, 160m, null);
            NovaZarabotka(104, op, 5, 50m, null);
            NovaZarabotka(104, op, 20, 100m, null);
            NovaZarabotka(106, op, 3, 160m, null);
            NovaZarabotka(106, op, 20, 100m, null);
            // A one-member team with 300.00 whose shares are saved, so the transfer has a team
            // amount for 104.
            Assert.True(Zaredena(NovaBrigada("Д", 300m, new Dictionary<int, float[]> { { 104, new float[] { 1f, 1f, 1f } } })).ZapaziSumiDB());

            using (FrmKamZaplati frm = new FrmKamZaplati())
            {
                // Runs the Load handler without showing the form; its pay item list must hold only
                // the piece-work item, code 110.
                Forms.Click(frm, "FrmKamZaplati_Load");
                ComboBox cbPera = Forms.Field<ComboBox>(frm, "cbPera");
                Assert.Single(cbPera.Items);
                Pero p = (Pero)cbPera.Items[0];
                Assert.Equal(110, p.kodPero);
                // Earnings and teams (flags 1 | 2) into the database, as Прехвърляне в заплати's ОК starts it.
                BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                // Runs the private transfer body synchronously with a worker that is never
                // started; the arguments are the employees 104 and 106, the item and flags 3.
                typeof(FrmKamZaplati).GetMethod("Prehvarlqne", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] {
                    worker, new DoWorkEventArgs(null), new object[] { new KadriPoRedCollection(new List<int> { 104, 106 }, SdelnoDB.Mesec, 0), p, 3 } });
            }
            List<string> redove = new List<string>();
            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                conn.Open();
                // Ordered by employee and end date, so 106's records stored out of order come back
                // by period.
                SqlCommand cmd = new SqlCommand("select s.do_data, sp.double1, sp.int1 from schet_pera sp inner join schetovodna s on s.schet_id = sp.schet_id " +
                    "where s.kad_id in (104, 106) order by s.kad_id, s.do_data", conn);
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        redove.Add(((DateTime)r[0]).Day + ": " + Convert.ToDecimal(r[1]).ToString("0.00") + " / " + r[2]);
            }
            // The first period holds its earnings (2 days) and the team share, the second its own day.
            Assert.Equal(new[] { "10: 352.50 / 2", "31: 25.00 / 1", "10: 40.00 / 1", "31: 25.00 / 1" }, redove);
        }

        [Fact]
        public void CostOfAClientsOrdersCountsTheEarningsAtTheOperationsRateWithTheTeamShare()
        {
            NovSlujitel(105, 31);
            PromBazi pb = new PromBazi();
            // The month's bases are saved with a maximum of 3000 and set as Global.promBaziRMesec
            // before the report runs.
            pb.rabMesec = SdelnoDB.Mesec;
            pb.maxOsd = 3000m;
            Assert.True(pb.ObnoviDB((SqlTransaction)null));
            Global.promBaziRMesec = pb;
            Klient kl = new Klient();
            kl.klient = "Себестойност ООД";
            Assert.True(kl.DobaviDB());
            // On the client's order: 100 pieces at 0.40 (40.00), and 170 at a rate entered as 0.30 and changed to 0.50 (85.00).
            Operaciq shev = NovaOperaciq(51, "Шев", 0.4m);
            Operaciq kroika = NovaOperaciq(52, "Кройка", 0.3m);
            // The rate is changed and saved before the earnings are made, so 170 pieces count at
            // 0.50 = 85.00, not at 0.30 = 51.00.
            kroika.razcenka = 0.5m;
            Assert.True(kroika.ObnoviDB());
            // The team amount 169 gives the 169.00 team share expected in the report.
            Porachka por = NovaBrigada("Е", 169m, new Dictionary<int, float[]> { { 105, new float[] { 1f, 1f, 1f } } }, kl);
            NovaZarabotka(105, shev, 2, 100m, por);
            NovaZarabotka(105, kroika, 3, 170m, por);

            string oldDir = Environment.CurrentDirectory;
            string folder = Path.Combine(Path.GetTempPath(), "zp-sebest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // The test reads sebestoinost.ref from the current directory, so a temporary
                // folder is made current while the report runs.
                Environment.CurrentDirectory = folder;
                using (FrmSebestoinosti frm = new FrmSebestoinosti())
                {
                    BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    Assert.Empty(Dialogs.Closing(() => typeof(FrmSebestoinosti).GetMethod("Spravka", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] {
                        worker, new DoWorkEventArgs(null), new object[] { new List<object> { kl } } })));
                }
                // The report file is read as code page 1251, the encoding its Cyrillic labels must
                // be decoded with.
                string spravka = File.ReadAllText(Path.Combine(folder, "sebestoinost.ref"), Encoding.GetEncoding(1251));
                // 125.00 of individual earnings and the team share of 169.00.
                Assert.Contains("Осигурителен доход -               294.00;", spravka);
                Assert.Contains("Облагаема сума     -               294.00.", spravka);

                // A second client's team has only a member without an accounting record: he is left out, the report is made.
                Klient kl2 = new Klient();
                kl2.klient = "Без сметка ООД";
                Assert.True(kl2.DobaviDB());
                // Employee 102 from the fixture has no accounting record in the month.
                NovaBrigada("З", 50m, new Dictionary<int, float[]> { { 102, new float[] { 1f, 1f, 1f } } }, kl2);
                // Deleted first, so the text read afterwards comes from this second run only.
                File.Delete(Path.Combine(folder, "sebestoinost.ref"));
                using (FrmSebestoinosti frm = new FrmSebestoinosti())
                {
                    BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    Assert.Empty(Dialogs.Closing(() => typeof(FrmSebestoinosti).GetMethod("Spravka", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] {
                        worker, new DoWorkEventArgs(null), new object[] { new List<object> { kl, kl2 } } })));
                }
                spravka = File.ReadAllText(Path.Combine(folder, "sebestoinost.ref"), Encoding.GetEncoding(1251));
                // The first client's total is unchanged by the second client whose only member is
                // left out.
                Assert.Contains("Осигурителен доход -               294.00;", spravka);
            }
            finally
            {
                // The old directory is restored before deleting, since Windows will not delete a
                // folder that is a process's current directory.
                Environment.CurrentDirectory = oldDir;
                Directory.Delete(folder, true);
            }
        }
    }
}
