/*
 * Runs SQL Server behaviour checks through System.Data.SqlClient, each against a database made for
 * it alone. The constructor connects to master as sa, creates a uniquely named database and opens
 * the shared connection conn to it. Tests then create their own tables through Exec or SqlCommand
 * on conn and check logins, column types, date literals, output parameters, transactions and error
 * numbers. Dispose closes conn before it drops the database from master.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Xunit;

namespace Zaplati.Tests.SqlServerTests
{
    /// <summary>
    /// The SQL Server stand-in (stubs/SqlServer) as the program reaches it: through System.Data.SqlClient.
    /// The running stand-in is found on 127.0.0.1 at ZAPLATI_SQL_PORT (default 1433) with the sa password
    /// ZAPLATI_SA_PASSWORD (default Zaplati2026).
    /// </summary>
    public class SqlServerStandInTests : IDisposable
    {
        /// <summary>
        /// Each setting comes from an environment variable, and the default is used when the
        /// variable is unset (null).
        /// </summary>
        static string Port { get { return Environment.GetEnvironmentVariable("ZAPLATI_SQL_PORT") ?? "1433"; } }
        static string SaPassword { get { return Environment.GetEnvironmentVariable("ZAPLATI_SA_PASSWORD") ?? "Zaplati2026"; } }

        static string ConnStr(string database, string user, string password)
        {
            // With Pooling=false, disposing a connection ends its session, so no idle pooled
            // session keeps the test database in use when Dispose drops it.
            return "Data Source=127.0.0.1," + Port + ";Initial Catalog=" + database + ";User ID=" + user + ";Password=" + password + ";Pooling=false";
        }

        /// <summary>
        /// "N" format gives 32 hex digits without dashes, and 8 of them follow the prefix (for
        /// example "ZpSql3f9a0c1b"), so each test instance gets a database of its own.
        /// </summary>
        readonly string db = "ZpSql" + Guid.NewGuid().ToString("N").Substring(0, 8);
        readonly SqlConnection conn;

        public SqlServerStandInTests()
        {
            // The new database does not exist yet, so it is created from a connection to master.
            using (SqlConnection m = new SqlConnection(ConnStr("master", "sa", SaPassword)))
            {
                m.Open();
                new SqlCommand("create database [" + db + "]", m).ExecuteNonQuery();
            }
            conn = new SqlConnection(ConnStr(db, "sa", SaPassword));
            conn.Open();
        }

        public void Dispose()
        {
            // conn is closed first because a database cannot be dropped while a connection is
            // still using it.
            conn.Dispose();
            using (SqlConnection m = new SqlConnection(ConnStr("master", "sa", SaPassword)))
            {
                m.Open();
                new SqlCommand("drop database [" + db + "]", m).ExecuteNonQuery();
            }
        }

        int Exec(string sql)
        {
            using (SqlCommand cmd = new SqlCommand(sql, conn)) return cmd.ExecuteNonQuery();
        }

        [Fact]
        public void ALoginConnectsWithItsPasswordAndIsRefusedWithAnother()
        {
            string login = "zl" + Guid.NewGuid().ToString("N").Substring(0, 8);
            // CREATE LOGIN takes no parameters, so the statement is built as text: quotename
            // brackets the login name, and quotename(@p, '''') wraps the password in single
            // quotes, doubling any quote inside it.
            using (SqlCommand cmd = new SqlCommand("declare @cmd nvarchar(255) set @cmd = 'create login ' + quotename(@l) + ' with password = ' + quotename(@p, '''') execute sp_executesql @cmd", conn))
            {
                cmd.Parameters.AddWithValue("@l", login);
                cmd.Parameters.AddWithValue("@p", "Парола1");
                cmd.ExecuteNonQuery();
            }
            try
            {
                using (SqlConnection ok = new SqlConnection(ConnStr("master", login, "Парола1")))
                {
                    ok.Open();
                    // suser_sname() returns the login of the current session, which proves the
                    // connection authenticated as the new login.
                    Assert.Equal(login, new SqlCommand("select suser_sname()", ok).ExecuteScalar());
                }
                SqlException ex = Assert.Throws<SqlException>(() =>
                {
                    // This password differs from the real one only in the case of its first
                    // letter, so the test expects passwords to be compared with case.
                    using (SqlConnection bad = new SqlConnection(ConnStr("master", login, "парола1"))) bad.Open();
                });
                // 18456 is the SQL Server error number for a failed login.
                Assert.Equal(18456, ex.Number);
                Assert.Contains("Login failed for user '" + login + "'", ex.Message);
            }
            finally { Exec("drop login [" + login + "]"); }
        }

        [Fact]
        public void ParametersComeBackWithTheDeclaredTypes()
        {
            Exec("create table [dbo].[zapis] ([id] [int] IDENTITY(1,1) NOT NULL, [broi] [int] NOT NULL, [aktiven] [bit] NOT NULL, " +
                 "[suma] [decimal](18, 2) NULL, [ime] [nvarchar](50) NULL, [data] [datetime] NULL, [golqmo] [bigint] NULL)");
            using (SqlCommand cmd = new SqlCommand("insert into zapis (broi, aktiven, suma, ime, data, golqmo) values (@broi, @aktiven, @suma, @ime, @data, @golqmo)", conn))
            {
                cmd.Parameters.AddWithValue("@broi", 42);
                cmd.Parameters.AddWithValue("@aktiven", true);
                cmd.Parameters.AddWithValue("@suma", 1234.5m);
                cmd.Parameters.AddWithValue("@ime", "Иван Петров");
                cmd.Parameters.AddWithValue("@data", new DateTime(2024, 3, 15, 10, 20, 30));
                // 5000000000 is beyond the int range, so the value is a long and is sent as
                // bigint.
                cmd.Parameters.AddWithValue("@golqmo", 5000000000L);
                Assert.Equal(1, cmd.ExecuteNonQuery());
            }
            using (SqlCommand cmd = new SqlCommand("select broi, aktiven, suma, ime, data, golqmo, suma * 2 as dvoino, year(data) as godina from zapis where ime = @ime", conn))
            {
                cmd.Parameters.AddWithValue("@ime", "Иван Петров");
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    Assert.True(dr.Read());
                    Assert.Equal(42, (int)dr["broi"]);
                    Assert.True((bool)dr["aktiven"]);
                    // decimal equality ignores scale, so this matches either way. The next line's
                    // invariant ToString checks that decimal(18, 2) returns the value with two
                    // places, "1234.50".
                    Assert.Equal(1234.50m, (decimal)dr["suma"]);
                    Assert.Equal("1234.50", ((decimal)dr["suma"]).ToString(System.Globalization.CultureInfo.InvariantCulture));
                    Assert.Equal("Иван Петров", (string)dr["ime"]);
                    // Ordinal 4 is the data column in the select list.
                    Assert.Equal(new DateTime(2024, 3, 15, 10, 20, 30), dr.GetDateTime(4));
                    Assert.Equal(5000000000L, (long)dr["golqmo"]);
                    // 1234.50 * 2 = 2469.00, which equals 2469m because trailing zeros do not
                    // affect equality.
                    Assert.Equal(2469m, (decimal)dr["dvoino"]);
                    Assert.Equal(2024, (int)dr["godina"]);
                    // Ordinal 2 is suma, reported by its SQL type name.
                    Assert.Equal("decimal", dr.GetDataTypeName(2));
                    Assert.False(dr.Read());
                }
            }
        }

        [Fact]
        public void MonthDayYearLiteralIsComparedAsADate()
        {
            Exec("create table oid (oid_kod int, oid_data_promqna datetime, oid_ime nvarchar(20))");
            // Three literal forms follow: month-day-year, yyyymmdd and ISO with a T. '01-31-2024'
            // can only be read with the month first.
            Exec("insert into oid values(1, '01-31-2024', N'първи')");
            Exec("insert into oid values(2, '20240215', N'втори')");
            Exec("insert into oid values(3, '2024-12-01T00:00:00', N'трети')");
            // Only 15 Feb and 1 Dec are after 31 Jan, which gives a count of 2.
            Assert.Equal(2, (int)new SqlCommand("select count(*) from oid where oid_data_promqna > '01-31-2024'", conn).ExecuteScalar());
            // Only row 2 (15 Feb) falls within 1 Feb to 30 Nov, and ExecuteScalar returns its
            // oid_kod.
            Assert.Equal(2, (int)new SqlCommand("select oid_kod from oid where oid_data_promqna between '02-01-2024' and '11-30-2024'", conn).ExecuteScalar());
            // the literal first, dates as the bounds: SQL Server converts the literal to the date side
            Assert.Equal(2, (int)new SqlCommand("select count(*) from oid where '02-15-2024' between oid_data_promqna and '12-31-2024'", conn).ExecuteScalar());
            // 1 Jan 1753 is the earliest datetime. No row holds it, so min covers all three rows
            // and gives 31 Jan.
            Assert.Equal(new DateTime(2024, 1, 31), (DateTime)new SqlCommand("select min(oid_data_promqna) from oid where not oid_data_promqna = '01-01-1753'", conn).ExecuteScalar());
        }

        [Fact]
        public void StoredProcedureOutputIdGivesTheNewIdentity()
        {
            Exec("create table grafik (gr_id int identity(1,1) primary key, gr_ime nvarchar(50), gr_rab_mesec datetime)");
            Exec("insert into grafik (gr_ime, gr_rab_mesec) values (N'първи', '01-01-2024')");
            // SCOPE_IDENTITY() returns the identity made by the insert in the same scope, and the
            // procedure passes it out through @gr_id.
            Exec("create procedure sp_InsertGrafik @ime nvarchar(50), @rab_mesec datetime, @gr_id int output as " +
                 "insert into grafik (gr_ime, gr_rab_mesec) values (@ime, @rab_mesec) " +
                 "set @gr_id = SCOPE_IDENTITY()");
            using (SqlTransaction tr = conn.BeginTransaction())
            {
                // SqlClient requires a command on a connection with an open local transaction to
                // be given that transaction.
                SqlCommand cmd = new SqlCommand("sp_InsertGrafik", conn, tr);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@gr_id", SqlDbType.Int).Direction = ParameterDirection.Output;
                cmd.Parameters.AddWithValue("@ime", "втори");
                cmd.Parameters.AddWithValue("@rab_mesec", new DateTime(2024, 2, 1));
                cmd.ExecuteNonQuery();
                tr.Commit();
                // The row inserted earlier took id 1, so the procedure's row gets 2.
                Assert.Equal(2, (int)cmd.Parameters["@gr_id"].Value);
            }
            Assert.Equal("втори", new SqlCommand("select gr_ime from grafik where gr_id = 2", conn).ExecuteScalar());
            // ident_current returns a numeric value, which reaches .NET as decimal, so it is
            // unboxed as decimal before the int cast.
            Assert.Equal(2, (int)(decimal)new SqlCommand("select ident_current('grafik')", conn).ExecuteScalar());
        }

        [Fact]
        public void RolledBackTransactionLeavesNoRow()
        {
            Exec("create table potrebitel (p_id int identity(1,1), p_ime nvarchar(30))");
            using (SqlTransaction tr = conn.BeginTransaction())
            {
                // With no column list, the single value goes to p_ime and the identity column
                // fills itself.
                SqlCommand cmd = new SqlCommand("insert into potrebitel values(@ime)", conn, tr);
                cmd.Parameters.AddWithValue("@ime", "временен");
                Assert.Equal(1, cmd.ExecuteNonQuery());
                // The count runs inside tr, where the uncommitted row is visible.
                Assert.Equal(1, (int)new SqlCommand("select count(*) from potrebitel", conn, tr).ExecuteScalar());
                tr.Rollback();
            }
            Assert.Equal(0, (int)new SqlCommand("select count(*) from potrebitel", conn).ExecuteScalar());
        }

        [Fact]
        public void SelectAssignmentAddsEveryRowInOrder()
        {
            Exec("create table schetovodna (schet_id int identity(1,1) primary key, kad_id int, do_data datetime, flag int)");
            // For kad_id 7, ids 1 (20 Jan) and 2 (10 Jan) have flag 0. Id 3 has bit 2 set, so flag
            // & 2 leaves it out, and id 4 belongs to kad_id 8.
            Exec("insert into schetovodna (kad_id, do_data, flag) values (7, '01-20-2024', 0), (7, '01-10-2024', 0), (7, '01-15-2024', 2), (8, '01-05-2024', 0)");
            // The assignment runs once per row in do_data order, id 2 (10 Jan) then id 1 (20 Jan),
            // which builds "2,1,".
            Assert.Equal("2,1,", new SqlCommand("declare @ids nvarchar(250) set @ids = '' " +
                "select @ids = @ids + cast(schet_id as nvarchar(10)) + ',' from schetovodna where kad_id = 7 and flag & 2 = 0 order by do_data " +
                "select @ids", conn).ExecuteScalar());
        }

        [Fact]
        public void DuplicateKeyEndsOnlyItsStatement()
        {
            Exec("create table predpriqtiq (predpriqtie nvarchar(50) not null primary key, imeDB nvarchar(10))");
            // The test expects 'ФИРМА' to collide with 'Фирма', so the key comparison ignores
            // case. 2627 is the primary key violation.
            SqlException ex = Assert.Throws<SqlException>(() => Exec(
                "insert into predpriqtiq values (N'Фирма', 'ZWinZP001') " +
                "insert into predpriqtiq values (N'ФИРМА', 'ZWinZP002') " +
                "insert into predpriqtiq values (N'Друга', 'ZWinZP003')"));
            Assert.Equal(2627, ex.Number);
            // The count of 2 shows the failed insert ended alone: the third insert still ran.
            Assert.Equal(2, (int)new SqlCommand("select count(*) from predpriqtiq", conn).ExecuteScalar());
        }

        [Fact]
        public void SyntaxErrorRaisesSqlException()
        {
            SqlException ex = Assert.Throws<SqlException>(() => Exec("select from where"));
            // 102 is the syntax error number, and 208 is the invalid object name error, whose
            // message names the missing table.
            Assert.Equal(102, ex.Number);
            Assert.Contains("Incorrect syntax", ex.Message);
            SqlException missing = Assert.Throws<SqlException>(() => Exec("select * from nqma_takava"));
            Assert.Equal(208, missing.Number);
            Assert.Contains("nqma_takava", missing.Message);
        }
    }
}
