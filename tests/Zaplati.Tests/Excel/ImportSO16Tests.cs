/*
 * Tests the SO16 Excel imports by calling FrmImportDanniSO16's private ImportBtv and ImportGrafik
 * methods directly, with the parameter arrays its buttons would build. The stored amounts are then
 * read back from schet_pera. Each test adds its own pera rows with Pero, and employees with a
 * March 2024 accounting row with Slujitel, into the FirmaDB fixture's database. Each also writes
 * an Excel XML sheet to a temp file, which it deletes in finally. xUnit constructs the class for
 * every test, so the constructor resets Global's months and user settings before each one.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;
using Zaplati.Tests.ZPClassesTests;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Tests.ExcelTests
{
    /// <summary>
    /// The SO16 imports (FrmImportDanniSO16, its "БТВ" and "График" pages) reading an Excel XML file through the
    /// Excel stand-in, into a company database made by the project's script (fixture FirmaDB).
    /// </summary>
    public class ImportSO16Tests : IClassFixture<FirmaDB>
    {
        readonly FirmaDB db;
        /// <summary>
        /// All rows and both global months use March 2024.
        /// </summary>
        static readonly DateTime Mesec = new DateTime(2024, 3, 1);

        public ImportSO16Tests(FirmaDB db)
        {
            this.db = db;
            Global.rabMesec = Global.tekMesec = Mesec;
            Global.usrSettings = new ZPUsrSettings(true, "");
        }

        object Scalar(string sql, params object[] param)
        {
            using (SqlConnection conn = new SqlConnection(FirmaDB.ConnStr(db.Ime)))
            using (SqlCommand cmd = new SqlCommand(sql, conn))
            {
                for (int i = 0; i < param.Length; i++) cmd.Parameters.AddWithValue("@p" + i, param[i]);
                conn.Open();
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Inserts a pera row with fixed flags and returns its new id. The enum is stored as its
        /// number.
        /// </summary>
        int Pero(string ime, TIP_PERO tip, int kod)
        {
            return Convert.ToInt32(Scalar("insert into pera (pero_ime, pero_tip, pero_kod, pero_fl_nach, pero_fl_sum, pero_fl_get, pero_fl_obl, pero_fl_ros, pero_fl_gen99, pero_flag) " +
                "values (@p0, @p1, @p2, 1, 1, 0, 0, 0, 0, 0); select scope_identity()", ime, (int)tip, kod));
        }

        /// <summary>
        /// Adds an employee with the given ЕГН and an appointment from 2020 to 2030 that covers
        /// Mesec. It also adds an accounting row for Mesec running to 31 March and returns that
        /// row's id, the schet_id that amounts are filed under.
        /// </summary>
        int Slujitel(int kadID, string egn)
        {
            db.Exec("insert into kadri (kad_id, k_data_promqna, k_ime, k_egn) values (@p0, @p1, @p2, @p3)", kadID, Mesec, "Служител " + kadID, egn);
            db.Exec("insert into kad_naz_uvo (kad_id, knu_data_ot, knu_data_do) values (@p0, @p1, @p2)", kadID, new DateTime(2020, 1, 1), new DateTime(2030, 12, 31));
            return Convert.ToInt32(Scalar("insert into schetovodna (kad_id, rab_mesec, do_data, flag, sbor_sch) values (@p0, @p1, @p2, 0, 0); select scope_identity()",
                kadID, Mesec, new DateTime(2024, 3, 31)));
        }

        // A sheet as Excel saves it in XML: the ЕГН as text (leading zero kept), amounts as numbers.
        static void Tablica(string path)
        {
            // Row 1 holds the headers. For 7501010010, ss:Index="4" jumps to column D, so column C
            // (Соц.) is empty, D holds 4.5 and E holds 1500.
            File.WriteAllText(path,
                "<?xml version=\"1.0\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n" +
                "<Worksheet ss:Name=\"Заплати\"><Table>\r\n" +
                "<Row><Cell><Data ss:Type=\"String\">ЕГН</Data></Cell><Cell><Data ss:Type=\"String\">Бонус</Data></Cell><Cell><Data ss:Type=\"String\">Соц.</Data></Cell><Cell><Data ss:Type=\"String\">Празник</Data></Cell><Cell><Data ss:Type=\"String\">БТВ</Data></Cell></Row>\r\n" +
                "<Row><Cell><Data ss:Type=\"String\">0141010010</Data></Cell><Cell><Data ss:Type=\"Number\">250.5</Data></Cell><Cell><Data ss:Type=\"Number\">40</Data></Cell><Cell><Data ss:Type=\"Number\">8</Data></Cell><Cell><Data ss:Type=\"Number\">1800</Data></Cell></Row>\r\n" +
                "<Row><Cell><Data ss:Type=\"String\">7501010010</Data></Cell><Cell><Data ss:Type=\"Number\">120</Data></Cell><Cell ss:Index=\"4\"><Data ss:Type=\"Number\">4.5</Data></Cell><Cell><Data ss:Type=\"Number\">1500</Data></Cell></Row>\r\n" +
                "</Table></Worksheet></Workbook>\r\n", Encoding.UTF8);
        }

        /// <summary>
        /// Concatenates the column name into the query. It returns null both when no row matches
        /// (ExecuteScalar gives null) and when the value is NULL, so a missing amount shows as null
        /// rather than 0.
        /// </summary>
        decimal? Stoinost(int schetID, int peroID, string pole)
        {
            object o = Scalar("select " + pole + " from schet_pera where schet_id = @p0 and pero_id = @p1", schetID, peroID);
            return o == null || o is DBNull ? (decimal?)null : Convert.ToDecimal(o);
        }

        // The form's import (ImportBtv or ImportGrafik) with the parameters its button hands on; messages it shows
        // (none expected for the cells) are answered OK.
        static void Import(string metod, object[] param)
        {
            // A new form is used for each call, along with a worker that reports progress and
            // supports cancelling and a fresh DoWorkEventArgs. Setting the dialog's FileName to a
            // different path means the test passes only if the import reads param[0].
            using (FrmImportDanniSO16 frm = new FrmImportDanniSO16())
            {
                // The dialog last browsed another file (the other page shares it); the import reads its own path.
                ((OpenFileDialog)typeof(FrmImportDanniSO16).GetField("ofdExcel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(frm)).FileName = param[0] + ".other.xls";
                BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
                Dialogs.Answering(DialogResult.OK, () => typeof(FrmImportDanniSO16).GetMethod(metod, BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(frm, new object[] { worker, new DoWorkEventArgs(null), param }));
            }
        }

        [Fact]
        public void SalariesAreImportedFromTheSheetCells()
        {
            int bonus = Pero("Бонус", TIP_PERO.t18_PREMIA_TYPE, 301);
            int soc = Pero("Социални разходи", TIP_PERO.t70_NOFOOD_TYPE, 302);
            int praznik = Pero("Официален празник", TIP_PERO.t05_IZVTRUD_TYPE, 303);
            int ktu = Pero("КТУ", TIP_PERO.t18_PREMIA_TYPE, 304);
            int schet1 = Slujitel(7001, "0141010010");
            int schet2 = Slujitel(7002, "7501010010");
            string file = Path.Combine(Path.GetTempPath(), "so16-" + Guid.NewGuid().ToString("N") + ".xls");
            Tablica(file);
            try
            {
                // The arguments follow the order the form's button hands them on: file, sheet, the
                // pera ids, ktu through Pero.ClasPoTip, then column letters, row numbers, the ЕГН
                // column, the holiday pero and its column.
                Import("ImportBtv", new object[] { file, "Заплати", bonus, soc, Zaplati.ZPClasses.Pero.ClasPoTip(TIP_PERO.t18_PREMIA_TYPE, ktu), "B", "C", "E", 2, 3, "A", praznik, "D" });
                Assert.Equal(250.5m, Stoinost(schet1, bonus, "double1"));
                Assert.Equal(40m, Stoinost(schet1, soc, "double1"));
                Assert.Equal(8m, Stoinost(schet1, praznik, "double1"));
                Assert.Equal(120m, Stoinost(schet2, bonus, "double1"));
                // The second employee has no Соц. cell, so no amount may be stored for soc; the
                // skipped cell must not become 0.
                Assert.Null(Stoinost(schet2, soc, "double1"));
                Assert.Equal(4.5m, Stoinost(schet2, praznik, "double1"));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // With the night rate fixed (its box holding 2.5 instead of a column), the night hours come from their
        // column and the rate from the box: hours 2, rate 2.5.
        [Fact]
        public void FixedNightRateIsTakenFromTheBox()
        {
            int dnevni = Pero("Дневни", TIP_PERO.t36_ZARCHAS_TYPE, 401);
            int nostni = Pero("Нощни", TIP_PERO.t51_NT51_TYPE, 402);
            int schet = Slujitel(8001, "6501010010");
            // ЕГН, day hours, night hours, day rate.
            string file = Path.Combine(Path.GetTempPath(), "grafik-" + Guid.NewGuid().ToString("N") + ".xls");
            File.WriteAllText(file,
                "<?xml version=\"1.0\"?>\r\n<Workbook xmlns=\"urn:schemas-microsoft-com:office:spreadsheet\" xmlns:ss=\"urn:schemas-microsoft-com:office:spreadsheet\">\r\n" +
                "<Worksheet ss:Name=\"График\"><Table>\r\n" +
                "<Row><Cell><Data ss:Type=\"String\">6501010010</Data></Cell><Cell><Data ss:Type=\"Number\">8</Data></Cell><Cell><Data ss:Type=\"Number\">2</Data></Cell><Cell><Data ss:Type=\"Number\">1.5</Data></Cell></Row>\r\n" +
                "</Table></Worksheet></Workbook>\r\n", Encoding.UTF8);
            try
            {
                // As bImportGr_Click builds it: opts 2 marks the fixed night rate, parsed from the box into 2.5.
                Import("ImportGrafik", new object[] { file, "График", dnevni, nostni, 0, 0, "B", "C", "D", "2.5", "G",
                    1, 1, "A", 2, 0m, 2.5m, 0, 0, "H", 0 });
                // In schet_pera, double1 holds the night hours from column C and double2 holds the
                // rate taken from the box.
                Assert.Equal(2m, Stoinost(schet, nostni, "double1"));
                Assert.Equal(2.5m, Stoinost(schet, nostni, "double2"));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
