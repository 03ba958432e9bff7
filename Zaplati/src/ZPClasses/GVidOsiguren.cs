/*
 * Holds an id and name pair read from the gvid_osiguren table. The constructor that takes an id
 * looks up gvo_ime by gvo_id. The parameterless constructor and Clone build the object without
 * touching the database.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    public class GVidOsiguren : OperaciiDB
    {
        private int iId;
        private string sIme;

        /// <summary>
        /// The setter ignores the value; only the constructors and Clone assign iId.
        /// </summary>
        public int id
        {
            get { return iId; }
            set { }
        }
        public string ime
        {
            get { return sIme; }
            set { sIme = value; }
        }

        /// <summary>
        /// Id -1 with an empty name marks an object not tied to any row, and the id-taking
        /// constructor uses the same -1 to skip its query.
        /// </summary>
        public GVidOsiguren()
        {
            iId = -1;
            sIme = "";
        }
        /// <summary>
        /// The id is narrowed to int for the field, but the query uses the full long value. A
        /// missing row yields an empty name. A database error shows a message box, leaves the name
        /// empty and still closes the connection in finally.
        /// </summary>
        public GVidOsiguren(long aGvo_id)
        {
            iId = (int)aGvo_id;
            if (aGvo_id == -1)
            {
                sIme = "";
                return;
            }

            SqlConnection conn = new SqlConnection();
            try
            {
                conn.ConnectionString = ZPGlobal.Global.strPredprConn;
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;

                cmd.CommandText = "SELECT gvo_ime FROM gvid_osiguren WHERE gvo_id=@gvo_id";
                cmd.Parameters.AddWithValue("@gvo_id", aGvo_id);
                conn.Open();
                object o = cmd.ExecuteScalar();
                if (o != null)
                    sIme = o.ToString();
                else
                    sIme = "";
            }
            catch (Exception ex)
            {
                sIme = "";
                MessageBox.Show(ex.Message, "GVidOsiguren", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Copies the private fields directly because the id setter discards every assignment;
        /// otherwise the new instance would keep id -1 from the parameterless constructor.
        /// </summary>
        public GVidOsiguren Clone()
        {
            GVidOsiguren ret = new GVidOsiguren();
            ret.iId = iId;
            ret.sIme = sIme;
            return ret;
        }
        #region OperaciiDB members

        public bool DobaviDB(System.Data.SqlClient.SqlTransaction trans)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool IztriiDB(System.Data.SqlClient.SqlTransaction trans)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool ObnoviDB(System.Data.SqlClient.SqlTransaction trans)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion
    }
}
