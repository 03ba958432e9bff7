/*
 * TipDokument pairs an integer td_tip with its td_ime from the dn_tipdok table in the
 * Global.strPredprConn database, and uses -1 and "" for a type that is missing or failed to load.
 * SazdaiSpisak reads every type and sorts them by number through CompareTo. DobaviDB and ObnoviDB
 * each check existence first with PostoiTip and hand off to each other. As a result, a new number
 * ends as an insert and an existing one as an update. With a transaction they use its connection
 * and leave it open; without one they open and close their own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    [Serializable()]
    public class TipDokument : OperaciiDB, IComparable
    {
        private int iTip;
        private string sIme;

        public int tip 
        { 
            get { return iTip; }
            set { iTip = value; }
        }

        public string ime 
        { 
            get { return sIme; }
            set { sIme = value; }
        }

        /// <summary>
        /// The getter returns a new copy, so changing it does not change this object; the setter
        /// copies both fields from value, which must not be null.
        /// </summary>
        public TipDokument self
        {
            get { return new TipDokument(iTip, sIme); }
            set { iTip = value.iTip; sIme = value.sIme; }
        }

        public TipDokument(int Tip)
        {
            iTip = Tip;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select td_ime from dn_tipdok where td_tip = " + iTip.ToString(), conn);
            try
            {
                conn.Open();
                object obj = comm.ExecuteScalar();
                if (obj != null)
                    sIme = obj.ToString();
                else
                {
                    // A number with no row becomes -1 with an empty name, the same state as the
                    // parameterless constructor.
                    iTip = -1;
                    sIme = "";
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TipDokument(tip)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iTip = -1; sIme = "";
            }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Uses the caller's open connection and catches nothing, so query errors reach the caller.
        /// </summary>
        public TipDokument(int Tip, SqlConnection conn)
        {
            iTip = Tip;
            SqlCommand comm = new SqlCommand("select td_ime from dn_tipdok where td_tip = " + iTip.ToString(), conn);
            object obj = comm.ExecuteScalar();
            if (obj != null)
                sIme = obj.ToString();
            else
            {
                iTip = -1;
                sIme = "";
            }
        }

        public TipDokument(int Tip, string Ime)
        {
            iTip = Tip;
            sIme = Ime;
        }

        public TipDokument() { iTip = -1; sIme = ""; }

        public static List<TipDokument> SazdaiSpisak()
        {
            List<TipDokument> list = new List<TipDokument>();
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select td_tip, td_ime from dn_tipdok", conn);
            try
            {
                conn.Open();
                SqlDataReader data = comm.ExecuteReader();
                // The cast requires td_tip to come back as an int.
                while (data.Read())
                    list.Add(new TipDokument((int)data[0], data[1].ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TipDokument::SazdaiSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { conn.Close(); }

            // Sorting is ascending by tip through CompareTo; after an error, the rows read so far
            // are still sorted and returned.
            list.Sort();
            return list;
        }

        public bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand("insert into dn_tipdok values(" + iTip + ", @ime)");
            comm.Parameters.AddWithValue("@ime", sIme ?? "");
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            // A null trans is allowed and means the command runs outside any transaction.
            comm.Transaction = trans;

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                // This existence check runs on the same connection and, if given, in the same transaction.
                if (PostoiTip(iTip, comm.Connection, trans))
                    return ObnoviDB(trans);

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TipDokument::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) comm.Connection.Close(); }

            return true;
        }

        public bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand("delete from dn_tipdok where td_tip = " + iTip);
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TipDokument::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) comm.Connection.Close(); }

            return true;
        }

        public bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand("update dn_tipdok set td_ime = @ime where td_tip = " + iTip);
            comm.Parameters.AddWithValue("@ime", sIme ?? "");
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                // When the number is missing, DobaviDB inserts it; its own check then finds no
                // row, so the two methods do not keep calling each other.
                if (!PostoiTip(iTip, comm.Connection, trans))
                    return DobaviDB(trans);

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TipDokument::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) comm.Connection.Close(); }

            return true;
        }

        /// <summary>
        /// star_tip is the number the row had before editing, and one update changes both number
        /// and name. When star_tip is -1 the row never existed, so it is inserted through
        /// DobaviDB(null) on a separate connection. If no row has star_tip, nothing changes and
        /// true is still returned.
        /// </summary>
        public bool ObnoviDB(int star_tip)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("update dn_tipdok set td_tip = " + iTip + ", td_ime = @ime where td_tip = " + star_tip, conn);
            comm.Parameters.AddWithValue("@ime", sIme ?? "");
            try
            {
                conn.Open();

                if (star_tip == -1)
                    return DobaviDB(null);

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "TipDokument::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { conn.Close(); }

            return true;
        }

        public int CompareTo(object obj)
        {
            // A non-TipDokument argument throws InvalidCastException. This 5 against another 3
            // returns 1, which orders types by ascending number.
            if(((TipDokument)obj).tip < iTip)
                return 1;
            else if (((TipDokument)obj).tip > iTip)
                return -1;
            else
                return 0;
        }

        public override string ToString()
        {
            return sIme;
        }

        private static bool PostoiTip(int tip, SqlConnection conn, SqlTransaction trans)
        {
            // A row whose td_ime is NULL still counts as existing, because ExecuteScalar then
            // returns DBNull.Value rather than null; only a missing row returns null.
            SqlCommand check = new SqlCommand("select td_ime from dn_tipdok where td_tip = " + tip.ToString(), conn);
            check.Transaction = trans;
            return check.ExecuteScalar() != null;
        }
    }
}
