/*
 * Tests SqlServerLib's server browsing, its backup and restore through SqlServerServiz, and
 * SqlServerQuery.ExecuteReader against a running SQL Server reached through SqlStandIn. The backup
 * tests attach handlers to the service's backUp and restore objects before calling BackUpDB or
 * RestoreDB. They then check the async status, the progress values and the completion messages
 * those handlers gathered. The failure tests expect either a thrown exception or a dialog caught
 * by Dialogs.Closing, and check that no backup file is left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using SqlServerLib;
using Xunit;

namespace Zaplati.Tests.SqlServerLibTests
{
    public class SqlServerLibTests
    {
        [Fact]
        public void BrowseForServersReplacesTheListWithTheLocalInstance()
        {
            // The list starts with a name the browse would not find, so the test shows the list is
            // replaced rather than added to.
            ArrayList list = new ArrayList { "OLD-SERVER" };
            SqlServerServiz.BrowseForServers(list, false, false);
            Assert.DoesNotContain("OLD-SERVER", list.ToArray());
            Assert.Contains("LOCALHOST\\SQLEXPRESS", list.ToArray());
        }

        [Fact]
        public void BackUpThenRestoreReportsProgressAndBringsTheDataBack()
        {
            string db = SqlStandIn.NewDatabase("ZpBak");
            string file = Path.Combine(Path.GetTempPath(), db + ".bak");
            try
            {
                SqlStandIn.Exec(db, "create table t (id int, ime nvarchar(20))");
                SqlStandIn.Exec(db, "insert into t values (1, N'едно')");
                SqlServerServiz srv = new SqlServerServiz();
                List<int> percents = new List<int>();
                List<SqlErrorInfo> completes = new List<SqlErrorInfo>();
                // The lists are locked because these events may be raised on a worker thread.
                srv.backUp.PercentComplete += (s, e) => { lock (percents) percents.Add(e.Percent); };
                srv.backUp.Complete += (s, e) => { lock (completes) completes.Add(new SqlErrorInfo(e)); };
                // Restore progress is stored negated, so one list keeps both jobs apart: 100 means
                // the backup finished and -100 means the restore finished.
                srv.restore.PercentComplete += (s, e) => { lock (percents) percents.Add(-e.Percent); };
                srv.restore.Complete += (s, e) => { lock (completes) completes.Add(new SqlErrorInfo(e)); };

                srv.BackUpDB(SqlStandIn.Server, "sa", SqlStandIn.SecurePassword(), db, new BackupDeviceItem(file, DeviceType.File));
                Assert.Equal(ExecutionStatus.Succeeded, srv.backUp.AsyncStatus.ExecutionStatus);
                Assert.True(File.Exists(file));
                Assert.Contains(100, percents);
                Assert.Single(completes);
                // Class is the message severity; 0 marks an informational completion, not an
                // error.
                Assert.Equal(0, completes[0].Class);

                // The rows are changed after the backup, so the restore must bring back row 1
                // 'едно' alone for the checks below to pass.
                SqlStandIn.Exec(db, "delete from t; insert into t values (2, N'две')");
                srv.RestoreDB(SqlStandIn.Server, "sa", SqlStandIn.SecurePassword(), db, new BackupDeviceItem(file, DeviceType.File), 60);
                Assert.Equal(ExecutionStatus.Succeeded, srv.restore.AsyncStatus.ExecutionStatus);
                Assert.Contains(-100, percents);
                // There is one completion from the backup and one from the restore.
                Assert.Equal(2, completes.Count);
                Assert.Equal(0, completes[1].Class);
                Assert.Equal("1 едно", SqlStandIn.Scalar(db, "select cast(id as nvarchar(5)) + N' ' + ime from t"));
                Assert.Equal(1, Convert.ToInt32(SqlStandIn.Scalar(db, "select count(*) from t")));
            }
            finally
            {
                SqlStandIn.DropDatabase(db);
                File.Delete(file);
            }
        }

        [Fact]
        public void BackUpOfMissingDatabaseCompletesWithTheServerError()
        {
            string file = Path.Combine(Path.GetTempPath(), "ZpNoSuchDb.bak");
            SqlServerServiz srv = new SqlServerServiz();
            List<SqlErrorInfo> completes = new List<SqlErrorInfo>();
            srv.backUp.Complete += (s, e) => { lock (completes) completes.Add(new SqlErrorInfo(e)); };
            // The call throws, yet Complete still fires exactly once, with a severity above 10,
            // which is SQL Server's error range.
            Assert.ThrowsAny<Exception>(() => srv.BackUpDB(SqlStandIn.Server, "sa", SqlStandIn.SecurePassword(), "ZpNoSuchDb", new BackupDeviceItem(file, DeviceType.File)));
            Assert.Equal(ExecutionStatus.Failed, srv.backUp.AsyncStatus.ExecutionStatus);
            Assert.Single(completes);
            Assert.True(completes[0].Class > 10);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void BackUpWithAWrongPasswordThrowsTheLoginError()
        {
            string file = Path.Combine(Path.GetTempPath(), "ZpWrongPass.bak");
            SqlServerServiz srv = new SqlServerServiz();
            System.Security.SecureString wrong = new System.Security.SecureString();
            foreach (char c in "greshna") wrong.AppendChar(c);
            // The login fails before any backup starts, so no file may be created.
            Assert.ThrowsAny<Exception>(() => srv.BackUpDB(SqlStandIn.Server, "sa", wrong, "master", new BackupDeviceItem(file, DeviceType.File)));
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void ExecuteReaderReturnsTheRows()
        {
            DataTable dt = SqlServerQuery.ExecuteReader(SqlStandIn.ConnStr("master"), "select name from sys.databases where name = 'master'");
            Assert.Single(dt.Rows);
            Assert.Equal("master", dt.Rows[0]["name"]);
        }

        [Fact]
        public void ExecuteReaderOfABadQueryShowsTheErrorAndGivesAnEmptyTable()
        {
            DataTable dt = null;
            // Closing records the text of each modal dialog and closes it, so that ExecuteReader
            // can return instead of waiting on the message box.
            List<string> shown = Dialogs.Closing(() => dt = SqlServerQuery.ExecuteReader(SqlStandIn.ConnStr("master"), "select * from ZpNoSuchTable"));
            Assert.Single(shown);
            Assert.StartsWith(" - Error", shown[0]);
            Assert.Contains("ZpNoSuchTable", shown[0]);
            // A failed query gives an empty table, with no rows and no columns, rather than null.
            Assert.Empty(dt.Rows);
            Assert.Empty(dt.Columns);
        }

        // Copied out of the event, which may come from the worker thread.
        private class SqlErrorInfo
        {
            /// <summary>
            /// The severity and text are copied while the event is being handled, so the asserts
            /// read plain values afterwards.
            /// </summary>
            public SqlErrorInfo(ServerMessageEventArgs e) { Class = e.Error.Class; Message = e.Error.Message; }
            public int Class;
            public string Message;
        }
    }
}
