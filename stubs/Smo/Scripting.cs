// Stands in for SMO's database objects and scripting (Table, Column, Index, ForeignKey, Trigger,
// StoredProcedure, UserDefinedFunction, User, DatabaseRole, ScriptingOptions, permissions): objects read
// from the database's catalog views through System.Data.SqlClient, scripts written as T-SQL text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using Microsoft.SqlServer.Management.Common;

namespace Microsoft.SqlServer.Management.Smo
{
	/// <summary>
	/// Builds database objects from the catalog views through the database's Query and writes their
	/// scripts as T-SQL text. Each collection loads its list when it is first enumerated. Unlike
	/// SMO, objects carry no schema: table, index, key and module scripts always qualify names with
	/// [dbo].
	/// </summary>
	public enum DatabaseObjectTypes { Table = 0x40000 }
	public enum SortOrder { Name, Schema, Type, Urn }
	public enum PrincipalType { None, Login, ServerRole, User, DatabaseRole, ApplicationRole }
	public enum PermissionState { Deny, Revoke, Grant, GrantWithGrant }

	public class ScriptOption
	{
		public static readonly ScriptOption IncludeIfNotExists = new ScriptOption();
	}

	public class ScriptingOptions
	{
		public ScriptingOptions() { }
		public ScriptingOptions(ScriptOption so) { if (so == ScriptOption.IncludeIfNotExists) IncludeIfNotExists = true; }
		public bool AppendToFile { get; set; }
		public bool ClusteredIndexes { get; set; }
		public bool EnforceScriptingOptions { get; set; }
		public bool FullTextCatalogs { get; set; }
		public bool FullTextIndexes { get; set; }
		public bool IncludeDatabaseContext { get; set; }
		public bool IncludeHeaders { get; set; }
		public bool IncludeIfNotExists { get; set; }
		public bool Indexes { get; set; }
		public bool NoIdentities { get; set; }
		public bool ScriptDrops { get; set; }
		public bool ToFileOnly { get; set; }
		public bool Triggers { get; set; }
		public bool Default { get; set; }
		public bool WithDependencies { get; set; }
	}

	public abstract class NamedSmoObject
	{
		public string Name { get; set; }
		internal Database Db { get; set; }
		internal static string Q(string name) { return "[" + (name ?? "").Replace("]", "]]") + "]"; }
		internal static string N(string text) { return "N'" + (text ?? "").Replace("'", "''") + "'"; }
		internal DataTable Query(string sql, params object[] nameValues) { return Db.Query(sql, nameValues); }
		internal void Header(StringCollection sc, ScriptingOptions so, string type)
		{
			if (so == null) return;
			if (so.IncludeHeaders) sc.Add("/****** Object:  " + type + " " + Q(Name) + "    Script Date: " + DateTime.Now.ToString() + " ******/");
			if (so.IncludeDatabaseContext) sc.Add("USE " + Q(Db.Name));
		}
		/// <summary>A module (procedure, function, trigger) from its stored text.</summary>
		internal StringCollection ScriptModule(ScriptingOptions so, string type, string typeList)
		{
			// Of the options, only IncludeHeaders, IncludeDatabaseContext and IncludeIfNotExists
			// are read. So ScriptDrops still gives the CREATE text here, where SMO would script a
			// DROP.
			StringCollection sc = new StringCollection();
			Header(sc, so, type);
			DataTable dt = Query("select definition from sys.sql_modules where object_id = object_id(@name)", "@name", "[dbo]." + Q(Name));
			string def = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
			sc.Add("SET ANSI_NULLS ON");
			sc.Add("SET QUOTED_IDENTIFIER ON");
			if (so != null && so.IncludeIfNotExists)
				sc.Add("IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(" + N("[dbo]." + Q(Name)) + ") AND type in (" + typeList + "))\r\nBEGIN\r\nEXEC dbo.sp_executesql @statement = " + N(def) + "\r\nEND");
			else
				sc.Add(def);
			return sc;
		}
	}

