using System;
using System.Collections.Generic;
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
    /// Файл > Кадри, Файл > Отсъствия and Счетоводна информация on an employee of March 2024 (fixture FirmaDB), with the
    /// globals MainForm sets after login: the month, the employee list, the current employee.
    /// </summary>
    public class KadriTests : IClassFixture<FirmaDB>
    {
        static readonly DateTime Mesec = new DateTime(2024, 3, 1);
        const int KadID = 4801;
        readonly FirmaDB db;

        public KadriTests(FirmaDB db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = FirmaDB.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = Mesec;
            if (db.Exec("update kadri set k_ime = k_ime where kad_id = @p0", KadID) == 0)
            {
                // March 2024 begins on a Friday; "-" marks the weekends.
                db.Exec("insert into kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_lk_izd, " +
                    "k_pol, k_siszap, k_klasove, k_prabd, k_palenrd, k_otvazn, k_data_dog, k_srok_dog, k_dop_sporaz, " +
                    "k_data_zapoved, k_srok_zapoved, k_noidekl, k_bez_so, k_oid, dl_id, gvo_id, gvd_id, kv_grupa_nom, " +
                    "k_osn_dog, uvo_osn, vo_id, k_os_staj_god, k_tr_staj_god, k_otrd) values (@p0, @p1, '4801', N'Иван Петров', " +
                    "'8001010000', 0, '1753-01-01', '1753-01-01', 1, 0, 0, 8, 8, 2100, '1753-01-01', '1753-01-01', '1753-01-01', " +
                    "'1753-01-01', '1753-01-01', 0, 0, 0, 0, 0, 0, 0, 0, 0, 1, 0, 0, @p2)",
                    KadID, Mesec, "*;-;-;" + string.Concat(System.Linq.Enumerable.Repeat("*;*;*;*;*;-;-;", 4)));
                db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (@p0, @p1, @p2)", KadID, new DateTime(2020, 1, 1), new DateTime(9998, 12, 31));
                db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@p0, @p1, @p2, 0, 0)", KadID, Mesec, new DateTime(2024, 3, 31));
                db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                    "values (N'Неплатен отпуск', @p0, 114, 1, 0, 0, 0, 0, 0, 0)", (int)TIP_PERO.t114_NPOL_TYPE);
                // Two income tax deductions, of the kinds a period may hold only one of.
                db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                    "values (N'ДОД', @p0, 140, 0, 0, 0, 0, 0, 0, 0)", (int)TIP_PERO.t40_DOD_TYPE);
                db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                    "values (N'ДОД по ставка', @p0, 148, 0, 0, 0, 0, 0, 0, 0)", (int)TIP_PERO.t48_ADOD_TYPE);
            }
            // What the main form loads at start: the items by code and the month's base values.
            Pero.InitNachUdr();
            Global.promBaziRMesec = new PromBazi(Mesec);
            // The status bar that Global.CurrentKadIx writes the employee into.
            Form main = new Form();
            StatusStrip statusBar = new StatusStrip { Name = "StatusBar" };
            statusBar.Items.AddRange(new ToolStripItem[] { new ToolStripStatusLabel(), new ToolStripDropDownButton(), new ToolStripDropDownButton(), new ToolStripStatusLabel(), new ToolStripStatusLabel() });
            main.Controls.Add(statusBar);
            Global.mainForm = main;
            // No access rows in a company database: the rights are read (and refused) once, then given.
            Dialogs.Closing(() => Global.prava = new Prava("", ""));
            Global.prava.administrator = true;
            Global.kadList = new KadriPoRedCollection(Mesec);
            Global.CurrentKadIx = Global.kadList.IndexOf(KadID);
        }

        // While the action runs, an item's data dialog is accepted with its OK and message boxes are closed.
        static void AcceptingItemDialogs(Action action)
        {
            Timer t = new Timer { Interval = 100 };
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                    if (f is FrmDanniPero) Forms.Field<Button>(f, "bOK").PerformClick();
                    else f.Close();
            };
            t.Start();
            try { action(); }
            finally { t.Dispose(); }
        }

        // Кадри: what was typed stays when a dialog closes (Mono then refreshes and activates the
        // form), and Затвори closes the form.
        [Fact]
        public void KadriKeepsTypedTextWhenADialogClosesAndClosesOnZatvori()
        {
            FrmKadri frm = new FrmKadri();
            try
            {
                Assert.Empty(Dialogs.Closing(() => frm.Show()));
                TextBox eIme = Forms.Field<TextBox>(frm, "eIme");
                Assert.Equal("Иван Петров", eIme.Text);

                eIme.Text = "Иван Петров Иванов";
                List<string> shown = Dialogs.Closing(() =>
                {
                    frm.Refresh();
                    typeof(Form).GetMethod("OnActivated", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(frm, new object[] { EventArgs.Empty });
                });
                Assert.Empty(shown);
                Assert.Equal("Иван Петров Иванов", eIme.Text);

                // Back to the stored name, so closing has nothing to ask.
                eIme.Text = "Иван Петров";
                Assert.Empty(Dialogs.Closing(() => Forms.Click(frm, "bZatvori_Click")));
                Assert.True(frm.IsDisposed);
            }
            finally
            {
                frm.Dispose();
            }
        }

        // Отсъствия: an absence marked for 14-16.03 is stored in the month's worked days, which
        // the payroll reads from the database (KadarCollection.GetOtrDni by employee).
        [Fact]
        public void AbsenceReachesTheWorkedDaysThePayrollReads()
        {
            Assert.Equal(21, KadarCollection.GetOtrDni(KadID, 1, 31, Mesec));
            using (FrmOtsastviq frm = new FrmOtsastviq())
            {
                Dialogs.Closing(() => frm.Show());
                ComboBox cbOtsastviq = Forms.Field<ComboBox>(frm, "cbOtsastviq");
                cbOtsastviq.SelectedIndex = cbOtsastviq.FindString("114.");
                Forms.Field<DateTimePicker>(frm, "dtpOt").Value = new DateTime(2024, 3, 14);
                Forms.Field<DateTimePicker>(frm, "dtpDo").Value = new DateTime(2024, 3, 16);
                Dialogs.Closing(() => Forms.Click(frm, "bOtsastva_Click"));
            }
            // 14 and 15.03 are working days, 16.03 a Saturday.
            Assert.Equal(19, KadarCollection.GetOtrDni(KadID, 1, 31, Mesec));
        }

        // Счетоводна: for a user without the edit right, ticking and unticking the cumulative view
        // leaves Изтрий, Шаблон and Група disabled.
        [Fact]
        public void CumulativeViewKeepsEditButtonsToTheEditRight()
        {
            Global.prava.administrator = false;
            using (FrmSchetovodna frm = new FrmSchetovodna())
            {
                Dialogs.Closing(() => frm.Show());
                CheckBox ckbObstaSchet = Forms.Field<CheckBox>(frm, "ckbObstaSchet");
                ckbObstaSchet.Checked = true;
                ckbObstaSchet.Checked = false;
                Assert.False(Forms.Field<Button>(frm, "bIztrii").Enabled);
                Assert.False(Forms.Field<Button>(frm, "bShablon").Enabled);
                Assert.False(Forms.Field<Button>(frm, "bGrupa").Enabled);
            }
        }

        // Счетоводна: the period's income tax item, chosen again, is edited and taken (the choice is
        // cleared); a second income tax item is refused and not stored.
        [Fact]
        public void IncomeTaxItemIsEditedAndASecondOneIsNotStored()
        {
            db.Exec("insert into schet_pera (schet_id, pero_id) select schet_id, (select pero_id from pera where pero_kod = 140) from schetovodna where kad_id = @p0", KadID);
            try
            {
                Global.CurrentKadIx = Global.kadList.IndexOf(KadID);
                using (FrmSchetovodna frm = new FrmSchetovodna())
                {
                    AcceptingItemDialogs(() => frm.Show());
                    ComboBox cbUdr = Forms.Field<ComboBox>(frm, "cbUdr");
                    AcceptingItemDialogs(() => cbUdr.SelectedIndex = cbUdr.FindString("140."));
                    Assert.Equal(-1, cbUdr.SelectedIndex);
                    AcceptingItemDialogs(() => cbUdr.SelectedIndex = cbUdr.FindString("148."));
                }
                Assert.Equal(0, db.Exec("update schet_pera set pero_id = pero_id where pero_id = (select pero_id from pera where pero_kod = 148)"));
            }
            finally
            {
                db.Exec("delete from schet_pera");
            }
        }
    }
}
