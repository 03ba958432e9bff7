/*
 * Loads and saves two kinds of records in the SQL Server database named by Global.strPredprConn,
 * with each method opening and closing its own connection unless a transaction is passed in.
 * LSNomStoinosti reads one lsn_danni row, found by nomenclature id and lsnd_id, along with its
 * lsn_stoinost values. It writes that row back by stored-procedure insert, update or delete,
 * choosing insert or update from whether the id is positive. DatiPlastane is keyed by a working
 * month in dati_plastane and holds two further dates; it decides between insert and update by
 * building a fresh instance to probe for an existing row. Database errors are caught and shown in
 * a message box, and the save methods then return false.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses 
{
    public class LSNomStoinosti : OperaciiDB
    {
        /// <summary>
        /// Row id: set to -1 when the constructor finds no row, and 0 after the parameterless
        /// constructor. Values below 1 make DobaviDB and ObnoviDB insert rather than update.
        /// </summary>
        int iLsndID;
        Zaplati.TipDanni eTipDanni;
        string sIme;
        /// <summary>
        /// Maps lsns_id to the lsns_stoinost text. Hashtable.Add throws on a repeated key, which
        /// the constructor's catch turns into a message box.
        /// </summary>
        public Hashtable stoinosti;

        LSNomenklatura csLSNom;

        /// <summary>
        /// Leaves the id at 0 and stoinosti and csLSNom null, so nomenklatura and ime must be set
        /// before DobaviDB reads csLSNom.nomID.
        /// </summary>
        public LSNomStoinosti()
        {
        }
        
        public LSNomStoinosti(Zaplati.ZPClasses.LSNomenklatura lsnom , int did)
        {
            iLsndID = did;
            csLSNom = lsnom;
            stoinosti = new Hashtable();

            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = string.Format("select lsnd_ime, lsnd_tip from lsn_danni where lsn_id = {0} and lsnd_id = {1}",
                csLSNom.nomID, iLsndID);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                // With no matching row the object stays usable but empty: id -1, stoinosti empty,
                // eTipDanni at its default. The finally block still closes the connection on this
                // early return.
                if (!reader.Read())
                {
                    iLsndID = -1;
                    return;
                }
                // The unboxing cast requires lsnd_tip to arrive as an int; any other type throws
                // InvalidCastException, which lands in the catch.
                eTipDanni = (TipDanni)((int)reader[1]);
                sIme = reader[0].ToString();
                // The first reader is closed before the second query runs on the same connection,
                // because a connection allows only one open data reader at a time.
                reader.Close();
                comm.CommandText = string.Format("select lsns_id, lsns_stoinost from lsn_stoinost where lsn_id = {0} and lsnd_id = {1}",
                    csLSNom.nomID, iLsndID);
                reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    stoinosti.Add((int)reader[0], reader[1].ToString());
                }
            }
            catch (Exception ex)
            {
                // The constructor does not rethrow, so after an error the caller still receives an
                // object with whatever fields were loaded before the failure.
                MessageBox.Show(ex.Message, "LSNomStoinosti(lsnom, did)", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                conn.Close();
            }
        }
        
        public int	lsndID
        {
            get {return iLsndID;}
        }
        
        public Zaplati.TipDanni tipDanni
        {
            get {return eTipDanni;}
            set {eTipDanni = value;}
        }
        
        public string ime
        {
            get {return sIme;}
            set {sIme = value;}
        }
        
        public LSNomenklatura nomenklatura
        {
            get {return csLSNom;}
            set {csLSNom = value;}
        }
        
        /// <summary>
        /// The setter matches the text against the names of enum values 0 through 8 and falls back
        /// to текст. For example, a string that equals none of those nine names leaves the type as
        /// текст.
        /// </summary>
        public string tipKatoString
        {
            get {return eTipDanni.ToString();}
            set 
            {
                eTipDanni = TipDanni.текст;
                for (int i = 0; i < 9; i++)
                {
                    if (((Zaplati.TipDanni)i).ToString() == value)
                    {
                        eTipDanni = (Zaplati.TipDanni)i;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Adds one fully loaded object per lsnd_id of the nomenclature, in ascending id order.
        /// Each object opens its own connection while this reader stays open on a separate one.
        /// </summary>
        public static void PopalniSpisak(Zaplati.ZPClasses.LSNomenklatura lsnom , IList spisak)
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select lsnd_id from lsn_danni where lsn_id = " + lsnom.nomID
                + " order by lsnd_id", conn);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    spisak.Add(new LSNomStoinosti(lsnom , (int)reader[0]));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomStoinosti::PopalniSpisak", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                conn.Close();
            }
        }

        public bool DobaviDB(SqlTransaction trans)
        {
            if (iLsndID > 0)
                return (ObnoviDB(trans));

            SqlCommand comm = new SqlCommand("sp_InsertNomDanni");
            // Without a transaction, a private connection is created and closed in the finally
            // block. With one, the transaction's connection is used and left open for the caller.
            if (trans == null)
                comm.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            comm.CommandType = System.Data.CommandType.StoredProcedure;
            SqlParameter parm1 = comm.Parameters.Add("@id", System.Data.SqlDbType.Int);
            parm1.Direction = System.Data.ParameterDirection.Output;
            comm.Parameters.AddWithValue("@ime", sIme);
            comm.Parameters.AddWithValue("@tip", (int)eTipDanni);
            comm.Parameters.AddWithValue("@nom_id", csLSNom.nomID);
            try
            {
                // The connection is opened only when closed, so a transaction's already open
                // connection is reused as is.
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
                // Storing the returned id means later saves of this object go through ObnoviDB as
                // updates.
                iLsndID = (int)comm.Parameters["@id"].Value;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomStoinosti::DobaviDB", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// An object that was never stored returns false without contacting the database. After a
        /// successful delete, iLsndID keeps its old value.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            if (iLsndID < 1)
                return false;
            SqlCommand comm = new SqlCommand("delete from lsn_danni where lsnd_id = " + iLsndID);
            if (trans == null)
                comm.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomStoinosti::IztriiDB", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Unsaved objects (id below 1) are inserted through DobaviDB instead. The two methods call
        /// each other only in opposite id cases, so the delegation ends after one step.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            if (iLsndID < 1)
                return DobaviDB(trans);
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            comm.CommandText = "update lsn_danni set lsnd_ime = @ime, lsnd_tip = " 
                + (int)eTipDanni + " where lsnd_id = " + iLsndID;
            // Replacing null with an empty string guarantees that @ime always carries a value.
            comm.Parameters.AddWithValue("@ime", sIme ?? string.Empty);
            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "LSNomStoinosti::ObnoviDB", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }
    }

    public class DatiPlastane : OperaciiDB2
    {
        DateTime dRabMesec;
        DateTime dDataIzplastane;
        DateTime dDataNachislqvane;
        /// <summary>
        /// True only when the constructor's query succeeded and found no row for the month. After a
        /// query error it keeps its default of false.
        /// </summary>
        bool bLipsvat;

        public DatiPlastane(DateTime mes)
        {
			dRabMesec = mes;
			SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
			// The month goes into the SQL text formatted MM-dd-yyyy. For example, day 5 of month 3
			// becomes 03-05 followed by the four-digit year.
			SqlCommand comm = new SqlCommand("select dp_izplastane, dp_nachislqvane from dati_plastane where dp_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "'", conn);
			try
			{
				conn.Open();
				SqlDataReader reader = comm.ExecuteReader();
				if (reader.Read())
				{
					dDataIzplastane = (DateTime)reader[0];
					dDataNachislqvane = (DateTime)reader[1];
					bLipsvat = false;
				}
				else
				{
					// Konstanti.NullDate marks both dates as absent when the month has no row.
					dDataIzplastane = Konstanti.NullDate;
					dDataNachislqvane = Konstanti.NullDate;
					bLipsvat = true;
				}
				reader.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "DatiPlastane(mes)", 
					MessageBoxButtons.OK, MessageBoxIcon.Stop);
				// bLipsvat is not assigned on this path, so lipsvatDanni reports false while both
				// dates hold NullDate.
				dDataIzplastane = Konstanti.NullDate;
				dDataNachislqvane = Konstanti.NullDate;
			}
			finally
			{
				conn.Close();
			}
        }

        public DateTime rabMesec
        {
            get {return dRabMesec;}
            set {dRabMesec = value;}
        }
        
        public DateTime dataIzplastane
        {
            get {return dDataIzplastane;}
            set {dDataIzplastane = value;}
        }
        
        public DateTime dataNachislqvane
        {
            get {return dDataNachislqvane;}
            set {dDataNachislqvane = value;}
        }
        
        public bool lipsvatDanni
        {
            get {return bLipsvat;}
        }

        /// <summary>
        /// Collects the dp_rab_mesec of every row whose payment date falls between mes and the last
        /// day of mes's month, inclusive. Rows are added only when spisak implements IList, matched
        /// by case-insensitive interface name; otherwise they are read and discarded.
        /// </summary>
        public static void PlastaniqVMesec(DateTime mes, object spisak)
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // DaysInMonth gives the last day, for example 29 for February of a leap year. The
            // range starts at mes's own day, not at day 1.
            DateTime dMesecstr = new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month));
            comm.CommandText = "select dp_rab_mesec from dati_plastane where dp_izplastane between '" +
                mes.ToString("MM-dd-yyyy") + "' and '" + dMesecstr.ToString("MM-dd-yyyy") + "'";
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    if (spisak.GetType().GetInterface("IList", true) != null)
                        ((IList)spisak).Add((DateTime)reader[0]);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DatiPlastane::PlastaniqVMesec", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// A new instance is built for the same month, which queries the database again. If that
        /// probe finds a row, the save is turned into an update.
        /// </summary>
        public bool DobaviDB()
        {
            if (!(new DatiPlastane(dRabMesec)).lipsvatDanni)
                return ObnoviDB();
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // The insert gives no column list, so it depends on the table's column order being
            // working month, payment date, calculation date.
            comm.CommandText = string.Format("insert into dati_plastane values('{0}', '{1}', '{2}')",
                dRabMesec.ToString("MM-dd-yyyy"), dDataIzplastane.ToString("MM-dd-yyyy"),
                dDataNachislqvane.ToString("MM-dd-yyyy"));
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DatiPlastane::DobaviDB", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// Deletes by working month only and returns true whether or not any row matched.
        /// </summary>
        public bool IztriiDB()
        {
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "delete from dati_plastane where dp_rab_mesec = '" +
                dRabMesec.ToString("MM-dd-yyyy") + "'";
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DatiPlastane::IztriiDB", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }

        /// <summary>
        /// The same existence probe as in DobaviDB. A month with no row is inserted, so the update
        /// below runs only against an existing row.
        /// </summary>
        public bool ObnoviDB()
        {
            if ((new DatiPlastane(dRabMesec)).lipsvatDanni)
                return DobaviDB();
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = string.Format("update dati_plastane set dp_izplastane = '{0}', dp_nachislqvane = '{1}' where dp_rab_mesec = '{2}'",
                dDataIzplastane.ToString("MM-dd-yyyy"), dDataNachislqvane.ToString("MM-dd-yyyy"), dRabMesec.ToString("MM-dd-yyyy"));
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DatiPlastane::ObnoviDB", 
                    MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }
    }
}
