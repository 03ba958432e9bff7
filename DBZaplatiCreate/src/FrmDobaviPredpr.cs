/*
 * Adds a company to a payroll setup on SQL Server through SMO. It connects, picks the next free
 * ZWinZP database number and creates ZWinMainDB from an embedded script if that database is
 * absent. It then registers the company in ZWinMainDB, creates the company database from a second
 * script, grants the login access and, in interactive mode, writes the Bulstat and OID rows. The
 * work is done by DobaviPredpriqtie, which is reached either from the Add button after validation
 * or straight from the import constructor. The connection fields and novoImeDB are the state the
 * steps share, and novoImeDB is read afterwards through novaDB.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Configuration.Install;

namespace DBZaplatiCreate
{
    /// <summary>
    /// Dialog whose OK result means the company was added; Cancel comes from the close button.
    /// </summary>
    public class FrmDobaviPredpr : Form
    {
        /// <summary>
        /// Server name and login are fixed at construction, while the click handler may overwrite
        /// sPassword with the typed password before the add runs.
        /// </summary>
        private string sServer, sLogin, sPassword, novoImeDB;
        /// <summary>
        /// True only when built by the import constructor; it makes DobaviPredpriqtie skip the
        /// inserts into the new database's bulstat and oid tables.
        /// </summary>
        private bool bImport = false;
        /// <summary>
        /// Return value of DobaviPredpriqtie: 0 when the company was added, -1 when it already
        /// existed or an exception was caught.
        /// </summary>
        private int res;

        public FrmDobaviPredpr(string dbServer, string login, string pass)
        {
            // Creates the controls, including dtpRabMesec, so it has to run before that picker is
            // given its value below.
            InitializeComponent();
            sServer = dbServer;
            sLogin = login;
            sPassword = pass;
            // The working month defaults to the first day of the current month.
            dtpRabMesec.Value = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
        }

        /// <summary>
        /// Import mode. It runs the whole add during construction without the form's controls.
        /// Bulstat and OID are empty, and bImport skips their rows. The result is read through
        /// uspeshno.
        /// </summary>
        public FrmDobaviPredpr(string dbServer, string login, string predpr, string pass)
        {
            sServer = dbServer;
            sLogin = login;
            sPassword = pass;
            bImport = true;
            // The zero OID and the default DateTime are placeholders, because bImport keeps them
            // from ever being written.
            res = DobaviPredpriqtie("", predpr, 0, "", new DateTime());
        }

        /// <summary>
        /// Reads the name text box, which exists only when the interactive constructor ran
        /// InitializeComponent.
        /// </summary>
        public string dobavenoPredpr
        {
            get
            {
                return ePredpr.Text;
            }
        }

        /// <summary>
        /// Assigned as soon as DobaviPredpriqtie chooses a number, before the duplicate check, so
        /// it can hold a name even when the add returned -1; null until then.
        /// </summary>
        public string novaDB
        {
            get
            {
                return novoImeDB;
            }
        }

        public bool uspeshno
        {
            get
            {
                // Only the import constructor assigns res.
                return res == 0;
            }
        }

        /// <summary>
        /// Checks the fields in tab order and stops at the first one that fails, with a message and
        /// focus on that field; only when all pass does it run the add.
        /// </summary>
        private void bDobavi_Click(object sender, EventArgs e)
        {
            if (eBulstat.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели булстата на новото предприятие!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eBulstat.Focus();
                return;
            }
            int oidN = 0;
            // The box accepts at most two characters, and TryParse rejects anything that is not an
            // integer.
            if (eOIDNomer.Text == "" || !int.TryParse(eOIDNomer.Text, out oidN))
            {
                MessageBox.Show(this, "Не сте въвели ОИД на предприятието!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eOIDNomer.Focus();
                return;
            }
            if (ePredpr.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели името на новото предприятие!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                ePredpr.Focus();
                return;
            }
            if (eParola.Text == "")
            {
                MessageBox.Show(this, "Не сте въвели парола!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eParola.Focus();
                return;
            }
            // An empty sPassword means no password was given earlier. Otherwise the typed one must
            // match it.
            if (sPassword != "" && sPassword != eParola.Text)
            {
                MessageBox.Show(this, "Паролата не съвпада с въведената по-рано!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eParola.Focus();
                return;
            }
            // This password is used for the SQL connection and, when the login is created, as its
            // password.
            sPassword = eParola.Text;
            // DobaviPredpriqtie catches its own exceptions and returns, so the cursor is always
            // restored below.
            this.Cursor = Cursors.WaitCursor;
            if (DobaviPredpriqtie(eBulstat.Text, ePredpr.Text, oidN, eOidIme.Text, dtpRabMesec.Value) < 0)
            {
                // None keeps the modal form open so the user can change the input and try again.
                DialogResult = DialogResult.None;
            }
            else
            {
                // OK closes the dialog and reports success to the caller.
                DialogResult = DialogResult.OK;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Orders company database names by their numeric suffix. A name whose suffix does not
        /// parse sorts before a numeric one.
        /// </summary>
        private static int CompareDB(string x, string y)
        {
            // Drops the six-character "ZWinZP" prefix.
            string xNum = x.Substring(6);
            // Names reaching here passed the Contains("ZWinZP") filter, so they are at least six
            // characters long and Substring(6) does not throw.
            string yNum = y.Substring(6);
            int xn = 0, yn = 0;
            if (int.TryParse(xNum, out xn))
            {
                if (int.TryParse(yNum, out yn))
                {
                    return xn.CompareTo(yn);
                }
                else
                {
                    // Only x is numeric, so it sorts after y.
                    return 1;
                }
            }
            else
            {
                // For ZWinZPabc against ZWinZP002 the result is -1; when neither suffix parses,
                // the full names are compared ordinally.
                return int.TryParse(yNum, out yn) ? -1 : string.CompareOrdinal(x, y);
            }
        }

        /// <summary>
        /// Used for every user value placed inside quoted SQL text below.
        /// </summary>
        private static string SqlText(string s)
        {
            // Doubles single quotes for use inside a SQL string literal. null is returned
            // unchanged.
            return s == null ? s : s.Replace("'", "''");
        }

        private static string SqlName(string s)
        {
            // Bracket-quotes an identifier with "]" doubled. null gives "[]".
            return "[" + (s == null ? "" : s.Replace("]", "]]")) + "]";
        }

        /// <summary>
        /// Runs the whole add and returns 0 on success or -1 on failure, having already shown a
        /// message box either way. Steps: connect, choose the database name, create ZWinMainDB if
        /// needed, reject a duplicate, insert the company, create its database, then grant access
        /// and write the initial rows.
        /// </summary>
        private int DobaviPredpriqtie(string bulstat, string predpr, int oidN, string oidIme, DateTime dataPromqna)
        {
            try
            {
                bool bMainExists = false;
                bool bIntegratedAuth = false;
                Server srv;
                try
                {
                    // A SQL login is tried first. If it fails, Windows authentication is used, and
                    // bIntegratedAuth marks that the login may still have to be created below.
                    srv = new Server(new ServerConnection(sServer, sLogin, sPassword));
                    srv.ConnectionContext.Connect();
                }
                catch (Exception)
                {
                    srv = new Server(sServer);
                    srv.ConnectionContext.Connect();
                    bIntegratedAuth = true;
                }
                // maxN ends up as the highest number with no gap from 1, before the increment that
                // follows the loop.
                int maxN = 0;
                List<string> lDBs = new List<string>();
                foreach (Database db in srv.Databases)
                {
                    if (db.Name.Contains("ZWinZP"))
                    {
                        lDBs.Add(db.Name);
                    }
                    else if (db.Name == "ZWinMainDB")
                    {
                        bMainExists = true;
                    }
                }
                lDBs.Sort(CompareDB);
                foreach (string s in lDBs)
                {
                    int sn;
                    // Non-numeric suffixes sort first and are skipped here, so they do not advance
                    // the count.
                    if (!int.TryParse(s.Substring(6), out sn))
                    {
                        continue;
                    }
                    maxN++;
                    // The sorted numbers are compared with a running count to find the first gap.
                    // For ZWinZP001, ZWinZP002, ZWinZP004 the count reaches 3 at the third name; 4
                    // > 3, so it steps back to 2 and stops, and the increment below yields
                    // ZWinZP003. With no company databases the name is ZWinZP001.
                    if (sn > maxN)
                    {
                        maxN--;
                        break;
                    }
                }
                maxN++;
                // Zero-padded to three digits, so 3 gives "ZWinZP003".
                novoImeDB = "ZWinZP" + maxN.ToString("000");
                string cmdTxt = "";
                ServerConnection conCmd;
                // When ZWinMainDB is missing or the SQL login failed, the later commands run under
                // Windows authentication, the same identity used to connect above.
                if (bMainExists && !bIntegratedAuth)
                {
                    conCmd = new ServerConnection(sServer, sLogin, sPassword);
                }
                else
                {
                    conCmd = new ServerConnection(sServer);
                }
                // First-run path: ZWinMainDB does not exist yet on this server.
                if (!bMainExists)
                {
                    // The embedded main script runs in master and is relied on to create
                    // ZWinMainDB, which the lookup a few lines below needs.
                    string cmd = DBZaplatiCreate.Properties.Resources.DBZaplatiMain;
                    Database defdb = srv.Databases["master"];
                    defdb.ExecuteNonQuery(cmd);

                    if (bIntegratedAuth)
                    {
                        // The login is created only if it is absent. The role grants and the user
                        // in ZWinMainDB are applied every time this branch runs.
                        cmdTxt = "if not exists (select * from dbo.syslogins where loginname = '" + SqlText(sLogin) + @"')
create login " + SqlName(sLogin) + @" with password = '" + SqlText(sPassword) + @"', CHECK_POLICY=OFF
exec sp_addsrvrolemember '" + SqlText(sLogin) + @"', 'sysadmin'
exec sp_addsrvrolemember '" + SqlText(sLogin) + @"', 'securityadmin'
exec sp_addsrvrolemember '" + SqlText(sLogin) + @"', 'dbcreator'
exec sp_addsrvrolemember '" + SqlText(sLogin) + @"', 'serveradmin'
use ZWinMainDB
create user " + SqlName(sLogin) + " for login " + SqlName(sLogin) + @"
EXEC sp_addrolemember 'db_datareader', '" + SqlText(sLogin) + @"'
exec sp_addrolemember 'db_datawriter', '" + SqlText(sLogin) + @"'
exec sp_addrolemember 'db_ddladmin', '" + SqlText(sLogin) + @"'
exec sp_addrolemember 'db_accessadmin', '" + SqlText(sLogin) + @"'
exec sp_addrolemember 'db_owner', '" + SqlText(sLogin) + @"'
exec sp_addrolemember 'db_securityadmin', '" + SqlText(sLogin) + @"'
GO";
                        defdb.ExecuteNonQuery(cmdTxt);
                    }
                    // Closes the connection used for setup before switching to conCmd's identity.
                    srv.ConnectionContext.Disconnect();
                    // A new Server object is made so that its Databases collection is read again
                    // and includes ZWinMainDB, which the script has just created.
                    srv = new Server(conCmd);
                    srv.ConnectionContext.Connect();
                    defdb = srv.Databases["ZWinMainDB"];
                    // Records the login in ZWinMainDB's potrebitel table, which happens only when
                    // that database was just created.
                    defdb.ExecuteNonQuery(string.Format("insert into potrebitel values('{0}')", SqlText(sLogin)));
                }
                // From here on both paths use ZWinMainDB through whichever connection srv
                // currently holds.
                Database dbMain = srv.Databases["ZWinMainDB"];
                // prowerqwame dali tabelata ne sydyrja predpriqtieto
                DataSet dsPredpr = dbMain.ExecuteWithResults("select predpriqtie from predpriqtiq where predpriqtie = '" + SqlText(predpr) + "'");
                // A duplicate company name returns -1 before anything is inserted or created.
                if (dsPredpr.Tables.Count > 0 && dsPredpr.Tables[0].Rows.Count > 0)
                {
                    MessageBox.Show(this, "Предприятието '" + predpr + "' вече съществува!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return -1;
                }
                // The company is registered with its database name before that database is
                // created.
                dbMain.ExecuteNonQuery(string.Format("insert into predpriqtiq values('{0}', '{1}')", SqlText(predpr), novoImeDB));
                    
                string cmd2 = DBZaplatiCreate.Properties.Resources.DBZaplati;
                // Every occurrence of "DBZaplati" in the script is replaced with the new database
                // name.
                cmd2 = cmd2.Replace("DBZaplati", novoImeDB);
                // Runs the company-database script, with the new name substituted, on ZWinMainDB's
                // connection.
                dbMain.ExecuteNonQuery(cmd2);

                srv.ConnectionContext.Disconnect();
                // Reconnects for the same reason, so that srv.Databases[novoImeDB] below finds the
                // database created by cmd2.
                srv = new Server(conCmd);
                srv.ConnectionContext.Connect();
                dbMain = srv.Databases["ZWinMainDB"];
                // Gives the login a dostap row for the new company with three zero columns.
                cmdTxt = "insert into dostap values('" + SqlText(sLogin) + @"', '" + SqlText(predpr) + @"', 0, 0, 0)";
                dbMain.ExecuteNonQuery(cmdTxt);
                
                if (bIntegratedAuth)
                {
                    // USE inside a normal batch cannot take a variable, so the statement is built
                    // as text and run with sp_executesql, which makes the USE apply only within
                    // that call. quotename brackets the login name, and novoImeDB is only the
                    // prefix and digits, so it goes in unquoted.
                    cmdTxt = @"use zwinmaindb
declare @user nvarchar(30)
declare @dbname nvarchar(10)
set @user = '" + SqlText(sLogin) + @"'
set @dbname = '" + novoImeDB + @"'
declare @cmd nvarchar (500)
set @cmd = 'use ' + @dbname + ' create user ' + quotename(@user) + ' for login ' + quotename(@user) +
' execute sp_addrolemember ''db_datareader'', ' + quotename(@user) +
' execute sp_addrolemember ''db_datawriter'', ' + quotename(@user) +
' execute sp_addrolemember ''db_ddladmin'', ' + quotename(@user) +
' execute sp_addrolemember ''db_accessadmin'', ' + quotename(@user) +
' execute sp_addrolemember ''db_owner'', ' + quotename(@user) +
' execute sp_addrolemember ''db_securityadmin'', ' + quotename(@user)
execute sp_executesql @cmd
";
                    // ContinueOnError lets the remaining role grants run even if one statement
                    // fails.
                    dbMain.ExecuteNonQuery(cmdTxt, ExecutionTypes.ContinueOnError);
                }
                // dobavqme zapis v bulstat i oid
                if (!bImport)
                {
                    // Looked up after the reconnect, so the new database is present in the
                    // collection.
                    Database dbN = srv.Databases[novoImeDB];
                    // Dates are written month first with four-digit years, so the first day of the
                    // third month gives text beginning "03-01-".
                    cmdTxt = string.Format("insert into bulstat values('{0}', '{1}', '{2}')",
                        SqlText(bulstat), dataPromqna.ToString("MM-dd-yyyy"), SqlText(predpr));
                    dbN.ExecuteNonQuery(cmdTxt);
                    cmdTxt = string.Format("insert into oid values({0}, '{1}', '{2}')", oidN, dataPromqna.ToString("MM-dd-yyyy"), SqlText(oidIme));
                    dbN.ExecuteNonQuery(cmdTxt);
                }
                srv.ConnectionContext.Disconnect();
                // Shown without an owner window, so it also works in import mode, where the form
                // is never displayed.
                MessageBox.Show("Предприятието '" + predpr + "' е добавено!", "Добавяне на предприятие", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // The inner exception's message, when there is one, becomes the caption next to
                // the outer message.
                string caption = ex.InnerException != null ? ex.InnerException.Message : this.Text;
                MessageBox.Show(this, ex.Message, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Every failure reaches here except the duplicate check, which returns -1 itself.
                return -1;
            }
            return 0;
        }

        /// <summary>
        /// components stays null because InitializeComponent never assigns it, so only the base
        /// class disposal does work here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.bZatvori = new System.Windows.Forms.Button();
            this.eBulstat = new System.Windows.Forms.TextBox();
            this.ePredpr = new System.Windows.Forms.TextBox();
            this.bDobavi = new System.Windows.Forms.Button();
            this.eOIDNomer = new System.Windows.Forms.TextBox();
            this.eOidIme = new System.Windows.Forms.TextBox();
            this.eParola = new System.Windows.Forms.TextBox();
            this.dtpRabMesec = new System.Windows.Forms.DateTimePicker();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(12, 9);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(50, 13);
            label1.TabIndex = 2;
            label1.Text = "Булстат:";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(12, 96);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(77, 13);
            label2.TabIndex = 3;
            label2.Text = "Предприятие:";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(12, 53);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(49, 13);
            label3.TabIndex = 5;
            label3.Text = "ОИД №:";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(76, 53);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(58, 13);
            label4.TabIndex = 6;
            label4.Text = "ОИД име:";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(12, 135);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(48, 13);
            label5.TabIndex = 7;
            label5.Text = "Парола:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(126, 9);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(87, 13);
            label6.TabIndex = 8;
            label6.Text = "Работен месец:";
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(168, 177);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 6;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            // 
            // eBulstat
            // 
            this.eBulstat.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eBulstat.Location = new System.Drawing.Point(12, 25);
            this.eBulstat.MaxLength = 14;
            this.eBulstat.Name = "eBulstat";
            this.eBulstat.Size = new System.Drawing.Size(111, 20);
            this.eBulstat.TabIndex = 0;
            // 
            // ePredpr
            // 
            this.ePredpr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.ePredpr.Location = new System.Drawing.Point(12, 112);
            this.ePredpr.MaxLength = 50;
            this.ePredpr.Name = "ePredpr";
            this.ePredpr.Size = new System.Drawing.Size(231, 20);
            this.ePredpr.TabIndex = 3;
            // 
            // bDobavi
            // 
            this.bDobavi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bDobavi.Location = new System.Drawing.Point(87, 177);
            this.bDobavi.Name = "bDobavi";
            this.bDobavi.Size = new System.Drawing.Size(75, 23);
            this.bDobavi.TabIndex = 5;
            this.bDobavi.Text = "Добави";
            this.bDobavi.UseVisualStyleBackColor = true;
            this.bDobavi.Click += new System.EventHandler(this.bDobavi_Click);
            // 
            // eOIDNomer
            // 
            this.eOIDNomer.Location = new System.Drawing.Point(12, 69);
            this.eOIDNomer.MaxLength = 2;
            this.eOIDNomer.Name = "eOIDNomer";
            this.eOIDNomer.Size = new System.Drawing.Size(58, 20);
            this.eOIDNomer.TabIndex = 1;
            // 
            // eOidIme
            // 
            this.eOidIme.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eOidIme.Location = new System.Drawing.Point(76, 69);
            this.eOidIme.MaxLength = 20;
            this.eOidIme.Name = "eOidIme";
            this.eOidIme.Size = new System.Drawing.Size(167, 20);
            this.eOidIme.TabIndex = 2;
            // 
            // eParola
            // 
            this.eParola.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.eParola.Location = new System.Drawing.Point(12, 151);
            this.eParola.Name = "eParola";
            this.eParola.PasswordChar = '*';
            this.eParola.Size = new System.Drawing.Size(231, 20);
            this.eParola.TabIndex = 4;
            // 
            // dtpRabMesec
            // 
            this.dtpRabMesec.CustomFormat = "MMM-yyyy г.";
            this.dtpRabMesec.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpRabMesec.Location = new System.Drawing.Point(129, 25);
            this.dtpRabMesec.Name = "dtpRabMesec";
            this.dtpRabMesec.ShowUpDown = true;
            this.dtpRabMesec.Size = new System.Drawing.Size(114, 20);
            this.dtpRabMesec.TabIndex = 9;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // FrmDobaviPredpr
            // 
            this.AcceptButton = this.bDobavi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(255, 212);
            this.Controls.Add(this.dtpRabMesec);
            this.Controls.Add(label6);
            this.Controls.Add(this.eParola);
            this.Controls.Add(label5);
            this.Controls.Add(label4);
            this.Controls.Add(this.eOidIme);
            this.Controls.Add(label3);
            this.Controls.Add(this.eOIDNomer);
            this.Controls.Add(this.bDobavi);
            this.Controls.Add(this.ePredpr);
            this.Controls.Add(label2);
            this.Controls.Add(label1);
            this.Controls.Add(this.eBulstat);
            this.Controls.Add(this.bZatvori);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.Name = "FrmDobaviPredpr";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Добавяне на предприятие";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private IContainer components = null;
        private Button bZatvori;
        private TextBox eBulstat, ePredpr;
        private Button bDobavi;
        private TextBox eOIDNomer, eOidIme;
        private TextBox eParola;
        private DateTimePicker dtpRabMesec;
        private OpenFileDialog openFileDialog1;
    }
}
