/*
 * Lists SQL Server instances and their databases and writes a UTF-16 .sql script of one database,
 * or of one table, using SMO, optionally with the table data as INSERT statements. In interactive
 * use, picking a server builds the shared Server in serv, picking a database fills the table list,
 * and the script button opens a save dialog, opens the shared writer in file and starts the
 * BackgroundWorker. When the form is started with connection arguments, the constructor connects
 * and opens the file, and Load starts the whole-database run at once. The worker argument chooses
 * the path: below zero runs ScriptDB, otherwise ScriptTable for the selected table. Data export
 * relies on a helper procedure InsertGenerator, which the form creates when it is missing and
 * drops again afterwards. The worker thread touches controls only through Invoke wrappers, and
 * RunWorkerCompleted closes the file and resets the UI.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Collections.Generic;
using System.Security;

namespace EnumSqlServers 
{
	public class frmSqlServer : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button bIzhod;
		private System.Windows.Forms.ComboBox cbDB;
		private System.Windows.Forms.Button bScript;
		private System.Windows.Forms.ComboBox cbServeri;
		private System.Windows.Forms.CheckBox ckbSistemni;
		private System.Windows.Forms.ListBox lbTablici;
		private System.Windows.Forms.ProgressBar pbOperaciq;
		private System.Windows.Forms.Label lImeKomponent;
		private System.Windows.Forms.Label lImeTablica;
		private System.Windows.Forms.ProgressBar pbTablici;
		private System.ComponentModel.BackgroundWorker bgwScript;
		private System.Windows.Forms.CheckBox ckbDanni;
		private System.Windows.Forms.Button bIzpalnenie;

		/// <summary>
		/// Shared by UI handlers and the worker, and replaced whenever a server is chosen.
		/// IsSystemObject is preloaded for the filtered object types so that checking it does not
		/// fetch each object separately.
		/// </summary>
		private Microsoft.SqlServer.Management.Smo.Server serv;
		/// <summary>
		/// Opened just before the worker starts, written only by ScriptDB and ScriptTable, and
		/// closed in RunWorkerCompleted.
		/// </summary>
		private StreamWriter file;
		/// <summary>
		/// True only when this run created InsertGenerator itself, so cleanup drops only a
		/// procedure the form added.
		/// </summary>
		private bool bCreateSP;
		/// <summary>
		/// Name of the database being scripted. With connection arguments it stays null when the
		/// database is absent, and Load uses that to close the form.
		/// </summary>
		private string sImeDB;
		/// <summary>
		/// True only for the constructor with connection arguments. It disables the interactive
		/// controls in Load and makes completion close the form.
		/// </summary>
		private bool bVanshnoStartirane;
		/// <summary>
		/// Tables already handled for data in the current run. ScriptTable checks it before
		/// recursing into referenced tables, and ScriptDB skips tables found in it, so with data
		/// enabled a referenced table is scripted before the table that refers to it.
		/// </summary>
		private List<string> tabliciDanni;

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{

			this.bIzhod = new System.Windows.Forms.Button();
			this.cbDB = new System.Windows.Forms.ComboBox();
			this.bScript = new System.Windows.Forms.Button();
			this.cbServeri = new System.Windows.Forms.ComboBox();
			this.ckbSistemni = new System.Windows.Forms.CheckBox();
			this.lbTablici = new System.Windows.Forms.ListBox();
			this.pbOperaciq = new System.Windows.Forms.ProgressBar();
			this.lImeKomponent = new System.Windows.Forms.Label();
			this.lImeTablica = new System.Windows.Forms.Label();
			this.pbTablici = new System.Windows.Forms.ProgressBar();
			this.bgwScript = new System.ComponentModel.BackgroundWorker();
			this.ckbDanni = new System.Windows.Forms.CheckBox();
			this.bIzpalnenie = new System.Windows.Forms.Button();
			System.Windows.Forms.Label label1 =		new System.Windows.Forms.Label();
			System.Windows.Forms.Label label2 =		new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// label1
			// 
			label1.AutoSize = true;
			label1.Location = new System.Drawing.Point(12, 49);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(68, 13);
			label1.TabIndex = 4;
			label1.Text = "База данни:";
			// 
			// label2
			// 
			label2.AutoSize = true;
			label2.Location = new System.Drawing.Point(12, 9);
			label2.Name = "label2";
			label2.Size = new System.Drawing.Size(55, 13);
			label2.TabIndex = 5;
			label2.Text = "Сървъри:";
			// 
			// bIzhod
			// 
			this.bIzhod.Anchor = (System.Windows.Forms.AnchorStyles) (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.bIzhod.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.bIzhod.Location = new System.Drawing.Point(190, 301);
			this.bIzhod.Name = "bIzhod";
			this.bIzhod.Size = new System.Drawing.Size(75, 23);
			this.bIzhod.TabIndex = 1;
			this.bIzhod.Text = "Изход";
			this.bIzhod.UseVisualStyleBackColor = true;
			this.bIzhod.Click += new System.EventHandler(this.bIzhod_Click);
			// 
			// cbDB
			// 
			this.cbDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbDB.FormattingEnabled = true;
			this.cbDB.Location = new System.Drawing.Point(12, 65);
			this.cbDB.Name = "cbDB";
			this.cbDB.Size = new System.Drawing.Size(131, 21);
			this.cbDB.TabIndex = 2;
			this.cbDB.SelectedIndexChanged += new System.EventHandler(this.cbDB_SelectedIndexChanged);
			// 
			// bScript
			// 
			this.bScript.Anchor = (System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right));
			this.bScript.FlatAppearance.BorderColor = System.Drawing.Color.Black;
			this.bScript.Location = new System.Drawing.Point(109, 301);
			this.bScript.Name = "bScript";
			this.bScript.Size = new System.Drawing.Size(75, 23);
			this.bScript.TabIndex = 3;
			this.bScript.Text = "Скрипт";
			this.bScript.UseVisualStyleBackColor = true;
			this.bScript.Click += new System.EventHandler(this.bScript_Click);
			// 
			// cbServeri
			// 
			this.cbServeri.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbServeri.FormattingEnabled = true;
			this.cbServeri.Location = new System.Drawing.Point(12, 25);
			this.cbServeri.Name = "cbServeri";
			this.cbServeri.Size = new System.Drawing.Size(253, 21);
			this.cbServeri.TabIndex = 6;
			this.cbServeri.SelectedIndexChanged += new System.EventHandler(this.cbServeri_SelectedIndexChanged);
			// 
			// ckbSistemni
			// 
			this.ckbSistemni.AutoSize = true;
			this.ckbSistemni.Location = new System.Drawing.Point(149, 67);
			this.ckbSistemni.Name = "ckbSistemni";
			this.ckbSistemni.Size = new System.Drawing.Size(116, 17);
			this.ckbSistemni.TabIndex = 7;
			this.ckbSistemni.Text = "Включи системни";
			this.ckbSistemni.UseVisualStyleBackColor = true;
			this.ckbSistemni.CheckedChanged += new System.EventHandler(this.cbSistemni_CheckedChanged);
			// 
			// lbTablici
			// 
			this.lbTablici.FormattingEnabled = true;
			this.lbTablici.Location = new System.Drawing.Point(12, 109);
			this.lbTablici.Name = "lbTablici";
			this.lbTablici.Size = new System.Drawing.Size(253, 147);
			this.lbTablici.TabIndex = 8;
			// 
			// pbOperaciq
			// 
			this.pbOperaciq.Location = new System.Drawing.Point(135, 282);
			this.pbOperaciq.Name = "pbOperaciq";
			this.pbOperaciq.Size = new System.Drawing.Size(130, 13);
			this.pbOperaciq.TabIndex = 9;
			this.pbOperaciq.Visible = false;
			// 
			// lImeKomponent
			// 
			this.lImeKomponent.AutoSize = true;
			this.lImeKomponent.Location = new System.Drawing.Point(12, 282);
			this.lImeKomponent.Name = "lImeKomponent";
			this.lImeKomponent.Size = new System.Drawing.Size(0, 13);
			this.lImeKomponent.TabIndex = 10;
			// 
			// lImeTablica
			// 
			this.lImeTablica.AutoSize = true;
			this.lImeTablica.Location = new System.Drawing.Point(12, 262);
			this.lImeTablica.Name = "lImeTablica";
			this.lImeTablica.Size = new System.Drawing.Size(0, 13);
			this.lImeTablica.TabIndex = 11;
			// 
			// pbTablici
			// 
			this.pbTablici.Location = new System.Drawing.Point(135, 262);
			this.pbTablici.Name = "pbTablici";
			this.pbTablici.Size = new System.Drawing.Size(130, 13);
			this.pbTablici.TabIndex = 12;
			this.pbTablici.Visible = false;
			// 
			// bgwScript
			// 
			this.bgwScript.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgwScript_DoWork);
			this.bgwScript.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgwScript_RunWorkerCompleted);
			// 
			// ckbDanni
			// 
			this.ckbDanni.AutoSize = true;
			this.ckbDanni.Checked = true;
			this.ckbDanni.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ckbDanni.Location = new System.Drawing.Point(149, 90);
			this.ckbDanni.Name = "ckbDanni";
			this.ckbDanni.Size = new System.Drawing.Size(65, 17);
			this.ckbDanni.TabIndex = 13;
			this.ckbDanni.Text = "+ данни";
			this.ckbDanni.UseVisualStyleBackColor = true;
			// 
			// bIzpalnenie
			// 
			this.bIzpalnenie.Location = new System.Drawing.Point(12, 301);
			this.bIzpalnenie.Name = "bIzpalnenie";
			this.bIzpalnenie.Size = new System.Drawing.Size(80, 23);
			this.bIzpalnenie.TabIndex = 14;
			this.bIzpalnenie.Text = "Изпълнение";
			this.bIzpalnenie.UseVisualStyleBackColor = true;
			this.bIzpalnenie.Click += new System.EventHandler(this.bIzpalnenie_Click);
			// 
			// frmSqlServer
			// 
			this.AcceptButton = this.bScript;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.bIzhod;
			this.ClientSize = new System.Drawing.Size(277, 336);
			this.Controls.Add(this.bIzpalnenie);
			this.Controls.Add(this.ckbDanni);
			this.Controls.Add(this.pbTablici);
			this.Controls.Add(this.lImeTablica);
			this.Controls.Add(this.lImeKomponent);
			this.Controls.Add(this.pbOperaciq);
			this.Controls.Add(this.lbTablici);
			this.Controls.Add(this.ckbSistemni);
			this.Controls.Add(this.cbServeri);
			this.Controls.Add(label2);
			this.Controls.Add(label1);
			this.Controls.Add(this.bScript);
			this.Controls.Add(this.cbDB);
			this.Controls.Add(this.bIzhod);
			this.MaximizeBox = false;
			this.Name = "frmSqlServer";
			this.Text = "Генeриране на Sql скрипт";
			this.Load += new System.EventHandler(this.frmSqlServer_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Interactive start: the servers are filled in Load, and serv stays unset until a server
		/// is selected.
		/// </summary>
		public frmSqlServer()
		{
			InitializeComponent();

			bVanshnoStartirane = false;
			tabliciDanni = new List<string>();

		}

		/// <summary>
		/// Non-interactive start with a SQL login. If the database is not on the server, it warns
		/// and returns with sImeDB and file left null, and Load then closes the form.
		/// </summary>
		public frmSqlServer(string server, string user, SecureString pass, string db, string scFileName)
		{
			InitializeComponent();
			bVanshnoStartirane = true;
			tabliciDanni = new List<string>();

			serv = new Server(new ServerConnection(server, user, pass));
			serv.SetDefaultInitFields(typeof(StoredProcedure), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(Index), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(UserDefinedFunction), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(Trigger), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(User), "IsSystemObject");

			if (!serv.Databases.Contains(db))
			{
				MessageBox.Show("Базата данни '" + db + "' не съществува на сървър '" + server + "'!", "Скрипт на база данни", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			sImeDB = db;
			// The second argument false overwrites any existing file. Encoding.Unicode writes
			// UTF-16 with a byte order mark.
			file = new StreamWriter(scFileName, false, Encoding.Unicode);
		}

		private void frmSqlServer_Load(object sender, System.EventArgs e)
		{
			// When the form has an owner, the SQL execution window cannot be opened from it.
			if (this.Owner != null) { bIzpalnenie.Enabled = false; }
			if (bVanshnoStartirane)
			{
				// Close is posted with BeginInvoke, so it runs after Load has returned.
				if (sImeDB == null) { this.BeginInvoke(new MethodInvoker(this.Close)); return; }
				// The chained assignment disables all three controls and clears bCreateSP in one
				// statement.
				bScript.Enabled = bIzpalnenie.Enabled = cbServeri.Enabled = bCreateSP = false;
				// The SMO collection indexer yields null when no procedure of that name exists.
				StoredProcedure sp = serv.Databases[sImeDB].StoredProcedures["InsertGenerator"];
				if (sp == null)
				{
					bCreateSP = true;
					// If creation fails, the user chooses between continuing with structure only
					// and stopping. Answering No returns before the worker is started.
					try { serv.Databases[sImeDB].ExecuteNonQuery(spInsertGeneratorSQL.sInsertGeneratorSQL); }
					catch (Exception)
					{
						bCreateSP = false;
						if (MessageBox.Show(this, "Грешка при създаването на сторната процедура 'InsertGenerator', необходима за прехвърлянето на данните в таблиците!\nИскате ли да продължите? (Ще бъде създаден скрипт само за структурата на базата данни.)", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.No) { return; }
					}
				}
				this.Cursor = Cursors.WaitCursor;
				pbOperaciq.Show(); pbTablici.Show();
				// -1 selects the whole-database path in bgwScript_DoWork.
				this.bgwScript.RunWorkerAsync(-1);
			}
			else { GetServers(ref cbServeri); }
		}

		/// <summary>
		/// Fills the combo from two sources: network enumeration (false means not limited to local
		/// instances) and the local registry list of installed instances. FindStringExact keeps
		/// duplicates out. Errors are shown in a message box, not thrown.
		/// </summary>
		public static void GetServers(ref ComboBox cmbServers)
		{
			try
			{
				cmbServers.Items.Clear();
				DataTable dtblsrv = SmoApplication.EnumAvailableSqlServers(false);
				if (dtblsrv.Rows.Count > 0)
				{
					foreach (DataRow dr in dtblsrv.Rows)
					{
						if (cmbServers.FindStringExact((string)dr["Name"]) == -1)
							cmbServers.Items.Add(dr["Name"]);
					}

				}
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
				// InstalledInstances is a multi-string value, so it is read as string[]. A missing
				// key or value leaves instances null.
				string[] instances = key == null ? null : (string[])key.GetValue("InstalledInstances");
				if (instances != null && instances.Length > 0)
				{
					foreach (string element in instances)
					{
						string srv = "";
						// The default instance is reached by machine name alone; a named instance
						// becomes machine\instance, e.g. instance SQLEXPRESS on machine PC1 gives
						// PC1\SQLEXPRESS.
						if (element == "MSSQLSERVER")
							srv = System.Environment.MachineName;
						else
							srv = System.Environment.MachineName + @"\" + element;
						if (cmbServers.FindStringExact(srv) == -1)
							cmbServers.Items.Add(srv);
					}
				}
				// The local default instance is preferred, then the first entry. With no entries
				// the index stays -1. Setting the index on cbServeri raises its
				// SelectedIndexChanged, which connects and lists databases.
				cmbServers.SelectedIndex = cmbServers.FindStringExact(System.Environment.MachineName);
				if (cmbServers.SelectedIndex < 0 && cmbServers.Items.Count > 0)
					cmbServers.SelectedIndex = 0;
			}
			catch (SmoException ex) { DisplayErrorMessage(ex); }
			catch (System.Exception exp) { DisplayErrorMessage(exp); }
		}


		/// <summary>
		/// Walks the InnerException chain and puts each message on its own line. For example, an
		/// exception with two nested inner exceptions produces three lines.
		/// </summary>
		public static void DisplayErrorMessage(System.Exception ex)
		{
			string msg = ex.Message;
			while (ex.InnerException != null)
			{
				msg += Environment.NewLine + ex.InnerException.Message;
				ex = ex.InnerException;
			}
			MessageBox.Show(msg, " - Error", MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
		}

		private void bIzhod_Click(object sender, System.EventArgs e)
		{
			// Confirmation is asked only while the worker is busy. Without an owner the whole
			// application exits; otherwise only this form closes.
			if (!bgwScript.IsBusy || (bgwScript.IsBusy && MessageBox.Show(this, "В момента се генерира скрипт!\nСигурни ли сте, че искате да излезете от програмата?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
			{
				if (this.Owner == null) { Application.Exit(); }
				else { this.Close(); }
			}
		}

		private void cbServeri_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cbServeri.SelectedIndex < 0)
				return;
			// A new Server is built by name with the default connection settings each time the
			// selection changes.
			serv = new Server(cbServeri.SelectedItem.ToString());
			serv.SetDefaultInitFields(typeof(StoredProcedure), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(Index), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(UserDefinedFunction), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(Trigger), "IsSystemObject");
			serv.SetDefaultInitFields(typeof(User), "IsSystemObject");
			try { EnumDB(); }
			catch (System.Exception exp) { this.Cursor = Cursors.Default; DisplayErrorMessage(exp); }
		}

		/// <summary>
		/// Rebuilds the database list and clears the table list. System databases are included only
		/// when the checkbox is set, and the checkbox handler calls this again to refresh.
		/// </summary>
		private void EnumDB()
		{
			this.Cursor = Cursors.WaitCursor;
			this.cbDB.Items.Clear();
			this.lbTablici.Items.Clear();
			foreach (Database db in serv.Databases)
			{
				if (ckbSistemni.Checked || !db.IsSystemObject)
					cbDB.Items.Add(db.Name);
			}
			this.Cursor = Cursors.Default;
		}
		private void cbSistemni_CheckedChanged(object sender, System.EventArgs e)
		{ EnumDB(); }

		/// <summary>
		/// Lists the tables of the chosen database, sorted by name, taking the third column of each
		/// EnumObjects row as the entry.
		/// </summary>
		private void cbDB_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cbDB.SelectedIndex < 0)
				return;
			this.Cursor = Cursors.WaitCursor;
			this.lbTablici.Items.Clear();
			Database dbSelected = new Database(serv, cbDB.SelectedItem.ToString());
			DataTable appList = dbSelected.EnumObjects(DatabaseObjectTypes.Table, Microsoft.SqlServer.Management.Smo.SortOrder.Name);
			foreach (DataRow row in appList.Rows)
			{
				lbTablici.Items.Add(row[2].ToString());
			}
			this.Cursor = Cursors.Default;
		}
		#region Script
		private void bScript_Click(object sender, System.EventArgs e)
		{
			tabliciDanni.Clear();
			if (this.cbDB.SelectedIndex < 0)
			{
				MessageBox.Show(this, "Не сте избрали база данни, за която да се създаде скрипт!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			SaveFileDialog saveFile = new SaveFileDialog();
			saveFile.AddExtension = true; saveFile.CheckPathExists = true; saveFile.CheckFileExists = false;
			saveFile.DefaultExt = "sql"; saveFile.OverwritePrompt = true; saveFile.RestoreDirectory = true;
			saveFile.Filter = "Sql скрипт (*.sql)|*.sql";
			if (saveFile.ShowDialog() != DialogResult.OK) { return; }

			bScript.Enabled = false;
			this.bCreateSP = false;
			// IzbranElement is used here on the UI thread, where it reads SelectedItem directly.
			sImeDB = this.IzbranElement(cbDB).ToString();
			// The procedures listed by an earlier script are read again, so that the InsertGenerator
			// created below is found when the table data is written.
			serv.Databases[sImeDB].StoredProcedures.Refresh();
			StoredProcedure sp = serv.Databases[sImeDB].StoredProcedures["InsertGenerator"];
			bCreateSP = false;
			// The helper is created only when data export is requested and the procedure does not
			// already exist.
			if (sp == null && this.ckbDanni.Checked)
			{
				bCreateSP = true;
				try { serv.Databases[sImeDB].ExecuteNonQuery(spInsertGeneratorSQL.sInsertGeneratorSQL); }
				catch (Exception)
				{
					bCreateSP = false;
					if (MessageBox.Show(this, "Грешка при създаването на сторната процедура 'InsertGenerator', необходима за прехвърлянето на данните в таблиците!\nИскате ли да продължите? (Ще бъде създаден скрипт само за структурата на базата данни.)", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.No) { return; }
				}
			}

			this.Cursor = Cursors.WaitCursor;
			file = new StreamWriter(saveFile.FileName, false, Encoding.Unicode);

			pbOperaciq.Show(); pbTablici.Show();
			// SelectedIndex is -1 when no table is selected, which scripts the whole database;
			// otherwise only the selected table is scripted.
			this.bgwScript.RunWorkerAsync(this.lbTablici.SelectedIndex);
		}

		/// <summary>
		/// Writes sections in a fixed order: database creation, then tables, then procedures, user
		/// functions, database triggers and roles. Each object is followed by GO. pbOperaciq tracks
		/// items within the current section, and pbTablici tracks tables.
		/// </summary>
		private void ScriptDB()
		{
			tabliciDanni.Clear();
			Database dbSelected = serv.Databases[sImeDB];
			ScriptingOptions options = new ScriptingOptions();
			options.AppendToFile = true;
			options.ClusteredIndexes = true; options.EnforceScriptingOptions = true;
			options.FullTextCatalogs = true; options.FullTextIndexes = true;
			options.IncludeDatabaseContext = true; options.IncludeHeaders = true;
			// IncludeIfNotExists wraps creations in existence checks, so the script can run
			// against a database that already has some of the objects.
			options.IncludeIfNotExists = true; options.Indexes = true;
			options.NoIdentities = false; options.ScriptDrops = false;
			options.ToFileOnly = false; options.Triggers = true;
			options.Default = true;
			options.WithDependencies = true;

			int iCounter = 0;
			StringCollection collection = (new Database(serv, sImeDB)).Script(options);
			ImeKomponent("Създаване на базата");
			ProgresKomponent(0); MaxKomponent(collection.Count);
			foreach (string str in collection)
			{
				file.WriteLine(str);
				ProgresKomponent(++iCounter);
			}
			file.WriteLine("GO");
			file.WriteLine();

			ProgresTablica(0); iCounter = 0;
			MaxTablica(dbSelected.Tables.Count);
			foreach (Table objTable in dbSelected.Tables)
			{
				// The diagram table is skipped, as is any table already written as a dependency of
				// an earlier one. The table counter still advances for both.
				if (objTable.Name != "sysdiagrams" && !this.tabliciDanni.Contains(objTable.Name))
					ScriptTable(objTable.Name);
				ProgresTablica(++iCounter);
			}
			// The helper is dropped after the tables and before procedures are scripted, so it is
			// not written into the script as a user procedure.
			if (bCreateSP)
			{
				try { this.serv.Databases[sImeDB].ExecuteNonQuery("drop procedure InsertGenerator"); }
				catch (Exception)
				{
					// Answering No ends ScriptDB here, leaving procedures, functions, triggers and
					// roles out of the script. RunWorkerCompleted still runs.
					if (MessageBox.Show("Създадената от програмата процедура 'InsertGenerator' не може да бъде изтрита!\nИскате ли да продължите въпреки това?", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) { return; }
				}
			}
			ImeTablica(this.sImeDB);

			ImeKomponent("Сторни процедури"); ProgresKomponent(0); iCounter = 0;
			MaxKomponent(dbSelected.StoredProcedures.Count);
			foreach (StoredProcedure SPL in dbSelected.StoredProcedures)
			{
				// System procedures are written only when the system-objects checkbox is set. The
				// same rule applies to functions and triggers below.
				if (!SPL.IsSystemObject || this.ckbSistemni.Checked)
				{
					StringCollection script = SPL.Script(options);
					foreach (string str in script) { file.WriteLine(str); }
					file.WriteLine("GO"); file.WriteLine();
				}
				ProgresKomponent(++iCounter);
			}

			ImeKomponent("Потребителски функции"); ProgresKomponent(0); iCounter = 0;
			MaxKomponent(dbSelected.UserDefinedFunctions.Count);
			foreach (UserDefinedFunction UDF in dbSelected.UserDefinedFunctions)
			{
				if (!UDF.IsSystemObject || this.ckbSistemni.Checked)
				{
					StringCollection script = UDF.Script(options);
					foreach (string str in script) { file.WriteLine(str); }
					file.WriteLine("GO"); file.WriteLine();
				}
				ProgresKomponent(++iCounter);
			}

			ImeKomponent("Тригери"); ProgresKomponent(0); iCounter = 0;
			MaxKomponent(dbSelected.Triggers.Count);
			foreach (Trigger database_trigger in dbSelected.Triggers)
			{
				if (!database_trigger.IsSystemObject || this.ckbSistemni.Checked)
				{
					StringCollection script = database_trigger.Script(options);
					foreach (string str in script) { file.WriteLine(str); }
					file.WriteLine("GO"); file.WriteLine();
				}
				ProgresKomponent(++iCounter);
			}

			ImeKomponent("Роли"); ProgresKomponent(0); iCounter = 0;
			MaxKomponent(dbSelected.Roles.Count);
			foreach (DatabaseRole item in dbSelected.Roles)
			{
				// Fixed roles and public are skipped. Initialize(true) loads all role properties
				// before Script is called.
				if (!item.IsFixedRole && item.Name != "public")
				{
					item.Initialize(true);

					StringCollection strDR = item.Script();
					foreach (string str in strDR) { file.WriteLine(str); }
					file.WriteLine("GO\r\n");
					foreach (ObjectPermissionInfo p in dbSelected.EnumObjectPermissions(item.Name))
					{
						// Only permissions whose grantee is a non-fixed database role are written.
						// Each line joins the ToString forms of state and type with the object and
						// grantee names.
						if (p.GranteeType.ToString() == "DatabaseRole" && !dbSelected.Roles[p.Grantee].IsFixedRole)
							file.WriteLine(p.PermissionState.ToString() + " " + p.PermissionType.ToString() + " on " + p.ObjectName + " to " + p.Grantee);
					}
					file.WriteLine("GO");
				}
				ProgresKomponent(++iCounter);
			}
		}

		/// <summary>
		/// Scripts one table: its definition, indexes, foreign keys and triggers, then, when data
		/// is requested, its rows as INSERT statements. It calls itself for referenced tables
		/// first.
		/// </summary>
		private void ScriptTable(string imeTablica)
		{
			ImeTablica("Таблица '" + imeTablica + "'");
			ScriptingOptions optionsT = new ScriptingOptions();
			optionsT.AppendToFile = true;
			optionsT.ClusteredIndexes = true; optionsT.EnforceScriptingOptions = true;
			optionsT.FullTextCatalogs = true; optionsT.FullTextIndexes = true;
			optionsT.IncludeDatabaseContext = true; optionsT.IncludeHeaders = true;
			optionsT.IncludeIfNotExists = true; optionsT.Indexes = true;
			optionsT.NoIdentities = false; optionsT.ScriptDrops = false;
			optionsT.ToFileOnly = false; optionsT.Triggers = true;
			optionsT.WithDependencies = true;
			int iCounter = 0;

			Table tabl = serv.Databases[sImeDB].Tables[imeTablica];
			StringCollection sctabl = tabl.Script(optionsT);
			ImeKomponent("Създаване на таблицата");
			MaxKomponent(sctabl.Count);
			ProgresKomponent(0);
			foreach (string str in sctabl)
			{
				file.WriteLine(str);
				ProgresKomponent(++iCounter);
			}
			file.WriteLine("GO");
			file.WriteLine();

			ImeKomponent("Индекси");
			MaxKomponent(tabl.Indexes.Count);
			ProgresKomponent(0); iCounter = 0;
			foreach (Index ind in tabl.Indexes)
			{
				if (!ind.IsSystemObject || ckbSistemni.Checked)
				{
					// Indexes and triggers get options with only IncludeIfNotExists, not the full
					// optionsT set.
					StringCollection script = ind.Script(new ScriptingOptions(ScriptOption.IncludeIfNotExists));
					foreach (string str in script) { file.WriteLine(str); }
					file.WriteLine("GO");
					file.WriteLine();
				}
				ProgresKomponent(++iCounter);
			}

			ImeKomponent("Външни ключове");
			ProgresKomponent(0); iCounter = 0;
			MaxKomponent(tabl.ForeignKeys.Count);
			optionsT.WithDependencies = false;
			foreach (ForeignKey key in tabl.ForeignKeys)
			{
				StringCollection script = key.Script();
				foreach (string str in script) { file.WriteLine(str); }
				file.WriteLine("GO");
				file.WriteLine();
				ProgresKomponent(++iCounter);
			}

			ImeKomponent("Тригери");
			ProgresKomponent(0); iCounter = 0;
			MaxKomponent(tabl.Triggers.Count);
			foreach (Trigger trg in tabl.Triggers)
			{
				if (!trg.IsSystemObject || ckbSistemni.Checked)
				{
					StringCollection script = trg.Script(new ScriptingOptions(ScriptOption.IncludeIfNotExists));
					foreach (string str in script) { file.WriteLine(str); }
					file.WriteLine("GO");
					file.WriteLine();
				}
				ProgresKomponent(++iCounter);
			}
			if (ckbDanni.Checked)
			{
				StoredProcedure sp = serv.Databases[sImeDB].StoredProcedures["InsertGenerator"];
				// Without the helper procedure, no data is written for this table, and its
				// referenced tables are not scripted here.
				if (sp == null) { return; }
				// The table is marked before recursing, so a foreign key that leads back to it
				// does not script it again. For example, if Orders references Customers, Customers
				// is scripted with its data before the Orders rows are written.
				if (!tabliciDanni.Contains(imeTablica)) { tabliciDanni.Add(imeTablica); }
				foreach (ForeignKey key in serv.Databases[sImeDB].Tables[imeTablica].ForeignKeys)
				{
					if (!tabliciDanni.Contains(key.ReferencedTable))
					{
						this.ScriptTable(key.ReferencedTable);
						this.tabliciDanni.Add(key.ReferencedTable);
					}
				}
				// Single quotes in the name are doubled for the string literal, e.g. O'Brien
				// becomes 'O''Brien'. Each result row's first column is written as one script
				// line.
				DataSet ds1 = serv.Databases[sImeDB].ExecuteWithResults("exec InsertGenerator '" + imeTablica.Replace("'", "''") + "'");
				ImeKomponent("Данни");
				ProgresKomponent(0); iCounter = 0;
				MaxKomponent(ds1.Tables[0].Rows.Count);
				bool Identity = false;
				foreach (Column c in tabl.Columns)
				{
					// A table has at most one identity column, so the loop stops at the first one.
					// IDENTITY_INSERT is switched on so the inserts can keep the original identity
					// values, and it is turned off after the rows.
					if (c.Identity) { Identity = true; file.WriteLine("SET IDENTITY_INSERT " + imeTablica + " ON"); file.WriteLine("GO"); file.WriteLine(); break; }
				}
				file.WriteLine();
				foreach (DataRow r in ds1.Tables[0].Rows)
				{
					file.WriteLine(r[0].ToString());
					ProgresKomponent(++iCounter);
				}
				file.WriteLine("GO"); file.WriteLine();
				if (Identity) { file.WriteLine("SET IDENTITY_INSERT " + imeTablica + " OFF"); file.WriteLine("GO"); file.WriteLine(); }
				tabliciDanni.Add(imeTablica);
			}
		}

		#region За работа в нишка
		private delegate void ImeTablicaCallback(string text);
		/// <summary>
		/// Each wrapper in this region checks InvokeRequired and, on the worker thread, calls
		/// itself again through Invoke on the UI thread. The worker waits until the control is
		/// updated.
		/// </summary>
		private void ImeTablica(string text)
		{
			if (this.lImeTablica.InvokeRequired)
			{
				ImeTablicaCallback d = new ImeTablicaCallback(ImeTablica);
				this.Invoke(d, new object[] { text });
			}
			else
			{ this.lImeTablica.Text = text; }
		}
		private delegate void ImeKomponentCallback(string text);
		private void ImeKomponent(string text)
		{
			if (this.lImeKomponent.InvokeRequired)
			{
				ImeKomponentCallback d = new ImeKomponentCallback(ImeKomponent);
				this.Invoke(d, new object[] { text });
			}
			else
			{ this.lImeKomponent.Text = text; }
		}
		private delegate void ProgresTablicaCallback(int stoinost);
		/// <summary>
		/// A progress bar rejects values above its Maximum, so callers set the maximum for a
		/// section before counting up to it.
		/// </summary>
		private void ProgresTablica(int stoinost)
		{
			if (this.pbTablici.InvokeRequired)
			{
				ProgresTablicaCallback d = new ProgresTablicaCallback(ProgresTablica);
				this.Invoke(d, new object[] { stoinost });
			}
			else
			{ this.pbTablici.Value = stoinost; }
		}
		private delegate void MaxTablicaCallback(int max);
		private void MaxTablica(int max)
		{
			if (this.pbTablici.InvokeRequired)
			{
				MaxTablicaCallback d = new MaxTablicaCallback(MaxTablica);
				this.Invoke(d, new object[] { max });
			}
			else
			{ this.pbTablici.Maximum = max; }
		}
		private delegate void MaxKomponentCallback(int max);
		private void MaxKomponent(int max)
		{
			if (this.pbOperaciq.InvokeRequired)
			{
				MaxKomponentCallback d = new MaxKomponentCallback(MaxKomponent);
				this.Invoke(d, new object[] { max });
			}
			else
			{ this.pbOperaciq.Maximum = max; }
		}
		private delegate void ProgresKomponentCallback(int stoinost);
		private void ProgresKomponent(int stoinost)
		{
			if (this.pbOperaciq.InvokeRequired)
			{
				ProgresKomponentCallback d = new ProgresKomponentCallback(ProgresKomponent);
				this.Invoke(d, new object[] { stoinost });
			}
			else
			{ this.pbOperaciq.Value = stoinost; }
		}
		#endregion

		/// <summary>
		/// The argument is the int passed to RunWorkerAsync. The selected table is read through
		/// IzbranElement because this runs off the UI thread. Exceptions thrown here arrive in
		/// RunWorkerCompleted as e.Error.
		/// </summary>
		private void bgwScript_DoWork(object sender, DoWorkEventArgs e)
		{
			if ((int)e.Argument < 0)
			{
				this.ScriptDB();
			}
			else
			{
				this.ScriptTable(IzbranElement(this.lbTablici).ToString());
			}
		}

		/// <summary>
		/// Runs on the UI thread after success, failure or cancellation. The file is closed first
		/// so the written script is flushed in every case.
		/// </summary>
		private void bgwScript_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			file.Close();
			if (this.bCreateSP)
			{
				// ScriptDB may already have dropped the helper, so the drop is attempted only when
				// the procedure is still found.
				if (serv.Databases[sImeDB].StoredProcedures["InsertGenerator"] != null)
				{
					try { serv.Databases[sImeDB].ExecuteNonQuery("drop procedure InsertGenerator"); }
					catch (Exception)
					{ MessageBox.Show(this, "Създадената от програмата процедура 'InsertGenerator' не може да бъде изтрита!\n", this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Stop); }
				}
			}
			if (e.Error != null)
			{ DisplayErrorMessage(e.Error); }
			else if (!e.Cancelled)
			{ MessageBox.Show(this, "Създаването на скрипта приключи!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information); }
			else
			{ MessageBox.Show(this, "Създаването на скрипта беше прекъснато!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning); }
			pbTablici.Visible = false; ImeTablica("");
			pbOperaciq.Visible = false; lImeKomponent.Text = "";
			bScript.Enabled = true;
			this.Cursor = Cursors.Default;
			// A non-interactive start closes the form once the script is finished.
			if (bVanshnoStartirane)
				this.Close();
		}
		#endregion

		private delegate object IzbranElementCallback(object control);
		/// <summary>
		/// Returns SelectedItem of a ListBox or ComboBox, marshalled to the UI thread when needed.
		/// Only a runtime type named exactly ListBox takes the first branch; any other control is
		/// cast to ComboBox.
		/// </summary>
		private object IzbranElement(object control)
		{
			if (control.GetType().Name == "ListBox")
			{
				if (((ListBox)control).InvokeRequired)
				{
					IzbranElementCallback d = new IzbranElementCallback(IzbranElement);
					return this.Invoke(d, new object[] { control });
				}
				return ((ListBox)control).SelectedItem;
			}
			else
			{
				if (((ComboBox)control).InvokeRequired)
				{
					IzbranElementCallback d = new IzbranElementCallback(IzbranElement);
					return this.Invoke(d, new object[] { control });
				}
				return ((ComboBox)control).SelectedItem;
			}
		}

		/// <summary>
		/// Opens frmExecSql modally, owned by this form.
		/// </summary>
		private void bIzpalnenie_Click(object sender, EventArgs e)
		{
			frmExecSql f = new frmExecSql();
			f.ShowDialog(this);
		}
	}
}
