/*
 * Loads, holds and saves one nomenclature of the staff records. Its parts are a header row in
 * ls_nomenklaturi, its fields from lsn_danni and its values from lsn_stoinost, laid out as a grid
 * of LSNomRed rows by field position. The id constructor reads the header and then calls
 * LoadStoinosti. LoadStoinosti fills the field list through LSNomStoinosti.PopalniSpisak before
 * reading values, because each value is placed by matching its lsnd_id against that list. An id
 * below 1 marks an object not in the database: DobaviDB and ObnoviDB switch to each other on that
 * test, and IztriiDB refuses it. Database errors are shown in a message box instead of being
 * thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPLichenSastav;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Номенклатура от личния състав (ls_nomenklaturi): име, полета (danni - по едно LSNomStoinosti
    /// за всяка колона, lsn_danni) и редове със стойности (redove, lsn_stoinost по lsns_red).
    /// </summary>
    [ImeGrupa("Номенклатури", "select lsnd_ime, lsnd_tip, lsnd_id from lsn_danni where lsn_id = {0} order by lsnd_id",
        "select lsn_ime, lsn_id from ls_nomenklaturi order by lsn_id", podGrID = true, nomenklatura = true)]
    public class LSNomenklatura : OperaciiDB
    {
        /// <summary>
        /// Един ред от номенклатурата: по една стойност (текст) за всяко поле.
        /// </summary>
        public class LSNomRed
        {
            /// <summary>
            /// Text of each field, by the position of the field in danni; the constructor fills
            /// every slot with an empty string so fields without a stored value read as empty, not
            /// null.
            /// </summary>
            public string[] stoinosti;
            /// <summary>
            /// Type per field position, used by the indexer to convert the text; LoadStoinosti
            /// replaces this array with one shared by every row of the nomenclature.
            /// </summary>
            public TipDanni[] tipove;

            public LSNomRed(int broiPoleta)
            {
                stoinosti = new string[broiPoleta];
                for (int i = 0; i < broiPoleta; i++)
                    stoinosti[i] = "";
                tipove = new TipDanni[broiPoleta];
            }

            /// <summary>
            /// Стойността на поле ix във вида за типа на полето.
            /// </summary>
            public object this[int ix]
            {
                get
                {
                    // A position outside the row gives an empty string rather than an exception.
                    if (ix < 0 || ix >= stoinosti.Length)
                        return "";
                    // Without a type for the position the stored text is returned as it is.
                    if (tipove == null || ix >= tipove.Length)
                        return stoinosti[ix];
                    // ParseStoinost works on this local copy, so the converted text is returned
                    // while stoinosti keeps the stored text.
                    string s = stoinosti[ix] ?? "";
                    TipDanniServiz.ParseStoinost(ref s, tipove[ix]);
                    return s;
                }
            }

            public override string ToString()
            {
                // Every field is joined, empty ones included, so {"A", "", "B"} gives "A  B" with
                // two spaces.
                return String.Join(" ", stoinosti);
            }
        }

        private int iNomID;
        private string sNomIme;
        private int iFlags;
        /// <summary>
        /// Fields in the order LSNomStoinosti.PopalniSpisak returns them; this order defines the
        /// positions used in every LSNomRed.
        /// </summary>
        private List<LSNomStoinosti> lstDanni;

        /// <summary>
        /// Редовете със стойности (зареждат се от LoadStoinosti).
        /// </summary>
        public List<LSNomRed> redove;

        public LSNomenklatura()
        {
            iNomID = -1;
            sNomIme = "";
            lstDanni = new List<LSNomStoinosti>();
            redove = new List<LSNomRed>();
        }

        public LSNomenklatura(int nomid)
            : this()
        {
            // Set before the query so LoadStoinosti can use it; reset to -1 if no row matches or
            // the read fails.
            iNomID = nomid;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select lsn_ime, lsn_flags from ls_nomenklaturi where lsn_id = @id", conn);
            comm.Parameters.AddWithValue("@id", nomid);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    sNomIme = reader[0].ToString();
                    iFlags = Convert.ToInt32(reader[1]);
                }
                else
                    iNomID = -1;
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomenklatura(nomid)", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                iNomID = -1;
            }
            finally
            {
                conn.Close();
            }
            // Values are loaded only when the header was found, since a missing row or failed read
            // left the id at -1.
            if (iNomID > 0)
                LoadStoinosti();
        }

        public int nomID
        {
            get { return iNomID; }
        }

        public string nomIme
        {
            get { return sNomIme; }
            set { sNomIme = value; }
        }

        /// <summary>
        /// Полетата (колоните) на номенклатурата.
        /// </summary>
        public List<LSNomStoinosti> danni
        {
            get { return lstDanni; }
        }

        public int flags
        {
            get { return iFlags; }
            set { iFlags = value; }
        }

        public override string ToString()
        {
            return sNomIme;
        }

        /// <summary>
        /// Всички номенклатури по реда на създаване.
        /// </summary>
        public static void PopalniSpisak(IList spisak)
        {
            // Ids are collected and the connection closed before any LSNomenklatura is built,
            // because each constructor opens its own connection and runs its own header, field and
            // value queries.
            List<int> ids = new List<int>();
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select lsn_id from ls_nomenklaturi order by lsn_id", conn);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                    ids.Add(Convert.ToInt32(reader[0]));
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomenklatura::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                conn.Close();
            }
            foreach (int id in ids)
                spisak.Add(new LSNomenklatura(id));
        }

        /// <summary>
        /// Презарежда полетата и редовете със стойности.
        /// </summary>
        public void LoadStoinosti()
        {
            // Both lists are cleared first, so an unsaved nomenclature with an id below 1 ends up
            // with no fields and no rows.
            lstDanni.Clear();
            redove.Clear();
            if (iNomID < 1)
                return;
            ArrayList al = new ArrayList();
            // Fields must be loaded before the values, since each value is placed by finding its
            // lsnd_id in lstDanni.
            LSNomStoinosti.PopalniSpisak(this, al);
            foreach (LSNomStoinosti d in al)
                lstDanni.Add(d);

            // One type array is shared by every row; rows hold a reference to it, not a copy.
            TipDanni[] tipove = new TipDanni[lstDanni.Count];
            for (int i = 0; i < lstDanni.Count; i++)
                tipove[i] = lstDanni[i].tipDanni;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select lsns_red, lsnd_id, lsns_stoinost from lsn_stoinost where lsn_id = @id order by lsns_red", conn);
            comm.Parameters.AddWithValue("@id", iNomID);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    int red = Convert.ToInt32(reader[0]);
                    // Rows are created up to the stored row number, so gaps stay as rows of empty
                    // strings: values only in rows 0 and 2 give three rows, with row 1 all empty.
                    while (redove.Count <= red)
                    {
                        LSNomRed r = new LSNomRed(lstDanni.Count);
                        r.tipove = tipove;
                        redove.Add(r);
                    }
                    int lsndId = Convert.ToInt32(reader[1]);
                    // A value whose lsnd_id matches no loaded field is skipped.
                    for (int i = 0; i < lstDanni.Count; i++)
                    {
                        if (lstDanni[i].lsndID == lsndId)
                        {
                            redove[red].stoinosti[i] = reader[2].ToString();
                            break;
                        }
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomenklatura::LoadStoinosti", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Списъкът за избор на стойност на полето poleIx (lsnd_id, индексът на източника): на място
        /// 0 - добавяне на нова стойност, след него стойностите по редове.
        /// </summary>
        public void PopalniSpisakStoinosti(IList spisak, int poleIx)
        {
            spisak.Clear();
            spisak.Add("<Нова стойност>");
            // poleIx is matched against lsndID, not used as a list position; if no field matches,
            // ix is -1 and the list holds only the new-value entry.
            int ix = lstDanni.FindIndex(d => d.lsndID == poleIx);
            // Rows built by LoadStoinosti have one slot per field, so entry i + 1 of spisak is row
            // i.
            foreach (LSNomRed red in redove)
            {
                if (ix >= 0 && ix < red.stoinosti.Length)
                    spisak.Add(red[ix].ToString());
            }
        }

        public bool DobaviDB(SqlTransaction trans)
        {
            // An object already saved is updated instead; ObnoviDB calls back here only for ids
            // below 1, so the two never call each other in a loop.
            if (iNomID > 0)
                return ObnoviDB(trans);
            // The insert and scope_identity run in one batch, so the returned id is the one this
            // insert created.
            SqlCommand comm = new SqlCommand("insert into ls_nomenklaturi (lsn_ime, lsn_flags) values (@ime, @flags); select cast(scope_identity() as int)");
            comm.Parameters.AddWithValue("@ime", sNomIme ?? "");
            comm.Parameters.AddWithValue("@flags", iFlags);
            // Without a transaction the command gets its own connection and closes it in finally;
            // with one it uses the transaction's connection and leaves it open for the caller.
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                // The new id is kept on the object, so later ObnoviDB or IztriiDB calls act on the
                // saved row.
                iNomID = Convert.ToInt32(comm.ExecuteScalar());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomenklatura::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        private bool Izpalni(SqlTransaction trans, string sql, string kade)
        {
            SqlCommand comm = new SqlCommand(sql);
            // All three parameters are bound whatever the SQL text, which lets ObnoviDB and
            // IztriiDB share this helper.
            comm.Parameters.AddWithValue("@id", iNomID);
            comm.Parameters.AddWithValue("@ime", sNomIme ?? "");
            comm.Parameters.AddWithValue("@flags", iFlags);
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, kade, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        public bool ObnoviDB(SqlTransaction trans)
        {
            if (iNomID < 1)
                return DobaviDB(trans);
            return Izpalni(trans, "update ls_nomenklaturi set lsn_ime = @ime, lsn_flags = @flags where lsn_id = @id",
                "LSNomenklatura::ObnoviDB");
        }

        /// <summary>
        /// Изтрива номенклатурата с полетата и стойностите ѝ.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            // An unsaved nomenclature has nothing to delete and reports false.
            if (iNomID < 1)
                return false;
            // Values go first, then fields, then the header row; the object keeps its id and
            // loaded lists afterwards.
            return Izpalni(trans, "delete from lsn_stoinost where lsn_id = @id; delete from lsn_danni where lsn_id = @id; " +
                "delete from ls_nomenklaturi where lsn_id = @id", "LSNomenklatura::IztriiDB");
        }
    }
}
