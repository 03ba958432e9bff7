/*
 * Describes where a value comes from and how to read it. PoleIztochnik names a source (a class
 * name, an id within that class, a field index, a data type and a year), stores that description
 * in the pole_iztochnik table, and through Stoinost fetches the actual value from a
 * KadarCollection for a given date by dispatching on the class name. Oid holds rows of the oid
 * table, keyed by code and change date and carrying a name. Its constructors look up the latest
 * row on or before a date, and OidPrezMesec gathers the codes that matter for one month. Every DB
 * method opens its own connection only when no transaction is passed and closes it only in that
 * case. Errors are shown in a MessageBox and reported through a false result or a kod/piID of -1.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data;
using System.Text;
using System.Linq;
using System.Windows.Forms;

using Zaplati.ZPLichenSastav;
using Zaplati.ZPClasses;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// A persisted description of one value source. piID is 0 until the row is found or inserted by
    /// DobaviDB; Stoinost returns "" for any source without a positive piID.
    /// </summary>
    [Serializable]
    public class PoleIztochnik : OperaciiDB
    {
        /// <summary>
        /// Row key in pole_iztochnik: 0 means not yet stored, -1 means loading by id failed.
        /// </summary>
        private long iPiID;
        private string sKlas;
        private long iKlasID;
        /// <summary>
        /// Index passed to the source's [index, type] indexer; for LSPlatenOtpusk the value 0 means
        /// "return the year itself".
        /// </summary>
        private int iPoleIndex;
        private TipDanni enTip;
        private string sPoleText;
        private int iPoGodina;
        /// <summary>
        /// Only built when the class name is "LSNomenklatura", with klasID cast to int as its id;
        /// null otherwise.
        /// </summary>
        private LSNomenklatura csLSNom;
        /// <summary>
        /// 0 means unset; the shirina getter then reports 20.
        /// </summary>
        private int iShirina;

        public PoleIztochnik()
        {
            sKlas = "";
            iPiID = 0;
            iKlasID = 0;
            iPoleIndex = 0;
            iPoGodina = 0;
        }

        /// <summary>
        /// Builds an unsaved source (piID stays 0), so a later DobaviDB either finds a matching row
        /// or inserts one.
        /// </summary>
        public PoleIztochnik(string Klas, long KlasId, int PoleIx, TipDanni danni, int Godina)
        {
            sKlas = Klas;
            iKlasID = KlasId;
            iPoleIndex = PoleIx;
            enTip = danni;
            iPoGodina = Godina;
            if (Klas == "LSNomenklatura")
            {
                csLSNom = new LSNomenklatura((int)KlasId);
            }
        }

        /// <summary>
        /// Same as the typed constructor, but the type arrives as the name of a TipDanni value.
        /// Only values 0 to 8 are compared, and if no name matches the type stays текст.
        /// </summary>
        public PoleIztochnik(string Klas, long KlasId, int PoleIx, string danni, int Godina)
        {
            sKlas = Klas;
            iKlasID = KlasId;
            iPoleIndex = PoleIx;
            enTip = TipDanni.текст;
            iPoGodina = Godina;
            // Each of the first nine enum values is cast and compared by its ToString name, so
            // only an exact name match changes enTip; for duplicate matches the last one would
            // win.
            for (int i = 0; i < 9; i++)
            {
                if (((TipDanni)i).ToString() == danni)
                {
                    enTip = (TipDanni)i;
                }
            }
            if (Klas == "LSNomenklatura")
            {
                csLSNom = new LSNomenklatura((int)KlasId);
            }
        }

        /// <summary>
        /// Loads a row over a connection the caller has already opened and still owns. Nothing here
        /// catches errors, so an exception, including an InvalidCastException from a NULL column in
        /// the casts below, reaches the caller. If no row is found, piID is 0 and klas is "".
        /// </summary>
        public PoleIztochnik(long id, SqlConnection conn)
        {
            SqlCommand comm = new SqlCommand("select * from pole_iztochnik where pi_id = " + id.ToString(), conn);
            
            SqlDataReader myReader = comm.ExecuteReader();

            if (myReader.Read())
            {
                sKlas = myReader["pi_klas"].ToString();
                // The direct casts require pi_id and pi_klas_id to come back as bigint (long) and
                // the other numeric columns as int.
                iPiID = (long)myReader["pi_id"];
                iKlasID = (long)myReader["pi_klas_id"];
                iPoleIndex = (int)myReader["pi_index"];
                iPoGodina = (int)myReader["pi_pogodina"];
                enTip = (TipDanni)(int)myReader["pi_tip"];
                iShirina = (int)myReader["pi_shirina"];
                if (sKlas == "LSNomenklatura")
                {
                    csLSNom = new LSNomenklatura((int)iKlasID);
                }
            }
            else
            {
                iPiID = 0;
                sKlas = "";
            }
            // The reader is closed so the caller's connection can run another command; on an
            // exception it is not reached.
            myReader.Close();
        }

        /// <summary>
        /// Same load as the connection overload, but it opens and closes its own connection from
        /// strPredprConn. Any failure shows a message and leaves piID at -1, which is how callers
        /// can tell an error apart from a missing row (0).
        /// </summary>
        public PoleIztochnik(long id)
        {
            SqlConnection myConnection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select * from pole_iztochnik where pi_id = " + id.ToString(), myConnection);

            try
            {
                myConnection.Open();
                SqlDataReader myReader = comm.ExecuteReader();

                if (myReader.Read())
                {
                    sKlas = myReader["pi_klas"].ToString();
                    iPiID = (long)myReader["pi_id"];
                    iKlasID = (long)myReader["pi_klas_id"];
                    iPoleIndex = (int)myReader["pi_index"];
                    iPoGodina = (int)myReader["pi_pogodina"];
                    enTip = (TipDanni)(int)myReader["pi_tip"];
                    iShirina = (int)myReader["pi_shirina"];
                    if (sKlas == "LSNomenklatura")
                    {
                        csLSNom = new LSNomenklatura((int)iKlasID);
                    }
                }
                else
                {
                    iPiID = 0;
                    sKlas = "";
                }
                myReader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PoleIztochnik", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iPiID = -1;
                sKlas = "";
            }
            finally
            {
                myConnection.Close();
            }
        }

        public string klas
        {
            get 
            {
                return sKlas;
            }
        }

        public long piID
        {
            get
            {
                return iPiID;
            }
        }

        public long klasID
        {
            get
            {
                return iKlasID;
            }
        }

        public int poleIx
        {
            get
            {
                return iPoleIndex;
            }
        }

        /// <summary>
        /// Free text that no constructor here sets and that the DB methods do not read or write.
        /// </summary>
        public string poleText
        {
            get
            {
                return sPoleText;
            }
            set
            {
                sPoleText = value;
            }
        }

        public TipDanni tip
        {
            get
            {
                return enTip;
            }
            set
            {
                enTip = value;
            }
        }

        public int poGodina
        {
            get
            {
                return iPoGodina;
            }
            set
            {
                iPoGodina = value;
            }
        }
        /// <summary>
        /// Set by the constructors only for LSNomenklatura sources; the setter lets callers replace
        /// it without touching klasID.
        /// </summary>
        public LSNomenklatura nomenklatura
        {
            get
            {
                return csLSNom;
            }
            set
            {
                csLSNom = value;
            }
        }
        /// <summary>
        /// Resolves the class name by reflection, trying "Zaplati.&lt;klas&gt;" first and then
        /// "Zaplati.ZPClasses.&lt;klas&gt;", and returns "" if neither resolves. The resolved type
        /// is expected to carry ImeGrupaAttribute, because the first attribute found is read
        /// directly.
        /// </summary>
        public string grupa
        {
            get
            {
                Type tip = Type.GetType("Zaplati." + sKlas);
                if (tip == null)
                {
                    tip = Type.GetType("Zaplati.ZPClasses." + sKlas);
                    if (tip == null)
                        return "";
                }
                
                object[] ob = tip.GetCustomAttributes(typeof(ImeGrupaAttribute), false);                
                                
                ImeGrupaAttribute atribut = ob[0] as ImeGrupaAttribute;                
                
                return atribut.grupa;
            }
        }

        /// <summary>
        /// Stored 0 is shown as 20, but DobaviDB and ObnoviDB write the raw field, so 0 is what
        /// reaches the table.
        /// </summary>
        public int shirina
        {
            get
            {
                if (iShirina == 0)
                    return 20;
                return iShirina;
            }
            set
            {
                iShirina = value;
            }
        }

        /// <summary>
        /// Returns the value of this source for one date. Kadar, StariSumiRed, LSPlatenOtpusk and
        /// LS_pole each go to their own helper. Schetovodna and Sumator return either one month's
        /// value or, on the last day of a month, the total over all kc.schet entries. Any other
        /// class name is resolved by reflection and read as a Pero if it derives from Pero;
        /// otherwise "" is returned.
        /// </summary>
        public object Stoinost(KadarCollection kc, DateTime data)
        {
            if (iPiID <= 0 || sKlas == "" || iPoleIndex < 0)
                return "";

            switch (sKlas)
            {
                case "Kadar":
                    return KadarPole(kc, data);
                case "Schetovodna":
                    // The last day of the month selects the total. For example, day 30 of a 30-day
                    // month equals DaysInMonth, so every entry from kc.schet[0] onward is combined
                    // with SborPoleta using enTip. Day 29 instead reads only kc.schet[data]. The
                    // total branch needs at least one entry in kc.schet.
                    if (data.Day == DateTime.DaysInMonth(data.Year, data.Month))
                    {
                        object sbor = SchetovodnaPole(kc.schet[0]);
                        for (int i = 1; i < kc.schet.Count; i++)
                        {
                            sbor = TipDanniServiz.SborPoleta(sbor, SchetovodnaPole(kc.schet[i]), enTip);
                        }
                        return sbor;
                    }
                    else
                    {
                        return SchetovodnaPole(kc.schet[data]);
                    }
                case "Sumator":
                    // Same rule as Schetovodna, but each entry is read through a fresh Sumator
                    // built for that entry's working month.
                    if (data.Day == DateTime.DaysInMonth(data.Year, data.Month))
                    {
                        object sbor = SumatorPole(kc.schet[0]);
                        for (int i = 1; i < kc.schet.Count; i++)
                        {
                            sbor = TipDanniServiz.SborPoleta(sbor, SumatorPole(kc.schet[i]), enTip);
                        }
                        return sbor;
                    }
                    else
                    {
                        return SumatorPole(kc.schet[data]);
                    }
                case "StariSumiRed":
                    // stariSumi is indexed by year and then by a zero-based month, hence Month - 1
                    // (month 1 reads slot 0).
                    return StariSumiPole(kc.stariSumi[data.Year][data.Month - 1]);
                case "LSPlatenOtpusk":
                    return PlatenOtpuskPole(kc);
                case "LS_pole":
                    return LSPole(kc, data);
            }
            // Fallback for pay component classes: only names that resolve in Zaplati.ZPClasses and
            // derive from Pero are read from that date's schet entry.
            Type tip = Type.GetType("Zaplati.ZPClasses." + sKlas);
            if (tip != null && tip.IsSubclassOf(typeof(Pero)))
                return PeroPole(kc.schet[data]);
            return "";
        }

        /// <summary>
        /// Finds the first change point in promeni that is later than data and returns the stored
        /// value at that same position. For example, with promeni = [P0, P1] and data between P0
        /// and P1, i = 1 gives stoinosti[1]. A date before P0 gives slot 0, and a date after every
        /// point leaves ix at 0, so it also gives slot 0.
        /// </summary>
        private object LSPole(KadarCollection kc, DateTime data)
        {
            int ix = 0;
            for (int i = 0; i < kc.LS[iPoleIndex].promeni.Length; i++)
            {
                if (data < kc.LS[iPoleIndex].promeni[i])
                {
                    ix = i;
                    break;
                }
            }
            return kc.LS[iPoleIndex].stoinosti[ix];
        }

        /// <summary>
        /// Index 0 returns the configured year without touching kc. Any other index builds an
        /// LSPlatenOtpusk for kc and that year and reads it by index and type.
        /// </summary>
        private object PlatenOtpuskPole(KadarCollection kc)
        {
            if (iPoleIndex == 0)
                return iPoGodina;
            return new LSPlatenOtpusk(kc, iPoGodina)[iPoleIndex, enTip];
        }
        private object StariSumiPole(StariSumiRed stariSumiRed)
        {
            return stariSumiRed[iPoleIndex, enTip];
        }

        private object SchetovodnaPole(Schetovodna schetovodna)
        {
            return schetovodna[iPoleIndex, enTip];
        }

        /// <summary>
        /// A new Sumator is built for each call, using klasID and the entry's rabMesec. schet is
        /// assigned before indexing so the totals come from the passed entry and not from one the
        /// Sumator would find by itself.
        /// </summary>
        private object SumatorPole(Schetovodna schetovodna)
        {
            Sumator sum = new Sumator((int)iKlasID, true, schetovodna.rabMesec);
            sum.schet = schetovodna;

            return sum[iPoleIndex, enTip];
        }

        /// <summary>
        /// A Pero is built from klasID only to learn its kodPero and nachislenie flag. The matching
        /// item is then looked up in the entry's pera and, failing that, in its otsastviq. If
        /// neither holds it, an empty value of the right shape is returned, so callers that sum or
        /// format results get a usable value.
        /// </summary>
        private object PeroPole(Schetovodna schetovadna)
        {
            Pero per = new Pero((int)iKlasID);

            int kodPero = per.kodPero;
            bool nach = per.nachislenie;

            // pera and otsastviq are both indexed by code plus the nachislenie flag, so a code
            // used as both an accrual and a deduction resolves to separate items.
            per = schetovadna.pera[kodPero, nach];
            if (per != null)
                return per[iPoleIndex, enTip];

            per = schetovadna.otsastviq[kodPero, nach];
            if (per != null)
                return per[iPoleIndex, enTip];

            switch (enTip)
            {
                case TipDanni.маска:
                    return "";
                case TipDanni.текст:
                    return "-";
                case TipDanni.стаж:
                    return "00г00м00д";
                case TipDanni.дата:
                    return new DateTime();
                default:
                    return 0;
            }
        }

        /// <summary>
        /// kc[data] picks the personnel record in effect on that date, which is then read by index
        /// and type.
        /// </summary>
        private object KadarPole(KadarCollection kc, DateTime data)
        {
            return kc[data][iPoleIndex, enTip];
        }

        /// <summary>
        /// Returns the text form of the source object for some display group names: a Sumator for
        /// the given working month, or a Pero for the three Pero groups. Any other group gives "".
        /// </summary>
        public string Danni(string grupa, DateTime rabMesec)
        {
            string sRez = "";
            switch (grupa)
            {
                case "Суматори":
                    Sumator sum = new Sumator((int)iKlasID, true, rabMesec);
                    sRez = sum.ToString();
                    break;
                case "Начисления":
                case "Удръжки":
                case "Отсъствия":
                    Pero per = new Pero((int)iKlasID);
                    sRez = per.ToString();
                    break;
            }
            return sRez;
        }

        /// <summary>
        /// Stores the source. With a positive piID it updates instead. Otherwise it first looks for
        /// a row with the same class, id, index, year and type and reuses that row's key, so
        /// identical sources share one row and the stored width is left as it was. Only when no row
        /// matches does it call sp_InsertPoleIztochnik and take the new key from its output
        /// parameter.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            if (iPiID > 0)
                return ObnoviDB(trans);

            SqlCommand myCommand = new SqlCommand();
            // Without a transaction the command gets its own connection, which is opened below and
            // closed in finally. With a transaction it borrows trans.Connection and leaves it open
            // for the caller.
            if (trans == null)
                myCommand.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                myCommand.Connection = trans.Connection;
            myCommand.Transaction = trans;
            myCommand.CommandText = string.Format("select pi_id from pole_iztochnik where pi_klas = @klas and pi_klas_id = {0} and pi_index = {1} and pi_pogodina = {2} and pi_tip = {3}", iKlasID, iPoleIndex, iPoGodina, (int)enTip);
            // The class name goes in as a parameter, with null sent as ""; the numeric fields are
            // formatted into the text.
            myCommand.Parameters.AddWithValue("@klas", sKlas ?? "");
            
            try
            {
                if (myCommand.Connection.State == ConnectionState.Closed)
                    myCommand.Connection.Open();

                object temp = myCommand.ExecuteScalar();

                if (temp != null)
                {
                    iPiID = long.Parse(temp.ToString());
                    return true;
                }

                // The same command is reused for the insert, so the lookup's @klas must be cleared
                // before the procedure's parameters, including a new @klas, are added.
                myCommand.Parameters.Clear();
                myCommand.CommandText = "sp_InsertPoleIztochnik";
                myCommand.CommandType = CommandType.StoredProcedure;

                myCommand.Parameters.Add("@id", SqlDbType.BigInt).Direction = ParameterDirection.Output;
                myCommand.Parameters.AddWithValue("@klas", sKlas);
                myCommand.Parameters.AddWithValue("@klas_id", iKlasID);
                myCommand.Parameters.AddWithValue("@ix", iPoleIndex);
                myCommand.Parameters.AddWithValue("@godina", iPoGodina);
                myCommand.Parameters.AddWithValue("@tip", (int)enTip);
                myCommand.Parameters.AddWithValue("@shirina", iShirina);

                myCommand.ExecuteNonQuery();

                // The procedure's @id output is declared BigInt, which comes back as a long and
                // matches the cast.
                iPiID = (long)myCommand.Parameters["@id"].Value;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PoleIztochnik::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    myCommand.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Deletes the row by key. It returns false without touching the DB when piID is below 1.
        /// piID keeps its value after the delete.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            if (iPiID < 1)
                return false;

            SqlCommand myCommand = new SqlCommand("delete from pole_iztochnik where pi_id = " + iPiID.ToString());
            if (trans == null)
                myCommand.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                myCommand.Connection = trans.Connection;
            myCommand.Transaction = trans;

            try
            {
                if (myCommand.Connection.State == ConnectionState.Closed)
                    myCommand.Connection.Open();

                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PoleIztochnik::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    myCommand.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Writes all stored fields to the row with this piID, or inserts through DobaviDB when
        /// piID is below 1. The two methods never loop: DobaviDB calls back here only when piID is
        /// above 0, and this method calls DobaviDB only when it is below 1.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            if (iPiID < 1)
                    return DobaviDB(trans);

            SqlCommand myCommand = new SqlCommand();
            if (trans == null)
                myCommand.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
                myCommand.Connection = trans.Connection;
            myCommand.Transaction = trans;
            myCommand.CommandText = string.Format("update pole_iztochnik set pi_klas = @klas, pi_klas_id = {0}, pi_index = {1}, pi_pogodina = {2}, pi_tip = {3}, pi_shirina = {4} where pi_id = {5}",
                iKlasID, iPoleIndex, iPoGodina, (int)enTip, iShirina, iPiID);
            myCommand.Parameters.AddWithValue("@klas", sKlas ?? "");

            try
            {
                if (myCommand.Connection.State == ConnectionState.Closed)
                    myCommand.Connection.Open();

                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "PoleIztochnik::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    myCommand.Connection.Close();
            }
            return true;
        }
    }

    /// <summary>
    /// One dated name of a code. The oid table keeps a row per code and change date, so the same
    /// code can carry different names over time.
    /// </summary>
    public class Oid : OperaciiDB
    {
        private int iKod;
        private DateTime dData_promqna;
        private string sIme;

        public Oid(int Kod, DateTime Data, string Ime)
        {
            iKod = Kod;
            dData_promqna = Data;
            sIme = Ime;
        }

        /// <summary>
        /// Loads the latest row of any code whose change date is on or before data. If there are no
        /// such rows, the fields keep their defaults (kod 0, ime null). On error kod is -1.
        /// </summary>
        public Oid(DateTime data)
        {
            SqlConnection myConnection = new SqlConnection(ZPGlobal.Global.strPredprConn);

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConnection;

            myCommand.CommandText = "select oid_kod, oid_ime, oid_data_promqna from oid where oid_data_promqna <= '" + 
                                    data.ToString("MM-dd-yyyy") + "' order by oid_data_promqna desc";
            try
            {
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                // Returning here still runs finally, which closes the connection.
                if (!myReader.HasRows)
                    return;
                myReader.Read();
                iKod = myReader.GetInt32(0);
                sIme = myReader.GetString(1);
                dData_promqna = myReader.GetDateTime(2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Oid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iKod = -1;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Loads the name valid on data for one code: the row with the latest change date on or
        /// before data. Unlike the date-only constructor, a miss sets kod to -1, the same as an
        /// error.
        /// </summary>
        public Oid(int Kod, DateTime data)
        {
            iKod = Kod;
            SqlConnection myConnection = new SqlConnection(ZPGlobal.Global.strPredprConn);

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConnection;

            myCommand.CommandText = "select oid_data_promqna, oid_ime from oid where oid_kod= " + iKod.ToString() + " and oid_data_promqna <= '" + data.ToString("MM-dd-yyyy") + "' order by oid_data_promqna desc";
            try
            {
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (!myReader.HasRows)
                {
                    iKod = -1;
                    return;
                }
                myReader.Read();
                dData_promqna = myReader.GetDateTime(0);
                sIme = myReader.GetString(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Oid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iKod = -1;
            }
            finally
            {
                myConnection.Close();
            }
        }

        /// <summary>
        /// Looks a code up by its exact name. The query has no ORDER BY, so if several rows share
        /// the name, the one read is whichever the server returns first. A miss leaves kod at 0,
        /// and an error sets it to -1.
        /// </summary>
        public Oid(string Ime)
        {
            sIme = Ime;
            SqlConnection myConnection = new SqlConnection(ZPGlobal.Global.strPredprConn);

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConnection;

            myCommand.CommandText = "select oid_kod, oid_data_promqna from oid where oid_ime= @ime";
            myCommand.Parameters.AddWithValue("@ime", sIme ?? "");
            try
            {
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                if (!myReader.HasRows)
                {
                    return;
                }
                myReader.Read();
                iKod = myReader.GetInt32(0);
                dData_promqna = myReader.GetDateTime(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Oid", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iKod = -1;
            }
            finally
            {
                myConnection.Close();
            }
        }

        public int kod
        {
            get
            {
                return iKod;
            }
            set
            {
                iKod = value;
            }
        }

        public DateTime data_promqna
        {
            get
            {
                return dData_promqna;
            }
            set
            {
                dData_promqna = value;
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

        /// <summary>
        /// Collects the codes relevant to the month of mes in three steps. First, distinct codes
        /// with a change date from the 1st to the last day of that month. Second, only if there
        /// were none, the code of the latest row dated before the 1st. Third, distinct positive
        /// k_oid values from kadri rows dated exactly the 1st, added only if not already listed.
        /// For example, no changes in the month, a latest earlier code of 3, and kadri codes 3 and
        /// 5 give [3, 5].
        /// </summary>
        public static int[] OidPrezMesec(DateTime mes)
        {
            List<int> arOid = new List<int>();
            SqlConnection myConnection = new SqlConnection(ZPGlobal.Global.strPredprConn);

            SqlCommand myCommand = new SqlCommand();
            myCommand.Connection = myConnection;

            myCommand.CommandText = string.Format("select distinct oid_kod from oid where oid_data_promqna between '{0}' and '{1}'",
                new DateTime(mes.Year, mes.Month, 1).ToString("MM-dd-yyyy"), new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)).ToString("MM-dd-yyyy"));
            try
            {
                myConnection.Open();
                SqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    arOid.Add((int)myReader[0]);
                }
                // The first reader has to be closed before ExecuteScalar and the next
                // ExecuteReader can run on the same connection.
                myReader.Close();
                if (arOid.Count == 0)
                {
                    myCommand.CommandText = "select oid_kod from oid where oid_data_promqna < '" + new DateTime(mes.Year, mes.Month, 1).ToString("MM-dd-yyyy") + "' order by oid_data_promqna desc";
                    object o = myCommand.ExecuteScalar();
                    if (o != null)
                    {
                        if (!arOid.Contains(int.Parse(o.ToString())))
                            arOid.Add(int.Parse(o.ToString()));
                    }
                }

                myCommand.CommandText = "select distinct k_oid from kadri where k_data_promqna = '" + new DateTime(mes.Year, mes.Month, 1).ToString("MM-dd-yyyy") + "' and k_oid > 0";
                myReader = myCommand.ExecuteReader(); 
                while (myReader.Read())
                {
                    if (!arOid.Contains((int)myReader[0]))
                        arOid.Add((int)myReader[0]); 
                }
            }
            catch (Exception ex)
            {
                // On error the codes gathered before the failure are still returned.
                MessageBox.Show(ex.Message, "Oid::OidPrezMesec", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                myConnection.Close();
            }

            return arOid.ToArray();
        }

        /// <summary>
        /// Inserts a new row with no check for an existing one. The VALUES list is positional, so
        /// it relies on the table's column order being code, change date, name.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand myCommand = new SqlCommand();
            if (trans == null)
                myCommand.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
            {
                myCommand.Transaction = trans;
                myCommand.Connection = trans.Connection;
            }
            myCommand.CommandText = string.Format("insert into oid values({0}, '{1}', @ime)", iKod, dData_promqna.ToString("MM-dd-yyyy"));
            myCommand.Parameters.AddWithValue("@ime", sIme ?? "");
            
            try
            {
                if (myCommand.Connection.State == ConnectionState.Closed)
                    myCommand.Connection.Open();

                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Oid::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    myCommand.Connection.Close();
            }

            return true;
        }

        /// <summary>
        /// Renames the entry with this code and change date.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand myCommand = new SqlCommand();
            if (trans == null)
                myCommand.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
            {
                myCommand.Transaction = trans;
                myCommand.Connection = trans.Connection;
            }
            // Only the name changes. Code and change date pick the row, so after changing kod or
            // data_promqna this targets a different row, or none, without reporting an error.
            myCommand.CommandText = "update oid set oid_ime = @ime where oid_kod = @kod and oid_data_promqna = @data";
            myCommand.Parameters.AddWithValue("@ime", sIme ?? "");
            myCommand.Parameters.AddWithValue("@kod", iKod);
            myCommand.Parameters.AddWithValue("@data", dData_promqna);

            try
            {
                if (myCommand.Connection.State == ConnectionState.Closed)
                    myCommand.Connection.Open();

                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Oid::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    myCommand.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Deletes only the row that matches code, change date and name together. If ime was
        /// changed after loading, no row matches, and the method still returns true because the
        /// affected row count is not checked.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand myCommand = new SqlCommand();
            if (trans == null)
                myCommand.Connection = new SqlConnection(ZPGlobal.Global.strPredprConn);
            else
            {
                myCommand.Transaction = trans;
                myCommand.Connection = trans.Connection;
            }
            myCommand.CommandText = string.Format("delete from oid where oid_kod = {0} and oid_data_promqna = '{1}' and oid_ime = @ime",
                iKod, dData_promqna.ToString("MM-dd-yyyy"));
            myCommand.Parameters.AddWithValue("@ime", sIme ?? "");

            try
            {
                if (myCommand.Connection.State == ConnectionState.Closed)
                    myCommand.Connection.Open();

                myCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Oid::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    myCommand.Connection.Close();
            }
            return true;
        }
    }
}
