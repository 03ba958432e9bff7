// Stands in for SQL Server's catalog views (sys.objects, sysobjects, sys.databases, sysdatabases,
// syslogins, sys.server_principals, sys.database_principals, sysusers, sys.sysprocesses,
// sys.columns, INFORMATION_SCHEMA.TABLES/COLUMNS/ROUTINES, sys.master_files, sysfiles) and
// OBJECT_ID: each view is filled, when a statement names it, into a temporary SQLite table.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    static class Catalog
    {
        /// <summary>
        /// Object ids here are a hash of database and object name, so a renamed object gets a new
        /// id and a re-created one gets its old id back; SQL Server gives each object an id when it
        /// is created and keeps it across a rename.
        /// </summary>
        public static int StableId(string db, string name)
        {
            unchecked
            {
                int h = 17;
                foreach (char c in (db + "." + name).ToLowerInvariant()) h = h * 31 + c;
                return (h & 0x3FFFFFFF) + 1000;
            }
        }

        public static readonly Dictionary<string, int> TypeIds = new Dictionary<string, int>
        {
            { "image", 34 }, { "text", 35 }, { "uniqueidentifier", 36 }, { "date", 40 }, { "time", 41 }, { "datetime2", 42 }, { "tinyint", 48 },
            { "smallint", 52 }, { "int", 56 }, { "smalldatetime", 58 }, { "real", 59 }, { "money", 60 }, { "datetime", 61 }, { "float", 62 },
            { "ntext", 99 }, { "bit", 104 }, { "decimal", 106 }, { "numeric", 108 }, { "smallmoney", 122 }, { "bigint", 127 }, { "varbinary", 165 },
            { "varchar", 167 }, { "binary", 173 }, { "char", 175 }, { "nvarchar", 231 }, { "nchar", 239 }, { "sysname", 256 }
        };

        static int TypeId(string name) => TypeIds.TryGetValue(name, out var i) ? i : 231;

        class Obj { public string Name, Type, TypeDesc, Created; public int Id; }

        static List<Obj> Objects(Session s, string db)
        {
            string sch = s.Schema(db);
            string dbName = s.DbName(db);
            var list = new List<Obj>();
            using (var cmd = s.Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT type, name FROM " + s.Q(sch) + ".sqlite_master WHERE type IN ('table','view') AND name NOT LIKE '\\_\\_%' ESCAPE '\\' AND name NOT LIKE 'sqlite_%'";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                    {
                        string n = r.GetString(1);
                        bool view = r.GetString(0) == "view";
                        list.Add(new Obj { Name = n, Type = view ? "V " : "U ", TypeDesc = view ? "VIEW" : "USER_TABLE", Id = StableId(dbName, n) });
                    }
            }
            using (var cmd = s.Conn.CreateCommand())
            {
                cmd.CommandText = "SELECT name, created FROM " + s.Q(sch) + ".__procs";
                using (var r = cmd.ExecuteReader())
                    while (r.Read())
                        list.Add(new Obj { Name = r.GetString(0), Type = "P ", TypeDesc = "SQL_STORED_PROCEDURE", Id = StableId(dbName, r.GetString(0)), Created = r.IsDBNull(1) ? null : r.GetString(1) });
            }
            // Tables and views carry no creation time in this stub, so their create_date and
            // modify_date show today's date, whereas SQL Server stores when each object was
            // created and last altered.
            string now = SqlType.DateToText(DateTime.Today);
            foreach (var o in list) if (o.Created == null) o.Created = now;
            return list;
        }

        public static int? ObjectId(Session s, string name, string type)
        {
            if (name == null) return null;
            var parts = name.Split('.').Select(p => p.Trim().Trim('[', ']', '"')).ToArray();
            string obj = parts.Last();
            string db = parts.Length >= 3 && parts[0] != "" ? parts[0] : null;
            if (obj.StartsWith("#"))
            {
                var ts = s.GetSchema("temp", obj);
                return ts == null ? (int?)null : StableId("tempdb", obj);
            }
            if (db != null && s.DbInfo(db) == null) return null;
            var o = Objects(s, db).FirstOrDefault(x => x.Name.Equals(obj, StringComparison.OrdinalIgnoreCase));
            if (o == null) return null;
            if (type != null && !o.Type.Trim().Equals(type.Trim(), StringComparison.OrdinalIgnoreCase)) return null;
            return o.Id;
        }

        public static string ObjectNameSql(Session s, string idExpr)
        {
            string t = Build(s, s.CurrentDb, "sys.objects");
            return "(SELECT name FROM temp.\"" + t + "\" WHERE object_id = " + idExpr + ")";
        }

        static void Fill(Session s, string tname, string cols, IEnumerable<object[]> rows)
        {
            s.Sql("DROP TABLE IF EXISTS temp.\"" + tname + "\"");
            s.Sql("CREATE TEMP TABLE \"" + tname + "\" (" + cols + ")");
            int n = cols.Split(',').Length;
            using (var tx = s.Conn.CreateCommand())
            {
                tx.CommandText = "INSERT INTO temp.\"" + tname + "\" VALUES (" + string.Join(", ", Enumerable.Range(0, n).Select(i => "@c" + i)) + ")";
                foreach (var row in rows)
                {
                    tx.Parameters.Clear();
                    for (int i = 0; i < n; i++) tx.Parameters.AddWithValue("@c" + i, i < row.Length && row[i] != null ? row[i] : DBNull.Value);
                    tx.ExecuteNonQuery();
                }
            }
            s.SchemaChanged();
        }

        const string S = " COLLATE tsqlci";

        public static string Build(Session s, string db, string key)
        {
            string dbName = s.DbName(db);
            string tname = "cat_" + dbName + "_" + key;
            switch (key)
            {
                case "sys.objects": case "sys.all_objects": case "sys.tables": case "sys.procedures": case "sys.views":
                    {
                        var objs = Objects(s, db);
                        if (key == "sys.tables") objs = objs.Where(o => o.Type == "U ").ToList();
                        if (key == "sys.procedures") objs = objs.Where(o => o.Type == "P ").ToList();
                        if (key == "sys.views") objs = objs.Where(o => o.Type == "V ").ToList();
                        Fill(s, tname, "name nvarchar(128)" + S + ", object_id int, principal_id int, schema_id int, parent_object_id int, type char(2)" + S + ", type_desc nvarchar(60)" + S + ", create_date datetime, modify_date datetime, is_ms_shipped bit",
                            objs.Select(o => new object[] { o.Name, o.Id, null, 1, 0, o.Type, o.TypeDesc, o.Created, o.Created, 0 }));
                        break;
                    }
                case "sys.sysobjects":
                    Fill(s, tname, "name nvarchar(128)" + S + ", id int, xtype char(2)" + S + ", uid smallint, parent_obj int, crdate datetime, type char(2)" + S + ", category int",
                        Objects(s, db).Select(o => new object[] { o.Name, o.Id, o.Type, 1, 0, o.Created, o.Type, 0 }));
                    break;
                case "sys.databases":
                    // Every database reports the same compatibility level, collation, state,
                    // recovery model and owner sid here, whereas SQL Server reports each
                    // database's own settings.
                    Fill(s, tname, "name nvarchar(128)" + S + ", database_id int, create_date datetime, compatibility_level tinyint, collation_name nvarchar(128), user_access tinyint, user_access_desc nvarchar(60), is_read_only bit, state tinyint, state_desc nvarchar(60), recovery_model tinyint, recovery_model_desc nvarchar(60), owner_sid varbinary(85)",
                        s.AllDbs().Select(d => new object[] { d.Name, d.Id, d.Created, 160, "Cyrillic_General_CI_AS", 0, "MULTI_USER", 0, 0, "ONLINE", 3, "SIMPLE", new byte[] { 1 } }));
                    break;
                case "sys.sysdatabases":
                    Fill(s, tname, "name nvarchar(128)" + S + ", dbid smallint, sid varbinary(85), mode smallint, status int, status2 int, crdate datetime, reserved datetime, category int, cmptlevel tinyint, filename nvarchar(260)" + S + ", version smallint",
                        s.AllDbs().Select(d => new object[] { d.Name, d.Id, new byte[] { 1 }, 0, 65544, 0, d.Created, "1900-01-01 00:00:00.000", 0, 160, d.Path, 957 }));
                    break;
                case "sys.syslogins": case "sys.sql_logins": case "sys.server_principals":
                    {
                        var rows = new List<object[]>();
                        using (var cmd = s.Conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT name, default_db, created, (SELECT group_concat(role) FROM main.__srvroles WHERE login = l.name) FROM main.__logins l";
                            using (var r = cmd.ExecuteReader())
                                while (r.Read())
                                    rows.Add(new object[] { r.GetString(0), r.IsDBNull(1) ? "master" : r.GetString(1), r.IsDBNull(2) ? null : r.GetString(2), r.IsDBNull(3) ? "" : r.GetString(3) });
                        }
                        rows.Insert(0, new object[] { "sa", "master", "2003-04-08 09:10:35.460", "sysadmin" });
                        // Every login gets the same one-byte sid, and setupadmin, processadmin,
                        // diskadmin and bulkadmin always read 0 here; SQL Server gives each login
                        // its own sid and reports every fixed server role it holds.
                        if (key == "sys.syslogins")
                            Fill(s, tname, "sid varbinary(85), status smallint, createdate datetime, updatedate datetime, accdate datetime, totcpu int, totio int, spacelimit int, timelimit int, resultlimit int, name nvarchar(128)" + S + ", dbname nvarchar(128)" + S + ", password nvarchar(128), language nvarchar(128), denylogin int, hasaccess int, isntname int, isntgroup int, isntuser int, sysadmin int, securityadmin int, serveradmin int, setupadmin int, processadmin int, diskadmin int, dbcreator int, bulkadmin int, loginname nvarchar(128)" + S,
                                rows.Select(r => { string roles = (string)r[3]; int Has(string x) => roles.Split(',').Contains(x) ? 1 : 0; return new object[] { new byte[] { 1 }, 9, r[2], r[2], r[2], 0, 0, 0, 0, 0, r[0], r[1], null, "us_english", 0, 1, 0, 0, 0, Has("sysadmin"), Has("securityadmin"), Has("serveradmin"), 0, 0, 0, Has("dbcreator"), 0, r[0] }; }));
                        else
                        {
                            int pid = 256;
                            // Logins other than sa are numbered from 256 in the order the query
                            // returns them, so dropping one shifts the ids of later ones; SQL
                            // Server fixes a principal_id when the login is created.
                            var all = rows.Select(r => new object[] { r[0], r[0].Equals("sa") ? 1 : pid++, "S", "SQL_LOGIN", r[1], r[2], r[2], 0 }).ToList();
                            if (key == "sys.server_principals")
                            {
                                int rid = 3;
                                foreach (var role in new[] { "sysadmin", "securityadmin", "serveradmin", "setupadmin", "processadmin", "diskadmin", "dbcreator", "bulkadmin" })
                                    all.Add(new object[] { role, rid++, "R", "SERVER_ROLE", null, "2009-04-13 12:59:06.080", "2009-04-13 12:59:06.080", 0 });
                            }
                            Fill(s, tname, "name nvarchar(128)" + S + ", principal_id int, type char(1)" + S + ", type_desc nvarchar(60)" + S + ", default_database_name nvarchar(128)" + S + ", create_date datetime, modify_date datetime, is_disabled bit", all);
                        }
                        break;
                    }
                case "sys.database_principals": case "sys.sysusers":
                    {
                        string sch = s.Schema(db);
                        var rows = new List<object[]>();
                        rows.Add(new object[] { "dbo", 1, "S", "SQL_USER", 1 });
                        rows.Add(new object[] { "guest", 2, "S", "SQL_USER", 1 });
                        // Users are numbered from 5 in the order read, so their ids shift after a
                        // user is dropped, unlike SQL Server, where each user keeps the id it was
                        // given.
                        int id = 5;
                        using (var cmd = s.Conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT name FROM " + s.Q(sch) + ".__users";
                            using (var r = cmd.ExecuteReader())
                                while (r.Read()) rows.Add(new object[] { r.GetString(0), id++, "S", "SQL_USER", 1 });
                        }
                        int rid = 16384;
                        foreach (var role in new[] { "db_owner", "db_accessadmin", "db_securityadmin", "db_ddladmin", "db_backupoperator", "db_datareader", "db_datawriter", "db_denydatareader", "db_denydatawriter" })
                            rows.Add(new object[] { role, rid++, "R", "DATABASE_ROLE", 0 });
                        if (key == "sys.sysusers")
                            Fill(s, tname, "uid smallint, name nvarchar(128)" + S + ", islogin int, issqlrole int, issqluser int",
                                rows.Select(r => new object[] { r[1], r[0], r[4], (string)r[2] == "R" ? 1 : 0, (string)r[2] == "S" ? 1 : 0 }));
                        else
                            Fill(s, tname, "name nvarchar(128)" + S + ", principal_id int, type char(1)" + S + ", type_desc nvarchar(60)" + S + ", is_fixed_role bit", rows);
                        break;
                    }
                case "sys.sysprocesses": case "sys.dm_exec_sessions":
                    // Every session shows as sleeping, with this machine's name as host and an
                    // empty program name, whereas SQL Server reports each session's status and the
                    // host and program the client sent.
                    Fill(s, tname, "spid smallint, session_id smallint, dbid smallint, database_id smallint, loginame nvarchar(128)" + S + ", login_name nvarchar(128)" + S + ", status nvarchar(30), hostname nvarchar(128), program_name nvarchar(128)",
                        s.SessionList().Select(x => new object[] { x.Item1, x.Item1, x.Item3, x.Item3, x.Item2, x.Item2, "sleeping", Environment.MachineName, "" }));
                    break;
                case "sys.columns": case "sys.syscolumns": case "information_schema.columns":
                    {
                        var rows = new List<object[]>();
                        string sch = s.Schema(db);
                        foreach (var o in Objects(s, db).Where(o => o.Type != "P "))
                        {
                            var ts = s.GetSchema(sch, o.Name);
                            if (ts == null) continue;
                            int i = 1;
                            foreach (var c in ts.Columns)
                            {
                                var t = c.Type ?? SqlType.NVarCharMax;
                                // Precision and scale are filled only for decimal here, and every
                                // non-string type other than bigint, float and the date types gets
                                // max_length 4. In SQL Server, bit is 1, smallint is 2, date is 3
                                // and int has precision 10.
                                int maxLen = t.IsString ? (t.Length < 0 ? -1 : t.IsUnicode ? t.Length * 2 : t.Length) : t.Name == "bigint" || t.Name == "float" || t.IsDate ? 8 : 4;
                                rows.Add(new object[] { o.Id, o.Name, c.Name, i++, t.Name, maxLen, t.Name == "decimal" ? t.Precision : 0, t.Name == "decimal" ? t.Scale : 0, c.NotNull || c.Pk || c.Identity ? 0 : 1, c.Identity ? 1 : 0, t.IsString ? (object)t.Length : null });
                            }
                        }
                        if (key == "sys.columns")
                            Fill(s, tname, "object_id int, table_name nvarchar(128), name nvarchar(128)" + S + ", column_id int, type_name nvarchar(128), max_length smallint, precision tinyint, scale tinyint, is_nullable bit, is_identity bit, char_len int, system_type_id tinyint, user_type_id int",
                                rows.Select(r => r.Concat(new object[] { TypeId((string)r[4]), TypeId((string)r[4]) }).ToArray()));
                        else if (key == "sys.syscolumns")
                            Fill(s, tname, "id int, table_name nvarchar(128), name nvarchar(128)" + S + ", colid smallint, type_name nvarchar(128), length smallint, prec smallint, scale int, isnullable int, is_identity int, char_len int", rows);
                        else
                            Fill(s, tname, "TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128)" + S + ", COLUMN_NAME nvarchar(128)" + S + ", ORDINAL_POSITION int, DATA_TYPE nvarchar(128)" + S + ", CHARACTER_MAXIMUM_LENGTH int, NUMERIC_PRECISION tinyint, NUMERIC_SCALE int, IS_NULLABLE varchar(3)",
                                rows.Select(r => new object[] { dbName, "dbo", r[1], r[2], r[3], r[4], r[10], (int)r[6] == 0 ? null : r[6], (int)r[6] == 0 ? null : r[7], (int)r[8] == 1 ? "YES" : "NO" }));
                        break;
                    }
                case "information_schema.tables":
                    Fill(s, tname, "TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128)" + S + ", TABLE_NAME nvarchar(128)" + S + ", TABLE_TYPE varchar(10)" + S,
                        Objects(s, db).Where(o => o.Type != "P ").Select(o => new object[] { dbName, "dbo", o.Name, o.Type == "V " ? "VIEW" : "BASE TABLE" }));
                    break;
                case "information_schema.routines":
                    Fill(s, tname, "ROUTINE_CATALOG nvarchar(128), ROUTINE_SCHEMA nvarchar(128), ROUTINE_NAME nvarchar(128)" + S + ", ROUTINE_TYPE nvarchar(20)" + S,
                        Objects(s, db).Where(o => o.Type == "P ").Select(o => new object[] { dbName, "dbo", o.Name, "PROCEDURE" }));
                    break;
                case "sys.master_files":
                    Fill(s, tname, "database_id int, file_id int, type tinyint, type_desc nvarchar(60), name nvarchar(128)" + S + ", physical_name nvarchar(260)" + S + ", state tinyint, size int",
                        s.AllDbs().SelectMany(d => new[] { new object[] { d.Id, 1, 0, "ROWS", d.Name, d.Path, 0, 1024 }, new object[] { d.Id, 2, 1, "LOG", d.Name + "_log", d.LogPath, 0, 128 } }));
                    break;
                case "sys.database_files": case "sys.sysfiles":
                    {
                        var d = s.DbInfo(db ?? s.CurrentDb);
                        var rows = new[] { new object[] { 1, 0, "ROWS", d.Name, d.Path, 1024 }, new object[] { 2, 1, "LOG", d.Name + "_log", d.LogPath, 128 } };
                        if (key == "sys.sysfiles")
                            Fill(s, tname, "fileid smallint, groupid smallint, type_desc nvarchar(60), name nvarchar(128)" + S + ", filename nvarchar(260)" + S + ", size int", rows.Select(r => new object[] { r[0], (int)r[1] == 0 ? 1 : 0, r[2], r[3], r[4], r[5] }));
                        else
                            Fill(s, tname, "file_id int, type tinyint, type_desc nvarchar(60), name nvarchar(128)" + S + ", physical_name nvarchar(260)" + S + ", size int", rows);
                        break;
                    }
                case "sys.schemas":
                    // Only these four schemas exist in this stub, whereas SQL Server also lists
                    // the db_ role schemas and any schema created.
                    Fill(s, tname, "name nvarchar(128)" + S + ", schema_id int, principal_id int", new[] { new object[] { "dbo", 1, 1 }, new object[] { "guest", 2, 2 }, new object[] { "sys", 4, 4 }, new object[] { "INFORMATION_SCHEMA", 3, 3 } });
                    break;
                case "sys.database_role_members": case "sys.sysmembers":
                    {
                        string sch = s.Schema(db);
                        var rows = new List<object[]>();
                        using (var cmd = s.Conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT role, member FROM " + s.Q(sch) + ".__rolemembers";
                            using (var r = cmd.ExecuteReader())
                                while (r.Read()) rows.Add(new object[] { r.GetString(0), r.GetString(1) });
                        }
                        // Membership is given here as role and member names, whereas SQL Server's
                        // sys.database_role_members holds role_principal_id and
                        // member_principal_id.
                        Fill(s, tname, "role_name nvarchar(128)" + S + ", member_name nvarchar(128)" + S, rows);
                        break;
                    }
                case "sys.sql_modules":
                    {
                        string sch = s.Schema(db);
                        var rows = new List<object[]>();
                        using (var cmd = s.Conn.CreateCommand())
                        {
                            cmd.CommandText = "SELECT name, body FROM " + s.Q(sch) + ".__procs";
                            using (var r = cmd.ExecuteReader())
                                while (r.Read()) rows.Add(new object[] { StableId(dbName, r.GetString(0)), r.GetString(1) });
                        }
                        Fill(s, tname, "object_id int, definition nvarchar(-1)", rows);
                        break;
                    }
                case "sys.indexes": case "sys.index_columns":
                    {
                        string sch = s.Schema(db);
                        var idx = new List<object[]>(); var cols = new List<object[]>();
                        foreach (var o in Objects(s, db).Where(o => o.Type == "U "))
                        {
                            var ts = s.GetSchema(sch, o.Name);
                            var list = new List<(string, bool, string)>();
                            using (var cmd = s.Conn.CreateCommand())
                            {
                                cmd.CommandText = "PRAGMA " + s.Q(sch) + ".index_list(" + s.Q(o.Name) + ")";
                                using (var r = cmd.ExecuteReader()) while (r.Read()) list.Add((r.GetString(1), r.GetInt64(2) != 0, r.GetString(3)));
                            }
                            int id = 1;
                            var pkCols = ts?.Columns.Where(c => c.Pk).ToList() ?? new List<ColumnInfo>();
                            if (pkCols.Count == 1 && pkCols[0].Identity)
                            {
                                idx.Add(new object[] { o.Id, "PK_" + o.Name, id, 1, 1, 1 });
                                cols.Add(new object[] { o.Id, id, ts.Columns.IndexOf(pkCols[0]) + 1, 1, 0 });
                                id++;
                            }
                            foreach (var (iname, unique, origin) in list)
                            {
                                bool pk = origin == "pk";
                                string shown = pk ? "PK_" + o.Name : iname.StartsWith(o.Name + ".") ? iname.Substring(o.Name.Length + 1) : iname;
                                // Index ids count from 1 in the order found, so a table with no
                                // primary key shows a nonclustered index with id 1 and no heap
                                // row; in SQL Server index_id 0 is the heap, 1 the clustered
                                // index, and nonclustered ones start at 2.
                                idx.Add(new object[] { o.Id, shown, id, pk ? 1 : 0, unique ? 1 : 0, pk ? 1 : 2 });
                                using (var cmd = s.Conn.CreateCommand())
                                {
                                    cmd.CommandText = "PRAGMA " + s.Q(sch) + ".index_info(" + s.Q(iname) + ")";
                                    using (var r = cmd.ExecuteReader())
                                        while (r.Read()) cols.Add(new object[] { o.Id, id, r.GetInt64(1) + 1, r.GetInt64(0) + 1, 0 });
                                }
                                id++;
                            }
                        }
                        if (key == "sys.indexes")
                            Fill(s, tname, "object_id int, name nvarchar(128)" + S + ", index_id int, is_primary_key bit, is_unique bit, type tinyint", idx);
                        else
                            Fill(s, tname, "object_id int, index_id int, column_id int, key_ordinal tinyint, is_descending_key bit", cols);
                        break;
                    }
                case "sys.foreign_keys":
                    // Foreign keys, their columns, triggers and permissions are always empty in
                    // this stub, whereas SQL Server lists those defined in the database.
                    Fill(s, tname, "name nvarchar(128)" + S + ", object_id int, parent_object_id int, referenced_object_id int, delete_referential_action tinyint, update_referential_action tinyint", new object[0][]);
                    break;
                case "sys.foreign_key_columns":
                    Fill(s, tname, "constraint_object_id int, constraint_column_id int, parent_object_id int, parent_column_id int, referenced_object_id int, referenced_column_id int", new object[0][]);
                    break;
                case "sys.triggers":
                    Fill(s, tname, "name nvarchar(128)" + S + ", object_id int, parent_class tinyint, parent_id int, is_ms_shipped bit, is_disabled bit", new object[0][]);
                    break;
                case "sys.database_permissions":
                    Fill(s, tname, "class tinyint, major_id int, minor_id int, grantee_principal_id int, grantor_principal_id int, type char(4), permission_name nvarchar(128), state char(1), state_desc nvarchar(60)", new object[0][]);
                    break;
                case "sys.types":
                    // Every type shows max_length 8 and precision 0, and sysname has
                    // system_type_id 256. SQL Server gives each type its own size and precision,
                    // and gives sysname system_type_id 231 with user_type_id 256.
                    Fill(s, tname, "name nvarchar(128)" + S + ", system_type_id tinyint, user_type_id int, max_length smallint, precision tinyint, scale tinyint, is_nullable bit, is_user_defined bit",
                        TypeIds.Select(kv => new object[] { kv.Key, kv.Value, kv.Value, 8, 0, 0, 1, 0 }));
                    break;
                default:
                    throw new SqlError(208, "Invalid object name '" + key + "' (not kept by the SQL Server stand-in).");
            }
            return tname;
        }
    }
}
