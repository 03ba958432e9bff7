using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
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
        // form shows both (and a blank row for the next) and the first one's field. The first one's values,
        // typed one a row into its "..." dialog, are shown when the card opens that dialog again (by id)
        // and, for the field picked in Конфигуриране, offered as the card's choices.
        [Fact]
        public void TypedNomenclaturesTheirFieldsAndValuesAreShownOnReopening()
        {
            LSNomenklatura obr;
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
                obr = Forms.Field<List<LSNomenklatura>>(frm, "nomenklaturi")[0];
            }
            // The dialog's columns have no name: "" is the first.
            using (FrmNomDanni frm = new FrmNomDanni(obr))
            {
                frm.Show();
                DataGridView dgv = Forms.Field<DataGridView>(frm, "dgvStoinosti");
                foreach (string s in new[] { "основно", "средно", "висше" })
                    Napishi(dgv, dgv.Rows.Count - 1, "", s);
            }
            using (FrmNomDanni frm = new FrmNomDanni(obr.nomID))
            {
                frm.Show();
                Assert.Equal(new[] { "основно", "средно", "висше", "" }, Redove(Forms.Field<DataGridView>(frm, "dgvStoinosti"), ""));
            }
            // Конфигуриране's "Избери поле" offers the field under Номенклатури; the card lists its values for it.
            PoleIztochnik p;
            using (FrmIzborPole frm = new FrmIzborPole(new GrupiDanni[] { GrupiDanni.Личен_състав }))
            {
                Forms.Click(frm, "FrmIzborPole_Load");
                p = (PoleIztochnik)Forms.Field<TreeView>(frm, "tvPoleta").Nodes["Номенклатури"].Nodes["Образование"].Nodes[0].Nodes[0].Tag;
            }
            Assert.Equal("Образование(Степен)", p.poleText);
            ArrayList izbor = new ArrayList();
            new LSNomenklatura(p.nomenklatura.nomID).PopalniSpisakStoinosti(izbor, p.poleIx);
            Assert.Equal(new object[] { "<Нова стойност>", "основно", "средно", "висше" }, izbor.ToArray());
        }

        // The middle one of three values deleted with Изтрий leaves the other two, renumbered, and
        // a blank row, where a new value is a new row (not one over Полувисше). The nomenclature is made and
        // deleted here, for the test above counts the company's nomenclatures.
        [Fact]
        public void DeletedValueLeavesTheRestRenumberedAndABlankRowForANewOne()
        {
            LSNomenklatura nom = new LSNomenklatura { nomIme = "Образование 2" };
            nom.DobaviDB(null);
            new LSNomStoinosti { nomenklatura = nom, ime = "Степен" }.DobaviDB(null);
            try
            {
                using (FrmNomDanni frm = new FrmNomDanni(nom.nomID))
                {
                    frm.Show();
                    DataGridView dgv = Forms.Field<DataGridView>(frm, "dgvStoinosti");
                    foreach (string s in new[] { "Висше", "Основно образование", "Полувисше" })
                        Napishi(dgv, dgv.Rows.Count - 1, "", s);
                    dgv.CurrentCell = dgv[0, 1];
                    Forms.Click(frm, "bIztrii_Click");
                    Assert.Equal(new[] { "Висше", "Полувисше", "" }, Redove(dgv, ""));
                    Assert.Equal(new[] { "Висше", "Полувисше" }, new LSNomenklatura(nom.nomID).redove.Select(r => r.stoinosti[0]));
                    Napishi(dgv, 2, "", "Основно");
                }
                using (FrmNomDanni frm = new FrmNomDanni(nom.nomID))
                {
                    frm.Show();
                    Assert.Equal(new[] { "Висше", "Полувисше", "Основно", "" }, Redove(Forms.Field<DataGridView>(frm, "dgvStoinosti"), ""));
                }
            }
            finally { nom.IztriiDB(null); }
        }
    }
}
