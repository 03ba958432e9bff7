using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Resources;
using System.Text.RegularExpressions;
using Sdelno;
using Xunit;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.SdelnoTests
{
    /// <summary>
    /// A company database made by the project's own script (DBZaplatiCreate's DBZaplati resource) on the
    /// SQL Server stand-in at 127.0.0.1:ZAPLATI_SQL_PORT (default 1433), with three employees and the
    /// coefficient kinds that the piece-work classes cache on first use.
    /// </summary>
    public sealed class SdelnoDB : IDisposable
    {
        static string Port { get { return Environment.GetEnvironmentVariable("ZAPLATI_SQL_PORT") ?? "1433"; } }
        static string SaPassword { get { return Environment.GetEnvironmentVariable("ZAPLATI_SA_PASSWORD") ?? "Zaplati2026"; } }

        public static string ConnStr(string db)
        {
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + db + ";User ID=sa;Password=" + SaPassword + ";Pooling=false";
        }

        public static readonly DateTime Mesec = new DateTime(2024, 3, 1);
        public readonly string Ime = "ZpSdelno" + Guid.NewGuid().ToString("N").Substring(0, 8);

        public SdelnoDB()
        {
            ResourceManager rm = new ResourceManager("DBZaplatiCreate.Properties.Resources",
                typeof(DBZaplatiCreate.FrmDobaviPredpr).Assembly);
            string script = rm.GetString("DBZaplati").Replace("DBZaplati", Ime);
            using (SqlConnection conn = new SqlConnection(ConnStr("master")))
            {
                conn.Open();
                foreach (string batch in Regex.Split(script, @"^\s*GO\s*$", RegexOptions.Multiline))
                {
                    if (batch.Trim().Length == 0) continue;
                    using (SqlCommand cmd = new SqlCommand(batch, conn)) cmd.ExecuteNonQuery();
                }
            }
            Global.strPredprConn = Global.strMainConn = ConnStr(Ime);
            Global.rabMesec = Global.tekMesec = Mesec;
            for (int kad = 101; kad <= 103; kad++)
                Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch) values (@p0, @p1, @p2, @p3, '8503120000', 0)",
                    kad, Mesec, kad.ToString(), "Служител " + kad);
            // KoeficientBrig reads its kinds once, so they are in place before any test runs.
            Exec("insert into sdelno_koef_nom (koef_ime, koef_flagove) values (N'Квалификация', 0)");
            Exec("insert into sdelno_koef_nom (koef_ime, koef_flagove) values (N'Стаж', 0)");
            Exec("insert into sdelno_koef_nom (koef_ime, koef_flagove) values (N'Брой служители', 2)");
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
            using (SqlConnection m = new SqlConnection(ConnStr("master")))
            {
                m.Open();
                new SqlCommand("drop database [" + Ime + "]", m).ExecuteNonQuery();
            }
        }
    }

    public class SdelnoTests : IClassFixture<SdelnoDB>
    {
        readonly SdelnoDB db;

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
        static Porachka NovaBrigada(string ime, decimal suma, Dictionary<int, float[]> koeficienti)
        {
            Brigada b = new Brigada();
            b.brigada = ime;
            Assert.True(b.DobaviDB());
            foreach (int kad in koeficienti.Keys)
                Assert.True(b.DobaviKadar(kad));
            Porachka por = new Porachka();
            por.nomer = "П-" + ime;
            Assert.True(por.DobaviDB());
            BrigadaKoef bk = new BrigadaKoef(b);
            Assert.True(bk.DobaviPorachka(por));
            PorachkaKoef pk = bk.KoeficientiZaPorachka(por.ID);
            pk.dopSuma = suma;
            foreach (KeyValuePair<int, float[]> kv in koeficienti)
                for (int i = 0; i < kv.Value.Length; i++)
                    pk.kadKoeficienti[kv.Key][i].koeficient = kv.Value[i];
            pk.Zapazi(0);
            return por;
        }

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
                Assert.Equal(0.333f, bk.sumiKadri[kad][por.ID].koef);
                Assert.Equal(33.33m, bk.sumiKadri[kad][por.ID].suma);
            }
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
            Porachka.PopalniSpisak(tekushti, true);
            Assert.Contains(otvorena, tekushti);
            Assert.DoesNotContain(prikliuchena, tekushti);
            Assert.Equal("Клиент ООД", tekushti.Find(p => p.Equals(otvorena)).klient.klient);

            List<Porachka> vsichki = new List<Porachka>();
            Porachka.PopalniSpisak(vsichki, false);
            Assert.Contains(prikliuchena, vsichki);
        }
    }
}
