/*
 * Represents one kv_grupa row, keyed by its number, and reads or writes it over
 * Global.strPredprConn. The int constructor loads the name, and PopalniSpisak lists named groups
 * in one of three text forms. Every write goes through Izpalni, which binds @nom and @ime and runs
 * either on its own connection or inside the caller's transaction. Adding and updating share one
 * upsert, while deleting only blanks the name, so a row once written stays in the table.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Квалификационна група (таблица kv_grupa): номер от 1 до 9 и наименование. Номер 0 - без
    /// група.
    /// </summary>
    public class Kv_grupa : OperaciiDB
    {
        private int iNom;
        private string sIme;

        public Kv_grupa()
        {
            iNom = 0;
            sIme = "";
        }

        /// <summary>
        /// Чете наименованието на група nom; ако няма такъв ред, то остава празно.
        /// </summary>
        public Kv_grupa(int nom)
        {
            iNom = nom;
            sIme = "";
            SqlConnection sqlConn = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlComm = new SqlCommand("select kv_grupa_ime from kv_grupa where kv_grupa_nom = @nom", sqlConn);
            sqlComm.Parameters.AddWithValue("@nom", nom);
            try
            {
                sqlConn.Open();
                // ExecuteScalar gives null when no row matches and DBNull when the name is NULL;
                // both leave the name "".
                object o = sqlComm.ExecuteScalar();
                if (o != null && o != DBNull.Value)
                    sIme = o.ToString();
            }
            catch (Exception e)
            {
                // After an error the object keeps the requested number with an empty name.
                MessageBox.Show(e.Message, "Kv_grupa", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlConn.Close();
            }
        }

        /// <summary>
        /// Sets both values without any database access.
        /// </summary>
        public Kv_grupa(int nom, string ime)
        {
            iNom = nom;
            sIme = ime;
        }

        public int nom
        {
            get { return iNom; }
        }

        public string ime
        {
            get { return sIme; }
            // Changes only the object until ObnoviDB writes it.
            set { sIme = value; }
        }

        /// <summary>
        /// Групите с наименование, по номер: vid 0 - "NN. наименование", 1 - наименование, 2 - "NN".
        /// </summary>
        public static void PopalniSpisak(IList spisak, int vid)
        {
            SqlConnection sqlConn = new SqlConnection(Global.strPredprConn);
            SqlCommand sqlComm = new SqlCommand("select kv_grupa_nom, kv_grupa_ime from kv_grupa order by kv_grupa_nom", sqlConn);
            try
            {
                sqlConn.Open();
                SqlDataReader rdr = sqlComm.ExecuteReader();
                while (rdr.Read())
                {
                    string ime = rdr[1].ToString();
                    // Groups with a blank name are skipped, so groups cleared by IztriiDB drop out
                    // of the list.
                    if (ime == "")
                        continue;
                    int nom = Convert.ToInt32(rdr[0]);
                    // Any vid other than 1 or 2 gives the default form: number 3 with name X
                    // becomes "03. X".
                    if (vid == 1)
                        spisak.Add(ime);
                    else if (vid == 2)
                        spisak.Add(nom.ToString("00"));
                    else
                        spisak.Add(nom.ToString("00") + ". " + ime);
                }
                rdr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Kv_grupa::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlConn.Close();
            }
        }

        public Kv_grupa Clone()
        {
            return new Kv_grupa(iNom, sIme);
        }

        public override string ToString()
        {
            // Produces the same text as PopalniSpisak's default form.
            return iNom.ToString("00") + ". " + sIme;
        }

        /// <summary>
        /// kade becomes the caption of the error message.
        /// </summary>
        private bool Izpalni(SqlTransaction trans, string sql, string kade)
        {
            SqlCommand sqlComm = new SqlCommand(sql);
            sqlComm.Parameters.AddWithValue("@nom", iNom);
            // A null name is stored as "".
            sqlComm.Parameters.AddWithValue("@ime", sIme ?? "");
            if (trans == null)
                sqlComm.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                sqlComm.Transaction = trans;
                sqlComm.Connection = trans.Connection;
            }
            try
            {
                // An open transaction connection is reused as it is; only a closed one is opened.
                if (sqlComm.Connection.State == ConnectionState.Closed)
                    sqlComm.Connection.Open();
                sqlComm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, kade, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returns false after showing the error, and leaves any rollback to the caller.
                return false;
            }
            finally
            {
                // Closes only the connection created here, never one that belongs to the caller's
                // transaction.
                if (trans == null)
                    sqlComm.Connection.Close();
            }
            return true;
        }

        public bool DobaviDB(SqlTransaction trans)
        {
            // Adding uses the same upsert, so adding a number that already exists overwrites its
            // name instead of failing.
            return ObnoviDB(trans);
        }

        /// <summary>
        /// Записва наименованието на групата; група без ред се добавя.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            // The existence check and the write run as one batch: an update when the number
            // exists, an insert otherwise.
            return Izpalni(trans,
                "if exists (select kv_grupa_nom from kv_grupa where kv_grupa_nom = @nom) " +
                "update kv_grupa set kv_grupa_ime = @ime where kv_grupa_nom = @nom " +
                "else insert into kv_grupa (kv_grupa_nom, kv_grupa_ime) values (@nom, @ime)",
                "Kv_grupa::ObnoviDB");
        }

        /// <summary>
        /// Групата остава с номера си, изтрива се само наименованието.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            // The name is cleared on this object too, so it matches the stored row afterwards.
            sIme = "";
            return ObnoviDB(trans);
        }
    }
}
