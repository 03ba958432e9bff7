/*
 * Reads and writes rows of the pragove table, each of which holds a prag_min_osd amount for one
 * oid_kod and qualification group, valid from a start date. There are three ways to get an
 * instance: look up the row in force on a date, load a row by id, or build an unsaved one in
 * memory. DobaviDB inserts and ObnoviDB updates, and each passes the call to the other based on
 * whether prag_id is positive. The write methods take an optional transaction and only open and
 * close a connection of their own when none is passed. Errors are shown in a message box and come
 * back as false, -1, zero or an empty list, except in KopiraiSlMesec, which throws.
 */
namespace Zaplati.ZPClasses
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Windows.Forms;
    using Zaplati.ZPGlobal;

    public class OsPrag : OperaciiDB
    {
        private decimal fMin_osd;
        private DateTime dData_ot;
        /// <summary>
        /// Holds -1 when a lookup found no row or failed, 0 for an instance built in memory and not
        /// yet saved, and the table id once the row is stored. The write methods check `&gt; 0` and
        /// `&lt; 1` against this value.
        /// </summary>
        private int iPrag_id;
        private int iOidKod;
        private int iKvGrupa;

        /// <summary>
        /// Takes the row for this oid and group with the latest start date not after Data, which is
        /// the threshold in force that day. For example, with rows starting on the 1st of month 1
        /// and the 1st of month 4, a Data in month 3 gives the month 1 row. If no row is found,
        /// prag_id is -1 and the amount and date keep their default values.
        /// </summary>
        public OsPrag(int Oid, int Kv_nom, DateTime Data)
        {
            this.iOidKod = Oid;
            this.iKvGrupa = Kv_nom;
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select prag_id, prag_data_ot, prag_min_osd from pragove where oid_kod = @oid and kv_grupa_nom = @kv_nom and prag_data_ot <= @data order by prag_data_ot desc";
            comm.Parameters.AddWithValue("@oid", Oid);
            comm.Parameters.AddWithValue("@kv_nom", Kv_nom);
            comm.Parameters.AddWithValue("@data", Data.Date);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (!reader.HasRows)
                {
                    this.iPrag_id = -1;
                }
                else
                {
                    // Only the first row is read, because the query's descending order puts the
                    // most recent start date first.
                    reader.Read();
                    this.iPrag_id = reader.GetInt32(0);
                    this.dData_ot = reader.GetDateTime(1);
                    // The value is parsed from its string form. A DBNull becomes an empty string,
                    // Parse throws, and the catch then sets prag_id to -1.
                    this.fMin_osd = decimal.Parse(reader[2].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OsPrag(oid, kv, data)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.iPrag_id = -1;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Loads one row by primary key and reads its columns by name. If there is no such row, or
        /// on any error, the given Id is replaced by -1.
        /// </summary>
        public OsPrag(int Id)
        {
            this.iPrag_id = Id;
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand comm = new SqlCommand("select * from pragove where prag_id = @id", conn);
            comm.Parameters.AddWithValue("@id", Id);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (!reader.HasRows)
                {
                    this.iPrag_id = -1;
                }
                else
                {
                    reader.Read();
                    this.fMin_osd = decimal.Parse(reader["prag_min_osd"].ToString());
                    this.dData_ot = reader.GetDateTime(reader.GetOrdinal("prag_data_ot"));
                    // These unboxing casts need the columns to come back as int. Any other type
                    // throws and ends in the catch.
                    this.iOidKod = (int) reader["oid_kod"];
                    this.iKvGrupa = (int) reader["kv_grupa_nom"];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OsPrag(id)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.iPrag_id = -1;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Builds an instance that is not saved, so prag_id stays 0 and DobaviDB will insert it.
        /// The group comes before the oid here, which is the reverse of the lookup constructor.
        /// </summary>
        public OsPrag(int Kvgrupa, int Oid, decimal MinOsd, DateTime Data)
        {
            this.fMin_osd = MinOsd;
            this.dData_ot = Data;
            this.iKvGrupa = Kvgrupa;
            this.iOidKod = Oid;
        }

        /// <summary>
        /// This and the other setters change only the in-memory copy. ObnoviDB or DobaviDB must be
        /// called to store the change.
        /// </summary>
        public decimal min_osd
        {
            get
            {
                return this.fMin_osd;
            }
            set
            {
                this.fMin_osd = value;
            }
        }

        public int prag_id
        {
            get
            {
                return this.iPrag_id;
            }
        }

        public int oidKod
        {
            get
            {
                return this.iOidKod;
            }
            set
            {
                this.iOidKod = value;
            }
        }

        public int kvgrupaNom
        {
            get
            {
                return this.iKvGrupa;
            }
            set
            {
                this.iKvGrupa = value;
            }
        }

        public DateTime data_ot
        {
            get
            {
                return this.dData_ot;
            }
            set
            {
                this.dData_ot = value;
            }
        }

        /// <summary>
        /// Runs the same lookup as the first constructor, but ExecuteScalar returns only the first
        /// column of the first row, which is the amount in force on that date. No row gives null
        /// and then 0. An error also gives 0, so callers cannot tell a zero threshold apart from a
        /// missing one or a failure.
        /// </summary>
        public static decimal Min_Osd(int oid, int kv_nom, DateTime data)
        {
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand comm = new SqlCommand {
                Connection = conn,
                CommandText = "select prag_min_osd from pragove where oid_kod = @oid and kv_grupa_nom = @kv_nom and prag_data_ot <= @data order by prag_data_ot desc"
            };
            comm.Parameters.AddWithValue("@oid", oid);
            comm.Parameters.AddWithValue("@kv_nom", kv_nom);
            comm.Parameters.AddWithValue("@data", data.Date);
            try
            {
                conn.Open();
                object result = comm.ExecuteScalar();
                return ((result == null) ? 0M : decimal.Parse(result.ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OsPrag::Min_Osd", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return 0M;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Rejects an oid or group below 1. A record that is already stored is sent to ObnoviDB.
        /// ObnoviDB only calls back here when prag_id is below 1, so the two cannot loop.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            if ((this.iOidKod < 1) || (this.iKvGrupa < 1))
            {
                return false;
            }
            if (this.iPrag_id > 0)
            {
                return this.ObnoviDB(trans);
            }
            SqlCommand comm = new SqlCommand("sp_InsertPrag");
            // Without a transaction the command gets its own connection, which the finally block
            // closes. With a transaction it uses that transaction's connection and leaves it open,
            // so the caller can commit or roll back.
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strMainConn);
            }
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            comm.CommandType = CommandType.StoredProcedure;
            // The stored procedure returns the new id through this output parameter, and it is
            // copied into prag_id after the command runs.
            comm.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            comm.Parameters.AddWithValue("@min_osd", this.fMin_osd);
            // The start date is sent with any time part it has, while ObnoviDB stores only the
            // date part.
            comm.Parameters.AddWithValue("@data_ot", this.dData_ot);
            comm.Parameters.AddWithValue("@oid", this.iOidKod);
            comm.Parameters.AddWithValue("@kv_grupa", this.iKvGrupa);
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                comm.ExecuteNonQuery();
                this.iPrag_id = (int) comm.Parameters["@id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OsPrag::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Deletes the stored row by id and fails at once for an instance that was never saved. The
        /// fields in memory, prag_id included, are left as they were.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            if (this.iPrag_id < 1)
            {
                return false;
            }
            SqlCommand comm = new SqlCommand("delete from pragove where prag_id = @id");
            comm.Parameters.AddWithValue("@id", this.iPrag_id);
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strMainConn);
            }
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OsPrag::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Copies this threshold to the first day of the following month. For example, day 15 of
        /// month 3 becomes day 1 of month 4, and AddMonths moves December into January of the next
        /// year. Any failure of the insert throws PrikliuchvaneException instead of returning
        /// false, so a caller's transaction can be abandoned.
        /// </summary>
        public bool KopiraiSlMesec(SqlTransaction trans)
        {
            OsPrag prog = new OsPrag(this.iKvGrupa, this.iOidKod, this.fMin_osd, new DateTime(this.dData_ot.Year, this.dData_ot.Month, 1).AddMonths(1));
            // The copy comes from the in-memory constructor, so its prag_id is always 0 and this
            // always tries an insert. That includes the case where oid or group is below 1, where
            // DobaviDB returns false and this throws.
            if ((prog.prag_id < 1) && !prog.DobaviDB(trans))
            {
                throw new PrikliuchvaneException("Грешка при прехвърлянето на осигурителните прагове!");
            }
            return true;
        }

        /// <summary>
        /// Overwrites every column of the row with this id. An unsaved instance is inserted
        /// instead.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            if (this.iPrag_id < 1)
            {
                return this.DobaviDB(trans);
            }
            SqlCommand comm = new SqlCommand();
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strMainConn);
            }
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            comm.CommandText = "update pragove set oid_kod = @oid, kv_grupa_nom = @kv_grupa, prag_min_osd = @min_osd, prag_data_ot = @data_ot where prag_id = @id";
            comm.Parameters.AddWithValue("@oid", this.iOidKod);
            comm.Parameters.AddWithValue("@kv_grupa", this.iKvGrupa);
            comm.Parameters.AddWithValue("@min_osd", this.fMin_osd);
            // Only the calendar date is stored, so the start date is kept at midnight.
            comm.Parameters.AddWithValue("@data_ot", this.dData_ot.Date);
            comm.Parameters.AddWithValue("@id", this.iPrag_id);
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OsPrag::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Returns one instance per qualification group of oid_kod, holding the threshold in force
        /// at the month's end. A group that has two rows with the same latest start date gives
        /// both.
        /// </summary>
        public static List<OsPrag> PragoveVMesec(DateTime mes, int oid_kod)
        {
            List<OsPrag> lst = new List<OsPrag>();
            SqlConnection conn = new SqlConnection(Global.strMainConn);
            SqlCommand comm = new SqlCommand {
                Connection = conn
            };
            // The month's last day, which is 30 or 31 and 28 or 29 in February. Only the year and
            // month of mes matter.
            DateTime kraiMesec = new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month));
            try
            {
                conn.Open();
                // For each qualification group this keeps only the row with the latest start date
                // up to month end, the threshold in force in the month.
                comm.CommandText = "select kv_grupa_nom, oid_kod, prag_min_osd, prag_data_ot from pragove p where oid_kod = @oid and prag_data_ot in ( select max(p2.prag_data_ot) from pragove p2 where p2.oid_kod = p.oid_kod and p2.kv_grupa_nom = p.kv_grupa_nom and prag_data_ot <= @after)";
                comm.Parameters.AddWithValue("@oid", oid_kod);
                comm.Parameters.AddWithValue("@after", kraiMesec);
                SqlDataReader rdr = comm.ExecuteReader();
                while (rdr.Read())
                {
                    // The first two columns map onto the in-memory constructor's group-then-oid
                    // order. The results have prag_id 0, so saving one with DobaviDB inserts a new
                    // row rather than updating the one it was read from.
                    lst.Add(new OsPrag((int) rdr[0], (int) rdr[1], decimal.Parse(rdr[2].ToString()), (DateTime) rdr[3]));
                }
                rdr.Close();
                return lst;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "OsPrag::PragoveVMesec", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // On error the caller gets an empty list, the same as a month with no thresholds.
                return new List<OsPrag>();
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
