/*
 * Lets the user collect .mdf files, each with a log file named "<name>_log.ldf" in the same
 * folder, then attaches them to a SQL Server instance as company databases registered in
 * ZWinMainDB. The constructor stores the server, login and password. bDobavi_Click and
 * bIztrii_Click edit the list box, and bOK_Click hands that list to DobaviPredpriqtie.
 * DobaviPredpriqtie connects, creates ZWinMainDB from a resource script if it is absent, then
 * attaches each file, reads its company name from the bulstat table and records it in predpriqtiq
 * and dostap. A negative result keeps the dialog open, and zero closes it with OK.
 */
using System;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using System.IO;
using System.Data;

namespace DBZaplatiCreate
{
    public partial class FrmAttach : System.Windows.Forms.Form
    {
        /// <summary>
        /// The first three fields are set once in the constructor and used for every connection;
        /// novoImeDB holds the database name of the file currently being processed in
        /// DobaviPredpriqtie's loop.
        /// </summary>
        private string sServer, sLogin, sPassword, novoImeDB;
        public FrmAttach(string dbServer, string login, string pass)
	    {
		    InitializeComponent();
            sServer = dbServer; sLogin = login; sPassword = pass;
	    }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' T-SQL literal, and turns
        /// null into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Wraps the value in square brackets and doubles any closing bracket, so a]b becomes
        /// [a]]b] and is read as one identifier.
        /// </summary>
        private static string SqlIdent(string value)
        {
            return "[" + (value == null ? "" : value).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Only files that pass both checks below reach the list, so DobaviPredpriqtie can assume
        /// each listed path ends in ".mdf" and has its log file beside it.
        /// </summary>
        private void bDobavi_Click(object sender, EventArgs e)
        {
            string failLog;
            //--- proverka
            if (File.Exists(eFile.Text) == false || Path.GetExtension(eFile.Text) != ".mdf")
            {
                MessageBox.Show(this, "Невалиден файл!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Drops the last four characters (".mdf") and appends "_log.ldf", so C:\d\firm.mdf
            // expects C:\d\firm_log.ldf. The extension test above is case-sensitive, so "firm.MDF"
            // is rejected before this point.
            failLog = eFile.Text.Remove(eFile.Text.Length - 4) + "_log.ldf";
            //--- .ldf nqma
            if (File.Exists(failLog) == false)
            {
                MessageBox.Show(this, "Липсва съответният .ldf файл!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            //--- nqma go
            if (lbFailove.Items.Contains(eFile.Text) == false)
            {
                lbFailove.Items.Add(eFile.Text);
            }
        }

        private void bIztrii_Click(object sender, EventArgs e)
        {
            // With nothing selected, SelectedIndex is -1 and the click does nothing.
            if (lbFailove.SelectedIndex != -1)
            {
                lbFailove.Items.RemoveAt(lbFailove.SelectedIndex);
            }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            // Setting DialogResult to None keeps the modal form open after a failure or a refusal,
            // so the user can edit the list and retry. OK closes it.
            if (DobaviPredpriqtie() < 0)
            {
                this.DialogResult = DialogResult.None;
            }
            else
            {
                this.DialogResult = DialogResult.OK;
            }
            this.Cursor = Cursors.Default;
        }

        private int DobaviPredpriqtie()
        {
            bool MainExists, IntegratedAuth;
            Server databaseServer;
            string org;
            StringCollection paths;
            string SqlCmd;
            ServerConnection connForCreate;
            string sCreateDB;
            Database masterDB, dbZworkMain;
            DataSet dsPredp;
            
            try
            {
                //------------------------------- svyrzvane i autentifikaciq
                MainExists = false;
                IntegratedAuth = false;
                paths = new StringCollection();

                try
                {
                    // Tries the entered login first. If it cannot connect, the fallback is
                    // integrated Windows authentication, and IntegratedAuth = true means the login must
                    // then be created and granted rights.
                    databaseServer = new Server(new ServerConnection(sServer, sLogin, sPassword));
                    databaseServer.ConnectionContext.Connect();
                }
                catch (Exception)
                {
                    databaseServer = new Server(sServer);
                    databaseServer.ConnectionContext.Connect();
                    IntegratedAuth = true;
                }
                // SqlCmd is reused for several batches below, so it starts empty.
                SqlCmd = "";
                //------------------------------- proverka za sushtestvuvane na glavnata baza
                MainExists = databaseServer.Databases["ZWinMainDB"] != null;
                // connForCreate is only used in the creation branch below, which runs only when
                // the main database is missing. There it is always the integrated Windows
                // connection.
                if (MainExists)
                {
                    connForCreate = new ServerConnection(sServer, sLogin, sPassword);
                }
                else
                {
                    connForCreate = new ServerConnection(sServer);
                }
                //------------------------------- ako ne sushtestva, se suzdava
                if (!MainExists)
                {
                    // Runs the bundled creation script for ZWinMainDB in the context of master.
                    sCreateDB = Properties.Resources.DBZaplatiMain;
                    masterDB = databaseServer.Databases["master"];
                    masterDB.ExecuteNonQuery(sCreateDB);
                    if (IntegratedAuth)
                    {
                        // Creates the login only if syslogins lacks it, gives it four server
                        // roles, then creates a matching user in ZWinMainDB with six database
                        // roles. SqlStr escapes values placed in string literals, and SqlIdent
                        // quotes the same name where it is used as an identifier.
                        SqlCmd = "if not exists (select * from dbo.syslogins where loginname = '" +
                            SqlStr(sLogin) + "')\r\ncreate login " + SqlIdent(sLogin) + " with password = '" + SqlStr(sPassword) +
                            "', CHECK_POLICY=OFF\r\nexec sp_addsrvrolemember '" + SqlStr(sLogin) +
                            "', 'sysadmin'\r\nexec sp_addsrvrolemember '" + SqlStr(sLogin) +
                            "', 'securityadmin'\r\nexec sp_addsrvrolemember '" + SqlStr(sLogin) +
                            "', 'dbcreator'\r\nexec sp_addsrvrolemember '" + SqlStr(sLogin) +
                            "', 'serveradmin'\r\nuse ZWinMainDB\r\ncreate user " + SqlIdent(sLogin) + " for login " + SqlIdent(sLogin) +
                            "\r\nEXEC sp_addrolemember 'db_datareader', '" + SqlStr(sLogin) +
                            "'\r\nexec sp_addrolemember 'db_datawriter', '" + SqlStr(sLogin) +
                            "'\r\nexec sp_addrolemember 'db_ddladmin', '" + SqlStr(sLogin) +
                            "'\r\nexec sp_addrolemember 'db_accessadmin', '" + SqlStr(sLogin) +
                            "'\r\nexec sp_addrolemember 'db_owner', '" + SqlStr(sLogin) +
                            "'\r\nexec sp_addrolemember 'db_securityadmin', '" + SqlStr(sLogin) +
                            "'\r\nGO";
                        masterDB.ExecuteNonQuery(SqlCmd);
                    }
                    // Reconnects through connForCreate, so the insert into potrebitel runs on a
                    // fresh connection that can see the newly created ZWinMainDB.
                    databaseServer.ConnectionContext.Disconnect();
                    databaseServer = new Server(connForCreate);
                    databaseServer.ConnectionContext.Connect();
                    dbZworkMain = databaseServer.Databases["ZWinMainDB"];
                    dbZworkMain.ExecuteNonQuery(String.Format("insert into potrebitel values('{0}')", SqlStr(sLogin)));
                }
                //--------------------------------
                dbZworkMain = databaseServer.Databases["ZWinMainDB"];
                try
                {
                    // The database name is the file name without its extension, so C:\d\firm.mdf
                    // is attached as "firm".
                    foreach (string path in lbFailove.Items) //za vseki failche v alisto-to
                    {
                        //--------------------------------- imeto na failovete, syshtoto taka s tezi imena shte gi ima i v baza danni
                        novoImeDB = Path.GetFileNameWithoutExtension(path);
                        //--------------------------------- provervane dali pod takova ime sudu da nqma baza danni
                        if (databaseServer.Databases[novoImeDB] != null)
                        {
                            // Answering Yes skips only this file. Answering No returns -1 at once,
                            // and files handled earlier in the loop stay attached and registered.
                            if (MessageBox.Show(this,
                                "Файлът " + path + " вече присъства и ще бъде прескочен.\nИскате ли да продължите?",
                                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                continue;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        //--------------------------------
                        paths.Clear();
                        paths.Add(path); //.mdf
                        paths.Add(path.Remove(path.Length - 4) + "_log.ldf"); //.ldf
                        //--------------------------------- zakachame go
                        databaseServer.AttachDatabase(novoImeDB, paths);
                        // Refreshes the cached database list so the indexer on the next line can
                        // find the database that was just attached.
                        databaseServer.Databases.Refresh();
                        //--------------------------------- izbirame naimenovanieto na razmerenieto v bulstat-a
                        org = databaseServer.Databases[novoImeDB].ExecuteWithResults(
                            "select predpriqtie from bulstat order by predpriqtie desc").Tables[0].Rows[0][0].ToString();
                        //--------------------------------- proverka dali takova predpriqtie veche exist v glavnata baza danni
                        dsPredp = dbZworkMain.ExecuteWithResults("select predpriqtie from predpriqtiq where predpriqtie = '" + SqlStr(org) + "'");
                        // A company with this name is already registered, so the database just
                        // attached is detached again before the user is asked whether to go on.
                        if ((dsPredp.Tables.Count > 0 && dsPredp.Tables[0].Rows.Count > 0))
                        {
                            databaseServer.DetachDatabase(novoImeDB, false);
                            if (MessageBox.Show(this, "Предприятието '" + org + "' вече съществува! Файлът " + path + " ще бъде прескочен.\nИскате ли да продължите?",
                                this.Text, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
                            {
                                continue;
                            }
                            else
                            {
                                return -1;
                            }
                        }
                        //---------------------------------  zapisvane v glavnata baza danni
                        dbZworkMain.ExecuteNonQuery(String.Format("insert into predpriqtiq values('{0}', '{1}')", SqlStr(org), SqlStr(novoImeDB)));
                        // Gives the entered login a dostap row for the new company, with the three
                        // trailing columns set to 0.
                        SqlCmd = "insert into dostap values('" + SqlStr(sLogin) + "', '" + SqlStr(org) + "', 0, 0, 0)";
                        dbZworkMain.ExecuteNonQuery(SqlCmd);
                        //--------------------------------- ako sme sql autentifikaciq dobavqme de user oshte i v tezi bazi danni
                        if (IntegratedAuth)
                        {
                            // Runs only when the entered login failed and integrated Windows
                            // authentication was used instead. The inner command is built as a
                            // string and run through sp_executesql so that USE can switch to the
                            // attached database, with QUOTENAME quoting both names.
                            SqlCmd = "use zwinmaindb\r\n" +
                                "declare @user nvarchar(30)\r\n" +
                                "declare @dbname sysname\r\n" +
                                "set @user = '" + SqlStr(sLogin) + "'\r\n" +
                                "set @dbname = '" + SqlStr(novoImeDB) + "'\r\n" +
                                "declare @cmd nvarchar (max)\r\n" +
                                "set @cmd = 'use ' + QUOTENAME(@dbname) + ' create user ' + QUOTENAME(@user) + ' for login ' + QUOTENAME(@user) +\r\n" +
                                "' execute sp_addrolemember ''db_datareader'', ' + QUOTENAME(@user) +\r\n" +
                                "' execute sp_addrolemember ''db_datawriter'', ' + QUOTENAME(@user) +\r\n" +
                                "' execute sp_addrolemember ''db_ddladmin'', ' + QUOTENAME(@user) +\r\n" +
                                "' execute sp_addrolemember ''db_accessadmin'', ' + QUOTENAME(@user) +\r\n" +
                                "' execute sp_addrolemember ''db_owner'', ' + QUOTENAME(@user) +\r\n" +
                                "' execute sp_addrolemember ''db_securityadmin'', ' + QUOTENAME(@user)\r\n" +
                                "execute sp_executesql @cmd\r\n";
                            // ContinueOnError lets the batch run on past a failing statement, such
                            // as a user that already exists in the attached database.
                            dbZworkMain.ExecuteNonQuery(SqlCmd, ExecutionTypes.ContinueOnError);
                        }
                    }
                }
                catch (Exception exc)
                {
                    // The inner exception's message, when there is one, becomes the box's caption.
                    // Returning here skips the Disconnect below.
                    MessageBox.Show(this, exc.Message, exc.InnerException != null ? exc.InnerException.Message : this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return -1;
                }
                //--------------------------------- prekratqvane na vruzkata
                databaseServer.ConnectionContext.Disconnect();
            }
            catch (Exception ex)
            {
                // This catches connection failures, including the case where integrated Windows
                // authentication also fails.
                MessageBox.Show(this, ex.Message, ex.InnerException != null ? ex.InnerException.Message : this.Text, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return -1;
            }
            return 0;
        }
    }
}
