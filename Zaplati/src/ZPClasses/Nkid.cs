/*
 * Represents one row of the nkid table, identified by code and year, and keeps it in step with the
 * database. One constructor loads the name for a code and year and clears the code when no row is
 * found; DobaviDB reuses that lookup to choose between inserting and updating through ObnoviDB.
 * DobaviDB, IztriiDB and ObnoviDB each report an error with a message box and return false. Each
 * runs either on its own connection from Global.strMainConn or inside the caller's transaction.
 * Equals, GetHashCode, == and != all treat code and year as the identity and ignore the name.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class Nkid: NKBase,OperaciiDB
    {
        public Nkid(int aGodina) : base(aGodina)
        {
            sTip = "nkid";            
        }
        public Nkid(string Kod, string Ime, int Godina)
            : base(Kod, Ime, Godina)
        {
            sTip = "nkid";
        }
        /// <summary>
        /// Looks up the name for the given code and year. An empty code after construction means no
        /// row was found or the query failed, and callers such as DobaviDB rely on that.
        /// </summary>
        public Nkid(string Kod, int Godina)
            : base(Kod, Godina)
        {            
            sTip = "nkid";

            SqlConnection Konekcija = new SqlConnection(Global.strMainConn);
            SqlCommand comm = new SqlCommand();

            comm.Connection=Konekcija;

            comm.CommandText="select nkid_ime from nkid where nkid_kod = @kod and nk_godina = @godina";
            // A null code is sent as an empty string so the parameter always has a value.
            comm.Parameters.AddWithValue("@kod", sKod ?? "");
            comm.Parameters.AddWithValue("@godina", iGodina);

            try
            {
                Konekcija.Open();
                // ExecuteScalar returns null when no row matches. A database NULL name comes back
                // as DBNull, whose ToString gives an empty name, and the code is kept.
                object imePom = comm.ExecuteScalar();

                if (imePom != null)
                {
                    sIme = imePom.ToString();
                }
                else
                {
                    sKod = "";
                }
            }
            catch (Exception ex)
            {
                // A failed query is treated the same as a missing row, so the object looks like it
                // does not exist.
                sKod = "";
                MessageBox.Show(ex.Message, "Nkid", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally             
            {
                Konekcija.Close();
            }
        }
        /// <summary>
        /// Only another Nkid can be equal, and two objects with the same code and year are equal
        /// even when their names differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            Nkid Pom = obj as Nkid;

            if ((object)Pom == null)
            {
                return false;
            }
            if (Convert.IsDBNull(obj))
            {
                return false;
            }

            if (sKod != Pom.sKod)
            {
                return false;
            }
            if (iGodina != Pom.iGodina)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// The hash comes from the code and year that Equals compares.
        /// </summary>
        public override int GetHashCode()
        {
            return (sKod ?? "").GetHashCode() ^ iGodina.GetHashCode();
        }
        public override string ToString()
        {
            // The code is left-aligned in a 10-character column. For code "A1" and name "X", the
            // result is "A1" followed by eight spaces and then "X".
            return String.Format("{0,-10}{1}", sKod, sIme);
        }
        /// <summary>
        /// Two null operands are equal; a single null operand makes == false.
        /// </summary>
        public static bool operator ==(Nkid a, Nkid b)
        {
            if ((object)a == (object)b)
            {
                return true;
            }
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }
            if (a.iGodina != b.iGodina)
            {
                return false;
            }
            if (a.sKod != b.sKod)
            {
                return false;
            }
             return true;
        }
        /// <summary>
        /// Kept as the exact negation of ==, so a single null operand gives true.
        /// </summary>
        public static bool operator !=(Nkid a, Nkid b)
        {
            if ((object)a == (object)b)
            {
                return false;
            }
            if (((object)a == null)||((object)b == null))
            {
                return true;
            }
            if (a.iGodina != b.iGodina)
            {
                return true;
            }
            if (a.sKod != b.sKod)
            {
                return true;
            }
            return false;         
        }
        /// <summary>
        /// Uses the year-only constructor so that copying does not query the database, then copies
        /// each field by hand.
        /// </summary>
        public Nkid Clone()
        {
            Nkid Pom = new Nkid(iGodina);
            Pom.iGodina = iGodina;
            Pom.sKod = sKod;
            Pom.sIme = sIme;
            Pom.sTip = sTip;
            return Pom;
        }

        #region OperaciiDB Members

        public bool DobaviDB(SqlTransaction trans)
        {
            // The temporary Nkid runs its own lookup on a separate main connection, not inside
            // trans. If it finds the row, the call becomes an update and no insert is made.
            if ((new Nkid(sKod, iGodina)).kod != "")
            {
                return ObnoviDB(trans);
            }
            // The insert has no column list, so the table's columns must be code, name and year,
            // in that order.
            SqlCommand comm = new SqlCommand("insert into nkid values(@kod, @ime, @godina)");
            comm.Parameters.AddWithValue("@kod", this.sKod ?? "");
            comm.Parameters.AddWithValue("@ime", this.sIme ?? "");
            comm.Parameters.AddWithValue("@godina", this.iGodina);
            // Without a transaction, this method owns a new connection and closes it in finally.
            // With a transaction, it uses the caller's connection and leaves it open.
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strMainConn);
            }
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }

            try
            {
                // The connection is opened only if it is closed, so an open transaction connection
                // is used as it is.
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Nkid::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes by code and year and returns true even when no row matched, because the
        /// affected-row count is not checked.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand("delete from nkid where nkid_kod = @kod"
                                             + " and nk_godina = @godina");
            comm.Parameters.AddWithValue("@kod", this.sKod ?? "");
            comm.Parameters.AddWithValue("@godina", this.iGodina);
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strMainConn);
            }
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Nkid::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            return true;

        }

        /// <summary>
        /// Changes only the name of the row with the same code and year. If no row matches, nothing
        /// changes and the method still returns true.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strMainConn);
            }
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            comm.CommandText = "update nkid set nkid_ime = @ime" + " where nkid_kod = @kod"
                               + " and nk_godina = @godina";
            comm.Parameters.AddWithValue("@ime", this.sIme ?? "");
            comm.Parameters.AddWithValue("@kod", this.sKod ?? "");
            comm.Parameters.AddWithValue("@godina", this.iGodina);

            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Nkid::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                // Only a connection this method created is closed. A transaction's connection
                // stays open for the caller to commit or roll back.
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            return true;
        }
        #endregion
    }
}
