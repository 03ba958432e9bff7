using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPGlobal;
// the form helpers (private field, handler call) of the updater tests
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// Щат на поделение, Щатно разписание and Потребители on a company database (fixture FirmaDB).
    /// </summary>
    public class StatAndUsersTests : IClassFixture<FirmaDB>
    {
        readonly FirmaDB db;

        public StatAndUsersTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
        }

        // Щат: the first of two posts is picked and deleted with the Delete key (confirmed); that post
        // leaves the database, the other one stays.
        [Fact]
        public void DeletedPostIsTheOnePicked()
        {
            db.Exec("insert into dlajnosti (dl_ime, kgp_nom) values (N'Стругар', 1)");
            db.Exec("insert into dlajnosti (dl_ime, kgp_nom) values (N'Заварчик', 1)");
            db.Exec("insert into pod_dlajnost values (N'7', 1, 1, 2, N'')");
            db.Exec("insert into pod_dlajnost values (N'7', 3, 2, 1, N'')");
            using (FrmPodStat frm = new FrmPodStat("7", "Цех"))
            {
                frm.Show();
                DataGridView dgv = Forms.Field<DataGridView>(frm, "dgvDlajnosti");
                dgv.CurrentCell = dgv.Rows[0].Cells[0];
                dgv.Rows[0].Selected = true;
                Dialogs.Answering(DialogResult.Yes, () => typeof(DataGridView).GetMethod("OnKeyDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(dgv, new object[] { new KeyEventArgs(Keys.Delete) }));
            }
            Assert.Equal(0, db.Exec("update pod_dlajnost set pdl_broi = pdl_broi where pod_shifar = N'7' and dl_id = 1"));
            Assert.Equal(1, db.Exec("update pod_dlajnost set pdl_broi = pdl_broi where pod_shifar = N'7' and dl_id = 2"));
        }

        // Щатно разписание: a unit's subtotal and the total put the bonus under ПТСПО сума and the gross
        // under Общо сума, as the rows above them do.
        [Fact]
        public void SubtotalsStandUnderTheirColumns()
        {
            using (FrmLSStatno frm = new FrmLSStatno())
            {
                Type tip = typeof(FrmLSStatno).GetNestedType("RedStatno", BindingFlags.NonPublic);
                object red = Activator.CreateInstance(tip, true);
                tip.GetProperty("podelenie").SetValue(red, "1", null);
                tip.GetProperty("osn_zap").SetValue(red, 1000m, null);
                tip.GetProperty("procentKlas").SetValue(red, 10m, null);
                tip.GetProperty("bruto").SetValue(red, 1100m, null);
                Forms.Field<IList>(frm, "globalRes").Add(red);
                DataGridView dgv = new DataGridView();
                typeof(FrmLSStatno).GetMethod("InitDataGrid", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm, new object[] { dgv });
                // The unit's name, its row, its subtotal, the total.
                Assert.Equal(4, dgv.Rows.Count - (dgv.AllowUserToAddRows ? 1 : 0));
                foreach (int r in new[] { 1, 2, 3 })
                {
                    Assert.Equal("100.00", Convert.ToString(dgv["colKlSuma", r].Value));
                    Assert.Equal("1100.00", Convert.ToString(dgv["colBruto", r].Value));
                }
            }
        }

        // Потребители: after one user and then another is picked, Запази without typing is refused (the
        // confirmation is empty) and no password is set.
        [Fact]
        public void SecondPickedUserIsNotSavedWithThePlaceholder()
        {
            // The main database's list of the program's logins (DBZaplatiMain.sql).
            db.Exec("create table potrebitel (p_id int identity(1,1) not null primary key, p_ime nvarchar(30) not null)");
            db.Exec("insert into potrebitel (p_ime) values (N'ivan')");
            db.Exec("insert into potrebitel (p_ime) values (N'maria')");
            using (FrmPotrebitel frm = new FrmPotrebitel())
            {
                Dialogs.Closing(() => frm.Show());
                ComboBox cb = Forms.Field<ComboBox>(frm, "cbPotrebitel");
                cb.SelectedIndex = cb.Items.IndexOf("ivan");
                cb.SelectedIndex = cb.Items.IndexOf("maria");
                Assert.Equal("", Forms.Field<TextBox>(frm, "eParola2").Text);
                List<string> shown = Dialogs.Closing(() => Forms.Click(frm, "bZapazi_Click"));
                Assert.Single(shown);
                Assert.Contains("Паролите в двете полета не съвпадат!", shown[0]);
            }
        }

        // Щатно разписание for unit 1: the vacant posts of unit 1 are listed, none of unit 2.
        [Fact]
        public void UnitReportListsOnlyThatUnitsPosts()
        {
            db.Exec("insert into dlajnosti (dl_ime, kgp_nom) values (N'Монтьор', 1)");
            db.Exec("insert into pod_dlajnost select N'1', 1, max(dl_id), 1, null from dlajnosti");
            db.Exec("insert into pod_dlajnost select N'2', 1, max(dl_id), 2, null from dlajnosti");
            using (FrmLSStatno frm = new FrmLSStatno())
            {
                Forms.Field<TextBox>(frm, "eZveno").Text = "1";
                Forms.Field<custKalendar.Edit_DateTimePicker>(frm, "edtpData").data = Global.rabMesec;
                object ok = null;
                Dialogs.Closing(() => ok = typeof(FrmLSStatno).GetMethod("StatnoSpravka", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(frm,
                    new object[] { new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true }, null, new object[] { "1", new List<string> { "1" }, Global.rabMesec } }));
                Assert.Equal(true, ok);
                Type tip = typeof(FrmLSStatno).GetNestedType("RedStatno", BindingFlags.NonPublic);
                Assert.Equal(new[] { "1" }, Forms.Field<IList>(frm, "globalRes").Cast<object>().Select(r => (string)tip.GetProperty("podelenie").GetValue(r, null)).ToArray());
            }
        }
    }
}
