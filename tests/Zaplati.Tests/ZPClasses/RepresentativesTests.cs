using System;
using System.Globalization;
using System.Threading;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.ZPClassesTests
{
    /// <summary>
    /// Данни за работодателя: the persons who sign or bring the declarations (Lice's five kinds).
    /// </summary>
    public class RepresentativesTests : IClassFixture<FirmaDB>
    {
        public RepresentativesTests(FirmaDB db)
        {
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            // MainForm's culture: day-first dates.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
        }

        // Each kind is saved with an ID card issued on 12 March 2024 (as its dialog saves it), then
        // picked from its list by the "NN. name" item: the card's date comes back as 12 March.
        [Fact]
        public void TheIdCardDateOfEachKindOfPersonIsReadBackAsSaved()
        {
            DateTime izdNa = new DateTime(2024, 3, 12);
            foreach (Func<Lice> nov in new Func<Lice>[] { () => new Predstavitel(), () => new Prinositel(),
                () => new Predstavliavasht(), () => new Upylnomoshten(), () => new Upylnomoshtitel() })
            {
                Lice lice = nov();
                lice.ime = "Иван Петров";
                lice.lkIzdNa = izdNa;
                int id = lice.SaveInDB();
                Lice procheten = nov();
                Assert.Empty(Dialogs.Closing(() => procheten.getObj(id.ToString("00") + ". Иван Петров")));
                Assert.Equal(id, procheten.id);
                Assert.Equal(izdNa, procheten.lkIzdNa);
            }
        }
    }
}
