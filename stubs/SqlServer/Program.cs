// Stands in for Microsoft SQL Server (the server program and its SQL Browser service): listens on
// loopback for TDS clients and answers the SQL Browser instance request on UDP 1434.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace SqlServerStandIn
{
    class Program
    {
        static int Main(string[] args)
        {
            int port = 1433;
            string data = Path.Combine(Environment.CurrentDirectory, "sqldata");
            string saPassword = "";
            string instance = "SQLEXPRESS";
            bool verbose = Environment.GetEnvironmentVariable("SQLSTANDIN_TRACE") == "1";
            bool browser = true;
            for (int i = 0; i < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--data": data = args[++i]; break;
                    case "--sa-password": saPassword = args[++i]; break;
                    case "--instance": instance = args[++i]; break;
                    case "--trace": verbose = true; break;
                    case "--no-browser": browser = false; break;
                    default:
                        Console.Error.WriteLine("usage: SqlServer [--port N] [--data DIR] [--sa-password P] [--instance NAME] [--no-browser] [--trace]");
                        return 2;
                }
            }
            var server = new Server(Path.GetFullPath(data), saPassword) { Trace = verbose };
            var listeners = new List<TcpListener>();
            // Binds only the loopback addresses, unlike SQL Server, which listens on the addresses
            // its network configuration names.
            var l4 = new TcpListener(IPAddress.Loopback, port);
            l4.Start();
            listeners.Add(l4);
            try { var l6 = new TcpListener(IPAddress.IPv6Loopback, port); l6.Start(); listeners.Add(l6); } catch (Exception) { }
            foreach (var l in listeners)
            {
                var ll = l;
                new Thread(() => AcceptLoop(ll, server)) { IsBackground = true }.Start();
            }
            if (browser) StartBrowser(port, instance);
            Console.WriteLine("SqlServer stand-in ready on 127.0.0.1:" + port + " (instance " + instance + ", data " + server.DataDir + ")");
            Console.Out.Flush();
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        static void AcceptLoop(TcpListener l, Server server)
        {
            while (true)
            {
                TcpClient c;
                try { c = l.AcceptTcpClient(); } catch (Exception) { return; }
                c.NoDelay = true;
                new Thread(() => new Session(server, c).Run()) { IsBackground = true }.Start();
            }
        }

        /// <summary>SQL Browser (SSRP): answers CLNT_UCAST_INST / CLNT_BCAST_EX with the TCP port.</summary>
        static void StartBrowser(int port, string instance)
        {
            foreach (var addr in new[] { IPAddress.Loopback, IPAddress.IPv6Loopback })
            {
                UdpClient udp;
                try { udp = new UdpClient(new IPEndPoint(addr, 1434)); }
                catch (Exception ex)
                {
                    if (addr.Equals(IPAddress.Loopback)) Console.Error.WriteLine("SQL Browser not started on UDP 1434: " + ex.Message);
                    continue;
                }
                new Thread(() =>
                {
                    while (true)
                    {
                        try
                        {
                            var ep = new IPEndPoint(IPAddress.Any, 0);
                            if (addr.AddressFamily == AddressFamily.InterNetworkV6) ep = new IPEndPoint(IPAddress.IPv6Any, 0);
                            var req = udp.Receive(ref ep);
                            if (req.Length == 0) continue;
                            string asked = req.Length > 1 ? Encoding.ASCII.GetString(req, 1, req.Length - 1).TrimEnd('\0') : "";
                            // Request types 2, 3 and 4 all get this single instance with a fixed
                            // version string and no DAC port. The real SQL Browser lists every
                            // installed instance with its real version and also answers the DAC
                            // request (15), which is dropped here.
                            if ((req[0] == 4 && !asked.Equals(instance, StringComparison.OrdinalIgnoreCase)) || (req[0] != 4 && req[0] != 2 && req[0] != 3))
                                continue;
                            // It listens on loopback only, so it names itself by the loopback name.
                            string info = "ServerName;localhost;InstanceName;" + instance +
                                ";IsClustered;No;Version;16.0.1000.6;tcp;" + port + ";;";
                            var body = Encoding.ASCII.GetBytes(info);
                            var resp = new byte[body.Length + 3];
                            resp[0] = 5; resp[1] = (byte)body.Length; resp[2] = (byte)(body.Length >> 8);
                            Buffer.BlockCopy(body, 0, resp, 3, body.Length);
                            udp.Send(resp, resp.Length, ep);
                        }
                        catch (Exception) { }
                    }
                }) { IsBackground = true }.Start();
            }
        }
    }
}
