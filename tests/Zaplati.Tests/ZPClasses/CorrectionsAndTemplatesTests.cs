using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.ZPClassesTests
{
    /// <summary>Счетоводна информация: a correction (type 98) edited in its dialog, as a double-click on it opens it.</summary>
    public class CorrectionsTests : NovaFirmaTests
    {
        public CorrectionsTests(FirmaDB db) : base(db) { }

        // The correction of item 1 is turned into one of item 111: its row is replaced, not left beside a new one.
        [Fact]
        public void CorrectionEditedToAnotherItemReplacesItsRow()
        {
            MonthCycleTests.Nomenklaturi(db, Dekemvri);
            int kadID = 0;
            Dialogs.Closing(() => kadID = MonthCycleTests.NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2500m));
            Dialogs.Closing(() => Global.prava = new Prava("", ""));
            Global.prava.administrator = true;
            db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, " +
                "pero_fl_ros, pero_fl_gen99, pero_flag) values (@p0, 98, 998, 1, 1, 0, 0, 0, 0, 0)", "Корекция");
            db.Exec("insert into schet_pera (pero_id, schet_id, double1, int1, int2) select p.pero_id, s.schet_id, 100, 1, 1 " +
                "from pera p, schetovodna s where p.pero_kod = 998 and s.kad_id = @p0", kadID);
            KadarCollection k = new KadarCollection((long)kadID, Dekemvri);
            Tip98 kor = (Tip98)k.schet[0].korekcii[0];

            MethodInfo metod(string ime) { return typeof(Pero).GetMethod(ime, BindingFlags.Instance | BindingFlags.NonPublic); }
            Assert.Empty(Dialogs.Closing(() =>
            {
                metod("InitDialog").Invoke(kor, null);
                ((TextBox)typeof(Pero).GetProperty("textBox1", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(kor)).Text = "111";
                metod("ObrabotiDanni").Invoke(kor, null);
            }));

            k = new KadarCollection((long)kadID, Dekemvri);
            Assert.Single(k.schet[0].korekcii);
            Assert.Equal(111, ((Tip98)k.schet[0].korekcii[0]).korPero.kodPero);
        }
    }

    /// <summary>The text templates (.tpl) of the printed documents, with #ifdef/#else/#endif sections.</summary>
    public class TplFileTests
    {
        // An excluded section inside a taken one keeps its #else part and leaves the outer section open.
        [Fact]
        public void NestedSectionsKeepTheirElseParts()
        {
            string fn = Path.GetTempFileName();
            try
            {
                File.WriteAllText(fn, string.Join("\r\n", "a", "#ifdef OSIG", "b", "#ifdef BREM", "c", "#else", "d", "#endif",
                    "#ifdef BREM", "e", "#endif", "f", "#else", "g", "#endif", "h"), Encoding.GetEncoding(1251));
                using (TplFile tpl = new TplFile(fn))
                {
                    tpl.Define("OSIG");
                    Assert.Equal("a\r\nb\r\nd\r\nf\r\nh\r\n", tpl.SledvastFormat());
                }
            }
            finally { File.Delete(fn); }
        }
    }
}
