/*
 * Holds one vid_osiguren row as an id and a name and writes it back by id. It can be built empty,
 * from an id that it looks up itself, or from an id and a name already read; a lookup that finds
 * nothing or fails leaves id 0. Equality compares both id and name, which the list operations in
 * VOCollection use. DobaviDB chooses between insert and update by checking whether the id exists,
 * then hands over to ObnoviDB or runs its own insert.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    using Zaplati.ZPGlobal;

    public class Vid_osiguren : OperaciiDB
    {
        private Int32 iId;
        private String sIme;

        /// <summary>
        /// Example: id 7 and name "X" give "07.    X"; id 0 or below gives an empty string.
        /// ToString formats the same way without the id check, so id 0 gives "00.    " followed by
        /// the name. "00" only pads, so 123 stays "123".
        /// </summary>
        public String kodIme
        {
            get
            {
                if (iId > 0)
                    return (iId.ToString("00") + ".    " + sIme);
                else
                    return "";
            }
        }
        public String ime
        {
            get
            {
                return sIme;
            }
            set
            {
                sIme = value;
            }
        }
        public Int32 id
        {
            get
            {
                return iId;
            }
            set
            {
            }
        }
        
        public Vid_osiguren()
        {
            iId = 0;
            sIme = "";
        }
        /// <summary>
        /// The id is kept first and reset to 0 when no row matches or the query fails, so id 0
        /// marks a failed lookup; a found DBNull name becomes an empty string.
        /// </summary>
        public Vid_osiguren(Int32 nomer)
        {
            iId = nomer;
            SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
            SqlCommand predprComm = new SqlCommand();
            predprComm.Connection = predprConn; ;
            predprComm.CommandText = "select vo_ime from vid_osiguren where vo_id = " + nomer.ToString();
            try
            {
                predprConn.Open();
                Object rezultat = predprComm.ExecuteScalar();
                if (rezultat != null)
                    sIme = rezultat.ToString();
                else
                {
                    iId = 0;
                    sIme = "";
                }
            }
            catch (Exception ex)
            {
                iId = 0;
                sIme = "";
                MessageBox.Show(ex.Message, "Vid_osiguren", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                predprConn.Close();
            }
        }
        public Vid_osiguren(Int32 Nom, String Ime)
        {
            iId = Nom;
            sIme = Ime;
        }

        public override String ToString()
        {
            return id.ToString("00") + ".    " + ime;
        }
        /// <summary>
        /// obj must be a Vid_osiguren unless it is null or DBNull; any other type makes the cast
        /// throw InvalidCastException.
        /// </summary>
        public override Boolean Equals(object obj)
        {
            if (obj == null || obj == System.DBNull.Value)
                return false;
            return ((((Vid_osiguren)obj).id == iId) && (((Vid_osiguren)obj).ime == sIme));
        }
        /// <summary>
        /// Positive ids hash to the id itself, so equal elements with a positive id share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (iId > 0)
                return iId;

            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the fields directly through the parameterless constructor, so no database query
        /// is made.
        /// </summary>
        public Vid_osiguren Clone()
        {
            Vid_osiguren vo = new Vid_osiguren();

            vo.iId = iId;
            vo.sIme = sIme;

            return vo;
        }

        /// <summary>
        /// Looks the id up inside trans, or with its own connection when trans is null. If the row
        /// exists, the name is updated instead of inserted.
        /// </summary>
        public Boolean DobaviDB(SqlTransaction trans)
        {
            // Both branches treat id 0 as absent, so id 0 always goes to the insert. Without a
            // transaction the lookup constructor opens a separate connection and starts from id 0,
            // which stays 0. The transaction branch checks iId != 0 explicitly.
            Boolean postoi;
            if (trans == null)
                postoi = (new Vid_osiguren(iId)).id != 0;
            else
            {
                // Inside a transaction the check must run on the transaction's connection, so
                // count(*) is used instead of the lookup constructor. Example: id 5 with a row
                // updates its name; id 5 without one inserts (5, name).
                SqlCommand provComm = new SqlCommand("select count(*) from vid_osiguren where vo_id = " + iId.ToString(), trans.Connection, trans);
                try
                {
                    postoi = iId != 0 && Convert.ToInt32(provComm.ExecuteScalar()) > 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Vid_osiguren::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            if (postoi)
                return ObnoviDB(trans);

            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            // The id is written explicitly together with the name; the name goes in as a
            // parameter, with null sent as an empty string.
            comm.CommandText = "insert into vid_osiguren values(" + iId.ToString() + ", @vo_ime)";
            comm.Parameters.AddWithValue("@vo_ime", sIme ?? "");
            try
            {
                // Only the connection created for a null transaction needs opening and is closed
                // here; the transaction's connection stays open for the caller.
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Vid_osiguren::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }
        public Boolean IztriiDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            // The row count is not checked, so a missing id still returns true.
            comm.CommandText = "delete from vid_osiguren where vo_id = " + iId.ToString();
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Vid_osiguren::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }
        public Boolean ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            // Updates only the name, matched by id; a missing row still returns true.
            comm.CommandText = "update vid_osiguren set vo_ime = @vo_ime where vo_id = " + iId.ToString();
            comm.Parameters.AddWithValue("@vo_ime", sIme ?? "");
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Vid_osiguren::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }
    }
}
