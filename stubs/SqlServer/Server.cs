// Stands in for SQL Server's server-wide state: the databases it knows (master's sysdatabases),
// the SQL logins and server roles (master's syslogins), each database kept as one SQLite file
// NAME.mdf with an empty NAME_log.ldf beside it.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    class DbInfo
    {
        public string Name, Path, LogPath;
        public int Id;
        public string Created;
    }

    class Server
    {
        public readonly string DataDir;
        public readonly string SaPassword;
        public bool Trace;
        public readonly object Lock = new object();
        public int NextSpid = 51;
        public readonly Dictionary<int, Session> Sessions = new Dictionary<int, Session>();
        readonly Dictionary<string, DbInfo> dbs = new Dictionary<string, DbInfo>(StringComparer.OrdinalIgnoreCase);
        public string MasterPath => System.IO.Path.Combine(DataDir, "master.mdf");

        public Server(string dataDir, string saPassword)
        {
            DataDir = dataDir;
            SaPassword = saPassword;
            Directory.CreateDirectory(dataDir);
            SQLitePCL.Batteries_V2.Init();
            using (var c = Open(MasterPath))
            {
                Exec(c, "CREATE TABLE IF NOT EXISTS __logins(name TEXT PRIMARY KEY COLLATE NOCASE, password TEXT, default_db TEXT, created TEXT)");
                Exec(c, "CREATE TABLE IF NOT EXISTS __srvroles(login TEXT COLLATE NOCASE, role TEXT COLLATE NOCASE, PRIMARY KEY(login, role))");
                Exec(c, "CREATE TABLE IF NOT EXISTS __databases(id INTEGER PRIMARY KEY, name TEXT UNIQUE COLLATE NOCASE, path TEXT, logpath TEXT, created TEXT)");
                InitDbTables(c);
                using (var cmd = c.CreateCommand())
                {
                    cmd.CommandText = "SELECT id, name, path, logpath, created FROM __databases";
                    using (var r = cmd.ExecuteReader())
                        while (r.Read())
                            dbs[r.GetString(1)] = new DbInfo { Id = (int)r.GetInt64(0), Name = r.GetString(1), Path = r.GetString(2), LogPath = r.IsDBNull(3) ? null : r.GetString(3), Created = r.IsDBNull(4) ? null : r.GetString(4) };
                }
            }
            if (!File.Exists(System.IO.Path.Combine(DataDir, "master_log.ldf"))) File.WriteAllBytes(System.IO.Path.Combine(DataDir, "master_log.ldf"), new byte[0]);
            // In this stub, master's creation date is a fixed value rather than the time the
            // instance was set up.
            dbs["master"] = new DbInfo { Id = 1, Name = "master", Path = MasterPath, LogPath = System.IO.Path.Combine(DataDir, "master_log.ldf"), Created = "2003-04-08 09:13:36.390" };
            foreach (var n in new[] { "tempdb", "model", "msdb" })
                if (!dbs.ContainsKey(n)) CreateDatabase(n, null, n == "tempdb" ? 2 : n == "model" ? 3 : 4);
        }

        public static SqliteConnection Open(string path)
        {
            var c = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = path, Pooling = false, DefaultTimeout = 30 }.ToString());
            c.Open();
            Exec(c, "PRAGMA journal_mode=WAL");
            Exec(c, "PRAGMA busy_timeout=30000");
            return c;
        }

        public static void Exec(SqliteConnection c, string sql, params object[] args)
        {
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(SqliteConnection c, string sql, params object[] args)
        {
            using (var cmd = c.CreateCommand())
            {
                cmd.CommandText = sql;
                for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
                var v = cmd.ExecuteScalar();
                return v is DBNull ? null : v;
            }
        }

        /// <summary>The stand-in's own tables in every database: procedures, users, role members, defaults.</summary>
        public static void InitDbTables(SqliteConnection c, string schema = "main")
        {
            Exec(c, "CREATE TABLE IF NOT EXISTS \"" + schema + "\".__procs(name TEXT PRIMARY KEY COLLATE NOCASE, body TEXT, created TEXT)");
            Exec(c, "CREATE TABLE IF NOT EXISTS \"" + schema + "\".__users(name TEXT PRIMARY KEY COLLATE NOCASE, login TEXT COLLATE NOCASE)");
            Exec(c, "CREATE TABLE IF NOT EXISTS \"" + schema + "\".__rolemembers(role TEXT COLLATE NOCASE, member TEXT COLLATE NOCASE, PRIMARY KEY(role, member))");
            Exec(c, "CREATE TABLE IF NOT EXISTS \"" + schema + "\".__defaults(tbl TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, expr TEXT, PRIMARY KEY(tbl, col))");
            Exec(c, "CREATE TABLE IF NOT EXISTS \"" + schema + "\".__objects(name TEXT PRIMARY KEY COLLATE NOCASE, created TEXT)");
            Exec(c, "CREATE TABLE IF NOT EXISTS \"" + schema + "\".__identity(tbl TEXT COLLATE NOCASE, col TEXT COLLATE NOCASE, type TEXT, PRIMARY KEY(tbl, col))");
        }

        public DbInfo GetDb(string name)
        {
            lock (Lock) return name != null && dbs.TryGetValue(name, out var d) ? d : null;
        }

        public List<DbInfo> AllDbs()
        {
            lock (Lock) { var l = new List<DbInfo>(dbs.Values); l.Sort((a, b) => a.Id.CompareTo(b.Id)); return l; }
        }

        string Now() => SqlType.DateToText(DateTime.Now);

        public DbInfo CreateDatabase(string name, string path, int id = 0)
        {
            lock (Lock)
            {
                if (dbs.ContainsKey(name)) throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
                if (path == null) path = System.IO.Path.Combine(DataDir, name + ".mdf");
                string log = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(path), System.IO.Path.GetFileNameWithoutExtension(path) + "_log.ldf");
                // An existing file at the path is deleted and replaced, whereas SQL Server refuses
                // to create a database over an existing file.
                if (File.Exists(path)) File.Delete(path);
                using (var c = Open(path)) InitDbTables(c);
                File.WriteAllBytes(log, new byte[0]);
                return Register(name, path, log, id);
            }
        }

        public DbInfo Register(string name, string path, string log, int id = 0)
        {
            lock (Lock)
            {
                if (dbs.ContainsKey(name)) throw new SqlError(1801, "Database '" + name + "' already exists. Choose a different database name.");
                using (var c = Open(MasterPath))
                {
                    if (id == 0) id = Math.Max(5, Convert.ToInt32(Scalar(c, "SELECT IFNULL(MAX(id), 4) + 1 FROM __databases")));
                    string created = Now();
                    Exec(c, "INSERT INTO __databases(id, name, path, logpath, created) VALUES(@p0, @p1, @p2, @p3, @p4)", id, name, path, log, created);
                    var d = new DbInfo { Id = id, Name = name, Path = path, LogPath = log, Created = created };
                    dbs[name] = d;
                    return d;
                }
            }
        }

        public void Unregister(string name, bool deleteFiles)
        {
            lock (Lock)
            {
                // Here the system databases (ids 1 to 4) give error 3701, while SQL Server uses a
                // message of its own saying a system database cannot be dropped.
                if (!dbs.TryGetValue(name, out var d) || d.Id <= 4) throw new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
                using (var c = Open(MasterPath)) Exec(c, "DELETE FROM __databases WHERE name = @p0", name);
                dbs.Remove(name);
                if (deleteFiles)
                {
                    foreach (var f in new[] { d.Path, d.Path + "-wal", d.Path + "-shm", d.LogPath })
                        try { if (f != null && File.Exists(f)) File.Delete(f); } catch (Exception) { }
                }
            }
        }

        // ---------------- logins ----------------

        public bool CheckLogin(string user, string password)
        {
            // Passwords are kept and compared as plain text, whereas SQL Server stores only a
            // salted hash. The sa password is the command-line value and SetPassword refuses it,
            // while SQL Server lets ALTER LOGIN change it.
            if (string.Equals(user, "sa", StringComparison.OrdinalIgnoreCase)) return password == SaPassword;
            lock (Lock)
                using (var c = Open(MasterPath))
                {
                    var p = Scalar(c, "SELECT password FROM __logins WHERE name = @p0", user);
                    return p != null && (string)p == password;
                }
        }

        public bool LoginExists(string name)
        {
            if (string.Equals(name, "sa", StringComparison.OrdinalIgnoreCase)) return true;
            lock (Lock) using (var c = Open(MasterPath)) return Scalar(c, "SELECT 1 FROM __logins WHERE name = @p0", name) != null;
        }

        public void CreateLogin(string name, string password, string defaultDb)
        {
            lock (Lock)
                using (var c = Open(MasterPath))
                {
                    if (LoginExists(name)) throw new SqlError(15025, "The server principal '" + name + "' already exists.");
                    Exec(c, "INSERT INTO __logins(name, password, default_db, created) VALUES(@p0, @p1, @p2, @p3)", name, password, defaultDb ?? "master", Now());
                }
        }

        public void SetPassword(string name, string password)
        {
            lock (Lock)
                using (var c = Open(MasterPath))
                {
                    if (!LoginExists(name) || name.Equals("sa", StringComparison.OrdinalIgnoreCase))
                        throw new SqlError(15151, "Cannot alter the login '" + name + "', because it does not exist or you do not have permission.");
                    Exec(c, "UPDATE __logins SET password = @p1 WHERE name = @p0", name, password);
                }
        }

        public void DropLogin(string name)
        {
            lock (Lock)
                using (var c = Open(MasterPath))
                {
                    if (Scalar(c, "SELECT 1 FROM __logins WHERE name = @p0", name) == null)
                        throw new SqlError(15151, "Cannot drop the login '" + name + "', because it does not exist or you do not have permission.");
                    Exec(c, "DELETE FROM __logins WHERE name = @p0", name);
                    Exec(c, "DELETE FROM __srvroles WHERE login = @p0", name);
                }
        }

        public void AddServerRole(string login, string role)
        {
            lock (Lock)
                using (var c = Open(MasterPath))
                {
                    if (!LoginExists(login)) throw new SqlError(15007, "'" + login + "' is not a valid login or you do not have permission.");
                    // Any role name is stored without checking that such a server role exists,
                    // which SQL Server does check.
                    Exec(c, "INSERT OR IGNORE INTO __srvroles(login, role) VALUES(@p0, @p1)", login, role);
                }
        }
    }
}
