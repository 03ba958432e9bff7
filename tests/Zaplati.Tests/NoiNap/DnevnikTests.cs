using System;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.NoiNap;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.NoiNapTests
{
    /// <summary>
    /// Sick leave in the journal for the national insurance institute (Дневник), on a company database
    /// made by the project's script (fixture NoiNapFirma).
    /// </summary>
    public class DnevnikTests : IClassFixture<NoiNapFirma>
    {
        readonly NoiNapFirma db;

        public DnevnikTests(NoiNapFirma db)
        {
            this.db = db;
            Global.strPredprConn = Global.strMainConn = NoiNapFirma.ConnStr(db.Ime);
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
            Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
            // A demo installation's registration (no modules); its constructor would read it from the
            // main database and leave that connection open.
            Global.registraciq = (Registraciq)FormatterServices.GetUninitializedObject(typeof(Registraciq));
        }

        // Отсъствия: a sick leave of 11-15 March is entered with its Приложение №15 and saved with its
        // journal entry; Справки > Дневник lists it.
        [Fact]
        public void ASickLeaveIsSavedWithItsAppendixAndListedInTheJournal()
        {
            Dekl1Tests.Sluzitel(db, 5301, "7901");
            int pero = Convert.ToInt32(db.Scalar("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, @p1, 301, 1, 1, 0, 0, 0, 0, 0); select cast(scope_identity() as int)", "Болничен", (int)TIP_PERO.t20_BOLN_TYPE));
            Pero.InitNachUdr();
            Schetovodna schet = new SchetovodnaCollection(5301, Global.rabMesec, true)[0];
            DateTime ot = new DateTime(2024, 3, 11), doData = new DateTime(2024, 3, 15);

            // FrmOtsastviq's new absence, with what the sick-leave dialog (Tip20) and then the form put
            // into its journal entry.
            DanniOtsastvie danni = new DanniOtsastvie(ot, ot, doData);
            DnevnikZapis dz = danni.dnevnikZapis;
            dz.dataBoln = ot;
            dz.prilKodove = "18;";
            dz.kadID = 5301;
            dz.tipDokument = new TipDokument(0);
            dz.blSeriq = 'А';
            dz.blNomer = 1234567;
            dz.blGodina = 2024;
            dz.nachalo = ot;
            dz.krai = doData;

            // Приложение №15 counts the worked days of the period by months; Запази takes the form's
            // values (the employee is insured) and the official who submits it.
            Prinositel prin = new Prinositel();
            prin.ime = "Иван Петров Иванов";
            prin.SaveInDB();
            using (FrmBolnPril15 frm = new FrmBolnPril15(dz, TIP_PERO.t20_BOLN_TYPE))
            {
                frm.Show();
                DataGridView dgv = (DataGridView)frm.Controls.Find("dgvPeriodi", true)[0];
                Assert.Equal(5, dgv.Rows[0].Cells["colRabDni"].Value);
                Assert.Empty(Dialogs.Closing(() => frm.GetType().GetMethod("bZapazi_Click", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(frm, new object[] { frm, EventArgs.Empty })));
            }
            DnevnikZapis.DanniPeriodBolnichen period = Assert.Single(dz.danniPeriod);
            Assert.Equal(new[] { 11, 15, 5 }, new[] { period.otDen, period.doDen, period.rabDni });

            // Saved as FrmOtsastviq saves the month's absences: in one transaction.
            Tip20 ots = new Tip20(pero, schet);
            ots.otsastviq.Add(danni);
            Assert.Empty(Dialogs.Closing(delegate
            {
                using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
                {
                    conn.Open();
                    SqlTransaction trans = conn.BeginTransaction();
                    Assert.True(ots.DobaviDB(trans));
                    trans.Commit();
                }
            }));
            // Bits 1 and 2: insured before the illness, six months of insurance service (art. 6).
            Assert.Equal(3, Convert.ToInt32(db.Scalar("select dn_pril15_flags from dnevnik where kad_id = 5301")));

            using (FrmDnevnik frm = new FrmDnevnik())
            {
                frm.Show();
                ListView lv = (ListView)frm.Controls.Find("lvDnevnik", true)[0];
                ListViewItem red = Assert.Single(lv.Items.Cast<ListViewItem>());
                Assert.Equal(new[] { "1", "Болничен", "11.03.2024", "15.03.2024" },
                    new[] { red.Text, red.SubItems[4].Text, red.SubItems[5].Text, red.SubItems[6].Text });
            }

            // A maternity leave of a second employee with 3 months of insurance service, of a kind that
            // is not insured (vid_osiguren 11): Приложение №15 ticks neither 12 months of service nor insured.
            Dekl1Tests.Sluzitel(db, 5302, "7902");
            db.Exec("update kadri set k_os_staj_god = 0, k_os_staj_mes = 3, vo_id = 11 where kad_id = 5302");
            db.Exec("delete from vid_osiguren where vo_id = 11");
            db.Exec("insert into vid_osiguren (vo_id, vo_ime) values (11, @p0)", "Неосигурен");
            DnevnikZapis dz2 = new DanniOtsastvie(ot, ot, doData).dnevnikZapis;
            dz2.kadID = 5302;
            dz2.tipDokument = new TipDokument(0);
            dz2.nachalo = ot;
            dz2.krai = doData;
            using (FrmBolnPril15 frm = new FrmBolnPril15(dz2, TIP_PERO.t23_BREMIR_TYPE))
            {
                frm.Show();
                Assert.False(((CheckBox)frm.Controls.Find("ckbOsSt12", true)[0]).Checked);
                Assert.False(((CheckBox)frm.Controls.Find("ckbOsig", true)[0]).Checked);
            }
        }
    }
}
