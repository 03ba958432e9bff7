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
// the form helpers (private field, handler call) of the updater tests
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;
using Dialogs = Zaplati.Tests.SqlServerLibTests.Dialogs;

namespace Zaplati.Tests.SpravkiTests
{
    /// <summary>
    /// Reports of the Справки menu (Zaplati.Spravki) on a company database made by the project's own script on
    /// the SQL Server stand-in (fixture FirmaDB of the ZPClasses tests).
    /// </summary>
    public class SpravkiTests : IClassFixture<FirmaDB>, IDisposable
    {
        readonly FirmaDB db;
        readonly CultureInfo kultura = Thread.CurrentThread.CurrentCulture;
        readonly string predi = Environment.CurrentDirectory;
        readonly string xdgConfig = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        readonly ZPUsrSettings usrSettings = Global.usrSettings;
        // The test's own folder: its reports, templates and user settings (ApplicationData is XDG_CONFIG_HOME under Mono).
        readonly string papka = Path.Combine(Path.GetTempPath(), "spravki" + Guid.NewGuid().ToString("N"));

        public SpravkiTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
            Directory.CreateDirectory(papka);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(papka, "config"));
            Global.usrSettings = new ZPUsrSettings(false, "spravki");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = kultura;
            Environment.CurrentDirectory = predi;
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdgConfig);
            Global.usrSettings = usrSettings;
            foreach (Form f in new List<Form>(System.Linq.Enumerable.Cast<Form>(Application.OpenForms)))
                if (f is Zaplati.Pechat.FrmDocument) f.Dispose();
            try { Directory.Delete(papka, true); } catch (IOException) { }
        }

        // The report's templates are copied into the test's folder, which becomes the current one.
        void VPapka(params string[] shabloni)
        {
            foreach (string t in shabloni)
                File.Copy(Path.Combine(Shabloni(), t), Path.Combine(papka, t));
            Environment.CurrentDirectory = papka;
        }

        // An employee's record for the month, appointed since 2020, with the day marks of March 2024
        // (worked every working day; the 1st is a Friday, "-" marks the weekends).
        void Sluzitel(int kadId, string slNo, string ime, int dlId)
        {
            Promqna(kadId, slNo, ime, dlId, new DateTime(2024, 3, 1), 8);
            db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (@p0, '2020-01-01', '9998-12-31')", kadId);
        }

        // The employee's record from a change on that date, with the hours of the working day.
        void Promqna(int kadId, string slNo, string ime, int dlId, DateTime data, int chasove)
        {
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (@p0, @p5, @p1, @p2, " +
                "'8501010000', 0, '1753-01-01', '1753-01-01', 2, 0, 0, @p6, 8, 1000, '1753-01-01', '1753-01-01', '1753-01-01', " +
                "'1753-01-01', '1753-01-01', 0, 0, 0, @p3, 0, 0, 0, 0, 0, 1, 12, 10, @p4)",
                kadId, slNo, ime, dlId, "*;-;-;" + string.Concat(System.Linq.Enumerable.Repeat("*;*;*;*;*;-;-;", 4)), data, chasove);
        }

        // A summator of March 2024 with one item, named by its code.
        const string Sumator = "begin insert into sumatori (sum_kod, sum_ime, sum_rab_mesec, sum_t55, sum_flag) values (@p0, @p1, '2024-03-01', 0, 0); " +
            "insert into sum_pera (sum_id, pero_id) select scope_identity(), pero_id from pera where pero_kod = @p2 end";

        // The employee's accounting record for March 2024 with the items (and their flags) as
        // Разплащателни пера and Счетоводна информация store them: pay 1000.00, the employee's health
        // insurance of 3.2 % and the employer's of 4.8 % (variant 10); the month's base values.
        void Zaplata(int kadId)
        {
            db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@p0, '2024-03-01', '2024-03-31', 0, 0)", kadId);
            string pero = "if not exists (select * from pera where pero_kod = @p2) insert into pera (pero_ime, pero_tip, pero_kod, " +
                "pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) values (@p0, @p1, @p2, @p3, " +
                "@p4, @p5, @p6, @p7, 1, 0); insert into schet_pera (schet_id, pero_id, double1, double2, int1) select schet_id, " +
                "(select pero_id from pera where pero_kod = @p2), @p8, 0, @p9 from schetovodna where kad_id = @p10";
            db.Exec(pero, "Основна заплата", (int)TIP_PERO.t01_OZ1_TYPE, 901, 1, 1, 1, 1, 0, 1000m, 0, kadId);
            db.Exec(pero, "ЗО лично", (int)TIP_PERO.t47_ZO_TYPE, 947, 0, 1, 0, 0, 1, 3.2m, 0, kadId);
            db.Exec(pero, "ЗО работодател", (int)TIP_PERO.t97_OsVn_TYPE, 998, 0, 0, 0, 0, 0, 4.8m, 10, kadId);
            // The gross, the system summator ФРЗ (1) that Променливи бази names.
            db.Exec("if not exists (select * from sumatori where sum_kod = 1) " + Sumator, 1, "ФРЗ", 901);
            PromBazi pb = new PromBazi();
            pb.rabMesec = Global.rabMesec;
            pb.minZap = 933m;
            pb.maxOsd = 3750m;
            Assert.True(pb.ObnoviDB((SqlTransaction)null));
            Global.promBaziRMesec = new PromBazi(Global.rabMesec);
            Pero.InitNachUdr();
        }

        // A correction (type 99) of 50.00 to the pay (901), made in the employee's March record for March.
        void Korekciq(int kadId)
        {
            db.Exec("if not exists (select * from pera where pero_kod = 999) insert into pera (pero_ime, pero_tip, pero_kod, " +
                "pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) values " +
                "(N'Корекция', 99, 999, 1, 1, 1, 1, 0, 1, 0)");
            db.Exec("insert into schet_pera (schet_id, pero_id, double1, date1, int1, int2) select schet_id, (select pero_id " +
                "from pera where pero_kod = 999), 50, '2024-03-01', 901, 1 from schetovodna where kad_id = @p0", kadId);
        }

        // Образец К-10 for НЗОК of the unit for months ot to doMes, run as a user runs it (with the
        // employer's health insurance summator -508 of the month, and the saved advance summator when
        // given): the report's text.
        string K10(string zveno, string ot, string doMes, bool korekcii = false, string sumAvans = null)
        {
            db.Exec("if not exists (select * from sumatori where sum_kod = -508) " + Sumator, -508, "Здравно осигуряване", 998);
            VPapka("srevk10.tpl");
            using (FrmReviziqK10 f = new FrmReviziqK10())
            {
                if (sumAvans != null)
                {
                    object nastr = Forms.Field<object>(f, "nastr");
                    nastr.GetType().GetField("sSumAvans").SetValue(nastr, sumAvans);
                }
                Forms.Click(f, "FrmReviziqK10_Load");
                f.Controls.Find("eZveno", true)[0].Text = zveno;
                f.Controls.Find("eOt", true)[0].Text = ot;
                f.Controls.Find("eDo", true)[0].Text = doMes;
                ((ComboBox)f.Controls.Find("cbZa", true)[0]).SelectedIndex = 1;
                if (korekcii)
                    ((CheckBox)f.Controls.Find("ckbKorekcii", true)[0]).Checked = true;
                Dialogs.Closing(() => Forms.Click(f, "bOK_Click"));
            }
            return File.ReadAllText("srevk10.ref", Encoding.GetEncoding(1251));
        }

        // Справка 'Статистика' for the first quarter of the unit, run as a user runs it (with the saved
        // summator of additional pay when given); it writes stat.ref.
        void Statistika(string zveno, string sumDop = null)
        {
            VPapka("stat.tpl");
            using (FrmStatistika f = new FrmStatistika())
            {
                if (sumDop != null)
                {
                    object nastr = Forms.Field<object>(f, "nastr");
                    nastr.GetType().GetField("sSumDop").SetValue(nastr, sumDop);
                }
                f.Show();
                Forms.Field<ComboBox>(f, "cbPeriod").SelectedIndex = 0;
                Forms.Field<TextBox>(f, "eZveno").Text = zveno;
                Dialogs.Closing(() => Forms.Click(f, "bOK_Click"));
            }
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

        // Счетоводни схеми: a scheme made in the form and saved gives its report once the form is
        // opened again; its template on the ФРЗ base has no item and no summator (stored as none).
        [Fact]
        public void SavedSchemeGivesItsReportWhenTheFormIsOpenedAgain()
        {
            KulturaNaPrograma();
            Sluzitel(914, "9401", "Иван Колев", 0);
            Zaplata(914);
            Global.registraciq = (Registraciq)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(Registraciq));
            VPapka("Scheme.tpl");
            using (FrmSchetShemi f = new FrmSchetShemi())
            {
                f.Show();
                Forms.Field<TextBox>(f, "eShema").Text = "Заплати 94";
                Forms.Field<Button>(f, "bDobaviShema").PerformClick();
                Forms.Field<TextBox>(f, "eShablon").Text = "94";
                Forms.Field<TextBox>(f, "eDebit").Text = "604";
                Forms.Field<TextBox>(f, "eKredit").Text = "461";
                Forms.Field<TextBox>(f, "eKodPero").Text = "0";
                Forms.Field<TextBox>(f, "eKodSum").Text = "-2";
                Forms.Field<TextBox>(f, "eProcent").Text = "12.5";
                Forms.Field<Button>(f, "bDobaviShablon").PerformClick();
            }
            using (FrmSchetShemi f = new FrmSchetShemi())
            {
                f.Show();
                ListBox lbShemi = Forms.Field<ListBox>(f, "lbShemi");
                lbShemi.SelectedIndex = lbShemi.FindStringExact("Заплати 94");
                Dialogs.Closing(() => Forms.Field<Button>(f, "bSpravka").PerformClick());
            }
            Assert.Matches(@"  1\. 94 +604 +461 +12\.50% +125\.00", File.ReadAllText("Scheme.ref", Encoding.GetEncoding(1251)));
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

        // An employee's record from 1 March 2024: id, number, name and salary.
        internal const string NovKadar = "insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
            "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
            "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
            "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (@p0, '2024-03-01', @p1, @p2, " +
            "'8001010000', 0, '1753-01-01', '1753-01-01', 1, 0, 0, 8, 8, @p3, '1753-01-01', '1753-01-01', '1753-01-01', " +
            "'1753-01-01', '1753-01-01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 12, 10, '')";

        // Общи справки, "Справка": one row per employee of the unit whose values meet the columns'
        // conditions, and the totals row of the summed columns.
        [Fact]
        public void GeneralReportListsOnlyEmployeesMeetingTheConditionAndTotalsTheSums()
        {
            db.Exec(NovKadar, 811, "5501", "Мария Иванова", 1000m);
            db.Exec(NovKadar, 812, "5502", "Петър Колев", 800m);
            db.Exec(NovKadar, 813, "5503", "Анна Димова", 1250.5m);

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

        // Общи справки, "Справка": a column of an item that the month's computation fills (the
        // employee's health insurance) shows the computed amount.
        [Fact]
        public void GeneralReportShowsTheMonthsComputedDeduction()
        {
            KulturaNaPrograma();
            Sluzitel(913, "9301", "Анна Стоева", 0);
            Zaplata(913);
            ObstaSpravka os = new ObstaSpravka();
            os.ime = "Здравно осигуряване";
            Assert.True(os.DobaviDB());
            // As the field chooser makes it: the item's class, its id and the index of "Сума за месеца".
            PoleIztochnik zo = new PoleIztochnik("Tip47", Convert.ToInt64(Stoinost("select pero_id from pera where pero_kod = 947")), 2, TipDanni.сума, 0);
            Assert.True(zo.DobaviDB(null));
            os.poleta.Add(new OS_pole { nomer = 1, zaglavie = "ЗО", shirina = 10, tip = TipDanni.сума, iztochnik = zo });
            Assert.True(os.ObnoviPoletaDB());

            StringWriter sw = new StringWriter();
            FrmObstiSpravki.Izgotvi(new ObstaSpravka(os.osID), new KadriPoRedCollection("93", Global.rabMesec, true, 0), Global.rabMesec, sw);
            Assert.EndsWith(" 32.00", sw.ToString().TrimEnd().Split('\n')[4].TrimEnd());
        }

        // The templates of the reports (Zaplati/tpl), found from this source file's folder upwards.
        static string Shabloni([System.Runtime.CompilerServices.CallerFilePath] string izvor = "")
        {
            for (DirectoryInfo d = new DirectoryInfo(Path.GetDirectoryName(izvor)); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Zaplati", "tpl")))
                    return Path.Combine(d.FullName, "Zaplati", "tpl");
            throw new DirectoryNotFoundException("Zaplati/tpl");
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

            VPapka("notedod.tpl");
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

        // Справка-декларация БТ: a period within one month gives one row from its start to its end
        // date, with the working days between them.
        [Fact]
        public void LabourOfficeDeclarationRowEndsOnThePeriodsEndDate()
        {
            KulturaNaPrograma();
            Sluzitel(919, "8901", "Георги Петров", 0);
            Zaplata(919);
            VPapka("BT.tpl");
            using (FrmBT f = new FrmBT())
            {
                object[] param = { "8901", new DateTime(2024, 3, 1), new DateTime(2024, 3, 15) };
                typeof(FrmBT).GetMethod("Zapis", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { new BackgroundWorker { WorkerReportsProgress = true }, new DoWorkEventArgs(null), param });
            }
            Assert.Matches(@" 01\.03\.2024 +\| 15\.03\.2024 +\| +11 \| +11 \|", File.ReadAllText("BT.ref", Encoding.GetEncoding(1251)));
        }

        // Удостоверение образец УП3: OK runs the report's job (bound to FrmInfoEkran by its name) and
        // writes the employee's service in the period, one row per position.
        [Fact]
        public void UP3CertificateShowsTheEmployeesServiceInThePeriod()
        {
            KulturaNaPrograma();
            db.Exec("insert into dlajnosti (dl_ime, kgp_nom) values (N'Счетоводител', 1)");
            Sluzitel(911, "9101", "Мария Иванова Петрова", Convert.ToInt32(Stoinost("select dl_id from dlajnosti where dl_ime = N'Счетоводител'")));
            VPapka("UP3.tpl");
            using (FrmUP3 f = new FrmUP3())
            {
                f.Controls.Find("eSlNo", true)[0].Text = "9101";
                f.Controls.Find("eOtData", true)[0].Text = "01-03-2024";
                f.Controls.Find("eDoData", true)[0].Text = "31-03-2024";
                ((RadioButton)f.Controls.Find("rbRabDni", true)[0]).Checked = true;
                Dialogs.Closing(() => Forms.Click(f, "bOK_Click"));
            }
            string up3 = File.ReadAllText("UP3.ref", Encoding.GetEncoding(1251));
            Assert.Contains("Мария Иванова Петрова, ЕГН 8501010000", up3);
            Assert.Matches(@"  1 \| Счетоводител +\| 01-03-2024г\. +\| 31-03-2024г\. +\| +0 \| +1 \| +0 \|", up3);
        }

        // Образец К-10 for НЗОК: OK runs the month's job (bound to FrmInfoEkran by its name); the row
        // holds the unit's gross and the health contributions due by the employer and the employee.
        [Fact]
        public void K10RevisionShowsTheMonthsGrossAndHealthContributions()
        {
            KulturaNaPrograma();
            Sluzitel(912, "9201", "Петър Колев", 0);
            Zaplata(912);
            string k10 = K10("92", "03-24", "03-24");
            Assert.Matches(@" 03-2024 +\| +1000\.00 \|[^\r\n]+\| +1000\.00 \| +\| +48\.00 \| +32\.00 \|", k10);
        }

        // Помощи за деца: the summator codes saved by OK are shown when the form is opened in a later
        // session, also when a session in between read them and then saved another setting (as the
        // report's document saves its font).
        [Fact]
        public void ChildAllowanceSummatorsAreShownAgainInALaterSession()
        {
            KulturaNaPrograma();
            using (FrmSprVaznagrajdeniq f = new FrmSprVaznagrajdeniq())
            {
                f.Controls.Find("eOt", true)[0].Text = "01-24";
                f.Controls.Find("eDo", true)[0].Text = "03-24";
                f.Controls.Find("eSumMaiki", true)[0].Text = "5";
                f.Controls.Find("eSumPomosti", true)[0].Text = "6";
                f.Controls.Find("eZveno", true)[0].Text = "99";
                // The settings are saved before the unit is looked up.
                Assert.Contains(Dialogs.Closing(() => Forms.Click(f, "bOK_Click")), m => m.Contains("Не съществува такова звено!"));
            }
            Global.usrSettings = new ZPUsrSettings(false, "spravki");
            new FrmSprVaznagrajdeniq().Dispose();
            Global.usrSettings.docFont = "DejaVu Sans Mono";

            Global.usrSettings = new ZPUsrSettings(false, "spravki");
            KadarCollection kad = Global.kad;
            Global.kad = new KadarCollection(-1L, Global.rabMesec);
            try
            {
                using (FrmSprVaznagrajdeniq f = new FrmSprVaznagrajdeniq())
                {
                    Forms.Click(f, "FrmSprVaznagrajdeniq_Load");
                    Assert.Equal("5", f.Controls.Find("eSumMaiki", true)[0].Text);
                    Assert.Equal("6", f.Controls.Find("eSumPomosti", true)[0].Text);
                }
            }
            finally
            {
                Global.kad = kad;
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

        // AsWin99 export: OK with a field that is no number keeps the dialog open; once it is
        // corrected, OK exports, and a scheme name of 40 characters goes whole into the NOM file.
        [Fact]
        public void AsWinExportRunsOnceTheFieldIsCorrected()
        {
            KulturaNaPrograma();
            Sluzitel(918, "9801", "Петя Колева", 0);
            Zaplata(918);
            SchetovodnaShema sh = new SchetovodnaShema("Схема заплати март 2024 цех Пловдив 0001");
            Assert.True(sh.DobaviDB(null));
            SchShablon t = new SchShablon { shema = sh, shablon = "98", smetkaDebit = "604", smetkaKredit = "461",
                procent = 10m, osd = SchShablon.OsD.ОсД_ФРЗ, voKododove = "", opisanie = "" };
            Assert.True(t.DobaviDB(null));
            VPapka();
            using (FrmExpAsWin f = new FrmExpAsWin(new List<SchetovodnaShema> { new SchetovodnaShema(sh.schID) }))
            {
                f.Show();
                Forms.Field<TextBox>(f, "eIzhod").Text = papka;
                Forms.Field<TextBox>(f, "eDocN").Text = "x";
                Forms.Click(f, "bOK_Click");
                Assert.Equal(DialogResult.None, f.DialogResult);
                Assert.False(File.Exists("OP010001.DAT"));
                Forms.Field<TextBox>(f, "eDocN").Text = "7";
                Dialogs.Closing(() => Forms.Click(f, "bOK_Click"));
            }
            Assert.Contains("¤7¤", File.ReadAllText("OP010001.DAT", Encoding.GetEncoding(1251)));
            Assert.StartsWith("Схема заплати март 2024 цех Пловдив 0001¤", File.ReadAllText("OP010001.NOM", Encoding.GetEncoding(1251)));
        }

        // Форма 76: a working day whose hours change twice in the month shows each day's hours from
        // the change on, and the worked hours are their sum.
        [Fact]
        public void Form76ShowsTheDaysHoursFromEachChange()
        {
            Sluzitel(916, "9601", "Стоян Иванов", 0);
            Promqna(916, "9601", "Стоян Иванов", 0, new DateTime(2024, 3, 11), 6);
            Promqna(916, "9601", "Стоян Иванов", 0, new DateTime(2024, 3, 18), 4);
            VPapka();
            using (FrmForma76 f = new FrmForma76())
            {
                object[] param = { new KadriPoRedCollection("96", Global.rabMesec, false, 0), "96", 0 };
                typeof(FrmForma76).GetMethod("Spravka", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(f, new object[] { new BackgroundWorker { WorkerReportsProgress = true }, new DoWorkEventArgs(null), param });
            }
            string red = Array.Find(File.ReadAllLines("Forma76.ref", Encoding.GetEncoding(1251)), r => r.Contains("Стоян Иванов"));
            // 1, 4-8 March at 8 hours, 11-15 at 6, 18-22 and 25-29 at 4.
            Assert.Contains("| 08|   |   | 08| 08| 08| 08| 08|   |   | 06| 06| 06| 06| 06|   |   | 04| 04|", red);
            Assert.Contains("  118.00|", red);
        }

        // Справка отсъствия: an absence that starts before the period and ends after it is listed.
        [Fact]
        public void AbsenceCoveringTheWholePeriodIsListed()
        {
            Sluzitel(917, "9701", "Мария Стоева", 0);
            db.Exec("if not exists (select * from pera where pero_kod = 920) insert into pera (pero_ime, pero_tip, pero_kod, " +
                "pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) values " +
                "(N'Болничен', @p0, 920, 1, 1, 1, 1, 0, 1, 0)", (int)TIP_PERO.t20_BOLN_TYPE);
            db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (917, '2024-03-01', '2024-03-31', 0, 0)");
            db.Exec("insert into schet_pera (schet_id, pero_id, date2, date3) select schet_id, (select pero_id from pera " +
                "where pero_kod = 920), '2024-02-20', '2024-04-10' from schetovodna where kad_id = 917");
            Global.kadList = new KadriPoRedCollection(Global.rabMesec);
            using (FrmSprOts f = new FrmSprOts())
            {
                f.Show();
                CheckedListBox clbOts = Forms.Field<CheckedListBox>(f, "clbOts");
                for (int i = 0; i < clbOts.Items.Count; i++)
                    clbOts.SetItemChecked(i, ((FrmSprOts.ClbOtsItem)clbOts.Items[i]).peroKod == 920);
                Forms.Field<TextBox>(f, "eZveno").Text = "97";
                Forms.Click(f, "bPokaji_Click");
                DataGridViewRow red = Assert.Single(System.Linq.Enumerable.Where(
                    System.Linq.Enumerable.Cast<DataGridViewRow>(Forms.Field<DataGridView>(f, "dgvOts").Rows), r => !r.IsNewRow));
                Assert.Equal("20-02-2024", red.Cells["col_ot"].Value);
                Assert.Equal("10-04-2024", red.Cells["col_do"].Value);
            }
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

        // АС2007 export: each document has the template's debit row (type 1) and its credit row
        // (type 2).
        [Fact]
        public void AC2007ExportWritesTheCreditRowWithTheCreditType()
        {
            KulturaNaPrograma();
            Sluzitel(885, "8501", "Андрей Колев", 0);
            Zaplata(885);
            SchetovodnaShema sh = new SchetovodnaShema("АС2007 март");
            Assert.True(sh.DobaviDB(null));
            Assert.True(new SchShablon { shema = sh, shablon = "85", smetkaDebit = "604", smetkaKredit = "421",
                procent = 100m, osd = SchShablon.OsD.ОсД_ФРЗ, rodeni = FilterRodeni.bezuslovno, voKododove = "", opisanie = "" }.DobaviDB(null));
            VPapka();
            using (FrmExpAC2007 f = new FrmExpAC2007(new List<SchetovodnaShema> { new SchetovodnaShema(sh.schID) }))
            {
                f.Show();
                Forms.Field<TextBox>(f, "eIzhod").Text = Path.Combine(papka, "ac.xml");
                Dialogs.Closing(() => Forms.Click(f, "bOK_Click"));
            }
            System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
            xml.Load(Path.Combine(papka, "ac.xml"));
            Assert.Equal(new[] { "1", "2" }, System.Linq.Enumerable.Select(
                System.Linq.Enumerable.Cast<System.Xml.XmlNode>(xml.SelectNodes("//Document/Row/Type")), n => n.InnerText));
        }

        // Образец К-10: an employee of the unit with no accounting record for the month is left
        // out, and the others' sums still make the month's row.
        [Fact]
        public void K10RevisionLeavesOutAnEmployeeWithNoAccountingRecord()
        {
            KulturaNaPrograma();
            Sluzitel(881, "8101", "Борис Стоев", 0);
            Sluzitel(882, "8102", "Петя Илиева", 0);
            Zaplata(882);
            Assert.Matches(@" 03-2024 +\| +1000\.00 \|", K10("81", "03-24", "03-24"));
        }

        // Справка 'Статистика', first quarter: an employee of the unit with no accounting record
        // for March is left out, and the others are still counted in March.
        [Fact]
        public void QuarterlyStatisticsLeavesOutAnEmployeeWithNoAccountingRecord()
        {
            Sluzitel(886, "8601", "Росица Банова", 0);
            Sluzitel(887, "8602", "Огнян Желев", 0);
            Zaplata(887);
            Statistika("86");
            Assert.Matches(@"Отработени човекодни - общо +\| +0 \| +0 \| +21\r?\n", File.ReadAllText("stat.ref", Encoding.GetEncoding(1251)));
        }

        // Автоматични списъци for February to March: March's sum of the item holds the correction
        // made in March for March.
        [Fact]
        public void AutomaticListAddsEachMonthsOwnCorrection()
        {
            KulturaNaPrograma();
            Sluzitel(884, "8401", "Тодор Илиев", 0);
            Zaplata(884);
            Korekciq(884);
            VPapka();
            using (FrmAvtSpisaci f = new FrmAvtSpisaci())
            {
                f.Show();
                ComboBox cbNach = Forms.Field<ComboBox>(f, "cbNach");
                cbNach.SelectedIndex = cbNach.FindString("901.");
                ListBox lbPera = Forms.Field<ListBox>(f, "lbPera");
                lbPera.SelectedIndex = lbPera.FindString("901.");
                Forms.Field<TextBox>(f, "eOt").Text = "02-24";
                Forms.Field<TextBox>(f, "eDo").Text = "03-24";
                Forms.Field<TextBox>(f, "eZveno").Text = "84";
                Dialogs.Closing(() => Forms.Click(f, "bOK_Click"));
            }
            Assert.Matches(@"8401 Тодор Илиев +1050\.00", File.ReadAllText("ALST901.ref", Encoding.GetEncoding(1251)));
        }

        // Образец К-10 with corrections, February to March: March's row holds the correction made
        // in March for March.
        [Fact]
        public void K10RevisionAddsEachMonthsOwnCorrection()
        {
            KulturaNaPrograma();
            Sluzitel(888, "8701", "Галя Петкова", 0);
            Zaplata(888);
            Korekciq(888);
            Assert.Matches(@" 03-2024 +\| +1050\.00 \|", K10("87", "02-24", "03-24", true));
        }

        // Справка 'Статистика', first quarter: an employee whose hours change on 11 March counts
        // each worked day of March once.
        [Fact]
        public void QuarterlyStatisticsCountsEachWorkedDayOnce()
        {
            Sluzitel(883, "8301", "Весела Петрова", 0);
            Promqna(883, "8301", "Весела Петрова", 0, new DateTime(2024, 3, 11), 6);
            Zaplata(883);
            Statistika("83");
            Assert.Matches(@"Отработени човекодни - общо +\| +0 \| +0 \| +21\r?\n", File.ReadAllText("stat.ref", Encoding.GetEncoding(1251)));
        }

        // Справка 'Статистика', first quarter: an employee whose hours change on 11 March, on sick
        // leave on 12-14 March, has no other days not worked; the sick days are taken out once.
        [Fact]
        public void QuarterlyStatisticsTakesOutSickDaysOnce()
        {
            Sluzitel(890, "8201", "Диана Колева", 0);
            Promqna(890, "8201", "Диана Колева", 0, new DateTime(2024, 3, 11), 6);
            db.Exec("update kadri set k_otrd = @p0 where kad_id = 890",
                "*;-;-;*;*;*;*;*;-;-;*;*920;*920;*920;*;-;-;*;*;*;*;*;-;-;*;*;*;*;*;-;-;");
            Zaplata(890);
            db.Exec("if not exists (select * from pera where pero_kod = 920) insert into pera (pero_ime, pero_tip, pero_kod, " +
                "pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) values " +
                "(N'Болничен', @p0, 920, 1, 1, 1, 1, 0, 1, 0)", (int)TIP_PERO.t20_BOLN_TYPE);
            db.Exec("insert into schet_pera (schet_id, pero_id, date1, date2, date3) select schet_id, (select pero_id from pera " +
                "where pero_kod = 920), '2024-03-12', '2024-03-12', '2024-03-14' from schetovodna where kad_id = 890");
            Pero.InitNachUdr();
            Statistika("82");
            Assert.Matches(@"Неотработени човекодни +\| +0 \| +0 \| +0\r?\n", File.ReadAllText("stat.ref", Encoding.GetEncoding(1251)));
        }

        // Справка 'Статистика', first quarter: an employee in category 1 who moves to 6 hours and
        // category 2 on 11 March is counted at the end of March as part-time and in category 2.
        [Fact]
        public void QuarterlyStatisticsTakesTheMonthEndRecordForPartTimeAndCategory()
        {
            Sluzitel(891, "7901", "Стела Данова", 0);
            Promqna(891, "7901", "Стела Данова", 0, new DateTime(2024, 3, 11), 6);
            db.Exec("update kadri set kv_grupa_nom = case when k_data_promqna < '2024-03-11' then 1 else 2 end where kad_id = 891");
            Zaplata(891);
            Statistika("79");
            string stat = File.ReadAllText("stat.ref", Encoding.GetEncoding(1251));
            Assert.Matches(@"в края на месеца +\| +0 \| +0 \| +1\r?\n +в т.ч. на непълно работно време +\| +0 \| +0 \| +1\r?\n", stat);
            Assert.Matches(@"\n +1 \| +0 \| +1 \| +0 \|", stat);
        }

        // Образец К-10: a saved advance summator that the month no longer has leaves the blank one
        // chosen, and OK gives the month's row.
        [Fact]
        public void K10RevisionRunsWhenTheSavedAdvanceSummatorIsGone()
        {
            KulturaNaPrograma();
            Sluzitel(889, "8801", "Нина Стоева", 0);
            Zaplata(889);
            Assert.Matches(@" 03-2024 +\| +1000\.00 \|", K10("88", "03-24", "03-24", sumAvans: "  7. Аванси"));
        }

        // Справка 'Статистика': a saved summator that the month no longer has leaves the blank one
        // chosen, and OK writes the report.
        [Fact]
        public void StatisticsRunsWhenASavedSummatorIsGone()
        {
            Statistika("80", "  7. Премии");
            Assert.True(File.Exists("stat.ref"));
        }
    }
}
