using System.Collections.Generic;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.ZPClasses;

namespace Zaplati.Tests.ZPClassesTests
{
    /// <summary>Pay items of a new company (December 2026) as Шаблони and Отсъствия keep and use them.</summary>
    public class PayItemTests : NovaFirmaTests
    {
        public PayItemTests(FirmaDB db) : base(db) { }

        internal static int NovoPero(FirmaDB db, string ime, TIP_PERO tip)
        {
            db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, " +
                "pero_fl_ros, pero_fl_gen99, pero_flag) values (@p0, @p1, @p1, 1, 1, 0, 1, 0, 0, 0)", ime, (int)tip);
            return Pero.PeroIDPoTip(tip);
        }

        // Шаблони: the daily amount and start day of a type-33 item saved in a template are read back from it.
        [Fact]
        public void Type33ItemIsKeptInTheTemplate()
        {
            int peroId = NovoPero(db, "Командировъчни", TIP_PERO.t33_TIP33_TYPE);
            Tip33 t = (Tip33)Pero.ClasPoTip(TIP_PERO.t33_TIP33_TYPE, peroId);
            t.sumaNaDen = 40m;
            t.nachalnaData = 5;
            Assert.True(t.DobaviShablonDB(7, null));

            Tip33 procheten = (Tip33)Pero.ClasPoTip(TIP_PERO.t33_TIP33_TYPE, peroId);
            procheten.ZarediDanniShablon(peroId, 7);
            Assert.Equal(40m, procheten.sumaNaDen);
            Assert.Equal(5, procheten.nachalnaData);
        }

        // Шаблони: a type-55 item paid by the employer is read back from the template as paid by the employer.
        [Fact]
        public void Type55ItemPaidByTheEmployerIsKeptInTheTemplate()
        {
            int peroId = NovoPero(db, "Доброволно пенсионно", TIP_PERO.t55_PZ_TYPE);
            Tip55 t = (Tip55)Pero.ClasPoTip(TIP_PERO.t55_PZ_TYPE, peroId);
            t.suma = 60m;
            t.otRabotodatel = true;
            Assert.True(t.DobaviShablonDB(7, null));

            Tip55 procheten = (Tip55)Pero.ClasPoTip(TIP_PERO.t55_PZ_TYPE, peroId);
            procheten.ZarediDanniShablon(peroId, 7);
            Assert.True(procheten.otRabotodatel);
        }

        // Отсъствия, type 21: an adult with no insurance record behind him gets coefficient 0.
        [Fact]
        public void Type21CoefficientIsZeroForAnAdultWithoutInsurance()
        {
            MonthCycleTests.Nomenklaturi(db, Dekemvri);
            int kadID = 0;
            Dialogs.Closing(() => kadID = MonthCycleTests.NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2500m));
            int peroId = NovoPero(db, "Трудова злополука", TIP_PERO.t21_TZ_TYPE);
            KadarCollection k = new KadarCollection((long)kadID, Dekemvri);

            decimal koef = -1;
            List<string> dialozi = Dialogs.Closing(() => koef = new Tip21(peroId, k.schet[0]).Koeficient());
            Assert.Empty(dialozi);
            Assert.Equal(0m, koef);
        }
    }

    /// <summary>Счетоводна информация: a voucher item (type 90) that frees part of an item from tax.</summary>
    public class VoucherTests : NovaFirmaTests
    {
        public VoucherTests(FirmaDB db) : base(db) { }

        // Ваучери (type 90): of a taxable item of 150 with 100 free of tax, the rest of 50 stays in the tax base.
        [Fact]
        public void VoucherLeavesTheTaxableRestInTheTaxBase()
        {
            MonthCycleTests.Nomenklaturi(db, Dekemvri);
            int kadID = 0;
            Dialogs.Closing(() => kadID = MonthCycleTests.NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2500m));
            PayItemTests.NovoPero(db, "Ваучери за храна", TIP_PERO.t19_TIP19_TYPE);
            db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, " +
                "pero_fl_ros, pero_fl_gen99, pero_flag) values (@p0, 90, 90, 1, 1, 0, 0, 0, 0, 0)", "Необлагаеми ваучери");
            const string pero = "insert into schet_pera (schet_id, pero_id, double1, int1) " +
                "select s.schet_id, p.pero_id, @p1, @p2 from schetovodna s, pera p where s.kad_id = @p0 and p.pero_kod = @p3";
            db.Exec(pero, kadID, 150m, 0, 19);
            db.Exec(pero, kadID, 100m, 19, 90);
            Schetovodna s = null;
            Dialogs.Closing(() => { s = new KadarCollection((long)kadID, Dekemvri).schet[0]; s.SmetniSumi(); });

            Assert.Equal(s.pera[1, true].zakraglenaSumaPero + 50m, s.oblagaemaSuma);
        }
    }

    /// <summary>Счетоводна информация: an interval split by a change within the month.</summary>
    public class SplitTests : NovaFirmaTests
    {
        public SplitTests(FirmaDB db) : base(db) { }

        // Счетоводна информация, a change on the 15th: a type-10 item of 3000 with no days worked entered is split,
        // the new interval's part gets nothing and the first keeps the whole sum.
        [Fact]
        public void Type10ItemWithNoDaysWorkedIsSplitAtAChange()
        {
            MonthCycleTests.Nomenklaturi(db, Dekemvri);
            int kadID = 0;
            Dialogs.Closing(() => kadID = MonthCycleTests.NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2500m));
            PayItemTests.NovoPero(db, "Заработка", TIP_PERO.t10_ZAR_TYPE);
            db.Exec("insert into schet_pera (schet_id, pero_id, double1, int1) select s.schet_id, p.pero_id, 3000, 0 " +
                "from schetovodna s, pera p where s.kad_id = @p0 and p.pero_kod = 10", kadID);
            Schetovodna s = new KadarCollection((long)kadID, Dekemvri).schet[0];

            Schetovodna nova = null;
            Assert.Empty(Dialogs.Closing(() => nova = s.Promqna(15)));
            Assert.Equal(0m, ((Tip10)nova.pera[10, true]).sumaZaMesec);
            Assert.Equal(3000m, ((Tip10)s.pera[10, true]).sumaZaMesec);
        }
    }
}
