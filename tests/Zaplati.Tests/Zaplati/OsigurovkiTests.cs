using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
// the form helpers (private field, handler call) of the updater tests
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// The insurance contributions of a company database (fixture FirmaDB): the summators of Параметри >
    /// Променливи бази and the net of Справки > Чисто възнаграждение.
    /// </summary>
    public class OsigurovkiTests : IClassFixture<FirmaDB>
    {
        static readonly DateTime Dekemvri = new DateTime(2026, 12, 1);
        readonly FirmaDB db;

        public OsigurovkiTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = Dekemvri;
        }

        // November's "Лично осигуряване ДОО" (-103) of the employee gets a personal insurance item (type
        // 64) and the employer's "ДОО" (-500) the employer's item (type 97), picked from the tabs'
        // deduction lists and saved: the summators that К-10, Декларация №6 and Данъчни справки read.
        [Fact]
        public void ContributionItemsArePutIntoTheInsuranceSummators()
        {
            DateTime noemvri = Global.rabMesec = new DateTime(2026, 11, 1);
            string pero = "insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, @p1, @p2, 0, 1, 0, 0, 0, 0, 0)";
            db.Exec(pero, "ДОО лично II", (int)TIP_PERO.t64_LO_TYPE, 66);
            db.Exec(pero, "ДОО работодател", (int)TIP_PERO.t97_OsVn_TYPE, 97);
            Pero.InitNachUdr();
            using (FrmPromBazi frm = new FrmPromBazi())
            {
                Dialogs.Closing(() => frm.Show());
                Forms.Field<ListBox>(frm, "lstSumSluj").SelectedItem = "Лично осигуряване ДОО";
                ComboBox cbUdrSluj = Forms.Field<ComboBox>(frm, "cbUdrSluj");
                cbUdrSluj.SelectedItem = cbUdrSluj.Items.Cast<Pero>().Single(p => p.kodPero == 66);
                Forms.Field<ListBox>(frm, "lstSumRab").SelectedItem = "ДОО";
                ComboBox cbUdrRab = Forms.Field<ComboBox>(frm, "cbUdrRab");
                cbUdrRab.SelectedItem = cbUdrRab.Items.Cast<Pero>().Single(p => p.kodPero == 97);
                Assert.Empty(Dialogs.Closing(() => Forms.Click(frm, "bZapazi_Click")));
            }
            Assert.Equal(new[] { 66 }, new Sumator(-103, true, noemvri).pera.Cast<Pero>().Select(p => p.kodPero).ToArray());
            Assert.Equal(new[] { 97 }, new Sumator(-500, true, noemvri).pera.Cast<Pero>().Select(p => p.kodPero).ToArray());
        }

        // An employee paid by bank: 2000.00 less insurance 64.00 + 131.60 + 44.00 and tax 176.04 is a net
        // of 1584.36, which the bank item (type 49) pays out; that payment is no deduction from the net.
        [Fact]
        public void NetOfAnEmployeePaidByBankIsPayLessContributionsAndTax()
        {
            // The employee's records hold the bank item 501 (type 49) beside pay, insurance and tax.
            MonthCycleTests.Nomenklaturi(db, Dekemvri);
            Pero.InitNachUdr();
            Dialogs.Closing(() => MonthCycleTests.NovSlujitel(db, Dekemvri, "0001", "Иван Петров Иванов", "8506154325", 2000m));
            using (FrmSprChisto frm = new FrmSprChisto())
            {
                frm.Show();
                Forms.Click(frm, "bSpravka_Click");
                ListViewItem red = Forms.Field<ListView>(frm, "lvRezultat").Items[0];
                Assert.Equal(new[] { "0001", "Иван Петров Иванов", "2000.00", "415.64", "1584.36" },
                    red.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray());
            }
        }
    }
}
