// Stands in for SMO's Backup, Restore, BackupDeviceItem, RelocateFile and their events and async status:
// BACKUP / RESTORE statements sent through System.Data.SqlClient, the server's progress messages
// (3211 "n percent processed.", 3014 "... successfully processed ...") raised as events.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
	public enum DeviceType { LogicalDevice, Tape, File, Pipe, VirtualDevice, Url }
	public enum BackupActionType { Database, Files, Log }
	public enum RestoreActionType { Database, Files, OnlinePage, OnlineFiles, Log }
	public enum ExecutionStatus { Inactive, InProgress, Failed, Succeeded }

	public class PercentCompleteEventArgs : ServerMessageEventArgs
	{
		public PercentCompleteEventArgs(SqlError error, int percent) : base(error) { Percent = percent; }
		public int Percent { get; private set; }
		public string Message { get { return Error == null ? null : Error.Message; } }
	}

	public delegate void PercentCompleteEventHandler(object sender, PercentCompleteEventArgs e);

	public class AsyncStatus
	{
		public AsyncStatus(ExecutionStatus executionStatus, Exception lastException)
		{
			ExecutionStatus = executionStatus; LastException = lastException;
		}
		public ExecutionStatus ExecutionStatus { get; private set; }
		public Exception LastException { get; private set; }
	}

	public class BackupDeviceItem
	{
		public BackupDeviceItem() { }
		public BackupDeviceItem(string name, DeviceType deviceType) { Name = name; DeviceType = deviceType; }
		public string Name { get; set; }
		public DeviceType DeviceType { get; set; }
	}

	public class BackupDeviceList : List<BackupDeviceItem> { }

	public class RelocateFile
	{
		public RelocateFile() { }
		public RelocateFile(string logicalFileName, string physicalFileName)
		{
			LogicalFileName = logicalFileName; PhysicalFileName = physicalFileName;
		}
		public string LogicalFileName { get; set; }
		public string PhysicalFileName { get; set; }
	}

	public abstract class BackupRestoreBase
	{
		private volatile AsyncStatus asyncStatus = new AsyncStatus(ExecutionStatus.Inactive, null);
		private volatile SqlCommand running;

		protected BackupRestoreBase()
		{
			Devices = new BackupDeviceList();
			PercentCompleteNotification = 10;
		}

		public string Database { get; set; }
		public BackupDeviceList Devices { get; private set; }
		public int PercentCompleteNotification { get; set; }
		public bool Checksum { get; set; }
		public bool ContinueAfterError { get; set; }
		public bool Restart { get; set; }
		public AsyncStatus AsyncStatus { get { return asyncStatus; } }

		public event PercentCompleteEventHandler PercentComplete;
		public event ServerMessageEventHandler Complete;
		public event ServerMessageEventHandler Information;

		/// <summary>Cancels the statement running for this object, if any.</summary>
		public void Abort()
		{
			SqlCommand cmd = running;
			if (cmd != null) cmd.Cancel();
		}

		/// <summary>Builds "TO|FROM DISK = @dev0, ..." with the device names as parameters.</summary>
		internal string DeviceClause(List<object> args)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < Devices.Count; i++)
			{
				if (i > 0) sb.Append(", ");
				switch (Devices[i].DeviceType)
				{
					case DeviceType.File: sb.Append("DISK = "); break;
					case DeviceType.Tape: sb.Append("TAPE = "); break;
					case DeviceType.Url: sb.Append("URL = "); break;
				}
				sb.Append("@dev" + i);
				args.Add("@dev" + i); args.Add(Devices[i].Name);
			}
			return sb.ToString();
		}

		internal void ExecuteAsync(Server srv, string sql, object[] args)
		{
			asyncStatus = new AsyncStatus(ExecutionStatus.InProgress, null);
			Thread t = new Thread(delegate ()
			{
				try
				{
					Execute(srv, sql, args);
					asyncStatus = new AsyncStatus(ExecutionStatus.Succeeded, null);
				}
				catch (Exception ex) { asyncStatus = new AsyncStatus(ExecutionStatus.Failed, ex); }
			});
			t.IsBackground = true;
			t.Start();
		}

		/// <summary>
		/// Runs the statement, raising PercentComplete for message 3211, Complete for 3014 (or for the
		/// error that ended the statement) and Information for any other message.
		/// </summary>
		internal void Execute(Server srv, string sql, object[] args)
		{
			ServerConnection sc = srv.ConnectionContext;
			bool completed = false;
			SqlInfoMessageEventHandler onMessage = delegate (object s, SqlInfoMessageEventArgs e)
			{
				foreach (SqlError err in e.Errors)
				{
					if (err.Number == 3211)
					{
						Match m = Regex.Match(err.Message, @"\d+");
						PercentComplete?.Invoke(this, new PercentCompleteEventArgs(err, m.Success ? int.Parse(m.Value) : 0));
					}
					else if (err.Number == 3014)
					{
						completed = true;
						Complete?.Invoke(this, new ServerMessageEventArgs(err));
					}
					else Information?.Invoke(this, new ServerMessageEventArgs(err));
				}
			};
			string what = GetType().Name + " failed for Server '" + srv.Name + "'.";
			try { sc.Connect(); }
			catch (Exception ex) { throw new FailedOperationException(what, ex); }
			SqlConnection conn = sc.SqlConnectionObject;
			conn.InfoMessage += onMessage;
			try
			{
				using (SqlCommand cmd = sc.NewCommand("master", sql))
				{
					cmd.CommandTimeout = 0;
					for (int i = 0; i + 1 < args.Length; i += 2)
						cmd.Parameters.AddWithValue((string)args[i], args[i + 1] ?? DBNull.Value);
					running = cmd;
					cmd.ExecuteNonQuery();
				}
			}
			catch (SqlException ex)
			{
				Complete?.Invoke(this, new ServerMessageEventArgs(ex.Errors[ex.Errors.Count - 1]));
				throw new FailedOperationException(what, ex);
			}
			finally
			{
				running = null;
				conn.InfoMessage -= onMessage;
			}
			if (!completed)
				Complete?.Invoke(this, new ServerMessageEventArgs(MakeError(3014, 0, GetType().Name.ToUpper() + " DATABASE successfully processed.", srv.Name)));
		}

		/// <summary>A SqlError for a server that sent no closing message (SqlError has no public constructor).</summary>
		internal static SqlError MakeError(int number, byte errorClass, string message, string server)
		{
			foreach (ConstructorInfo ci in typeof(SqlError).GetConstructors(BindingFlags.Instance | BindingFlags.NonPublic))
			{
				ParameterInfo[] ps = ci.GetParameters();
				object[] vals = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
				{
					string n = ps[i].Name.ToLowerInvariant();
					Type t = ps[i].ParameterType;
					if (n.Contains("class")) vals[i] = errorClass;
					else if (n.Contains("number")) vals[i] = Convert.ChangeType(number, t);
					else if (n.Contains("server")) vals[i] = server;
					else if (n.Contains("message")) vals[i] = message;
					else if (t == typeof(string)) vals[i] = "";
					else if (t.IsValueType) vals[i] = Activator.CreateInstance(t);
					else vals[i] = null;
				}
				try { return (SqlError)ci.Invoke(vals); } catch (Exception) { }
			}
			return null;
		}

		internal string WithOptions(List<string> opts)
		{
			if (PercentCompleteNotification > 0) opts.Add("STATS = " + PercentCompleteNotification);
			return opts.Count > 0 ? " WITH " + string.Join(", ", opts.ToArray()) : "";
		}
	}

	public class Backup : BackupRestoreBase
	{
		public BackupActionType Action { get; set; }
		public bool Initialize { get; set; }
		public bool Incremental { get; set; }

		private string Statement(List<object> args)
		{
			args.Add("@db"); args.Add(Database);
			// Action Files builds a full BACKUP DATABASE here with no FILE or FILEGROUP list,
			// unlike SMO, which backs up only the files and filegroups named on the object.
			string sql = "BACKUP " + (Action == BackupActionType.Log ? "LOG" : "DATABASE") + " @db TO " + DeviceClause(args);
			List<string> opts = new List<string>();
			if (Incremental && Action != BackupActionType.Log) opts.Add("DIFFERENTIAL");
			opts.Add(Initialize ? "INIT" : "NOINIT");
			if (Restart) opts.Add("RESTART");
			if (Checksum) opts.Add("CHECKSUM");
			if (ContinueAfterError) opts.Add("CONTINUE_AFTER_ERROR");
			return sql + WithOptions(opts);
		}

		public void SqlBackup(Server srv)
		{
			List<object> args = new List<object>();
			Execute(srv, Statement(args), args.ToArray());
		}

		/// <summary>Starts the backup on another thread; AsyncStatus is InProgress until it ends.</summary>
		public void SqlBackupAsync(Server srv)
		{
			List<object> args = new List<object>();
			ExecuteAsync(srv, Statement(args), args.ToArray());
		}
	}

	public class Restore : BackupRestoreBase
	{
		public Restore() { RelocateFiles = new List<RelocateFile>(); }

		public RestoreActionType Action { get; set; }
		public bool Partial { get; set; }
		public bool ReplaceDatabase { get; set; }
		public List<RelocateFile> RelocateFiles { get; private set; }

		private string Statement(List<object> args)
		{
			args.Add("@db"); args.Add(Database);
			// Actions Files, OnlinePage and OnlineFiles build a plain RESTORE DATABASE here with
			// no FILE or PAGE list, whereas SMO restores only the named files or pages for them.
			string sql = "RESTORE " + (Action == RestoreActionType.Log ? "LOG" : "DATABASE") + " @db FROM " + DeviceClause(args);
			List<string> opts = new List<string>();
			if (Partial) opts.Add("PARTIAL");
			if (Restart) opts.Add("RESTART");
			for (int i = 0; i < RelocateFiles.Count; i++)
			{
				opts.Add("MOVE @lf" + i + " TO @pf" + i);
				args.Add("@lf" + i); args.Add(RelocateFiles[i].LogicalFileName);
				args.Add("@pf" + i); args.Add(RelocateFiles[i].PhysicalFileName);
			}
			if (ReplaceDatabase) opts.Add("REPLACE");
			if (Checksum) opts.Add("CHECKSUM");
			if (ContinueAfterError) opts.Add("CONTINUE_AFTER_ERROR");
			return sql + WithOptions(opts);
		}

		/// <summary>The files held in the backup: LogicalName, PhysicalName, Type ('D' data, 'L' log), ...</summary>
		public DataTable ReadFileList(Server srv)
		{
			List<object> args = new List<object>();
			string sql = "RESTORE FILELISTONLY FROM " + DeviceClause(args);
			DataTable dt = null;
			Server.Run("Read file list", "Server '" + srv.Name + "'", delegate { dt = srv.ConnectionContext.Query("master", sql, args.ToArray()); });
			return dt;
		}

		public void SqlRestore(Server srv)
		{
			List<object> args = new List<object>();
			Execute(srv, Statement(args), args.ToArray());
		}

		/// <summary>Starts the restore on another thread; AsyncStatus is InProgress until it ends.</summary>
		public void SqlRestoreAsync(Server srv)
		{
			List<object> args = new List<object>();
			ExecuteAsync(srv, Statement(args), args.ToArray());
		}
	}
}
