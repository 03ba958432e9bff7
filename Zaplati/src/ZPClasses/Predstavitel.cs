/*
 * Keeps one row of the dr_predstavitel table in fields inherited from Lice and moves it to and
 * from the database named by Global.strPredprConn. An object whose iId is -1 is unsaved: SaveInDB
 * then takes the lowest unused id from GetNewID and inserts a row, while any other iId updates
 * that row. PopylniSpisak lists rows as "NN. name" items in a ListBox or ComboBox, and getObj
 * turns such an item back into a loaded object through its two-digit prefix. Each database method
 * opens and closes its own connection and shows caught errors in a message box, giving -1, false
 * or an emptied list.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class Predstavitel : Lice
    {

        /// <summary>
        /// Builds an empty record; iId -1 is the mark that SaveInDB reads as "insert, not update".
        /// </summary>
        public Predstavitel()
            : base()
        {
            iId = -1;//по подразбиране
            sIme = "";
            sEgn = "";
            bLnch = false;
            sLKN = "";
            dtLKIzdNa = Konstanti.NullDate;
            sLKIzdOt = "";
        }

        /// <summary>
        /// Returns the smallest id not yet used: 0 for an empty table, the first gap in an
        /// ascending scan, or one past the largest id; -1 on an error or when that last case goes
        /// past 99.
        /// </summary>
        public override int GetNewID()
        {
            int id = -1;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            try
            {
                command.CommandText = "SELECT * FROM dr_predstavitel ORDER BY id ASC";
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                // prev starts at -1 so the first row is compared with 0; ids 2,3 return 0 straight
                // away, because 2 > -1 + 1.
                int prev = -1, curr = -1;
                SqlDataReader r = command.ExecuteReader();
                if (!r.HasRows)
                {
                    r.Close();
                    return 0;
                }

                while (r.Read())
                {
                    curr = int.Parse(r["id"].ToString());
                    // A jump of more than one marks a gap: ids 0,1,4 reach 4 > 1 + 1 and return 2,
                    // and the finally block still closes the connection.
                    if (curr > (prev + 1))
                    {
                        id = (prev + 1);
                        return id;
                    }
                    prev = curr;
                }
                r.Close();

                // A scan with no gap ends with prev equal to the last id, so ids 0,1,2 give 3.
                if (prev == curr)
                {
                    curr++;
                    id = curr;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "GetNewID()");
                return -1;
            }
            finally
            {
                conn.Close();
            }
            // The cap keeps ids at two digits. PopylniSpisak's "00" format would print 100 as
            // "100", and getObj, which reads two characters, would load id 10 instead.
            if (id <= 99)
                return id;
            else
                return -1;
        }

        /// <summary>
        /// Returns the id written, or -1. A new id is only returned; it is not stored in iId.
        /// </summary>
        public override int SaveInDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            int id = -1;
            try
            {
                if (iId == -1)//нов запис
                {
                    // GetNewID uses a connection of its own, opened and closed before this one is
                    // opened.
                    id = GetNewID();
                    if (id < 0)
                        return -1;

                    command.CommandText =
                        "INSERT INTO dr_predstavitel (id, ime, egn, blnch, lkn, lk_izd_na, lk_izd_ot) VALUES (@id, @ime, @egn, @blnch, @lkn, @lk_izd_na, @lk_izd_ot)";
                }
                else
                {
                    command.CommandText =
                        "UPDATE dr_predstavitel SET ime=@ime, egn=@egn, blnch=@blnch, lkn=@lkn, lk_izd_na=@lk_izd_na, lk_izd_ot=@lk_izd_ot WHERE id=@id";
                    id = iId;
                }
                // @id is needed by both statements: INSERT stores it as the key and UPDATE uses it
                // in WHERE.
                command.Parameters.AddWithValue("@id", id);
                // A null string is stored as "" rather than as a database null.
                command.Parameters.AddWithValue("@ime", sIme ?? "");
                command.Parameters.AddWithValue("@egn", sEgn ?? "");
                // The flag is stored as 1 or 0, and getObj reads any non-zero value as true.
                command.Parameters.AddWithValue("@blnch", bLnch ? 1 : 0);
                command.Parameters.AddWithValue("@lkn", sLKN ?? "");
                // An unset date is saved as well, as the text of Konstanti.NullDate.
                command.Parameters.AddWithValue("@lk_izd_na", dtLKIzdNa.ToString("MM-dd-yyyy"));
                command.Parameters.AddWithValue("@lk_izd_ot", sLKIzdOt ?? "");
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                // A count of zero, for example from an UPDATE whose id is no longer in the table,
                // is reported as -1.
                if (command.ExecuteNonQuery() < 1)
                {
                    return -1;
                }

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "SaveInDB()");
                return -1;
            }
            finally
            {
                conn.Close();
            }
            return id;
        }

        /// <summary>
        /// Deletes row iId. On success it resets every field to the constructor's values, so the
        /// object counts as new again. If no row is deleted, for instance when iId is -1, it
        /// returns false and leaves the fields as they were.
        /// </summary>
        public override bool DelFromDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            try
            {
                command.CommandText = "DELETE FROM dr_predstavitel WHERE id="
                                + iId.ToString();
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                if (command.ExecuteNonQuery() < 1)
                {
                    return false;
                }
                else
                {
                    iId = -1;
                    sIme = "";
                    sEgn = "";
                    bLnch = false;
                    sLKN = "";
                    dtLKIzdNa = Konstanti.NullDate;
                    sLKIzdOt = "";
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "DelFromDB()");
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// Clears the control and refills it from the table in id order. The check compares exact
        /// class names, so a class derived from ListBox or ComboBox is neither cleared nor filled.
        /// </summary>
        static public void PopylniSpisak(Control ctrl)
        {
            if (ctrl.GetType().Name == "ListBox")
                ((ListBox)ctrl).Items.Clear();
            else if (ctrl.GetType().Name == "ComboBox")
                ((ComboBox)ctrl).Items.Clear();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            try
            {
                command.CommandText = "SELECT id, ime FROM dr_predstavitel ORDER BY id ASC";
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                SqlDataReader r = command.ExecuteReader();
                if (!r.HasRows)
                {
                    r.Close();
                    return;
                }

                while (r.Read())
                {
                    string strItem = "";

                    // Id 7 becomes "07. " followed by ime; getObj later reads that "07" prefix.
                    strItem = int.Parse(r["id"].ToString()).ToString("00") + ". " + r["ime"].ToString();
                    if (ctrl.GetType().Name == "ListBox")
                        ((ListBox)ctrl).Items.Add(strItem);
                    else if (ctrl.GetType().Name == "ComboBox")
                        ((ComboBox)ctrl).Items.Add(strItem);

                }
                r.Close();
            }
            catch (Exception exc)
            {
                // Items added before the failure are removed, so the control is not left with a
                // partial list.
                MessageBox.Show(exc.Message, "PopylniSpisak(Control ctrl)");
                if (ctrl.GetType().Name == "ListBox")
                    ((ListBox)ctrl).Items.Clear();
                else if (ctrl.GetType().Name == "ComboBox")
                    ((ComboBox)ctrl).Items.Clear();
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Loads the row whose id is the prefix of a PopylniSpisak item, for example "07. ..."
        /// gives 7. An empty string returns at once and leaves the object unchanged.
        /// </summary>
        public override void getObj(string strItem)
        {
            // The first two characters are parsed into iId; a failed parse leaves -1. Items
            // shorter than two characters throw here.
            if (strItem == "")
                return;
            if (!int.TryParse(strItem.Substring(0, 2), out iId))
            {
                iId = -1;
                return;
            }
            // A prefix such as "-3" parses; the method then stops without a query and iId keeps
            // that negative value.
            if (iId < 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            try
            {
                command.CommandText = "SELECT * FROM dr_predstavitel WHERE id="
                                    + iId.ToString();
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                SqlDataReader r = command.ExecuteReader();
                // With no matching row, iId -1 marks that nothing was loaded, while the other
                // fields keep their earlier values.
                if (!r.HasRows)
                {
                    iId = -1;
                    r.Close();
                    return;
                }

                if (r.Read())
                {
                    sIme = r["ime"].ToString();
                    sEgn = r["egn"].ToString();
                    // Any non-zero stored value counts as true.
                    if (int.Parse(r["blnch"].ToString()) == 0)
                        bLnch = false;
                    else
                        bLnch = true;
                    sLKN = r["lkn"].ToString();
                    // Read back as the month-day-year text that SaveInDB stores.
                    dtLKIzdNa = DateTime.Parse(r["lk_izd_na"].ToString(), System.Globalization.CultureInfo.InvariantCulture);
                    sLKIzdOt = r["lk_izd_ot"].ToString();
                }
                else
                {
                    iId = -1;
                    return;
                }

                r.Close();
            }
            catch (Exception exc)
            {
                // If the failure happens partway through reading, fields assigned before it keep
                // their new values even though iId is reset.
                iId = -1;
                MessageBox.Show(exc.Message, "getObj(string strItem)");
            }
            finally
            {
                conn.Close();
            }
        }

    }
}
