using System;
using System.ComponentModel;
using System.IO;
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
    /// Личен състав > Документи: a template made in Макети (a RichTextBox saved as rich text) filled
    /// for the employees of a company database (fixture FirmaDB).
    /// </summary>
    public class LSDokumentiTests : IClassFixture<FirmaDB>
    {
        readonly FirmaDB db;

        public LSDokumentiTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
        }

        // The company's Cyrillic name put into the document reads back as it was written.
        [Fact]
        public void DocumentShowsTheCompanyNameInCyrillic()
        {
            db.Exec("insert into danni_rab (dr_ime, dr_gar_vzemania, dr_osig_kasa, dr_biuj_predpr) values (N'Фирма Тест', 0, 0, 0)");
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (4901, @p0, '4901', N'Иван Петров', " +
                "'8001010000', 0, '1753-01-01', '1753-01-01', 1, 0, 0, 8, 8, 1000, '1753-01-01', '1753-01-01', '1753-01-01', " +
                "'1753-01-01', '1753-01-01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, '')", Global.rabMesec);
            string papka = Path.Combine(Path.GetTempPath(), "lsdok" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(papka);
            try
            {
                string maket = Path.Combine(papka, "Bележка.mak"), dokument = Path.Combine(papka, "Bележка.dok");
                using (RichTextBox eDocument = new RichTextBox())
                {
                    eDocument.Text = "Firma: <-PREDPRIQTIE->";
                    eDocument.SaveFile(maket, RichTextBoxStreamType.RichText);
                }
                // What Документи's OK hands to its worker: the employees of the unit, the template, the document, the date.
                using (FrmLSDokumenti frm = new FrmLSDokumenti())
                    typeof(FrmLSDokumenti).GetMethod("PopalniDokument", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(frm, new object[] { new BackgroundWorker { WorkerReportsProgress = true }, new DoWorkEventArgs(null),
                            new object[] { new KadriPoRedCollection("4901", Global.rabMesec, true, 0), maket, dokument, Global.rabMesec } });
                // The document is read as Документи's window (FrmLSMaket) reads it.
                using (RichTextBox eDocument = new RichTextBox())
                {
                    eDocument.LoadFile(dokument, RichTextBoxStreamType.RichText);
                    Assert.Equal("Firma: Фирма Тест", eDocument.Text.Trim());
                }
            }
            finally
            {
                Directory.Delete(papka, true);
            }
        }

        // Макети: a template opened, typed over in Cyrillic and saved opens again as it was typed.
        [Fact]
        public void TemplateTypedInCyrillicOpensAsTyped()
        {
            // The pay-item codes that the template offers and the page settings, as the program reads them at login.
            Pero.InitNachUdr();
            ZPUsrSettings usrSettings = Global.usrSettings;
            Global.usrSettings = new ZPUsrSettings(true, "");
            string maket = Path.Combine(Path.GetTempPath(), "maket" + Guid.NewGuid().ToString("N") + ".mak");
            try
            {
                using (RichTextBox eDocument = new RichTextBox())
                    eDocument.SaveFile(maket, RichTextBoxStreamType.RichText);
                using (FrmLSMaket frm = new FrmLSMaket(maket))
                {
                    frm.Show();
                    Forms.Field<RichTextBox>(frm, "eDocument").Text = "Служебна бележка: <-PREDPRIQTIE->";
                    Assert.True((bool)frm.GetType().GetMethod("SaveFile", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(frm, null));
                }
                using (FrmLSMaket frm = new FrmLSMaket(maket))
                {
                    frm.Show();
                    Assert.Equal("Служебна бележка: <-PREDPRIQTIE->", Forms.Field<RichTextBox>(frm, "eDocument").Text.Trim());
                }
            }
            finally
            {
                Global.usrSettings = usrSettings;
                File.Delete(maket);
            }
        }
    }
}
