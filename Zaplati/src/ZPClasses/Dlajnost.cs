/*
 * Loads and saves rows of the dlajnosti table, each holding an id, a name and a kgp_nom number
 * kept as a Kat_personal. Constructors fill an object from the database by name or by id, or from
 * given values; when no row matches, the fields fall back to -1, an empty name and a new
 * Kat_personal. PopalniSpisak and PoKgp read many rows at once into controls, lists or an array.
 * Save sends stored objects to ObnoviDB and new ones to DobaviDB, and both refuse a name held by
 * another row. Errors are shown in a MessageBox and reported as false, null or default fields, not
 * thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class Dlajnost : OperaciiDB
    {
        /// <summary>
        /// Row id; -1 marks an object with no stored row, and Save relies on values above 0 to
        /// choose an update over an insert.
        /// </summary>
        private int iDl_id;
        private string sIme;
        /// <summary>
        /// Built from the row's kgp_nom; its nom is the value DobaviDB and ObnoviDB write back.
        /// </summary>
        private Kat_personal csKgp;

        //Konstruktori
        public Dlajnost()
        {
            iDl_id = -1;
            sIme = "";
            csKgp = new Kat_personal();
        }
        /// <summary>
        /// Looks the row up by name through a parameter and uses only the first row read. If the
        /// query throws, the message is shown, the name stays as passed, and the fields not yet set
        /// keep their defaults: id 0 and a null csKgp.
        /// </summary>
        public Dlajnost(string dl_ime)
        {
            sIme = dl_ime;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select dl_id, kgp_nom from dlajnosti where dl_ime = @ime";
            cmd.Parameters.AddWithValue("@ime", dl_ime ?? "");
            try
            {
                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                if (rd.HasRows)
                {
                    rd.Read();
                    iDl_id = rd.GetInt32(0);
                    csKgp = new Kat_personal(rd.GetInt32(1));
                }
                else
                {
                    // No row: all three fields go back to the values of the parameterless
                    // constructor, so the passed name is dropped as well.
                    iDl_id = -1;
                    sIme = "";
                    csKgp = new Kat_personal();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dlajnost", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Same load by id; if the query throws, the id stays as passed while sIme and csKgp stay
        /// null.
        /// </summary>
        public Dlajnost(int dl_id)
        {
            iDl_id = dl_id;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select dl_ime, kgp_nom from dlajnosti where dl_id = " + dl_id;
            try
            {
                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                if (rd.HasRows)
                {
                    rd.Read();
                    sIme = rd.GetString(0);
                    csKgp = new Kat_personal(rd.GetInt32(1));
                }
                else
                {
                    iDl_id = -1;
                    sIme = "";
                    csKgp = new Kat_personal();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dlajnost", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Builds from values without touching the database; PopalniSpisak and PoKgp use it for
        /// each row they read.
        /// </summary>
        public Dlajnost(int dl_id, string dl_ime, int kgp_nom)
        {
            iDl_id = dl_id;
            sIme = dl_ime;
            csKgp = new Kat_personal(kgp_nom);
        }
        //Propercita
        public int Id
        {
            get { return iDl_id; }
            // Assignments are ignored; the id changes only in the constructors, Clone and
            // DobaviDB.
            set { }
        }
        public string ime
        {
            get { return sIme; }
            set { sIme = value; }
        }
        public Kat_personal kgp
        {
            get { return csKgp; }
            set { csKgp = value; }
        }
        // Statichni metodi
        public static void PopalniSpisak(object spisak, bool bSamoIme)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select dl_id, dl_ime, kgp_nom from dlajnosti order by dl_ime";

            try
            {
                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                // An empty table returns at once; finally still closes the connection.
                if (!rd.HasRows)
                    return;

                while (rd.Read())
                {
                    Kat_personal kgp = new Kat_personal(rd.GetInt32(2));
                    // Targets are matched by exact runtime type name, so a control class with
                    // another name falls through to the IList test and, if it is not an IList,
                    // gets nothing.
                    if (spisak.GetType().Name == "ListView")
                    {
                        // Two columns: the name, then nom padded to two digits plus the
                        // Kat_personal ime, e.g. nom 3 and ime X give "03. X"; Tag keeps dl_id so
                        // the row can be found again.
                        ListViewItem item = new ListViewItem(new string[] { rd.GetString(1),
                            kgp.nom.ToString("00") + ". " + kgp.ime});
                        item.Tag = rd.GetInt32(0);
                        ((ListView)spisak).Items.Add(item);
                    }
                    else if (spisak.GetType().Name == "ComboBox")
                    {
                        // With bSamoIme only the name is added; otherwise the padded nom comes
                        // first, e.g. "03. " followed by the name.
                        if(bSamoIme)
                            ((ComboBox)spisak).Items.Add(rd[1].ToString());
                        else
                            ((ComboBox)spisak).Items.Add(kgp.nom.ToString("00") + ". " + rd.GetString(1));
                    }
                    else if (spisak is IList)
                    {
                        // For an IList, true adds Dlajnost objects built from the row and false
                        // adds the prefixed text.
                        if (bSamoIme)
                            ((IList)spisak).Add(new Dlajnost((int)rd[0], rd[1].ToString(), (int)rd[2]));
                        else
                            ((IList)spisak).Add(kgp.nom.ToString("00") + ". " + rd.GetString(1));
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dlajnost::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Returns the rows with the given kgp_nom as Dlajnost objects. Both an empty result and an
        /// error give null, never an empty array, so callers must test for null.
        /// </summary>
        public static Dlajnost[] PoKgp(int kgp_nom)
        {
            List<Dlajnost> list = new List<Dlajnost>();
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select dl_id, dl_ime from dlajnosti where kgp_nom = " + kgp_nom;
            try
            {
                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                if (!rd.HasRows)
                    return null;
                while (rd.Read())
                {
                    list.Add(new Dlajnost(rd.GetInt32(0), rd.GetString(1), kgp_nom));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dlajnosti::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                conn.Close();
            }
            return list.ToArray();
        }
        // Drugi metodi

        public bool Save()
        {
            // Ids above 0 count as stored rows; 0 or -1 go to the insert. Neither path is given a
            // transaction.
            if (iDl_id > 0)
                return ObnoviDB(null);
            return DobaviDB(null);
        }

        public Dlajnost Clone()
        {
            // The copy starts from the parameterless constructor and then gets every field; csKgp
            // is copied with its own Clone so the two objects do not share it.
            Dlajnost d = new Dlajnost();
            d.sIme = sIme;
            d.iDl_id = iDl_id;
            d.csKgp = csKgp.Clone();
            return d;
        }

        public override bool Equals(object obj)
        {
            Dlajnost d = obj as Dlajnost;
            // Equal when id, name and csKgp compared with == all match; since equal objects always
            // share an id, GetHashCode returning the id keeps hashing consistent.
            return d == null ? false : iDl_id == d.iDl_id && sIme == d.sIme && csKgp == d.csKgp;
        }

        public override int GetHashCode()
        {
            return iDl_id;
        }

        public override string ToString()
        {
            return sIme;
        }

        /// Operacii DB
        public bool DobaviDB(SqlTransaction trans)
        {
            // Name check first: any row already holding this name makes the method return false
            // with nothing inserted and the id unchanged.
            SqlCommand cmd = new SqlCommand("SELECT * FROM dlajnosti WHERE dl_ime=@ime");
            cmd.Parameters.AddWithValue("@ime", sIme ?? "");
            // With a transaction the command joins it and its connection; that connection is
            // opened only if closed and is left open in finally for the caller.
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Close();
                    return false;
                }
                reader.Close();
                // The same command is reused for the stored procedure, so the check's parameter is
                // cleared before the insert parameters are added.
                cmd.Parameters.Clear();
                cmd.CommandText = "sp_InsertDlajnost";
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
                cmd.Parameters.AddWithValue("@ime", sIme);
                cmd.Parameters.AddWithValue("@kgp_nom", csKgp.nom);
                cmd.ExecuteNonQuery();
                // The procedure returns the new row's id through the output parameter, so a later
                // Save on this object takes the update path.
                iDl_id = (int)cmd.Parameters["@id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dlajnosti::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On error the id is set to -1, whatever it held before.
                iDl_id = -1;
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        public bool IztriiDB(SqlTransaction trans)
        {
            // Ids below 1 are not stored rows, so nothing is sent. Success only means the
            // statement ran; a delete that matches no row still returns true.
            if (iDl_id < 1)
                return false;
            SqlCommand cmd = new SqlCommand();
            cmd.CommandText = "delete from dlajnosti where dl_id = " + iDl_id;
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dlajnosti::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        public bool ObnoviDB(SqlTransaction trans)
        {
            // The duplicate check skips the row's own id, so keeping the same name passes, while
            // taking another row's name returns false without updating.
            SqlCommand cmd = new SqlCommand("SELECT * FROM dlajnosti WHERE dl_ime=@ime and dl_id != " + iDl_id);
            cmd.Parameters.AddWithValue("@ime", sIme ?? "");
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    reader.Close();
                    return false;
                }
                reader.Close();
                // Parameters are not cleared here: the UPDATE reuses the @ime value added for the
                // check, while kgp_nom and the id are written into the text.
                cmd.CommandText = "update dlajnosti set dl_ime = @ime, kgp_nom = " +
                    csKgp.nom + " where dl_id = " + iDl_id;
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Dlajnosti::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }


    }
}
