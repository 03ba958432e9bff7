using System;
using System.IO;
using Xunit;
using Zaplati.Spravki;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.SpravkiTests
{
    /// <summary>
    /// A length of service (стаж) of the personnel file (Личен състав), typed on the employee's card as
    /// the card shows it, and a general report (Общи справки) with a condition on it.
    /// </summary>
    public class StajUslovieTests : IClassFixture<FirmaDB>
    {
        readonly FirmaDB db;

        public StajUslovieTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
        }

        // Личен картон: the value is typed and confirmed with Enter (setStoinost, then ZapaziDanni).
        // Общи справки: a column of the field whose stored condition is ">= 05г00м00д" lists only the
        // employee with more than five years.
        [Fact]
        public void ServiceTypedAsShownIsKeptAndAReportConditionOnItListsOnlyTheLongerService()
        {
            db.Exec("insert into ls_poleta (ls_pole_kod, ls_pole_ime, ls_pole_tip, ls_pole_flags, ls_pole_karton) values (10, 'Трудов стаж', @p0, 0, @p1)",
                (int)TipDanni.стаж, (int)LKartoni.Kadri);
            foreach (object[] k in new[] { new object[] { 821, "6101", "Мария Иванова", "5г3м12д" },
                new object[] { 822, "6102", "Петър Колев", "2г11м0д" } })
            {
                db.Exec(SpravkiTests.NovKadar, k[0], k[1], k[2], 1000m);
                LS_pole pole = new KadarCollection((int)k[0], Global.rabMesec).LS[0];
                Assert.True(pole.setStoinost(k[3], 0) && pole.ZapaziDanni(0));
            }
            Assert.Equal("05г03м12д", new KadarCollection(821, Global.rabMesec).LS[0].stoinosti[0]);

            ObstaSpravka os = new ObstaSpravka();
            os.ime = "Стаж над 5 години";
            Assert.True(os.DobaviDB());
            PoleIztochnik ime = new PoleIztochnik("Kadar", 0, 1, TipDanni.текст, 0);
            PoleIztochnik staj = new PoleIztochnik("LS_pole", 0, 0, TipDanni.стаж, 0);
            Assert.True(ime.DobaviDB(null) && staj.DobaviDB(null));
            os.poleta.Add(new OS_pole { nomer = 1, zaglavie = "Име", shirina = 20, tip = TipDanni.текст, iztochnik = ime });
            os.poleta.Add(new OS_pole { nomer = 2, zaglavie = "Стаж", shirina = 12, tip = TipDanni.стаж, iztochnik = staj });
            Assert.True(os.ObnoviPoletaDB());
            // The column's condition as the report keeps it: the operator and the normalised value.
            db.Exec("update os_poleta set os_pole_sravnenie = '>=', os_pole_sravnenie_st = '05г00м00д' where os_id = @p0 and os_pole_nom = 2", os.osID);

            StringWriter sw = new StringWriter();
            FrmObstiSpravki.Izgotvi(new ObstaSpravka(os.osID), new KadriPoRedCollection("61", Global.rabMesec, true, 0),
                Global.rabMesec, sw);
            Assert.Contains("Мария Иванова", sw.ToString());
            Assert.Contains("05г03м12д", sw.ToString());
            Assert.DoesNotContain("Петър Колев", sw.ToString());
        }
    }
}
