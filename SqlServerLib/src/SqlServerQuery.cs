/*
 * Runs one SQL command, loads its result rows into a DataTable and closes the connection; on any
 * error it shows a message box and returns an empty table.
 */
using System;
using System.Data.SqlClient;
using System.Data;

namespace SqlServerLib
  {
  public class SqlServerQuery
    {
    public static DataTable ExecuteReader(string connStr, string cmdStr)
      {
      SqlConnection sqlConn = new SqlConnection(connStr);
      SqlCommand sqlCmd = new SqlCommand(cmdStr, sqlConn);
      DataTable dt = new DataTable();
      try
        {
        sqlConn.Open();
        SqlDataReader sqlRd = sqlCmd.ExecuteReader();
        dt.Load(sqlRd);
        }
      catch (Exception ex)
        {
        SqlServerServiz.DisplayErrorMessage(ex);
        // A fresh empty table comes back on failure, so callers see the same result as a query
        // that matched no rows.
        return new DataTable();
        }
      finally { sqlConn.Close(); }
      return dt;
      }
    }
  }
