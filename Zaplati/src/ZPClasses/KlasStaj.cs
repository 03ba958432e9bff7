/*
 * Loads, compares and saves rows of the klasove table, each a percent keyed by a kl_nad threshold,
 * a kategoriq number and a month. Constructors fill an object by exact key match or by id, or from
 * given values. The two static ProcentZaKlas overloads return the percent of the highest threshold
 * not above a given value, giving 0 when nothing matches. DobaviDB and ObnoviDB hand work to each
 * other by id, and together with IztriiDB take an optional SqlTransaction; errors are shown in a
 * MessageBox and returned as false or 0.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Globalization;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class KlasStaj : OperaciiDB
    {
        /// <summary>
        /// Threshold compared with kl_nad; together with iKategoriq and dRabMesec it forms the key
        /// the lookup constructor matches exactly.
        /// </summary>
        private decimal fStaj_nad;
        private int iKategoriq;
        private decimal fProcent;
        private DateTime dRabMesec;
        /// <summary>
        /// Row id held as long to match the BigInt output of sp_InsertKlas; 0 or less means no
        /// stored row.
        /// </summary>
        private long iKlID;

        public KlasStaj(decimal nad, int kat, decimal pr, DateTime rab_m)
        {
            fStaj_nad = nad;
            iKategoriq = kat;
            fProcent = pr;
            dRabMesec = rab_m;
        }

        /// <summary>
        /// Loads the percent for an exact key match. With no match it returns early, leaving iKlID
        /// and fProcent at 0, so a later DobaviDB inserts a new row.
        /// </summary>
        public KlasStaj(decimal nad, int kat, DateTime rab_m)
        {
            fStaj_nad = nad;
            iKategoriq = kat;
            dRabMesec = rab_m;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // The decimal threshold is written with the invariant culture. The month goes in as
            // MM-dd-yyyy text and relies on the server reading it that way.
            cmd.CommandText = "select kl_id, kl_procent from klasove where kl_nad = " +
                fStaj_nad.ToString(CultureInfo.InvariantCulture) + " and kl_kategoriq = " + iKategoriq.ToString() +
                " and kl_rab_mesec = '" + dRabMesec.ToString("MM-dd-yyyy") + "'";
            try
            {
                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                if (!rd.HasRows)
                    return;
                rd.Read();
                // Only the first matching row is read.
                iKlID = rd.GetInt64(0);
                // Decimal columns in this class are read through their text form and
                // decimal.Parse, not through typed getters.
                fProcent = decimal.Parse(rd[1].ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KlasStaj", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Loads every field by id; a missing row sets iKlID to -1 and leaves the rest at defaults.
        /// Columns are found by name, so their order in the table does not matter.
        /// </summary>
        public KlasStaj(long id)
        {
            iKlID = id;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select * from klasove where kl_id = " + iKlID.ToString(), conn);
            try
            {
                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                if (!rd.HasRows)
                {
                    iKlID = -1;
                    return;
                }

                rd.Read();
                fStaj_nad = decimal.Parse(rd["kl_nad"].ToString());
                iKategoriq = rd.GetInt32(rd.GetOrdinal("kl_kategoriq"));
                fProcent = decimal.Parse(rd["kl_procent"].ToString());
                dRabMesec = rd.GetDateTime(rd.GetOrdinal("kl_rab_mesec"));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KlasStaj", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Builds from values with a known id and no database call; being internal, only code in
        /// the same assembly can call it.
        /// </summary>
        internal KlasStaj(long id, decimal nad, int kat, decimal procent, DateTime rab_m)
        {
            iKlID = id;
            fStaj_nad = nad;
            iKategoriq = kat;
            fProcent = procent;
            dRabMesec =rab_m;
        }

        public override bool Equals(object obj)
        {
            // The argument is cast directly, so it must be a KlasStaj. The id is not compared, so
            // a stored row and an unsaved object with the same four values are equal.
            KlasStaj k = (KlasStaj)obj;
            if (fStaj_nad == k.fStaj_nad && iKategoriq == k.iKategoriq && fProcent == k.fProcent && dRabMesec == k.dRabMesec)
                return true;
            return false;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public decimal staj_nad
        {
            get { return fStaj_nad; }
            set { fStaj_nad = value; }
        }
        public int kategoriq
        {
            get { return iKategoriq; }
            set { iKategoriq = value; }
        }
        public decimal procent
        {
            get { return fProcent; }
            set { fProcent = value; }
        }
        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }
        public long klas_id
        {
            get { return iKlID; }
            set { iKlID = value; }
        }
        /// <summary>
        /// The copy keeps the id too, so saving it updates the same row instead of inserting
        /// another.
        /// </summary>
        public KlasStaj Kopirai()
        {
            KlasStaj k = new KlasStaj(fStaj_nad, iKategoriq, fProcent, dRabMesec);
            k.iKlID = iKlID;
            return k;
        }
        /// <summary>
        /// ExecuteScalar takes the first row of the descending order, which is the highest
        /// threshold not above nad for this category and month. With thresholds 0, 3 and 5 and nad
        /// 4.2, rows 3 and 0 match and the percent of the 3 row is returned. No match or an error
        /// gives 0.
        /// </summary>
        public static decimal ProcentZaKlas(decimal nad, int kat, DateTime rab_mes)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select kl_procent from klasove where kl_nad <= " + nad.ToString(CultureInfo.InvariantCulture) +
                " and kl_kategoriq = " + kat + " and kl_rab_mesec = '" + rab_mes.ToString("MM-dd-yyyy") +
                "' order by kl_nad desc";
            try
            {
                conn.Open();
                object obj = cmd.ExecuteScalar();
                if (obj == null)
                    return 0;
                return decimal.Parse(obj.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KlasStaj", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            return 0;
        }
        /// <summary>
        /// Turns years, months and days into fractional years, e.g. 3 years, 6 months, 0 days is
        /// 3.5, then takes the percent for the highest threshold not above that value.
        /// </summary>
        public static decimal ProcentZaKlas(int god, int mes, int dni, int kat, int rab_mes)
        {
            // E.g. 2 years, 0 months and 73 days give 2 + 0 + 73/365 = 2.2. The casts keep both
            // divisions in decimal; integer division would turn any months under 12 and days under
            // 365 into 0.
            decimal nad = god + (decimal)mes / 12 + (decimal)dni / 365;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select kl_procent from klasove where kl_nad <= " + nad.ToString(CultureInfo.InvariantCulture) +
                " and kl_kategoriq = " + kat + " and kl_rab_mesec = '" + rab_mes.ToString("MM-dd-yyyy") + "' order by kl_nad desc";
            try
            {
                conn.Open();
                // As in the other overload, the first row of the descending order is the highest
                // matching threshold; no row gives 0.
                object obj = cmd.ExecuteScalar();
                if (obj == null)
                    return 0;
                return decimal.Parse(obj.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KlasStaj", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            return 0;
        }
        /// Operacii DB
        public bool DobaviDB(SqlTransaction trans)
        {
            // A stored object is updated instead; ObnoviDB sends ids below 1 back here, and the
            // two tests are exact opposites, so the calls never loop.
            if (iKlID > 0)
                return ObnoviDB(trans);

            SqlCommand cmd = new SqlCommand("sp_InsertKlas");
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            cmd.CommandType = System.Data.CommandType.StoredProcedure;
            // Unlike the UPDATE, the insert passes values as typed parameters, and it does not
            // first check for an existing row with the same key.
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt).Direction = System.Data.ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@staj_nad", fStaj_nad);
            cmd.Parameters.AddWithValue("@kat", iKategoriq);
            cmd.Parameters.AddWithValue("@procent", fProcent);
            cmd.Parameters.AddWithValue("@rab_mesec", dRabMesec);

            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                // The BigInt output is read as long into iKlID; on error the id keeps its old
                // value and false is returned.
                iKlID = (long)cmd.Parameters["@id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Klasove::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection created here is closed; a transaction's connection stays open
                // for the caller.
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        public bool IztriiDB(SqlTransaction trans)
        {
            if (iKlID < 1)
                return false;
            SqlCommand cmd = new SqlCommand("delete from klasove where kl_id = " + iKlID.ToString());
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
                // Zero affected rows, e.g. a row already deleted, returns false.
                if (cmd.ExecuteNonQuery() < 1)
                    return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Klasove::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            if (iKlID < 1)
                return DobaviDB(trans);
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            // The percent is rounded to two decimals in this UPDATE, while the insert path passes
            // the full value. Decimal values are written with the invariant culture.
            cmd.CommandText = "update klasove set kl_nad = " + fStaj_nad.ToString(CultureInfo.InvariantCulture) + ", kl_kategoriq = " +
                iKategoriq.ToString() + ", kl_procent = " + fProcent.ToString("0.00", CultureInfo.InvariantCulture) + ", kl_rab_mesec = '" +
                dRabMesec.ToString("MM-dd-yyyy") + "' where kl_id = " + iKlID.ToString();
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                // False when no row carries this id.
                if (cmd.ExecuteNonQuery() < 1)
                    return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Klasove::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
