/*
 * Holds piecework operations (code, name, grade, norm, rate and kind) and reads and writes them in
 * sdelno_operacii, with dated rates kept apart in sdelno_razcenki. A static dictionary keyed by
 * op_id is filled the first time the type is touched and refilled by OpresniOperacii. The list
 * loaders pick, for each operation, the rate valid in Global.rabMesec, while the constructor by id
 * or code takes the copy in op_razcenka. DobaviDB and ObnoviDB hand off to each other on whether
 * iID is set. None of the write methods touch the static dictionary, so callers refresh it
 * themselves.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;


namespace Sdelno
{
    public class Operaciq : Zaplati.ZPClasses.OperaciiDB2
    {
        /// <summary>
        /// iID stays 0 until the row exists in the database, and both save methods route on that
        /// value.
        /// </summary>
        private int iID, iKod;
        private String sOperaciq, sMqrka;
        /// <summary>
        /// fRazcenka is the rate valid in the working month when loaded through PopalniSpisak, or
        /// op_razcenka when loaded by the id/code constructor.
        /// </summary>
        private decimal fNorma, fRazcenka;
        private VidOperaciq csVidOp;

        /// <summary>
        /// Keyed by op_id and built from the rates valid in the working month at load time, so a
        /// change of Global.rabMesec or any save leaves it stale until OpresniOperacii runs again.
        /// </summary>
        public static Dictionary<int, Operaciq> operacii;

        /// <summary>
        /// Runs once, on first use of the type, so the first reference already queries the
        /// database.
        /// </summary>
        static Operaciq()
        {
            operacii = new Dictionary<int, Operaciq>();

            OpresniOperacii();
        }

        public Operaciq()
        {
            sOperaciq = sMqrka = "";
        }

        /// <summary>
        /// With kod true, id is matched against op_kod, otherwise against op_id. If no row matches
        /// or the query fails, the fields keep their defaults: iID 0, both strings null and csVidOp
        /// null, not the empty strings the parameterless constructor sets.
        /// </summary>
        public Operaciq(int id, bool kod)
        {
            SqlConnection cnn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;

            if (kod)
                cmd.CommandText = "select op_id, op_kod, op_operaciq, op_razcenka as razcenka, op_norma, op_mqrka, vop_id " +
                                  "from sdelno_operacii where op_kod = " + id;
            else
                cmd.CommandText = "select op_id, op_kod, op_operaciq, op_razcenka as razcenka, op_norma, op_mqrka, vop_id " +
                                    "from sdelno_operacii where op_id = " + id;

            try
            {
                cnn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                    ZarediDanni(rdr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Operaciq(int, bool)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Only the list loaders use this; the reader must already be on a row.
        /// </summary>
        private Operaciq(SqlDataReader rdr)
        {
            ZarediDanni(rdr);
        }

        /// <summary>
        /// Both query shapes expose the rate under the alias razcenka, so one reader method serves
        /// the single-row query and the joined list query. The int and decimal casts throw if those
        /// columns are NULL.
        /// </summary>
        private void ZarediDanni(SqlDataReader rdr)
        {
            iID = (int)rdr["op_id"]; iKod = (int)rdr["op_kod"];
            sOperaciq = rdr["op_operaciq"].ToString(); sMqrka = rdr["op_mqrka"].ToString();
            fRazcenka = (decimal)rdr["razcenka"]; fNorma = (decimal)rdr["op_norma"];

            // An operation without a kind gets a fresh VidOperaciq with an empty name rather than
            // null.
            if (rdr.IsDBNull(rdr.GetOrdinal("vop_id")))
                csVidOp = new VidOperaciq("");
            else
                csVidOp = VidOperaciq.vidoveOperacii[(int)rdr["vop_id"]];
        }

        public int ID
        {
            get { return iID; }
        }

        public int kod
        {
            get { return iKod; }
            set { iKod = value; }
        }

        public String operaciq
        {
            get { return sOperaciq; }
            set { sOperaciq = value; }
        }

        public String mqrka
        {
            get { return sMqrka; }
            set { sMqrka = value; }
        }

        public decimal razcenka
        {
            get { return fRazcenka; }
            set { fRazcenka = value; }
        }

        public decimal norma
        {
            get { return fNorma; }
            set { fNorma = value; }
        }

        public VidOperaciq vidOperaciq
        {
            get { return csVidOp; }
            set { csVidOp = value; }
        }

        /// <summary>
        /// The code is right-aligned in three characters, so kod 7 and name "Cut" give "  7. Cut".
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0,3}. {1}", iKod, sOperaciq);
        }

        /// <summary>
        /// Identity is the database id alone, so two unsaved operations (both iID 0) count as equal
        /// whatever their other fields.
        /// </summary>
        public override bool Equals(object obj)
        {
            Operaciq op = obj as Operaciq;

            return (op != null) && (op.iID == iID);
        }

        public override int GetHashCode()
        {
            return iID;
        }

        /// <summary>
        /// A saved operation (iID &gt; 0) is updated instead, so calling this twice does not insert
        /// twice.
        /// </summary>
        public bool DobaviDB()
        {
            if (iID > 0)
                return ObnoviDB();

            SqlConnection cnn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // The stored procedure gets no rate and no kind. Both are written by the following
            // statements, and the new op_id comes back through the output parameter @id.
            cmd.CommandText = "sp_InsertOperaciq";
            cmd.Parameters.Add("@id", System.Data.SqlDbType.Int).Direction = System.Data.ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@kod", iKod);
            cmd.Parameters.AddWithValue("@operaciq", sOperaciq);
            cmd.Parameters.AddWithValue("@mqrka", sMqrka);
            cmd.Parameters.AddWithValue("@norma", fNorma);
            
            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();
                iID = (int)cmd.Parameters["@id"].Value;

                cmd.CommandType = System.Data.CommandType.Text;
                // The parameters of the procedure call must go before the command is reused as
                // plain text.
                cmd.Parameters.Clear();

                // vop_id is written only for a kind with a positive id. Otherwise the column stays
                // as the procedure left it.
                if (csVidOp != null && csVidOp.ID > 0)
                {
                    cmd.CommandText = "update sdelno_operacii set vop_id = " + csVidOp.ID +
                        " where op_id = " + iID;

                    cmd.ExecuteNonQuery();
                }

                // The rate row gets the working month as its valid-from date. The column order is
                // taken as (data_ot, op_id, razcenka), the same order the insert in ObnoviDB uses.
                // The four statements are not in one transaction. If a later step fails, the
                // method returns false but iID is already set, so a second call goes through
                // ObnoviDB.
                cmd.CommandText = String.Format(
                        "insert into sdelno_razcenki values('{0}', {1}, @razcenka)",
                        Global.rabMesec.ToString("MM-dd-yyyy"), iID);
                cmd.Parameters.AddWithValue("@razcenka", fRazcenka);
                cmd.ExecuteNonQuery();
                // op_razcenka holds the rate last written, for the readers of sdelno_operacii alone
                // (FrmSebestoinosti, the look-up by code).
                cmd.CommandText = "update sdelno_operacii set op_razcenka = @razcenka where op_id = @op_id";
                cmd.Parameters.AddWithValue("@op_id", iID);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Operaciq::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Removes only the sdelno_operacii row, and the object keeps its iID afterwards.
        /// </summary>
        public bool IztriiDB()
        {
            SqlConnection cnn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("delete from sdelno_operacii where op_id = " + iID, cnn);

            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Operaciq::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            finally
            {
                cnn.Close();
            }
        }

        public bool ObnoviDB()
        {
            // An unsaved operation (iID 0 or less) is inserted instead.
            if (iID <= 0)
                return DobaviDB();

            SqlConnection cnn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cnn;

            cmd.CommandText = string.Format(
                "update sdelno_operacii set op_operaciq = @operaciq, op_mqrka = @mqrka, op_norma = @norma, " +
                                           "op_kod = {0}, vop_id = {1} where op_id = {2}",
                iKod,
                (csVidOp == null || csVidOp.ID < 1) ? "NULL" : csVidOp.ID.ToString(),
                iID);
            cmd.Parameters.AddWithValue("@operaciq", sOperaciq ?? "");
            cmd.Parameters.AddWithValue("@mqrka", sMqrka ?? "");
            cmd.Parameters.AddWithValue("@norma", fNorma);
            
            try
            {
                cnn.Open();
                cmd.ExecuteNonQuery();

                // Clearing drops the three parameters of the first update, because the upsert
                // below needs only @razcenka.
                cmd.Parameters.Clear();
                // The rate row is keyed by operation and working month. Editing with rates dated
                // January and March while the month is March overwrites the March row, and while
                // it is April adds an April row, so earlier months keep their rates.
                cmd.CommandText = string.Format(
                    "if exists(select razcenka from sdelno_razcenki where op_id = {0} and data_ot = '{1}') " +
                    "update sdelno_razcenki set razcenka = @razcenka where op_id = {0} and data_ot = '{1}' " +
                    "else insert into sdelno_razcenki values ('{1}', {0}, @razcenka)",
                    iID, Global.rabMesec.ToString("MM-dd-yyyy"));
                cmd.Parameters.AddWithValue("@razcenka", fRazcenka);
                cmd.ExecuteNonQuery();
                // This reuses @razcenka from the upsert and adds @op_id to it.
                cmd.CommandText = "update sdelno_operacii set op_razcenka = @razcenka where op_id = @op_id";
                cmd.Parameters.AddWithValue("@op_id", iID);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Operaciq::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Appends to spisak without clearing it; on an error the rows read so far stay in the
        /// list.
        /// </summary>
        public static void PopalniSpisak(System.Collections.IList spisak)
        {
            SqlConnection cnn = new SqlConnection(Global.strPredprConn);
            // For each operation the subquery finds the latest rate date on or before the working
            // month. With rates dated January and March and the working month in February, the
            // January rate is returned. The inner join leaves out operations with no rate dated up
            // to that month.
            SqlCommand cmd = new SqlCommand(string.Format(
                "select so.op_id, op_kod, op_operaciq, razcenka, op_norma, op_mqrka, vop_id, sr.data_ot from sdelno_operacii so " +
                "inner join sdelno_razcenki sr on sr.op_id = so.op_id " +
                "where sr.data_ot in (select  max(data_ot) from sdelno_razcenki where op_id = so.op_id and data_ot <= '{0}') " +
                "order by op_kod",
                Global.rabMesec.ToString("MM-dd-yyyy")), cnn);

            try
            {
                cnn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                    spisak.Add(new Operaciq(rdr));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Operaciq::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// vid must not be null: vid.ID is read while the command is built, before the try, so that
        /// exception reaches the caller.
        /// </summary>
        public static void PopalniSpisak(System.Collections.IList spisak, VidOperaciq vid)
        {
            SqlConnection cnn = new SqlConnection(Global.strPredprConn);
            // The kind condition sits inside the date subquery. Where it matches no row, max
            // returns NULL, the in test fails and the operation is left out.
            SqlCommand cmd = new SqlCommand(string.Format(
                "select so.op_id, op_kod, op_operaciq, razcenka, op_norma, op_mqrka, vop_id, sr.data_ot from sdelno_operacii so " +
                "inner join sdelno_razcenki sr on sr.op_id = so.op_id " +
                "where sr.data_ot in (select  max(data_ot) from sdelno_razcenki where vop_id = {0} and op_id = so.op_id and data_ot <= '{1}') " +
                "order by op_kod",
                vid.ID, Global.rabMesec.ToString("MM-dd-yyyy")), cnn);

            try
            {
                cnn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                    spisak.Add(new Operaciq(rdr));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Operaciq::PopalniSpisak(vid)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cnn.Close();
            }
        }

        /// <summary>
        /// Clears the cache first, so a failed load leaves it empty or partly filled.
        /// Dictionary.Add throws if the query returns the same op_id twice.
        /// </summary>
        public static void OpresniOperacii()
        {
            operacii.Clear();

            List<Operaciq> lOperacii = new List<Operaciq>();
            PopalniSpisak(lOperacii);

            foreach (Operaciq op in lOperacii)
            {
                operacii.Add(op.ID, op);
            }
        }
    }
}
