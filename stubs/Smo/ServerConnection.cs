// Stands in for SMO's Microsoft.SqlServer.Management.Common (ServerConnection, SqlConnectionInfo and the
// message/exception types): the work is done through System.Data.SqlClient against the SQL Server.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Security;
using System.Text.RegularExpressions;

namespace Microsoft.SqlServer.Management.Common
{
	/// <summary>
	/// One SqlConnection, opened by Connect and guarded by a single lock, carries every query, and
	/// each command first switches it to the requested database. ExecuteNonQuery splits a script on
	/// GO lines and runs the batches in order. Query binds name/value pairs as parameters and
	/// returns the first result set.
	/// </summary>
	public enum NetworkProtocol { NotSpecified, TcpIp, NamedPipes, SharedMemory }

	[Flags]
	public enum ExecutionTypes { Default = 0, NoCommands = 1, ContinueOnError = 2, NoExec = 4, ParseOnly = 8, QuotedIdentifierOn = 16 }

	public class ServerMessageEventArgs : EventArgs
	{
		public ServerMessageEventArgs(SqlError sqlError) { Error = sqlError; }
		public SqlError Error { get; private set; }
	}

	public delegate void ServerMessageEventHandler(object sender, ServerMessageEventArgs e);

	public class ConnectionException : Exception
	{
		public ConnectionException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class ConnectionFailureException : ConnectionException
	{
		public ConnectionFailureException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class ExecutionFailureException : ConnectionException
	{
		public ExecutionFailureException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class SqlConnectionInfo
	{
		public SqlConnectionInfo() { UseIntegratedSecurity = true; }
		public SqlConnectionInfo(string serverName) : this() { ServerName = serverName; }
		public SqlConnectionInfo(string serverName, string userName, string password)
		{
			ServerName = serverName; UserName = userName; Password = password;
		}
		public string ServerName { get; set; }
		public string UserName { get; set; }
		public string Password { get; set; }
		public bool UseIntegratedSecurity { get; set; }
		public string DatabaseName { get; set; }
	}

	/// <summary>One connection to a server, opened on first use and kept until Disconnect.</summary>
	public class ServerConnection
	{
		private SqlConnection conn;
		private readonly object sync = new object();

		public ServerConnection() { LoginSecure = true; StatementTimeout = 600; ConnectTimeout = 15; }
		public ServerConnection(string serverInstance) : this() { ServerInstance = serverInstance; }
		public ServerConnection(string serverInstance, string userName, string password) : this(serverInstance)
		{
			LoginSecure = false; Login = userName; Password = password;
		}
		public ServerConnection(string serverInstance, string userName, SecureString password)
			: this(serverInstance, userName, Unsecure(password)) { }
		public ServerConnection(SqlConnectionInfo sci) : this(sci.ServerName)
		{
			LoginSecure = sci.UseIntegratedSecurity;
			Login = sci.UserName; Password = sci.Password; DatabaseName = sci.DatabaseName;
		}

		public string ServerInstance { get; set; }
		public bool LoginSecure { get; set; }
		public string Login { get; set; }
		public string Password { get; set; }
		public string DatabaseName { get; set; }
		public NetworkProtocol NetworkProtocol { get; set; }
		public int StatementTimeout { get; set; }
		public int ConnectTimeout { get; set; }

		public string ConnectionString
		{
			get
			{
				SqlConnectionStringBuilder b = new SqlConnectionStringBuilder();
				string ds = string.IsNullOrEmpty(ServerInstance) ? "(local)" : ServerInstance;
				if (NetworkProtocol == NetworkProtocol.TcpIp && !ds.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase)) ds = "tcp:" + ds;
				else if (NetworkProtocol == NetworkProtocol.NamedPipes && !ds.StartsWith("np:", StringComparison.OrdinalIgnoreCase)) ds = "np:" + ds;
				b.DataSource = ds;
				if (LoginSecure && Environment.OSVersion.Platform != PlatformID.Win32NT)
				{
					// No SSPI under Mono here: the Windows login is sent by name without a password, and
					// the server accepts it only from the OS user of that name on the same machine.
					b.UserID = Environment.UserDomainName + "\\" + Environment.UserName;
					b.Password = "";
				}
				else if (LoginSecure) b.IntegratedSecurity = true;
				else { b.UserID = Login ?? ""; b.Password = Password ?? ""; }
				if (!string.IsNullOrEmpty(DatabaseName)) b.InitialCatalog = DatabaseName;
				b.ConnectTimeout = ConnectTimeout;
				b.Pooling = false;
				return b.ConnectionString;
			}
		}

		public bool IsOpen { get { return conn != null && conn.State == ConnectionState.Open; } }

		public SqlConnection SqlConnectionObject
		{
			get { if (conn == null) conn = new SqlConnection(ConnectionString); return conn; }
		}

		public void Connect()
		{
			lock (sync)
			{
				if (IsOpen) return;
				try { SqlConnectionObject.Open(); }
				catch (Exception ex)
				{
					conn = null;
					throw new ConnectionFailureException("Failed to connect to server " + ServerInstance + ".", ex);
				}
			}
		}

		public void Disconnect()
		{
			lock (sync)
			{
				if (conn != null) { conn.Close(); conn = null; }
			}
		}

		/// <summary>
		/// Returns the instance name as it was given, not the name the server reports for itself as
		/// in SMO.
		/// </summary>
		public string TrueName { get { return ServerInstance; } }

		/// <summary>Splits a script into batches on lines holding only GO (optionally "GO n").</summary>
		internal static List<string> SplitBatches(string script)
		{
			List<string> batches = new List<string>();
			string[] lines = Regex.Split(script ?? "", "\r\n|\n|\r");
			System.Text.StringBuilder cur = new System.Text.StringBuilder();
			Regex go = new Regex(@"^\s*GO\s*(\d*)\s*(--.*)?$", RegexOptions.IgnoreCase);
			foreach (string line in lines)
			{
				Match m = go.Match(line);
				if (m.Success)
				{
					int n = m.Groups[1].Value.Length > 0 ? int.Parse(m.Groups[1].Value) : 1;
					if (cur.ToString().Trim().Length > 0)
						for (int i = 0; i < n; i++) batches.Add(cur.ToString());
					cur.Length = 0;
				}
				else cur.Append(line).Append("\r\n");
			}
			if (cur.ToString().Trim().Length > 0) batches.Add(cur.ToString());
			return batches;
		}

		internal SqlCommand NewCommand(string database, string sql)
		{
			Connect();
			if (!string.IsNullOrEmpty(database) && !string.Equals(conn.Database, database, StringComparison.OrdinalIgnoreCase))
				conn.ChangeDatabase(database);
			SqlCommand cmd = new SqlCommand(sql, conn);
			cmd.CommandTimeout = StatementTimeout;
			return cmd;
		}

		/// <summary>Runs each GO batch of the script in the given database.</summary>
		public void ExecuteNonQuery(string database, string sqlCommand, ExecutionTypes executionType)
		{
			lock (sync)
			{
				// The database is chosen once; a USE in the script then holds for the batches after it.
				bool first = true;
				foreach (string batch in SplitBatches(sqlCommand))
				{
					try
					{
						using (SqlCommand cmd = NewCommand(first ? database : null, batch)) cmd.ExecuteNonQuery();
						first = false;
					}
					catch (SqlException ex)
					{
						first = false;
						// Of the execution flags only ContinueOnError is read; NoExec, ParseOnly
						// and QuotedIdentifierOn have no effect here, unlike SMO.
						if ((executionType & ExecutionTypes.ContinueOnError) == 0)
							throw new ExecutionFailureException("An exception occurred while executing a Transact-SQL statement or batch.", ex);
					}
				}
			}
		}

		public DataSet ExecuteWithResults(string database, string sqlCommand)
		{
			lock (sync)
			{
				try
				{
					DataSet ds = new DataSet();
					using (SqlCommand cmd = NewCommand(database, sqlCommand))
					using (SqlDataAdapter da = new SqlDataAdapter(cmd))
						da.Fill(ds);
					return ds;
				}
				catch (SqlException ex)
				{
					throw new ExecutionFailureException("An exception occurred while executing a Transact-SQL statement or batch.", ex);
				}
			}
		}

		/// <summary>Runs one parameterized statement and returns its first result set.</summary>
		internal DataTable Query(string database, string sql, params object[] nameValues)
		{
			lock (sync)
			{
				using (SqlCommand cmd = NewCommand(database, sql))
				{
					for (int i = 0; i + 1 < nameValues.Length; i += 2)
						cmd.Parameters.AddWithValue((string)nameValues[i], nameValues[i + 1] ?? DBNull.Value);
					DataTable dt = new DataTable();
					using (SqlDataReader rd = cmd.ExecuteReader()) dt.Load(rd);
					return dt;
				}
			}
		}

		internal static string Unsecure(SecureString s)
		{
			if (s == null) return null;
			IntPtr p = Marshal.SecureStringToGlobalAllocUnicode(s);
			try { return Marshal.PtrToStringUni(p); }
			finally { Marshal.ZeroFreeGlobalAllocUnicode(p); }
		}
	}
}
