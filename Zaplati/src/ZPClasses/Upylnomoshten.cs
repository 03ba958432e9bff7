/*
 * Keeps one row of dr_upylnomoshten: the identity fields inherited from Lice plus five address
 * fields declared here. One object goes through a single cycle. With iId -1, SaveInDB gets the
 * lowest unused id from GetNewID and inserts a row; with any other iId it updates row iId.
 * PopylniSpisak shows rows as "NN. name" items, and getObj reloads an object from the two-digit
 * prefix of such an item. Every database method uses a connection of its own on
 * Global.strPredprConn, closes it in finally, and turns a caught exception into a message box and
 * a -1, false or cleared result.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using  Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class Upylnomoshten:Lice
    {

        /// <summary>
        /// The five address parts are plain text that defaults to "". SaveInDB writes each of them,
        /// storing null as "", and getObj reads each one back.
        /// </summary>
        private string sAddress="";
        public string address
        {
            get { return sAddress; } 
            set { sAddress = value; } }

        private string sNasm = "";
        public string nasm
        {
            get { return sNasm; }
            set { sNasm = value; }
        }
        private string sObshtina="";
        public string obshtina
        {
            get { return sObshtina; }
            set { sObshtina = value; }
        }
        private string sOblast="";
        public string oblast
        {
            get { return sOblast; }
            set { sOblast = value; }
        }
        private string sStrana="";
        public string strana
        {
            get { return sStrana; }
            set { sStrana = value; }
        }
        /// <summary>
        /// Builds an empty record, including the address parts. iId -1 is the "not in the table"
        /// mark that SaveInDB and getObj both rely on.
        /// </summary>
        public Upylnomoshten()
            : base()
        {
            iId = -1;//по подразбиране
            sIme = "";
            sEgn = "";
            bLnch = false;
            sAddress = "";
            sNasm = "";
            sObshtina = "";
            sOblast = "";
            sStrana= "";
            sLKN = "";
            dtLKIzdNa = ZPGlobal.Konstanti.NullDate;
            sLKIzdOt = "";
        }

        /// <summary>
        /// Finds the smallest id missing from dr_upylnomoshten by walking the ids in ascending
        /// order. It returns 0 for an empty table, the first gap found, or one past the largest id.
        /// It gives -1 on an error or when that last value would exceed 99.
        /// </summary>
        public override int GetNewID()
        {
            int id = -1;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            try
            {
                command.CommandText = "SELECT * FROM dr_upylnomoshten ORDER BY id ASC";
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                // Starting prev at -1 compares the first row with 0, so ids 1,2 return 0 at the
                // first row.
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
                    // Ids 0,1,4: at row 4 the test 4 > 2 holds and 2 is returned. The return
                    // passes through finally, which closes the connection.
                    if (curr > (prev + 1))
                    {
                        id = (prev + 1);
                        return id;
                    }
                    prev = curr;
                }
                r.Close();

                // If the loop found no gap, prev holds the largest id: ids 0,1,2 give 3.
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
            // Ids must fit two characters, because getObj parses only the first two characters of
            // a list item; 100 would be listed as "100" and read back as 10.
            if (id <= 99)
                return id;
            else
                return -1;
        }

        /// <summary>
        /// Inserts when iId is -1, otherwise updates row iId, and returns the id used or -1. After
        /// an insert, iId is not set to the new id.
        /// </summary>
        public override int SaveInDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            int id=-1;
            try
            {
                if (iId == -1)//нов запис
                {
                    // GetNewID opens and closes its own connection before this method opens conn.
                    id = GetNewID();
                    if (id < 0)
                        return -1;

                    command.CommandText =
                        "INSERT INTO dr_upylnomoshten (id, ime, egn, blnch, address, nasm, obshtina, oblast, strana, lkn, lk_izd_na, lk_izd_ot) VALUES (@id, @ime, @egn, @blnch, @address, @nasm, @obshtina, @oblast, @strana, @lkn, @lk_izd_na, @lk_izd_ot)";
                }
                else
                {
                    command.CommandText =
                        "UPDATE dr_upylnomoshten SET ime=@ime, egn=@egn, blnch=@blnch, address=@address, nasm = @nasm, obshtina=@obshtina, oblast=@oblast, strana=@strana, lkn=@lkn, lk_izd_na=@lk_izd_na, lk_izd_ot=@lk_izd_ot WHERE id=@id";
                    id = iId;
                }
                // The same parameter set serves both statements: @id is the new key for INSERT and
                // the WHERE value for UPDATE.
                command.Parameters.AddWithValue("@id", id);
                command.Parameters.AddWithValue("@ime", sIme ?? "");
                command.Parameters.AddWithValue("@egn", sEgn ?? "");
                // Stored as 1 or 0; getObj treats any non-zero value as true.
                command.Parameters.AddWithValue("@blnch", bLnch ? 1 : 0);
                command.Parameters.AddWithValue("@address", sAddress ?? "");
                command.Parameters.AddWithValue("@nasm", sNasm ?? "");
                command.Parameters.AddWithValue("@obshtina", sObshtina ?? "");
                command.Parameters.AddWithValue("@oblast", sOblast ?? "");
                command.Parameters.AddWithValue("@strana", sStrana ?? "");
                command.Parameters.AddWithValue("@lkn", sLKN ?? "");
                // An unset date is written too, as the text of Konstanti.NullDate.
                command.Parameters.AddWithValue("@lk_izd_na", dtLKIzdNa.ToString("MM-dd-yyyy"));
                command.Parameters.AddWithValue("@lk_izd_ot", sLKIzdOt ?? "");
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                // Zero affected rows, for example from an UPDATE of an id that was deleted
                // meanwhile, count as failure.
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
        /// Removes row iId and returns true only if at least one row went. When nothing matches,
        /// for example when iId is -1, it returns false and keeps every field.
        /// </summary>
        public override bool DelFromDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            try
            {
                command.CommandText = "DELETE FROM dr_upylnomoshten WHERE id="
                                + iId.ToString();
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                if (command.ExecuteNonQuery() < 1)
                {
                    return false;
                }
                else
                {
                    // Resetting to the constructor's values makes the object an unsaved record, so
                    // a later SaveInDB inserts.
                    iId = -1;
                    sIme = "";
                    sEgn = "";
                    bLnch = false;
                    sAddress = "";
                    sNasm = "";
                    sObshtina = "";
                    sOblast = "";
                    sStrana="";
                    sLKN = "";
                    dtLKIzdNa = ZPGlobal.Konstanti.NullDate;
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
        /// Rebuilds the item list of a ListBox or ComboBox from the table in id order. The match is
        /// on the exact class name, so derived control types are skipped.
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
                command.CommandText = "SELECT id, ime FROM dr_upylnomoshten ORDER BY id ASC";
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                SqlDataReader r = command.ExecuteReader();
                // For an empty table the control stays cleared.
                if (!r.HasRows)
                {
                    r.Close();
                    return;
                }

                while (r.Read())
                {
                    string strItem = "";

                    // Id 5 becomes "05. " plus ime, which is the prefix that getObj parses.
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
                MessageBox.Show(exc.Message, "PopylniSpisak(Control ctrl)");
                // Any items already added are cleared again, so no partial list remains.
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
        /// Loads the record whose id is the first two characters of a PopylniSpisak item. Those
        /// characters are parsed straight into iId; a failed parse leaves it -1.
        /// </summary>
        public override void getObj(string strItem)
        {
            // An empty item returns before iId is touched, so the object keeps its earlier state.
            // For "05. ..." the two characters "05" give id 5.
            if (strItem == "")
                return;
            if (!int.TryParse(strItem.Substring(0, 2), out iId))
            {
                iId = -1;
                return;
            }
            // A negative prefix such as "-2" parses; no query runs and iId stays negative.
            if (iId < 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand("", conn);
            try
            {
                command.CommandText = "SELECT * FROM dr_upylnomoshten WHERE id="
                                    + iId.ToString();
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                SqlDataReader r = command.ExecuteReader();
                // A missing row sets iId to -1, while the name and address fields keep their
                // previous values.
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
                    // Any non-zero stored value makes the flag true.
                    if (int.Parse(r["blnch"].ToString()) == 0)
                        bLnch = false;
                    else
                        bLnch = true;
                    // A database null in these columns becomes "", because DBNull converts to an
                    // empty string.
                    sAddress = r["address"].ToString();
                    sNasm = r["nasm"].ToString();
                    sObshtina = r["obshtina"].ToString();
                    sOblast = r["oblast"].ToString();
                    sStrana = r["strana"].ToString();
                    sLKN = r["lkn"].ToString();
                    // Read back as the month-day-year text that SaveInDB stores, whatever the
                    // current culture.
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
                // A failure partway through reading resets iId, but fields already read keep their
                // new values.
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
