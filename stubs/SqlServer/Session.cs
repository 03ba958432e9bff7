// Stands in for one SQL Server connection (SPID): the TDS login and the request loop (SQL batch,
// RPC, transaction manager requests, attention), answering with TDS tokens.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn
{
    partial class Session
    {
        readonly Server srv;
        readonly TcpClient client;
        TdsStream tds;
        public int Spid;
        public string Login = "";
        public string CurrentDb = "master";
        public TokenWriter Out = new TokenWriter();
        uint tdsVersion = 0x74000004;
        long tranDescriptor;
        int procDepth;

        public Session(Server srv, TcpClient client) { this.srv = srv; this.client = client; }

        public void Run()
        {
            // SPIDs count up from 51 and are never reused, whereas SQL Server hands out freed
            // session ids again.
            lock (srv.Lock) { Spid = srv.NextSpid++; srv.Sessions[Spid] = this; }
            try
            {
                tds = new TdsStream(client.GetStream());
                if (!Handshake()) return;
                while (true)
                {
                    byte type = tds.ReadMessage(out var data);
                    Out = new TokenWriter();
                    if ((tds.FirstStatus & 0x18) != 0 && type != 6) ResetSession((tds.FirstStatus & 0x08) != 0);
                    switch (type)
                    {
                        case 1: OnBatch(data); break;
                        case 3: OnRpc(data); break;
                        case 14: OnTransactionManager(data); break;
                        case 6: Out.Done(0xFD, 0x20, 0, 0); break;
                        default: SendError(new SqlError(4002, "The incoming tabular data stream (TDS) protocol stream is incorrect.")); Out.Done(0xFD, 2, 0, 0); break;
                    }
                    tds.WriteMessage(4, Out.ToArray());
                }
            }
            catch (EndOfStreamException) { }
            catch (IOException) { }
            catch (ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine("session " + Spid + ": " + ex); }
            finally
            {
                lock (srv.Lock) srv.Sessions.Remove(Spid);
                try { CloseDb(); } catch (Exception) { }
                client.Close();
            }
        }

        string loginDb = "master";

        /// <summary>sp_reset_connection, as a pooled connection is taken again.</summary>
        void ResetSession(bool endTran)
        {
            if (endTran && TranCount > 0) { try { Sql("ROLLBACK"); } catch (Exception) { } TranCount = 0; TxLocked.Clear(); }
            CurrentDb = srv.GetDb(loginDb)?.Name ?? "master";
            NoCount = false;
            ResetState();
            Out.EnvChangeBin(18, new byte[0], new byte[0]);
        }

        /// <summary>Ends this connection from another one (ALTER DATABASE ... WITH ROLLBACK IMMEDIATE).</summary>
        public void Kill()
        {
            lock (srv.Lock) srv.Sessions.Remove(Spid);
            try { client.Client.Shutdown(System.Net.Sockets.SocketShutdown.Both); } catch (Exception) { }
            try { client.Close(); } catch (Exception) { }
        }

        // ---------------- login ----------------

        bool Handshake()
        {
            byte type = tds.ReadMessage(out var data);
            // The client's PRELOGIN options are not read, and encryption is refused whatever the
            // client asks, whereas SQL Server negotiates TLS at least for the login packet.
            if (type == 0x12)
            {
                // PRELOGIN answer: version, no encryption, instance ok, no MARS.
                var opts = new List<(byte, byte[])>
                {
                    (0, new byte[] { 16, 0, 0x03, 0xE8, 0, 0 }),
                    (1, new byte[] { 2 }),
                    (2, new byte[] { 0 }),
                    (3, new byte[0]),
                    (4, new byte[] { 0 }),
                };
                var ms = new MemoryStream();
                int off = opts.Count * 5 + 1;
                foreach (var (tok, d) in opts)
                {
                    ms.WriteByte(tok); ms.WriteByte((byte)(off >> 8)); ms.WriteByte((byte)off);
                    ms.WriteByte((byte)(d.Length >> 8)); ms.WriteByte((byte)d.Length);
                    off += d.Length;
                }
                ms.WriteByte(0xFF);
                foreach (var (_, d) in opts) ms.Write(d, 0, d.Length);
                tds.WriteMessage(4, ms.ToArray());
                type = tds.ReadMessage(out data);
            }
            if (type != 0x10) return false;
            var r = new TdsReader(data);
            r.Pos = 4;
            tdsVersion = r.UInt();
            int packetSize = r.Int();
            string Field(int at)
            {
                int o = BitConverter.ToUInt16(data, at), l = BitConverter.ToUInt16(data, at + 2);
                return Encoding.Unicode.GetString(data, o, l * 2);
            }
            string user = Field(40);
            int po = BitConverter.ToUInt16(data, 44), pl = BitConverter.ToUInt16(data, 46);
            var pw = new byte[pl * 2];
            for (int i = 0; i < pw.Length; i++)
            {
                byte b = (byte)(data[po + i] ^ 0xA5);
                pw[i] = (byte)((b >> 4) | ((b & 0x0F) << 4));
            }
            string password = Encoding.Unicode.GetString(pw);
            string database = Field(68);
            bool integrated = (data[25] & 0x80) != 0;
            if (packetSize >= 512 && packetSize <= 32767) tds.PacketSize = packetSize;
            else if (packetSize > 32767) tds.PacketSize = 32767;

            bool windows = user.Contains("\\");
            if (integrated || !(windows ? CheckWindowsLogin(user, password) : srv.CheckLogin(user, password)))
            {
                string who = integrated ? "" : user;
                Out.Error(false, 18456, 1, 14, "Login failed for user '" + who + "'.", Environment.MachineName, "", 1);
                Out.Done(0xFD, 2, 0, 0);
                tds.WriteMessage(4, Out.ToArray());
                return false;
            }
            Login = user;
            string db = string.IsNullOrEmpty(database) ? "master" : database;
            var dbi = srv.GetDb(db);
            if (dbi == null)
            {
                Out.Error(false, 4060, 1, 11, "Cannot open database \"" + db + "\" requested by the login. The login failed.", Environment.MachineName, "", 1);
                Out.Error(false, 18456, 1, 14, "Login failed for user '" + user + "'.", Environment.MachineName, "", 1);
                Out.Done(0xFD, 2, 0, 0);
                tds.WriteMessage(4, Out.ToArray());
                return false;
            }
            OpenDb();
            UseDb(dbi.Name, false);
            loginDb = dbi.Name;
            Out.EnvChange(1, dbi.Name, "master");
            Out.Error(true, 5701, 2, 0, "Changed database context to '" + dbi.Name + "'.", Environment.MachineName, "", 1);
            Out.EnvChangeBin(7, SqlType.Collation, new byte[0]);
            Out.EnvChange(2, "us_english", "");
            Out.Error(true, 5703, 1, 0, "Changed language setting to us_english.", Environment.MachineName, "", 1);
            var ack = new TokenWriter();
            ack.Byte(1);
            uint v = tdsVersion >= 0x74000004 || tdsVersion < 0x70000000 ? 0x74000004 : tdsVersion;
            ack.Byte((byte)(v >> 24)); ack.Byte((byte)(v >> 16)); ack.Byte((byte)(v >> 8)); ack.Byte((byte)v);
            ack.BVarChar("Microsoft SQL Server");
            // The server version sent in LOGINACK is a fixed value, 16.0.1000.
            ack.Byte(16); ack.Byte(0); ack.Byte(0x03); ack.Byte(0xE8);
            var ab = ack.ToArray();
            Out.Byte(0xAD); Out.UShort(ab.Length); Out.Bytes(ab);
            Out.EnvChange(4, tds.PacketSize.ToString(), tds.PacketSize.ToString());
            Out.Done(0xFD, 0, 0, 0);
            tds.WriteMessage(4, Out.ToArray());
            return true;
        }

        /// <summary>
        /// A Windows login (MACHINE\\user, no password) as SQL Server trusts the operating system for it: only
        /// from loopback, only when the client's socket belongs to that OS user on this machine, and only for the
        /// machine's administrators (root or the account the server runs as), who are sysadmin.
        /// </summary>
        bool CheckWindowsLogin(string user, string password)
        {
            try
            {
                if (!string.IsNullOrEmpty(password)) return false;
                var parts = user.Split(new[] { '\\' }, 2);
                if (!parts[0].Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)) return false;
                var remote = (System.Net.IPEndPoint)client.Client.RemoteEndPoint;
                var local = (System.Net.IPEndPoint)client.Client.LocalEndPoint;
                var ra = remote.Address.IsIPv4MappedToIPv6 ? remote.Address.MapToIPv4() : remote.Address;
                if (!System.Net.IPAddress.IsLoopback(ra)) return false;
                int uid = -1;
                foreach (var f in new[] { "/proc/net/tcp", "/proc/net/tcp6" })
                {
                    if (!File.Exists(f)) continue;
                    foreach (var line in File.ReadAllLines(f))
                    {
                        var cols = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (cols.Length < 8 || !cols[1].Contains(":")) continue;
                        int lp = Convert.ToInt32(cols[1].Substring(cols[1].LastIndexOf(':') + 1), 16);
                        int rp = Convert.ToInt32(cols[2].Substring(cols[2].LastIndexOf(':') + 1), 16);
                        if (lp == remote.Port && rp == local.Port) { uid = int.Parse(cols[7]); break; }
                    }
                    if (uid >= 0) break;
                }
                if (uid < 0) return false;
                string name = null;
                foreach (var line in File.ReadAllLines("/etc/passwd"))
                {
                    var f = line.Split(':');
                    if (f.Length > 2 && f[2] == uid.ToString()) { name = f[0]; break; }
                }
                if (name == null || !name.Equals(parts[1], StringComparison.OrdinalIgnoreCase)) return false;
                int own = -1;
                foreach (var line in File.ReadAllLines("/proc/self/status"))
                    if (line.StartsWith("Uid:")) { own = int.Parse(line.Split(new[] { '\t', ' ' }, StringSplitOptions.RemoveEmptyEntries)[1]); break; }
                return uid == 0 || uid == own;
            }
            catch (Exception) { return false; }
        }

        // ---------------- requests ----------------

        static int SkipAllHeaders(byte[] data)
        {
            if (data.Length < 4) return 0;
            int total = BitConverter.ToInt32(data, 0);
            if (total >= 4 && total <= data.Length && total < 1024) return total;
            return 0;
        }

        void OnBatch(byte[] data)
        {
            int off = SkipAllHeaders(data);
            string sql = Encoding.Unicode.GetString(data, off, data.Length - off);
            if (srv.Trace) Console.Error.WriteLine("[" + Spid + "] batch: " + sql);
            bool failed = false;
            HadError = false;
            try { ExecText(sql, new Scope(), false); failed = HadError; }
            catch (SqlError e) { SendError(e); failed = true; }
            catch (ReturnSignal) { }
            catch (Exception e) { SendError(Wrap(e)); failed = true; }
            Out.Done(0xFD, failed ? 2 : 0, 0, 0);
        }

        public static SqlError Wrap(Exception e)
        {
            if (e is SqlError se) return se;
            if (e is SqliteException sq)
            {
                string m = sq.Message;
                var mu = System.Text.RegularExpressions.Regex.Match(m, "UNIQUE constraint failed: ([^.']+)\\.([^',]+)");
                // Every unique violation becomes 2627 with a PK_ name made from the table, whereas
                // SQL Server gives 2601 for a unique index and names the real UNIQUE KEY or
                // PRIMARY KEY constraint.
                if (mu.Success)
                    return new SqlError(2627, "Violation of PRIMARY KEY constraint 'PK_" + mu.Groups[1].Value + "'. Cannot insert duplicate key in object 'dbo." + mu.Groups[1].Value + "'.", 14);
                if (m.Contains("UNIQUE constraint failed") || m.Contains("PRIMARY KEY"))
                    return new SqlError(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key.", 14);
                var mn = System.Text.RegularExpressions.Regex.Match(m, "NOT NULL constraint failed: ([^.']+)\\.([^']+)");
                if (mn.Success)
                    return new SqlError(515, "Cannot insert the value NULL into column '" + mn.Groups[2].Value + "', table 'dbo." + mn.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
                if (m.Contains("NOT NULL constraint failed"))
                    return new SqlError(515, "Cannot insert the value NULL into column. (" + m + ")");
                var mt = System.Text.RegularExpressions.Regex.Match(m, "no such table: (?:[^.']*\\.)?([^']*)'");
                if (mt.Success)
                    return new SqlError(208, "Invalid object name '" + mt.Groups[1].Value + "'.");
                var mc = System.Text.RegularExpressions.Regex.Match(m, "no such column: (?:[^.']*\\.)?([^']*)'");
                if (mc.Success)
                    return new SqlError(207, "Invalid column name '" + mc.Groups[1].Value.Replace("\"", "").Split(new[] { " - " }, StringSplitOptions.None)[0] + "'.");
                var mf = System.Text.RegularExpressions.Regex.Match(m, "SQLite Error \\d+: '(.*)'\\.?$", System.Text.RegularExpressions.RegexOptions.Singleline);
                if (mf.Success) m = mf.Groups[1].Value;
                if (m.StartsWith("Divide by zero")) return new SqlError(8134, m);
                if (m.StartsWith("Conversion failed when converting date")) return new SqlError(241, m);
                if (m.StartsWith("Conversion failed")) return new SqlError(245, m);
                if (m.StartsWith("Error converting")) return new SqlError(8114, m);
                // SQLite errors not matched above keep SQLite's wording under number 50000, unlike
                // SQL Server's own numbered messages.
                return new SqlError(50000, m);
            }
            return new SqlError(50000, e.GetType().Name + ": " + e.Message);
        }

        public void SendError(SqlError e)
        {
            if (srv.Trace) Console.Error.WriteLine("[" + Spid + "] error " + e.Number + ": " + e.Message);
            Out.Error(false, e.Number, e.State, e.Class, e.Message, Environment.MachineName, "", 1);
        }

        public void SendInfo(string msg, int number = 0)
        {
            Out.Error(true, number, 1, 0, msg, Environment.MachineName, "", 1);
        }

        class RpcParam { public string Name; public bool Output; public SqlType Type; public object Value; }

        void OnRpc(byte[] data)
        {
            var r = new TdsReader(data, SkipAllHeaders(data));
            while (!r.Eof)
            {
                string name;
                int nl = r.UShort();
                if (nl == 0xFFFF)
                {
                    int id = r.UShort();
                    name = id switch { 10 => "sp_executesql", 11 => "sp_prepare", 12 => "sp_execute", 13 => "sp_prepexec", 15 => "sp_unprepare", _ => "sp_proc" + id };
                }
                else name = r.Unicode(nl);
                r.UShort(); // option flags
                var ps = new List<RpcParam>();
                while (!r.Eof && r.B[r.Pos] != 0xFF && r.B[r.Pos] != 0x80)
                {
                    var p = new RpcParam();
                    p.Name = r.BVarChar();
                    byte status = r.Byte();
                    p.Output = (status & 1) != 0;
                    p.Type = SqlType.ReadTypeInfo(r, out var tt, out var ml, out var enc);
                    p.Value = SqlType.ReadValue(r, p.Type, tt, ml, enc);
                    ps.Add(p);
                }
                if (!r.Eof) r.Byte();
                if (srv.Trace) Console.Error.WriteLine("[" + Spid + "] rpc " + name + "(" + string.Join(", ", ps.ConvertAll(p => p.Name + "=" + SqlType.ToText(p.Value))) + ")");
                RunRpc(name, ps);
            }
        }

        void RunRpc(string name, List<RpcParam> ps)
        {
            bool failed = false;
            int status = 0;
            var args = new List<ExecArg>();
            foreach (var p in ps)
                args.Add(new ExecArg { Name = string.IsNullOrEmpty(p.Name) ? null : p.Name, Value = p.Value, Type = p.Type, Output = p.Output });
            procDepth++;
            try
            {
                status = CallProcedure(name, args, new Scope());
            }
            catch (SqlError e) { SendError(e); failed = true; }
            catch (Exception e) { SendError(Wrap(e)); failed = true; }
            finally { procDepth--; }
            if (!failed)
            {
                Out.Byte(0x79); Out.Int(status);
                int ord = 0;
                foreach (var a in args)
                {
                    ord++;
                    if (!a.Output) continue;
                    var t = (a.Type ?? SqlType.NVarCharMax).Wire();
                    Out.Byte(0xAC); Out.UShort(ord - 1); Out.BVarChar(a.Name ?? ""); Out.Byte(1);
                    Out.UInt(0); Out.UShort(1);
                    t.WriteTypeInfo(Out);
                    t.WriteValue(Out, a.Value);
                }
            }
            Out.Done(0xFE, failed ? 2 : 0, 0xE0, 0);
        }

        void OnTransactionManager(byte[] data)
        {
            var r = new TdsReader(data, SkipAllHeaders(data));
            int req = r.UShort();
            try
            {
                // The isolation level and name in TM_BEGIN_XACT and the savepoint name in
                // TM_ROLLBACK_XACT are not read, so a rollback always ends the whole transaction,
                // unlike SQL Server.
                switch (req)
                {
                    case 5: BeginTran(); break;
                    case 7: CommitTran(true); break;
                    case 8: RollbackTran(); break;
                    // TM_SAVE_XACT (9) is accepted but sets no savepoint, request 0 sends no DTC
                    // address, and promotion (6) gives error 8509.
                    case 9: break;
                    case 0: // get DTC address
                        Out.Done(0xFD, 0, 0, 0); return;
                    default: throw new SqlError(8509, "Transaction manager request " + req + " is not supported.");
                }
                Out.Done(0xFD, 0, 0, 0);
            }
            catch (Exception e) { SendError(Wrap(e)); Out.Done(0xFD, 2, 0, 0); }
        }

        // ---------------- transactions ----------------

        public int TranCount;

        public void BeginTran()
        {
            if (TranCount == 0)
            {
                Sql("BEGIN");
                TxLocked.Clear();
                tranDescriptor = ((long)Spid << 32) | (uint)Environment.TickCount;
                if (tranDescriptor == 0) tranDescriptor = 1;
                Out.EnvChangeBin(8, BitConverter.GetBytes(tranDescriptor), new byte[0]);
            }
            TranCount++;
            if (TranCount == 1) Schema(null);
        }

        public void CommitTran(bool all = false)
        {
            if (TranCount == 0) throw new SqlError(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = all ? 0 : TranCount - 1;
            if (TranCount == 0)
            {
                TxLocked.Clear();
                Sql("COMMIT");
                Out.EnvChangeBin(9, new byte[0], BitConverter.GetBytes(tranDescriptor));
            }
        }

        public void RollbackTran()
        {
            if (TranCount == 0) throw new SqlError(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = 0;
            TxLocked.Clear();
            Sql("ROLLBACK");
            Out.EnvChangeBin(10, new byte[0], BitConverter.GetBytes(tranDescriptor));
        }
    }
}
