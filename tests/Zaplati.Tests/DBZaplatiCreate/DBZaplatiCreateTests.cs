/*
 * Runs the database setup forms of DBZaplatiCreate against the shared SQL Server test instance and
 * checks both what the dialogs show and what they leave in the databases. Each test starts and
 * ends by dropping ZWinMainDB and every database whose name starts with ZWinZP or ZpAttach. Field
 * reads private controls and Handler calls private click handlers by name. Dialogs.Closing runs an
 * action while closing the message boxes it opens and returns their texts. Steps shows a form
 * modally, as the program does, and feeds it one scripted action per timer tick until it closes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DBZaplatiCreate;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;

namespace Zaplati.Tests.DBZaplatiCreateTests
{
    public class DBZaplatiCreateTests : IDisposable
    {
        /// <summary>
        /// Login and password handed to each form as the program's administrator; the first-company
        /// test later connects with them directly.
        /// </summary>
        private const string Login = "zpadmin";
        private const string Parola = "Tajna2026";

        public DBZaplatiCreateTests()
        {
            // Dropped here as well as in Dispose, so a test that runs after one that failed or was
            // stopped does not find old companies.
            DropCompanyDatabases();
        }

        public void Dispose()
        {
            DropCompanyDatabases();
        }

        // ZWinMainDB and the ZWinZPnnn databases have fixed names, so every test starts without them.
        private static void DropCompanyDatabases()
        {
            List<string> names = new List<string>();
            // Names are read first into a list, and the connection to master is closed before any
            // drop runs.
            using (SqlConnection c = new SqlConnection(SqlStandIn.ConnStr("master")))
            {
                c.Open();
                using (SqlCommand cmd = new SqlCommand("select name from sys.databases", c))
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read()) names.Add(r.GetString(0));
            }
            // A form that stops at a refused company keeps its connection open, so the other
            // connections are ended before the drop.
            foreach (string n in names)
                if (n == "ZWinMainDB" || n.StartsWith("ZWinZP") || n.StartsWith("ZpAttach"))
                {
                    // Matching is by prefix, so copies such as ZWinZP001_kopie and the databases
                    // of the attach tests are dropped too.
                    SqlStandIn.Exec("master", "alter database [" + n + "] set single_user with rollback immediate");
                    SqlStandIn.Exec("master", "drop database [" + n + "]");
                }
        }

        private static T Field<T>(object o, string name)
        {
            // Reads a private instance field by name; a name that is not there ends in a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static void Handler(object o, string name)
        {
            // Calls a private handler with a null sender, so the button need not be visible or
            // enabled.
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        private static object Scalar(string db, string sql)
        {
            return SqlStandIn.Scalar(db, sql);
        }

        // Fills FrmDobaviPredpr as the user would and presses "Добави"; returns the messages shown.
        private static List<string> Dobavi(FrmDobaviPredpr f, string bulstat, string oid, string oidIme, string predpr, string parola, DateTime mesec)
        {
            Field<TextBox>(f, "eBulstat").Text = bulstat;
            Field<TextBox>(f, "eOIDNomer").Text = oid;
            Field<TextBox>(f, "eOidIme").Text = oidIme;
            Field<TextBox>(f, "ePredpr").Text = predpr;
            Field<TextBox>(f, "eParola").Text = parola;
            // Tests pass the first day of a month as the working month.
            Field<DateTimePicker>(f, "dtpRabMesec").Value = mesec;
            // The handler is called directly, and Dialogs.Closing returns the texts of the message
            // boxes it closed, which the tests search for the form's verdict.
            return Dialogs.Closing(() => Handler(f, "bDobavi_Click"));
        }

        // Shows the form as Program does (ShowDialog) and takes the user's steps on it, one a timer tick
        // while it stays open; returns how many steps were taken before it closed.
        private static int Steps(Form f, out DialogResult result, params Action[] steps)
        {
            // done counts steps started; a step that throws still counts, so with a throw in the
            // first step the message reads "step 1 failed".
            int done = 0;
            Exception failed = null;
            Timer t = new Timer { Interval = 150 };
            t.Tick += delegate
            {
                // Ticks before the dialog is shown, or after it has hidden, do nothing.
                if (!f.Visible) return;
                // A dialog that stays open after the last step is closed, so the test does not hang.
                if (done == steps.Length) { f.Close(); return; }
                // Steps run on the UI thread inside ShowDialog's loop; an exception is kept and
                // the dialog closed so that it is rethrown after ShowDialog returns.
                try { steps[done++](); }
                catch (Exception ex) { failed = ex; f.Close(); }
            };
            t.Start();
            // ShowDialog blocks until a step or the tick above closes the form; the timer is
            // disposed in finally so it cannot tick in later tests.
            try { result = f.ShowDialog(); }
            finally { t.Dispose(); }
            if (failed != null) throw new Exception("step " + done + " failed", failed);
            // When the last step closes the form, or the form stays open until the extra tick
            // closes it, this equals steps.Length; a form that closes after an earlier step gives
            // less.
            return done;
        }

        private static FrmDobaviPredpr NovaForma()
        {
            FrmDobaviPredpr f = new FrmDobaviPredpr(SqlStandIn.Server, Login, Parola);
            // Showing the form must raise no message box.
            Assert.Empty(Dialogs.Closing(() => f.Show()));
            return f;
        }

        [Fact]
        public void ChoosingServerAndLoginWritesConnIni()
        {
            // A temp folder named with eight hex digits of a GUID plays the program folder where
            // conn.ini is written.
            string dir = Path.Combine(Path.GetTempPath(), "ZpIzbor" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            FrmIzborServer f = new FrmIzborServer(dir);
            try
            {
                // OK without a login is refused and the dialog stays open with what was typed.
                string refused = null, server = null;
                DialogResult result;
                int steps = Steps(f, out result, () =>
                {
                    Field<ComboBox>(f, "cbServers").Text = SqlStandIn.Server;
                    Field<TextBox>(f, "ePass").Text = Parola;
                    Field<TextBox>(f, "eConfirm").Text = Parola;
                    Field<Button>(f, "bOK").PerformClick();
                }, () =>
                {
                    // Read in the second tick, after the first OK: the error on the user box and
                    // the server text are as the refusal left them.
                    refused = Field<ErrorProvider>(f, "errProv").GetError(Field<TextBox>(f, "eUser"));
                    server = Field<ComboBox>(f, "cbServers").Text;
                    Field<TextBox>(f, "eUser").Text = Login;
                    Field<Button>(f, "bOK").PerformClick();
                });

                // Both steps ran, so the first OK left the dialog open and the second closed it.
                Assert.Equal(2, steps);
                Assert.Equal("Не сте въвели потребителско име!", refused);
                Assert.Equal(SqlStandIn.Server, server);
                Assert.Equal(DialogResult.OK, result);
                // conn.ini holds exactly one line, the server name, read back in code page 1251.
                Assert.Equal(new[] { SqlStandIn.Server }, File.ReadAllLines(Path.Combine(dir, "conn.ini"), Encoding.GetEncoding(1251)));
                // The form's public fields hold the server, login and password chosen.
                Assert.Equal(SqlStandIn.Server, f.izbranServer);
                Assert.Equal(Login, f.user);
                Assert.Equal(Parola, f.pass);
            }
            finally
            {
                f.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void EmptyUserAndUnconfirmedPasswordAreRefused()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ZpIzbor" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            FrmIzborServer f = new FrmIzborServer(dir);
            try
            {
                // Shown without ShowDialog, so the handler is called directly and DialogResult is
                // checked afterwards; None means the dialog stays open.
                Dialogs.Closing(() => f.Show());
                ErrorProvider err = Field<ErrorProvider>(f, "errProv");
                TextBox eUser = Field<TextBox>(f, "eUser");
                TextBox ePass = Field<TextBox>(f, "ePass");
                Field<ComboBox>(f, "cbServers").Text = SqlStandIn.Server;
                ePass.Text = Parola;
                Field<TextBox>(f, "eConfirm").Text = Parola;
                Handler(f, "bOK_Click");
                Assert.Equal(DialogResult.None, f.DialogResult);
                Assert.Equal("Не сте въвели потребителско име!", err.GetError(eUser));

                eUser.Text = Login;
                // A confirmation one character off is refused, and the user box's earlier error is
                // cleared.
                Field<TextBox>(f, "eConfirm").Text = Parola + "x";
                Handler(f, "bOK_Click");
                Assert.Equal(DialogResult.None, f.DialogResult);
                Assert.Equal("", err.GetError(eUser));
                Assert.Equal("Непотвърдена парола!", err.GetError(ePass));
                // Neither refusal writes conn.ini.
                Assert.False(File.Exists(Path.Combine(dir, "conn.ini")));
            }
            finally
            {
                f.Dispose();
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void FirstCompanyCreatesTheMainAndTheCompanyDatabase()
        {
            FrmDobaviPredpr f = new FrmDobaviPredpr(SqlStandIn.Server, Login, Parola);
            try
            {
                // "Добави" without a BULSTAT is refused and the dialog stays open with what was typed.
                List<string> refused = null, shown = null;
                string predpr = null;
                DialogResult result;
                int steps = Steps(f, out result, () =>
                {
                    Field<TextBox>(f, "eOIDNomer").Text = "22";
                    Field<TextBox>(f, "eOidIme").Text = "София-град";
                    Field<TextBox>(f, "ePredpr").Text = "Фирма Първа";
                    Field<TextBox>(f, "eParola").Text = Parola;
                    Field<DateTimePicker>(f, "dtpRabMesec").Value = new DateTime(2026, 1, 1);
                    refused = Dialogs.Closing(() => Field<Button>(f, "bDobavi").PerformClick());
                }, () =>
                {
                    // Read after the refusal, to show the typed company name survived it.
                    predpr = Field<TextBox>(f, "ePredpr").Text;
                    Field<TextBox>(f, "eBulstat").Text = "121212121";
                    shown = Dialogs.Closing(() => Field<Button>(f, "bDobavi").PerformClick());
                });

                Assert.Equal(2, steps);
                Assert.Contains("Не сте въвели булстата на новото предприятие!", refused.Single());
                Assert.Equal("Фирма Първа", predpr);
                Assert.Single(shown);
                Assert.Contains("Предприятието 'Фирма Първа' е добавено!", shown[0]);
                Assert.Equal(DialogResult.OK, result);
                // The company gets the first number, ZWinZP001, since the cleanup left no ZWinZP
                // database.
                Assert.Equal("ZWinZP001", f.novaDB);
                Assert.Equal("Фирма Първа", f.dobavenoPredpr);

                // The main database records the company with its database name and the login with
                // access type 0 for it; the company database holds the BULSTAT, name and month
                // (style 120 gives yyyy-mm-dd) and the OID code under its name.
                Assert.Equal("ZWinZP001", Scalar("ZWinMainDB", "select imeDB from predpriqtiq where predpriqtie = N'Фирма Първа'"));
                Assert.Equal(Login, Scalar("ZWinMainDB", "select p_ime from potrebitel"));
                Assert.Equal(0, Convert.ToInt32(Scalar("ZWinMainDB", "select dostap_tip from dostap where p_ime = '" + Login + "' and predpriqtie = N'Фирма Първа'")));
                Assert.Equal("121212121|Фирма Първа|2026-01-01", Scalar("ZWinZP001",
                    "select bulstat + '|' + predpriqtie + '|' + convert(nvarchar(10), buls_data_promqna, 120) from bulstat"));
                Assert.Equal(22, Convert.ToInt32(Scalar("ZWinZP001", "select oid_kod from oid where oid_ime = N'София-град'")));

                // The login made for the program's administrator reaches the company database.
                string conn = "Data Source=" + SqlStandIn.Server + ";Initial Catalog=ZWinZP001;User ID=" + Login + ";Password=" + Parola + ";Pooling=false";
                using (SqlConnection c = new SqlConnection(conn))
                {
                    c.Open();
                    Assert.Equal(1, Convert.ToInt32(new SqlCommand("select count(*) from bulstat", c).ExecuteScalar()));
                }
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void SecondCompanyGetsTheNextDatabaseAndADuplicateNameIsRefused()
        {
            // The first company takes ZWinZP001 through its own form, which is disposed before the
            // second form opens.
            FrmDobaviPredpr f1 = NovaForma();
            Dobavi(f1, "111111111", "22", "София-град", "Фирма Първа", Parola, new DateTime(2026, 1, 1));
            f1.Dispose();
            // A copy whose name has no number after the prefix does not count.
            SqlStandIn.Exec("master", "create database [ZWinZP001_kopie]");

            FrmDobaviPredpr f = NovaForma();
            try
            {
                List<string> shown = Dobavi(f, "222222222", "10", "Пловдив", "Фирма Втора", Parola, new DateTime(2026, 2, 1));
                Assert.Contains("Предприятието 'Фирма Втора' е добавено!", shown.Single());
                // The second company takes the number after 001.
                Assert.Equal("ZWinZP002", f.novaDB);
                Assert.Equal("ZWinZP002", Scalar("ZWinMainDB", "select imeDB from predpriqtiq where predpriqtie = N'Фирма Втора'"));
                Assert.Equal("Фирма Втора", Scalar("ZWinZP002", "select predpriqtie from bulstat"));
                // The first company's database is untouched by the second.
                Assert.Equal(1, Convert.ToInt32(Scalar("ZWinZP001", "select count(*) from bulstat")));

                // Same company name with another BULSTAT: refused, the dialog stays open, no third
                // row is written and no ZWinZP003 database is made.
                shown = Dobavi(f, "333333333", "10", "Пловдив", "Фирма Втора", Parola, new DateTime(2026, 2, 1));
                Assert.Contains("Предприятието 'Фирма Втора' вече съществува!", shown.Single());
                Assert.Equal(DialogResult.None, f.DialogResult);
                Assert.Equal(2, Convert.ToInt32(Scalar("ZWinMainDB", "select count(*) from predpriqtiq")));
                Assert.Null(Scalar("master", "select name from sys.databases where name = 'ZWinZP003'"));

                // A password other than the one given at the start is refused before anything is done.
                shown = Dobavi(f, "444444444", "10", "Пловдив", "Фирма Трета", "друга", new DateTime(2026, 2, 1));
                Assert.Contains("Паролата не съвпада с въведената по-рано!", shown.Single());
                // The refused password leaves the company count at two.
                Assert.Equal(2, Convert.ToInt32(Scalar("ZWinMainDB", "select count(*) from predpriqtiq")));
            }
            finally
            {
                f.Dispose();
            }
        }

        [Fact]
        public void AttachingACompanyDatabaseFileRegistersTheCompany()
        {
            FrmDobaviPredpr f1 = NovaForma();
            Dobavi(f1, "555555555", "22", "София-град", "Фирма Архив", Parola, new DateTime(2026, 1, 1));
            f1.Dispose();

            // The company's database file is detached and copied away, as if brought from another
            // computer, and the main database forgets the company.
            string dataFile = (string)Scalar("ZWinZP001", "select physical_name from sys.database_files where type = 0");
            string dir = Path.Combine(Path.GetTempPath(), "ZpAttach" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            string mdf = Path.Combine(dir, "ZpAttachFirma.mdf");
            // The second argument of sp_detach_db skips the statistics update; once detached, the
            // data file can be copied.
            SqlStandIn.Exec("master", "exec sp_detach_db 'ZWinZP001', 'true'");
            File.Copy(dataFile, mdf);
            // The form expects a name_log.ldf beside the .mdf; an empty one is given here, and the
            // attach below still succeeds.
            File.WriteAllBytes(Path.Combine(dir, "ZpAttachFirma_log.ldf"), new byte[0]);
            // Both the company and its access rows are removed, so registering it again is left to
            // the attach.
            SqlStandIn.Exec("ZWinMainDB", "delete from predpriqtiq; delete from dostap");

            // A file named after a database that is there already: the user stops at the question.
            string taken = Path.Combine(dir, "ZWinMainDB.mdf");
            File.WriteAllBytes(taken, new byte[0]);
            File.WriteAllBytes(Path.Combine(dir, "ZWinMainDB_log.ldf"), new byte[0]);

            FrmAttach f = new FrmAttach(SqlStandIn.Server, Login, Parola);
            try
            {
                List<string> refused = null, shown = null;
                object[] listed = null, kept = null;
                DialogResult result;
                int steps = Steps(f, out result, () =>
                {
                    Field<TextBox>(f, "eFile").Text = taken;
                    Field<Button>(f, "bDobavi").PerformClick();
                    Field<TextBox>(f, "eFile").Text = mdf;
                    Field<Button>(f, "bDobavi").PerformClick();
                    listed = Field<ListBox>(f, "lbFailove").Items.Cast<object>().ToArray();
                    // Both files are listed, and OK meets the question about the taken name; the
                    // lists and the step count below show the dialog stayed open after it.
                    refused = Dialogs.Closing(() => Field<Button>(f, "bOK").PerformClick());
                }, () =>
                {
                    kept = Field<ListBox>(f, "lbFailove").Items.Cast<object>().ToArray();
                    // The taken file, first in the list, is removed and OK pressed again; this
                    // time no message shows and the dialog closes with OK.
                    Field<ListBox>(f, "lbFailove").SelectedIndex = 0;
                    Field<Button>(f, "bIztrii").PerformClick();
                    shown = Dialogs.Closing(() => Field<Button>(f, "bOK").PerformClick());
                });

                Assert.Equal(2, steps);
                Assert.Equal(new object[] { taken, mdf }, listed);
                Assert.Contains("Файлът " + taken + " вече присъства и ще бъде прескочен.", refused.Single());
                Assert.Equal(listed, kept);
                Assert.Empty(shown);
                Assert.Equal(DialogResult.OK, result);
                // The attached database keeps its file's name, ZpAttachFirma, and the company read
                // from its bulstat table is registered again, with access for the login.
                Assert.Equal("ZpAttachFirma", Scalar("ZWinMainDB", "select imeDB from predpriqtiq where predpriqtie = N'Фирма Архив'"));
                Assert.Equal(1, Convert.ToInt32(Scalar("ZWinMainDB", "select count(*) from dostap where p_ime = '" + Login + "' and predpriqtie = N'Фирма Архив'")));
                Assert.Equal("555555555", Scalar("ZpAttachFirma", "select bulstat from bulstat"));
            }
            finally
            {
                f.Dispose();
                SqlStandIn.DropDatabase("ZpAttachFirma");
                // A failure to delete the folder is ignored.
                try { Directory.Delete(dir, true); } catch (Exception) { }
            }
        }

        [Fact]
        public void AttachRefusesAFileThatIsNotMdfOrHasNoLogFile()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ZpAttach" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(dir);
            FrmAttach f = new FrmAttach(SqlStandIn.Server, Login, Parola);
            try
            {
                // An upper-case .MDF is refused as invalid, so the extension check is
                // case-sensitive; a .mdf with no .ldf beside it is refused for the missing log
                // file.
                File.WriteAllBytes(Path.Combine(dir, "firma.MDF"), new byte[0]);
                File.WriteAllBytes(Path.Combine(dir, "firma2.mdf"), new byte[0]);
                Assert.Empty(Dialogs.Closing(() => f.Show()));
                TextBox eFile = Field<TextBox>(f, "eFile");

                eFile.Text = Path.Combine(dir, "firma.MDF");
                Assert.Contains("Невалиден файл!", Dialogs.Closing(() => Handler(f, "bDobavi_Click")).Single());
                eFile.Text = Path.Combine(dir, "firma2.mdf");
                Assert.Contains("Липсва съответният .ldf файл!", Dialogs.Closing(() => Handler(f, "bDobavi_Click")).Single());
                // Neither refused file is added to the list.
                Assert.Empty(Field<ListBox>(f, "lbFailove").Items);
            }
            finally
            {
                f.Dispose();
                Directory.Delete(dir, true);
            }
        }
    }
}
