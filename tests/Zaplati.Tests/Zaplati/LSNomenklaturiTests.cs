using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPGlobal;
// the form helpers (private field, handler call) of the updater tests
using Forms = Zaplati.Tests.AppServiceUpdateTests.AppServiceUpdateTests;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// Личен състав > Номенклатури on a company database (fixture FirmaDB).
    /// </summary>
    public class LSNomenklaturiTests : IClassFixture<FirmaDB>
    {
        public LSNomenklaturiTests(FirmaDB db)
        {
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
        }

        // What a user types into a grid's blank last row: the cell, its edit, the Enter that ends it.
        static void Napishi(DataGridView dgv, int red, string kolona, string tekst)
        {
            dgv.CurrentCell = dgv.Rows[red].Cells[kolona];
            dgv.BeginEdit(true);
            dgv.EditingControl.Text = tekst;
            dgv.NotifyCurrentCellDirty(true);
            dgv.EndEdit();
        }

        static string[] Redove(DataGridView dgv, string kolona)
        {
            return dgv.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[kolona].FormattedValue)).ToArray();
        }

        // Two nomenclatures typed in one after the other, a field typed for the first; opened again, the
        // form shows both (and a blank row for the next) and the first one's field.
        [Fact]
        public void TypedNomenclaturesAndTheirFieldsAreShownOnReopening()
        {
            using (FrmLSNomenklaturi frm = new FrmLSNomenklaturi())
            {
                frm.Show();
                DataGridView dgvNom = Forms.Field<DataGridView>(frm, "dgvNom");
                Napishi(dgvNom, 0, "nomIme", "Образование");
                Napishi(Forms.Field<DataGridView>(frm, "dgvNomDanni"), 0, "ime", "Степен");
                Napishi(dgvNom, 1, "nomIme", "Семейно положение");
            }
            using (FrmLSNomenklaturi frm = new FrmLSNomenklaturi())
            {
                frm.Show();
                Assert.Equal(new[] { "Образование", "Семейно положение", "" }, Redove(Forms.Field<DataGridView>(frm, "dgvNom"), "nomIme"));
                Assert.Equal(new[] { "Степен", "" }, Redove(Forms.Field<DataGridView>(frm, "dgvNomDanni"), "ime"));
            }
        }
    }
}
