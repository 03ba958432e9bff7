// Stands in for SMO's SmoApplication (EnumAvailableSqlServers through the SQL Browser request on
// UDP 1434) and Microsoft.SqlServer.Management.Smo.RegisteredServers (the servers registered in the
// management studio's RegSrvr.xml of the current user).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace Microsoft.SqlServer.Management.Smo
{
	public static class SmoApplication
	{
		/// <summary>
		/// Asks the SQL Browser services for their instances (broadcast on the network, or only the
		/// local machine with localOnly) and lists the replies: Name, Server, Instance, IsClustered,
		/// Version, IsLocal.
		/// </summary>
		public static DataTable EnumAvailableSqlServers(bool localOnly)
		{
			DataTable dt = new DataTable("SqlServers");
			dt.Columns.Add("Name", typeof(string));
			dt.Columns.Add("Server", typeof(string));
			dt.Columns.Add("Instance", typeof(string));
			dt.Columns.Add("IsClustered", typeof(bool));
			dt.Columns.Add("Version", typeof(string));
			dt.Columns.Add("IsLocal", typeof(bool));

			using (UdpClient udp = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
			{
				udp.EnableBroadcast = true;
				// CLNT_BCAST_EX (0x02) asks every browser; CLNT_UCAST_EX (0x03) one machine.
				udp.Send(new byte[] { 0x03 }, 1, new IPEndPoint(IPAddress.Loopback, 1434));
				if (!localOnly)
				{
					try { udp.Send(new byte[] { 0x02 }, 1, new IPEndPoint(IPAddress.Broadcast, 1434)); }
					catch (SocketException) { }
				}
				DateTime until = DateTime.Now.AddMilliseconds(localOnly ? 1000 : 2000);
				IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
				while (true)
				{
					int left = (int)(until - DateTime.Now).TotalMilliseconds;
					if (left <= 0) break;
					udp.Client.ReceiveTimeout = left;
					byte[] reply;
					try { reply = udp.Receive(ref from); }
					catch (SocketException) { break; }
					// SVR_RESP: 0x05, length (2 bytes), then "ServerName;X;InstanceName;Y;...;;" per instance.
					if (reply.Length < 3 || reply[0] != 0x05) continue;
					string text = Encoding.ASCII.GetString(reply, 3, reply.Length - 3);
					foreach (string inst in text.Split(new string[] { ";;" }, StringSplitOptions.RemoveEmptyEntries))
					{
						string[] kv = inst.Split(';');
						Dictionary<string, string> v = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
						for (int i = 0; i + 1 < kv.Length; i += 2) v[kv[i]] = kv[i + 1];
						string server, instance, clustered, version;
						v.TryGetValue("ServerName", out server);
						v.TryGetValue("InstanceName", out instance);
						v.TryGetValue("IsClustered", out clustered);
						v.TryGetValue("Version", out version);
						if (string.IsNullOrEmpty(server)) continue;
						string name = string.IsNullOrEmpty(instance) || instance.Equals("MSSQLSERVER", StringComparison.OrdinalIgnoreCase)
							? server : server + "\\" + instance;
						if (dt.Select("Name = '" + name.Replace("'", "''") + "'").Length > 0) continue;
						dt.Rows.Add(name, server, instance == "MSSQLSERVER" ? "" : instance, clustered == "Yes", version,
							server.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase));
					}
				}
			}
			return dt;
		}

		public static RegisteredServers.SqlServerRegistrations SqlServerRegistrations
		{
			get { return new RegisteredServers.SqlServerRegistrations(); }
		}
	}
}

namespace Microsoft.SqlServer.Management.Smo.RegisteredServers
{
	public class RegisteredServer
	{
		public RegisteredServer(string name) { Name = name; }
		public string Name { get; private set; }
	}

	public class SqlServerRegistrations
	{
		/// <summary>The servers named in the user's RegSrvr.xml, or an empty array when there is none.</summary>
		public RegisteredServer[] EnumRegisteredServers()
		{
			List<RegisteredServer> list = new List<RegisteredServer>();
			string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft" + Path.DirectorySeparatorChar + "Microsoft SQL Server");
			if (!Directory.Exists(root)) return list.ToArray();
			foreach (string file in Directory.GetFiles(root, "RegSrvr.xml", SearchOption.AllDirectories))
			{
				XmlDocument doc = new XmlDocument();
				try { doc.Load(file); }
				catch (XmlException) { continue; }
				foreach (XmlNode n in doc.GetElementsByTagName("ServerName"))
				{
					string name = n.InnerText.Trim();
					if (name.Length > 0 && !list.Exists(r => r.Name.Equals(name, StringComparison.OrdinalIgnoreCase)))
						list.Add(new RegisteredServer(name));
				}
			}
			return list.ToArray();
		}
	}
}
