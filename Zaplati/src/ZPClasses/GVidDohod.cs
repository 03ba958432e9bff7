/*
 * Holds an id and a name read from the gvid_dohod table. The long constructor stores the id and,
 * unless it is -1, looks up gvd_ime by that id through the connection string in
 * Global.strPredprConn. A missing row or any exception leaves the name empty, and an exception is
 * also shown in a message box. Clone copies both fields, and the three OperaciiDB methods throw
 * when called.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class GVidDohod : OperaciiDB
    {
        private int iId;
        public int id
        {
            get { return iId; }
            set { }
        }

        private string sIme;
        public string ime
        {
            get { return sIme; }
            set { sIme = value; }
        }

        /// <summary>
        /// The defaults match the -1 case of the other constructor: id -1 and an empty name, with
        /// no database access.
        /// </summary>
        public GVidDohod() 
        {
            iId = -1;
            sIme = "";
        }

        public GVidDohod(long aGvd_id)
        {
            iId = (int)aGvd_id;
            // Passing -1 skips the database query and leaves ime empty.
            if (aGvd_id == -1)
            {
                sIme = "";
                return;
            }

            SqlConnection cn = new SqlConnection();

            try
            {
                cn.ConnectionString = Global.strPredprConn;

                SqlCommand cm = new SqlCommand();
                cm.Connection = cn;
                cm.CommandText = "SELECT gvd_ime FROM gvid_dohod WHERE gvd_id=@gvd_id";
                cm.Parameters.AddWithValue("@gvd_id", aGvd_id);

                cn.Open();

                object res = cm.ExecuteScalar();

                // ExecuteScalar returns null when no row matches, and that case also leaves the
                // name empty.
                if (res != null)
                {
                    sIme = res.ToString();
                }
                else
                {
                    sIme = "";
                }
            }
            catch (Exception exp)
            {
                sIme = "";
                MessageBox.Show(exp.Message, "GVidDohod", MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
            }
            finally
            {
                // Close runs even when Open or the query failed, and calling it on a connection
                // that never opened is allowed.
                cn.Close();
            }
        }

        public GVidDohod Clone()
        {
            GVidDohod g = new GVidDohod();
            g.iId = this.iId;
            g.sIme = this.sIme;

            return g;
        }

        public bool DobaviDB(SqlTransaction trans)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IztriiDB(SqlTransaction trans)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ObnoviDB(SqlTransaction trans)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}
