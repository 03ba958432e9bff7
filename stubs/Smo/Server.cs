// Stands in for SMO's Microsoft.SqlServer.Management.Smo.Server, Database and DatabaseCollection: the
// work is done through System.Data.SqlClient (ServerConnection) against the SQL Server.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
	/// <summary>
	/// Server, its database list and each database's queries run T-SQL through the
	/// ServerConnection. Run turns any failure other than an SmoException into a
	/// FailedOperationException that names the operation. The database list is read once and kept
	/// until Refresh, which DetachDatabase calls.
	/// </summary>
	public class SmoException : Exception
	{
		public SmoException(string message) : base(message) { }
		public SmoException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class FailedOperationException : SmoException
	{
		public FailedOperationException(string message, Exception innerException) : base(message, innerException) { }
	}

	public class Server
	{
		private DatabaseCollection databases;
		private readonly Dictionary<Type, string[]> initFields = new Dictionary<Type, string[]>();

		public Server() : this(new ServerConnection()) { }
		public Server(string name) : this(new ServerConnection(name)) { }
		public Server(ServerConnection serverConnection) { ConnectionContext = serverConnection; }

		public ServerConnection ConnectionContext { get; private set; }
		public string Name { get { return ConnectionContext.ServerInstance; } }

		/// <summary>The databases, read from the server on first use and kept until Refresh.</summary>
		public DatabaseCollection Databases
		{
			get { if (databases == null) databases = new DatabaseCollection(this); return databases; }
		}

		/// <summary>Properties loaded with each collection; the catalog queries here always read them.</summary>
		public void SetDefaultInitFields(Type typeObject, params string[] fields) { initFields[typeObject] = fields; }

		public void AttachDatabase(string name, StringCollection files)
		{
			List<object> args = new List<object> { "@dbname", name };
			string sql = "exec sp_attach_db @dbname";
			for (int i = 0; i < files.Count; i++)
			{
				sql += ", @filename" + (i + 1);
				args.Add("@filename" + (i + 1)); args.Add(files[i]);
			}
			Run("Attach database", "Server '" + Name + "'", delegate { ConnectionContext.Query("master", sql, args.ToArray()); });
		}

		public void DetachDatabase(string databaseName, bool updateStatistics)
		{
			Run("Detach database", "Server '" + Name + "'", delegate
			{
				ConnectionContext.Query("master", "exec sp_detach_db @dbname, @skipchecks",
					"@dbname", databaseName, "@skipchecks", updateStatistics ? "false" : "true");
			});
			Databases.Refresh();
		}

		internal static void Run(string operation, string objectName, Action action)
		{
			try { action(); }
			catch (SmoException) { throw; }
			catch (Exception ex)
			{
				throw new FailedOperationException(operation + " failed for " + objectName + ".", ex);
			}
		}
	}

	public class DatabaseCollection : IEnumerable
	{
		private readonly Server server;
		private List<Database> list;

		internal DatabaseCollection(Server server) { this.server = server; }

		private List<Database> Items
		{
			get
			{
				if (list == null)
				{
					List<Database> l = new List<Database>();
					Server.Run("Enumerate databases", "Server '" + server.Name + "'", delegate
					{
						DataTable dt = server.ConnectionContext.Query("master", "select name, database_id from sys.databases order by name");
						foreach (DataRow r in dt.Rows)
							l.Add(new Database(server, r["name"].ToString()) { DatabaseId = Convert.ToInt32(r["database_id"]) });
					});
					list = l;
				}
				return list;
			}
		}

		/// <summary>The database of that name (names compare case-insensitively), or null.</summary>
		public Database this[string name]
		{
			get
			{
				foreach (Database db in Items)
					if (string.Equals(db.Name, name, StringComparison.OrdinalIgnoreCase)) return db;
				return null;
			}
		}

		public Database this[int index] { get { return Items[index]; } }
		public int Count { get { return Items.Count; } }
		public bool Contains(string name) { return this[name] != null; }
		public void Refresh() { list = null; }
		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
	}

	public partial class Database
	{
		public Database() { }
		public Database(Server server, string name) { Parent = server; Name = name; DatabaseId = -1; }

		public Server Parent { get; set; }
		public string Name { get; set; }
		internal int DatabaseId { get; set; }
		private ServerConnection Conn { get { return Parent.ConnectionContext; } }

		/// <summary>master, model, msdb and tempdb.</summary>
		public bool IsSystemObject
		{
			get
			{
				if (DatabaseId < 0)
				{
					DataTable dt = Conn.Query("master", "select database_id from sys.databases where name = @name", "@name", Name);
					DatabaseId = dt.Rows.Count > 0 ? Convert.ToInt32(dt.Rows[0][0]) : 0;
				}
				return DatabaseId >= 1 && DatabaseId <= 4;
			}
		}

		/// <summary>The folder of the database's primary data file.</summary>
		public string PrimaryFilePath
		{
			get
			{
				string path = null;
				Server.Run("Get PrimaryFilePath", "Database '" + Name + "'", delegate
				{
					DataTable dt = Conn.Query(Name, "select physical_name from sys.database_files where type = 0 order by file_id");
					path = dt.Rows.Count > 0 ? Path.GetDirectoryName(dt.Rows[0][0].ToString()) : "";
				});
				return path;
			}
		}

		/// <summary>Sessions connected to this database.</summary>
		public int ActiveConnections
		{
			get
			{
				int n = 0;
				Server.Run("Get ActiveConnections", "Database '" + Name + "'", delegate
				{
					DataTable dt = Conn.Query("master", "select count(*) from sys.sysprocesses where dbid = db_id(@name)", "@name", Name);
					n = Convert.ToInt32(dt.Rows[0][0]);
				});
				return n;
			}
		}

		public void SetOnline()
		{
			Server.Run("Set online", "Database '" + Name + "'", delegate
			{
				Conn.ExecuteNonQuery("master", "alter database [" + Name.Replace("]", "]]") + "] set online", ExecutionTypes.Default);
			});
		}

		public void ExecuteNonQuery(string sqlCommand) { ExecuteNonQuery(sqlCommand, ExecutionTypes.Default); }

		/// <summary>Runs the script batch by batch (GO lines separate them) in this database.</summary>
		public void ExecuteNonQuery(string sqlCommand, ExecutionTypes executionType)
		{
			Server.Run("ExecuteNonQuery", "Database '" + Name + "'", delegate { Conn.ExecuteNonQuery(Name, sqlCommand, executionType); });
		}

		public DataSet ExecuteWithResults(string sqlCommand)
		{
			DataSet ds = null;
			Server.Run("ExecuteWithResults", "Database '" + Name + "'", delegate { ds = Conn.ExecuteWithResults(Name, sqlCommand); });
			return ds;
		}
	}
}
