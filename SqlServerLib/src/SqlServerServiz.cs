/*
 * Wraps SQL Server Management Objects for finding servers, showing errors, and full database
 * backup and restore. An instance owns one Backup and one Restore object and exposes them, so a
 * caller can reach their settings and events. Each backup or restore call reconfigures the shared
 * object, starts the operation asynchronously and pumps Windows Forms messages while it is in
 * progress. Restore first takes the database offline and brings it back online afterwards. Static
 * helpers fill a caller's list with server names and display exception chains; the query class
 * also uses the error display.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using Microsoft.Win32;
using System.Security.Principal;
using System.IO;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Common;
using System.Security;

namespace SqlServerLib
{
 public class SqlServerServiz
 {
   /// <summary>
   /// Reused across calls: every backup method overwrites these options and replaces the device
   /// list.
   /// </summary>
   Backup csBackUp;
   Restore csRestore;

   public SqlServerServiz()
     {
     csBackUp = new Backup();
     csRestore = new Restore();
     }

   public Backup backUp
     {
     get { return this.csBackUp; }
     }

   public Restore restore
     {
     get { return this.csRestore; }
     }

   /// <summary>
   /// Clears spisak, then appends uppercased names from the network browse, from local instances in
   /// the registry and from SSMS registered servers, as the flags select. Any exception is shown in
   /// a message box, and the list keeps the names gathered so far.
   /// </summary>
   public static void BrowseForServers(IList spisak, bool incLocal, bool incRegistered)
     {
     //returns all the servers in the specified list
     try
       {
       spisak.Clear();
       // With false, SMO browses the network and not just the local machine; each row's Name
       // column holds the server or instance name.
       DataTable dtSQLServers = SmoApplication.EnumAvailableSqlServers(false);
       if (dtSQLServers != null && dtSQLServers.Rows.Count > 0)
         {
         //browse the network for servers
         foreach (DataRow rw in dtSQLServers.Rows)
           {
           if (!spisak.Contains(rw["Name"].ToString())) spisak.Add(rw["Name"].ToString().ToUpper());
           }
         }
       //include local server in list
       if (incLocal)
         {
         RegistryKey key = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Microsoft SQL Server");
         if (key != null)
           {
           string[] strInstances = (string[])key.GetValue("InstalledInstances");
           string thisServ;
           if (strInstances != null && strInstances.Length > 0)
             {
             foreach (string instanceName in strInstances)
               {
               thisServ = "";
               // The default instance is addressed by machine name alone. A named instance uses
               // MACHINE\INSTANCE, so on PC1 MSSQLSERVER gives PC1 and SQLEXPRESS gives
               // PC1\SQLEXPRESS.
               if (instanceName == "MSSQLSERVER")
                 thisServ = Environment.MachineName;
               else
                 thisServ = Environment.MachineName + "\\" + instanceName;
               thisServ = thisServ.ToUpper();
               if (!spisak.Contains(thisServ)) spisak.Add(thisServ);
               }
             }
           }
         }
       //include registered servers in list - the servers registered and last connected to in SSMS
       if (incRegistered)
         {
         Microsoft.SqlServer.Management.Smo.RegisteredServers.RegisteredServer[] arrRegistered = SmoApplication.SqlServerRegistrations.EnumRegisteredServers();
         if (arrRegistered != null && arrRegistered.Length > 0)
           {
           //browse the list of registered servers
           string thisServer;
           foreach (Microsoft.SqlServer.Management.Smo.RegisteredServers.RegisteredServer srv in arrRegistered)
             {
             // Maps local aliases to the machine name: on PC1, .\SQLEXPRESS becomes PC1\SQLEXPRESS
             // and (local) becomes PC1. Replace is case-sensitive, so LocalHost is only
             // uppercased.
             thisServer = (srv.Name == "." || srv.Name.StartsWith(".\\") ? Environment.MachineName + srv.Name.Substring(1) : srv.Name).
               Replace("(local)", Environment.MachineName).
               Replace("localhost", Environment.MachineName).ToUpper();
             if (!spisak.Contains(thisServer) && thisServer.Length > 0)
               spisak.Add(thisServer);
             }
           }
         }
       }
     catch (SmoException err)
       {
       DisplayErrorMessage(err);
       }
     catch (Exception err)
       {
       DisplayErrorMessage(err);
       }
     }

   /// <summary>
   /// Joins the messages of ex and each inner exception, one per line, so an outer A wrapping B
   /// shows A then B. It blocks until the user closes the box.
   /// </summary>
   public static void DisplayErrorMessage(Exception ex)
     {
     string mes = ex.Message;
     while (ex.InnerException != null)
       {
       mes += Environment.NewLine + ex.InnerException.Message;
       ex = ex.InnerException;
       }
     MessageBox.Show(mes, " - Error",
       MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1);
     }

   public void BackUpDB(string serv, string dbName, BackupDeviceItem backDeviceItm)
     {
     //back up a database using Windows Authentication
     Server svr = new Server(serv);
     // This is a full backup, not a differential. Initialize overwrites existing backup sets on
     // the device, progress is reported every 5 percent, pages are checksummed, and the first
     // error stops the backup.
     csBackUp.Action = BackupActionType.Database;
     csBackUp.Initialize = true;
     csBackUp.Incremental = false;
     csBackUp.Restart = false;
     csBackUp.Database = dbName;
     // Clearing keeps the given device as the only target, even though the object is reused.
     csBackUp.Devices.Clear();
     csBackUp.Devices.Add(backDeviceItm);
     csBackUp.PercentCompleteNotification = 5;
     csBackUp.Checksum = true;
     csBackUp.ContinueAfterError = false;

     // Starts the backup asynchronously. The loop below pumps UI messages so progress events can
     // update the form, and the method returns only once the backup stops running; a backup that
     // failed throws its error.
     csBackUp.SqlBackupAsync(svr);

     while (csBackUp.AsyncStatus.ExecutionStatus == ExecutionStatus.InProgress)
       Application.DoEvents();
     if (csBackUp.AsyncStatus.ExecutionStatus == ExecutionStatus.Failed)
       throw csBackUp.AsyncStatus.LastException;
     }

   public void BackUpDB(string serv, string user, SecureString pass, string dbName, BackupDeviceItem backDeviceItm)
     {
     //back up a database using SQL Authentication
     ServerConnection ServConn = new ServerConnection(serv, user, pass);
     Server svr = new Server(ServConn);
     csBackUp.Action = BackupActionType.Database;
     csBackUp.Initialize = true;
     csBackUp.Incremental = false;
     csBackUp.Restart = false;
     csBackUp.Database = dbName;
     csBackUp.Devices.Clear();
     csBackUp.Devices.Add(backDeviceItm);
     csBackUp.PercentCompleteNotification = 5;
     csBackUp.Checksum = true;
     csBackUp.ContinueAfterError = false;

     csBackUp.SqlBackupAsync(svr);

     while (csBackUp.AsyncStatus.ExecutionStatus == ExecutionStatus.InProgress)
       Application.DoEvents();
     if (csBackUp.AsyncStatus.ExecutionStatus == ExecutionStatus.Failed)
       throw csBackUp.AsyncStatus.LastException;
     }

   /// <summary>
   /// Same settings as the other overloads, but the connection comes from sci and is forced onto
   /// TCP/IP.
   /// </summary>
   public void BackUpDBSqlAuth(SqlConnectionInfo sci, string dbName, BackupDeviceItem backDeviceItm)
     {
     //back up a database using SQL Authentication (SqlConnectionInfo)
     ServerConnection ServConn = new ServerConnection(sci);
     Server svr = new Server(ServConn);
     svr.ConnectionContext.NetworkProtocol = Microsoft.SqlServer.Management.Common.NetworkProtocol.TcpIp;
     csBackUp.Action = BackupActionType.Database;
     csBackUp.Initialize = true;
     csBackUp.Incremental = false;
     csBackUp.Restart = false;
     csBackUp.Database = dbName;
     csBackUp.Devices.Clear();
     csBackUp.Devices.Add(backDeviceItm);
     csBackUp.PercentCompleteNotification = 5;
     csBackUp.Checksum = true;
     csBackUp.ContinueAfterError = false;

     csBackUp.SqlBackupAsync(svr);
     while (csBackUp.AsyncStatus.ExecutionStatus == ExecutionStatus.InProgress) Application.DoEvents();
     if (csBackUp.AsyncStatus.ExecutionStatus == ExecutionStatus.Failed) throw csBackUp.AsyncStatus.LastException;
     }

   /// <summary>
   /// Restores dbName over the existing database of that name from one device. Every file in the
   /// backup is moved to the folder holding the current primary data file.
   /// </summary>
   public void RestoreDB(string serv, string user, SecureString pass, string dbName, BackupDeviceItem backDeviceItm, int waitSeconds)
     {
     ServerConnection servConn = new ServerConnection(serv, user, pass);
     Server svr = new Server(servConn);

     csRestore.Database = dbName;
     csRestore.Devices.Clear();
     csRestore.Devices.Add(backDeviceItm);
     csRestore.Action = RestoreActionType.Database;
     csRestore.Partial = false;
     csRestore.Restart = false;
     csRestore.PercentCompleteNotification = 5;
     csRestore.Checksum = false;
     csRestore.ContinueAfterError = false;
     csRestore.ReplaceDatabase = true;

     // Each row describes one file in the backup: column 0 is its logical name and column 2 its
     // type, with L marking a log. For dbName Shop in folder D:\Data, data goes to
     // D:\Data\Shop.mdf and the log to D:\Data\Shop_log.ldf.
     DataTable tb = csRestore.ReadFileList(svr);
     string locFiles = svr.Databases[dbName].PrimaryFilePath;
     for (int i = 0; i < tb.Rows.Count; i = i + 1)
       {
       string logicalName = tb.Rows[i].ItemArray[0].ToString();
       string fileName;
       if (tb.Rows[i].ItemArray[2].ToString() == "L")
         fileName = dbName + "_log.ldf";
       else
         fileName = dbName + ".mdf";
       csRestore.RelocateFiles.Add(new RelocateFile(logicalName, Path.Combine(locFiles, fileName)));
       }
     //may i lose connection with server, but database will be restored anyway
     //wait sometime
     string quotedName = "[" + (dbName ?? "").Replace("]", "]]") + "]";
     // With users connected, their open transactions get waitSeconds before rollback. Otherwise
     // NO_WAIT makes the switch fail at once if it cannot complete immediately.
     if (svr.Databases[dbName].ActiveConnections > 0)
       svr.Databases["master"].ExecuteNonQuery("alter database " + quotedName + " set offline with rollback after " + waitSeconds.ToString() + " seconds");
     else
       svr.Databases["master"].ExecuteNonQuery("alter database " + quotedName + " set offline with no_wait");

     // Messages are pumped while the restore runs, and the database is set online once the restore
     // is no longer in progress.
     csRestore.SqlRestoreAsync(svr);
     while (csRestore.AsyncStatus.ExecutionStatus == ExecutionStatus.InProgress) Application.DoEvents();
     svr.Databases[dbName].SetOnline();
     }
  }
}
