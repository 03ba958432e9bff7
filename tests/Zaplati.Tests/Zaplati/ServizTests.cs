using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// The Сервиз menu's lists on a new company's database (made by the project's script, fixture FirmaDB).
    /// </summary>
    public class ServizTests : IClassFixture<FirmaDB>
    {
        readonly FirmaDB db;

        public ServizTests(FirmaDB db)
        {
            this.db = db;
        }

        static T Pole<T>(object frm, string ime)
        {
            return (T)frm.GetType().GetField(ime, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm);
        }

        static void Pusni(object frm, string metod)
        {
            frm.GetType().GetMethod(metod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { frm, EventArgs.Empty });
        }

        // Категории персонал, then Длъжности: a category is named, and a position is saved under it.
        [Fact]
        public void PositionIsSavedUnderTheCategoryNamedForIt()
        {
            using (FrmKatPers frm = new FrmKatPers())
            {
                Pusni(frm, "FrmKatPers_Load");
                Pole<TextBox>(frm, "eKod").Text = "03";
                Pole<TextBox>(frm, "eIme").Text = "Специалисти";
                Pusni(frm, "bZapazi_Click");
            }
            using (FrmDlajnosti frm = new FrmDlajnosti(true, ""))
            {
                Pusni(frm, "FrmDlajnosti_Load");
                ComboBox cbKat = Pole<ComboBox>(frm, "cbKat");
                // Only named categories are offered.
                Assert.Equal(new[] { "03. Специалисти" }, cbKat.Items.Cast<object>().Select(k => k.ToString()).ToArray());
                Pole<TextBox>(frm, "eIme").Text = "Програмист";
                cbKat.SelectedIndex = 0;
                Pusni(frm, "bZapazi_Click");
            }
            // The row is there under category 3: touching it by name and category changes one row.
            Assert.Equal(1, db.Exec("update dlajnosti set dl_ime = dl_ime where dl_ime = @p0 and kgp_nom = 3", "Програмист"));
        }

        // Разплащателни пера: an earning is added beside the ones the list was opened with.
        [Fact]
        public void PayItemIsAddedToTheLoadedList()
        {
            db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, 1, 1, 1, 1, 0, 0, 0, 0, 0)", "Основна заплата");
            Pero.InitNachUdr();
            using (FrmRazpPera frm = new FrmRazpPera())
            {
                Pusni(frm, "FrmRazpPera_Load");
                Pole<TextBox>(frm, "eKodNach").Text = "2";
                Pole<TextBox>(frm, "eTipNach").Text = ((int)TIP_PERO.t18_PREMIA_TYPE).ToString();
                Pole<TextBox>(frm, "eImeNach").Text = "Бонус";
                Pusni(frm, "bZapazi_Click");
                Assert.Equal(2, Pole<ListBox>(frm, "lstNach").Items.Count);
            }
            Assert.Equal(1, db.Exec("update pera set pero_ime = pero_ime where pero_kod = 2 and pero_tip = @p0", (int)TIP_PERO.t18_PREMIA_TYPE));
        }
    }
}