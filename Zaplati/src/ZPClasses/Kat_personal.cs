/*
 * Represents a personnel category as a number plus a name, stored in the kat_personal table.
 * Instances are read from the table by number, created by PopalniListControl while it fills a
 * list, or built from values given directly. DobaviDB inserts a row, and ObnoviDB rewrites the
 * name of the row with the same number. IztriiDB only blanks the name through ObnoviDB, and
 * PopalniListControl skips rows with an empty name, so a blanked category drops out of filled
 * lists while its row remains.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;

using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class Kat_personal: OperaciiDB
    {
        int iNom;
        string sIme;

        // Конструктори
        public Kat_personal()
        {
            iNom = -1;
            sIme = "";
        }

        /// <summary>
        /// ExecuteScalar gives null when no row has this number, which yields an empty name, and a
        /// NULL column becomes "" through DBNull's ToString. If the query throws, the message is
        /// shown and sIme keeps null.
        /// </summary>
        public Kat_personal(int nomer)
        {
            iNom = nomer;
            SqlConnection sqlConn = new SqlConnection();
            sqlConn.ConnectionString = Global.strPredprConn;
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConn;
            sqlComm.CommandText = "select kgp_ime from kat_personal where kgp_nom = @nom";
            sqlComm.Parameters.AddWithValue("@nom", iNom);
            try
            {
                sqlConn.Open();
                object o = sqlComm.ExecuteScalar();
                if (o != null)
                    sIme = o.ToString();
                else
                    sIme = "";
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Kat_personal", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlConn.Close();
            }

        }

        /// <summary>
        /// Copies both fields, just as Clone does.
        /// </summary>
        public Kat_personal(Kat_personal kp)
        {
            iNom = kp.iNom;
            sIme = kp.sIme;
        }

        public Kat_personal(int Nom, string Ime)
        {
            iNom = Nom;
            sIme = Ime;
        }

        // Свойства

        public int nom
        {
            get
            {
                return iNom;
            }
            set
            {
            }
        }

        public string ime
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

        /// <summary>
        /// Група на категорията: кодът ѝ е първата буква от наименованието (напр. "А. Ръководители").
        /// </summary>
        public class Grupa
        {
            private string sGrKod;

            public Grupa(string grKod)
            {
                sGrKod = grKod;
            }

            public string grKod
            {
                get { return sGrKod; }
            }
        }

        public Grupa grupa
        {
            // Builds a new Grupa on every read; a null or empty name gives the code "".
            get { return new Grupa(String.IsNullOrEmpty(sIme) ? "" : sIme.Substring(0, 1)); }
        }

        /// <summary>
        /// Appends to any IList, such as a list control's item collection, without clearing it
        /// first. Rows arrive in whatever order the server returns, since the query has no ORDER
        /// BY.
        /// </summary>
        public static void PopalniListControl(IList spisak)
        {
            SqlConnection sqlConn = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = sqlConn;
            sqlComm.CommandText = "select kgp_nom, kgp_ime from kat_personal";
            try
            {
                sqlConn.Open();
                SqlDataReader rdr = sqlComm.ExecuteReader();
                Kat_personal kp;
                while (rdr.Read())
                {
                    // Rows with an empty name are left out, which hides the categories blanked by
                    // IztriiDB.
                    if (rdr.GetString(1) != "")
                    {
                        kp = new Kat_personal(rdr.GetInt32(0), rdr.GetString(1));
                        spisak.Add(kp);
                    }
                }
                rdr.Close();
            }
            catch (Exception x)
            {
                MessageBox.Show(x.Message, "Kat_personal::PopalniListControl", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlConn.Close();
            }
        }

        public Kat_personal Clone()
        {
            Kat_personal kp = new Kat_personal();
            kp.sIme = this.sIme;
            kp.iNom = this.iNom;
            return kp;
        }

        public static bool operator == (Kat_personal a, Kat_personal b)
        {
            // Both the number and the name must match for two categories to be equal.
            if (a.iNom == b.iNom &&
                a.sIme == b.sIme)
                return true;

            return false;
        }

        public static bool operator != (Kat_personal a, Kat_personal b)
        {
            if (a.iNom == b.iNom &&
                a.sIme == b.sIme)
                return false;
            else
                return true;

        }

        public override string ToString()
        {
            // For example, number 3 with name "X" gives "03. X"; numbers of three or more digits
            // print in full.
            return iNom.ToString("00") + ". " + sIme;
        }

        public override bool Equals(object obj)
        {
            // as yields null for a null argument or one of another type, and Equals then returns
            // false.
            Kat_personal kp = obj as Kat_personal;

            if ((object)kp != null && this.iNom == kp.iNom && this.sIme == kp.sIme)
                return true;
            else
                return false;
        }

        public override int GetHashCode()
        {
            // Uses the number only, so categories that are Equal, having the same number and name,
            // always share a hash.
            return iNom;
        }

        /// <summary>
        /// Adds the category with its number and name.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand sqlComm = new SqlCommand();

            sqlComm.CommandText = "insert into kat_personal (kgp_nom, kgp_ime) values (@nom, @ime)";
            sqlComm.Parameters.AddWithValue("@nom", iNom);
            sqlComm.Parameters.AddWithValue("@ime", sIme ?? "");
            // Without a transaction the command gets its own connection, which is closed in
            // finally. With a transaction, it joins the transaction's connection, which stays open
            // for the caller to commit or roll back.
            if (trans == null)
                sqlComm.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                sqlComm.Transaction = trans;
                sqlComm.Connection = trans.Connection;
            }
            try
            {
                // Opens the connection only when it is closed, so an already open transaction
                // connection is reused as it is.
                if (sqlComm.Connection.State == ConnectionState.Closed)
                    sqlComm.Connection.Open();
                sqlComm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Kat_personal::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Errors are shown here and reported as false rather than rethrown, and the caller
                // decides what to do with its transaction.
                return false;
            }
            finally
            {
                if (trans == null)
                    sqlComm.Connection.Close();
            }

            return true;
        }

        public bool IztriiDB(SqlTransaction trans)
        {
            // Blanks the name in this object as well, then writes it through ObnoviDB; the row
            // itself and its number stay.
            sIme = "";

            return ObnoviDB(trans);
        }

        public bool ObnoviDB(SqlTransaction trans)
        {

            SqlCommand sqlComm = new SqlCommand();

            // Matches by number only; when no row has that number nothing changes, and the method
            // still returns true.
            sqlComm.CommandText = "update kat_personal set kgp_ime = @ime where kgp_nom = @nom";
            sqlComm.Parameters.AddWithValue("@ime", sIme ?? "");
            sqlComm.Parameters.AddWithValue("@nom", iNom);
            if (trans == null)
                sqlComm.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                sqlComm.Transaction = trans;
                sqlComm.Connection = trans.Connection;
            }
            try
            {
                if ( sqlComm.Connection.State == ConnectionState.Closed)
                    sqlComm.Connection.Open();
                sqlComm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Kat_personal::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    sqlComm.Connection.Close();
            }

            return true;
        }
    }    
}
