/*
 * Maps one shablon_vo row: a name, a FilterRodeni value, a work month, a VOCollection of
 * Vid_osiguren read from vo_shablon_vo and a PeroCollection. It is loaded by id, by name or from
 * an open reader, or built in memory. A sh_id below 1 means the object has no saved row; the id
 * and name constructors set -1 when nothing is found or an error occurs. DobaviDB inserts and
 * ObnoviDB updates, each handing over to the other by sh_id, and both then save every clPera
 * element against the id. With a null transaction each write opens and closes its own connection;
 * otherwise it runs on the transaction's connection and leaves it open.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;

namespace Zaplati.ZPClasses
{
    using Zaplati.ZPGlobal;
    using static Zaplati.ZPGlobal.Clipboard;
    public class Shablon_VO:OperaciiDB,IPaste
    {
        private Int32 iSh_id;
        private String sShablon;
        private FilterRodeni eRodeni;
        private VOCollection clVO;
        private PeroCollection clPera;
        private DateTime dRabMesec;

        /// <summary>
        /// Returning from inside try still runs finally, so the connection is closed on the
        /// not-found path too.
        /// </summary>
        public Shablon_VO(Int32 id)
        {
            SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
            SqlCommand predprComm = new SqlCommand("select * from shablon_vo where sh_id = " + id.ToString(), predprConn);
            try
            {
                predprConn.Open();
                SqlDataReader rdr = predprComm.ExecuteReader();
                if (!rdr.HasRows)
                {
                    iSh_id = -1;
                    return;
                }
                rdr.Read();

                // Only the first row is read; ZarediDanni then also loads both collections by
                // sh_id.
                ZarediDanni(rdr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Shablon_VO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iSh_id = -1;
            }
            finally
            {
                predprConn.Close();
            }
        }
        /// <summary>
        /// Stores the given collections by reference without copying; sh_id stays 0, so a later
        /// DobaviDB inserts a new row.
        /// </summary>
        public Shablon_VO(String sh, FilterRodeni Rodeni, VOCollection VO, PeroCollection Pera, DateTime mes)
        {
            sShablon = sh;
            eRodeni = Rodeni;
            clVO = VO;
            clPera = Pera;
            dRabMesec = mes;
        }
        /// <summary>
        /// If several rows share the name, only the first one returned is used.
        /// </summary>
        public Shablon_VO(String sh)
        {
            SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
            SqlCommand predprComm = new SqlCommand("select * from shablon_vo where shablon = @shablon", predprConn);
            predprComm.Parameters.AddWithValue("@shablon", sh ?? "");
            try
            {
                predprConn.Open();
                SqlDataReader rdr = predprComm.ExecuteReader();
                if (!rdr.HasRows)
                {
                    iSh_id = -1;
                    return;
                }
                rdr.Read();

                ZarediDanni(rdr);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Shablon_VO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iSh_id = -1;
            }
            finally
            {
                predprConn.Close();
            }
        }
        /// <summary>
        /// No try block here: a bad column value throws to the caller. PopalniSpisak catches it
        /// there, and its list keeps the templates read before the error.
        /// </summary>
        public Shablon_VO(SqlDataReader rdr)
        {
            ZarediDanni(rdr);
        }
        /// <summary>
        /// Gives an empty, unsaved template: sh_id 0, no Vid_osiguren, an empty PeroCollection and
        /// dRabMesec left at DateTime.MinValue.
        /// </summary>
        public Shablon_VO()
        {
            sShablon = "";
            eRodeni = FilterRodeni.bezuslovno;
            clVO = new VOCollection(false);
            clPera = new PeroCollection();
        }

        public Int32 sh_id
        {
            get
            {
                return iSh_id;
            }
            set
            {
                iSh_id = value;
            }
        }
        public String shablon
        {
            get
            {
                return sShablon;
            }
            set
            {
                sShablon = value;
            }
        }
        public FilterRodeni rodeni
        {
            get
            {
                return eRodeni;
            }
            set
            {
                eRodeni = value;
            }
        }
        public DateTime rabMesec
        {
            get
            {
                return dRabMesec;
            }
            set
            {
                dRabMesec = value;
            }
        }
        public VOCollection vo
        {
            get
            {
                return clVO;	
            }
            set
            {
                clVO = value;	
            }
        }
        public PeroCollection pera
        {
            get
            {
                return clPera;
            }
            set
            {
                clPera = value;
            }
        }

        /// <summary>
        /// Requires the reader to be positioned on a row with these columns; the casts throw
        /// InvalidCastException on DBNull or another type. The collections are loaded only after
        /// sh_id and dRabMesec are set, since both constructors take them.
        /// </summary>
        private void ZarediDanni(SqlDataReader rdr)
        {
            iSh_id = (Int32)rdr["sh_id"];
            sShablon = (String)rdr["shablon"];
            eRodeni = (FilterRodeni)rdr["sh_rodeni"];
            dRabMesec = (DateTime)rdr["sh_rab_mesec"];
            clVO = new VOCollection(iSh_id, false);
            clPera = new PeroCollection(iSh_id, TipPeroCollection.shablon, dRabMesec);
        }

        public override String ToString()
        {
            return sShablon;
        }
        public static void PopalniSpisak(System.Collections.IList spisak, DateTime mes)
        {
            // The list is cleared first, so a failed query leaves it empty or holding only the
            // rows read before the error.
            spisak.Clear();

            SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
            // The month is passed as a date parameter, so it must match
            // sh_rab_mesec exactly, including the day.
            SqlCommand predprComm = new SqlCommand("select * from shablon_vo where sh_rab_mesec = @mes order by shablon", predprConn);
            predprComm.Parameters.AddWithValue("@mes", mes.Date);
            try
            {
                predprConn.Open();
                SqlDataReader rdr = predprComm.ExecuteReader();
                while (rdr.Read())
                {
                    spisak.Add(new Shablon_VO(rdr));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Shablon_VO::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                predprConn.Close();
            }
        }

        public Boolean DobaviDB(SqlTransaction trans)
        {
            // sh_id above 0 means the row exists; -1 and 0 both fall through to an insert.
            if (iSh_id > 0)
                return ObnoviDB(trans);

            SqlCommand comm = new SqlCommand("sp_InsertShablon");
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            comm.CommandType = CommandType.StoredProcedure;

            // The stored procedure returns the new key through this output parameter, which is
            // read back after execution.
            SqlParameter param = comm.Parameters.Add("@sh_id", SqlDbType.Int);
            param.Direction = ParameterDirection.Output;
            comm.Parameters.AddWithValue("@shablon", sShablon);
            comm.Parameters.AddWithValue("@rodeni", (Int32)eRodeni);
            comm.Parameters.AddWithValue("@rab_mesec", dRabMesec);
            // VOCollection.ToString gives the ids separated by spaces, e.g. "3 7 " for ids 3 and
            // 7.
            comm.Parameters.AddWithValue("@vo_list", clVO.ToString());

            try
            {
                // A connection taken from the transaction is already open; only the new one
                // created for a null transaction needs opening.
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
                iSh_id = (Int32)comm.Parameters["@sh_id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Shablon_VO::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            // When trans is null this runs after the connection above has been closed. The first
            // element that returns false stops the loop and the method returns false, with earlier
            // elements already saved.
            for (Int32 i = 0; i < clPera.Count; i++)
            {
                if (!clPera[i].DobaviShablonDB(iSh_id, trans))
                    return false;
            }
            return true;
        }
        public Boolean IztriiDB(SqlTransaction trans)
        {
            // Deletes only the shablon_vo row; the row count is not checked, so an id with no row
            // still returns true.
            SqlCommand comm = new SqlCommand("delete from shablon_vo where sh_id = " + iSh_id.ToString());
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Shablon_VO::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }
        public Boolean ObnoviImeDB()
        {
            // Saving only the name needs an existing row, so an unsaved template returns false
            // without a query; this runs on its own connection outside any transaction.
            if (iSh_id < 1)
                return false;
            SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("update shablon_vo set shablon = @shablon where sh_id = " + iSh_id.ToString(), predprConn);
            comm.Parameters.AddWithValue("@shablon", sShablon ?? "");
            try
            {
                predprConn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Shablon_VO::ObnoviImeDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                predprConn.Close();
            }
            return true;
        }
        /// <summary>
        /// Sends only the Vid_osiguren list and the FilterRodeni value; the name is saved by
        /// ObnoviImeDB and the work month is not written here.
        /// </summary>
        public Boolean ObnoviDB(SqlTransaction trans)
        {
            if (iSh_id < 1)
                return DobaviDB(trans);

            SqlCommand comm = new SqlCommand("sp_ObnoviVOShablon");
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                // The parameter collection is cleared before each statement because the same
                // command object is reused for three of them.
                comm.Parameters.Clear();

                comm.CommandText = "sp_ObnoviVOShablon";
                comm.CommandType = CommandType.StoredProcedure;
                comm.Parameters.AddWithValue("@sh_id", iSh_id);
                comm.Parameters.AddWithValue("@vo_list", clVO.ToString());
                comm.ExecuteNonQuery();

                comm.Parameters.Clear();
                comm.CommandType = CommandType.Text;
                comm.CommandText = "update shablon_vo set sh_rodeni = " + ((Int32)eRodeni).ToString() +"where sh_id = "+iSh_id.ToString();
                comm.ExecuteNonQuery();

                // Existing shablon_pera rows for this id are removed before the loop below saves
                // every element of clPera again.
                comm.CommandText = "delete from shablon_pera where sh_id = " + iSh_id.ToString();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Shablon_VO::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            for (Int32 i = 0; i < clPera.Count; i++)
            {
                if (!clPera[i].DobaviShablonDB(iSh_id, trans))
                    return false;
            }
            return true;
        }

        public Shablon_VO Kopirai()
        {
            // The copy gets new collections; VOCollection with true clones each Vid_osiguren, so
            // edits to the copy's list do not reach this one. sh_id stays 0, so the copy is
            // unsaved.
            Shablon_VO sh = new Shablon_VO(sShablon, eRodeni, new VOCollection(clVO, true), new PeroCollection(clPera, true), dRabMesec);

            return sh;
        }
        /// <summary>
        /// Turns this object itself into next month's template: sh_id 0 forces DobaviDB to insert a
        /// new row, and AddMonths clamps the day, e.g. 31 January becomes the last day of February.
        /// </summary>
        public Boolean KopiraiSlMesec(SqlTransaction trans)
        {
            this.iSh_id = 0;

            this.dRabMesec = dRabMesec.AddMonths(1);

            // Failure is raised as PrikliuchvaneException rather than returned, so the method
            // never returns false.
            if (!DobaviDB(trans))
                throw new PrikliuchvaneException("Грешка при прехвърлянето на шаблоните за счетоводна!");
          
            return true;
        }
        #region IPaste Members

        /// <summary>
        /// param must be a DateTime or the cast throws. The copy gets that month and a prefixed
        /// name and is inserted without a transaction. It is returned only if the insert succeeded;
        /// otherwise the result is null.
        /// </summary>
        public Object Paste(object param)
        {
            Shablon_VO sh = this.Kopirai();
            sh.dRabMesec = (DateTime)param;
            sh.sShablon = "Копие на " + this.sShablon;
            if (sh.DobaviDB(null))
                return sh;
            return null;
        }

        #endregion
    }
}
