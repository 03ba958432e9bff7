using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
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
    /// Файл > Кадри on an employee of March 2024 with no hire date yet (fixture FirmaDB), with the
    /// globals MainForm sets after login; Личен състав > Номенклатури on the same company.
    /// </summary>
    public class PersonnelFormsTests : IClassFixture<FirmaDB>
    {
        static readonly DateTime Mesec = new DateTime(2024, 3, 1);
        const int KadID = 4901;
        const string Preduprejdenie = "Не е въведена дата на назначаване!";
        readonly FirmaDB db;

        public PersonnelFormsTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = Mesec;
            if (db.Exec("update kadri set k_ime = k_ime where kad_id = @p0", KadID) == 0)
            {
                db.Exec("insert into dlajnosti (dl_ime, kgp_nom) values (N'Счетоводител', 0)");
                db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                    "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                    "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                    "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (@p0, @p1, '4901', N'Петър Иванов', " +
                    "'8001010008', 0, '1980-01-01', '1753-01-01', 1, 0, 0, 8, 8, 2100, '1753-01-01', '1753-01-01', '1753-01-01', " +
                    "'1753-01-01', '1753-01-01', 0, 0, 1, (select max(dl_id) from dlajnosti), 0, 0, 0, 0, 0, 1, 0, 0, @p2)",
                    KadID, Mesec, "*;-;-;" + string.Concat(Enumerable.Repeat("*;*;*;*;*;-;-;", 4)));
                db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@p0, @p1, @p2, 0, 0)", KadID, Mesec, new DateTime(2024, 3, 31));
            }
            Pero.InitNachUdr();
            Global.promBaziRMesec = new PromBazi(Mesec);
            Form main = new Form();
            StatusStrip statusBar = new StatusStrip { Name = "StatusBar" };
            statusBar.Items.AddRange(new ToolStripItem[] { new ToolStripStatusLabel(), new ToolStripDropDownButton(), new ToolStripDropDownButton(), new ToolStripStatusLabel(), new ToolStripStatusLabel() });
            main.Controls.Add(statusBar);
            Global.mainForm = main;
            Dialogs.Closing(() => Global.prava = new Prava("", ""));
            Global.prava.administrator = true;
            Global.kadList = new KadriPoRedCollection(Mesec);
            Global.CurrentKadIx = Global.kadList.IndexOf(KadID);
        }

        // Кадри on an employee with no hire date warns once; a reload of the same employee (Mono then
        // activates the form again as the warning closes, which reloads it again) does not repeat it.
        [Fact]
        public void MissingHireDateWarnsOnceNotOnEachReload()
        {
            FrmKadri frm = new FrmKadri();
            try
            {
                Assert.Single(Dialogs.Closing(() => frm.Show()), t => t.Contains(Preduprejdenie));
                // All forms reload (as on a change of the working month) with the same employee. The
                // flag is dropped at the timer's first tick, once the reload has begun, so a warning
                // that came back on each reactivation cannot loop here.
                Global.bOpresniFormi = true;
                List<string> shown;
                using (Timer stop = new Timer { Interval = 50 })
                {
                    stop.Tick += delegate { Global.bOpresniFormi = false; };
                    stop.Start();
                    try { shown = Dialogs.Closing(() => frm.Refresh()); }
                    finally { Global.bOpresniFormi = false; }
                }
                Assert.DoesNotContain(shown, t => t.Contains(Preduprejdenie));
            }
            finally
            {
                frm.Dispose();
            }
        }

        // Кадри > Запази: saving the employee marks the month's accounting rows for recalculation
        // (flag bit 1 cleared), whatever their ids.
        [Fact]
        public void SavingTheEmployeeMarksItsAccountingForRecalculation()
        {
            db.Exec("update schetovodna set flag = 1 where kad_id = @p0", KadID);
            string logDir = Global.logDir;
            Global.logDir = "";
            Global.usrSettings = new ZPUsrSettings(true, "");
            Global.frmTyrsene = new FrmTyrsene();
            FrmKadri frm = new FrmKadri();
            try
            {
                Dialogs.Closing(() => frm.Show());
                Forms.Field<TextBox>(frm, "eBelejka").Text = "нова бележка";
                bool saved = false;
                var seen = Dialogs.Closing(() => saved = (bool)typeof(FrmKadri).GetMethod("SaveKad", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(frm, new object[] { false }));
                Assert.True(saved, string.Join("|", seen));
            }
            finally
            {
                frm.Dispose();
                Global.logDir = logDir;
            }
            Assert.Equal(0, db.Exec("update schetovodna set flag = flag where kad_id = @p0 and flag & 1 = 1", KadID));
        }

        // Личен състав > Номенклатури: two of three lists selected and deleted leave the third one, in the
        // form and in the database.
        [Fact]
        public void DeletingTwoSelectedListsLeavesTheThird()
        {
            foreach (string ime in new[] { "Образование", "Семейно положение", "Езици" })
                new LSNomenklatura { nomIme = ime }.DobaviDB(null);
            using (FrmLSNomenklaturi frm = new FrmLSNomenklaturi())
            {
                frm.Show();
                DataGridView dgvNom = Forms.Field<DataGridView>(frm, "dgvNom");
                dgvNom.ClearSelection();
                dgvNom.Rows[0].Selected = dgvNom.Rows[1].Selected = true;
                Dialogs.Closing(() => Forms.Click(frm, "bIztriiNom_Click"));
                Assert.Equal(new[] { "Езици", "" }, dgvNom.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["nomIme"].Value)));
            }
            System.Collections.ArrayList ostanali = new System.Collections.ArrayList();
            LSNomenklatura.PopalniSpisak(ostanali);
            Assert.Equal(new[] { "Езици" }, ostanali.Cast<LSNomenklatura>().Select(n => n.nomIme));
        }
    }
}
