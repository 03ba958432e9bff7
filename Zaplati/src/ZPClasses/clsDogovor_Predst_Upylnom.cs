/*
 * Maps two tables onto Lice subclasses: Predstavliavasht keeps dr_predstavliavasht rows and adds
 * kachestvo, and Upylnomoshtitel keeps dr_upylnomoshtitel rows and adds address, nasm, obshtina,
 * oblast and strana. Both classes follow the same cycle. PopylniSpisak lists rows as "NN. name",
 * getObj loads an object from such an item by its two-digit id, and SaveInDB inserts when iId is
 * -1 using GetNewID's lowest free id up to 99, or updates otherwise. DelFromDB removes the row and
 * resets the fields. Each call opens its own SqlConnection on ZPGlobal.Global.strPredprConn and
 * closes it in finally, and errors are shown in a MessageBox and reported as -1, false or iId -1.
 */
using System;
using System.Windows.Forms;

using System.Data;
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// One dr_predstavliavasht row: the Lice fields plus kachestvo, which every insert, update,
    /// load and delete carries along with them.
    /// </summary>
    public class Predstavliavasht : Lice
    {
        /// <summary>
        /// Text for the kachestvo column; "" until set or loaded.
        /// </summary>
        private string sKachestvo = "";

        /// <summary>
        /// iId -1 makes the first SaveInDB on this object an INSERT.
        /// </summary>
        public Predstavliavasht()
        {
            this.iId = -1;
            this.sIme = "";
            this.sEgn = "";
            this.bLnch = false;
            this.sKachestvo = "";
            this.sLKN = "";
            this.dtLKIzdNa = ZPGlobal.Konstanti.NullDate;
            this.sLKIzdOt = "";
        }

        public string kachestvo
        {
            get { return this.sKachestvo; }
            set { this.sKachestvo = value; }
        }

        /// <summary>
        /// Lowest unused id in dr_predstavliavasht, from 0 up, found by walking the ids in
        /// ascending order. For ids 1, 2 the first row already has 1 &gt; -1 + 1, so 0 is returned;
        /// for 0, 2, 5 the row with 2 returns 1; for 0 to 4 with no gap the result is 5. Returns -1
        /// on an exception or when the result would exceed 99.
        /// </summary>
        public override int GetNewID()
        {
            int iRes = -1;

            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "SELECT * FROM dr_predstavliavasht ORDER BY id ASC";
                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                SqlDataReader sqlRdr = sqlCmd.ExecuteReader();
                // With no rows, 0 is the first id handed out.
                if (!sqlRdr.HasRows)
                {
                    sqlRdr.Close();
                    return 0;
                }
                int idPrev = -1, idCurr = -1;
                while (sqlRdr.Read())
                {
                    // A repeated id is never a gap, because equal values are not more than one
                    // apart; the walk just moves on.
                    idCurr = int.Parse(sqlRdr["id"].ToString());
                    if (idCurr > (idPrev + 1))
                    {
                        iRes = idPrev + 1;
                        return iRes;
                    }
                    idPrev = idCurr;
                }   // while (sqlRdr.Read())
                sqlRdr.Close();

                // Reached only after every row was read, when idPrev and idCurr both hold the
                // largest id.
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

            // The 99 limit keeps ids within the two digits the list items carry.
            return (iRes <= 99) ? iRes : -1;
        }

        /// <summary>
        /// Inserts or updates the row and returns its id; returns -1 when no free id is left, no
        /// row was affected or an exception occurred. The id from an insert is returned but not
        /// stored in iId.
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
                    // A failing gap search has already shown its own message; this method adds
                    // none.
                    iRes = GetNewID();
                    if (iRes < 0)
                    {
                        return -1;
                    }
                    sqlCmd.CommandText =
                        "INSERT INTO dr_predstavliavasht (id, ime, egn, blnch, kachestvo, lkn, lk_izd_na, lk_izd_ot) " +
                        "VALUES (@id, @ime, @egn, @blnch, @kachestvo, @lkn, @lk_izd_na, @lk_izd_ot)";
                    sqlCmd.Parameters.AddWithValue("@id", iRes);
                }
                else
                {
                    sqlCmd.CommandText =
                        "UPDATE dr_predstavliavasht " +
                        "SET ime=@ime, egn=@egn, blnch=@blnch, kachestvo=@kachestvo, lkn=@lkn, lk_izd_na=@lk_izd_na, lk_izd_ot=@lk_izd_ot " +
                        "WHERE id=@id";
                    // The update matches by iId alone: if that row has been deleted meanwhile,
                    // ExecuteNonQuery returns 0 and the method returns -1.
                    sqlCmd.Parameters.AddWithValue("@id", this.iId);
                    iRes = iId;
                }
                // Null texts become "" so every parameter has a value; blnch goes as 1 or 0.
                sqlCmd.Parameters.AddWithValue("@ime", this.sIme ?? "");
                sqlCmd.Parameters.AddWithValue("@egn", this.sEgn ?? "");
                sqlCmd.Parameters.AddWithValue("@blnch", this.bLnch ? 1 : 0);
                sqlCmd.Parameters.AddWithValue("@kachestvo", this.sKachestvo ?? "");
                sqlCmd.Parameters.AddWithValue("@lkn", this.sLKN ?? "");
                // Month-day-year text, read back by getObj with the invariant culture.
                sqlCmd.Parameters.AddWithValue("@lk_izd_na", this.dtLKIzdNa.ToString("MM-dd-yyyy"));
                sqlCmd.Parameters.AddWithValue("@lk_izd_ot", this.sLKIzdOt ?? "");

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
        /// Deletes by iId and returns true only when a row was removed, after which every field,
        /// kachestvo included, is back at its constructor value. With no matching row it returns
        /// false and the fields are unchanged.
        /// </summary>
        public override bool DelFromDB()
        {
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "DELETE FROM dr_predstavliavasht WHERE id=" + iId.ToString();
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
                this.sKachestvo = "";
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
        /// Refills a ListBox or ComboBox, matched by exact runtime type name, with "NN. name" items
        /// in id order: id 12 named "B" becomes "12. B". Any other control gets no items. On an
        /// error the list ends empty.
        /// </summary>
        public static void PopylniSpisak(System.Windows.Forms.Control ctrl)
        {
            // Clearing first makes a second call replace the list instead of appending to it.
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
                sqlCmd.CommandText = "SELECT id, ime FROM dr_predstavliavasht ORDER BY id ASC";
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
                    // The "00" format pads ids below 10, so ids 0 to 99 take exactly the two
                    // characters getObj reads back.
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
                // The list is emptied after the message so that no partly filled list remains.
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
        /// Loads the object from a list item such as "03. C", which gives id 3. An empty or
        /// unparseable item leaves iId as it was, because the parse writes into iParsed first. A
        /// one-character item makes Substring throw outside the try. A missing row, a failed read
        /// or an exception sets iId to -1.
        /// </summary>
        public override void getObj(string strItem)
        {
            int iParsed;
            if (strItem == "" || !int.TryParse(strItem.Substring(0, 2), out iParsed))
            {
                return;
            }
            this.iId = iParsed;
            // TryParse accepts a leading sign, so an item starting "-1" gives -1 and stops here
            // with iId -1.
            if (iId < 0)
            {
                return;
            }
            
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "SELECT * FROM dr_predstavliavasht WHERE id=" + iId.ToString();

                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                SqlDataReader sqlRdr = sqlCmd.ExecuteReader();
                // No row for this id: iId -1 tells the caller nothing was loaded, and the other
                // fields keep their previous values.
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
                    // Zero is false; any other number is true.
                    if (int.Parse(sqlRdr["blnch"].ToString()) == 0)
                    {
                        bLnch = false;
                    }
                    else
                    {
                        bLnch = true;
                    }
                    this.sKachestvo = sqlRdr["kachestvo"].ToString();
                    this.sLKN = sqlRdr["lkn"].ToString();
                    this.dtLKIzdNa = DateTime.Parse(sqlRdr["lk_izd_na"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    this.sLKIzdOt = sqlRdr["lk_izd_ot"].ToString();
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
                // Fields assigned before the exception keep their new values.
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

    /// <summary>
    /// One dr_upylnomoshtitel row: the Lice fields plus address, nasm, obshtina, oblast and strana,
    /// each carried through every insert, update, load and delete.
    /// </summary>
    public class Upylnomoshtitel : Lice
    {
        /// <summary>
        /// Each of these five texts maps to the column of the same name and starts as "".
        /// </summary>
        private string sAddress = "";
        private string sNasm = "";
        private string sObshtina = "";
        private string sOblast = "";
        private string sStrana = "";

        /// <summary>
        /// iId -1 marks the object as not yet stored.
        /// </summary>
        public Upylnomoshtitel()
        {
            this.iId = -1;
            this.sIme = "";
            this.sEgn = "";
            this.bLnch = false;
            this.sAddress = "";
            this.sNasm = "";
            this.sObshtina = "";
            this.sOblast = "";
            this.sStrana = "";
            this.sLKN = "";
            this.dtLKIzdNa = ZPGlobal.Konstanti.NullDate;
            this.sLKIzdOt = "";
        }

        public string address
        {
            get { return this.sAddress; }
            set { this.sAddress = value; }
        }

        public string nasm
        {
            get { return this.sNasm; }
            set { this.sNasm = value; }
        }

        public string obshtina
        {
            get { return this.sObshtina; }
            set { this.sObshtina = value; }
        }

        public string oblast
        {
            get { return this.sOblast; }
            set { this.sOblast = value; }
        }

        public string strana
        {
            get { return this.sStrana; }
            set { this.sStrana = value; }
        }

        /// <summary>
        /// The same lowest-free-id walk over dr_upylnomoshtitel. For ids 0, 1, 2, 4 the row with 4
        /// jumps past 2 + 1, so 3 is returned. For a table filled from 0 to 99 the result 100 turns
        /// into -1.
        /// </summary>
        public override int GetNewID()
        {
            int iRes = -1;

            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "SELECT * FROM dr_upylnomoshtitel ORDER BY id ASC";
                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                SqlDataReader sqlRdr = sqlCmd.ExecuteReader();
                if (!sqlRdr.HasRows)
                {
                    sqlRdr.Close();
                    // An empty table gives id 0.
                    return 0;
                }
                int idPrev = -1, idCurr = -1;
                while (sqlRdr.Read())
                {
                    idCurr = int.Parse(sqlRdr["id"].ToString());
                    // A jump of more than one means idPrev + 1 is free; it is returned before the
                    // 99 check.
                    if (idCurr > (idPrev + 1))
                    {
                        iRes = idPrev + 1;
                        return iRes;
                    }
                    idPrev = idCurr;
                }   // while (sqlRdr.Read())
                sqlRdr.Close();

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

            return (iRes <= 99) ? iRes : -1;
        }

        /// <summary>
        /// Insert-or-update over twelve columns; returns the row's id, or -1 on no free id, no
        /// affected row or an exception.
        /// </summary>
        public override int SaveInDB()
        {
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            int iRes = -1;
            try
            {
                // Only -1 selects INSERT; any other value, even one with no row behind it, selects
                // UPDATE.
                if (iId == -1)
                {
                    iRes = GetNewID();
                    if (iRes < 0)
                    {
                        return -1;
                    }
                    sqlCmd.CommandText =
                        "INSERT INTO dr_upylnomoshtitel (id, ime, egn, blnch, address, nasm, obshtina, oblast, strana, lkn, lk_izd_na, lk_izd_ot) " +
                        "VALUES (@id, @ime, @egn, @blnch, @address, @nasm, @obshtina, @oblast, @strana, @lkn, @lk_izd_na, @lk_izd_ot)";
                    sqlCmd.Parameters.AddWithValue("@id", iRes);
                }
                else
                {
                    sqlCmd.CommandText =
                        "UPDATE dr_upylnomoshtitel " +
                        "SET ime=@ime, egn=@egn, blnch=@blnch, address=@address, nasm = @nasm, obshtina=@obshtina, oblast=@oblast, strana=@strana, lkn=@lkn, lk_izd_na=@lk_izd_na, lk_izd_ot=@lk_izd_ot " +
                        "WHERE id=@id";
                    sqlCmd.Parameters.AddWithValue("@id", this.iId);
                    iRes = iId;
                }
                // Null texts are sent as "" and blnch as 1 or 0, so every column gets a value.
                sqlCmd.Parameters.AddWithValue("@ime", this.sIme ?? "");
                sqlCmd.Parameters.AddWithValue("@egn", this.sEgn ?? "");
                sqlCmd.Parameters.AddWithValue("@blnch", this.bLnch ? 1 : 0);
                sqlCmd.Parameters.AddWithValue("@address", this.sAddress ?? "");
                sqlCmd.Parameters.AddWithValue("@nasm", this.sNasm ?? "");
                sqlCmd.Parameters.AddWithValue("@obshtina", this.sObshtina ?? "");
                sqlCmd.Parameters.AddWithValue("@oblast", this.sOblast ?? "");
                sqlCmd.Parameters.AddWithValue("@strana", this.sStrana ?? "");
                sqlCmd.Parameters.AddWithValue("@lkn", this.sLKN ?? "");
                // Month-day-year text that getObj reads with the invariant culture.
                sqlCmd.Parameters.AddWithValue("@lk_izd_na", this.dtLKIzdNa.ToString("MM-dd-yyyy"));
                sqlCmd.Parameters.AddWithValue("@lk_izd_ot", this.sLKIzdOt ?? "");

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
        /// Returns true only when a row was removed, and then resets all the fields to their
        /// constructor values; otherwise returns false and leaves them as they are.
        /// </summary>
        public override bool DelFromDB()
        {
            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "DELETE FROM dr_upylnomoshtitel WHERE id=" + iId.ToString();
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
                this.sAddress = "";
                this.sNasm = "";
                this.sObshtina = "";
                this.sOblast = "";
                this.sStrana = "";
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
        /// Clears the control and fills it with "NN. name" items in id order, the same text the
        /// other classes produce, so getObj can read the id back from the first two characters.
        /// Only exact ListBox or ComboBox type names are filled, and on an error the list is
        /// emptied.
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
                sqlCmd.CommandText = "SELECT id, ime FROM dr_upylnomoshtitel ORDER BY id ASC";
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
                    // Id 5 named "D" gives "05. D".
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
        /// An empty item leaves iId unchanged, but any other unparseable item, such as "ab. X",
        /// sets it to -1. A parsed id loads its row; a missing row, a failed read or an exception
        /// leave iId -1.
        /// </summary>
        public override void getObj(string strItem)
        {
            int iParsed;
            if (strItem == "" || !int.TryParse(strItem.Substring(0, 2), out iParsed))
            {
                // Only a non-empty item that fails to parse resets iId; an empty one returns with
                // the object untouched.
                if (strItem != "")
                {
                    this.iId = -1;
                }
                return;
            }
            this.iId = iParsed;
            // A leading minus sign parses, so "-1" stops here with iId -1.
            if (iId < 0)
            {
                return;
            }

            SqlConnection sqlConn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand sqlCmd = new SqlCommand("", sqlConn);
            try
            {
                sqlCmd.CommandText = "SELECT * FROM dr_upylnomoshtitel WHERE id=" + iId.ToString();

                if (sqlConn.State != ConnectionState.Open)
                {
                    sqlConn.Open();
                }
                SqlDataReader sqlRdr = sqlCmd.ExecuteReader();
                // No row for this id: iId -1 while the other fields keep their old values.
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
                    // Zero is false; any other stored number is true.
                    if (int.Parse(sqlRdr["blnch"].ToString()) == 0)
                    {
                        bLnch = false;
                    }
                    else
                    {
                        bLnch = true;
                    }
                    this.sAddress = sqlRdr["address"].ToString();
                    this.sNasm = sqlRdr["nasm"].ToString();
                    this.sObshtina = sqlRdr["obshtina"].ToString();
                    this.sOblast = sqlRdr["oblast"].ToString();
                    this.sStrana = sqlRdr["strana"].ToString();
                    this.sLKN = sqlRdr["lkn"].ToString();
                    // Read back as the month-day-year text that SaveInDB stores, whatever the
                    // current culture.
                    this.dtLKIzdNa = DateTime.Parse(sqlRdr["lk_izd_na"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    this.sLKIzdOt = sqlRdr["lk_izd_ot"].ToString();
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
                // Fields read before the exception keep their new values; only iId shows the load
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
