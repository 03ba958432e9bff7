using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Text;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zaplati.Spravki;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.SpravkiTests
{
    /// <summary>
    /// Reports of the Справки menu (part 010) on a company database made by the project's own script on
    /// the SQL Server stand-in (fixture FirmaDB of the ZPClasses tests).
    /// </summary>
    public class SpravkiTests : IClassFixture<FirmaDB>, IDisposable
    {
        readonly FirmaDB db;
        readonly CultureInfo kultura = Thread.CurrentThread.CurrentCulture;

        public SpravkiTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = kultura;
        }

        // The culture MainForm sets for the program: bg-BG with '.' as the decimal separator.
        static void KulturaNaPrograma()
        {
            CultureInfo bg = new CultureInfo("bg-BG");
            bg.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture = bg;
        }

        object Stoinost(string sql, params object[] param)
        {
            using (SqlConnection conn = new SqlConnection(FirmaDB.ConnStr(db.Ime)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < param.Length; i++) cmd.Parameters.AddWithValue("@p" + i, param[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        // Данъчни справки: the other-employer data typed in FrmDopRab are kept per employee and read
        // back the next time the dialog opens for that employee; "Нулирай всички" clears every employee.
        [Fact]
        public void OtherEmployerDataAreKeptPerEmployeeUntilClearedForAll()
        {
            KulturaNaPrograma();
            DopRabotodatel d = new DopRabotodatel(701);
            d.sOblDoh1 = "1200.50";
            d.sLO = "96.04";
            d.sVDod = "15";
            d.rabIme1 = "Фирма ООД";
            d.bulstat1 = "121212121";
            Assert.False(d.greshka);
            Assert.True(d.ObnoviDB());
            new DopRabotodatel(702) { rabIme1 = "Друга" }.ObnoviDB();

            DopRabotodatel p = new DopRabotodatel(701);
            Assert.Equal(1200.50m, p.oblDohod1);
            Assert.Equal(96.04m, p.LO);
            Assert.Equal(15m, p.vazstanovenDod);
            Assert.Equal("Фирма ООД", p.rabIme1);
            Assert.Equal("121212121", p.bulstat1);
            Assert.Equal(0m, p.oblDohod2);

            DopRabotodatel.IztriiVsichkiDB();
            Assert.Equal(0, Convert.ToInt32(Stoinost("select count(*) from dop_rabotodatel")));
            Assert.Equal("", new DopRabotodatel(702).rabIme1);
        }

        // FrmDopRab's OK: an amount that is not a number flags the error and keeps the previous value,
        // which the dialog then shows again; an empty field is zero.
        [Fact]
        public void AnAmountThatIsNotANumberFlagsTheErrorAndKeepsTheOldValue()
        {
            KulturaNaPrograma();
            DopRabotodatel d = new DopRabotodatel();
            d.sZO = "40.00";
            d.sZO = "4O.00";
            d.sDZPO = "";
            Assert.True(d.greshka);
            Assert.Equal(40m, d.ZO);
            Assert.Equal(0m, d.DZPO);
        }

        // Счетоводни схеми: a scheme and its template are stored and read back with the account split
        // into analytics, the contribution base and the birth-year filter.
        [Fact]
        public void AccountingSchemeTemplateIsReadBackWithItsBaseFilterAndAnalytics()
        {
            SchetovodnaShema sh = new SchetovodnaShema("Заплати март");
            Assert.True(sh.DobaviDB(null));
            SchShablon t = new SchShablon();
            t.shema = sh;
            t.shablon = "01??";
            t.smetkaDebit = "604 12 7";
            t.smetkaKredit = "461";
            t.procent = 12.5m;
            t.osd = SchShablon.OsD.ОсД_ФРЗ;
            t.rodeni = FilterRodeni.predi60;
            t.voKododove = "";
            t.opisanie = "";
            Assert.True(t.DobaviDB(null));

            SchetovodnaShema p = new SchetovodnaShema(sh.schID);
            Assert.Equal("Заплати март", p.ime);
            SchShablon r = Assert.Single(p.shabloni);
            Assert.Equal(SchShablon.OsD.ОсД_ФРЗ, r.osd);
            Assert.Equal(FilterRodeni.predi60, r.rodeni);
            Assert.Equal(12.5m, r.procent);
            Assert.Equal(new List<string> { "604", "12", "7", "" }, r.AnalitichnostiDebit(3));
            Assert.Equal(new List<string> { "461", "" }, r.AnalitichnostiKredit(1));
        }

        // Общи справки: copying a report stores it anew, with its columns, as "Копие на ..."; the list of
        // general reports leaves out the personnel (ЛС) reports.
        [Fact]
        public void CopiedGeneralReportIsStoredAnewAndListedApartFromPersonnelReports()
        {
            ObstaSpravka os = new ObstaSpravka();
            os.ime = "Списък по звена";
            os.poMeseci = true;
            Assert.True(os.DobaviDB());
            OS_pole pole = new OS_pole();
            pole.nomer = 1;
            pole.zaglavie = "Име";
            pole.shirina = 30;
            pole.tip = TipDanni.текст;
            os.poleta.Add(pole);
            Assert.True(os.ObnoviPoletaDB());
            int pyrvo = os.osID;
            ObstaSpravka ls = new ObstaSpravka();
            ls.ime = "ЛС справка";
            ls.lsSpravka = true;
            Assert.True(ls.DobaviDB());

            ObstaSpravka kopie = (ObstaSpravka)new ObstaSpravka(pyrvo).Paste(null);
            Assert.NotNull(kopie);
            Assert.NotEqual(pyrvo, kopie.osID);

            ArrayList obsti = new ArrayList();
            ObstaSpravka.PopalniSpisak(obsti, true);
            List<string> imena = new List<string>();
            foreach (ObstaSpravka o in obsti) imena.Add(o.ime);
            Assert.Contains("Списък по звена", imena);
            Assert.Contains("Копие на Списък по звена", imena);
            Assert.DoesNotContain("ЛС справка", imena);
            ObstaSpravka prochetena = new ObstaSpravka(kopie.osID);
            Assert.True(prochetena.poMeseci);
            Assert.Equal("Име", Assert.Single(prochetena.poleta).zaglavie);
        }

        // Общи справки, "Справка": one row per employee of the unit whose values meet the columns'
        // conditions, and the totals row of the summed columns.
        [Fact]
        public void GeneralReportListsOnlyEmployeesMeetingTheConditionAndTotalsTheSums()
        {
            string sql = "insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (@p0, '2024-03-01', @p1, @p2, " +
                "'8001010000', 0, '1753-01-01', '1753-01-01', 1, 0, 0, 8, 8, @p3, '1753-01-01', '1753-01-01', '1753-01-01', " +
                "'1753-01-01', '1753-01-01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 12, 10, '')";
            db.Exec(sql, 811, "5501", "Мария Иванова", 1000m);
            db.Exec(sql, 812, "5502", "Петър Колев", 800m);
            db.Exec(sql, 813, "5503", "Анна Димова", 1250.5m);

            ObstaSpravka os = new ObstaSpravka();
            os.ime = "Възнаграждения";
            os.obstiSumi = true;
            Assert.True(os.DobaviDB());
            PoleIztochnik ime = new PoleIztochnik("Kadar", 0, 1, TipDanni.текст, 0);
            PoleIztochnik vazn = new PoleIztochnik("Kadar", 0, 41, TipDanni.сума, 0);
            Assert.True(ime.DobaviDB(null) && vazn.DobaviDB(null));
            OS_pole p1 = new OS_pole { nomer = 1, zaglavie = "Име", shirina = 20, tip = TipDanni.текст, iztochnik = ime };
            OS_pole p2 = new OS_pole { nomer = 2, zaglavie = "Възнагр.", shirina = 10, tip = TipDanni.сума, iztochnik = vazn };
            p2.operatorSravnenie = ">";
            p2.stoinostSravnenie = "900";
            os.poleta.Add(p1);
            os.poleta.Add(p2);
            Assert.True(os.ObnoviPoletaDB());

            System.IO.StringWriter sw = new System.IO.StringWriter();
            FrmObstiSpravki.Izgotvi(new ObstaSpravka(os.osID), new KadriPoRedCollection("55", Global.rabMesec, true, 0),
                Global.rabMesec, sw);
            string izhod = sw.ToString();

            Assert.Contains("Мария Иванова", izhod);
            Assert.Contains("Анна Димова", izhod);
            Assert.DoesNotContain("Петър Колев", izhod);
            string[] redove = izhod.TrimEnd().Split('\n');
            Assert.EndsWith("2250.50", redove[redove.Length - 1].TrimEnd());
        }

        // The templates of part 010's reports (010_ZaplatiSpravki/tpl), found from this source file's folder upwards.
        static string Shabloni([System.Runtime.CompilerServices.CallerFilePath] string izvor = "")
        {
            for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(izvor)); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "010_ZaplatiSpravki", "tpl")))
                    return Path.Combine(d.FullName, "010_ZaplatiSpravki", "tpl");
            throw new DirectoryNotFoundException("010_ZaplatiSpravki/tpl");
        }

        // Данъчни справки, "Служебна бележка" for an additional employer's period: the taxable income,
        // the insurance and the tax withheld are the sums of the employee's old sums over the months.
        [Fact]
        public void TaxNoteSumsTheOldSumsOfThePeriodIntoTheTemplate()
        {
            KulturaNaPrograma();
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
            string kadri = "insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (821, @p0, '7701', N'Иван Иванов', " +
                "'8001010000', 0, '1753-01-01', '1753-01-01', 1, 0, 0, 8, 8, 1000, '1753-01-01', '1753-01-01', '1753-01-01', " +
                "'1753-01-01', '1753-01-01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 12, 10, '')";
            db.Exec(kadri, new DateTime(2024, 2, 1));
            db.Exec(kadri, new DateTime(2024, 3, 1));
            string ss = "insert into stari_sumi (kad_id, godina, mesec, ss_oblagaema_suma, ss_lichno_osig, ss_soc_razh_osig, " +
                "ss_zdravno_osig, ss_dzpo, ss_dod) values (821, 2024, @p0, @p1, @p2, @p3, @p4, @p5, @p6)";
            db.Exec(ss, 1, 1000m, 100m, 5m, 32m, 22m, 84.10m);
            db.Exec(ss, 2, 1200m, 120m, 0m, 38.40m, 26.40m, 101.52m);

            string papka = Path.Combine(Path.GetTempPath(), "spravki" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(papka);
            File.Copy(Path.Combine(Shabloni(), "notedod.tpl"), Path.Combine(papka, "notedod.tpl"));
            string predi = Environment.CurrentDirectory;
            Environment.CurrentDirectory = papka;
            try
            {
                using (FrmDanSpravka f = new FrmDanSpravka())
                {
                    BackgroundWorker w = new BackgroundWorker { WorkerReportsProgress = true };
                    object[] param = { new KadriPoRedCollection("7701", Global.rabMesec, true, 0), new DateTime(2024, 1, 1),
                        new DateTime(2024, 2, 1), null, 1, "7701" };
                    typeof(FrmDanSpravka).GetMethod("Belejka", BindingFlags.NonPublic | BindingFlags.Instance)
                        .Invoke(f, new object[] { w, new DoWorkEventArgs(null), param });
                }
                string bel = File.ReadAllText("dod.ref", Encoding.GetEncoding(1251));
                Assert.Contains("Иван Иванов", bel);
                Assert.Contains("за 01.2024", bel);
                Assert.Matches(@"1\. Облагаем доход \.+ +2200\.00", bel);
                Assert.Matches(@"2\. Задължителни осигурителни вноски[^\r\n]+ +343\.80", bel);
                Assert.Matches(@"11\. Удържан данък \.+ +185\.62", bel);
            }
            finally
            {
                Environment.CurrentDirectory = predi;
            }
        }

        // Справка назначени/уволнени: rows are ordered by staff number, and one person's rows by the
        // date of the change.
        [Fact]
        public void HiredAndDismissedRowsAreOrderedByStaffNumberThenChangeDate()
        {
            DateTime n = new DateTime(2020, 1, 1);
            sprRed a = new sprRed(1, "0002", "А", "", 0, new DateTime(2024, 2, 1), n, n, 1);
            sprRed b = new sprRed(1, "0002", "А", "", 0, new DateTime(2023, 5, 1), n, n, 1);
            sprRed c = new sprRed(2, "0001", "Б", "", 0, new DateTime(2024, 3, 1), n, n, 1);
            ArrayList l = new ArrayList { a, b, c };
            l.Sort(new sprRedComparer());
            Assert.Same(c, l[0]);
            Assert.Same(b, l[1]);
            Assert.Same(a, l[2]);
        }

        // Справка отсъствия: the form opens with its print button's image from its resources.
        [Fact]
        public void AbsenceReportFormOpensWithItsPrintButtonImage()
        {
            using (FrmSprOts f = new FrmSprOts())
            {
                Button b = (Button)f.Controls.Find("bPechat", true)[0];
                Assert.NotNull(b.Image);
            }
        }
    }
}
