// Stands in for SQL Server's T-SQL engine: runs batches statement by statement (variables,
// IF/WHILE/BEGIN..END/RETURN, cursors, procedures, EXEC, DDL, logins, USE, BACKUP/RESTORE) and hands
// queries and DML, translated, to SQLite.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SqlServerStandIn
{
    class Var { public SqlType Type; public object Value; }

    class Cursor { public SelectStatement Select; public List<object[]> Rows; public int Pos; }

    class Scope
    {
        public readonly Dictionary<string, Var> Vars = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        public readonly Dictionary<string, string> TableVars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public int ReturnValue;
    }

    class ExecArg { public string Name; public object Value; public SqlType Type; public bool Output; public string OutVar; }

    class ReturnSignal : Exception { }
    class BreakSignal : Exception { }
    class ContinueSignal : Exception { }

    class ResultSet
    {
        public List<string> Names = new List<string>();
        public List<SqlType> Types = new List<SqlType>();
        public List<object[]> Rows = new List<object[]>();
    }

    partial class Session
    {
        public SqliteConnection Conn;
        readonly Dictionary<string, int> attached = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        int attachTick;
        public long LastIdentity;
        public long RowCount;
        public int ErrorVar;
        public int FetchStatus = -1;
        public bool NoCount;
        readonly Dictionary<string, Cursor> cursors = new Dictionary<string, Cursor>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<string, TSqlFragment> parseCache = new Dictionary<string, TSqlFragment>();
        int tableVarSeq;
        int dynDepth;

        // ---------------- SQLite connection and databases ----------------

        void OpenDb()
        {
            Conn = Server.Open(srv.MasterPath);
            SqlFunctions.Register(Conn, this);
            Server.Exec(Conn, "PRAGMA temp_store=MEMORY");
            // the user databases are opened at once, so that a transaction may reach them later
            foreach (var d in srv.AllDbs())
                if (d.Id > 4 && attached.Count < 7)
                    try { EnsureAttached(d); } catch (Exception) { }
        }

        void CloseDb()
        {
            if (Conn != null) { Conn.Dispose(); Conn = null; }
        }

        public string Schema(string db)
        {
            if (db == null) db = CurrentDb;
            if (db.Equals("master", StringComparison.OrdinalIgnoreCase)) { TxLock("main"); return "main"; }
            var info = srv.GetDb(db);
            if (info == null) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            EnsureAttached(info);
            TxLock(info.Name);
            return info.Name;
        }

        /// <summary>Databases whose write lock this transaction holds.</summary>
        public readonly HashSet<string> TxLocked = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Inside a transaction, the first use of a database takes its write lock before anything is read
        /// from it (SQLite cannot later turn a read into a write once another connection has written), so
        /// that two transactions on the same database wait for each other instead of failing, while
        /// transactions on different databases go on side by side.
        /// </summary>
        void TxLock(string schema)
        {
            // Even a read takes the database's write lock, so two transactions that only read the
            // same database wait for each other here, whereas SQL Server's row and page locks let
            // them run together.
            if (TranCount == 0 || TxLocked.Contains(schema)) return;
            TxLocked.Add(schema);
            Sql("INSERT OR REPLACE INTO " + Q(schema) + ".__objects(name, created) VALUES('__tx', '')");
        }

        readonly Dictionary<string, DbInfo> attachedInfo = new Dictionary<string, DbInfo>(StringComparer.OrdinalIgnoreCase);

        void EnsureAttached(DbInfo info)
        {
            if (attached.ContainsKey(info.Name))
            {
                if (attachedInfo.TryGetValue(info.Name, out var was) && ReferenceEquals(was, info)) { attached[info.Name] = ++attachTick; return; }
                // the database was dropped and made again (or restored as new) since this session opened it
                if (TranCount > 0) throw new SqlError(50000, "The stand-in cannot reopen database '" + info.Name + "' inside a transaction.");
                Detach(info.Name);
                SchemaChanged();
            }
            // A database this session has not opened yet cannot be first used inside a transaction
            // in this stub; SQL Server lets a transaction reach any database at any point.
            if (TranCount > 0)
                throw new SqlError(50000, "The stand-in cannot open database '" + info.Name + "' inside a transaction; open it before BEGIN TRANSACTION.");
            if (attached.Count >= 8)
            {
                var victim = attached.Where(kv => !kv.Key.Equals(CurrentDb, StringComparison.OrdinalIgnoreCase)).OrderBy(kv => kv.Value).First().Key;
                Detach(victim);
            }
            if (!File.Exists(info.Path)) throw new SqlError(5120, "Unable to open the physical file \"" + info.Path + "\".");
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "ATTACH DATABASE @p AS \"" + info.Name + "\"";
                cmd.Parameters.AddWithValue("@p", info.Path);
                cmd.ExecuteNonQuery();
            }
            Server.InitDbTables(Conn, info.Name);
            attached[info.Name] = ++attachTick;
            attachedInfo[info.Name] = info;
        }

        void Detach(string name)
        {
            attachedInfo.Remove(name);
            if (attached.Remove(name))
                try { Sql("DETACH DATABASE \"" + name + "\""); } catch (Exception) { }
        }

        public void UseDb(string name, bool sendEnv)
        {
            var info = srv.GetDb(name);
            if (info == null) throw new SqlError(911, "Database '" + name + "' does not exist. Make sure that the name is entered correctly.");
            Schema(info.Name);
            string old = CurrentDb;
            CurrentDb = info.Name;
            if (sendEnv && dynDepth == 0 && procDepth == 0)
            {
                Out.EnvChange(1, info.Name, old);
                SendInfo("Changed database context to '" + info.Name + "'.", 5701);
            }
        }

        void ResetState()
        {
            cursors.Clear();
            LastIdentity = 0; RowCount = 0; ErrorVar = 0; FetchStatus = -1;
            var temps = new List<string>();
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name FROM temp.sqlite_master WHERE type = 'table'";
                using (var r = cmd.ExecuteReader()) while (r.Read()) temps.Add(r.GetString(0));
            }
            foreach (var t in temps) try { Sql("DROP TABLE temp." + Q(t)); } catch (Exception) { }
            if (temps.Count > 0) SchemaChanged();
        }

        public string DbName(string db) => db == null ? CurrentDb : (srv.GetDb(db)?.Name ?? throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly."));
        public DbInfo DbInfo(string db) => srv.GetDb(db);
        public List<DbInfo> AllDbs() => srv.AllDbs();
        public int CurrentDbId() => srv.GetDb(CurrentDb)?.Id ?? 1;
        public List<(int, string, int)> SessionList()
        {
            lock (srv.Lock) return srv.Sessions.Values.Select(x => (x.Spid, x.Login, srv.GetDb(x.CurrentDb)?.Id ?? 1)).ToList();
        }

        public void Sql(string sql)
        {
            using (var cmd = Conn.CreateCommand()) { cmd.CommandText = sql; cmd.ExecuteNonQuery(); }
        }

        public string Q(string name) => "\"" + name.Replace("\"", "\"\"") + "\"";

        // ---------------- schema ----------------

        static readonly Dictionary<string, TableSchema> schemaCache = new Dictionary<string, TableSchema>(StringComparer.OrdinalIgnoreCase);
        public static int SchemaVersion;

        public void SchemaChanged() { lock (schemaCache) { schemaCache.Clear(); SchemaVersion++; } }

        public TableSchema GetSchema(string schema, string table)
        {
            string key = (schema == "main" ? "master" : schema) + "\u0001" + table + (schema == "temp" ? "\u0001" + Spid : "");
            lock (schemaCache) if (schemaCache.TryGetValue(key, out var ts)) return ts;
            var s = new TableSchema { Name = table, Schema = schema };
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = "PRAGMA " + Q(schema) + ".table_info(" + Q(table) + ")";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        string decl = r.IsDBNull(2) ? "" : r.GetString(2);
                        var c = new ColumnInfo { Name = r.GetString(1), Decl = decl, NotNull = r.GetInt64(3) != 0, Pk = r.GetInt64(5) != 0 };
                        c.Type = decl.Equals("INTEGER", StringComparison.Ordinal) ? SqlType.Int.Clone() : SqlType.Parse(decl) ?? (decl == "" ? null : SqlType.NVarCharMax);
                        if (decl == "INTEGER" && c.Pk) c.Identity = true;
                        s.Columns.Add(c);
                    }
            }
            if (s.Columns.Count == 0) return null;
            if (s.Columns.Any(c => c.Identity))
            {
                var sqlText = Server.Scalar(Conn, "SELECT sql FROM " + Q(schema) + ".sqlite_master WHERE type='table' AND name = @p0", table) as string;
                if (sqlText == null || sqlText.IndexOf("AUTOINCREMENT", StringComparison.OrdinalIgnoreCase) < 0)
                    foreach (var c in s.Columns) c.Identity = false;
            }
            if (schema != "temp" && s.Columns.Any(c => c.Identity))
                using (var cmd = Conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT col, type FROM " + Q(schema) + ".__identity WHERE tbl = @t";
                    cmd.Parameters.AddWithValue("@t", table);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            var c = s.Find(r.GetString(0));
                            if (c != null && c.Identity) c.Type = SqlType.Parse(r.GetString(1)) ?? c.Type;
                        }
                }
            if (schema != "temp")
                using (var cmd = Conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT col, expr FROM " + Q(schema) + ".__defaults WHERE tbl = @t";
                    cmd.Parameters.AddWithValue("@t", table);
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                        {
                            var c = s.Find(r.GetString(0));
                            if (c != null) c.Default = r.GetString(1);
                        }
                }
            lock (schemaCache) schemaCache[key] = s;
            return s;
        }

        // ---------------- parsing ----------------

        public TSqlFragment Parse(string sql)
        {
            lock (parseCache) if (parseCache.TryGetValue(sql, out var f)) return f;
            var parser = new TSql160Parser(true);
            var frag = parser.Parse(new StringReader(sql), out var errors);
            if (errors != null && errors.Count > 0)
            {
                // Only the first parse error is reported, and always as number 102 with severity
                // 15, whereas SQL Server also uses other numbers, such as 156 for a misplaced
                // keyword.
                var e = errors[0];
                string msg = e.Message;
                if (msg.StartsWith("Incorrect syntax", StringComparison.Ordinal)) { }
                else msg = "Incorrect syntax: " + msg;
                throw new SqlError(102, msg + " (line " + e.Line + ")", 15);
            }
            lock (parseCache) { if (parseCache.Count > 2000) parseCache.Clear(); parseCache[sql] = frag; }
            return frag;
        }

        public static string TextOf(TSqlFragment f)
        {
            if (f == null) return "";
            var sb = new StringBuilder();
            for (int i = f.FirstTokenIndex; i <= f.LastTokenIndex; i++) sb.Append(f.ScriptTokenStream[i].Text);
            return sb.ToString();
        }

        public void ExecText(string sql, Scope scope, bool nested)
        {
            var frag = Parse(sql);
            // GO lines split the text into batches that all run here, whereas SQL Server itself
            // rejects GO, which only client tools treat as a separator.
            if (frag is TSqlScript script)
                foreach (var batch in script.Batches)
                    foreach (var st in batch.Statements)
                        ExecStatement(st, scope);
        }

        static readonly HashSet<int> StatementLevel = new HashSet<int>
        {
            2627, 2601, 515, 547, 8152, 8134, 2812, 2714, 1801, 3701, 3702, 15151, 15023, 15025, 15007, 15410, 5120, 50000
        };

        int tryDepth;

        /// <summary>Runs one statement; as in SQL Server, an error that ends only the statement is sent and the
        /// batch goes on (outside TRY), with @@ERROR set.</summary>
        void ExecStatement(TSqlStatement st, Scope scope)
        {
            try
            {
                Exec(st, scope);
                if (!(st is IfStatement || st is WhileStatement || st is BeginEndBlockStatement || st is TryCatchStatement)) ErrorVar = 0;
            }
            catch (Exception ex) when (tryDepth == 0 && (ex is SqlError || ex is SqliteException))
            {
                var e = Wrap(ex);
                if (!e.StatementLevel && !(StatementLevel.Contains(e.Number) && e.Number != 50000)) throw;
                SendError(e);
                ErrorVar = e.Number;
                HadError = true;
            }
        }

        public bool HadError;

        // ---------------- statements ----------------

        void Done(int curCmd, long count, bool hasCount)
        {
            int status = 1 | (hasCount && !NoCount ? 0x10 : 0);
            Out.Done(procDepth > 0 ? (byte)0xFF : (byte)0xFD, status, curCmd, count);
        }

        public void ExecList(StatementList list, Scope scope)
        {
            if (list == null) return;
            foreach (var s in list.Statements) ExecStatement(s, scope);
        }

        public void Exec(TSqlStatement st, Scope scope)
        {
            switch (st)
            {
                case SelectStatement s: ExecSelect(s, scope); break;
                case InsertStatement s: ExecDml(s, scope, 0xC3); break;
                case UpdateStatement s: ExecDml(s, scope, 0xC5); break;
                case DeleteStatement s: ExecDml(s, scope, 0xC4); break;
                case DeclareVariableStatement s:
                    foreach (var d in s.Declarations)
                    {
                        var t = SqlType.Parse(TextOf(d.DataType)) ?? SqlType.NVarCharMax;
                        var v = new Var { Type = t };
                        scope.Vars[d.VariableName.Value] = v;
                        if (d.Value != null) v.Value = t.ToStorage(Eval(d.Value, scope, out _));
                    }
                    break;
                case DeclareTableVariableStatement s:
                    {
                        string name = s.Body.VariableName.Value;
                        string tname = "@tv" + (++tableVarSeq) + "_" + name.TrimStart('@');
                        scope.TableVars[name] = tname;
                        var tr = new Translator(this, scope);
                        Sql(tr.CreateTable("temp", tname, s.Body.Definition, out _));
                        SchemaChanged();
                        break;
                    }
                case SetVariableStatement s: ExecSetVar(s, scope); RowCount = 1; break;
                case IfStatement s:
                    if (EvalBool(s.Predicate, scope)) ExecStatement(s.ThenStatement, scope);
                    else if (s.ElseStatement != null) ExecStatement(s.ElseStatement, scope);
                    break;
                case WhileStatement s:
                    {
                        int guard = 0;
                        while (EvalBool(s.Predicate, scope))
                        {
                            // Loops end with error 50000 after ten million passes in this stub;
                            // SQL Server sets no such limit.
                            if (++guard > 10000000) throw new SqlError(50000, "WHILE loop ran too long.");
                            try { ExecStatement(s.Statement, scope); }
                            catch (BreakSignal) { break; }
                            catch (ContinueSignal) { }
                        }
                        break;
                    }
                case BreakStatement _: throw new BreakSignal();
                case ContinueStatement _: throw new ContinueSignal();
                case BeginEndBlockStatement s: ExecList(s.StatementList, scope); break;
                case ReturnStatement s:
                    scope.ReturnValue = s.Expression == null ? 0 : (int)SqlType.ToLong(Eval(s.Expression, scope, out _) ?? 0L);
                    throw new ReturnSignal();
                case PrintStatement s: SendInfo(SqlType.ToText(Eval(s.Expression, scope, out _)) ?? ""); break;
                case RaiseErrorStatement s:
                    {
                        string msg = SqlType.ToText(Eval(s.FirstParameter, scope, out _)) ?? "";
                        int sev = (int)SqlType.ToLong(Eval(s.SecondParameter, scope, out _) ?? 16L);
                        if (s.OptionalParameters != null && s.OptionalParameters.Count > 0)
                        {
                            var args = s.OptionalParameters.Select(p => (object)SqlType.ToText(Eval(p, scope, out _))).ToArray();
                            int ai = 0;
                            // Only %d, %i, %s and %u markers are replaced, each by the argument's
                            // text with width and flags dropped. RAISERROR('%5d rows', 10, 1, 42)
                            // gives "42 rows". A numeric first argument becomes the text itself
                            // rather than a sys.messages lookup, unlike SQL Server.
                            msg = System.Text.RegularExpressions.Regex.Replace(msg, "%[-+ 0#]*\\d*[dsiu]", m => ai < args.Length ? (string)args[ai++] : m.Value);
                        }
                        // Severities above 18 are lowered to 18 and never end the connection here,
                        // while SQL Server ends it at 20 and above.
                        if (sev <= 10) SendInfo(msg, 50000);
                        else throw new SqlError(50000, msg, (byte)Math.Min(sev, 18)) { StatementLevel = true };
                        break;
                    }
                case ThrowStatement s:
                    // THROW without arguments raises a new error 50000 reading THROW in this stub,
                    // whereas SQL Server rethrows the error caught by the enclosing CATCH.
                    if (s.Message == null) throw new SqlError(50000, "THROW");
                    throw new SqlError((int)SqlType.ToLong(Eval(s.ErrorNumber, scope, out _)), SqlType.ToText(Eval(s.Message, scope, out _)));
                case TryCatchStatement s:
                    tryDepth++;
                    try { ExecList(s.TryStatements, scope); tryDepth--; }
                    catch (Exception e) when (!(e is ReturnSignal || e is BreakSignal || e is ContinueSignal))
                    {
                        tryDepth--;
                        lastError = Wrap(e);
                        ErrorVar = lastError.Number;
                        ExecList(s.CatchStatements, scope);
                    }
                    break;
                case ExecuteStatement s: ExecExecute(s, scope); break;
                case UseStatement s: UseDb(s.DatabaseName.Value, true); break;
                case BeginTransactionStatement _: BeginTran(); break;
                case CommitTransactionStatement _: CommitTran(); break;
                case RollbackTransactionStatement _: RollbackTran(); break;
                // SAVE TRANSACTION records nothing here; in SQL Server it marks a point that a
                // named ROLLBACK TRANSACTION returns to.
                case SaveTransactionStatement _: break;
                case PredicateSetStatement s:
                    // Of these options only NOCOUNT has an effect, so XACT_ABORT ON, for one, does
                    // not make an error roll back and end the batch as it does in SQL Server.
                    if ((s.Options & SetOptions.NoCount) != 0) NoCount = s.IsOn;
                    break;
                // IDENTITY_INSERT, ROWCOUNT, isolation level and commands such as DATEFORMAT
                // change nothing here, whereas in SQL Server SET ROWCOUNT, for example, caps the
                // rows a statement returns or changes.
                case SetIdentityInsertStatement _: break;
                case SetOnOffStatement _: break;
                case SetTransactionIsolationLevelStatement _: break;
                case SetCommandStatement _: break;
                case SetRowCountStatement _: break;
                case CreateTableStatement s:
                    {
                        var tr = new Translator(this, scope);
                        var (sch, tname) = tr.TargetName(s.SchemaObjectName);
                        Sql(tr.CreateTable(sch, tname, s.Definition, out var defaults, out var ident));
                        foreach (var (col, expr) in defaults)
                            SetDefault(sch, tname, col, expr);
                        if (ident != null && sch != "temp")
                        {
                            Server.Exec(Conn, "INSERT OR REPLACE INTO " + Q(sch) + ".__identity(tbl, col, type) VALUES(@p0, @p1, @p2)", tname, ident.Value.col, ident.Value.type);
                            if (ident.Value.seed != 1)
                                Server.Exec(Conn, "INSERT INTO " + Q(sch) + ".sqlite_sequence(name, seq) VALUES(@p0, @p1)", tname, ident.Value.seed - 1);
                        }
                        SchemaChanged();
                        break;
                    }
                case AlterTableAddTableElementStatement s: ExecAlterAdd(s, scope); break;
                case AlterTableDropTableElementStatement s:
                    {
                        var tr = new Translator(this, scope);
                        var (sch, tname) = tr.TargetName(s.SchemaObjectName);
                        // Only DROP COLUMN is carried out; a dropped constraint stays in place in
                        // this stub, unlike SQL Server.
                        foreach (var el in s.AlterTableDropTableElements)
                            if (el.TableElementType == TableElementType.Column)
                                Sql("ALTER TABLE " + Q(sch) + "." + Q(tname) + " DROP COLUMN " + Q(el.Name.Value));
                        SchemaChanged();
                        break;
                    }
                case AlterTableConstraintModificationStatement _: break;
                // ALTER COLUMN is ignored, so the column keeps its old type and nullability here,
                // while SQL Server changes them.
                case AlterTableAlterColumnStatement _: break;
                case AlterTableSetStatement _: break;
                case CreateIndexStatement s:
                    {
                        var tr = new Translator(this, scope);
                        var (sch, tname) = tr.TargetName(s.OnName);
                        string cols = string.Join(", ", s.Columns.Select(c => Q(c.Column.MultiPartIdentifier.Identifiers.Last().Value)));
                        // IF NOT EXISTS turns a second index of the same name on the table into a
                        // silent no-op, whereas SQL Server refuses it with an error.
                        Sql("CREATE " + (s.Unique ? "UNIQUE " : "") + "INDEX IF NOT EXISTS " + Q(sch) + "." + Q(tname + "." + s.Name.Value) + " ON " + Q(tname) + "(" + cols + ")");
                        break;
                    }
                // DROP INDEX leaves the index in place in this stub.
                case DropIndexStatement _: break;
                case DropTableStatement s:
                    foreach (var o in s.Objects)
                    {
                        var tr = new Translator(this, scope);
                        var (sch, tname) = tr.TargetName(o);
                        if (s.IsIfExists) Sql("DROP TABLE IF EXISTS " + Q(sch) + "." + Q(tname));
                        else
                        {
                            if (GetSchema(sch, tname) == null) throw new SqlError(3701, "Cannot drop the table '" + tname + "', because it does not exist or you do not have permission.");
                            Sql("DROP TABLE " + Q(sch) + "." + Q(tname));
                        }
                        if (sch != "temp") Server.Exec(Conn, "DELETE FROM " + Q(sch) + ".__defaults WHERE tbl = @p0", tname);
                        if (sch != "temp") Server.Exec(Conn, "DELETE FROM " + Q(sch) + ".__identity WHERE tbl = @p0", tname);
                    }
                    SchemaChanged();
                    break;
                case TruncateTableStatement s:
                    {
                        var tr = new Translator(this, scope);
                        var (sch, tname) = tr.TargetName(s.TableName);
                        // TRUNCATE runs as a plain DELETE, which keeps the counter in
                        // sqlite_sequence. After ids 1 to 5, the next insert gets 6 here, while
                        // SQL Server's TRUNCATE TABLE restarts the identity at its seed.
                        Sql("DELETE FROM " + Q(sch) + "." + Q(tname));
                        break;
                    }
                case CreateViewStatement s:
                    {
                        var tr = new Translator(this, scope) { NoQualify = true };
                        var (sch, tname) = tr.TargetName(s.SchemaObjectName);
                        string q = tr.Query(s.SelectStatement.QueryExpression, out _, null);
                        Sql("CREATE VIEW " + Q(sch) + "." + Q(tname) + " AS " + q);
                        SchemaChanged();
                        break;
                    }
                case DropViewStatement s:
                    foreach (var o in s.Objects)
                    {
                        var (sch, tname) = new Translator(this, scope).TargetName(o);
                        Sql("DROP VIEW " + (s.IsIfExists ? "IF EXISTS " : "") + Q(sch) + "." + Q(tname));
                    }
                    SchemaChanged();
                    break;
                case ProcedureStatementBody s when s is CreateProcedureStatement || s is AlterProcedureStatement || s is CreateOrAlterProcedureStatement:
                    {
                        var (sch, pname) = new Translator(this, scope).TargetName(s.ProcedureReference.Name);
                        bool exists = Server.Scalar(Conn, "SELECT 1 FROM " + Q(sch) + ".__procs WHERE name = @p0", pname) != null;
                        if (s is CreateProcedureStatement && exists) throw new SqlError(2714, "There is already an object named '" + pname + "' in the database.");
                        if (s is AlterProcedureStatement && !exists) throw new SqlError(208, "Invalid object name '" + pname + "'.");
                        // ALTER replaces the row and with it the stored creation time, whereas SQL
                        // Server keeps create_date on ALTER PROCEDURE and updates modify_date.
                        Server.Exec(Conn, "INSERT OR REPLACE INTO " + Q(sch) + ".__procs(name, body, created) VALUES(@p0, @p1, @p2)", pname, TextOf(s), SqlType.DateToText(DateTime.Now));
                        break;
                    }
                case DropProcedureStatement s:
                    foreach (var o in s.Objects)
                    {
                        var (sch, pname) = new Translator(this, scope).TargetName(o);
                        using (var cmd = Conn.CreateCommand())
                        {
                            cmd.CommandText = "DELETE FROM " + Q(sch) + ".__procs WHERE name = @p";
                            cmd.Parameters.AddWithValue("@p", pname);
                            if (cmd.ExecuteNonQuery() == 0 && !s.IsIfExists)
                                throw new SqlError(3701, "Cannot drop the procedure '" + pname + "', because it does not exist or you do not have permission.");
                        }
                    }
                    break;
                case CreateDatabaseStatement s:
                    {
                        string path = null;
                        foreach (var fg in s.FileGroups ?? new List<FileGroupDefinition>())
                            foreach (var fd in fg.FileDeclarations)
                                foreach (var opt in fd.Options)
                                    if (opt is FileNameFileDeclarationOption fn && path == null)
                                    {
                                        string f = MapPath(SqlType.ToText(((Literal)fn.OSFileName).Value));
                                        if (!f.EndsWith(".ldf", StringComparison.OrdinalIgnoreCase)) path = f;
                                    }
                        if (path != null && (s.AttachMode == AttachMode.Attach || s.AttachMode == AttachMode.AttachRebuildLog))
                        {
                            if (!File.Exists(path)) throw new SqlError(5120, "Unable to open the physical file \"" + path + "\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
                            if (srv.GetDb(s.DatabaseName.Value) != null) throw new SqlError(1801, "Database '" + s.DatabaseName.Value + "' already exists. Choose a different database name.");
                            string log = Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_log.ldf");
                            if (!File.Exists(log)) File.WriteAllBytes(log, new byte[0]);
                            using (var c = Server.Open(path)) Server.InitDbTables(c);
                            srv.Register(s.DatabaseName.Value, path, log);
                            break;
                        }
                        srv.CreateDatabase(s.DatabaseName.Value, path);
                        break;
                    }
                case DropDatabaseStatement s:
                    foreach (var d in s.Databases)
                    {
                        string name = d.Value;
                        if (srv.GetDb(name) == null)
                        {
                            if (s.IsIfExists) continue;
                            throw new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
                        }
                        if (name.Equals(CurrentDb, StringComparison.OrdinalIgnoreCase))
                            throw new SqlError(3702, "Cannot drop database \"" + name + "\" because it is currently in use.");
                        // a client that has just closed its connection may still be seen for a moment
                        for (int wait = 0; ; wait++)
                        {
                            bool inUse;
                            lock (srv.Lock)
                                inUse = srv.Sessions.Values.Any(other => other != this && other.CurrentDb.Equals(name, StringComparison.OrdinalIgnoreCase));
                            if (!inUse) break;
                            // With another session still in the database, this retries for about
                            // three seconds (31 checks, 100 ms apart) before error 3702, where SQL
                            // Server fails at once.
                            if (wait >= 30) throw new SqlError(3702, "Cannot drop database \"" + name + "\" because it is currently in use.");
                            System.Threading.Thread.Sleep(100);
                        }
                        Detach(name);
                        srv.Unregister(name, true);
                        SchemaChanged();
                    }
                    break;
                case AlterDatabaseSetStatement s:
                    {
                        // WITH ROLLBACK IMMEDIATE / ROLLBACK AFTER n ends the other connections to the database
                        var term = s.Termination;
                        // Only the termination clause acts here. The other sessions are ended at
                        // once, even for ROLLBACK AFTER n, and the option itself, such as
                        // SINGLE_USER or READ_ONLY, is ignored, unlike SQL Server.
                        if (term != null && (term.ImmediateRollback || term.RollbackAfter != null) && s.DatabaseName != null)
                        {
                            var dbi = srv.GetDb(s.DatabaseName.Value);
                            if (dbi != null)
                            {
                                List<Session> others;
                                lock (srv.Lock) others = srv.Sessions.Values.Where(o => o != this && o.CurrentDb.Equals(dbi.Name, StringComparison.OrdinalIgnoreCase)).ToList();
                                foreach (var o in others) o.Kill();
                            }
                        }
                        break;
                    }
                // Other ALTER DATABASE forms, such as MODIFY NAME, change nothing in this stub.
                case AlterDatabaseStatement _: break;
                case CreateLoginStatement s:
                    {
                        string pw = null;
                        if (s.Source is PasswordCreateLoginSource ps)
                            pw = SqlType.ToText(EvalLiteral(ps.Password, scope));
                        // Options such as DEFAULT_DATABASE are dropped, and a login FROM WINDOWS
                        // is made as one with an empty password in this stub.
                        srv.CreateLogin(s.Name.Value, pw ?? "", null);
                        break;
                    }
                case AlterLoginOptionsStatement s:
                    foreach (var o in s.Options)
                        if (o is PasswordAlterPrincipalOption po)
                            srv.SetPassword(s.Name.Value, SqlType.ToText(EvalLiteral(po.Password, scope)));
                    break;
                // ENABLE and DISABLE change nothing here, and the catalog always shows is_disabled
                // 0.
                case AlterLoginEnableDisableStatement _: break;
                case DropLoginStatement s: srv.DropLogin(s.Name.Value); break;
                case CreateUserStatement s:
                    {
                        string login = s.UserLoginOption?.Identifier?.Value ?? s.Name.Value;
                        string sch = Schema(null);
                        if (Server.Scalar(Conn, "SELECT 1 FROM " + Q(sch) + ".__users WHERE name = @p0", s.Name.Value) != null)
                            throw new SqlError(15023, "User, group, or role '" + s.Name.Value + "' already exists in the current database.");
                        Server.Exec(Conn, "INSERT INTO " + Q(sch) + ".__users(name, login) VALUES(@p0, @p1)", s.Name.Value, login);
                        break;
                    }
                case DropUserStatement s:
                    {
                        string sch = Schema(null);
                        using (var cmd = Conn.CreateCommand())
                        {
                            cmd.CommandText = "DELETE FROM " + Q(sch) + ".__users WHERE name = @p";
                            cmd.Parameters.AddWithValue("@p", s.Name.Value);
                            if (cmd.ExecuteNonQuery() == 0 && !s.IsIfExists)
                                throw new SqlError(15151, "Cannot drop the user '" + s.Name.Value + "', because it does not exist or you do not have permission.");
                        }
                        Server.Exec(Conn, "DELETE FROM " + Q(sch) + ".__rolemembers WHERE member = @p0", s.Name.Value);
                        break;
                    }
                case AlterServerRoleStatement s:
                    // Only ADD MEMBER is applied, here and for ALTER ROLE below; DROP MEMBER
                    // leaves the membership in place, while SQL Server removes it.
                    if (s.Action is AddMemberAlterRoleAction sm) srv.AddServerRole(sm.Member.Value, s.Name.Value);
                    break;
                case AlterRoleStatement s:
                    foreach (var a in new[] { s.Action })
                        if (a is AddMemberAlterRoleAction am)
                            Server.Exec(Conn, "INSERT OR IGNORE INTO " + Q(Schema(null)) + ".__rolemembers(role, member) VALUES(@p0, @p1)", s.Name.Value, am.Member.Value);
                    break;
                // Permissions are not recorded: GRANT, DENY and REVOKE change nothing in this
                // stub.
                case GrantStatement _: case DenyStatement _: case RevokeStatement _: break;
                case DeclareCursorStatement s:
                    cursors[s.Name.Value] = new Cursor { Select = s.CursorDefinition.Select };
                    break;
                case OpenCursorStatement s:
                    {
                        var c = GetCursor(s.Cursor.Name.Value);
                        // Rows are read once at OPEN, whatever options the cursor declared, so
                        // later changes to the tables are not seen, as with a STATIC cursor in SQL
                        // Server.
                        var rs = RunSelect(c.Select.QueryExpression, scope, out _);
                        c.Rows = rs.Rows; c.Pos = 0;
                        break;
                    }
                case FetchCursorStatement s:
                    {
                        var c = GetCursor(s.Cursor.Name.Value);
                        if (c.Rows == null) throw new SqlError(16917, "Cursor is not open.");
                        // Every FETCH moves to the next row in this stub; FIRST, PRIOR, LAST and
                        // ABSOLUTE act as NEXT.
                        if (c.Pos >= c.Rows.Count) { FetchStatus = -1; break; }
                        var row = c.Rows[c.Pos++];
                        FetchStatus = 0;
                        // Surplus columns or variables are skipped silently here, whereas SQL
                        // Server raises an error when the INTO list does not match the column
                        // count.
                        if (s.IntoVariables != null)
                            for (int i = 0; i < s.IntoVariables.Count && i < row.Length; i++)
                                SetVar(scope, s.IntoVariables[i].Name, row[i]);
                        break;
                    }
                // Closing a cursor that is not open is silent here; SQL Server raises error 16917.
                case CloseCursorStatement s: GetCursor(s.Cursor.Name.Value).Rows = null; break;
                case DeallocateCursorStatement s: cursors.Remove(s.Cursor.Name.Value); break;
                case BackupDatabaseStatement s: ExecBackup(s, scope); break;
                // BACKUP LOG writes no file in this stub and only reports success.
                case BackupTransactionLogStatement s: SendInfo("BACKUP LOG successfully processed 0 pages in 0.001 seconds (0.000 MB/sec).", 3014); break;
                case RestoreStatement s: ExecRestore(s, scope); break;
                // CHECKPOINT, DBCC, WAITFOR and CREATE SCHEMA do nothing here; WAITFOR DELAY
                // returns at once instead of pausing.
                case CheckpointStatement _: break;
                case DbccStatement _: break;
                case WaitForStatement _: break;
                case CreateSchemaStatement _: break;
                case GoToStatement _: throw new SqlError(50000, "GOTO is not supported by the stand-in.");
                default:
                    throw new SqlError(50000, "The SQL Server stand-in does not support this statement: " + st.GetType().Name);
            }
        }

        SqlError lastError;
        public SqlError LastError => lastError;

        Cursor GetCursor(string name)
        {
            if (!cursors.TryGetValue(name, out var c)) throw new SqlError(16916, "A cursor with the name '" + name + "' does not exist.");
            return c;
        }

        public static string MapPath(string p)
        {
            if (p == null) return null;
            if (Path.DirectorySeparatorChar == '\\') return p;
            string q = p.Replace('\\', '/');
            if (q.Length > 2 && q[1] == ':') q = q.Substring(2);
            return q;
        }

        object EvalLiteral(ScalarExpression e, Scope scope) => Eval(e, scope, out _);

        public void SetVar(Scope scope, string name, object value)
        {
            if (!scope.Vars.TryGetValue(name, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            v.Value = v.Type.ToStorage(value);
        }

        void ExecSetVar(SetVariableStatement s, Scope scope)
        {
            string name = s.Variable.Name;
            if (!scope.Vars.TryGetValue(name, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + name + "\".");
            if (s.CursorDefinition != null) throw new SqlError(50000, "Cursor variables are not supported by the stand-in.");
            object val = Eval(s.Expression, scope, out _);
            if (s.AssignmentKind != AssignmentKind.Equals)
            {
                var cur = v.Value;
                // Only +=, -=, *= and /= are computed. For %=, &=, |= and ^= the variable just
                // takes the right-hand value, so @x %= 3 sets @x to 3, unlike SQL Server.
                switch (s.AssignmentKind)
                {
                    case AssignmentKind.AddEquals:
                        if (v.Type.IsString) val = SqlType.IsNull(cur) || SqlType.IsNull(val) ? null : SqlType.ToText(cur) + SqlType.ToText(val);
                        else val = SqlType.IsNull(cur) || SqlType.IsNull(val) ? null : (object)(SqlType.ToDecimal(cur) + SqlType.ToDecimal(val));
                        break;
                    case AssignmentKind.SubtractEquals: val = SqlType.IsNull(cur) || SqlType.IsNull(val) ? null : (object)(SqlType.ToDecimal(cur) - SqlType.ToDecimal(val)); break;
                    case AssignmentKind.MultiplyEquals: val = SqlType.IsNull(cur) || SqlType.IsNull(val) ? null : (object)(SqlType.ToDecimal(cur) * SqlType.ToDecimal(val)); break;
                    case AssignmentKind.DivideEquals: val = SqlType.IsNull(cur) || SqlType.IsNull(val) ? null : (object)(SqlType.ToDecimal(cur) / SqlType.ToDecimal(val)); break;
                }
            }
            v.Value = v.Type.ToStorage(val);
        }

        // ---------------- expressions ----------------

        public object Eval(ScalarExpression e, Scope scope, out SqlType type)
        {
            switch (e)
            {
                case null: type = null; return null;
                case VariableReference vr when scope.Vars.TryGetValue(vr.Name, out var v): type = v.Type; return v.Value;
                case StringLiteral sl: type = sl.IsNational ? SqlType.NVarChar(Math.Max(1, sl.Value.Length)) : SqlType.VarChar(Math.Max(1, sl.Value.Length)); return sl.Value;
                case IntegerLiteral il: type = SqlType.Int; return long.Parse(il.Value, CultureInfo.InvariantCulture);
                case NullLiteral _: type = null; return null;
            }
            var tr = new Translator(this, scope);
            string expr = tr.Expr(e);
            type = tr.TypeOf(e);
            var rs = Run("SELECT " + expr, tr);
            return rs.Rows.Count > 0 ? rs.Rows[0][0] : null;
        }

        public bool EvalBool(BooleanExpression b, Scope scope)
        {
            var tr = new Translator(this, scope);
            string expr = tr.Bool(b);
            var rs = Run("SELECT CASE WHEN " + expr + " THEN 1 ELSE 0 END", tr);
            return rs.Rows.Count > 0 && Convert.ToInt64(rs.Rows[0][0]) == 1;
        }

        /// <summary>Runs translated SQL with the translator's variable parameters, reading all rows.</summary>
        public ResultSet Run(string sql, Translator tr)
        {
            if (srv.Trace) Console.Error.WriteLine("[" + Spid + "]   sqlite: " + sql);
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = sql;
                tr.Bind(cmd);
                var rs = new ResultSet();
                using (var r = cmd.ExecuteReader())
                {
                    for (int i = 0; i < r.FieldCount; i++)
                    {
                        rs.Names.Add(r.GetName(i));
                        string dt = null;
                        try { dt = r.GetDataTypeName(i); } catch (Exception) { }
                        var st = dt == null || dt == "INTEGER" || dt == "REAL" || dt == "TEXT" || dt == "BLOB" ? null : SqlType.Parse(dt);
                        // A decimal column whose type comes only from SQLite is described with
                        // scale 2, whereas SQL Server keeps the declared scale.
                        if (st != null && st.Name == "decimal") st.Scale = 2;   // the declared scale is not given here
                        rs.Types.Add(st);
                    }
                    while (r.Read())
                    {
                        var row = new object[r.FieldCount];
                        for (int i = 0; i < row.Length; i++)
                        {
                            var v = r.GetValue(i);
                            row[i] = v is DBNull ? null : v;
                        }
                        rs.Rows.Add(row);
                    }
                }
                return rs;
            }
        }

        public int RunNonQuery(string sql, Translator tr)
        {
            if (srv.Trace) Console.Error.WriteLine("[" + Spid + "]   sqlite: " + sql);
            using (var cmd = Conn.CreateCommand())
            {
                cmd.CommandText = sql;
                tr.Bind(cmd);
                return cmd.ExecuteNonQuery();
            }
        }

        // ---------------- SELECT ----------------

        ResultSet RunSelect(QueryExpression q, Scope scope, out List<OutCol> cols)
        {
            var tr = new Translator(this, scope);
            string sql = tr.Query(q, out cols, null);
            var rs = Run(sql, tr);
            for (int i = 0; i < rs.Names.Count && i < cols.Count; i++)
            {
                rs.Names[i] = cols[i].Name ?? "";
                if (cols[i].Type != null) rs.Types[i] = cols[i].Type;
            }
            return rs;
        }

        void ExecSelect(SelectStatement s, Scope scope)
        {
            if (s.Into != null)
            {
                var tr = new Translator(this, scope);
                var (sch, tname) = tr.TargetName(s.Into);
                string q = tr.Query(s.QueryExpression, out var icols, null);
                if (icols.Any(c => string.IsNullOrEmpty(c.Name)))
                    throw new SqlError(1038, "An object or column name is missing or empty. For SELECT INTO statements, verify each column has a name.");
                // the new table gets the declared types of the query's columns
                var defs = icols.Select(c => Q(c.Name) + " " + (c.Type == null ? "" : Translator.DeclText(c.Type) + (c.Type.IsString ? " COLLATE tsqlci" : "")));
                Sql("CREATE TABLE " + Q(sch) + "." + Q(tname) + " (" + string.Join(", ", defs) + ")");
                RunNonQuery("INSERT INTO " + Q(sch) + "." + Q(tname) + " " + q, tr);
                SchemaChanged();
                RowCount = Convert.ToInt64(Server.Scalar(Conn, "SELECT COUNT(*) FROM " + Q(sch) + "." + Q(tname)));
                Done(0xC1, RowCount, true);
                return;
            }
            var rs = RunSelect(s.QueryExpression, scope, out var cols);
            if (cols.Count > 0 && cols.Any(c => c.AssignVar != null))
            {
                foreach (var row in rs.Rows)
                    for (int i = 0; i < cols.Count; i++)
                    {
                        if (cols[i].AssignVar == null) continue;
                        if (!cols[i].Accumulate) { SetVar(scope, cols[i].AssignVar, row[i]); continue; }
                        var v = scope.Vars[cols[i].AssignVar];
                        object cur = v.Value, x = row[i];
                        var ssv = (SelectSetVariable)((QuerySpecification)Unparen(s.QueryExpression)).SelectElements[i];
                        object nv;
                        if (SqlType.IsNull(cur) || SqlType.IsNull(x)) nv = null;
                        else switch (ssv.AssignmentKind)
                        {
                            case AssignmentKind.SubtractEquals: nv = SqlType.ToDecimal(cur) - SqlType.ToDecimal(x); break;
                            case AssignmentKind.MultiplyEquals: nv = SqlType.ToDecimal(cur) * SqlType.ToDecimal(x); break;
                            case AssignmentKind.DivideEquals: nv = SqlType.ToDecimal(cur) / SqlType.ToDecimal(x); break;
                            default: nv = v.Type.IsString ? (object)(SqlType.ToText(cur) + SqlType.ToText(x)) : SqlType.ToDecimal(cur) + SqlType.ToDecimal(x); break;
                        }
                        v.Value = v.Type.ToStorage(nv);
                    }
                RowCount = rs.Rows.Count;
                return;
            }
            SendResult(rs);
            RowCount = rs.Rows.Count;
            Done(0xC1, rs.Rows.Count, true);
        }

        static QueryExpression Unparen(QueryExpression q) { while (q is QueryParenthesisExpression p) q = p.QueryExpression; return q; }

        public void SendResult(ResultSet rs)
        {
            if (captured != null) { captured.Add(rs); return; }
            int n = rs.Names.Count;
            var types = new SqlType[n];
            for (int i = 0; i < n; i++) types[i] = FinalType(rs, i);
            Out.Byte(0x81); Out.UShort(n);
            for (int i = 0; i < n; i++)
            {
                // Every column is marked nullable in this stub, even a NOT NULL one, whereas SQL
                // Server sends each column's real nullability.
                Out.UInt(0); Out.UShort(0x09); // nullable, updateable unknown
                types[i].WriteTypeInfo(Out);
                Out.BVarChar(rs.Names[i]);
            }
            foreach (var row in rs.Rows)
            {
                Out.Byte(0xD1);
                for (int i = 0; i < n; i++) types[i].WriteValue(Out, row[i]);
            }
        }

        /// <summary>
        /// The wire type is widened from the values actually returned, which SQL Server never does.
        /// An int column holding 3000000000 goes out as bigint, a smallint holding 40000 as int,
        /// and an nvarchar(10) holding 12 characters as nvarchar(12).
        /// </summary>
        SqlType FinalType(ResultSet rs, int i)
        {
            var t = rs.Types[i];
            if (t != null)
            {
                t = t.Wire();
                if (t.IsDate)
                {
                    foreach (var row in rs.Rows)
                        if (!SqlType.IsNull(row[i]) && SqlType.NormalizeDate(row[i]) == null) { t = null; break; }
                }
                else if (t.IsInteger || t.Name == "bit" || t.Name == "decimal" || t.Name == "money" || t.Name == "float" || t.Name == "real" || t.Name == "smallmoney")
                {
                    foreach (var row in rs.Rows)
                    {
                        var v = row[i];
                        if (SqlType.IsNull(v)) continue;
                        if (v is string s && !double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _) && !(t.Name == "bit" && (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("false", StringComparison.OrdinalIgnoreCase)))) { t = null; break; }
                        if (v is byte[]) { t = null; break; }
                        if (t.Name == "int" || t.Name == "smallint" || t.Name == "tinyint")
                        {
                            if (v is double d && d != Math.Floor(d)) { t = SqlType.Float; continue; }
                            var l = SqlType.ToDouble(v);
                            if (l > int.MaxValue || l < int.MinValue) t = SqlType.BigInt;
                            else if (t.Name == "smallint" && (l > short.MaxValue || l < short.MinValue)) t = SqlType.Int;
                            else if (t.Name == "tinyint" && (l > 255 || l < 0)) t = SqlType.Int;
                        }
                        if (t.Name == "decimal" && t.Precision < 38)
                        {
                            var m = Math.Abs(Math.Round(SqlType.ToDecimal(v), t.Scale));
                            if (m >= Pow10(t.Precision - t.Scale)) t = SqlType.Dec(38, t.Scale);
                        }
                    }
                }
                else if (t.IsString && t.Name != "text" && t.Name != "ntext")
                {
                    int max = 0;
                    foreach (var row in rs.Rows) if (!SqlType.IsNull(row[i])) max = Math.Max(max, (SqlType.ToText(row[i]) ?? "").Length);
                    int limit = t.IsUnicode ? 4000 : 8000;
                    if (t.Length >= 0 && max > t.Length) { t = t.Clone(); t.Length = max > limit ? -1 : max; if (t.Name == "char" || t.Name == "nchar") t.Name = t.IsUnicode ? "nvarchar" : "varchar"; }
                    if (!t.IsUnicode)
                        foreach (var row in rs.Rows)
                        {
                            var s = SqlType.ToText(row[i]);
                            if (s != null && SqlType.AnsiEncoding.GetString(SqlType.AnsiEncoding.GetBytes(s)) != s) { t = t.Clone(); t.Name = "nvarchar"; if (t.Length > 4000) t.Length = -1; break; }
                        }
                }
                if (t != null) return t;
            }
            // from the values
            bool anyLong = false, anyDouble = false, anyString = false, anyBlob = false; long maxAbs = 0; int maxLen = 1;
            foreach (var row in rs.Rows)
            {
                switch (row[i])
                {
                    case null: break;
                    case long l: anyLong = true; maxAbs = Math.Max(maxAbs, l == long.MinValue ? long.MaxValue : Math.Abs(l)); break;
                    case double _: anyDouble = true; break;
                    case string s: anyString = true; maxLen = Math.Max(maxLen, s.Length); break;
                    case byte[] _: anyBlob = true; break;
                    default: anyString = true; maxLen = Math.Max(maxLen, (SqlType.ToText(row[i]) ?? "").Length); break;
                }
            }
            // With no declared type, any string value makes the column nvarchar of the longest
            // length seen, or nvarchar(max) past 4000, and a column of only nulls goes out as int.
            if (anyString) return maxLen > 4000 ? new SqlType { Name = "nvarchar", Length = -1 } : SqlType.NVarChar(Math.Max(maxLen, 1));
            if (anyBlob) return new SqlType { Name = "varbinary", Length = -1 };
            if (anyDouble) return SqlType.Float;
            if (anyLong && maxAbs > int.MaxValue) return SqlType.BigInt;
            return SqlType.Int;
        }

        static decimal Pow10(int n) { decimal r = 1; for (int i = 0; i < n && i < 28; i++) r *= 10; return r; }

        // ---------------- INSERT / UPDATE / DELETE ----------------

        void ExecDml(DataModificationStatement s, Scope scope, int curCmd)
        {
            var tr = new Translator(this, scope);
            string sql;
            TableSchema target;
            if (s is InsertStatement ins && ins.InsertSpecification.InsertSource is ExecuteInsertSource eis)
            {
                ExecInsertExec(ins, eis, scope);
                return;
            }
            switch (s)
            {
                case InsertStatement i: sql = tr.Insert(i.InsertSpecification, out target); break;
                case UpdateStatement u: sql = tr.Update(u.UpdateSpecification, out target); break;
                case DeleteStatement d: sql = tr.Delete(d.DeleteSpecification, out target); break;
                default: throw new SqlError(50000, "unsupported");
            }
            int n = RunNonQuery(sql, tr);
            RowCount = n;
            if (s is InsertStatement && target != null && target.Columns.Any(c => c.Identity) && n > 0)
                LastIdentity = Convert.ToInt64(Server.Scalar(Conn, "SELECT last_insert_rowid()"));
            Done(curCmd, n, true);
        }

        void ExecInsertExec(InsertStatement ins, ExecuteInsertSource eis, Scope scope)
        {
            var saveOut = Out;
            // Messages the procedure sends during INSERT ... EXEC, such as PRINT output, are
            // dropped in this stub, whereas SQL Server still passes them to the client.
            Out = new TokenWriter();
            captured = new List<ResultSet>();
            try { ExecExecuteSpec(eis.Execute, scope); }
            finally { Out = saveOut; }
            var sets = captured; captured = null;
            var tr = new Translator(this, scope);
            string sqlHead = tr.InsertHead(ins.InsertSpecification, out var cols, out var target);
            int total = 0;
            foreach (var rs in sets)
                foreach (var row in rs.Rows)
                {
                    var ps = new List<string>();
                    using (var cmd = Conn.CreateCommand())
                    {
                        for (int i = 0; i < cols.Count; i++)
                        {
                            ps.Add("@v" + i);
                            object v = i < row.Length ? row[i] : null;
                            v = cols[i].Type != null ? cols[i].Type.ToStorage(v) : v;
                            cmd.Parameters.AddWithValue("@v" + i, v ?? DBNull.Value);
                        }
                        cmd.CommandText = sqlHead + " VALUES(" + string.Join(", ", ps) + ")";
                        total += cmd.ExecuteNonQuery();
                    }
                }
            if (target != null && target.Columns.Any(c => c.Identity) && total > 0)
                LastIdentity = Convert.ToInt64(Server.Scalar(Conn, "SELECT last_insert_rowid()"));
            RowCount = total;
            Done(0xC3, total, true);
        }

        List<ResultSet> captured;

        void ExecAlterAdd(AlterTableAddTableElementStatement s, Scope scope)
        {
            var tr = new Translator(this, scope);
            var (sch, tname) = tr.TargetName(s.SchemaObjectName);
            var def = s.Definition;
            foreach (var cd in def.ColumnDefinitions)
            {
                string colSql = tr.ColumnDef(cd, out var dflt, out _, forAlter: true);
                Sql("ALTER TABLE " + Q(sch) + "." + Q(tname) + " ADD COLUMN " + colSql);
                if (dflt != null) SetDefault(sch, tname, cd.ColumnIdentifier.Value, dflt);
            }
            foreach (var c in def.TableConstraints)
            {
                // Only DEFAULT and UNIQUE are applied. A PRIMARY KEY, which the parser also gives
                // as a unique constraint, becomes only a unique index, and FOREIGN KEY and CHECK
                // are ignored, unlike SQL Server.
                switch (c)
                {
                    case DefaultConstraintDefinition dc:
                        SetDefault(sch, tname, dc.Column.Value, TextOf(dc.Expression));
                        break;
                    case UniqueConstraintDefinition uc:
                        {
                            string cols = string.Join(", ", uc.Columns.Select(x => Q(x.Column.MultiPartIdentifier.Identifiers.Last().Value)));
                            var ts = GetSchema(sch, tname);
                            bool identityPk = uc.Columns.Count == 1 && ts != null && ts.Find(uc.Columns[0].Column.MultiPartIdentifier.Identifiers.Last().Value)?.Identity == true;
                            if (!identityPk)
                                Sql("CREATE UNIQUE INDEX IF NOT EXISTS " + Q(sch) + "." + Q(tname + "." + (uc.ConstraintIdentifier?.Value ?? "uq" + cols.GetHashCode())) + " ON " + Q(tname) + "(" + cols + ")");
                            break;
                        }
                }
            }
            SchemaChanged();
        }

        void SetDefault(string sch, string tname, string col, string expr)
        {
            if (sch == "temp") return;
            Server.Exec(Conn, "INSERT OR REPLACE INTO " + Q(sch) + ".__defaults(tbl, col, expr) VALUES(@p0, @p1, @p2)", tname, col, expr);
            SchemaChanged();
        }

        // ---------------- EXEC ----------------

        void ExecExecute(ExecuteStatement s, Scope scope) => ExecExecuteSpec(s.ExecuteSpecification, scope);

        void ExecExecuteSpec(ExecuteSpecification spec, Scope scope)
        {
            switch (spec.ExecutableEntity)
            {
                case ExecutableStringList sl:
                    {
                        var sb = new StringBuilder();
                        foreach (var part in sl.Strings) sb.Append(SqlType.ToText(Eval(part, scope, out _)));
                        string saveDb = CurrentDb;
                        dynDepth++;
                        try { ExecText(sb.ToString(), new Scope(), true); }
                        catch (ReturnSignal) { }
                        finally { dynDepth--; CurrentDb = saveDb; }
                        break;
                    }
                case ExecutableProcedureReference pr:
                    {
                        string name;
                        if (pr.ProcedureReference.ProcedureVariable != null)
                            name = SqlType.ToText(Eval(pr.ProcedureReference.ProcedureVariable, scope, out _));
                        else
                        {
                            var so = pr.ProcedureReference.ProcedureReference.Name;
                            // Only the name is kept, with a schema only when it is sys, so dbo.p
                            // and other.p call the same procedure here, whereas SQL Server tells
                            // them apart by schema.
                            name = "[" + so.BaseIdentifier.Value.Replace("]", "]]") + "]";
                            if (so.SchemaIdentifier != null && so.SchemaIdentifier.Value.Equals("sys", StringComparison.OrdinalIgnoreCase)) name = "sys." + name;
                            if (so.DatabaseIdentifier != null) name = "[" + so.DatabaseIdentifier.Value + "].." + name;
                        }
                        var args = new List<ExecArg>();
                        foreach (var p in pr.Parameters)
                        {
                            var a = new ExecArg { Name = p.Variable?.Name, Output = p.IsOutput };
                            if (p.ParameterValue is ColumnReferenceExpression cre && cre.MultiPartIdentifier != null && cre.MultiPartIdentifier.Count == 1)
                                a.Value = cre.MultiPartIdentifier.Identifiers[0].Value;   // bare word argument
                            else if (p.ParameterValue is IdentifierLiteral idl) a.Value = idl.Value;
                            else if (p.ParameterValue is DefaultLiteral) a.Value = null;
                            else a.Value = Eval(p.ParameterValue, scope, out a.Type);
                            if (p.IsOutput && p.ParameterValue is VariableReference vr) a.OutVar = vr.Name;
                            args.Add(a);
                        }
                        procDepth++;
                        int rc;
                        try { rc = CallProcedure(name, args, scope); }
                        finally { procDepth--; }
                        foreach (var a in args)
                            if (a.OutVar != null) SetVar(scope, a.OutVar, a.Value);
                        if (spec.Variable != null) SetVar(scope, spec.Variable.Name, (long)rc);
                        break;
                    }
                default: throw new SqlError(50000, "EXEC form not supported by the stand-in.");
            }
        }

        static string ArgText(List<ExecArg> args, int i, string name)
        {
            var a = args.FirstOrDefault(x => x.Name != null && x.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
            if (a == null && i < args.Count && args[i].Name == null) a = args[i];
            return a == null ? null : SqlType.ToText(a.Value);
        }

        public int CallProcedure(string name, List<ExecArg> args, Scope caller)
        {
            string dbPrefix = null;
            {
                // [db].[dbo].[name], db..name, dbo.name, [name]
                var parts = new List<string>();
                var cur = new StringBuilder();
                bool br = false;
                foreach (char ch in name)
                {
                    if (ch == '[' && !br) { br = true; continue; }
                    if (ch == ']' && br) { br = false; continue; }
                    if (ch == '.' && !br) { parts.Add(cur.ToString()); cur.Clear(); continue; }
                    cur.Append(ch);
                }
                parts.Add(cur.ToString());
                name = parts[parts.Count - 1].Trim();
                if (parts.Count >= 3 && parts[parts.Count - 3].Trim() != "") dbPrefix = parts[parts.Count - 3].Trim();
                if (parts.Count == 2 && parts[0].Trim().Equals("sys", StringComparison.OrdinalIgnoreCase)) name = "sys." + name;
            }
            string lname = name.ToLowerInvariant();
            if (lname.StartsWith("sys.")) lname = lname.Substring(4);
            switch (lname)
            {
                case "sp_executesql": return SpExecuteSql(args);
                case "sp_addrolemember":
                    {
                        string role = ArgText(args, 0, "@rolename"), member = ArgText(args, 1, "@membername");
                        string sch = Schema(null);
                        if (Server.Scalar(Conn, "SELECT 1 FROM " + Q(sch) + ".__users WHERE name = @p0", member) == null && !member.Equals("dbo", StringComparison.OrdinalIgnoreCase))
                            throw new SqlError(15410, "User or role '" + member + "' does not exist in this database.");
                        Server.Exec(Conn, "INSERT OR IGNORE INTO " + Q(sch) + ".__rolemembers(role, member) VALUES(@p0, @p1)", role, member);
                        return 0;
                    }
                case "sp_droprolemember":
                    Server.Exec(Conn, "DELETE FROM " + Q(Schema(null)) + ".__rolemembers WHERE role = @p0 AND member = @p1", ArgText(args, 0, "@rolename"), ArgText(args, 1, "@membername"));
                    return 0;
                case "sp_addsrvrolemember":
                    srv.AddServerRole(ArgText(args, 0, "@loginame"), ArgText(args, 1, "@rolename"));
                    return 0;
                case "sp_addlogin":
                    srv.CreateLogin(ArgText(args, 0, "@loginame"), ArgText(args, 1, "@passwd") ?? "", ArgText(args, 2, "@defdb"));
                    return 0;
                case "sp_droplogin": srv.DropLogin(ArgText(args, 0, "@loginame")); return 0;
                case "sp_password":
                    srv.SetPassword(ArgText(args, 2, "@loginame") ?? Login, ArgText(args, 1, "@new"));
                    return 0;
                case "sp_grantdbaccess": case "sp_adduser":
                    {
                        string login = ArgText(args, 0, "@loginame"), user = ArgText(args, 1, "@name_in_db") ?? login;
                        Server.Exec(Conn, "INSERT OR IGNORE INTO " + Q(Schema(null)) + ".__users(name, login) VALUES(@p0, @p1)", user, login);
                        return 0;
                    }
                case "sp_revokedbaccess": case "sp_dropuser":
                    Server.Exec(Conn, "DELETE FROM " + Q(Schema(null)) + ".__users WHERE name = @p0", ArgText(args, 0, "@name_in_db"));
                    return 0;
                // These procedures only return 0 in this stub: extended properties are not stored,
                // and sp_configure returns no result set, whereas SQL Server's sp_configure lists
                // the options.
                case "sp_addextendedproperty": case "sp_updateextendedproperty": case "sp_dropextendedproperty":
                case "sp_defaultdb": case "sp_changedbowner": case "sp_dboption": case "sp_configure": case "sp_reconfigure":
                case "sp_settriggerorder": case "sp_recompile": case "sp_updatestats":
                    return 0;
                case "sp_attach_db": case "sp_attach_single_file_db":
                    {
                        string db = ArgText(args, 0, "@dbname");
                        string f1 = MapPath(ArgText(args, 1, "@filename1") ?? ArgText(args, 1, "@physname"));
                        string f2 = MapPath(ArgText(args, 2, "@filename2"));
                        if (f1 == null || !File.Exists(f1)) throw new SqlError(5120, "Unable to open the physical file \"" + f1 + "\". Operating system error 2: \"2(The system cannot find the file specified.)\".");
                        if (srv.GetDb(db) != null) throw new SqlError(1801, "Database '" + db + "' already exists. Choose a different database name.");
                        if (f2 == null) { f2 = Path.Combine(Path.GetDirectoryName(f1), Path.GetFileNameWithoutExtension(f1) + "_log.ldf"); if (!File.Exists(f2)) File.WriteAllBytes(f2, new byte[0]); }
                        try { using (var c = Server.Open(f1)) { Server.Scalar(c, "SELECT count(*) FROM sqlite_master"); Server.InitDbTables(c); } }
                        catch (Exception) { throw new SqlError(5172, "The header for file '" + f1 + "' is not a valid database file header."); }
                        srv.Register(db, f1, f2);
                        return 0;
                    }
                case "sp_detach_db":
                    {
                        string db = ArgText(args, 0, "@dbname");
                        if (db.Equals(CurrentDb, StringComparison.OrdinalIgnoreCase)) throw new SqlError(3703, "Cannot detach the database '" + db + "' because it is currently in use.");
                        Detach(db);
                        var info = srv.GetDb(db);
                        if (info != null) using (var c = Server.Open(info.Path)) Server.Exec(c, "PRAGMA wal_checkpoint(TRUNCATE)");
                        srv.Unregister(db, false);
                        return 0;
                    }
                case "sp_rename":
                    {
                        string obj = ArgText(args, 0, "@objname"), nn = ArgText(args, 1, "@newname"), kind = ArgText(args, 2, "@objtype");
                        // Only tables and columns in the current database can be renamed here, and
                        // any other @objtype is taken as a table; SQL Server's sp_rename also
                        // renames indexes, procedures and other objects.
                        var parts = obj.Replace("[", "").Replace("]", "").Split('.');
                        string sch = Schema(null);
                        if (kind != null && kind.Equals("COLUMN", StringComparison.OrdinalIgnoreCase))
                            Sql("ALTER TABLE " + Q(sch) + "." + Q(parts[parts.Length - 2]) + " RENAME COLUMN " + Q(parts[parts.Length - 1]) + " TO " + Q(nn));
                        else
                            Sql("ALTER TABLE " + Q(sch) + "." + Q(parts[parts.Length - 1]) + " RENAME TO " + Q(nn));
                        SchemaChanged();
                        return 0;
                    }
            }
            // a stored procedure of the database
            string pdb = dbPrefix ?? CurrentDb;
            string psch = Schema(pdb);
            string pname = name;
            var body = Server.Scalar(Conn, "SELECT body FROM " + Q(psch) + ".__procs WHERE name = @p0", pname) as string;
            if (body == null && !pdb.Equals("master", StringComparison.OrdinalIgnoreCase) && pname.StartsWith("sp_", StringComparison.OrdinalIgnoreCase))
                body = Server.Scalar(Conn, "SELECT body FROM main.__procs WHERE name = @p0", pname) as string;
            if (body == null) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            var frag = Parse(body);
            ProcedureStatementBody proc = null;
            foreach (var b in ((TSqlScript)frag).Batches) foreach (var st in b.Statements) if (st is ProcedureStatementBody p) proc = p;
            if (proc == null) throw new SqlError(2812, "Could not find stored procedure '" + name + "'.");
            var scope = new Scope();
            int pos = 0;
            var bound = new Dictionary<string, ExecArg>(StringComparer.OrdinalIgnoreCase);
            foreach (var a in args)
            {
                if (a.Name != null) bound[a.Name] = a;
                else if (pos < proc.Parameters.Count) bound[proc.Parameters[pos++].VariableName.Value] = a;
                else throw new SqlError(8144, "Procedure or function " + pname + " has too many arguments specified.");
            }
            foreach (var pdef in proc.Parameters)
            {
                var t = SqlType.Parse(TextOf(pdef.DataType)) ?? SqlType.NVarCharMax;
                var v = new Var { Type = t };
                string pn = pdef.VariableName.Value;
                scope.Vars[pn] = v;
                // An untyped null argument counts as omitted when the parameter has a default. A
                // NULL literal also evaluates with no type, so EXEC p @x = NULL gives @x its
                // default here, while SQL Server passes NULL.
                if (bound.TryGetValue(pn, out var a) && !(a.Value == null && pdef.Value != null && a.Type == null && !a.Output))
                    v.Value = t.ToStorage(a.Value);
                else if (pdef.Value != null) v.Value = t.ToStorage(Eval(pdef.Value, scope, out _));
                else if (!(bound.ContainsKey(pn)))
                    throw new SqlError(201, "Procedure or function '" + pname + "' expects parameter '" + pn + "', which was not supplied.");
            }
            foreach (var kv in bound)
                if (!scope.Vars.ContainsKey(kv.Key))
                    throw new SqlError(8145, kv.Key + " is not a parameter for procedure " + pname + ".");
            string saveDb = CurrentDb;
            bool saveNoCount = NoCount;
            CurrentDb = srv.GetDb(pdb).Name;
            try { ExecList(proc.StatementList, scope); }
            catch (ReturnSignal) { }
            finally { CurrentDb = saveDb; NoCount = saveNoCount; }
            foreach (var kv in bound)
                if (kv.Value.Output && scope.Vars.TryGetValue(kv.Key, out var ov))
                {
                    kv.Value.Value = ov.Value;
                    if (kv.Value.Type == null || kv.Value.Type.IsString && !ov.Type.IsString) kv.Value.Type = ov.Type;
                }
            return scope.ReturnValue;
        }

        int SpExecuteSql(List<ExecArg> args)
        {
            if (args.Count == 0) throw new SqlError(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string stmt = SqlType.ToText(args[0].Value);
            if (string.IsNullOrWhiteSpace(stmt)) return 0;
            string defs = args.Count > 1 && (args[1].Name == null || args[1].Name.Equals("@params", StringComparison.OrdinalIgnoreCase)) ? SqlType.ToText(args[1].Value) : null;
            var scope = new Scope();
            var order = new List<string>();
            if (!string.IsNullOrWhiteSpace(defs))
            {
                foreach (var part in SplitTop(defs))
                {
                    var p = part.Trim();
                    if (p == "") continue;
                    int sp = 0; while (sp < p.Length && !char.IsWhiteSpace(p[sp])) sp++;
                    string vname = p.Substring(0, sp);
                    string rest = p.Substring(sp).Trim();
                    bool output = false;
                    var m = System.Text.RegularExpressions.Regex.Match(rest, @"\s+(output|out)\s*$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                    if (m.Success) { output = true; rest = rest.Substring(0, m.Index); }
                    int eq = rest.IndexOf('=');
                    if (eq > 0) rest = rest.Substring(0, eq);
                    if (rest.StartsWith("as ", StringComparison.OrdinalIgnoreCase)) rest = rest.Substring(3);
                    scope.Vars[vname] = new Var { Type = SqlType.Parse(rest) ?? SqlType.NVarCharMax };
                    order.Add(vname);
                }
            }
            int pos = 0;
            var outMap = new List<(ExecArg, string)>();
            for (int i = defs != null ? 2 : 1; i < args.Count; i++)
            {
                var a = args[i];
                string vn = a.Name ?? (pos < order.Count ? order[pos++] : null);
                if (vn == null || !scope.Vars.TryGetValue(vn, out var v))
                    throw new SqlError(8178, "The parameterized query expects the parameter '" + (vn ?? "?") + "', which was not supplied.");
                v.Value = v.Type.ToStorage(a.Value);
                if (a.Output) outMap.Add((a, vn));
            }
            string saveDb = CurrentDb;
            dynDepth++;
            try { ExecText(stmt, scope, true); }
            catch (ReturnSignal) { }
            finally { dynDepth--; CurrentDb = saveDb; }
            foreach (var (a, vn) in outMap) { a.Value = scope.Vars[vn].Value; a.Type = scope.Vars[vn].Type; }
            return 0;
        }

        static List<string> SplitTop(string s)
        {
            var res = new List<string>(); int depth = 0, start = 0;
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] == '(') depth++;
                else if (s[i] == ')') depth--;
                else if (s[i] == ',' && depth == 0) { res.Add(s.Substring(start, i - start)); start = i + 1; }
            }
            res.Add(s.Substring(start));
            return res;
        }

        // ---------------- BACKUP / RESTORE ----------------

        string DevicePath(IList<DeviceInfo> devices, Scope scope)
        {
            if (devices == null || devices.Count == 0) throw new SqlError(3201, "No backup device given.");
            var d = devices[0];
            return MapPath(SqlType.ToText(Eval(d.PhysicalDevice ?? d.LogicalDevice?.ValueExpression, scope, out _)));
        }

        void ExecBackup(BackupDatabaseStatement s, Scope scope)
        {
            string db = s.DatabaseName.Identifier?.Value ?? SqlType.ToText(Eval(s.DatabaseName.ValueExpression, scope, out _));
            var info = srv.GetDb(db) ?? throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
            string file = DevicePath(s.Devices, scope);
            string dir = Path.GetDirectoryName(Path.GetFullPath(file));
            if (!Directory.Exists(dir)) throw new SqlError(3201, "Cannot open backup device '" + file + "'. Operating system error 3(The system cannot find the path specified.).");
            // Each BACKUP overwrites the device file with a single backup set here, whereas SQL
            // Server appends a new set unless INIT or FORMAT is given.
            if (File.Exists(file)) File.Delete(file);
            using (var src = Server.Open(info.Path))
            using (var dst = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString()))
            {
                dst.Open();
                src.BackupDatabase(dst);
                Server.Exec(dst, "PRAGMA journal_mode=DELETE");
                Server.Exec(dst, "CREATE TABLE IF NOT EXISTS __backupinfo(dbname TEXT, logical_data TEXT, logical_log TEXT, physical_data TEXT, physical_log TEXT, created TEXT)");
                Server.Exec(dst, "DELETE FROM __backupinfo");
                Server.Exec(dst, "INSERT INTO __backupinfo VALUES(@p0, @p1, @p2, @p3, @p4, @p5)", info.Name, info.Name, info.Name + "_log", info.Path, info.LogPath, SqlType.DateToText(DateTime.Now));
            }
            long pages = Math.Max(1, new FileInfo(file).Length / 8192);
            // With STATS = 25, all four messages (25, 50, 75 and 100 percent) are sent after the
            // copy ends, and the time is a fixed 0.010 seconds, whereas SQL Server reports
            // progress as it goes and measures the time.
            Stats(s.Options, scope);
            SendInfo("Processed " + pages + " pages for database '" + info.Name + "', file '" + info.Name + "' on file 1.", 4035);
            SendInfo("BACKUP DATABASE successfully processed " + pages + " pages in 0.010 seconds (" + (pages * 8192 / 1048576.0 / 0.01).ToString("0.000", CultureInfo.InvariantCulture) + " MB/sec).", 3014);
        }

        void Stats<T>(IList<T> options, Scope scope) where T : TSqlFragment
        {
            int step = 0;
            foreach (var o in options)
            {
                if (o is BackupOption bo && bo.OptionKind == BackupOptionKind.Stats) step = bo.Value == null ? 10 : (int)SqlType.ToLong(Eval(bo.Value, scope, out _));
                if (o is ScalarExpressionRestoreOption ro && ro.OptionKind == RestoreOptionKind.Stats) step = ro.Value == null ? 10 : (int)SqlType.ToLong(Eval(ro.Value, scope, out _));
                if (o is RestoreOption r0 && !(o is ScalarExpressionRestoreOption) && r0.OptionKind == RestoreOptionKind.Stats) step = 10;
            }
            if (step <= 0) return;
            for (int p = step; p <= 100; p += step) SendInfo(p + " percent processed.", 3211);
        }

        void ExecRestore(RestoreStatement s, Scope scope)
        {
            string file = DevicePath(s.Devices, scope);
            if (!File.Exists(file)) throw new SqlError(3201, "Cannot open backup device '" + file + "'. Operating system error 2(The system cannot find the file specified.).");
            string[] binfo;
            using (var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, Mode = SqliteOpenMode.ReadOnly }.ToString()))
            {
                try
                {
                    c.Open();
                    using (var cmd = c.CreateCommand())
                    {
                        cmd.CommandText = "SELECT dbname, logical_data, logical_log, physical_data, physical_log, created FROM __backupinfo";
                        using (var r = cmd.ExecuteReader()) { r.Read(); binfo = new[] { r.GetString(0), r.GetString(1), r.GetString(2), r.GetString(3), r.GetString(4), r.GetString(5) }; }
                    }
                }
                catch (Exception) { throw new SqlError(3241, "The media family on device '" + file + "' is incorrectly formed. SQL Server cannot process this media family."); }
            }
            if (s.Kind == RestoreStatementKind.FileListOnly)
            {
                var rs = new ResultSet();
                foreach (var (n, t) in new[] { ("LogicalName", SqlType.NVarChar(128)), ("PhysicalName", SqlType.NVarChar(260)), ("Type", new SqlType { Name = "char", Length = 1 }), ("FileGroupName", SqlType.NVarChar(128)), ("Size", new SqlType { Name = "decimal", Precision = 20, Scale = 0 }), ("MaxSize", new SqlType { Name = "decimal", Precision = 20, Scale = 0 }), ("FileId", SqlType.BigInt) })
                { rs.Names.Add(n); rs.Types.Add(t); }
                // FILELISTONLY and HEADERONLY return only a few of SQL Server's columns, and the
                // data size given is the backup file's length, with 0 for the log.
                long size = new FileInfo(file).Length;
                rs.Rows.Add(new object[] { binfo[1], binfo[3], "D", "PRIMARY", size, 35184372080640L, 1L });
                rs.Rows.Add(new object[] { binfo[2], binfo[4], "L", null, 0L, 2199023255552L, 2L });
                SendResult(rs); Done(0xC1, 2, true);
                return;
            }
            if (s.Kind == RestoreStatementKind.HeaderOnly)
            {
                var rs = new ResultSet();
                foreach (var (n, t) in new[] { ("BackupName", SqlType.NVarChar(128)), ("BackupType", new SqlType { Name = "smallint" }), ("DatabaseName", SqlType.NVarChar(128)), ("BackupStartDate", SqlType.DateTime), ("BackupFinishDate", SqlType.DateTime), ("Position", new SqlType { Name = "smallint" }) })
                { rs.Names.Add(n); rs.Types.Add(t); }
                rs.Rows.Add(new object[] { binfo[0] + "-Full Database Backup", 1L, binfo[0], binfo[5], binfo[5], 1L });
                SendResult(rs); Done(0xC1, 1, true);
                return;
            }
            // RESTORE LOG and RESTORE VERIFYONLY end with error 3013 in this stub.
            if (s.Kind != RestoreStatementKind.Database) throw new SqlError(3013, "RESTORE " + s.Kind + " is not supported by the stand-in.");
            string db = s.DatabaseName?.Identifier?.Value ?? SqlType.ToText(Eval(s.DatabaseName.ValueExpression, scope, out _));
            string moveData = null, moveLog = null;
            bool replace = false;
            foreach (var o in s.Options)
            {
                if (o is MoveRestoreOption mo)
                {
                    string logical = SqlType.ToText(Eval(mo.LogicalFileName, scope, out _));
                    string os = MapPath(SqlType.ToText(Eval(mo.OSFileName, scope, out _)));
                    if (logical.Equals(binfo[2], StringComparison.OrdinalIgnoreCase) || os.EndsWith(".ldf", StringComparison.OrdinalIgnoreCase)) moveLog = os; else moveData = os;
                }
                else if (o.OptionKind == RestoreOptionKind.Replace) replace = true;
            }
            var info = srv.GetDb(db);
            if (info != null && !replace && !info.Name.Equals(binfo[0], StringComparison.OrdinalIgnoreCase))
                throw new SqlError(3154, "The backup set holds a backup of a database other than the existing '" + db + "' database.");
            if (info == null)
            {
                // Without MOVE, a new database goes to the data folder under its own name, so Shop
                // becomes Shop.mdf and Shop_log.ldf there, whereas SQL Server uses the physical
                // paths recorded in the backup.
                string path = moveData ?? Path.Combine(srv.DataDir, db + ".mdf");
                string log = moveLog ?? Path.Combine(Path.GetDirectoryName(path), Path.GetFileNameWithoutExtension(path) + "_log.ldf");
                foreach (var f in new[] { path + "-wal", path + "-shm" }) if (File.Exists(f)) File.Delete(f);
                File.Copy(file, path, true);
                using (var c = Server.Open(path)) { Server.Exec(c, "DROP TABLE IF EXISTS __backupinfo"); }
                File.WriteAllBytes(log, new byte[0]);
                srv.Register(db, path, log);
            }
            else
            {
                // The existing database is overwritten in place without checking for other
                // sessions, and NORECOVERY is ignored, whereas SQL Server needs exclusive access
                // and leaves a NORECOVERY restore in the restoring state.
                using (var src = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false, Mode = SqliteOpenMode.ReadOnly }.ToString()))
                using (var dst = Server.Open(info.Path))
                {
                    src.Open();
                    src.BackupDatabase(dst);
                    Server.Exec(dst, "PRAGMA journal_mode=WAL");
                    Server.Exec(dst, "DROP TABLE IF EXISTS __backupinfo");
                }
            }
            SchemaChanged();
            long rpages = Math.Max(1, new FileInfo(file).Length / 8192);
            Stats(s.Options, scope);
            SendInfo("Processed " + rpages + " pages for database '" + db + "', file '" + db + "' on file 1.", 4035);
            SendInfo("RESTORE DATABASE successfully processed " + rpages + " pages in 0.010 seconds (" + (rpages * 8192 / 1048576.0 / 0.01).ToString("0.000", CultureInfo.InvariantCulture) + " MB/sec).", 3014);
        }
    }
}
