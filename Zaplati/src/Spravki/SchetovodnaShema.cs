/*
 * Holds a named SchetovodnaShema, its id in schet_shemi and its list of SchShablon objects, each
 * pointing back to it. Loading by id reads the name and then every template row over one
 * connection. PopalniSpisak builds one such loaded scheme per stored id. DobaviDB, ObnoviDB and
 * IztriiDB act only on the schet_shemi row, so templates are saved on their own. Paste duplicates
 * the scheme and its templates and saves them, scheme first, because each template insert sends
 * the scheme's schID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Zaplati.Spravki
{
    public class SchetovodnaShema : ZPClasses.OperaciiDB, ZPGlobal.Clipboard.IPaste
    {
        #region private

        private int iSchID;
        private string sIme;
        /// <summary>
        /// Owned list. SchetovodnaShema.Zaredi and Kopirai set each entry's shema to the scheme
        /// that holds it.
        /// </summary>
        private List<SchShablon> lstShabloni;

        #endregion private

        #region constructors

        // създава се нова схема с дадено име
        public SchetovodnaShema(String Ime)
        {
            // Creates an unsaved scheme with id 0 and no templates.
            sIme = Ime;
            lstShabloni = new List<SchShablon>();
        }

        // чете се от базата данни
        public SchetovodnaShema(int id)
        {
            // The list must exist before Zaredi runs, because Zaredi adds to it.
            iSchID = id;
            lstShabloni = new List<SchShablon>();

            Zaredi();
        }

        #endregion constructors

        #region reading from DB

        /// <summary>
        /// Uses one connection for both queries. If the id has no row, ExecuteScalar returns null,
        /// and ToString throws before any template is read. The error is shown and the list stays
        /// empty.
        /// </summary>
        private void Zaredi()
        {
            SqlConnection cn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select sch_ime from schet_shemi where sch_id = " + iSchID, cn);

            try
            {
                cn.Open();

                // прочита името и записва в данските члянове на класа
                sIme = comm.ExecuteScalar().ToString();

                // взема шаблоните
                comm.CommandText = "select * from schet_shabloni where sch_id = " + iSchID;
                SqlDataReader rdr = comm.ExecuteReader();

                while (rdr.Read())
                    lstShabloni.Add(new SchShablon(rdr, this));
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchetovodnaSchema::Zaredi", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }
        }
        #endregion reading from DB

        #region public properties

        public int schID
        {
            get
            {
                return iSchID;
            }
            set
            {
                // Only 0 is accepted, which resets the scheme to unsaved so the next DobaviDB
                // inserts a new row. schID = 5 leaves the id unchanged.
                if (value == 0)
                    iSchID = 0;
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
        public List<SchShablon> shabloni
        {
            get
            {
                // Returns the live list. Adding to it does not save anything.
                return lstShabloni;
            }
        }

        #endregion public properties

        #region static methods

        public static void PopalniSpisak(System.Collections.IList spisak)
        {
            SqlConnection cn = new SqlConnection(ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select sch_id from schet_shemi", cn);

            try
            {
                cn.Open();
                SqlDataReader rdr = comm.ExecuteReader();

                while (rdr.Read())
                {
                    // Each scheme opens its own connection and runs two queries while the outer
                    // reader stays open. After an error, the list keeps the schemes added so far.
                    spisak.Add(new SchetovodnaShema((int)rdr[0]));
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchetovodnaShema::Popalnispisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }
        }
        #endregion static methods

        #region IModel implementation

        //записва текущия clas(obekt)
        public bool DobaviDB(SqlTransaction trans)
        {
            // Inserts only the scheme row, or updates it when already saved. The output key then
            // makes later calls take the update path.
            if (iSchID > 0)
                return ObnoviDB(trans);

            SqlCommand comm = new SqlCommand("sp_InsertSchetShema");

            if (trans == null)
                comm.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;

            comm.CommandType = CommandType.StoredProcedure;

            comm.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            comm.Parameters.AddWithValue("@ime", sIme);

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
                iSchID = (int)comm.Parameters["@id"].Value;

            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchetovodnaSchema::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;

        }

        // триене на текущия обект от базата данни
        public bool IztriiDB(SqlTransaction trans)
        {
            // Issues a delete only for the schet_shemi row. It sends no delete for the
            // schet_shabloni rows and leaves lstShabloni unchanged.
            if (iSchID < 1)
                return true;

            SqlCommand comm = new SqlCommand("delete from schet_shemi where sch_id = " + iSchID);

            if (trans == null)
                comm.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchetovodnaSchema::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // промяна на текущия обект в базата данни
        public bool ObnoviDB(SqlTransaction trans)
        {
            // The name is passed as a parameter, with null sent as "", while the id is embedded in
            // the SQL text.
            if (iSchID < 1)
                return DobaviDB(trans);

            SqlCommand comm = new SqlCommand("update schet_shemi set sch_ime = @ime where sch_id = " + iSchID);
            comm.Parameters.AddWithValue("@ime", sIme ?? "");


            if (trans == null)
                comm.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, "SchetovodnaSchema::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }
        public override string ToString()
        {
            return sIme;
        }
        #endregion IModel implementation

        #region Копиране на шемата

        public SchetovodnaShema Kopirai()
        {
            // The copy is unsaved and named "Копие на " followed by the source name. Each template
            // copy has id 0 and is re-pointed to the copy, so saving writes new rows under the new
            // schID.
            SchetovodnaShema sh = new SchetovodnaShema("Копие на " + sIme);

            for (int i = 0; i < lstShabloni.Count; i++)
            {
                SchShablon shab = lstShabloni[i].Kopirai();
                shab.shema = sh;
                sh.lstShabloni.Add(shab);
            }

            return sh;
        }

        #endregion Копиране на шемата

        #region IPaste Members

        public object Paste(object param)
        {
            // param is not used. The scheme is saved before its templates, because
            // SchShablon.DobaviDB sends csShema.schID.
            SchetovodnaShema sh = Kopirai();

            if (!sh.DobaviDB(null))
                return null;

            for (int i = 0; i < sh.lstShabloni.Count; i++)
            {
                // Template failures do not stop the loop or change the result, and each failure
                // shows its own message. null is returned only when the scheme insert fails.
                sh.lstShabloni[i].DobaviDB(null);
            }

            return sh;
        }

        #endregion IPaste Members
    }
}
