/*
 * Represents one piecework earning entry of a brigade: an operation, a quantity and an optional
 * order, stored as a row of sdelno_brig_zarabotki. Rows become objects through the private reader
 * constructor, which both ZarabotkiZaBrigada overloads call for each row read. DobaviDB inserts
 * through a stored procedure and ObnoviDB updates by bzar_id; each hands off to the other
 * depending on whether the object already has an ID, so either one can be called to save. The
 * methods that open their own connection show database errors in a message box and report them as
 * false or an empty list instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using System.Data;
using Zaplati.ZPGlobal;

namespace Sdelno
{
    public class BrigZarabotka : OperaciiDB2
    {
        /// <summary>
        /// Database key, zero until DobaviDB stores the generated ID; its sign decides between
        /// insert and update.
        /// </summary>
        private long iID;
        private Operaciq csOperaciq;
        private int iBrigID;
        private decimal fBroi;
        private Porachka csPorachka;

        public BrigZarabotka()
        {
            csOperaciq = new Operaciq();
            csPorachka = new Porachka();
        }

        private BrigZarabotka(SqlDataReader rdr)
        {
            ZarediDanni(rdr);
        }

        /// <summary>
        /// Expects the reader to be on a row with the columns bzar_id, op_id, brig_id, bzar_broi
        /// and porachka_id. The operation is not read from the database but looked up in
        /// Operaciq.operacii by op_id. A NULL porachka_id gives a default Porachka, which matches
        /// the NULL the save methods write when the order ID is not positive.
        /// </summary>
        private void ZarediDanni(SqlDataReader rdr)
        {
            iID = (long)rdr["bzar_id"];
            csOperaciq = Operaciq.operacii[(int)rdr["op_id"]];
            iBrigID = (int)rdr["brig_id"];
            fBroi = (decimal)rdr["bzar_broi"];
            if (rdr["porachka_id"] != DBNull.Value)
            {
                csPorachka = new Porachka((int)rdr["porachka_id"]);
            }
            else
            {
                csPorachka = new Porachka();
            }
        }

        public long ID
        {
            get { return iID; }
        }

        public int brigID
        {
            get { return iBrigID; }
            set { iBrigID = value; }
        }

        public Operaciq operaciq
        {
            get { return csOperaciq; }
            set { csOperaciq = value; }
        }

        public decimal broi
        {
            get { return fBroi; }
            set { fBroi = value; }
        }

        public decimal smetnataSuma
        {
            get
            {
                // Computed on every read from the current operation's rate, so assigning operaciq
                // changes it. The product is rounded to two places with halves moving away from
                // zero: 3 × 1.235 = 3.705 gives 3.71, and -3.705 gives -3.71.
                return Math.Round(fBroi * csOperaciq.razcenka, 2, MidpointRounding.AwayFromZero);
            }
        }

        public Porachka porachka
        {
            set { csPorachka = value; }
            get { return csPorachka; }
        }

        public override string ToString()
        {
            return csOperaciq.operaciq + " - " + csPorachka.nomer;
        }

        public bool DobaviDB()
        {
            // An object that is already saved is updated rather than inserted again. ObnoviDB only
            // calls back here when the ID is below 1, so the two methods never loop.
            if (iID > 0)
            {
                return ObnoviDB();
            }

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "sp_InsertBrigZarabotka";
            // The stored procedure returns the new key through this output parameter, which is
            // read after execution.
            cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@brig_id", iBrigID);
            cmd.Parameters.AddWithValue("@op_id", csOperaciq.ID);
            cmd.Parameters.AddWithValue("@broi", fBroi);
            // An ID of zero or less means "no order" and is stored as NULL, as in the update
            // below.
            cmd.Parameters.AddWithValue("@porachka_id", csPorachka.ID > 0 ? (object)csPorachka.ID : DBNull.Value);

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();

                // The key is kept only after the insert succeeds. On failure iID stays as it was,
                // so a later save tries the insert again.
                iID = (int)cmd.Parameters["@id"].Value;
                return true;
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "BrigZarabotka::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes by the current ID and leaves iID and the other fields on the object unchanged.
        /// </summary>
        public bool IztriiDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "delete from sdelno_brig_zarabotki where bzar_id = @id";
            cmd.Parameters.AddWithValue("@id", iID);

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception excp)
            {
                MessageBox.Show(excp.Message, "BrigZarabotka::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        public bool ObnoviDB()
        {
            // Objects with an ID below 1 are inserted instead.
            if (iID < 1)
            {
                return DobaviDB();
            }

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "update sdelno_brig_zarabotki set op_id = @op_id, brig_id = @brig_id, bzar_broi = @broi, porachka_id = @porachka_id where bzar_id = @id";
            cmd.Parameters.AddWithValue("@op_id", csOperaciq.ID);
            cmd.Parameters.AddWithValue("@brig_id", iBrigID);
            cmd.Parameters.AddWithValue("@broi", fBroi);
            cmd.Parameters.AddWithValue("@porachka_id", csPorachka.ID > 0 ? (object)csPorachka.ID : DBNull.Value);
            cmd.Parameters.AddWithValue("@id", iID);

            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "BrigZarabotka::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Loads every entry of the given brigade over its own connection. On error it shows the
        /// message and returns an empty list, never null.
        /// </summary>
        public static List<BrigZarabotka> ZarabotkiZaBrigada(int brig_id)
        {
            List<BrigZarabotka> spisak = new List<BrigZarabotka>();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select bzar_id, brig_id, op_id, bzar_broi, porachka_id from sdelno_brig_zarabotki " +
                              "where brig_id = @brig_id";
            cmd.Parameters.AddWithValue("@brig_id", brig_id);

            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    spisak.Add(new BrigZarabotka(rdr));
                }
                return spisak;
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "BrigZarabotka::ZarabotkiZaBrigada", MessageBoxButtons.OK, MessageBoxIcon.Error);
                spisak.Clear();
                return spisak;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// This overload is for a caller that owns the connection. The connection must already be
        /// open and is left open, and exceptions are not caught here but reach the caller. The
        /// reader is closed before returning so that the same connection can run the next command.
        /// </summary>
        public static List<BrigZarabotka> ZarabotkiZaBrigada(int brig_id, SqlConnection conn)
        {
            List<BrigZarabotka> spisak = new List<BrigZarabotka>();

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select bzar_id, brig_id, op_id, bzar_broi, porachka_id from sdelno_brig_zarabotki " +
                              "where brig_id = @brig_id";
            cmd.Parameters.AddWithValue("@brig_id", brig_id);

            SqlDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                spisak.Add(new BrigZarabotka(rdr));
            }
            rdr.Close();
            return spisak;
        }
    }
}
