using System;
using System.Collections.Generic;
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
    /// Файл > Кадри and Файл > Отсъствия on an employee of March 2024 (fixture FirmaDB), with the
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
    }
}
