/*
 * Holds one employee's personnel data for one working month and derives worked, working and
 * absence day counts and seniority from it. Zaredi reads the month's kadri rows and notes, builds
 * one Kadar per change date, and falls back to a single empty record and a default graph when
 * there are none. The accounting, old-sums and LS collections load lazily on first access, and
 * RefreshKadarCollection drops them before reloading. Every day count parses the per-day string
 * through DniMasiv and BroiDni, and absence types are resolved through a static code-to-type cache
 * that is filled once from pera. Writes go through Komanda, which either joins the caller's
 * transaction or opens and closes its own connection, and static helpers read single values from
 * the record in force on a date.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Кадровата информация на един служител за един работен месец: записите Kadar от таблица kadri
    /// с дата на промяна в месеца (подредени по дата) и общите за месеца данни - стажове, пълен
    /// работен ден, график, отработени дни (k_otrd), бележки, периоди на назначаване/уволнение и
    /// свързаните счетоводна информация, стари суми и личен състав.
    /// <para>Отработените дни са низ с по един запис за ден, завършващ с ';': незадължително 'x'
    /// (не е назначен), вид на деня по графика ('*' и '$' - работен, '-' - почивен, '=' - празник)
    /// и незадължително код на перо за отсъствие. Например "x-;*;*25;".</para>
    /// </summary>
    public class KadarCollection : CollectionBase
    {
        /// <summary>
        /// Employee id. Negative values (the constructors use -1) mean no employee, and the
        /// database writers then return false without touching the table.
        /// </summary>
        private long iKadID;
        /// <summary>
        /// Always the first day of the working month, because both Zaredi and the rabMesec setter
        /// drop the day and the time.
        /// </summary>
        private DateTime dRabMesec;

        private int iOsStajGod, iOsStajMes, iOsStajDni;
        /// <summary>
        /// fOsStajChas holds insurance-service hours left over below one full working day, since
        /// DobaviStaj moves every whole day into iOsStajDni. fOsStajChasPMes holds the hours gained
        /// in the previous month.
        /// </summary>
        private float fOsStajChas, fOsStajChasPMes;
        /// <summary>
        /// iTrStajDniPMes holds the calendar days of labour service gained in the previous month;
        /// DobaviStaj sets it.
        /// </summary>
        private int iTrStajGod, iTrStajMes, iTrStajDni, iTrStajDniPMes;
        private int iTrStajSisGod, iTrStajSisMes, iTrStajSisDni;
        private int iTrStajPredprGod, iTrStajPredprMes, iTrStajPredprDni;
        private float fPalenRabDen;
        /// <summary>
        /// Starts empty so that Zaredi can tell no worked days were read and can fill the string
        /// from the graph instead.
        /// </summary>
        private string sOtraboteniDni = "";
        private string sBelejki = "";
        private Grafik csGrafik;
        private NazUvoPeriodCollection clNazUvo;

        private SchetovodnaCollection clSchet;
        /// <summary>
        /// Set only while schet is building its collection, so that re-entrant calls to schet
        /// return the placeholder and do not start a second load.
        /// </summary>
        private bool bZarejdaSchet;
        private StariSumiCollection clStariSumi;
        private LS_poleCollection clLS;

        // Типовете на перата по код, за броене на отсъствията по тип.
        private static Dictionary<int, TIP_PERO> dicTipPoKod;

        #region Конструктори
        /// <summary>
        /// Зарежда служителя kadID за месеца на mes. С kadID -1 (или без записи) колекцията
        /// съдържа един празен Kadar от първо число на месеца.
        /// </summary>
        public KadarCollection(long kadID, DateTime mes)
        {
            Zaredi(kadID, mes);
        }

        /// <summary>
        /// Служителят със служебен номер slNo през месеца на mes; kadID е -1, ако няма такъв.
        /// </summary>
        public KadarCollection(string slNo, DateTime mes)
        {
            DateTime ot = new DateTime(mes.Year, mes.Month, 1);
            DateTime maxData = new DateTime();
            // Looks the service number up over the whole month, from the 1st to the last day. The
            // id it returns goes straight to Zaredi, and a missing employee yields -1 and the
            // empty fallback record.
            int id = Kadar.KadIDFromSlNo(slNo, ot, ot.AddMonths(1).AddDays(-1), ref maxData);
            Zaredi(id, mes);
        }

        /// <summary>
        /// Както (kadID, mes), но със зададена вече счетоводна информация.
        /// </summary>
        public KadarCollection(long kadID, DateTime mes, SchetovodnaCollection schet)
        {
            // Assigned before Zaredi because Zaredi never resets clSchet, so the schet getter
            // returns this collection and does not load one from the database.
            clSchet = schet;
            Zaredi(kadID, mes);
        }

        // Празна (NULL) числова колона се чете като 0.
        private static double Cislo(object o)
        {
            // Every numeric column is read through this and then cast, so a fraction in a column
            // read into an int field is truncated toward zero, for example 2.7 becomes 2.
            return (o == null || o == DBNull.Value) ? 0 : Convert.ToDouble(o);
        }

        /// <summary>
        /// Rebuilds the whole state for one employee and month. It loads the appointment periods,
        /// reads the month's kadri rows in date order together with the notes, creates one Kadar
        /// per row, adds a single empty Kadar when there are none, and then picks the graph and, if
        /// needed, the default worked days.
        /// </summary>
        private void Zaredi(long kadID, DateTime mes)
        {
            // Cleared first so that a reload replaces the records instead of appending to them.
            InnerList.Clear();
            iKadID = kadID;
            dRabMesec = new DateTime(mes.Year, mes.Month, 1);
            // Last day of the month, for example 29 February 2024 for a month value of 1 February
            // 2024; it is the inclusive upper bound of the BETWEEN.
            DateTime krai = dRabMesec.AddMonths(1).AddDays(-1);
            // Built for any id, including -1, so clNazUvo is never null for the IsUvo methods.
            clNazUvo = new NazUvoPeriodCollection(kadID);

            List<DateTime> dati = new List<DateTime>();
            if (kadID >= 0)
            {
                SqlConnection conn = new SqlConnection(Global.strPredprConn);
                SqlCommand cmd = new SqlCommand(
                    "select k_data_promqna, k_os_staj_god, k_os_staj_mes, k_os_staj_dni, k_os_staj_chas, " +
                    "k_tr_staj_god, k_tr_staj_mes, k_tr_staj_dni, k_tr_staj_sis_god, k_tr_staj_sis_mes, k_tr_staj_sis_dni, " +
                    "k_tr_staj_predpr_god, k_tr_staj_predpr_mes, k_tr_staj_predpr_dni, k_os_staj_p_mes, k_tr_staj_p_mes, " +
                    "k_palenrd, k_otrd from kadri where kad_id = @kad_id and k_data_promqna between @ot and @do " +
                    "order by k_data_promqna", conn);
                cmd.Parameters.AddWithValue("@kad_id", kadID);
                cmd.Parameters.AddWithValue("@ot", dRabMesec);
                cmd.Parameters.AddWithValue("@do", krai);
                try
                {
                    conn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        dati.Add((DateTime)dr["k_data_promqna"]);
                        // Стажовете и пълният работен ден са общи за месеца; отработените дни са
                        // на последния запис.
                        iOsStajGod = (int)Cislo(dr["k_os_staj_god"]);
                        iOsStajMes = (int)Cislo(dr["k_os_staj_mes"]);
                        iOsStajDni = (int)Cislo(dr["k_os_staj_dni"]);
                        fOsStajChas = (float)Cislo(dr["k_os_staj_chas"]);
                        iTrStajGod = (int)Cislo(dr["k_tr_staj_god"]);
                        iTrStajMes = (int)Cislo(dr["k_tr_staj_mes"]);
                        iTrStajDni = (int)Cislo(dr["k_tr_staj_dni"]);
                        iTrStajSisGod = (int)Cislo(dr["k_tr_staj_sis_god"]);
                        iTrStajSisMes = (int)Cislo(dr["k_tr_staj_sis_mes"]);
                        iTrStajSisDni = (int)Cislo(dr["k_tr_staj_sis_dni"]);
                        iTrStajPredprGod = (int)Cislo(dr["k_tr_staj_predpr_god"]);
                        iTrStajPredprMes = (int)Cislo(dr["k_tr_staj_predpr_mes"]);
                        iTrStajPredprDni = (int)Cislo(dr["k_tr_staj_predpr_dni"]);
                        fOsStajChasPMes = (float)Cislo(dr["k_os_staj_p_mes"]);
                        iTrStajDniPMes = (int)Cislo(dr["k_tr_staj_p_mes"]);
                        fPalenRabDen = (float)Cislo(dr["k_palenrd"]);
                        // A NULL k_otrd becomes the empty string through ToString, which later
                        // triggers the fallback to the graph's string.
                        sOtraboteniDni = dr["k_otrd"].ToString();
                    }
                    dr.Close();

                    // The same command and open connection are reused for the notes query. The
                    // reader was closed first, and the parameters are cleared and re-added because
                    // the new text needs only @kad_id.
                    cmd.Parameters.Clear();
                    cmd.CommandText = "select belejki from kad_belejki where kad_id = @kad_id";
                    cmd.Parameters.AddWithValue("@kad_id", kadID);
                    object o = cmd.ExecuteScalar();
                    // No notes row, or a NULL value, gives the empty string rather than null.
                    sBelejki = (o == null || o == DBNull.Value) ? "" : o.ToString();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "KadarCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Any failure discards the dates read so far, so no Kadar is built from a
                    // half-read result and the single empty record is used instead.
                    dati.Clear();
                }
                finally
                {
                    conn.Close();
                }
            }

            // One Kadar per change date, in ascending order because of the query's ORDER BY, which
            // IndexNaData and KadrovaDoData rely on.
            foreach (DateTime d in dati)
                InnerList.Add(new Kadar(this, kadID, d));

            // Guarantees at least one record, so this[Count - 1] in predi60, kat and
            // KopiraiSlMesec always has something to read.
            if (InnerList.Count == 0)
            {
                Kadar k = new Kadar(this);
                k.dataPromqna = dRabMesec;
                InnerList.Add(k);
                if (kadID >= 0)
                    k.KadID = (int)kadID;
            }

            // An employee with rows this month gets the employee's graph, and otherwise the
            // month's default graph is built.
            if (dati.Count > 0)
                csGrafik = new Grafik((int)kadID, dRabMesec);
            else
                csGrafik = new Grafik(dRabMesec);
            // With no stored worked days, the days of the chosen graph become the starting string,
            // so day counts still work before anything has been saved.
            if (sOtraboteniDni == "")
                sOtraboteniDni = csGrafik.grafik;
        }

        /// <summary>
        /// Зарежда наново всичко за същия служител и месец.
        /// </summary>
        public void RefreshKadarCollection()
        {
            // The lazy collections are cleared so they reload against the fresh data; clNazUvo and
            // the graph need no clearing because Zaredi rebuilds them.
            clSchet = null;
            clStariSumi = null;
            clLS = null;
            Zaredi(iKadID, dRabMesec);
        }
        #endregion

        #region Свойства
        public long kadID
        {
            get { return iKadID; }
            set { iKadID = value; }
        }

        public DateTime rabMesec
        {
            get { return dRabMesec; }
            // Only normalises the month to its first day; the records are not reloaded until
            // RefreshKadarCollection or a new instance.
            set { dRabMesec = new DateTime(value.Year, value.Month, 1); }
        }

        public Kadar this[int index]
        {
            get { return (Kadar)InnerList[index]; }
            set
            {
                // Setting at index Count appends, so the indexer can grow the list by one; any
                // larger index fails in the inner list.
                if (index == InnerList.Count)
                    InnerList.Add(value);
                else
                    InnerList[index] = value;
            }
        }

        /// <summary>
        /// Записът в сила на дата data: последният с дата на промяна не след data, иначе първият.
        /// </summary>
        public Kadar this[DateTime data]
        {
            get { return this[IndexNaData(data)]; }
        }

        /// <summary>
        /// Relies on ascending change dates and keeps the last match. With records on the 1st, 10th
        /// and 20th, the 15th gives index 1 and the 25th gives index 2. A date before every record
        /// falls back to index 0.
        /// </summary>
        private int IndexNaData(DateTime data)
        {
            int ix = 0;
            for (int i = 0; i < Count; i++)
            {
                // Only the date parts are compared, so a record changed during a day already
                // counts for that day.
                if (this[i].dataPromqna.Date <= data.Date)
                    ix = i;
            }
            return ix;
        }

        public int IndexOf(Kadar k)
        {
            return InnerList.IndexOf(k);
        }

        /// <summary>
        /// Добавя запис по реда на датите на промяна.
        /// </summary>
        public int Dobavi(Kadar k)
        {
            // Keeps the list sorted by change date and makes this collection the owner of k. The
            // index where it landed is returned.
            k.OwnerCollection = this;
            for (int i = 0; i < Count; i++)
            {
                // Strict comparison, so a record with the same date as an existing one goes after
                // it. With records on the 1st and 20th, a record dated the 10th is inserted at
                // index 1.
                if (k.dataPromqna < this[i].dataPromqna)
                {
                    InnerList.Insert(i, k);
                    return i;
                }
            }
            return InnerList.Add(k);
        }

        public void Iztrii(int index)
        {
            // Removes the record in memory only; kadri is not changed.
            InnerList.RemoveAt(index);
        }

        public int osStajGod { get { return iOsStajGod; } set { iOsStajGod = value; } }
        public int osStajMes { get { return iOsStajMes; } set { iOsStajMes = value; } }
        public int osStajDni { get { return iOsStajDni; } set { iOsStajDni = value; } }
        public float osStajChas { get { return fOsStajChas; } set { fOsStajChas = value; } }
        /// <summary>Осигурителен стаж (часове) от предишния месец</summary>
        public float osStajChasPMes { get { return fOsStajChasPMes; } set { fOsStajChasPMes = value; } }
        public int trStajGod { get { return iTrStajGod; } set { iTrStajGod = value; } }
        public int trStajMes { get { return iTrStajMes; } set { iTrStajMes = value; } }
        public int trStajDni { get { return iTrStajDni; } set { iTrStajDni = value; } }
        /// <summary>Трудов стаж (дни) от предишния месец</summary>
        public int trStajDniPMes { get { return iTrStajDniPMes; } set { iTrStajDniPMes = value; } }
        public int trStajSisGod { get { return iTrStajSisGod; } set { iTrStajSisGod = value; } }
        public int trStajSisMes { get { return iTrStajSisMes; } set { iTrStajSisMes = value; } }
        public int trStajSisDni { get { return iTrStajSisDni; } set { iTrStajSisDni = value; } }
        public int trStajPredprGod { get { return iTrStajPredprGod; } set { iTrStajPredprGod = value; } }
        public int trStajPredprMes { get { return iTrStajPredprMes; } set { iTrStajPredprMes = value; } }
        public int trStajPredprDni { get { return iTrStajPredprDni; } set { iTrStajPredprDni = value; } }

        /// <summary>Продължителност на пълния работен ден (часове)</summary>
        public float palenRabDen { get { return fPalenRabDen; } set { fPalenRabDen = value; } }

        public string otraboteniDni
        {
            get { return sOtraboteniDni; }
            // A null value is stored as the empty string, so the day parsing never sees null.
            set { sOtraboteniDni = value ?? ""; }
        }

        public string belejki
        {
            get { return sBelejki; }
            set { sBelejki = value ?? ""; }
        }

        public Grafik grafik
        {
            get { return csGrafik; }
            set { csGrafik = value; }
        }

        public NazUvoPeriodCollection nuCollection
        {
            get { return clNazUvo; }
            set { clNazUvo = value; }
        }

        /// <summary>
        /// Счетоводната информация за месеца (зарежда се при първото обръщение).
        /// </summary>
        public SchetovodnaCollection schet
        {
            get
            {
                // Loads only once. While loading, re-entrant calls see the non-null placeholder
                // set below and return it.
                if (clSchet == null && !bZarejdaSchet)
                {
                    // Записите Schetovodna се свързват с колекцията на служителя, докато тя още се
                    // създава, затова дотогава тя вижда празна колекция.
                    bZarejdaSchet = true;
                    try
                    {
                        // A placeholder carrying the id and the month is assigned first, and for a
                        // negative id it stays the result.
                        clSchet = new SchetovodnaCollection();
                        clSchet.kadID = (int)iKadID;
                        clSchet.rabMesec = dRabMesec;
                        if (iKadID >= 0)
                            clSchet = new SchetovodnaCollection(this);
                    }
                    finally
                    {
                        bZarejdaSchet = false;
                    }
                }
                return clSchet;
            }
            set { clSchet = value; }
        }

        public StariSumiCollection stariSumi
        {
            get
            {
                if (clStariSumi == null)
                {
                    clStariSumi = new StariSumiCollection(this);
                    // Служител без записани стари суми (нов): текущата и миналата година в паметта;
                    // записват се със служителя (FrmKadri) или при обновяването им.
                    if (clStariSumi.Count == 0)
                    {
                        clStariSumi = new StariSumiCollection();
                        clStariSumi.kad = this;
                    }
                }
                return clStariSumi;
            }
            set { clStariSumi = value; }
        }

        public LS_poleCollection LS
        {
            get
            {
                // Built from this collection on first access and kept until RefreshKadarCollection
                // or the setter replaces it.
                if (clLS == null)
                    clLS = new LS_poleCollection(this);
                return clLS;
            }
            set { clLS = value; }
        }

        /// <summary>
        /// true - роден преди 1960 г. (по записа в края на месеца)
        /// </summary>
        public bool predi60
        {
            get
            {
                // Uses the last record, which is the one in force at the end of the month. An
                // unset birth date equal to Konstanti.NullDate gives false.
                DateTime dr = this[Count - 1].RojdenaData;
                return dr != Konstanti.NullDate && dr.Year < 1960;
            }
        }

        /// <summary>
        /// Категорията персонал на длъжността в края на месеца
        /// </summary>
        public Kat_personal kat
        {
            // The staff category of the position on the last record of the month.
            get { return this[Count - 1].dlajnost.kgp; }
        }
        #endregion

        #region Кадрови периоди и уволнение
        /// <summary>Начало на периода на запис j в месеца</summary>
        public DateTime KadrovaOtData(int j)
        {
            DateTime d = this[j].dataPromqna.Date;
            // A record dated before the working month is clamped to the 1st, so periods never
            // start outside the month.
            return d < dRabMesec ? dRabMesec : d;
        }

        /// <summary>Край на периода на запис j: денят преди следващия запис или краят на месеца</summary>
        public DateTime KadrovaDoData(int j)
        {
            // Every record except the last ends the day before the next change date. With changes
            // on the 1st and the 10th, record 0 runs from the 1st to the 9th.
            if (j < Count - 1)
                return this[j + 1].dataPromqna.Date.AddDays(-1);
            // The last record runs to the last day of the month.
            return dRabMesec.AddMonths(1).AddDays(-1);
        }

        public DateTime KadrovaDoData(DateTime data)
        {
            // Finds the record in force on data and returns the end of its period.
            return KadrovaDoData(IndexNaData(data));
        }

        /// <summary>Уволнен през целия месец</summary>
        public bool IsUvo()
        {
            // Asks the periods about the whole month, from the 1st to its last day.
            return clNazUvo.IsUvo(dRabMesec, dRabMesec.AddMonths(1).AddDays(-1));
        }

        /// <summary>Уволнен на дата</summary>
        public bool IsUvo(DateTime data)
        {
            return clNazUvo.IsUvo(data);
        }

        /// <summary>Уволнен през целия период на запис ix</summary>
        public bool IsUvo(int ix)
        {
            // Uses the record's period as clamped by KadrovaOtData and KadrovaDoData.
            return clNazUvo.IsUvo(KadrovaOtData(ix), KadrovaDoData(ix));
        }

        /// <summary>Уволнен през дните от otDen до doDen на месеца</summary>
        public bool IsUvo(int otDen, int doDen)
        {
            // The day numbers must exist in the month, since DateTime throws on, for example, day
            // 31 of April.
            return clNazUvo.IsUvo(new DateTime(dRabMesec.Year, dRabMesec.Month, otDen),
                new DateTime(dRabMesec.Year, dRabMesec.Month, doDen));
        }

        /// <summary>Уволнен през целия месец на mes</summary>
        public static bool IsUvo(long kadID, DateTime mes)
        {
            DateTime ot = new DateTime(mes.Year, mes.Month, 1);
            // Static variant that loads the periods for kadID and checks the whole month of mes
            // without building a collection.
            return new NazUvoPeriodCollection(kadID).IsUvo(ot, ot.AddMonths(1).AddDays(-1));
        }

        /// <summary>Отбелязва дните от otDen до doDen като дни без назначение ('x')</summary>
        public void SetUvoDays(int otDen, int doDen)
        {
            // Marks days in memory only. Days past the end of the string are skipped, and a day
            // already starting with 'x' is left alone, so repeated calls add no second 'x'.
            string[] dni = DniMasiv(sOtraboteniDni);
            for (int i = otDen; i <= doDen && i <= dni.Length; i++)
            {
                if (!dni[i - 1].StartsWith("x"))
                    dni[i - 1] = "x" + dni[i - 1];
            }
            sOtraboteniDni = Grafik.MasivKamString(dni);
        }

        /// <summary>
        /// Периодът, в който има кадрови записи от работния месец нататък: от първо число на
        /// месеца до последната дата на промяна на служителя.
        /// </summary>
        public void GetKadrovaPeriod(SqlTransaction trans, out DateTime start, out DateTime end)
        {
            // The result starts as the working month and is extended only when the employee's
            // latest change date is later than the month's last day.
            start = dRabMesec;
            end = dRabMesec.AddMonths(1).AddDays(-1);
            SqlCommand cmd = Komanda(trans, "select max(k_data_promqna) from kadri where kad_id = @kad_id");
            try
            {
                // The connection is opened only when closed, because a transaction's connection is
                // already open.
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                object o = cmd.ExecuteScalar();
                if (o != null && o != DBNull.Value && (DateTime)o > end)
                    end = (DateTime)o;
            }
            finally
            {
                // Only a connection that Komanda created for this call is closed; the
                // transaction's connection is left to its owner.
                if (trans == null)
                    cmd.Connection.Close();
            }
        }

        /// <summary>
        /// Преизчислява отбелязването 'x' в отработените дни на записите от start до end по
        /// периодите на назначаване. Връща true, ако нещо е променено.
        /// </summary>
        public bool UpdateOtrDni(SqlTransaction trans, DateTime start, DateTime end)
        {
            // Reads every record of the range first, recomputes the 'x' marks day by day from the
            // appointment periods, and then writes only the strings that changed.
            bool promqna = false;
            // Komanda already adds @kad_id, so only the date bounds are added here.
            SqlCommand cmd = Komanda(trans, "select k_data_promqna, k_otrd from kadri where kad_id = @kad_id and k_data_promqna between @ot and @do");
            cmd.Parameters.AddWithValue("@ot", start);
            cmd.Parameters.AddWithValue("@do", end);
            List<DateTime> dati = new List<DateTime>();
            List<string> novi = new List<string>();
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    DateTime d = (DateTime)dr[0];
                    string star = dr[1].ToString();
                    string[] dni = DniMasiv(star);
                    // Day i of the string is day i+1 of that record's month. A day outside every
                    // appointment gains 'x', and an appointed day loses it, so "x*" becomes "*"
                    // once the employee is appointed.
                    for (int i = 0; i < dni.Length; i++)
                    {
                        bool uvo = clNazUvo.IsUvo(new DateTime(d.Year, d.Month, i + 1));
                        if (uvo && !dni[i].StartsWith("x"))
                            dni[i] = "x" + dni[i];
                        else if (!uvo && dni[i].StartsWith("x"))
                            dni[i] = dni[i].Substring(1);
                    }
                    // An empty string stays as it was, so rows with no days are never rewritten.
                    string nov = dni.Length > 0 ? Grafik.MasivKamString(dni) : star;
                    if (nov != star)
                    {
                        dati.Add(d);
                        novi.Add(nov);
                    }
                }
                // The reader is closed before the updates because the same command and connection
                // are reused for them.
                dr.Close();

                for (int i = 0; i < dati.Count; i++)
                {
                    cmd.CommandText = "update kadri set k_otrd = @otrd where kad_id = @kad_id and k_data_promqna = @data";
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@otrd", novi[i]);
                    cmd.Parameters.AddWithValue("@kad_id", iKadID);
                    cmd.Parameters.AddWithValue("@data", dati[i]);
                    cmd.ExecuteNonQuery();
                    promqna = true;
                    // A record from the working month also updates the string in memory, so this
                    // instance matches what was written; with several such records the last one
                    // written wins.
                    if (dati[i] >= dRabMesec && dati[i] < dRabMesec.AddMonths(1))
                        sOtraboteniDni = novi[i];
                }
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return promqna;
        }

        /// <summary>
        /// Всяко назначаване и всяко уволнение между start и end започва нов кадров запис: където
        /// на такава дата няма запис, се добавя копие на записа в сила преди нея. Връща true, ако е
        /// добавен запис.
        /// </summary>
        public bool UpdateKadPeriods(SqlTransaction trans, DateTime start, DateTime end)
        {
            // Collects the distinct dates in start..end on which an appointment starts or the day
            // after it ends, and then copies the previous record to each such date that has no
            // record yet.
            List<DateTime> granici = new List<DateTime>();
            for (int i = 0; i < clNazUvo.Count; i++)
            {
                DateTime ot = clNazUvo[i].From;
                // The day after the end is the boundary. A period from the 5th to the 19th gives
                // the boundaries 5 and 20. An open period ending at or after Konstanti.EndDate
                // uses EndDate itself.
                DateTime sled = clNazUvo[i].To < Konstanti.EndDate ? clNazUvo[i].To.AddDays(1) : Konstanti.EndDate;
                if (ot >= start && ot <= end && !granici.Contains(ot)) granici.Add(ot);
                if (sled >= start && sled <= end && !granici.Contains(sled)) granici.Add(sled);
            }

            bool promqna = false;
            SqlCommand cmd = Komanda(trans, "");
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                foreach (DateTime g in granici)
                {
                    // Parameters are cleared and re-added on every boundary because each pass ends
                    // with an extra @pred parameter.
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@kad_id", iKadID);
                    cmd.Parameters.AddWithValue("@data", g);
                    cmd.CommandText = "select count(*) from kadri where kad_id = @kad_id and k_data_promqna = @data";
                    // A date that already has a record needs no copy.
                    if (Convert.ToInt32(cmd.ExecuteScalar()) > 0)
                        continue;
                    // Предишният запис трябва да е от същия месец, иначе границата е в месец без
                    // кадрови данни.
                    cmd.CommandText = "select max(k_data_promqna) from kadri where kad_id = @kad_id and k_data_promqna < @data";
                    object o = cmd.ExecuteScalar();
                    if (o == null || o == DBNull.Value)
                        continue;
                    DateTime pred = (DateTime)o;
                    // A copy is made only from a record of the same month as the boundary. For a
                    // boundary on 3 May, a previous record from April is skipped.
                    if (pred.Year != g.Year || pred.Month != g.Month)
                        continue;
                    // The copy duplicates every column except the key from the record on @pred,
                    // under the boundary date.
                    cmd.Parameters.AddWithValue("@pred", pred);
                    cmd.CommandText = "insert into kadri (kad_id, k_data_promqna, " + koloniKadri + ") " +
                        "select kad_id, @data, " + koloniKadri + " from kadri where kad_id = @kad_id and k_data_promqna = @pred";
                    cmd.ExecuteNonQuery();
                    promqna = true;
                }
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return promqna;
        }

        // Колоните на kadri без ключа (kad_id, k_data_promqna).
        private const string koloniKadri =
            "k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_chujb_adres, k_strana, " +
            "k_lkn, k_lk_izd, k_lk_ot, k_email, dl_id, uvo_osn, k_obr, k_pol, k_siszap, k_proekt, vo_id, gvo_id, gvd_id, gr_id, " +
            "k_prabd, k_palenrd, k_iban, k_pk, k_oblast, k_obstina, k_nasm, k_raion, k_adres, kv_grupa_nom, nkid_kod, nkpd_kod, " +
            "k_osn_dog, k_nom_dog, k_data_dog, k_srok_dog, k_otvazn, k_dop_sporaz, " +
            "k_os_staj_god, k_os_staj_mes, k_os_staj_dni, k_os_staj_chas, " +
            "k_tr_staj_god, k_tr_staj_mes, k_tr_staj_dni, " +
            "k_tr_staj_sis_god, k_tr_staj_sis_mes, k_tr_staj_sis_dni, " +
            "k_tr_staj_predpr_god, k_tr_staj_predpr_mes, k_tr_staj_predpr_dni, " +
            "k_os_staj_p_mes, k_tr_staj_p_mes, k_otrd, k_klasove, k_noiiban, k_noibic, k_noidekl, k_bez_so, k_nom_dop_sporaz, " +
            "k_oid, k_nom_zapoved, k_data_zapoved, k_srok_zapoved";
        #endregion

        #region Отработени дни и отсъствия
        /// <summary>
        /// Splits the per-day string. "x-;*;*25;" gives ["x-", "*", "*25"], and null or empty gives
        /// an empty array.
        /// </summary>
        private static string[] DniMasiv(string s)
        {
            if (String.IsNullOrEmpty(s))
                return new string[0];
            // The trailing ';' is removed first so that no empty last day is produced.
            return s.EndsWith(";") ? s.Substring(0, s.Length - 1).Split(';') : s.Split(';');
        }

        /// <summary>
        /// A day counts as appointed unless it starts with 'x'.
        /// </summary>
        private static bool Naznachen(string den)
        {
            return !den.StartsWith("x");
        }

        /// <summary>
        /// A day is a working day when it holds '*' or '$'; any prefix or absence code does not
        /// change that.
        /// </summary>
        private static bool Raboten(string den)
        {
            return den.Contains("*") || den.Contains("$");
        }

        /// <summary>Ден с неплатен отпуск, който не се зачита за стаж (типове 114 и 116)</summary>
        private static bool BezStaj(string den)
        {
            // True only for days whose absence code maps to type 114 or 116 in the pera cache; a
            // day without a code maps to the non-existent type.
            TIP_PERO tip = TipPoKod(KodOtsastvie(den));
            return tip == TIP_PERO.t114_NPOL_TYPE || tip == TIP_PERO.t116_NPOR_TYPE;
        }

        /// <summary>Кодът на отсъствие в деня или 0</summary>
        private static int KodOtsastvie(string den)
        {
            // Skips to the first digit and parses the rest. For "*25" the code is 25, for "x-" it
            // is 0, and digits followed by other characters fail TryParse and also give 0.
            int i = 0;
            while (i < den.Length && !Char.IsDigit(den[i]))
                i++;
            int kod;
            return (i < den.Length && int.TryParse(den.Substring(i), out kod)) ? kod : 0;
        }

        /// <summary>
        /// Counts the days from otDen to doDen, numbered from 1, that satisfy uslovie.
        /// </summary>
        private static int BroiDni(string otrd, int otDen, int doDen, Predicate<string> uslovie)
        {
            string[] dni = DniMasiv(otrd);
            int broi = 0;
            // A start below 1 is treated as 1, and days past the end of the string are never read,
            // so a range from 1 to 31 is safe for any month.
            for (int i = Math.Max(otDen, 1); i <= doDen && i <= dni.Length; i++)
            {
                if (uslovie(dni[i - 1]))
                    broi++;
            }
            return broi;
        }

        /// <summary>Отработените дни: работни по графика, с назначение и без отсъствие</summary>
        private static int OtrDni(string otrd, int otDen, int doDen)
        {
            // "*" counts, while "*25", "x*" and "-" do not.
            return BroiDni(otrd, otDen, doDen, d => Naznachen(d) && Raboten(d) && KodOtsastvie(d) == 0);
        }

        public int GetOtrDni()
        {
            // The whole month, from day 1 to the number of days in the month.
            return OtrDni(sOtraboteniDni, 1, DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month));
        }

        public int GetOtrDni(int otDen, int doDen)
        {
            return OtrDni(sOtraboteniDni, otDen, doDen);
        }

        /// <summary>Отработените дни в периода на запис j</summary>
        public int GetOtrDni(int j)
        {
            // Counts within the period of record j, using the day numbers of its clamped start and
            // end.
            return OtrDni(sOtraboteniDni, KadrovaOtData(j).Day, KadrovaDoData(j).Day);
        }

        public static int GetOtrDni(int kadID, int otDen, int doDen, DateTime mes)
        {
            // Reads the month's string from the database instead of using this instance.
            return OtrDni(GetOtrDniDB(kadID, mes), otDen, doDen);
        }

        /// <summary>Работните дни по графика (с назначение)</summary>
        public int GetRabDni(int otDen, int doDen)
        {
            // Unlike OtrDni, absence codes are ignored, so "*25" counts as a working day.
            return BroiDni(sOtraboteniDni, otDen, doDen, d => Naznachen(d) && Raboten(d));
        }

        public int GetRabDni(DateTime ot, DateTime doData)
        {
            int otDen, doDen;
            DniVMesec(ot, doData, out otDen, out doDen);
            return GetRabDni(otDen, doDen);
        }

        private void DniVMesec(DateTime ot, DateTime doData, out int otDen, out int doDen)
        {
            DateTime krai = dRabMesec.AddMonths(1).AddDays(-1);
            // Converts dates to day numbers of the working month. For March, an ot of 20 February
            // gives 1 and a doData of 5 April gives 31. An ot after the month gives the last day
            // plus 1 and a doData before it gives 0, so BroiDni counts nothing.
            otDen = ot < dRabMesec ? 1 : (ot > krai ? krai.Day + 1 : ot.Day);
            doDen = doData > krai ? krai.Day : (doData < dRabMesec ? 0 : doData.Day);
        }

        /// <summary>
        /// Дните на неплатен отпуск, който не се зачита за трудов стаж (типове 114 и 116);
        /// samoRabotni - само работните дни по графика.
        /// </summary>
        public int GetDniBezTrSt(int otDen, int doDen, bool samoRabotni)
        {
            // With samoRabotni, days that are not working days by the graph are skipped before the
            // type is checked.
            return BroiDni(sOtraboteniDni, otDen, doDen, d =>
            {
                if (samoRabotni && !Raboten(d))
                    return false;
                return BezStaj(d);
            });
        }

        public int GetDniBezTrSt(DateTime ot, DateTime doData, bool samoRabotni)
        {
            int otDen, doDen;
            DniVMesec(ot, doData, out otDen, out doDen);
            return GetDniBezTrSt(otDen, doDen, samoRabotni);
        }

        /// <summary>Работните дни с отсъствие с код kodPero</summary>
        public int GetDniOtsastvie(int otDen, int doDen, int kodPero)
        {
            // Only working days by the graph are counted, and the code must equal kodPero exactly.
            return BroiDni(sOtraboteniDni, otDen, doDen, d => Raboten(d) && KodOtsastvie(d) == kodPero);
        }

        public int GetDniOtsastvie(DateTime ot, DateTime doData, int kodPero)
        {
            int otDen, doDen;
            DniVMesec(ot, doData, out otDen, out doDen);
            return GetDniOtsastvie(otDen, doDen, kodPero);
        }

        public static int GetDniOtsastvie(int kadID, int otDen, int doDen, int kodPero, DateTime mes)
        {
            // Counts working days only, like the instance variant.
            return GetDniOtsastvie(kadID, otDen, doDen, kodPero, mes, false);
        }

        /// <summary>
        /// Дните с отсъствие с код kodPero по записа в базата; kalendarni - всички дни с кода
        /// (болничните се броят в календарни дни), иначе само работните.
        /// </summary>
        public static int GetDniOtsastvie(int kadID, int otDen, int doDen, int kodPero, DateTime mes, bool kalendarni)
        {
            // With kalendarni every day carrying the code counts, including days off and holidays;
            // otherwise only working days count.
            return BroiDni(GetOtrDniDB(kadID, mes), otDen, doDen,
                d => (kalendarni || Raboten(d)) && KodOtsastvie(d) == kodPero);
        }

        /// <summary>Дните през месеца с отсъствие от тип tip</summary>
        public int GetDniOtsastviePoTip(TIP_PERO tip)
        {
            // Days 1 to 31 cover any month because BroiDni stops at the string's end. Days without
            // a code are excluded before the lookup.
            return BroiDni(sOtraboteniDni, 1, 31, d => KodOtsastvie(d) != 0 && TipPoKod(KodOtsastvie(d)) == tip);
        }

        /// <summary>
        /// Maps an absence code to its type through a static cache shared by every instance. Code 0
        /// and unknown codes give the non-existent type.
        /// </summary>
        private static TIP_PERO TipPoKod(int kod)
        {
            if (kod == 0)
                return TIP_PERO.NESASTESTVUVAST_TIP;
            // The pera table is read only on the first lookup in the process.
            if (dicTipPoKod == null)
            {
                Dictionary<int, TIP_PERO> d = new Dictionary<int, TIP_PERO>();
                SqlConnection conn = new SqlConnection(Global.strPredprConn);
                SqlCommand cmd = new SqlCommand("select pero_kod, pero_tip from pera", conn);
                try
                {
                    conn.Open();
                    SqlDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        int k = (int)Cislo(dr[0]);
                        TIP_PERO t = (TIP_PERO)Convert.ToInt32(dr[1]);
                        // При еднакъв код се предпочита перото за отсъствие.
                        if (!d.ContainsKey(k) || Array.IndexOf(Konstanti.tipoveOtsastviq, t) >= 0)
                            d[k] = t;
                    }
                    dr.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "KadarCollection::TipPoKod", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    conn.Close();
                }
                // The dictionary is stored even when the read failed, so a failed read leaves a
                // partial or empty cache that is not reloaded.
                dicTipPoKod = d;
            }
            TIP_PERO tip;
            return dicTipPoKod.TryGetValue(kod, out tip) ? tip : TIP_PERO.NESASTESTVUVAST_TIP;
        }

        /// <summary>Сменя отработените дни и ги записва в записите на месеца</summary>
        public void SetOtrDni(string otrd)
        {
            SetOtrDni(otrd, null);
        }

        /// <summary>Сменя отработените дни и ги записва в записите на месеца</summary>
        public bool SetOtrDni(string otrd, SqlTransaction trans)
        {
            // Goes through the property so that null becomes the empty string before it is
            // written.
            otraboteniDni = otrd;
            // Writes the same string to every record of the working month.
            return ZapisMesec(trans, "k_otrd = @stoinost", sOtraboteniDni, "KadarCollection::SetOtrDni");
        }

        /// <summary>Сменя графика на служителя за месеца (и в записите в базата)</summary>
        public bool SetGrafik(Grafik g, SqlTransaction trans)
        {
            // The graph is replaced in memory before the write, whether or not the write succeeds.
            csGrafik = g;
            return ZapisMesec(trans, "gr_id = @stoinost", g.gr_id, "KadarCollection::SetGrafik");
        }

        /// <summary>
        /// Runs one UPDATE over every record of the month with the given SET clause and value. A
        /// negative id returns false without writing, and a database error is shown and gives
        /// false.
        /// </summary>
        private bool ZapisMesec(SqlTransaction trans, string set, object stoinost, string kade)
        {
            if (iKadID < 0)
                return false;
            SqlCommand cmd = Komanda(trans, "update kadri set " + set +
                " where kad_id = @kad_id and k_data_promqna between @ot and @do");
            cmd.Parameters.AddWithValue("@stoinost", stoinost);
            cmd.Parameters.AddWithValue("@ot", dRabMesec);
            cmd.Parameters.AddWithValue("@do", dRabMesec.AddMonths(1).AddDays(-1));
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, kade, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// With no transaction the command gets a new connection that the caller opens and closes.
        /// With one it uses the transaction's connection and enlists in it.
        /// </summary>
        private SqlCommand Komanda(SqlTransaction trans, string sql)
        {
            SqlCommand cmd = new SqlCommand(sql);
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Connection = trans.Connection;
                cmd.Transaction = trans;
            }
            // Every command built here already carries @kad_id, so callers that clear the
            // parameters must add it again.
            cmd.Parameters.AddWithValue("@kad_id", iKadID);
            return cmd;
        }
        #endregion

        #region Нов месец и стаж
        /// <summary>
        /// Копие за следващия месец: един запис (последният от месеца) от първо число, същите
        /// бележки и периоди, счетоводната информация на този месец (приключването я прехвърля
        /// оттам), и стажове, увеличени със стажа, придобит през този месец (IncStaj); записват
        /// се с NovStajPComplete.
        /// </summary>
        public KadarCollection KopiraiSlMesec()
        {
            // Builds the next month in memory without any database write; NovStajPComplete stores
            // its seniority.
            DateTime slMes = dRabMesec.AddMonths(1);
            // Id -1 keeps the constructor from reading the database; the real id is copied in
            // afterwards.
            KadarCollection kc = new KadarCollection(-1, slMes);
            // The clone of the last record becomes the only record and is dated the 1st of the
            // next month.
            Kadar k = this[Count - 1].Clone();
            k.OwnerCollection = kc;
            k.dataPromqna = slMes;
            // Drops the empty record that the -1 constructor created.
            kc.InnerList.Clear();
            kc.InnerList.Add(k);
            kc.iKadID = iKadID;
            kc.iOsStajGod = iOsStajGod; kc.iOsStajMes = iOsStajMes; kc.iOsStajDni = iOsStajDni; kc.fOsStajChas = fOsStajChas;
            kc.iTrStajGod = iTrStajGod; kc.iTrStajMes = iTrStajMes; kc.iTrStajDni = iTrStajDni;
            kc.iTrStajSisGod = iTrStajSisGod; kc.iTrStajSisMes = iTrStajSisMes; kc.iTrStajSisDni = iTrStajSisDni;
            kc.iTrStajPredprGod = iTrStajPredprGod; kc.iTrStajPredprMes = iTrStajPredprMes; kc.iTrStajPredprDni = iTrStajPredprDni;
            kc.fPalenRabDen = fPalenRabDen;
            kc.sBelejki = sBelejki;
            kc.clNazUvo = clNazUvo.Clone();
            kc.csGrafik = csGrafik;
            // Reading schet loads this month's accounting if it is not loaded yet, and the next
            // month shares that same object.
            kc.clSchet = schet;

            // Стажът за месеца се смята по отработените дни на този месец.
            float chas;
            int kalDni;
            // The month's gain is computed from this instance's days and records and added to the
            // copied values, so the copy of the seniority fields must come first.
            MesechenStaj(out chas, out kalDni);
            kc.DobaviStaj(chas, kalDni);
            // The next month's days start from the graph string of the Grafik shared with this
            // month.
            kc.sOtraboteniDni = csGrafik.grafik;
            return kc;
        }

        /// <summary>
        /// Стажът, придобит през месеца: осигурителен - часовете на работните дни с назначение и
        /// без неплатен отпуск без стаж (по продължителността на работния ден на записа в сила);
        /// трудов - календарните дни с назначение без такъв отпуск. Записва го в
        /// osStajChasPMes/trStajDniPMes и го добавя към стажовете (в паметта).
        /// </summary>
        public void IncStaj()
        {
            // Adds to the fields in memory, so each call adds the month's gain again.
            float chas;
            int kalDni;
            MesechenStaj(out chas, out kalDni);
            DobaviStaj(chas, kalDni);
        }

        /// <summary>
        /// Walks the days of the month. An appointed day without unpaid leave without service adds
        /// one calendar day, and if it is also a working day it adds the working-day length of the
        /// record in force that day. Ten working days, five at 8 hours and five at 4, give 60
        /// hours.
        /// </summary>
        private void MesechenStaj(out float chas, out int kalDni)
        {
            int dniMes = DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month);
            string[] dni = DniMasiv(sOtraboteniDni);
            chas = 0;
            kalDni = 0;
            for (int i = 1; i <= dniMes && i <= dni.Length; i++)
            {
                string d = dni[i - 1];
                if (!Naznachen(d) || BezStaj(d))
                    continue;
                kalDni++;
                // Days off and holidays add calendar days but no hours.
                if (Raboten(d))
                    chas += this[new DateTime(dRabMesec.Year, dRabMesec.Month, i)].prodRabDen;
            }
        }

        /// <summary>
        /// Stores the month's gain, then turns the carried and new insurance hours into whole days.
        /// Carried 5 hours plus 170 new hours with an 8-hour full day give 21 days and a remainder
        /// of 7 hours.
        /// </summary>
        private void DobaviStaj(float chas, int kalDni)
        {
            fOsStajChasPMes = chas;
            iTrStajDniPMes = kalDni;

            float obshtoChas = fOsStajChas + chas;
            // With a full working day of zero, no hours are turned into days and they are all
            // carried.
            if (fPalenRabDen > 0)
            {
                int celiDni = (int)(obshtoChas / fPalenRabDen);
                iOsStajDni += celiDni;
                obshtoChas -= celiDni * fPalenRabDen;
            }
            fOsStajChas = obshtoChas;
            Normalizirai(ref iOsStajGod, ref iOsStajMes, ref iOsStajDni);

            // The calendar days are added to all three labour service counters alike, each
            // normalised on its own.
            iTrStajDni += kalDni;
            Normalizirai(ref iTrStajGod, ref iTrStajMes, ref iTrStajDni);
            iTrStajSisDni += kalDni;
            Normalizirai(ref iTrStajSisGod, ref iTrStajSisMes, ref iTrStajSisDni);
            iTrStajPredprDni += kalDni;
            Normalizirai(ref iTrStajPredprGod, ref iTrStajPredprMes, ref iTrStajPredprDni);
        }

        /// <summary>
        /// Uses 30-day months and 12-month years. For 2 years, 11 months and 65 days, the days
        /// become 2 months and 5 days, the months 13, and then 3 years, 1 month and 5 days.
        /// </summary>
        private static void Normalizirai(ref int god, ref int mes, ref int dni)
        {
            mes += dni / 30;
            dni %= 30;
            god += mes / 12;
            mes %= 12;
        }

        /// <summary>
        /// Записва стажовете (и придобития през предишния месец) в записите на месеца.
        /// </summary>
        public bool NovStajPComplete(SqlTransaction trans)
        {
            // A negative id writes nothing and gives false.
            if (iKadID < 0)
                return false;
            SqlCommand cmd = Komanda(trans,
                "update kadri set k_os_staj_god = @osg, k_os_staj_mes = @osm, k_os_staj_dni = @osd, k_os_staj_chas = @osc, " +
                "k_tr_staj_god = @trg, k_tr_staj_mes = @trm, k_tr_staj_dni = @trd, " +
                "k_tr_staj_sis_god = @tsg, k_tr_staj_sis_mes = @tsm, k_tr_staj_sis_dni = @tsd, " +
                "k_tr_staj_predpr_god = @tpg, k_tr_staj_predpr_mes = @tpm, k_tr_staj_predpr_dni = @tpd, " +
                "k_os_staj_p_mes = @ospm, k_tr_staj_p_mes = @trpm " +
                "where kad_id = @kad_id and k_data_promqna between @ot and @do");
            cmd.Parameters.AddWithValue("@osg", iOsStajGod);
            cmd.Parameters.AddWithValue("@osm", iOsStajMes);
            cmd.Parameters.AddWithValue("@osd", iOsStajDni);
            cmd.Parameters.AddWithValue("@osc", fOsStajChas);
            cmd.Parameters.AddWithValue("@trg", iTrStajGod);
            cmd.Parameters.AddWithValue("@trm", iTrStajMes);
            cmd.Parameters.AddWithValue("@trd", iTrStajDni);
            cmd.Parameters.AddWithValue("@tsg", iTrStajSisGod);
            cmd.Parameters.AddWithValue("@tsm", iTrStajSisMes);
            cmd.Parameters.AddWithValue("@tsd", iTrStajSisDni);
            cmd.Parameters.AddWithValue("@tpg", iTrStajPredprGod);
            cmd.Parameters.AddWithValue("@tpm", iTrStajPredprMes);
            cmd.Parameters.AddWithValue("@tpd", iTrStajPredprDni);
            cmd.Parameters.AddWithValue("@ospm", fOsStajChasPMes);
            cmd.Parameters.AddWithValue("@trpm", iTrStajDniPMes);
            // Every record of the working month gets the same values.
            cmd.Parameters.AddWithValue("@ot", dRabMesec);
            cmd.Parameters.AddWithValue("@do", dRabMesec.AddMonths(1).AddDays(-1));
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KadarCollection::NovStajPComplete", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Осигурителният стаж от дните otDen до doDen, добавен към god/mes/dni/chas: calendarni -
        /// календарните дни с назначение без неплатен отпуск без стаж, иначе часовете на работните
        /// такива дни (по записа в сила), събрани в дни по пълния работен ден. u е последният
        /// ден от периода в месеца. normalizirai - дните и месеците се превръщат в месеци и години.
        /// </summary>
        public void GetOsStaj(int otDen, int doDen, ref int u, ref int god, ref int mes, ref int dni, ref float chas,
            bool calendarni, bool normalizirai)
        {
            // The end day is capped at the month's length. The values passed in are added to, not
            // replaced.
            int dniMes = DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month);
            if (doDen > dniMes) doDen = dniMes;
            // The method only caps u at doDen.
            if (u > doDen) u = doDen;
            string[] dniOtr = DniMasiv(sOtraboteniDni);
            for (int i = Math.Max(otDen, 1); i <= doDen && i <= dniOtr.Length; i++)
            {
                string d = dniOtr[i - 1];
                if (!Naznachen(d) || BezStaj(d))
                    continue;
                // Calendar mode counts appointed days without unpaid leave without service; hour
                // mode adds the working-day length of the record in force for each working day
                // only.
                if (calendarni)
                    dni++;
                else if (Raboten(d))
                    chas += this[new DateTime(dRabMesec.Year, dRabMesec.Month, i)].prodRabDen;
            }
            // Also converts hours passed in by the caller. 20 hours with an 8-hour full day add 2
            // days and leave 4 hours.
            if (fPalenRabDen > 0 && chas >= fPalenRabDen)
            {
                int celiDni = (int)(chas / fPalenRabDen);
                dni += celiDni;
                chas -= celiDni * fPalenRabDen;
            }
            // Without normalizirai the days may exceed 30 and the months 11.
            if (normalizirai)
                Normalizirai(ref god, ref mes, ref dni);
        }

        /// <summary>
        /// Часовете извънреден труд (перата от тип 5) в счетоводната информация за дните от otDen
        /// до doDen.
        /// </summary>
        public decimal GetITrudChasove(int otDen, int doDen)
        {
            // Reading schet may load the accounting collection on first use.
            decimal chasove = 0;
            for (int i = 0; i < schet.Count; i++)
            {
                Schetovodna sc = schet[i];
                // Keeps only accounting records that overlap the day range, comparing day numbers.
                // A record from the 10th to the 20th is kept for days 15 to 25.
                if (sc.otDen > doDen || sc.doData.Day < otDen)
                    continue;
                for (int j = 0; j < sc.pera.Count; j++)
                {
                    if (sc.pera[j] is Tip05)
                        chasove += ((Tip05)sc.pera[j]).chasove;
                }
            }
            return chasove;
        }

        /// <summary>
        /// Добавя към стажа (дни, месеци, години) един месец mes: цял месец, ако rabDni покрива
        /// работните му дни, иначе rabDni дни.
        /// </summary>
        public static void AddStaj(DateTime mes, int rabDni, ref int dni, ref int meseci, ref int godini)
        {
            // With at least as many days as the calendar's working days for that month, a whole
            // month is added; otherwise the days are added. Both are then normalised.
            if (rabDni >= FrmKalendar.GetRabDniMesec(mes))
                meseci++;
            else
                dni += rabDni;
            Normalizirai(ref godini, ref meseci, ref dni);
        }
        #endregion

        #region Данни от базата
        private static object Stoinost(string sql, int kadID, DateTime data)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand(sql, conn);
            cmd.Parameters.AddWithValue("@kad_id", kadID);
            cmd.Parameters.AddWithValue("@data", data);
            try
            {
                conn.Open();
                object o = cmd.ExecuteScalar();
                return o == DBNull.Value ? null : o;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KadarCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                conn.Close();
            }
        }

        // Последният запис в сила на дата (с дата на промяна не след нея).
        private const string vSila = " from kadri where kad_id = @kad_id and k_data_promqna = " +
            "(select max(k_data_promqna) from kadri where kad_id = @kad_id and k_data_promqna <= @data)";

        /// <summary>Отработените дни (k_otrd) за месеца на mes</summary>
        public static string GetOtrDniDB(int kadID, DateTime mes)
        {
            // The record in force on the last day of the month is used, so a month with no own
            // record returns the days of the latest earlier record, and none at all gives "".
            object o = Stoinost("select k_otrd" + vSila, kadID, new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)));
            return o == null ? "" : o.ToString();
        }

        public static string GetDlajnostDB(int kadID, DateTime data)
        {
            // The position id of the record in force on data is resolved to its name in dlajnosti.
            object o = Stoinost("select dl_ime from dlajnosti where dl_id = (select dl_id" + vSila + ")", kadID, data);
            return o == null ? "" : o.ToString();
        }

        public static string GetIBANDB(int kadID, DateTime data)
        {
            object o = Stoinost("select k_iban" + vSila, kadID, data);
            return o == null ? "" : o.ToString();
        }

        public static string GetEmailDB(int kadID)
        {
            // Konstanti.EndDate as the date picks the employee's latest record.
            object o = Stoinost("select k_email" + vSila, kadID, Konstanti.EndDate);
            return o == null ? "" : o.ToString();
        }

        public static int GetKlasove(int kadID, DateTime data)
        {
            object o = Stoinost("select k_klasove" + vSila, kadID, data);
            // Missing classes read as 0.
            return o == null ? 0 : Convert.ToInt32(o);
        }

        public static int GetOidDB(int kadID, DateTime data)
        {
            object o = Stoinost("select k_oid" + vSila, kadID, data);
            // -1 marks that no record or value was found.
            return o == null ? -1 : Convert.ToInt32(o);
        }

        /// <summary>Има ли служителят кадров запис през месеца на mes</summary>
        public static bool IfKadExists(int kadID, DateTime mes)
        {
            // A record counts only if its change date falls within the month of mes.
            DateTime ot = new DateTime(mes.Year, mes.Month, 1);
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select count(*) from kadri where kad_id = @kad_id and k_data_promqna between @ot and @do", conn);
            cmd.Parameters.AddWithValue("@kad_id", kadID);
            cmd.Parameters.AddWithValue("@ot", ot);
            cmd.Parameters.AddWithValue("@do", ot.AddMonths(1).AddDays(-1));
            try
            {
                conn.Open();
                return Convert.ToInt32(cmd.ExecuteScalar()) > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KadarCollection::IfKadExists", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Има ли в звеното (служебните номера, започващи с zveno) записи от ot до doData без
        /// длъжност; съобщава кои са.
        /// </summary>
        public static bool KadriBezDlyjnost(DateTime ot, DateTime doData, string zveno)
        {
            List<string> bez = new List<string>();
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            // Collects each distinct number and name whose record in the range has no position or
            // a position id of zero or below.
            SqlCommand cmd = new SqlCommand("select distinct k_slno, k_ime from kadri where k_data_promqna between @ot and @do " +
                "and k_slno like @zveno and (dl_id is null or dl_id <= 0) order by k_slno", conn);
            cmd.Parameters.AddWithValue("@ot", ot);
            cmd.Parameters.AddWithValue("@do", doData);
            // A '?' becomes the LIKE single-character wildcard, and '%' makes the pattern a prefix
            // match, so "12?" matches "125" and "1203". A null zveno matches every number.
            cmd.Parameters.AddWithValue("@zveno", (zveno ?? "").Replace('?', '_') + "%");
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                    bez.Add(dr[0].ToString() + " " + dr[1].ToString());
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KadarCollection::KadriBezDlyjnost", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
            // The warning lists every employee found; a query error returns false before this
            // point.
            if (bez.Count > 0)
                MessageBox.Show("Служители без длъжност:\n" + String.Join("\n", bez.ToArray()), "Кадрова информация",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return bez.Count > 0;
        }

        /// <summary>
        /// Стажът по записа в сила на дата data: vid 1 - осигурителен, 2 - в системата, 3 - в
        /// предприятието, друго - трудов; години, месеци, дни.
        /// </summary>
        public static void GetStaj(int kadID, DateTime data, out int godini, out int meseci, out int dni, int vid)
        {
            // The column prefix comes from one of four fixed names, and the suffixes _god, _mes
            // and _dni are appended to it.
            string kol;
            switch (vid)
            {
                case 1: kol = "k_os_staj"; break;
                case 2: kol = "k_tr_staj_sis"; break;
                case 3: kol = "k_tr_staj_predpr"; break;
                default: kol = "k_tr_staj"; break;
            }
            // All three stay 0 when no record is in force on data or the query fails.
            godini = meseci = dni = 0;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select " + kol + "_god, " + kol + "_mes, " + kol + "_dni" + vSila, conn);
            cmd.Parameters.AddWithValue("@kad_id", kadID);
            cmd.Parameters.AddWithValue("@data", data);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    godini = (int)Cislo(dr[0]);
                    meseci = (int)Cislo(dr[1]);
                    dni = (int)Cislo(dr[2]);
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KadarCollection::GetStaj", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Записва сметката за НОИ в записите от месеца на data с дата на промяна от data нататък.
        /// </summary>
        public static bool SetNOI_IBANDB(int kadID, DateTime data, string iban, string bic, bool deklarirana)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("update kadri set k_noiiban = @iban, k_noibic = @bic, k_noidekl = @dekl " +
                "where kad_id = @kad_id and k_data_promqna between @ot and @do", conn);
            cmd.Parameters.AddWithValue("@iban", iban ?? "");
            cmd.Parameters.AddWithValue("@bic", bic ?? "");
            cmd.Parameters.AddWithValue("@dekl", deklarirana ? 1 : 0);
            cmd.Parameters.AddWithValue("@kad_id", kadID);
            // From the given day to the last day of its month. Records later in the month are
            // updated, while earlier ones and other months are not.
            cmd.Parameters.AddWithValue("@ot", data.Date);
            cmd.Parameters.AddWithValue("@do", new DateTime(data.Year, data.Month, DateTime.DaysInMonth(data.Year, data.Month)));
            try
            {
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KadarCollection::SetNOI_IBANDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }
        #endregion
    }
}
