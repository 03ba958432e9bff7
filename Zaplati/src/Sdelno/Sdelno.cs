/*
 * Loads, saves and deletes rows of sdelno_zarabotki (Zarabotka) and sdelno_brigadi (Brigada) in
 * SQL Server, along with a Brigada's member links in sdelno_brigadi_kadri and coefficient rows in
 * sdelno_brigada_koef. Each object keeps its row id: a value below 1 means not yet stored, and
 * DobaviDB and ObnoviDB each hand off to the other based on that id, so either call stores the
 * object. Most methods open their own connection from Global.strPredprConn and close it in
 * finally. Most report failures in a MessageBox and return false or an empty result;
 * KopiraiSlMesec throws instead and can join a caller's transaction. The static readers
 * ZarabotkiZaKadar and PopalniSpisak build lists for one working month.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using System.Data;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Sdelno
{
    /// <summary>
    /// One row of sdelno_zarabotki. Its amount is either a fixed sum or a count times the
    /// operation's razcenka, chosen by bit 0 of the flags.
    /// </summary>
    public class Zarabotka : OperaciiDB2
    {
        /// <summary>
        /// zar_id. It is 0 for a new default instance and -1 after a failed load or a copy; a
        /// positive value means the row is stored, so ObnoviDB updates it.
        /// </summary>
        private long iID;
        /// <summary>
        /// Supplies ID when saving and razcenka for smetnataSuma.
        /// </summary>
        private Operaciq csOperaciq;
        private int iKadID;
        private DateTime dRabMesec;
        private DateTime dDataOt;
        private decimal fBroi;
        private decimal fGotovaSuma;
        /// <summary>
        /// Bit field stored in a smallint column. Only bit 0 (tvardaSuma) is interpreted here; the
        /// setter of flagove replaces all bits at once.
        /// </summary>
        private uint iFlagove;
        /// <summary>
        /// A Porachka whose ID is above 0 is saved as porachka_id; otherwise the column is written
        /// as NULL.
        /// </summary>
        private Porachka csPorachka;

        /// <summary>
        /// New unsaved earning for the current working month, with both month and start date set to
        /// Global.rabMesec. Empty Operaciq and Porachka objects are created so that DobaviDB and
        /// ToString have objects to read.
        /// </summary>
        public Zarabotka()
        {
            dRabMesec = Global.rabMesec;
            dDataOt = Global.rabMesec;
            csOperaciq = new Operaciq();
            csPorachka = new Porachka();
        }

        /// <summary>
        /// Loads one row by zar_id. If no row matches or the query fails, iID becomes -1 and the
        /// other fields keep their defaults (csOperaciq and csPorachka stay null), so callers must
        /// check ID before using the object.
        /// </summary>
        public Zarabotka(long id)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText = string.Format("select zar_id, op_id, kad_id, zar_rab_mesec, zar_data_ot, zar_broi, zar_suma, zar_flagove, porachka_id from sdelno_zarabotki where zar_id = {0}", id);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                // Only the first matching row is used.
                if (rdr.Read())
                    ZarediDanni(rdr);
                else
                    iID = -1;
                rdr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Zarabotka(id)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iID = -1;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Used by ZarabotkiZaKadar. The reader must already be positioned on a row that has every
        /// column ZarediDanni reads.
        /// </summary>
        private Zarabotka(SqlDataReader rdr)
        {
            ZarediDanni(rdr);
        }

        /// <summary>
        /// Copies all values but sets iID to -1, so a later DobaviDB inserts a new row instead of
        /// overwriting the source row.
        /// </summary>
        public Zarabotka(Zarabotka zar)
        {
            iID = -1;
            csOperaciq = zar.operaciq;
            iKadID = zar.kadID;
            dRabMesec = zar.rabMesec;
            dDataOt = zar.dataOt;
            fBroi = zar.broi;
            fGotovaSuma = zar.gotovaSuma;
            iFlagove = zar.flagove;
            csPorachka = zar.porachka;
        }

        /// <summary>
        /// Reads columns by name, so the differing column orders of the two select statements do
        /// not matter. The unboxing casts need exact SQL types: zar_id bigint, op_id and kad_id
        /// int, counts and sums decimal, flags smallint; any other type throws
        /// InvalidCastException.
        /// </summary>
        private void ZarediDanni(SqlDataReader rdr)
        {
            iID = (long)rdr["zar_id"];
            // The operation is taken from the static Operaciq.operacii collection by op_id, not
            // queried again.
            csOperaciq = Operaciq.operacii[(int)rdr["op_id"]];
            iKadID = (int)rdr["kad_id"];
            dRabMesec = (DateTime)rdr["zar_rab_mesec"];
            dDataOt = (DateTime)rdr["zar_data_ot"];
            fBroi = (decimal)rdr["zar_broi"];
            fGotovaSuma = (decimal)rdr["zar_suma"];
            // The value is unboxed as short and then widened to uint, so a stored 1 becomes 1U and
            // bit 0 is set.
            iFlagove = (uint)(short)rdr["zar_flagove"];
            // A NULL porachka_id gives an empty Porachka instead of null, which keeps ToString and
            // the saves working.
            if (rdr["porachka_id"] != DBNull.Value)
                csPorachka = new Porachka((int)rdr["porachka_id"]);
            else
                csPorachka = new Porachka();
        }

        public long ID
        {
            get { return iID; }
        }

        public int kadID
        {
            get { return iKadID; }
            set { iKadID = value; }
        }

        public Operaciq operaciq
        {
            get { return csOperaciq; }
            set { csOperaciq = value; }
        }

        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }

        public DateTime dataOt
        {
            get { return dDataOt; }
            set { dDataOt = value; }
        }

        public decimal broi
        {
            get { return fBroi; }
            set { fBroi = value; }
        }

        public decimal gotovaSuma
        {
            get { return fGotovaSuma; }
            set { fGotovaSuma = value; }
        }

        /// <summary>
        /// Amount to pay. With tvardaSuma set, it is the fixed sum. Otherwise it is broi times
        /// razcenka, rounded to 2 places with halves away from zero. Example: 3 × 1.255 = 3.765,
        /// which becomes 3.77.
        /// </summary>
        public decimal smetnataSuma
        {
            get
            {

                if (tvardaSuma)
                    return Math.Round(fGotovaSuma, 2, MidpointRounding.AwayFromZero);
                else
                    return Math.Round(fBroi * csOperaciq.razcenka, 2, MidpointRounding.AwayFromZero);
            }
        }

        public uint flagove
        {
            get { return iFlagove; }
            set { iFlagove = value; }
        }

        /// <summary>
        /// Reads or changes only bit 0 of iFlagove and keeps the other bits. Example: flags 6 set
        /// to true become 7; flags 7 set to false become 6.
        /// </summary>
        public bool tvardaSuma
        {
            get
            {
                return (iFlagove & 1U) != 0;
            }
            set
            {
                uint mask = 1U;
                if (value == true)
                    iFlagove |= mask;
                else
                    iFlagove &= ~mask;
            }
        }

        public Porachka porachka
        {
            get { return csPorachka; }
            set { csPorachka = value; }
        }

        /// <summary>
        /// Text is the operation's operaciq, then " - ", then csPorachka.nomer. It relies on both
        /// objects being non-null.
        /// </summary>
        public override string ToString()
        {
            return csOperaciq.operaciq + " - " + csPorachka.nomer;
        }

        /// <summary>
        /// Inserts through sp_InsertZarabotka when iID is not positive; otherwise it delegates to
        /// ObnoviDB. Flags are passed as int, and porachka_id is passed as NULL when there is no
        /// linked Porachka.
        /// </summary>
        public bool DobaviDB()
        {
            if (iID > 0)
                return ObnoviDB();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "sp_InsertZarabotka";
            cmd.Parameters.Add("@id",SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@kad_id", iKadID);
            cmd.Parameters.AddWithValue("@op_id", csOperaciq.ID);
            cmd.Parameters.AddWithValue("@rab_mes", dRabMesec);
            cmd.Parameters.AddWithValue("@data_ot", dDataOt);
            cmd.Parameters.AddWithValue("@broi", fBroi);
            cmd.Parameters.AddWithValue("@suma", fGotovaSuma);
            cmd.Parameters.AddWithValue("@flagove", (int)iFlagove);
            cmd.Parameters.AddWithValue("@porachka_id", csPorachka.ID > 0 ? (object)csPorachka.ID : DBNull.Value);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                // The output parameter is declared SqlDbType.Int, so its value is unboxed as int
                // and then widened into the long iID.
                iID = (int)cmd.Parameters["@id"].Value;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Zarabotka::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes by iID without resetting it. It returns true even when no row matched, because
        /// the affected-row count is not checked.
        /// </summary>
        public bool IztriiDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("delete from sdelno_zarabotki where zar_id = " + iID.ToString(), conn);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Zarabotka::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Rewrites every editable column of row zar_id, falling back to DobaviDB when iID &lt; 1.
        /// The two methods cannot loop, because each checks the opposite condition. Dates are sent
        /// with .Date, which drops the time; DobaviDB sends the full values. It returns true even
        /// if no row was updated.
        /// </summary>
        public bool ObnoviDB()
        {
            if (iID < 1)
                return DobaviDB();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "update sdelno_zarabotki set op_id = @op_id, kad_id = @kad_id, zar_rab_mesec = @rab_mes, zar_broi = @broi, zar_suma = @suma, zar_flagove = @flagove, porachka_id = @porachka_id, zar_data_ot = @data_ot where zar_id = @id";
            cmd.Parameters.AddWithValue("@op_id", csOperaciq.ID);
            cmd.Parameters.AddWithValue("@kad_id", iKadID);
            cmd.Parameters.AddWithValue("@rab_mes", dRabMesec.Date);
            cmd.Parameters.AddWithValue("@broi", fBroi);
            cmd.Parameters.AddWithValue("@suma", fGotovaSuma);
            cmd.Parameters.AddWithValue("@flagove", (int)iFlagove);
            cmd.Parameters.AddWithValue("@porachka_id", csPorachka.ID > 0 ? (object)csPorachka.ID : DBNull.Value);
            cmd.Parameters.AddWithValue("@data_ot", dDataOt.Date);
            cmd.Parameters.AddWithValue("@id", iID);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Zarabotka::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Returns every row for one kad_id whose zar_rab_mesec equals rabMesec, ordered by
        /// zar_data_ot. The date literal is written as month-day-year. On error it shows a message
        /// and returns an empty list, which callers cannot tell apart from a month with no rows.
        /// </summary>
        public static List<Zarabotka> ZarabotkiZaKadar(int kad_id, DateTime rabMesec)
        {
            List<Zarabotka> list = new List<Zarabotka>();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select zar_id, kad_id, op_id, zar_rab_mesec, zar_data_ot, zar_broi, zar_suma, porachka_id, zar_flagove from sdelno_zarabotki " +
                "where kad_id = " + kad_id.ToString() + " and zar_rab_mesec = '" + rabMesec.ToString("MM-dd-yyyy") + "' order by zar_data_ot";
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    list.Add(new Zarabotka(rdr));
                }
                return list;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Zarabotka::ZarabotkiZaKadar", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                list.Clear();
                return list;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Same query on a caller-supplied connection, which must already be open. Exceptions are
        /// not caught here, so they reach the caller. The reader is closed before returning so the
        /// connection can run its next command.
        /// </summary>
        public static List<Zarabotka> ZarabotkiZaKadar(int kad_id, DateTime rabMesec, SqlConnection conn)
        {
            List<Zarabotka> list = new List<Zarabotka>();

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select zar_id, kad_id, op_id, zar_rab_mesec, zar_data_ot, zar_broi, zar_suma, porachka_id, zar_flagove from sdelno_zarabotki " +
                "where kad_id = " + kad_id.ToString() + " and zar_rab_mesec = '" + rabMesec.ToString("MM-dd-yyyy") + "' order by zar_data_ot";

            SqlDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                list.Add(new Zarabotka(rdr));
            }
            rdr.Close();
            return list;
        }

        /// <summary>
        /// Comparison for List.Sort that orders only by the day of month of dataOt. Month, year and
        /// time are ignored, so 31 January sorts after 5 February.
        /// </summary>
        static public int SortiranePoDen(Zarabotka x, Zarabotka y)
        {
            if (x.dataOt.Day < y.dataOt.Day)
                return -1;
            else if (x.dataOt.Day > y.dataOt.Day)
                return 1;
            else
                return 0;
        }
    }
    
    /// <summary>
    /// A row of sdelno_brigadi (name and working month) with its members from sdelno_brigadi_kadri,
    /// held in dicKadri. Equality and hash use iID only.
    /// </summary>
    public class Brigada : OperaciiDB2
    {
        private int iID;
        private DateTime dRabMesec;
        private string sBrigada;
        /// <summary>
        /// Keyed by kad_id. Adding a kad_id that is already present throws ArgumentException.
        /// </summary>
        private Dictionary<int, KadarPoRed> dicKadri;

        /// <summary>
        /// Unsaved brigade with iID 0 and the current working month.
        /// </summary>
        public Brigada()
        {
            sBrigada = "";
            dRabMesec = Global.rabMesec;
            dicKadri = new Dictionary<int, KadarPoRed>();
        }

        /// <summary>
        /// Reads name and month by brig_id, then loads members on the same open connection once the
        /// first reader is closed. If no row matches, the early return leaves iID 0 and sBrigada
        /// null, and finally still closes the connection.
        /// </summary>
        public Brigada(int id)
        {
            dicKadri = new Dictionary<int, KadarPoRed>();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select brig_brigada, brig_rab_mesec from sdelno_brigadi where brig_id = " + id.ToString(), conn);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (!rdr.Read()) return;

                iID = id;
                sBrigada = rdr[0].ToString();
                dRabMesec = (DateTime)rdr[1];
                rdr.Close();

                ZarediKadri(conn);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada(int)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Used by PopalniSpisak with one row of the left join. A NULL kad_id means a brigade with
        /// no members, which leaves the dictionary empty.
        /// </summary>
        private Brigada(SqlDataReader rdr)
        {
            dicKadri = new Dictionary<int, KadarPoRed>();
            iID = (int)rdr["brig_id"];
            sBrigada = rdr["brig_brigada"].ToString();
            dRabMesec = (DateTime)rdr["brig_rab_mesec"];
            if (rdr["kad_id"] != DBNull.Value)
                dicKadri.Add((int)rdr["kad_id"], new KadarPoRed((int)rdr["kad_id"], dRabMesec));
        }

        public int ID
        {
            get { return iID; }
        }

        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }

        public string brigada
        {
            get { return sBrigada; }
            set { sBrigada = value; }
        }

        public Dictionary<int, KadarPoRed> kadri
        {
            get { return dicKadri; }
            set { dicKadri = value; }
        }

        /// <summary>
        /// Adds members whose kad_id is found in Global.kadList, storing the KadarPoRed object from
        /// that list. Ids missing from the list are skipped without notice.
        /// </summary>
        private void ZarediKadri(SqlConnection conn)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select kad_id from sdelno_brigadi_kadri where brig_id = " + iID.ToString();
            SqlDataReader rdr = cmd.ExecuteReader();
            while (rdr.Read())
            {
                int idx = Global.kadList.IndexOf((int)rdr[0]);
                if (idx >= 0)
                    dicKadri.Add((int)rdr[0], Global.kadList[idx]);
            }
            rdr.Close();
        }

        /// <summary>
        /// Deletes the member link, then that kad_id's coefficient rows for every brp_id of this
        /// brigade in sdelno_brigadi_porachki. The local dictionary is updated after the first
        /// delete succeeds.
        /// </summary>
        public bool IztriiKadar(int kad_id)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("delete from sdelno_brigadi_kadri where brig_id = " + iID.ToString() + " and kad_id = " + kad_id.ToString(), conn);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                if (dicKadri.ContainsKey(kad_id)) dicKadri.Remove(kad_id);
                cmd.CommandText = string.Format("delete from sdelno_brigada_koef where brp_id in (select brp_id from sdelno_brigadi_porachki where brig_id = {0}) and kad_id = {1}",
                    iID, kad_id);
                cmd.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada::IztriiKadar", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Refuses a kad_id that is not in Global.kadList. It inserts the link with 0 in the third
        /// column, then one coefficient of 0 for each pair of this brigade's brp_id and each row of
        /// sdelno_koef_nom; for example, 2 brp_id × 3 koef rows gives 6 rows. The dictionary is
        /// updated only after both inserts succeed.
        /// </summary>
        public bool DobaviKadar(int kad_id)
        {
            int kadInd = Global.kadList.IndexOf(kad_id);
            if (kadInd < 0)
                return false;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("insert into sdelno_brigadi_kadri values (" + iID.ToString() + ", " + kad_id.ToString() + ", 0)", conn);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                cmd.CommandText = string.Format("insert into sdelno_brigada_koef (brp_id, kad_id, koef_id, koeficient) select brp_id, {0}, koef_id, {1} from sdelno_brigadi_porachki, sdelno_koef_nom where brig_id = {2}", kad_id, 0, iID);
                cmd.ExecuteNonQuery();
                dicKadri.Add(kad_id, Global.kadList[kadInd]);

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada::DobaviKadar", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Turns this object into next month's copy: month + 1 and a new id from sp_InsertBrigada,
        /// then one sdelno_brigadi_kadri row with 0 for each member key. The object is changed even
        /// if the call fails. With trans, it uses that transaction's connection and leaves it open;
        /// without trans, it opens and closes its own connection.
        /// </summary>
        public bool KopiraiSlMesec(SqlTransaction trans)
        {
            // AddMonths clamps to the last valid day; for example, 31 January becomes the last day
            // of February.
            dRabMesec = dRabMesec.AddMonths(1);
            iID = 0;

            SqlCommand cmd = new SqlCommand("sp_InsertBrigada");
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@rabMesec", dRabMesec);
            cmd.Parameters.AddWithValue("@brigada", sBrigada);
            try
            {
                // A transaction's connection is already open, so it is opened only when closed.
                if (cmd.Connection.State == ConnectionState.Closed) cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                iID = (int)cmd.Parameters["@id"].Value;

                Dictionary<int, KadarPoRed>.KeyCollection keys = dicKadri.Keys;
                IEnumerator<int> enItem = keys.GetEnumerator();
                // The same command is reused as plain text. Clearing the parameters keeps the
                // procedure's @id, @rabMesec and @brigada from being sent with the inserts.
                cmd.CommandType = CommandType.Text;
                cmd.Parameters.Clear();
                while (enItem.MoveNext())
                {
                    cmd.CommandText = string.Format("insert into sdelno_brigadi_kadri values({0}, {1}, {2})", iID, enItem.Current, 0);
                    cmd.ExecuteNonQuery();
                }
                return true;
            }
            catch (Exception ex)
            {
                // Throws instead of returning false, so a caller copying several brigades in one
                // transaction sees the failure and can stop.
                MessageBox.Show(ex.Message, "Brigada::KopiraiSlMesec(trans)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                throw new PrikliuchvaneException("Грешка при прехвърлянето на бригадите!");
            }
            finally
            {
                if (trans == null) cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Appends one Brigada per brig_id of month rabMes to spisak. The left join yields one row
        /// per member, and ordering by brig_id keeps each brigade's rows together. Example: rows
        /// (5,10), (5,11), (7,NULL) give brigade 5 with members 10 and 11, and brigade 7 with none.
        /// On error, the brigades added so far remain in the list.
        /// </summary>
        static public void PopalniSpisak(IList spisak, DateTime rabMes)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select sb.brig_id, brig_brigada, brig_rab_mesec, kad_id " +
                "from sdelno_brigadi sb left outer join sdelno_brigadi_kadri sbk on sb.brig_id = sbk.brig_id " +
                "where brig_rab_mesec = '" + rabMes.ToString("MM-dd-yyyy") + "' order by sb.brig_id";

            try
            {
                conn.Open();
                int lastID = -1;
                // Placeholder only; the first row always replaces it, because lastID starts at -1.
                Brigada b = new Brigada();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    // -1 stands for a NULL kad_id, which only the first row of a brigade can have,
                    // since a join row without a member exists only when there are no members.
                    int kadID = rdr[3] != DBNull.Value ? (int)rdr[3] : -1;
                    if (lastID < 0 || ((int)rdr[0] != lastID))
                    {
                        b = new Brigada(rdr);
                        spisak.Add(b);
                    }
                    else
                        b.dicKadri.Add(kadID, new KadarPoRed(kadID, rabMes));
                    lastID = (int)rdr[0];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada::PopalniSpisak(IList, DateTime)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Same grouping, but the query and every KadarPoRed use strConn instead of
        /// Global.strPredprConn.
        /// </summary>
        static public void PopalniSpisak(IList spisak, DateTime rabMes, string strConn)
        {
            SqlConnection conn = new SqlConnection(strConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select sb.brig_id, brig_brigada, brig_rab_mesec, kad_id " +
                "from sdelno_brigadi sb left outer join sdelno_brigadi_kadri sbk on sb.brig_id = sbk.brig_id " +
                "where brig_rab_mesec = '" + rabMes.ToString("MM-dd-yyyy") + "' order by sb.brig_id";

            try
            {
                conn.Open();
                int lastID = -1;
                Brigada b = new Brigada();
                SqlDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    int kadID = rdr[3] != DBNull.Value ? (int)rdr[3] : -1;
                    if (lastID < 0 || ((int)rdr[0] != lastID))
                    {
                        b = new Brigada(rdr);
                        if (kadID >= 0)
                            b.dicKadri[kadID] = new KadarPoRed(kadID, rabMes, strConn);
                        spisak.Add(b);
                    }
                    else
                        b.dicKadri.Add(kadID, new KadarPoRed(kadID, rabMes, strConn));
                    lastID = (int)rdr[0];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada::PopalniSpisak(IList, DateTime, SqlConnection)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Stores only name and month through sp_InsertBrigada; members are written separately by
        /// DobaviKadar and IztriiKadar. Delegates to ObnoviDB once iID is positive.
        /// </summary>
        public bool DobaviDB()
        {
            if (iID > 0)
                return ObnoviDB();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "sp_InsertBrigada";
            cmd.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@rabMesec", dRabMesec);
            cmd.Parameters.AddWithValue("@brigada", sBrigada);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                iID = (int)cmd.Parameters["@id"].Value;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Deletes only the sdelno_brigadi row by iID and leaves iID and dicKadri unchanged.
        /// </summary>
        public bool IztriiDB()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("delete from sdelno_brigadi where brig_id = " + iID.ToString(), conn);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Updates name (null saved as an empty string) and the date part of the month; member
        /// links are untouched. Falls back to DobaviDB when iID ≤ 0.
        /// </summary>
        public bool ObnoviDB()
        {
            if (iID <= 0)
                return DobaviDB();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "update sdelno_brigadi set brig_rab_mesec = @rabMesec, brig_brigada = @brigada where brig_id = @id";
            cmd.Parameters.AddWithValue("@rabMesec", dRabMesec.Date);
            cmd.Parameters.AddWithValue("@brigada", sBrigada ?? "");
            cmd.Parameters.AddWithValue("@id", iID);
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Brigada::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        public override string ToString()
        {
            return sBrigada;
        }

        /// <summary>
        /// Two brigades are equal when their iID values match, so any two unsaved instances (iID 0)
        /// count as equal. The hash changes when DobaviDB or KopiraiSlMesec assigns a new iID, so
        /// an instance should not sit in a hash-based collection while that happens.
        /// </summary>
        public override bool Equals(object obj)
        {
            Brigada b = obj as Brigada;
            return b != null && b.iID == this.iID;
        }

        public override int GetHashCode()
        {
            return iID;
        }
    }
}
