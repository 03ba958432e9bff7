using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
// the form helpers (private field, handler call) of the updater tests
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;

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

        // Категории персонал, then Длъжности: a category is named, and a position is saved under it.
        [Fact]
        public void PositionIsSavedUnderTheCategoryNamedForIt()
        {
            using (FrmKatPers frm = new FrmKatPers())
            {
                Forms.Click(frm, "FrmKatPers_Load");
                Forms.Field<TextBox>(frm, "eKod").Text = "03";
                Forms.Field<TextBox>(frm, "eIme").Text = "Специалисти";
                Forms.Click(frm, "bZapazi_Click");
            }
            using (FrmDlajnosti frm = new FrmDlajnosti(true, ""))
            {
                Forms.Click(frm, "FrmDlajnosti_Load");
                ComboBox cbKat = Forms.Field<ComboBox>(frm, "cbKat");
                // Only named categories are offered.
                Assert.Equal(new[] { "03. Специалисти" }, cbKat.Items.Cast<object>().Select(k => k.ToString()).ToArray());
                Forms.Field<TextBox>(frm, "eIme").Text = "Програмист";
                cbKat.SelectedIndex = 0;
                Forms.Click(frm, "bZapazi_Click");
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
                Forms.Click(frm, "FrmRazpPera_Load");
                Forms.Field<TextBox>(frm, "eKodNach").Text = "2";
                Forms.Field<TextBox>(frm, "eTipNach").Text = ((int)TIP_PERO.t18_PREMIA_TYPE).ToString();
                Forms.Field<TextBox>(frm, "eImeNach").Text = "Бонус";
                Forms.Click(frm, "bZapazi_Click");
                Assert.Equal(2, Forms.Field<ListBox>(frm, "lstNach").Items.Count);
            }
            Assert.Equal(1, db.Exec("update pera set pero_ime = pero_ime where pero_kod = 2 and pero_tip = @p0", (int)TIP_PERO.t18_PREMIA_TYPE));
        }

        // Параграфи: the paragraph picked in the list is deleted, from the list and from the month's paragraphs.
        [Fact]
        public void DeletedParagraphLeavesTheList()
        {
            Zaplati.ZPGlobal.Global.rabMesec = new System.DateTime(2024, 3, 1);
            db.Exec("insert into paragrafi (par_ime, par_info, par_dop_ime, par_osn, par_dop_osn, par_rodeni, par_rab_mesec, par_bezkosig) " +
                "values (N'ДОО', N'', N'', N'', N'', 0, @p0, 0)", Zaplati.ZPGlobal.Global.rabMesec);
            using (FrmParagraf frm = new FrmParagraf())
            {
                frm.Show();
                ComboBox cbParag = Forms.Field<ComboBox>(frm, "cbParag");
                cbParag.SelectedIndex = cbParag.Items.IndexOf("ДОО");
                Forms.Click(frm, "bParIztrii_Click");
                Assert.Empty(cbParag.Items);
                Assert.Equal(-1, cbParag.SelectedIndex);
            }
            Assert.Equal(0, db.Exec("update paragrafi set par_ime = par_ime"));
        }

        // Възстановяване: a file is picked in the dialog, then another is typed in the path box; the
        // confirmation names the file that the restore reads, the box's (answered No, nothing restored).
        [Fact]
        public void RestoreConfirmationNamesTheFileInTheBox()
        {
            List<string> shown;
            Zaplati.ZPGlobal.Global.usrSettings = new Zaplati.ZPGlobal.ZPUsrSettings(true, "");
            using (FrmArhivirane frm = new FrmArhivirane(2))
            {
                typeof(FrmArhivirane).GetField("sBakFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(frm, "/tmp/izbran.bak");
                Forms.Field<TextBox>(frm, "ePat").Text = "/tmp/vaveden.bak";
                Forms.Field<TextBox>(frm, "ePass").Text = "Parola1";
                shown = Dialogs.Answering(DialogResult.No, () => Forms.Click(frm, "bStart_Click"));
            }
            Assert.Contains("/tmp/vaveden.bak", Assert.Single(shown));
        }
    }
}