	/// <summary>
	/// Objects of one kind, kept once the collection has been listed (foreach, Count, index); a look-up by
	/// name before that asks the server afresh. A name not present gives null.
	/// </summary>
	public class SmoCollection<T> : IEnumerable where T : NamedSmoObject
	{
		private readonly Func<List<T>> load;
		private List<T> items;
		internal SmoCollection(Func<List<T>> load) { this.load = load; }
		private List<T> Items { get { if (items == null) items = load(); return items; } }
		public T this[string name]
		{
			get { return (items ?? load()).Find(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase)); }
		}
		public T this[int index] { get { return Items[index]; } }
		public int Count { get { return Items.Count; } }
		public void Refresh() { items = null; }
		public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
	}

	public class User : NamedSmoObject { }

	public class StoredProcedure : NamedSmoObject
	{
		public bool IsSystemObject { get; internal set; }
		public StringCollection Script(ScriptingOptions so) { return ScriptModule(so, "StoredProcedure", "N'P', N'PC'"); }
	}

	public class UserDefinedFunction : NamedSmoObject
	{
		public bool IsSystemObject { get; internal set; }
		public StringCollection Script(ScriptingOptions so) { return ScriptModule(so, "UserDefinedFunction", "N'FN', N'IF', N'TF', N'FS', N'FT'"); }
	}

	public class Trigger : NamedSmoObject
	{
		public bool IsSystemObject { get; internal set; }
		public StringCollection Script(ScriptingOptions so) { return ScriptModule(so, "DdlTrigger", "N'TR'"); }
	}

	public class Column : NamedSmoObject
	{
		public bool Identity { get; internal set; }
		public bool Nullable { get; internal set; }
		internal string TypeText { get; set; }
	}

	public class Index : NamedSmoObject
	{
		internal Table Table { get; set; }
		internal int IndexId { get; set; }
		internal bool PrimaryKey { get; set; }
		internal bool Unique { get; set; }
		internal bool Clustered { get; set; }
		public bool IsSystemObject { get; internal set; }

		internal string KeyList()
		{
			List<string> cols = new List<string>();
			DataTable dt = Query("select c.name, ic.is_descending_key from sys.index_columns ic join sys.columns c on c.object_id = ic.object_id and c.column_id = ic.column_id where ic.object_id = object_id(@t) and ic.index_id = @id order by ic.key_ordinal",
				"@t", "[dbo]." + Q(Table.Name), "@id", IndexId);
			foreach (DataRow r in dt.Rows) cols.Add(Q(r[0].ToString()) + (Convert.ToBoolean(r[1]) ? " DESC" : " ASC"));
			return "(" + string.Join(", ", cols.ToArray()) + ")";
		}

		public StringCollection Script(ScriptingOptions so)
		{
			// Only the key columns, uniqueness and clustering are written. SMO also scripts an
			// index's included columns, filter and WITH options.
			StringCollection sc = new StringCollection();
			string t = "[dbo]." + Q(Table.Name);
			string body = PrimaryKey
				? "ALTER TABLE " + t + " ADD CONSTRAINT " + Q(Name) + " PRIMARY KEY " + (Clustered ? "CLUSTERED " : "NONCLUSTERED ") + KeyList()
				: "CREATE " + (Unique ? "UNIQUE " : "") + (Clustered ? "CLUSTERED" : "NONCLUSTERED") + " INDEX " + Q(Name) + " ON " + t + " " + KeyList();
			if (so != null && so.IncludeIfNotExists)
				body = "IF NOT EXISTS (SELECT * FROM sys.indexes WHERE object_id = OBJECT_ID(" + N(t) + ") AND name = " + N(Name) + ")\r\n" + body;
			sc.Add(body);
			return sc;
		}
	}

	public class ForeignKey : NamedSmoObject
	{
		internal Table Table { get; set; }
		internal int ObjectId { get; set; }
		public string ReferencedTable { get; internal set; }

		public StringCollection Script()
		{
			// The constraint is always written WITH CHECK and with no ON DELETE or ON UPDATE
			// action, which SMO scripts when the key has one.
			List<string> from = new List<string>(), to = new List<string>();
			DataTable dt = Query("select col_name(parent_object_id, parent_column_id), col_name(referenced_object_id, referenced_column_id) from sys.foreign_key_columns where constraint_object_id = @id order by constraint_column_id",
				"@id", ObjectId);
			foreach (DataRow r in dt.Rows) { from.Add(Q(r[0].ToString())); to.Add(Q(r[1].ToString())); }
			StringCollection sc = new StringCollection();
			sc.Add("ALTER TABLE [dbo]." + Q(Table.Name) + " WITH CHECK ADD CONSTRAINT " + Q(Name) + " FOREIGN KEY(" + string.Join(", ", from.ToArray()) + ")\r\nREFERENCES [dbo]." + Q(ReferencedTable) + " (" + string.Join(", ", to.ToArray()) + ")");
			return sc;
		}
	}

	public class Table : NamedSmoObject
	{
		private SmoCollection<Column> columns;
		private SmoCollection<Index> indexes;
		private SmoCollection<ForeignKey> foreignKeys;
		private SmoCollection<Trigger> triggers;
		private string Full { get { return "[dbo]." + Q(Name); } }

		public SmoCollection<Column> Columns
		{
			get
			{
				if (columns == null) columns = new SmoCollection<Column>(delegate
				{
					List<Column> l = new List<Column>();
					DataTable dt = Query("select c.name, type_name(c.user_type_id), c.max_length, c.precision, c.scale, c.is_nullable, c.is_identity from sys.columns c where c.object_id = object_id(@t) order by c.column_id", "@t", Full);
					foreach (DataRow r in dt.Rows)
						l.Add(new Column { Db = Db, Name = r[0].ToString(), TypeText = TypeText(r[1].ToString(), Convert.ToInt32(r[2]), Convert.ToInt32(r[3]), Convert.ToInt32(r[4])), Nullable = Convert.ToBoolean(r[5]), Identity = Convert.ToBoolean(r[6]) });
					return l;
				});
				return columns;
			}
		}

		public SmoCollection<Index> Indexes
		{
			get
			{
				if (indexes == null) indexes = new SmoCollection<Index>(delegate
				{
					List<Index> l = new List<Index>();
					DataTable dt = Query("select name, index_id, is_primary_key, is_unique, type from sys.indexes where object_id = object_id(@t) and name is not null order by index_id", "@t", Full);
					foreach (DataRow r in dt.Rows)
						l.Add(new Index { Db = Db, Table = this, Name = r[0].ToString(), IndexId = Convert.ToInt32(r[1]), PrimaryKey = Convert.ToBoolean(r[2]), Unique = Convert.ToBoolean(r[3]), Clustered = Convert.ToInt32(r[4]) == 1 });
					return l;
				});
				return indexes;
			}
		}

		public SmoCollection<ForeignKey> ForeignKeys
		{
			get
			{
				if (foreignKeys == null) foreignKeys = new SmoCollection<ForeignKey>(delegate
				{
					List<ForeignKey> l = new List<ForeignKey>();
					DataTable dt = Query("select name, object_id, object_name(referenced_object_id) from sys.foreign_keys where parent_object_id = object_id(@t) order by name", "@t", Full);
					foreach (DataRow r in dt.Rows)
						l.Add(new ForeignKey { Db = Db, Table = this, Name = r[0].ToString(), ObjectId = Convert.ToInt32(r[1]), ReferencedTable = r[2].ToString() });
					return l;
				});
				return foreignKeys;
			}
		}

		public SmoCollection<Trigger> Triggers
		{
			get
			{
				if (triggers == null) triggers = new SmoCollection<Trigger>(delegate
				{
					List<Trigger> l = new List<Trigger>();
					DataTable dt = Query("select name, is_ms_shipped from sys.triggers where parent_id = object_id(@t) order by name", "@t", Full);
					foreach (DataRow r in dt.Rows) l.Add(new Trigger { Db = Db, Name = r[0].ToString(), IsSystemObject = Convert.ToBoolean(r[1]) });
					return l;
				});
				return triggers;
			}
		}

		internal static string TypeText(string type, int maxLength, int precision, int scale)
		{
			// Only length and decimal types get a size. An nvarchar with max_length 100 gives
			// [nvarchar](50), and -1 gives max. A datetime2(3) comes out as bare [datetime2],
			// where SMO keeps the (3).
			switch (type.ToLowerInvariant())
			{
				case "char": case "varchar": case "binary": case "varbinary":
					return Q(type) + "(" + (maxLength < 0 ? "max" : maxLength.ToString()) + ")";
				case "nchar": case "nvarchar":
					return Q(type) + "(" + (maxLength < 0 ? "max" : (maxLength / 2).ToString()) + ")";
				case "decimal": case "numeric":
					return Q(type) + "(" + precision + ", " + scale + ")";
				default:
					return Q(type);
			}
		}

		/// <summary>CREATE TABLE with its columns and, with ClusteredIndexes, its primary key.</summary>
		public StringCollection Script(ScriptingOptions so)
		{
			// Indexes, Triggers, ScriptDrops and WithDependencies are never read, so the result is
			// the CREATE TABLE alone, where SMO would add or drop those parts.
			StringCollection sc = new StringCollection();
			Header(sc, so, "Table");
			sc.Add("SET ANSI_NULLS ON");
			sc.Add("SET QUOTED_IDENTIFIER ON");
			List<string> parts = new List<string>();
			foreach (Column c in Columns)
				parts.Add("\t" + Q(c.Name) + " " + c.TypeText + (c.Identity && !so.NoIdentities ? " IDENTITY(1,1)" : "") + (c.Nullable ? " NULL" : " NOT NULL"));
			if (so.ClusteredIndexes)
				foreach (Index ix in Indexes)
					if (ix.PrimaryKey) parts.Add(" CONSTRAINT " + Q(ix.Name) + " PRIMARY KEY " + (ix.Clustered ? "CLUSTERED " : "NONCLUSTERED ") + ix.KeyList());
			string create = "CREATE TABLE " + Full + "(\r\n" + string.Join(",\r\n", parts.ToArray()) + "\r\n)";
			if (so.IncludeIfNotExists)
				create = "IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(" + N(Full) + ") AND type in (N'U'))\r\nBEGIN\r\n" + create + "\r\nEND";
			sc.Add(create);
			return sc;
		}
	}

	public class DatabaseRole : NamedSmoObject
	{
		public bool IsFixedRole { get; internal set; }

		/// <summary>Reads the role again from the server.</summary>
		public bool Initialize(bool allProperties)
		{
			DataTable dt = Query("select is_fixed_role from sys.database_principals where type = 'R' and name = @name", "@name", Name);
			if (dt.Rows.Count > 0) IsFixedRole = Convert.ToBoolean(dt.Rows[0][0]);
			return dt.Rows.Count > 0;
		}

		public StringCollection Script()
		{
			StringCollection sc = new StringCollection();
			sc.Add("CREATE ROLE " + Q(Name));
			return sc;
		}
	}

	public class ObjectPermissionSet
	{
		private readonly string name;
		internal ObjectPermissionSet(string name) { this.name = name; }
		public override string ToString() { return name; }
	}

	public class ObjectPermissionInfo
	{
		public PrincipalType GranteeType { get; internal set; }
		public string Grantee { get; internal set; }
		public PermissionState PermissionState { get; internal set; }
		public ObjectPermissionSet PermissionType { get; internal set; }
		public string ObjectName { get; internal set; }
	}

	public partial class Database
	{
		private SmoCollection<Table> tables;
		private SmoCollection<StoredProcedure> procedures;
		private SmoCollection<UserDefinedFunction> functions;
		private SmoCollection<Trigger> triggers;
		private SmoCollection<DatabaseRole> roles;

		internal DataTable Query(string sql, params object[] nameValues)
		{
			DataTable dt = null;
			Server.Run("Enumerate", "Database '" + Name + "'", delegate { dt = Conn.Query(Name, sql, nameValues); });
			return dt;
		}

		private List<T> Objects<T>(string sql, Func<DataRow, T> make) where T : NamedSmoObject
		{
			List<T> l = new List<T>();
			foreach (DataRow r in Query(sql).Rows)
			{
				T o = make(r);
				o.Db = this; o.Name = r[0].ToString();
				l.Add(o);
			}
			return l;
		}

		public SmoCollection<Table> Tables
		{
			get { return tables ?? (tables = new SmoCollection<Table>(() => Objects("select name from sys.objects where type = 'U' order by name", r => new Table()))); }
		}

		public SmoCollection<StoredProcedure> StoredProcedures
		{
			get { return procedures ?? (procedures = new SmoCollection<StoredProcedure>(() => Objects("select name, is_ms_shipped from sys.objects where type in ('P', 'PC') order by name", r => new StoredProcedure { IsSystemObject = Convert.ToBoolean(r[1]) }))); }
		}

		public SmoCollection<UserDefinedFunction> UserDefinedFunctions
		{
			get { return functions ?? (functions = new SmoCollection<UserDefinedFunction>(() => Objects("select name, is_ms_shipped from sys.objects where type in ('FN', 'IF', 'TF', 'FS', 'FT') order by name", r => new UserDefinedFunction { IsSystemObject = Convert.ToBoolean(r[1]) }))); }
		}

		public SmoCollection<Trigger> Triggers
		{
			get { return triggers ?? (triggers = new SmoCollection<Trigger>(() => Objects("select name, is_ms_shipped from sys.triggers where parent_class = 0 order by name", r => new Trigger { IsSystemObject = Convert.ToBoolean(r[1]) }))); }
		}

		public SmoCollection<DatabaseRole> Roles
		{
			get { return roles ?? (roles = new SmoCollection<DatabaseRole>(() => Objects("select name, is_fixed_role from sys.database_principals where type = 'R' order by name", r => new DatabaseRole { IsFixedRole = Convert.ToBoolean(r[1]) }))); }
		}

		/// <summary>The tables as a list with the columns DatabaseObjectTypes, Schema, Name, Urn.</summary>
		public DataTable EnumObjects(DatabaseObjectTypes types, SortOrder order)
		{
			// Both arguments are ignored: the rows are always the tables in name order under
			// schema dbo, whereas SMO returns the requested types in the requested order.
			DataTable res = new DataTable();
			res.Columns.Add("DatabaseObjectTypes", typeof(string));
			res.Columns.Add("Schema", typeof(string));
			res.Columns.Add("Name", typeof(string));
			res.Columns.Add("Urn", typeof(string));
			foreach (DataRow r in Query("select name from sys.objects where type = 'U' order by name").Rows)
			{
				string name = r[0].ToString();
				res.Rows.Add("Table", "dbo", name, "Server[@Name='" + Parent.Name + "']/Database[@Name='" + Name + "']/Table[@Name='" + name + "' and @Schema='dbo']");
			}
			return res;
		}

		/// <summary>The object permissions granted to or denied the principal.</summary>
		public ObjectPermissionInfo[] EnumObjectPermissions(string granteeName)
		{
			List<ObjectPermissionInfo> l = new List<ObjectPermissionInfo>();
			DataTable dt = Query("select p.state, p.permission_name, object_name(p.major_id), pr.name, pr.type from sys.database_permissions p join sys.database_principals pr on pr.principal_id = p.grantee_principal_id where p.class = 1 and pr.name = @name",
				"@name", granteeName);
			foreach (DataRow r in dt.Rows)
			{
				string state = r[0].ToString().Trim(), type = r[4].ToString().Trim();
				l.Add(new ObjectPermissionInfo
				{
					PermissionState = state == "D" ? PermissionState.Deny : state == "W" ? PermissionState.GrantWithGrant : state == "R" ? PermissionState.Revoke : PermissionState.Grant,
					PermissionType = new ObjectPermissionSet(r[1].ToString()),
					ObjectName = r[2].ToString(),
					Grantee = r[3].ToString(),
					GranteeType = type == "R" ? PrincipalType.DatabaseRole : type == "A" ? PrincipalType.ApplicationRole : PrincipalType.User
				});
			}
			return l.ToArray();
		}

		/// <summary>CREATE DATABASE for this database.</summary>
		public StringCollection Script(ScriptingOptions so)
		{
			// Only the name is scripted. SMO also writes the file layout and the database's ALTER
			// DATABASE options.
			StringCollection sc = new StringCollection();
			if (so != null && so.IncludeDatabaseContext) sc.Add("USE [master]");
			string create = "CREATE DATABASE " + NamedSmoObject.Q(Name);
			if (so != null && so.IncludeIfNotExists)
				create = "IF NOT EXISTS (SELECT name FROM sys.databases WHERE name = " + NamedSmoObject.N(Name) + ")\r\nBEGIN\r\n" + create + "\r\nEND";
			sc.Add(create);
			return sc;
		}
	}
}
