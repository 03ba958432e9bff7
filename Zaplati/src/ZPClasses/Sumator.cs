/*
 * Loads, lists, saves, deletes and copies rows of the sumatori table, each tied to a working month
 * and carrying a PeroCollection. An object is filled either from a reader already on a row,
 * through Zaredi, or by looking up a code within a month or an id; every successful load ends in
 * Zaredi, which rebuilds the pera collection from the loaded sum_id and month. DobaviDB and
 * ObnoviDB hand off to each other according to whether sum_id is positive, so either can be used
 * to save. The indexers read totals through the schet field, which must be assigned before they
 * are used.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.ZPLichenSastav;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The group name and the two field strings repeat those returned by grupaIme and poleta; the
    /// query lists distinct names and codes above 0.
    /// </summary>
    [ImeGrupa("Суматори", new string[2] { "сума::5:15", "дни::3:3" }, "select distinct sum_ime, sum_kod from sumatori where sum_kod > 0 order by sum_kod", podGrID=true)]
    public class Sumator : OperaciiDB, IZaPoleta, Clipboard.IPaste
    {
        // Database id. It is -1 after a lookup that found no row or failed. DobaviDB and ObnoviDB
        // treat any value below 1 as not yet inserted.
        private int iSum_id;
        private int iKod;
        private String sIme;
        private DateTime dRabMesec;
        private byte bT55;
        private int iFlag;
        // Replaced rather than updated by every load. A lookup that finds no row or fails sets an
        // empty collection, so it is non-null after the id or code constructor.
        private PeroCollection clPera;
        // Only set through the schet property. Both indexers dereference it, so it must be
        // assigned before either is read.
        private Schetovodna csSchet;

        // bKod chooses whether id is a sum_kod looked up within mesec or a sum_id. The month is
        // stored first because ZarediPoKod filters on it.
        public Sumator(int id, bool bKod, DateTime mesec)
        {
            dRabMesec = mesec;
            if (bKod)
                ZarediPoKod(id);
            else
                ZarediPoId(id);
        }

        public Sumator(SqlDataReader rdr)
        {
            Zaredi(rdr);
        }

        // Builds an object that has not been saved: sum_id stays 0, so the first save inserts.
        // clPera is a new PeroCollection built from Pera with the false flag, not Pera itself.
        public Sumator(int Kod, String Ime, DateTime mes, byte T55, int Flag, PeroCollection Pera)
        {
            iKod = Kod;
            sIme = Ime;
            dRabMesec = mes;
            bT55 = T55;
            iFlag = Flag;
            clPera = new PeroCollection(Pera, false);
        }

        public int sum_id
        {
            get { return iSum_id; }
            set { iSum_id = value; }
        }

        public int kod
        {
            get { return iKod; }
            set { iKod = value; }
        }
        
        public String ime
        {
            get { return sIme; }
            set { sIme = value; }
        }

        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }

        public byte t55
        {
            get { return bT55; }
            set { bT55 = value; }
        }

        public int flag
        {
            get { return iFlag; }
            set { iFlag = value; }
        }

        public PeroCollection pera
        {
            get { return clPera; }
            set { clPera = value; }
        }

        public Schetovodna schet
        {
            get { return csSchet; }
            set { csSchet = value; }
        }

        // Uses only the first row whose code and month match, even if several do. If there is no
        // row or an error occurs, sum_id becomes -1 and the pera list is empty, while kod keeps
        // the requested code.
        private void ZarediPoKod(int kod)
        {
            iKod = kod;
            SqlConnection cnPredpr = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select * from sumatori where sum_kod = " + iKod.ToString() +
                " and sum_rab_mesec = @mes", cnPredpr);
            // Only the date part is sent, so a time of day on the month value does not affect the
            // match.
            cmd.Parameters.AddWithValue("@mes", dRabMesec.Date);
            SqlDataReader rdr;

            try
            {
                cnPredpr.Open();
                rdr = cmd.ExecuteReader();
                if (!rdr.HasRows)
                {
                    iSum_id = -1;
                    clPera = new PeroCollection();
                    return;
                }
                rdr.Read();

                // Zaredi overwrites every field from this row, including kod and the month.
                Zaredi(rdr);
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::ZarediPoKod",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                iSum_id = -1;
                clPera = new PeroCollection();	
            }
            finally
            {
                cnPredpr.Close();
            }
        }

        // Same flow as ZarediPoKod but by sum_id alone, so on success the working month comes from
        // the row rather than from the constructor argument.
        private void ZarediPoId(int id)
        {
            iSum_id = id;
            SqlConnection cnPredpr = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select * from sumatori where sum_id = " + iSum_id.ToString(), cnPredpr);
            SqlDataReader rdr;

            try
            {
                cnPredpr.Open();
                rdr = cmd.ExecuteReader();
                if (!rdr.HasRows)
                {
                    iSum_id = -1;
                    clPera = new PeroCollection();
                    return;
                }
                rdr.Read();

                Zaredi(rdr);
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::ZarediPoId",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                iSum_id = -1;
                clPera = new PeroCollection();
            }
            finally
            {
                cnPredpr.Close();
            }
        }

        // Reads the current row of a reader that is already positioned. The casts expect int for
        // sum_id, sum_kod and sum_flag and byte for sum_t55, so a DBNull in any of them throws
        // InvalidCastException; a null name becomes an empty string.
        public void Zaredi(SqlDataReader rdr)
        {
            iSum_id = (int)rdr["sum_id"];
            iKod = (int)rdr["sum_kod"];
            sIme = rdr["sum_ime"].ToString();
            dRabMesec = (DateTime)rdr["sum_rab_mesec"];
            bT55 = (byte)rdr["sum_t55"];
            iFlag = (int)rdr["sum_flag"];

            // Built last because it needs the sum_id and month just read.
            clPera = new PeroCollection(iSum_id, TipPeroCollection.sumator, dRabMesec);
        }

        // Code 0 yields an empty string. Otherwise the code is right-aligned in three characters,
        // e.g. kod 7 and ime "Bonus" give "  7. Bonus".
        public override String ToString()
        {
            if (iKod == 0)
                return "";
            else
                return String.Format("{0, 3}. {1}", iKod, sIme);
        }

        // Appends to spisak without clearing it: one string per row with a positive code in the
        // month, in code order, formatted as ToString does. After an error the message is shown
        // and the items added so far remain.
        public static void PopalniSpisak(IList spisak, DateTime mes)
        {
            SqlConnection cnPredpr = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select sum_kod, sum_ime from sumatori where sum_kod > 0 and sum_rab_mesec = " +
                "@mes order by sum_kod", cnPredpr);
            cmd.Parameters.AddWithValue("@mes", mes.Date);
            try
            {
                cnPredpr.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    spisak.Add(String.Format("{0,3}. {1}", rdr.GetInt32(0), rdr.GetString(1)));
                }
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::PopalniSpisak",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                cnPredpr.Close();
            }
        }

        // Uses the caller's connection as given, so it must already be open; with conn null it
        // opens and closes its own. vkliuchiSlujebni also returns rows with codes of 0 or below,
        // and that query has no ordering. Only a failure to open its own connection is caught, and
        // that returns an empty list.
        public static List<Sumator> SumatoriVMesec(DateTime mes, bool vkliuchiSlujebni, SqlConnection conn)
        {
            SqlCommand cmd = new SqlCommand();
            if (conn == null)
            {
                cmd.Connection = new SqlConnection(Global.strPredprConn);
                try { cmd.Connection.Open(); }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::SumatoriVMesec",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return new List<Sumator>();
                }
            }
            else
                cmd.Connection = conn;

            if (vkliuchiSlujebni)
                cmd.CommandText = "select * from sumatori where sum_rab_mesec = @mes";
            else
                cmd.CommandText = "select * from sumatori where sum_rab_mesec = @mes and sum_kod > 0 order by sum_kod";
            cmd.Parameters.AddWithValue("@mes", mes.Date);

            SqlDataReader rdr = cmd.ExecuteReader();
            List<Sumator> lstSum = new List<Sumator>();

            while (rdr.Read())
                lstSum.Add(new Sumator(rdr));

            // Closing the reader frees the connection, so a caller's connection can run further
            // commands.
            rdr.Close();
            if (conn == null)
                cmd.Connection.Close();

            return lstSum;
        }

        // Returns one entry per requested code. Codes found in the month map to loaded objects,
        // and the others map to blank objects that are not saved, with an empty name and an empty
        // pera list. An empty kodove returns at once without touching the database. A repeated
        // code in kodove yields one entry, but two rows with the same code in the month make Add
        // throw.
        public static Dictionary<int, Sumator> SumatoriVMesec(DateTime mes, SqlConnection conn, params int[] kodove)
        {
            Dictionary<int, Sumator> dictSum = new Dictionary<int, Sumator>();
            if (kodove.Length == 0)
                return dictSum;
            
            SqlCommand cmd = new SqlCommand();
            if (conn == null)
            {
                cmd.Connection = new SqlConnection(Global.strPredprConn);
                try { cmd.Connection.Open(); }
                catch (Exception exc)
                {
                    System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::SumatoriVMesec",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    return dictSum;
                }
            }
            else
                cmd.Connection = conn;

            // Builds the IN list, e.g. kodove {3, 7, 12} gives "3,7,12".
            string kodove_filtur = kodove[0].ToString();
            for (int i = 1; i < kodove.Length; i++)
                kodove_filtur += "," + kodove[i];

            cmd.CommandText = "select * from sumatori where sum_rab_mesec = @mes and sum_kod in (" + kodove_filtur + ")";
            cmd.Parameters.AddWithValue("@mes", mes.Date);
            SqlDataReader rdr = cmd.ExecuteReader();

            while (rdr.Read())
                dictSum.Add((int)rdr["sum_kod"], new Sumator(rdr));
            rdr.Close();

            if (conn == null)
                cmd.Connection.Close();

            // Runs after the reader loop, so codes found in the database keep their loaded
            // objects.
            for (int i = 0; i < kodove.Length; i++)
                if (!dictSum.ContainsKey(kodove[i]))
                    dictSum.Add(kodove[i], new Sumator(kodove[i], "", mes, 0, 0, new PeroCollection()));

            return dictSum;
        }

        // Inserts through sp_InsertSumator and keeps the id it returns; a positive sum_id sends
        // the call to ObnoviDB instead. With trans null it opens and closes its own connection.
        // Otherwise it runs on the transaction's connection and leaves it open. The pera are sent
        // as the text from clPera.ToString().
        public bool DobaviDB(SqlTransaction trans)
        {
            if (iSum_id > 0)
                return ObnoviDB(trans);

            SqlCommand cmd = new SqlCommand("sp_InsertSumator");
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@sum_id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@ime", sIme);
            cmd.Parameters.AddWithValue("@kod", iKod);
            cmd.Parameters.AddWithValue("@rab_mesec", dRabMesec);
            cmd.Parameters.AddWithValue("@pera_list", clPera.ToString());
            cmd.Parameters.AddWithValue("@t55", bT55);
            cmd.Parameters.AddWithValue("@flag", iFlag);

            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();

                cmd.ExecuteNonQuery();
                // Storing the new id makes later saves of this object go to ObnoviDB.
                iSum_id = (int)cmd.Parameters["@sum_id"].Value;
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::DobaviDB",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        // Deletes by sum_id. It returns false without running a query when sum_id is below 1, and
        // also when no row was deleted. sum_id keeps its value afterwards.
        public bool IztriiDB(SqlTransaction trans)
        {
            if (iSum_id < 1)
                return false;
            SqlCommand cmd = new SqlCommand("delete from sumatori where sum_id = " + iSum_id.ToString());
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                if (cmd.ExecuteNonQuery() < 1)
                    return false;
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::IztriiDB",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }

        // Runs two commands on the same connection and transaction: the row update, then
        // sp_ObnoviPeraSumator with the pera text. An object with sum_id below 1 is inserted
        // through DobaviDB instead.
        public bool ObnoviDB(SqlTransaction trans)
        {
            if (iSum_id < 1)
                return DobaviDB(trans);

            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            // The numbers are written into the text, e.g. kod 5, t55 0, flag 2 and id 41 give
            // "sum_kod = 5, ... sum_t55 = 0, sum_flag = 2 where sum_id = 41".
            cmd.CommandText = String.Format("update sumatori set sum_ime = @ime, sum_kod = {0}, " +
                "sum_rab_mesec = @mes, sum_t55 = {1}, sum_flag = {2} " +
                "where sum_id = {3}",
                iKod, bT55, iFlag, iSum_id);
            cmd.Parameters.AddWithValue("@mes", dRabMesec.Date);
            // The name and the month are sent as parameters; a null name is stored as an empty string.
            cmd.Parameters.AddWithValue("@ime", sIme ?? "");

            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();

                // The parameters are cleared because the procedure takes a different set;
                // switching CommandType makes the text run as a procedure name.
                cmd.Parameters.Clear();
                cmd.CommandText = "sp_ObnoviPeraSumator";
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.AddWithValue("@sum_id", iSum_id);
                cmd.Parameters.AddWithValue("@pera_list", clPera.ToString());
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::ObnoviDB",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            // Returns false when the catch block has shown an error, so callers can detect a
            // failed update from the result.
            return true;
        }

        // Moves this same object to the next month and inserts it as a new row, with its pera list
        // unchanged. sum_id is zeroed first so that DobaviDB inserts instead of updating.
        // AddMonths clamps the day, e.g. 31 January becomes 28 or 29 February. A failure throws
        // PrikliuchvaneException, so the method never returns false.
        public bool KopiraiSlMesec(SqlTransaction trans)
        {
            dRabMesec = dRabMesec.AddMonths(1);
            iSum_id = 0;
            if (!DobaviDB(trans))
                throw new PrikliuchvaneException("Грешка при прехвърлянето на суматорите!");
            return true;
        }

        // True only when one pero matches both the code and the nachislenie flag; the same code
        // with the other flag does not count.
        public bool SadarjaPero(int kodPero, bool nach)
        {
            for (int i = 0; i < clPera.Count; i++)
                if (this.clPera[i].kodPero == kodPero && this.clPera[i].nachislenie == nach)
                    return true;
            
            return false;
        }

        // True when any pero has nachislenie false; an empty collection gives false.
        public bool SadarjaUdrajki()
        {
            for (int i = 0; i < clPera.Count; i++)
                if (!this.clPera[i].nachislenie)
                    return true;

            return false;
        }

        // Counterpart of SadarjaUdrajki: true when any pero has nachislenie true.
        public bool SadarjaNachisleniq()
        {
            for (int i = 0; i < clPera.Count; i++)
                if (this.clPera[i].nachislenie)
                    return true;

            return false;
        }

        public bool SadarjaTipPero(TIP_PERO tip)
        {
            for (int i = 0; i < clPera.Count; i++)
                if (this.clPera[i].tipPero == tip)
                    return true;

            return false;
        }

        // Counts rows with a positive sum_t55 in every month, since the query has no month filter.
        // After an error it shows the message and returns 100.
        public static int broiT55()
        {
            SqlConnection cnPredpr = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select COUNT(sum_t55) from sumatori where sum_t55 > 0", cnPredpr);
            try
            {
                cnPredpr.Open();
                return int.Parse(cmd.ExecuteScalar().ToString());
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message, "Sumator::broiT55",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return 100;
            }
            finally
            {
                cnPredpr.Close();
            }
        }

        // Both outputs start at -1 and stay -1 when no row qualifies or an error occurs. A row
        // with sum_t55 equal to 1 sets T55SmrPens, and any other positive value sets T55SmrJiv.
        // The query covers all months, so with several such rows the last one read wins.
        public static void SumatoriT55(ref int T55SmrPens, ref int T55SmrJiv)
        {
            T55SmrPens = -1;
            T55SmrJiv = -1;
            SqlConnection cnPredpr = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("", cnPredpr);

            try
            {
                cmd.CommandText = "SELECT sum_kod, sum_t55 FROM sumatori WHERE sum_t55 > 0";
                if (cnPredpr.State != ConnectionState.Open) cnPredpr.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                // Returning here still runs the finally block, which closes the connection.
                if (!reader.HasRows) return;
                while (reader.Read())
                {
                    if (int.Parse(reader["sum_t55"].ToString()) == 1)
                        T55SmrPens = int.Parse(reader["sum_kod"].ToString());
                    else
                        T55SmrJiv = int.Parse(reader["sum_kod"].ToString());
                }
                reader.Close();
            }
            catch (Exception exc)
            {
                System.Windows.Forms.MessageBox.Show(exc.Message);
            }
            finally
            {
                cnPredpr.Close();
            }
        }

        #region IZaPoleta Members

        public string grupaIme
        {
            get { return "Суматори"; }
        }

        // A new array on every call. Its order gives the int indexer's positions: 0 is сума and 1
        // is дни.
        public string[] poleta
        {
            get
            {
                string[] arrPol = { "сума::5:15", "дни::3:3" };
                return arrPol;
            }
        }

        // tip is not used. Index 0 returns the sum for this code from csSchet, index 1 the days,
        // and any other index a boxed int 0.
        public object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0: //Сума
                        return csSchet.SumaSumator(null, iKod, true);
                    case 1: //Дни
                        return csSchet.DniSumator(iKod);
                    default:
                        return 0;
                }
            }
        }

        // Compares pole with the full strings from poleta, suffix included, so "сума::5:15"
        // matches but "сума" returns an empty string.
        public object this[string pole, TipDanni tip]
        {
            get
            {
                for (int i = 0; i < poleta.Length; i++)
                    if (pole == poleta[i])
                        return this[i, tip];
                return "";
            }
        }

        #endregion

        #region Clipboard.IPaste Members

        // sum refers to this same instance, so the object itself is renamed, given the code in
        // param and the current Global.rabMesec, and inserted as a new row. param must be a boxed
        // int, or the cast throws. If the insert fails it returns null, but the object has already
        // been changed.
        public object Paste(object param)
        {
            Sumator sum = this;
            sum.ime = "Копие на " + sum.ime;
            sum.kod = (int)param;
            sum.rabMesec = Global.rabMesec;
            sum.iSum_id = 0;
            if (!sum.DobaviDB(null))
                return null;
            return sum;
        }

        #endregion
    }
}
