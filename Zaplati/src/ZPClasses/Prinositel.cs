/*
 * Maps rows of the dr_prinositel table onto a Lice subclass that adds a dlajnost text. Each method
 * opens its own SqlConnection on ZPGlobal.Global.strPredprConn and closes it in finally.
 * PopylniSpisak fills a ListBox or ComboBox with "NN. name" items, and getObj turns such an item
 * back into an object by reading its first two characters as the id, which is why GetNewID holds
 * ids to 99. SaveInDB inserts when iId is -1, taking the id from GetNewID's gap search, and
 * otherwise updates the row with that id. Errors are shown in a MessageBox and reported through
 * -1, false, 0 or iId -1.
 */
using System;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    public class Prinositel : Lice
    {
        /// <summary>
        /// Text for the dlajnost column; getObj turns a NULL in that column into "".
        /// </summary>
        private string sDlajnost;
        
        /// <summary>
        /// A new object has iId -1, which SaveInDB reads as "insert a new row"; the date starts at
        /// Konstanti.NullDate.
        /// </summary>
        public Prinositel()
        {
            this.iId = -1;
            this.sIme = "";
            this.sEgn = "";
            this.bLnch = false;
            this.sLKN = "";
            this.dtLKIzdNa = ZPGlobal.Konstanti.NullDate;
            this.sLKIzdOt = "";
            this.sDlajnost = "";
        }

        public string dlajnost
        {
            get { return this.sDlajnost; }
            set { this.sDlajnost = value; }
        }

        /// <summary>
        /// Returns the smallest unused id, counting from 0, by walking the ids in ascending order
        /// and stopping at the first jump of more than one. For ids 0, 1, 3 the row with 3 gives 3
        /// &gt; 1 + 1, so 2 is returned; for 0, 1, 2 no jump is seen and the result is 3; if the
        /// smallest id is 1, the first row already jumps past -1 + 1 and 0 is returned. Returns -1
        /// on an exception or when the result would pass 99.
        /// </summary>
        public override int GetNewID()
        {
            int iRes = -1;

            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "SELECT * FROM dr_prinositel ORDER BY id ASC";
                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                SqlDataReader sqlRdr = sqlCmd.ExecuteReader();
                // An empty table means id 0 is free.
                if (!sqlRdr.HasRows)
                {
                    sqlRdr.Close();
                    return 0;
                }
                int idPrev = -1, idCurr = -1;
                while (sqlRdr.Read())
                {
                    idCurr = int.Parse(sqlRdr["id"].ToString());
                    // A gap found here is returned at once, without the 99 check at the end;
                    // finally still closes the connection.
                    if (idCurr > (idPrev + 1))
                    {
                        iRes = idPrev + 1;
                        return iRes;
                    }
                    idPrev = idCurr;
                }   // while (sqlRdr.Read())
                sqlRdr.Close();

                // After a full pass idPrev holds the last and largest id, so the next free id is
                // one past it.
                if (idPrev == idCurr)
                {
                    iRes = idCurr = idCurr + 1;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "GetNewID()");
                return -1;
            }
            finally
            {
                sqlConn.Close();
            }

            // Ids must fit the two-digit "00" form that PopylniSpisak writes and getObj parses
            // back: with 0 to 99 all taken, 100 becomes -1.
            return (iRes <= 99) ? iRes : -1;
        }

        /// <summary>
        /// Returns the id of the row written, or -1 when no free id is left, when no row was
        /// affected (an UPDATE for an id that has no row) or on an exception. On insert the new id
        /// is only returned; iId stays -1.
        /// </summary>
        public override int SaveInDB()
        {
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            int iRes = -1;
            try
            {
                if (iId == -1)
                {
                    // GetNewID opens and closes its own connection before this command's
                    // connection is opened.
                    iRes = GetNewID();
                    if (iRes < 0)
                    {
                        return -1;
                    }
                    sqlCmd.CommandText =
                        "INSERT INTO dr_prinositel (id, ime, egn, blnch, lkn, lk_izd_na, lk_izd_ot, dlajnost) " +
                        "VALUES (@id, @ime, @egn, @blnch, @lkn, @lk_izd_na, @lk_izd_ot, @dlajnost)";
                    sqlCmd.Parameters.AddWithValue("@id", iRes);
                }
                else
                {
                    sqlCmd.CommandText =
                        "UPDATE dr_prinositel " +
                        "SET ime=@ime, egn=@egn, blnch=@blnch, lkn=@lkn, lk_izd_na=@lk_izd_na, lk_izd_ot=@lk_izd_ot, dlajnost = @dlajnost " +
                        "WHERE id=@id";
                    sqlCmd.Parameters.AddWithValue("@id", this.iId);
                    iRes = iId;
                }
                // Null strings are sent as "", and the flag as 1 or 0, which getObj reads back as
                // zero or non-zero.
                sqlCmd.Parameters.AddWithValue("@ime", this.sIme ?? "");
                sqlCmd.Parameters.AddWithValue("@egn", this.sEgn ?? "");
                sqlCmd.Parameters.AddWithValue("@blnch", this.bLnch ? 1 : 0);
                sqlCmd.Parameters.AddWithValue("@lkn", this.sLKN ?? "");
                // Stored as month-day-year text; getObj parses it with the invariant culture.
                sqlCmd.Parameters.AddWithValue("@lk_izd_na", this.dtLKIzdNa.ToString("MM-dd-yyyy"));
                sqlCmd.Parameters.AddWithValue("@lk_izd_ot", this.sLKIzdOt ?? "");
                sqlCmd.Parameters.AddWithValue("@dlajnost", this.sDlajnost ?? "");

                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                if (sqlCmd.ExecuteNonQuery() < 1)
                {
                    return -1;
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "SaveInDB()");
                return -1;
            }
            finally
            {
                sqlConn.Close();
            }
            return iRes;
        }

        /// <summary>
        /// Deletes the row whose id is iId and returns true when at least one row went; the Lice
        /// fields then return to their constructor values. When nothing was deleted, for example
        /// with iId still -1, the fields stay as they were and false is returned.
        /// </summary>
        public override bool DelFromDB()
        {
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "DELETE FROM dr_prinositel WHERE id=" + iId.ToString();
                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                if (sqlCmd.ExecuteNonQuery() < 1)
                {
                    return false;
                }
                this.iId = -1;
                this.sIme = "";
                this.sEgn = "";
                this.bLnch = false;
                this.sLKN = "";
                this.dtLKIzdNa = ZPGlobal.Konstanti.NullDate;
                this.sLKIzdOt = "";
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "DelFromDB()");
                return false;
            }
            finally
            {
                sqlConn.Close();
            }

            return true;
        }

        /// <summary>
        /// Clears the control, then adds every row in id order as its id in two digits, a dot, a
        /// space and the name: id 7 with ime "A" becomes "07. A". The control is matched by the
        /// exact runtime type name, so a class derived from ListBox or ComboBox gets no items. On
        /// an error the message is shown and the list is left empty.
        /// </summary>
        public static void PopylniSpisak(System.Windows.Forms.Control ctrl)
        {
            if (ctrl.GetType().Name == "ListBox")
            {
                ((ListBox)ctrl).Items.Clear();
            }
            else if (ctrl.GetType().Name == "ComboBox")
            {
                ((ComboBox)ctrl).Items.Clear();
            }
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "SELECT id, ime FROM dr_prinositel ORDER BY id ASC";
                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                SqlDataReader sqlRdr = sqlCmd.ExecuteReader();
                if (!sqlRdr.HasRows)
                {
                    sqlRdr.Close();
                    return;
                }
                string strItem = "";
                while (sqlRdr.Read())
                {
                    strItem = int.Parse(sqlRdr["id"].ToString()).ToString("00") + ". " +
                        sqlRdr["ime"].ToString(); ;
                    if (ctrl.GetType().Name == "ListBox")
                    {
                        ((ListBox)ctrl).Items.Add(strItem);
                    }
                    else if (ctrl.GetType().Name == "ComboBox")
                    {
                        ((ComboBox)ctrl).Items.Add(strItem);
                    }
                }   // while (sqlRdr.Read())
                sqlRdr.Close();
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "PopylniSpisak(Control ctrl)");
                if (ctrl.GetType().Name == "ListBox")
                {
                    ((ListBox)ctrl).Items.Clear();
                }
                else if (ctrl.GetType().Name == "ComboBox")
                {
                    ((ComboBox)ctrl).Items.Clear();
                }
            }
            finally
            {
                sqlConn.Close();
            }
        }

        /// <summary>
        /// Returns the row count of dr_prinositel, or 0 after showing the message if the query
        /// fails.
        /// </summary>
        public static int BroiPrinositeli()
        {
            int iRes = 0;
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);

            try
            {
                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                sqlCmd.CommandText = "SELECT COUNT (*) from dr_prinositel";
                iRes = int.Parse(sqlCmd.ExecuteScalar().ToString());
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "SaveInDB()");
                return 0;
            }
            finally
            {
                sqlConn.Close();
            }
            return iRes;
        }

        /// <summary>
        /// Loads the row named by a PopylniSpisak item, whose first two characters are the id: "07.
        /// A" gives id 7. An empty string returns with the object untouched; a missing row, a
        /// failed read or an exception leaves iId -1, so callers test iId to see whether anything
        /// was loaded.
        /// </summary>
        public override void getObj(string strItem)
        {
            // A failed parse leaves iId -1, not the 0 that TryParse writes into it. A
            // one-character string makes Substring throw before the try block.
            if (strItem == "")
            {
                return;
            }
            if (!int.TryParse(strItem.Substring(0, 2), out this.iId))
            {
                this.iId = -1;
                return;
            }
            if (iId < 0)
            {
                return;
            }

            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "SELECT * FROM dr_prinositel WHERE id=" + iId.ToString();

                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                SqlDataReader sqlRdr = sqlCmd.ExecuteReader();
                if (!sqlRdr.HasRows)
                {
                    this.iId = -1;
                    sqlRdr.Close();
                    return;
                }
                if (sqlRdr.Read())
                {
                    this.sIme = sqlRdr["ime"].ToString();
                    this.sEgn = sqlRdr["egn"].ToString();
                    // Any non-zero blnch value counts as true.
                    if (int.Parse(sqlRdr["blnch"].ToString()) == 0)
                    {
                        bLnch = false;
                    }
                    else
                    {
                        bLnch = true;
                    }
                    this.sLKN = sqlRdr["lkn"].ToString();
                    // An unparseable date throws and ends in the catch, which sets iId to -1.
                    this.dtLKIzdNa = DateTime.Parse(sqlRdr["lk_izd_na"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    this.sLKIzdOt = sqlRdr["lk_izd_ot"].ToString();
                    // Only dlajnost is tested for NULL here; the other columns go straight through
                    // ToString.
                    if (sqlRdr.IsDBNull(sqlRdr.GetOrdinal("dlajnost")))
                    {
                        this.sDlajnost = "";
                    }
                    else
                    {
                        this.sDlajnost = sqlRdr["dlajnost"].ToString();
                    }
                }   // if (sqlRdr.Read())
                else
                {
                    this.iId = -1;
                    return;    
                }
                sqlRdr.Close();
            }
            catch (System.Exception ex)
            {
                // Fields read before the failure keep their new values; only iId marks the load as
                // failed.
                this.iId = -1;
                MessageBox.Show(ex.Message, "getObj(string strItem)");
            }
            finally
            {
                sqlConn.Close();
            }

            return;
        }
    }
}
