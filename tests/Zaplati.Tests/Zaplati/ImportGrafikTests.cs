using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.ZaplatiTests
{
    /// <summary>
    /// The SO16 schedule import (FrmImportDanniSO16, page "График") reading an Excel XML file through the Excel
    /// stand-in, into a company database made by the project's script (fixture FirmaDB).
    /// </summary>
    public class ImportGrafikTests : IClassFixture<FirmaDB>
    {
        readonly FirmaDB db;

        public ImportGrafikTests(FirmaDB db)
        {
            this.db = db;
            Global.rabMesec = Global.tekMesec = new DateTime(2024, 3, 1);
            Global.usrSettings = new ZPUsrSettings(true, "");
        }

        // With the night rate fixed (its box holding 2.5 instead of a column), the night hours come from their
        // column and the rate from the box: hours 2, rate 2.5.
        [Fact]
        public void FixedNightRateIsTakenFromTheBox()
        {
            db.Exec("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (N'Дневни', 36, 401, 1, 1, 0, 0, 0, 0, 0), (N'Нощни', 51, 402, 1, 1, 0, 0, 0, 0, 0)");
            int dnevni = Convert.ToInt32(SqlStandIn.Scalar(db.Ime, "select pero_id from pera where pero_kod = 401"));
            int nostni = Convert.ToInt32(SqlStandIn.Scalar(db.Ime, "select pero_id from pera where pero_kod = 402"));
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_ime, k_egn) values (8001, @p0, N'Служител', N'7501010010')", Global.rabMesec);
            db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (8001, @p0, @p1)", new DateTime(2020, 1, 1), new DateTime(2030, 12, 31));
            db.Exec("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (8001, @p0, @p1, 0, 0)", Global.rabMesec, new DateTime(2024, 3, 31));
            int schet = Convert.ToInt32(SqlStandIn.Scalar(db.Ime, "select schet_id from schetovodna where kad_id = 8001"));
            // ЕГН, day hours, night hours, day rate.
            string file = Path.Combine(Path.GetTempPath(), "grafik-" + Guid.NewGuid().ToString("N") + ".xls");
            File.WriteAllText(file,
                "<?xml version=\"1.0\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n" +
                "<Worksheet ss:Name=\"График\"><Table>\r\n" +
                "<Row><Cell><Data ss:Type=\"String\">7501010010</Data></Cell><Cell><Data ss:Type=\"Number\">8</Data></Cell><Cell><Data ss:Type=\"Number\">2</Data></Cell><Cell><Data ss:Type=\"Number\">1.5</Data></Cell></Row>\r\n" +
                "</Table></Worksheet></Workbook>\r\n", Encoding.UTF8);
            try
            {
                using (FrmImportDanniSO16 frm = new FrmImportDanniSO16())
                {
                    BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                    // As bImportGr_Click builds it: opts 2 marks the fixed night rate, parsed from the box into 2.5.
                    object[] param = { file, "График", dnevni, nostni, 0, 0, "B", "C", "D", "2.5", "G",
                        1, 1, "A", 2, 0m, 2.5m, 0, 0, "H", 0 };
                    Timer t = new Timer { Interval = 100 };
                    t.Tick += delegate
                    {
                        foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                            f.DialogResult = DialogResult.OK;
                    };
                    t.Start();
                    typeof(FrmImportDanniSO16).GetMethod("ImportGrafik", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(frm, new object[] { worker, new DoWorkEventArgs(null), param });
                    t.Dispose();
                }
                Assert.Equal(2m, Convert.ToDecimal(SqlStandIn.Scalar(db.Ime, "select double1 from schet_pera where schet_id = " + schet + " and pero_id = " + nostni)));
                Assert.Equal(2.5m, Convert.ToDecimal(SqlStandIn.Scalar(db.Ime, "select double2 from schet_pera where schet_id = " + schet + " and pero_id = " + nostni)));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
