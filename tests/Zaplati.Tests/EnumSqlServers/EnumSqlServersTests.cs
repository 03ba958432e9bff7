/*
 * Drives the server-picking form frmSqlServer, the script runner frmExecSql and the results form
 * FrmResultati through their private controls and click handlers, reached by reflection with Field
 * and Handler. Some tests make a throwaway database on the local instance with OnLocal, others
 * through SqlStandIn, and each removes what it made in a finally block. Modal dialogs opened
 * inside a handler are driven by a Windows Forms Timer, whose Tick runs on the UI thread while the
 * dialog's own message loop spins. Messages raised during a call are collected with
 * Dialogs.Closing and checked by their text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using EnumSqlServers;
using Microsoft.SqlServer.Management.Smo;
using Xunit;
using Zaplati.Tests.SqlServerLibTests;

namespace Zaplati.Tests.EnumSqlServersTests
{
    public class EnumSqlServersTests
    {
        /// <summary>
        /// Reads a private instance field by its exact name. If the field is renamed or missing,
        /// GetField returns null and the call throws NullReferenceException; a wrong T throws
        /// InvalidCastException.
        /// </summary>
        private static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Calls a private handler with a null sender and EventArgs.Empty, as a click would. The
        /// handler must take two parameters of compatible types, and any exception it throws comes
        /// back wrapped in TargetInvocationException.
        /// </summary>
        private static void Handler(object o, string name)
        {
            o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { null, EventArgs.Empty });
        }

        // The forms reach the local instance that the SQL Browser names, with the Windows login.
        private static readonly string Local = "localhost\\SQLEXPRESS";

        /// <summary>
        /// Runs one statement against master on the local instance. It disconnects in finally, so a
        /// failing statement still leaves no connection open.
        /// </summary>
        private static void OnLocal(string sql)
        {
            Server s = new Server(Local);
            try { s.Databases["master"].ExecuteNonQuery(sql); }
            finally { s.ConnectionContext.Disconnect(); }
        }

        [Fact]
        public void PickServerAndDatabaseThenRunSqlAndSeeTheRowsInResults()
        {
            // Builds a name unique to the run: ZpEnum followed by the first 8 hex digits of a GUID
            // without dashes, so names from earlier runs don't clash.
            string db = "ZpEnum" + Guid.NewGuid().ToString("N").Substring(0, 8);
            frmSqlServer f = new frmSqlServer();
            try
            {
                OnLocal("create database [" + db + "]");
                // The table gets two rows, Иван with 1 and Мария with 2. The final assertion
                // expects Мария at 3, after the script's single update.
                OnLocal("use [" + db + "]\ncreate table kadri (id int, ime nvarchar(30))\ninsert into kadri values (1, N'Иван')\ninsert into kadri values (2, N'Мария')");

                // Any message shown while the form opens fails the test, with all the texts joined
                // into the failure text.
                List<string> shown = Dialogs.Closing(() => f.Show());
                Assert.True(shown.Count == 0, string.Join(" | ", shown));
                ComboBox cbServeri = Field<ComboBox>(f, "cbServeri");
                // Both sides are upper-cased, so the server name matches whatever its case in the
                // list.
                Assert.Contains(Local.ToUpper(), cbServeri.Items.Cast<object>().Select(o => o.ToString().ToUpper()));
                Assert.Equal(Local.ToUpper(), cbServeri.Text.ToUpper());

                ComboBox cbDB = Field<ComboBox>(f, "cbDB");
                // master is expected to be left out of the list, and selecting the new database
                // must fill lbTablici with its only table.
                Assert.DoesNotContain("master", cbDB.Items.Cast<object>());
                cbDB.SelectedItem = db;
                ListBox lbTablici = Field<ListBox>(f, "lbTablici");
                Assert.Equal(new object[] { "kadri" }, lbTablici.Items.Cast<object>().ToArray());

                // "Изпълнение" opens frmExecSql as a dialog; it is driven while open.
                DataTable result = null;
                List<string> execShown = null;
                // The timer polls every 200 ms, on the UI thread, while bIzpalnenie_Click blocks
                // in the modal frmExecSql. It stops itself before acting, so the script is entered
                // and run only once.
                Timer drive = new Timer { Interval = 200 };
                drive.Tick += delegate
                {
                    frmExecSql ex = Application.OpenForms.OfType<frmExecSql>().FirstOrDefault();
                    if (ex == null || !ex.Visible) return;
                    drive.Stop();
                    Field<RichTextBox>(ex, "eSqlScript").Text = "use [" + db + "]\nupdate kadri set id = id + 1 where ime = N'Мария'\nselect ime, id from kadri order by id";
                    // Pressing the run button inside Closing captures the message shown at the end
                    // of the run. The results form is then looked for among the forms ex owns.
                    execShown = Dialogs.Closing(() => Handler(ex, "bIzpalni_Click"));
                    FrmResultati res = ex.OwnedForms.OfType<FrmResultati>().FirstOrDefault();
                    if (res != null)
                    {
                        result = (DataTable)Field<DataGridView>(res, "dgvResultati").DataSource;
                        res.Close();
                    }
                    // Closing ex ends its modal loop, which lets the Handler call below return.
                    ex.Close();
                };
                drive.Start();
                Handler(f, "bIzpalnenie_Click");
                drive.Dispose();

                // A null execShown means the timer never found a visible frmExecSql.
                Assert.NotNull(execShown);
                Assert.Single(execShown);
                Assert.Contains("Изпълнението на скрипта приключи!", execShown[0]);
                Assert.NotNull(result);
                // The script runs once: the update adds 1.
                Assert.Equal(new[] { "Иван 1", "Мария 3" }, result.Rows.Cast<DataRow>().Select(r => r[0] + " " + r[1]).ToArray());
            }
            finally
            {
                // The form is closed first, then the Server held in its serv field is disconnected
                // (serv is null when none was opened), then the form is disposed. A failing drop
                // is swallowed so it cannot replace the test's own exception.
                f.Close();
                Server serv = Field<Server>(f, "serv");
                if (serv != null) serv.ConnectionContext.Disconnect();
                f.Dispose();
                try { OnLocal("drop database [" + db + "]"); } catch (Exception) { }
            }
        }

        [Fact]
        public void UnattendedScriptWritesTheTableAndItsRowsThenCloses()
        {
            // SqlStandIn.NewDatabase gives the database name, and the script file in the temp
            // folder is named after it.
            string db = SqlStandIn.NewDatabase("ZpScr");
            string file = Path.Combine(Path.GetTempPath(), db + ".sql");
            frmSqlServer f = null;
            try
            {
                SqlStandIn.Exec(db, "create table kadri (id int, ime nvarchar(30))");
                // The second name holds an apostrophe, doubled in the SQL literal; the script is
                // expected to write it doubled again.
                SqlStandIn.Exec(db, "insert into kadri values (1, N'Иван'); insert into kadri values (2, N'О''Нийл')");
                // With server, login, password, database and file all given, ShowDialog is
                // expected to write the script, show one message and end with the form hidden.
                f = new frmSqlServer(SqlStandIn.Server, "sa", SqlStandIn.SecurePassword(), db, file);
                frmSqlServer form = f;
                List<string> shown = Dialogs.Closing(() => form.ShowDialog(), form);
                Assert.Single(shown);
                Assert.Contains("Създаването на скрипта приключи!", shown[0]);
                Assert.False(f.Visible);
                // The script is read as UTF-16 (Encoding.Unicode), the encoding the form is
                // expected to write.
                string text = File.ReadAllText(file, Encoding.Unicode);
                Assert.Contains("CREATE TABLE [dbo].[kadri]", text);
                Assert.Contains("INSERT INTO [kadri] ([id], [ime]) VALUES (2, N'О''Нийл')", text);
                // The run must leave no object named InsertGenerator in the database it scripted.
                Assert.Equal(0, Convert.ToInt32(SqlStandIn.Scalar(db, "select count(*) from sys.objects where name = 'InsertGenerator'")));
            }
            finally
            {
                // f stays null if the constructor threw, so cleanup skips the form.
                if (f != null)
                {
                    Server serv = Field<Server>(f, "serv");
                    if (serv != null) serv.ConnectionContext.Disconnect();
                    f.Dispose();
                }
                SqlStandIn.DropDatabase(db);
                File.Delete(file);
            }
        }

        [Fact]
        public void UnattendedScriptOfAMissingDatabaseSaysSoAndCloses()
        {
            string file = Path.Combine(Path.GetTempPath(), "ZpNiama" + Guid.NewGuid().ToString("N") + ".sql");
            frmSqlServer f = null;
            // This message comes from the constructor itself, so the construction goes inside
            // Closing and f is assigned within the lambda.
            List<string> shown = Dialogs.Closing(() => f = new frmSqlServer(SqlStandIn.Server, "sa", SqlStandIn.SecurePassword(), "ZpNiama", file));
            try
            {
                Assert.Contains("Базата данни 'ZpNiama' не съществува", shown.Single());
                frmSqlServer form = f;
                // After that message, ShowDialog must show nothing more, and the form must end
                // hidden without writing the file.
                Assert.Empty(Dialogs.Closing(() => form.ShowDialog(), form));
                Assert.False(f.Visible);
                Assert.False(File.Exists(file));
            }
            finally
            {
                Field<Server>(f, "serv").ConnectionContext.Disconnect();
                f.Dispose();
            }
        }

        [Fact]
        public void ScriptWithDataAfterAScriptWithoutDataHoldsTheRows()
        {
            string db = SqlStandIn.NewDatabase("ZpScr");
            string file = null;
            // One file per pass: the a file for the run without data and the b file for the run
            // with it.
            string[] files = { Path.Combine(Path.GetTempPath(), db + "a.sql"), Path.Combine(Path.GetTempPath(), db + "b.sql") };
            frmSqlServer f = new frmSqlServer();
            // The user names the file in the save dialog and answers the message at the end.
            Timer user = new Timer { Interval = 100 };
            // Each 100 ms tick closes every visible modal form except the one titled Save As. In
            // that dialog the second combo box gets the current file and the accept button is
            // clicked. file is read at tick time, so setting it before each bScript_Click decides
            // where that run saves.
            user.Tick += delegate
            {
                foreach (Form d in Application.OpenForms.Cast<Form>().Where(x => x.Modal && x.Visible).ToList())
                {
                    if (d.Text != "Save As") { d.Close(); continue; }
                    d.Controls.OfType<ComboBox>().ElementAt(1).Text = file;
                    ((Button)d.AcceptButton).PerformClick();
                }
            };
            try
            {
                SqlStandIn.Exec(db, "create table kadri (id int, ime nvarchar(30)); insert into kadri values (1, N'Иван')");
                Assert.Empty(Dialogs.Closing(() => f.Show()));
                Field<ComboBox>(f, "cbDB").SelectedItem = db;
                Dialogs.ForgetLastFolder();
                user.Start();
                foreach (bool danni in new[] { false, true })
                {
                    file = files[danni ? 1 : 0];
                    Field<CheckBox>(f, "ckbDanni").Checked = danni;
                    // bScript is expected to stay disabled while a run is under way. Pumping
                    // messages with DoEvents, which also fires the timer, until it is enabled
                    // again makes the second pass start only after the first has finished.
                    Handler(f, "bScript_Click");
                    while (!Field<Button>(f, "bScript").Enabled) Application.DoEvents();
                }
                // The first file must lack the rows and the second must hold them. This proves the
                // data choice is read afresh on each run.
                Assert.DoesNotContain("INSERT INTO [kadri]", File.ReadAllText(files[0], Encoding.Unicode));
                string text = File.ReadAllText(files[1], Encoding.Unicode);
                Assert.Contains("CREATE TABLE [dbo].[kadri]", text);
                Assert.Contains("INSERT INTO [kadri] ([id], [ime]) VALUES (1, N'Иван')", text);
            }
            finally
            {
                user.Dispose();
                f.Close();
                Server serv = Field<Server>(f, "serv");
                if (serv != null) serv.ConnectionContext.Disconnect();
                f.Dispose();
                SqlStandIn.DropDatabase(db);
                foreach (string s in files) File.Delete(s);
            }
        }

        [Fact]
        public void ExecSqlShowsTheServerErrorOfABadScript()
        {
            // Closing collects what ExecSql shows for a table that doesn't exist: a single message
            // that must carry the server's failure text for master.
            List<string> shown = Dialogs.Closing(() => frmExecSql.ExecSql("select * from ZpNoSuchTable", Local));
            Assert.Single(shown);
            Assert.StartsWith("Изпълнение на sql скрипт", shown[0]);
            Assert.Contains("ExecuteNonQuery failed for Database 'master'", shown[0]);
        }

        [Fact]
        public void RunOnAServerThatDoesNotAnswerShowsTheErrorAndCarriesOn()
        {
            // No server answers on port 1 of the loopback address, so the run fails to connect.
            // Two messages are still expected, the error followed by the end-of-run notice.
            using (frmExecSql f = new frmExecSql())
            {
                ComboBox cbServeri = Field<ComboBox>(f, "cbServeri");
                cbServeri.SelectedIndex = cbServeri.Items.Add("127.0.0.1,1");
                Field<RichTextBox>(f, "eSqlScript").Text = "select 1";
                List<string> shown = Dialogs.Closing(() => Handler(f, "bIzpalni_Click"));
                Assert.Equal(2, shown.Count);
                Assert.StartsWith("Изпълнение на sql скрипт", shown[0]);
                Assert.Contains("Изпълнението на скрипта приключи!", shown[1]);
            }
        }

        [Fact]
        public void OpeningAScriptSavedWithoutAByteOrderMarkShowsItsText()
        {
            string file = Path.Combine(Path.GetTempPath(), "ZpBezBom.sql");
            // The file is written in code page 1251 with no byte order mark. The form is expected
            // to show the Cyrillic as written, and the CRLF comes back as LF from the RichTextBox.
            File.WriteAllBytes(file, Encoding.GetEncoding(1251).GetBytes("select N'Заплата'\r\n"));
            using (frmExecSql f = new frmExecSql())
            {
                // Mono's open dialog is answered with the file, as a user types its name and opens it.
                Timer t = new Timer { Interval = 150 };
                // Each matching dialog is found by its type name DialogForm. Its private owner
                // field gives the FileDialog, whose private fileNameComboBox gets the path and
                // whose openSaveButton is clicked, all by reflection.
                t.Tick += delegate
                {
                    foreach (Form d in Application.OpenForms.Cast<Form>().Where(d => d.Modal && d.GetType().Name == "DialogForm").ToList())
                    {
                        FileDialog fd = (FileDialog)d.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(d);
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fd)).Text = file;
                        ((Button)typeof(FileDialog).GetField("openSaveButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fd)).PerformClick();
                    }
                };
                t.Start();
                // The timer is stopped and disposed and the file deleted whether or not the
                // handler throws.
                try { Handler(f, "bOtvori_Click"); }
                finally { t.Stop(); t.Dispose(); File.Delete(file); }
                Assert.Equal("select N'Заплата'\n", Field<RichTextBox>(f, "eSqlScript").Text);
            }
        }

        [Fact]
        public void PickingAServerThatDoesNotAnswerShowsTheError()
        {
            using (frmSqlServer f = new frmSqlServer())
            {
                ComboBox cbServeri = Field<ComboBox>(f, "cbServeri");
                int i = cbServeri.Items.Add("127.0.0.1,1");
                // Setting SelectedIndex raises the selection change that tries to connect. Exactly
                // one message, naming the address, must come, and cbDB must stay empty.
                List<string> shown = Dialogs.Closing(() => cbServeri.SelectedIndex = i);
                Assert.Single(shown);
                Assert.Contains("Failed to connect to server 127.0.0.1,1.", shown[0]);
                Assert.Empty(Field<ComboBox>(f, "cbDB").Items);
            }
        }

        [Fact]
        public void ResultsStepThroughEveryResultSetAndBackToTheFirst()
        {
            // With two result sets, the next button steps from index 0 to 1 and then wraps back to
            // 0. Each step is checked in lIx and in the grid's DataSource.
            DataSet ds = new DataSet();
            ds.Tables.Add("a").Columns.Add("x");
            ds.Tables.Add("b").Columns.Add("y");
            using (FrmResultati r = new FrmResultati(ds))
            {
                Assert.True(Field<Button>(r, "bSledvasti").Enabled);
                Handler(r, "bSledvasti_Click");
                Assert.Equal("1", Field<Label>(r, "lIx").Text);
                Assert.Same(ds.Tables[1], Field<DataGridView>(r, "dgvResultati").DataSource);
                Handler(r, "bSledvasti_Click");
                Assert.Equal("0", Field<Label>(r, "lIx").Text);
                Assert.Same(ds.Tables[0], Field<DataGridView>(r, "dgvResultati").DataSource);
            }
        }

        [Fact]
        public void BinaryThatIsNoPictureIsShownAsThePlaceholder()
        {
            DataSet ds = new DataSet();
            ds.Tables.Add("a");
            using (FrmResultati r = new FrmResultati(ds))
            {
                // The cell's value is three bytes that are no image, while an Image is asked for.
                // The handler must mark the formatting applied and give some Image in place of the
                // bytes.
                DataGridViewCellFormattingEventArgs e = new DataGridViewCellFormattingEventArgs(0, 0, new byte[] { 1, 2, 3 }, typeof(System.Drawing.Image), new DataGridViewCellStyle());
                r.GetType().GetMethod("dgvResultati_CellFormatting", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(r, new object[] { null, e });
                Assert.True(e.FormattingApplied);
                Assert.IsAssignableFrom<System.Drawing.Image>(e.Value);
            }
        }
    }
}
