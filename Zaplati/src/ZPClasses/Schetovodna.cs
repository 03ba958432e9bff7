/*
 * Represents one accounting interval of an employee's month: the entries, absences and corrections
 * that belong to it, the totals computed from them, and the database rows that store it. A
 * constructor loads the interval row, then its stored extra values, entries, absences, corrections
 * and the derived NCC19 entries, in that order. SmetniSumi must run before any total property is
 * read; it fills the decimal fields from sumators held by the owning SchetovodnaCollection, or
 * merges several intervals through SmetniSumiPeriod for a combined object. Promqna, SazdaiObsta
 * and SazdaiPeriod split or combine the intervals in clSchet. DobaviDB, ObnoviDB, ZapisSumi,
 * KopiraiSlMesec and ZapisPrikliuchena write to the database, and the static helpers query
 * employees directly. Bit 0x02 of the flag marks sums that are closed and read back rather than
 * recomputed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using Zaplati.ZPGlobal;
using Pechat;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Данни за счетоводна информация
    /// <list type="bullet">
    /// <item><term>schetovodna</term>
    /// <description>Данни за хора от съответната счетоводна група</description></item>
    /// <item><term>pera</term>
    /// <description>Начисления</description></item>
    /// <item><term>otsastviq</term>
    /// <description>Отсъствия</description></item>
    /// <item><term>kadr</term>
    /// <description>Данни за служителя</description></item>
    /// </list>
    /// </summary>
    [ImeGrupa("Счетоводна информация", new string[] {
        "Максимален ОсД::5:15","Минимален ОсД::5:15","Всичко начисления::5:15","Всичко удръжки::5:15",
        "Начисления - Удръжки::5:15", "Облагаема сума::5:15", "Намляване на облагаема сума::5:15",
        "База платен отпуск::5:15", "БПО - пълен месец::5:15", "Отработени дни::3:10"}, "")]
    public class Schetovodna : OperaciiDB, IZaPoleta
    {
        private DateTime dRabMesec;             /// <summary>Месец за който се начисляват</summary>
        private KadarCollection kOwnerKad;      /// <summary>Кадрова информация на служителя</summary>

        // The same collection object is taken from every sibling interval and from the owner's
        // schet list, so index-based lookups here and in Promqna, ObnoviDB and DobaviDB all refer
        // to one shared ordering of intervals.
        private SchetovodnaCollection clSchet;  /// <summary>Списък от счетоводните записания при промяна на отработени дни</summary>
        // Besides the positive database ID and 0, the loading constructors set -1 when no row is
        // found or loading throws; DobaviDB inserts for any value of 0 or less, and ObnoviDB and
        // IztriiDB treat values below 1 as unsaved.
        private int iSchetID;                   /// <summary>По-голямо от 0 ако записа е запазен в БД, в противен случай 0</summary>
        private DateTime dDoData;               /// <summary>Край на интервала</summary>
        // Day of the month on which the interval starts; otData builds a date from it, so it must
        // stay between 1 and the number of days in dRabMesec's month.
        private int iOtDen;                     /// <summary>Ако е първия интервал за промяна на отработени дни е 1 в противен случай number > 1</summary>
        internal StariSumiCollection clStariSumi; /// <summary>Списък от старите суми на кадъра</summary>
        private PeroCollection clPera;          /// <summary>Начисления за съответните счетоводни записания</summary>
        private PeroCollection clOtsastviq;     /// <summary>Отсъствия за съответните счетоводни записания</summary>
        private PeroCollection clKorekcii;      /// <summary>Корекции за съответните счетоводни записания</summary>
        // Snapshot of clKorekcii taken after loading or copying; vkliucheniKorekcii rebuilds
        // clKorekcii from it when corrections are switched back on.
        private PeroCollection clKorekciiCopy;  /// <summary>Корекции за съответните счетоводни записания</summary>
        private PeroCollection clOsigNcc19;     /// <summary>Осигурителни доходи за НСК в/у изпълнение с НЦК</summary>
        // Position of this interval inside clSchet, 0 for the first; DobaviDB and ObnoviDB store
        // the ID of the interval at position iIxClSchet - 1 as sbor_sch, and IztriiPromenena
        // refuses to delete position 0.
        private int iIxClSchet;                 /// <summary>Индекс на съответната счетоводна информация в списъка от такива със същия номер</summary>
        // Bit 0x02 is read and written by prikliucheniSumi and is set on the rows written by
        // ZapisPrikliuchena; ResetSmqtaneSchet clears bit 0 in the stored value of rows where bit
        // 0x02 is clear.
        private uint iFlag;                     /// <summary>Флаг</summary>
        // Set only by SazdaiObsta; when true, SmetniSumi skips its own pass and merges intervals 0
        // to iIxClSchet through SmetniSumiPeriod, and danOsnova applies its deduction regardless
        // of the index.
        private bool bObsta;
        // When true, absences and corrections are left out of SmetniSumi, fBazaIT is accumulated,
        // and the DniOtsastva and DniBolnichen methods return 0; SmetniSumi sets it on a private
        // copy to compute the full-month base.
        private bool bPalenMesec;
        private bool bDogRZ;
        // Starts as true so corrections take part in sums until vkliucheniKorekcii is set to
        // false.
        private bool bVklKorekcii = true;
        private Grafik csGrafik;                /// <summary>Данни за графика</summary>

        internal decimal fSumaOZ;               /// <summary>Сума от тип ОЗ преобладаващия за мястото на работа и длъжността (използва се при коефициент ОЗ/БПО)</summary>
        internal decimal fSumaT1;               /// <summary>Сума от всички начисления от тип ОЗ</summary>
        internal decimal fSumaT10;              /// <summary>Сума от всички начисления от тип Работна заплата</summary>
        public decimal fFrzSuma;                /// <summary>Сума на ТРЗ - първата категория осигуровки</summary>
        internal decimal fOblSuma;              /// <summary>Сума на облагаемият доход</summary>
        public decimal fBolSuma;                /// <summary>Сума на облагаемият доход за болнични</summary>
        internal decimal fSocSuma;              /// <summary>Сума на СО - втората категория осигуровки</summary>
        internal decimal f222Suma;              /// <summary>Сума на начисленията дееца от 222 която подлежат УРД</summary>
        internal decimal fSumaNach;             /// <summary>Сума на всички начисления</summary>
        internal decimal fSumaUdr;              /// <summary>Сума на всички удръжки</summary>
        internal decimal fMaxOsd;               /// <summary>Максимален осигурителен доход в брутен размер</summary>
        internal decimal fMinOsd;               /// <summary>Минимален осигурителен доход в брутен размер</summary>
        internal decimal fSumaNeplaten;         /// <summary>Сума на осигурителният доход на работника който е ухал/отптчина лично</summary>
        internal decimal fSumaNeplatenL;        /// <summary>Сума на осигурителният доход на работника който е ухал/отптчина лично който подлежат на 10.0/ТЗПОЛ</summary>
        internal decimal fBazaPO;               /// <summary>База за изчисляване на сумата за платен отпуск</summary>
        internal decimal fBPOPM;                /// <summary>База за изчисляване на сумата за платен отпуск цял месец</summary>
        internal decimal fZOObez;               /// <summary>База за изчисляване вноски за допълнительно обезпечение</summary>
        internal decimal fBazaIT;               /// <summary>База за изчисляване на сумата за начисления за допълнителен трудов стаж</summary>
        internal decimal fNamalqvaneOblS;       /// <summary>Облагаема сума, която се намалява с размер на социалните осигуровки</summary>
        internal decimal fDanPodpor;            /// <summary>Данъчна основа след приспадане на облекченията</summary>
        // Recomputed at the end of SmetniSumi and SmetniSumiPeriod; it stays 0 when there is no
        // t39 absence.
        public byte nach222;                    /// <summary>Началото на 222 дена през счетоводният период</summary>
        public byte krai222;                    /// <summary>Края на 222 дена през счетоводният период</summary>
        private int kadOid;                     /// <summary>Групата за длъжност за съответния период</summary>
        internal decimal fUdarjanDod;
        
        /// <summary>Зарежда счетоводна информация по съответният номер.<para>
        /// В случай, че счетоводната информация се държи, кадровата информация е вече заредена от OwnerColl.</para></summary>
        /// <param name="id">ID на счетоводната информация</param>
        /// <param name="kad">Кадъра на чиято кадрова информация се държи счетоводната</param>
        public Schetovodna(int id, KadarCollection kad)
        {
            // Stored first so the early return for a missing row can still replace it with -1.
            iSchetID = id;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // The query returns at most one row per schet_id; the row gives the month, end date,
            // flag and employee used by every later step.
            comm.CommandText = "select * from schetovodna where schet_id = " + id.ToString();

            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();

                // A missing row still leaves every collection non-null, so callers can iterate the
                // empty object without checks.
                if (!reader.HasRows)    // Няма счетоводна информация
                {
                    // -1 marks the object as unsaved; DobaviDB will insert a new row for it.
                    iSchetID = -1;
                    clPera = new PeroCollection();
                    clOtsastviq = new PeroCollection();
                    clKorekcii = new PeroCollection();
                    clKorekciiCopy = new PeroCollection();
                    clOsigNcc19 = new PeroCollection();
                    iOtDen = 1;
                    kadOid = -1;
                    clStariSumi = new StariSumiCollection();
                    // With an owner given, the empty object takes the owner's month and interval
                    // list; without one, dRabMesec and clSchet stay at their defaults.
                    if (kad != null)
                    {
                        dRabMesec = kad.rabMesec;
                        // The interval covers the whole month, for example day 1 to day 30 in a
                        // 30-day month.
                        dDoData = new DateTime(dRabMesec.Year, dRabMesec.Month, DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month));
                        kOwnerKad = kad;
                        clSchet = kOwnerKad.schet;
                    }
                    return;
                }
                // Only the first row is read, because schet_id identifies one interval.
                reader.Read();

                dRabMesec = reader.GetDateTime(reader.GetOrdinal("rab_mesec"));
                dDoData = reader.GetDateTime(reader.GetOrdinal("do_data"));
                // The column is read as int and then reinterpreted as uint, so the bit pattern is
                // kept even if the stored number is negative.
                iFlag = (uint)(int)reader["flag"];
                int kad_id = reader.GetInt32(reader.GetOrdinal("kad_id"));
                // When no owner is passed, the owner collection is built from the row's employee
                // ID and month, which is more work than reusing a given one.
                if (kad == null)
                {
                    kOwnerKad = new KadarCollection(kad_id, dRabMesec);
                }
                else
                {
                    kOwnerKad = kad;
                }
                // The reader is closed before ZarediDanni runs a second command on the same
                // connection.
                reader.Close();
                csGrafik = kOwnerKad.grafik;
                // The group of the employee at the interval's end date decides the minimum
                // insurable income in SmetniSumi.
                kadOid = kOwnerKad[dDoData].oid;

                // Loads the four stored values (fBPOPM, fSumaOZ, fMaxOsd, fMinOsd) that SmetniSumi
                // keeps when the sums are closed.
                ZarediDanni(conn);

                // clSchet must be set here, before ZarediOtsastviq, because that query filters by
                // clSchet.kadID and clSchet.promBazi.
                clSchet = kOwnerKad.schet;
                clSchet.kadID = kad_id;

                // ZarediNCC19 runs after this line because it derives its entries from clPera; the
                // absences and corrections are loaded on the same open connection.
                clPera = new PeroCollection(this, TipPeroCollection.schetovodna, dRabMesec);
                clOtsastviq = new PeroCollection();
                clKorekcii = new PeroCollection();
                clOsigNcc19 = new PeroCollection();
                ZarediOtsastviq(conn);
                ZarediKorekcii(conn);
                ZarediNCC19();
            }
            catch (Exception e)
            {
                // Errors are shown to the user instead of being thrown; the object keeps whatever
                // was loaded before the failure, with its ID set to -1.
                MessageBox.Show(e.Message, "Schetovodna", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iSchetID = -1;
            }
            finally
            {
                // The connection is closed on every path, including the early return for a missing
                // row.
                conn.Close();
            }
            // Reached after a successful load or a caught error, but not after the early return
            // for a missing row, which sets an empty collection instead.
            clStariSumi = new StariSumiCollection(clSchet.kadID);
        }
        /// <summary>Зарежда счетоводна информация по съответният номер.<para>
        /// В случай, че счетоводната информация се държи, кадровата информация е вече заредена от Kadar.</para></summary>
        /// <param name="id">ID на счетоводната информация</param>
        /// <param name="sc">Колекцията от всички счетоводни записания на един служител за месеца</param>
        public Schetovodna(int id, SchetovodnaCollection sc)
        {
            // Unlike the first constructor, this one never sets kOwnerKad; the ownerKad property
            // loads it on first use from clSchet.kadID.
            iSchetID = id;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select * from schetovodna where schet_id = " + id.ToString();

            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();

                // A missing row leaves clSchet, dRabMesec and dDoData unset, so the result has
                // empty collections but no month or interval list.
                if (!reader.HasRows)    // Няма счетоводна информация
                {
                    iSchetID = -1;
                    iOtDen = 1;
                    kadOid = -1;

                    clPera = new PeroCollection();
                    clOtsastviq = new PeroCollection();
                    clKorekcii = new PeroCollection();
                    clKorekciiCopy = new PeroCollection();
                    clOsigNcc19 = new PeroCollection();
                    clStariSumi = new StariSumiCollection();
                    return;
                }
                reader.Read();

                dRabMesec = reader.GetDateTime(reader.GetOrdinal("rab_mesec"));
                dDoData = reader.GetDateTime(reader.GetOrdinal("do_data"));
                iFlag = (uint)(int)reader["flag"];
                int kad_id = reader.GetInt32(reader.GetOrdinal("kad_id"));

                // Without a collection, one is loaded for the employee and month of the row; the
                // third argument is passed as false.
                if (sc == null)
                {
                    sc = new SchetovodnaCollection(kad_id, dRabMesec, false);
                }
                clSchet = sc;
                reader.Close();
                // The schedule and the group ID are loaded straight from the database, not from an
                // owner KadarCollection.
                csGrafik = new Grafik(kad_id, dRabMesec);
                kadOid = KadarCollection.GetOidDB(kad_id, dDoData);

                ZarediDanni(conn);

                clPera = new PeroCollection(this, TipPeroCollection.schetovodna, dRabMesec);
                clOtsastviq = new PeroCollection();
                clKorekcii = new PeroCollection();
                clOsigNcc19 = new PeroCollection();
                ZarediOtsastviq(conn);
                ZarediKorekcii(conn);
                ZarediNCC19();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iSchetID = -1;
            }
            finally
            {
                conn.Close();
            }
            // Loads the old sums for the employee of the interval list, after both a successful
            // load and a caught error.
            clStariSumi = new StariSumiCollection(clSchet.kadID);
        }
        public Schetovodna(Schetovodna schet)
        {
            // Field-by-field copy; iSchetID is not copied and stays 0, so the copy is treated as
            // unsaved and DobaviDB inserts it as a new row.
            dRabMesec = schet.rabMesec;
            iOtDen = schet.otDen;
            dDoData = schet.doData;
            iFlag = schet.flag;

            // Each item in the new collections is pointed at this object, because the entries
            // compute their sums through their schetovodna reference.
            clPera = new PeroCollection(schet.pera, true);
            for (int i = 0; i < clPera.Count; i++)
            {
                clPera[i].schetovodna = this;
            }
            clOtsastviq = new PeroCollection(schet.otsastviq, true);
            for (int i = 0; i < clOtsastviq.Count; i++)
            {
                clOtsastviq[i].schetovodna = this;
            }

            clKorekcii = new PeroCollection(schet.korekcii, true);
            for (int i = 0; i < clKorekcii.Count; i++)
            {
                clKorekcii[i].schetovodna = this;
            }
            // The snapshot is rebuilt from the new clKorekcii rather than from the source's
            // snapshot, so corrections removed from the source before copying are not restored by
            // vkliucheniKorekcii.
            clKorekciiCopy = new PeroCollection(clKorekcii, true);
            for (int i = 0; i < clKorekciiCopy.Count; i++)
            {
                clKorekciiCopy[i].schetovodna = this;
            }
            // Tip93 entries also hold a t12 entry in pero12, which is re-pointed too so that both
            // objects compute against the copy.
            clOsigNcc19 = new PeroCollection(schet.osigNCC19, true);
            for (int i = 0; i < clOsigNcc19.Count; i++)
            {
                clOsigNcc19[i].schetovodna = this;
                ((Tip93)clOsigNcc19[i]).pero12.schetovodna = this;
            }
            // The interval list, index, owner, schedule and group ID are assigned from the source,
            // while bObsta, bPalenMesec and all the decimal totals keep their defaults until
            // SmetniSumi runs.
            clSchet = schet.schetovodni;
            iIxClSchet = schet.ixClSchetovodna;
            kOwnerKad = schet.ownerKad;
            csGrafik = schet.csGrafik;
            kadOid = schet.kadOid;
            // Requires the source to have a non-null interval list, since its kadID is read here.
            clStariSumi = new StariSumiCollection(clSchet.kadID);
        }
        /// <summary>Създаване на счетоводна информация без нищо в нея</summary>
        public Schetovodna()
        {
            // An empty interval for the application's current working month, covering the whole
            // month.
            dRabMesec = Global.rabMesec;
            iOtDen = 1;
            dDoData = new DateTime(dRabMesec.Year, dRabMesec.Month, DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month));

            clPera = new PeroCollection();
            clOtsastviq = new PeroCollection();
            clKorekcii = new PeroCollection();
            clKorekciiCopy = new PeroCollection();
            clOsigNcc19 = new PeroCollection();
            // The new, empty interval list is not linked to this object, and iIxClSchet 0 marks
            // the object as the first interval.
            clSchet = new SchetovodnaCollection();
            clStariSumi = new StariSumiCollection();
            iIxClSchet = 0;
            iFlag = 0;
            // The schedule is built from the month alone, without an employee.
            csGrafik = new Grafik(dRabMesec);
            kadOid = -1;
        }

        #region propertyta
        /// <summary>Дали обектът е сумарен за няколко интервала</summary>
        public bool obsta
        {
            get
            {
                return bObsta;
            }
        }
        /// <summary>
        /// На този въпрос се отговаря с ДА или НЕ. Използва се, когато трудовият договор
        /// е прекратен по „чл. 70“ - отпътуване в чужбина и лицето е получило възнаграждение и след
        /// като е отпътувало. В този случай това лице все пак отчита данъци и осигуровки през този месец
        /// които впоследствие трябва да възстанови. Този въпрос има отговор ДА когато се определя, че 
        /// импортираните дни не са за пълният месец по щатното разписание.
        /// </summary>
        public bool palenMesec
        {
            get
            {
                return bPalenMesec;
            }
            set
            {
                // Only the stored flag changes; the totals are not recomputed until SmetniSumi is
                // called again.
                if (bPalenMesec != value)
                {
                    bPalenMesec = value;
                }
            }
        }
        /// <summary>
        /// Договорено е осигуряване в ПО при условията на чл. 102, ал. 7 от КСО. Определя се при договорени условия, че при наличие на трудов договор
        /// с определено отработено време по щатното разписание на фирмата и хоноруван договор с
        /// възложител - същата фирма, лицето прилага 28,8% за първия работодател, при условие че
        /// общото му преработване ще бъде съобразено с максималният размер на осигурителният доход
        /// в страната съгласно чл.6 от КСО за същата календарна година. Полето има отговор ДА когато
        /// фирмата е договорила осигуряване в ПО при условията на чл. 102, ал. 7 от КСО и лицето е
        /// осигурено за СО по същото правоотношение.
        /// </summary>
        public bool dogovorenaRZ
        {
            get
            {
                return bDogRZ;
            }
            set
            {
                if (bDogRZ != value)
                {
                    bDogRZ = value;
                }
            }
        }
        /// <summary>Флаг указващ дали да се смятат/не смятат корекции</summary>
        public bool vkliucheniKorekcii
        {
            get
            {
                return bVklKorekcii;
            }
            set
            {
                // Every interval in clSchet gets the same value through the field, not through
                // this property, so the corrections of the other intervals are not rebuilt or
                // filtered here.
                bVklKorekcii = value;
                if (clSchet != null)
                {
                    for (int i = 0; i < clSchet.Count; i++)
                    {
                        clSchet[i].bVklKorekcii = value;
                    }
                }

                // Turning corrections on rebuilds clKorekcii from the snapshot and points each
                // item back at this object.
                if (value)
                {
                    clKorekcii = new PeroCollection(clKorekciiCopy, true);
                    foreach (Pero per in clKorekcii)
                    {
                        per.schetovodna = this;
                    }
                }
                else
                {
                    // Turning them off removes only t99 entries; Tip98 corrections stay in
                    // clKorekcii and keep counting in sums.
                    clKorekcii.IztriiPoTipPero(TIP_PERO.t99_CORDOP_TYPE);
                }
            }
        }
        /// <summary>Начисленията преди обработката им</summary>
        public PeroCollection pera
        {
            get
            {
                return clPera;
            }
            set
            {
                this.clPera = value;
            }
        }
        /// <summary>Отсъствия преди обработка</summary>
        public PeroCollection otsastviq
        {
            get
            {
                return clOtsastviq;
            }
            set
            {
                // Without an interval list the value is ignored.
                if (clSchet == null)
                {
                    return;
                }
                // The value is not stored on this object directly; every interval in clSchet,
                // including this one when it is in the list, gets its own copy with each item
                // pointed back at that interval.
                for (int i = 0; i < clSchet.Count; i++)
                {
                    clSchet[i].clOtsastviq = new PeroCollection(value, true);
                    for (int j = 0; j < clSchet[i].clOtsastviq.Count; j++)
                    {
                        clSchet[i].clOtsastviq[j].schetovodna = clSchet[i];
                    }
                }
            }
        }
        /// <summary>Корекции преди обработката им</summary>
        public PeroCollection korekcii
        {
            get
            {
                return clKorekcii;
            }
            set
            {
                clKorekcii = value;
            }
        }
        /// <summary>Осигурителни доходи за НСК в/у договори СПСОЛ, СОЛ и хоноров договори</summary>
        public PeroCollection osigNCC19
        {
            get
            {
                return clOsigNcc19;
            }
            set
            {
                this.clOsigNcc19 = value;
            }
        }
        /// <summary>Край на интервала</summary>
        public DateTime doData
        {
            get
            {
                return dDoData;
            }
            set
            {
                dDoData = value;
            }
        }
        /// <summary>Начало на интервала</summary>
        public int otDen
        {
            get
            {
                return iOtDen;
            }
            set
            {
                iOtDen = value;
            }
        }
        /// <summary>Начало на интервала</summary>
        public DateTime otData
        {
            get
            {
                // Throws ArgumentOutOfRangeException if otDen is 0 or beyond the last day of
                // dRabMesec's month.
                return new DateTime(dRabMesec.Year, dRabMesec.Month, otDen);
            }
        }
        /// <summary>За кой месец се отнася счетоводната информация</summary>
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
        /// <summary>ID в таблицата Schetovodna</summary>
        public int schetID
        {
            get
            {
                return iSchetID;
            }
            set
            {
                iSchetID = value;
            }
        }
        /// <summary>Флаг за счетоводната информация</summary>
        public uint flag
        {
            get
            {
                return iFlag;
            }
            set
            {
                iFlag = value;
            }
        }
        /// <summary>Индикация дали сумата вече е приключена</summary>
        public bool prikliucheniSumi
        {
            get
            {
                return ((iFlag & 0x02u) != 0x0000);
            }
            set
            {
                // Closed sums for the current working month cannot be changed through this setter;
                // the assignment is ignored.
                if (dRabMesec == Global.tekMesec)
                {
                    return;
                }

                // Only bit 0x02 is changed; other bits of the flag are kept.
                uint flag = 0x02u;
                if (value)
                {
                    iFlag |= flag;
                }
                else
                {
                    iFlag &= ~flag;
                }
            }
        }
        /// <summary>Собственик на текущият клас</summary>
        public KadarCollection ownerKad
        {
            get
            {
                // Loaded lazily from the interval list's employee ID, which the second constructor
                // relies on since it never sets the owner.
                if (kOwnerKad == null)
                {
                    kOwnerKad = new KadarCollection(clSchet.kadID, dRabMesec);
                }
                return kOwnerKad;
            }
            set
            {
                kOwnerKad = value;
            }
        }
        /// <summary>Целият списък от промени в отработеното време в рамките на 1 месец за 1 лице</summary>
        public SchetovodnaCollection schetovodni
        {
            get
            {
                return clSchet;
            }
            set
            {
                clSchet = value;
            }
        }
        /// <summary>Индекс на конкретната счетоводна информация за лицето</summary>
        public int ixClSchetovodna
        {
            get
            {
                return iIxClSchet;
            }
            set
            {
                iIxClSchet = value;
            }
        }
        /// <summary>Графикът на служителя</summary>
        public Grafik grafik
        {
            get
            {
                return csGrafik;
            }
        }
        /// <summary>Сбор са всички начисления във времевият интервал</summary>
        public Decimal sumaNachisleniq
        {
            get
            {
                // Rounding is half away from zero: 10.005 gives 10.01 and -10.005 gives -10.01.
                return Math.Round(fSumaNach, 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>Сбор са всички удръжки във времевият интервал</summary>
        public Decimal sumaUdrajki
        {
            get
            {
                return Math.Round(fSumaUdr, 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>Максимален осигурителен доход в брутен размер</summary>
        public Decimal maxOsd
        {
            get
            {
                return fMaxOsd;
            }
        }
        /// <summary>Минимален осигурителен доход в брутен размер</summary>
        public Decimal minOsd
        {
            get
            {
                return fMinOsd;
            }
        }
        /// <summary>База за платен отпуск</summary>
        public Decimal bazaPO
        {
            get
            {
                return Math.Round(fBazaPO, 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>База за платен отпуск за пълен месец</summary>
        public Decimal bpoPM
        {
            get
            {
                return Math.Round(fBPOPM, 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>Облагаема сума за общия доход за месеца но не повече от размера на вноските</summary>
        public Decimal avansovaOblS
        {
            get
            {
                // The taxable income, capped by the t42 and t43 amounts with their Tip98
                // corrections; with fOblSuma 1000 and advances of 300 the result is 300, and with
                // advances of 1500 it is 1000.
                return Math.Round(Math.Min(fOblSuma, SumaPoTip(TIP_PERO.t42_AVANS_TYPE) + SumaPoTip(TIP_PERO.t43_AVANSDOM_TYPE)), 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>Облагаема сума за общия доход за месеца</summary>
        public Decimal oblagaemaSuma
        {
            get
            {
                // In December, when rzSlMesec is set and dodNachisleni is not, the capped advance
                // part is removed: 1000 - 300 gives 700.
                if (schetovodni.promBazi.rzSlMesec && dRabMesec.Month == 12 && !schetovodni.promBazi.dodNachisleni)
                {
                    return Math.Round(fOblSuma - avansovaOblS, 2, MidpointRounding.AwayFromZero);
                }
                return Math.Round(fOblSuma, 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>Облагаема сума за доход за данъчна основа при годишно преизчисляване</summary>
        public Decimal avansovaDanOsn
        {
            get
            {
                // Non-zero only in December when rzSlMesec is set; unlike oblagaemaSuma it does
                // not look at dodNachisleni.
                if (!schetovodni.promBazi.rzSlMesec || dRabMesec.Month != 12)
                {
                    return 0;
                }
                return avansovaOblS;
            }
        }
        /// <summary>Сумаризирана сума в която се съдържат документите за които се дължи данък върху доходите,
        /// както и натрупаните данъци по реда на ЗДДФЛ</summary>
        public decimal danOsnova
        {
            get
            {
                // T55ROS reads oblagaemaSuma again and returns the capped contributions; with
                // taxable 1000, reduction 120.50 and T55ROS 80 the base is 799.50.
                decimal osn = oblagaemaSuma - Math.Round(fNamalqvaneOblS, 2, MidpointRounding.AwayFromZero) - T55ROS(); 
                // The deduction applies only when a t41 entry exists in clPera.
                if (DODInvalidi)
                {
                    // Applied once per month: on the first interval, on the full-month copy, or on
                    // a combined object.
                    if (iIxClSchet == 0 || bPalenMesec || bObsta)
                    {
                        // Before 2008 the deduction is twice the first threshold of the month's
                        // table; from 2008 it is the fixed amount below.
                        if (dRabMesec.Year < 2008)
                        {
                            TablicaDodCollection clTDC = new TablicaDodCollection(dRabMesec);
                            osn -= clTDC[0].nad * 2;
                        }
                        else
                        {
                            osn -= 660;
                        }
                    }
                }
                // Stores the unrounded base as a side effect of reading this property.
                fDanPodpor = osn;
                return Math.Round(osn, 2, MidpointRounding.AwayFromZero); 
            }
        }
        public bool DODInvalidi
        {
            get
            {
                // True when clPera holds an entry of type t41.
                return (clPera[TIP_PERO.t41_DODI_TYPE] != null);
            }
        }
        /// <summary>Призната сума за разходи по чл. 22, ал. 1 от ЗДДФЛ</summary>
        public decimal prRazhodi
        {
            get
            {
                // Without a t48 entry nothing is deducted.
                if (clPera[TIP_PERO.t48_ADOD_TYPE] == null)
                {
                    return 0;
                }
                // Percentage of fFrzSuma: with fFrzSuma 1000 and priznatiRazhodi 25 the result is
                // 250.
                return fFrzSuma * ((Tip48)clPera[TIP_PERO.t48_ADOD_TYPE]).priznatiRazhodi / 100;
            }
        }

        /// <summary>Осигурителна Доход - Основа за изчисляване парите на отпуск за работа при вредни условия на труд бл.47(1)2,3</summary>
        public decimal zoPalnaSuma
        {
            get
            {
                // Uses fields set by SmetniSumi, so it is only meaningful after that call.
                return fOblSuma - prRazhodi + fZOObez + fSumaNeplaten;
            }
        }
        public decimal koefZO
        {
            get
            {
                // The divisor is raised to 0.01 when it is zero or negative so the division cannot
                // fail, and the ratio is capped at 1: with fMaxOsd 3000 and a base of 4000 it is
                // 0.75, with a base of 2000 it is 1.
                return Math.Min(fMaxOsd / Math.Max(zoPalnaSuma, (decimal)0.01), 1);
            }
        }
        #endregion propertyta

        /// <summary>Методът проверява дали двете счетоводни информации са една и съща</summary>
        /// <param name="obj">Сравняваната счетоводна информация</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // obj must be a Schetovodna; the cast throws for any other type or null. Two objects
            // with equal IDs compare equal, including two unsaved ones with ID 0 or -1.
            if (((Schetovodna)obj).schetID == this.iSchetID)
            {
                return true;
            }
            // Different IDs fall back to reference equality.
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            // A saved object hashes to its ID; unsaved ones use the default hash, so an object's
            // hash changes once DobaviDB assigns its ID.
            if (this.iSchetID > 0)
            {
                return this.iSchetID;
            }
            return base.GetHashCode();
        }

        /// <summary>Зарежда допълнителните данни (данни не в начисленията и отсъствията)</summary>
        /// <param name="conn">Connection към SqlDb</param>
        private void ZarediDanni(SqlConnection conn)
        {
            SqlCommand sqlComm = new SqlCommand();
            sqlComm.Connection = conn;
            // Key-value rows for the interval; the value is text that ZapisSumi wrote with
            // decimal.ToString.
            sqlComm.CommandText =
                "select pole, danni from schet_danni where schet_id = " + this.iSchetID;
            SqlDataReader reader = sqlComm.ExecuteReader();

            while (reader.Read())
            {
                // Unknown keys are skipped, so extra rows in schet_danni do not break loading.
                string pole = reader[0].ToString();
                switch (pole)
                {
                    // decimal.Parse uses the current culture, the same one ZapisSumi uses when
                    // writing, so the text must have been written under the same culture settings.
                    case "fBPOPM":
                        fBPOPM = decimal.Parse(reader[1].ToString());
                        break;
                    case "fSumaOZ":
                        fSumaOZ = decimal.Parse(reader[1].ToString());
                        break;
                    case "fMaxOsd":
                        fMaxOsd = decimal.Parse(reader[1].ToString());
                        break;
                    case "fMinOsd":
                        fMinOsd = decimal.Parse(reader[1].ToString());
                        break;
                    default:
                        break;
                }
            }
            reader.Close();
        }
        /// <summary>Зарежда Отсътвията</summary>
        /// <param name="conn">Connection към SqlDb</param>
        public void ZarediOtsastviq(SqlConnection conn)
        {
            // Clearing first makes the method safe to call again on the same object.
            clOtsastviq.Clear();
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
             // Collects the absence entries linked to any interval of the same employee and month
             // whose closed bit matches: 2 when promBazi.izvajdaneKorekcii is set, otherwise 0.
             // Rows whose date2 equals Konstanti.NullDate are left out, and distinct removes
             // duplicates across intervals.
             comm.CommandText = 
                 string.Format(
                 "select pero_id, pero_tip from pera where pero_id in ( select distinct pero_id from schet_pera where date2 <> '{0}' and schet_id in ( select schet_id from schetovodna where kad_id = {1} and rab_mesec = '{2}' and flag & 2 = {3}))",
                 Konstanti.NullDate.ToString("MM-dd-yyyy"), clSchet.kadID, dRabMesec.ToString("MM-dd-yyyy"), clSchet.promBazi.izvajdaneKorekcii ? 2 : 0);
             try
             {
                 SqlDataReader dr = comm.ExecuteReader();
                 int kod = 0;
                 while (dr.Read())
                 {
                     // The first column is the entry ID, passed to the absence type's constructor
                     // together with this interval.
                     kod = (int)dr[0];

                     // Each absence type is built from its ID and kept only if it has at least one
                     // period for this interval (broi > 0).
                     switch ((int)dr[1])
                     {
                         case 11:
                             Tip11 T11 = new Tip11(kod, this);
                             if (T11.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T11);
                             }
                             break;
                         case 114:
                             Tip114 T114 = new Tip114(kod, this);
                             if (T114.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T114);
                             }
                             break;
                         case 115:
                             Tip115 T115 = new Tip115(kod, this);
                             if (T115.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T115);
                             }
                             break;
                         case 116:
                             Tip116 T116 = new Tip116(kod, this);
                             if (T116.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T116);
                             }
                             break;
                         case 117:
                             Tip117 T117 = new Tip117(kod, this);
                             if (T117.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T117);
                             }
                             break;
                         case 20:
                             Tip20 T20 = new Tip20(kod, this);
                             if (T20.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T20);
                             }
                             break;
                         case 21:
                             Tip21 T21 = new Tip21(kod, this);
                             if (T21.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T21);
                             }
                             break;
                         case 22:
                             Tip22 T22 = new Tip22(kod, this);
                             if (T22.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T22);
                             }
                             break;
                         case 23:
                             Tip23 T23 = new Tip23(kod, this);
                             if (T23.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T23);
                             }
                             break;
                         case 24:
                             Tip24 T24 = new Tip24(kod, this);
                             if (T24.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T24);
                             }
                             break;
                         case 25:
                             Tip25 T25 = new Tip25(kod, this);
                             if (T25.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T25);
                             }
                             break;
                         case 26:
                             Tip26 T26 = new Tip26(kod, this);
                             if (T26.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T26);
                             }
                             break;
                         case 27:
                             Tip27 T27 = new Tip27(kod, this);
                             if (T27.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T27);
                             }
                             break;
                         case 28:
                             Tip28 T28 = new Tip28(kod, this);
                             if (T28.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T28);
                             }
                             break;
                         case 39:
                             Tip39 T39 = new Tip39(kod, this);
                             if (T39.broi > 0)
                             {
                                 clOtsastviq.Dobavi(T39);
                             }
                             break;
                         // Types 12 to 19 and any type not listed are read but not added as
                         // absences.
                         case 12:
                             break;
                         case 13:
                             break;
                         case 14:
                             break;
                         case 15:
                             break;
                         case 16:
                             break;
                         case 17:
                             break;
                         case 18:
                             break;
                         case 19:
                             break;
                         default:
                             break;
                     }
                 }
                 // On an exception the error is shown and the collection keeps whatever was added
                 // before it.
                 dr.Close();
             }
             catch (Exception r)
             {
                 // Errors are shown here and not passed on, so the constructor continues with
                 // ZarediKorekcii.
                 MessageBox.Show(r.Message, "Schetovodna::ZarediOtsastviq", MessageBoxButtons.OK, MessageBoxIcon.Error);
             }
        }
        /// <summary>Зарежда корекциите</summary>
        /// <param name="conn">Connection към SqlDb</param>
        private void ZarediKorekcii(SqlConnection conn)
        {
            // Clearing first lets the method reload corrections on the same object.
            clKorekcii.Clear();
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // Only types 98 and 99 are loaded; double1 is the amount, date1 the month (used for
            // Tip99), int1 the code of the corrected entry, int2 the accrual flag, and
            // int3/double2 an optional variant and percentage.
            comm.CommandText = "select p.pero_id, p.pero_tip, p.pero_kod, p.pero_ime, s.double1, s.date1, s.int1, s.int2, s.int3, s.double2 from pera p, schet_pera s where s.schet_id = " + this.iSchetID + " and (p.pero_tip in (98, 99)) and p.pero_id = s.pero_id";
            try
            {
                SqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    // Type 99 keeps the month of the correction and may carry a variant and
                    // percentage; every other row here is type 98.
                    if ((int)reader[1] == 99)  // Корекция за осигуровки
                    {
                        Tip99 TC = new Tip99();
                        TC.peroId = (int)reader[0];
                        TC.schetovodna = this;
                        TC.kodPero = (int)reader[2];
                        TC.imePero = reader[3].ToString();
                        TC.suma = decimal.Parse(reader[4].ToString());
                        TC.mesec = DateTime.Parse(reader[5].ToString());
                        // int2 equal to 1 marks the corrected entry as an accrual; any other value
                        // marks a deduction.
                        TC.korNach = (((int)reader[7] == 1) ? true : false);
                        TC.nachislenie = TC.korNach;
                        TC.korPero = new Pero((int)reader[6], TC.korNach);
                        TC.korPero.schetovodna = this;
                        TC.korPero.ZadaiFlagove();
                        TC.ZadaiFlagove();
                        // int3 is optional; when it is NULL, pero97OsD and pero97Procent keep
                        // their defaults.
                        if (!reader.IsDBNull(8))
                        {
                            TC.pero97OsD = (VidOsD)(int)reader[8];
                            TC.pero97Procent = (float)(decimal)reader[9];
                        }
                        clKorekcii.Dobavi(TC);
                    }
                    else   // Другите корекции
                    {
                        // Tip98 corrections have no month, so KorekciiPoKod's month filters never
                        // apply to them.
                        Tip98 TC = new Tip98();
                        TC.peroId = (int)reader[0];
                        TC.schetovodna = this;
                        TC.kodPero = (int)reader[2];
                        TC.imePero = reader[3].ToString();
                        TC.suma = decimal.Parse(reader[4].ToString());
                        TC.korNach = (((int)reader[7] == 1) ? true : false);
                        TC.nachislenie = TC.korNach;
                        TC.korPero = new Pero((int)reader[6], TC.korNach);
                        TC.korPero.schetovodna = this;
                        TC.korPero.ZadaiFlagove();
                        TC.ZadaiFlagove();
                        clKorekcii.Dobavi(TC);
                    }
                }
                reader.Close();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Schetovodna::ZarediKorekcii", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // The snapshot is taken even after an error, so vkliucheniKorekcii restores exactly
            // what was loaded.
            clKorekciiCopy = new PeroCollection(clKorekcii, true);
        }
        /// <summary>Зарежда осигурителните доходи за НСК</summary>
        private void ZarediNCC19()
        {
            // ZO collects the t47, t64 and t97 entries and CC the t12 entries; each pair produces
            // one Tip93 entry.
            PeroCollection ZO = new PeroCollection();
            ZO = clPera.PeraPoTip(TIP_PERO.t47_ZO_TYPE, TIP_PERO.t64_LO_TYPE, TIP_PERO.t97_OsVn_TYPE);
            PeroCollection CC = new PeroCollection();
            CC = clPera.PeraPoTip(TIP_PERO.t12_CC19_TYPE);

            // A cross product: with two t12 entries and three qualifying contribution entries, six
            // Tip93 entries are added.
            foreach (Tip12 peroC in CC)
            {
                foreach (Pero per in ZO)
                {
                    // t64 and t97 entries qualify only with variant 0 or OblagS; every t47 entry
                    // qualifies.
                    if (per.tipPero == TIP_PERO.t64_LO_TYPE)
                    {
                        Tip64 clLO = (Tip64)per;
                        // The new entry takes its name and percentage from the contribution and
                        // points to the t12 entry through pero12.
                        if (clLO.variant == 0 || clLO.variant == VidOsD.OblagS)
                        {
                            Tip93 LO = new Tip93(this);
                            LO.pero12 = peroC;
                            LO.imePero = per.imePero;
                            LO.procent = clLO.procent;
                            clOsigNcc19.Dobavi(LO);
                        }
                    }
                    else if (per.tipPero == TIP_PERO.t47_ZO_TYPE)
                    {
                        // t47 entries are added with no variant check.
                        Tip93 ZO1 = new Tip93(this);
                        ZO1.pero12 = peroC;
                        ZO1.imePero = per.imePero;
                        ZO1.procent = ((Tip47)per).procent;
                        clOsigNcc19.Dobavi(ZO1);
                    }
                    else if (per.tipPero == TIP_PERO.t97_OsVn_TYPE)
                    {
                        // Same rule as for t64: only variant 0 or OblagS produces a Tip93 entry.
                        Tip97 clOsVn = (Tip97)per;
                        if (clOsVn.variant == 0 || clOsVn.variant == VidOsD.OblagS)
                        {
                            Tip93 OsVn = new Tip93(this);
                            OsVn.pero12 = peroC;
                            OsVn.imePero = per.imePero;
                            OsVn.procent = clOsVn.procent;
                            clOsigNcc19.Dobavi(OsVn);
                        }
                    }
                }
            }
        }
        /// <summary>Занулява сумирането на всички наличия в източниците на данни в класа</summary>
        public void ZanuliSumiPera()
        {
            // Clearing smetnataSuma on entries, absences and corrections marks their sums as not
            // yet calculated before a new pass.
            int i = 0;
            for (i = 0; i < clPera.Count; i++)
            {
                clPera[i].smetnataSuma = false;
            }
            for (i = 0; i < clOtsastviq.Count; i++)
            {
                clOtsastviq[i].smetnataSuma = false;
            }
            for (i = 0; i < clKorekcii.Count; i++)
            {
                clKorekcii[i].smetnataSuma = false;
            }
        }
        /// <summary>Сумира всички начисления/удръжки на съответен обект от тип Schetovodna</summary>
        public void SmetniSumi()
        {
            // Every accumulator is reset before summing, so repeated calls do not add up; fSumaOZ,
            // fBPOPM, fMaxOsd and fMinOsd are reset only below, for sums that are not closed.
            f222Suma = 0;
            fBolSuma = 0;
            fFrzSuma = 0;
            fOblSuma = 0;
            fSocSuma = 0;
            fSumaNach = 0;
            fSumaT1 = 0;
            fSumaT10 = 0;
            fSumaUdr = 0;
            fSumaNeplaten = 0;
            fSumaNeplatenL = 0;
            fNamalqvaneOblS = 0;
            fBazaPO = 0;
            fZOObez = 0;
            fBazaIT = 0;
            // Stays 0 when the sums are closed or the month is before 2003, which makes the
            // sickness minimum below a no-op.
            decimal dnevenMinOsd = 0;
            // A combined object merges the intervals up to its index instead of summing its own
            // collections.
            if (bObsta)
            {
                SmetniSumiPeriod(0, iIxClSchet);
                return;
            }
            // Each sumator from the interval list names the entry codes that belong to one total;
            // the keys are used as they are stored there.
            Sumator smOsdNach = clSchet.sumatoriOsd[1];
            Sumator smOsdBol = clSchet.sumatoriOsd[2];
            Sumator smOsdSoc = clSchet.sumatoriOsd[3];
            Sumator smOsdBPO = clSchet.sumatoriOsd[4];
            Sumator sm222 = clSchet.sumatoriOsd[-1000];
            Sumator smZOObez = clSchet.sumatoriOsd[-1003];
            Sumator smBazaIT = clSchet.sumatoriOsd[5];

            // Absence days are recalculated first, because the day counts and sums below depend on
            // them.
            foreach (Otsastvie T1 in clOtsastviq)
            {
                T1.SmetniDni();
            }
            // Closed sums keep the values loaded by ZarediDanni; only open sums recompute the
            // maximum, minimum and full-month base.
            if (!prikliucheniSumi)
            {
                fSumaOZ = 0;
                fBPOPM = 0;
                fMaxOsd = 0;
                fMinOsd = 0;

                // The owner is loaded with this interval list so that the owner and this object
                // share the same intervals.
                if (kOwnerKad == null)
                {
                    ownerKad = new KadarCollection(schetovodni.kadID, dRabMesec, clSchet);
                }

                // Entries must recalculate, so their cached sums are marked stale before any total
                // is read.
                ZanuliSumiPera();

                // Before 2002 the maximum is ten times the minimum wage: with minZap 100 it is
                // 1000.
                fMaxOsd = dRabMesec.Year >= 2002 ? schetovodni.promBazi.maxOsd : 10 * schetovodni.promBazi.minZap;
                // Falls back to the group from the end date when no group ID was loaded.
                int kod = (kadOid == -1) ? new Oid(dDoData).kod : kadOid;
                fMinOsd = OsPrag.Min_Osd(kod, kOwnerKad[dDoData].kvGrupa.nom, dDoData);

                try
                {
                    // Counts t11 absence days and, from 2007, t25 days when the first sumator
                    // contains a t25 entry; these days are added to worked days for the minimum.
                    int dniBoln = DniOtsastvaPoTip(TIP_PERO.t11_REDOTP_TYPE, false);
                    // Both counts are 0 on a full-month copy, because DniOtsastvaPoTip returns 0
                    // when bPalenMesec is set.
                    if (dRabMesec.Year >= 2007 && smOsdNach.pera.PeraPoTip(TIP_PERO.t25_BOLNR_TYPE).Count > 0)
                    {
                        dniBoln += DniOtsastvaPoTip(TIP_PERO.t25_BOLNR_TYPE, false);
                    }
                    // No minimum applies before 2003.
                    if (dRabMesec.Year < 2003)
                    {
                        fMinOsd = 0;
                    }
                    else
                    {
                        // The working days of the month come from the employee's schedule for one
                        // VO id and from the calendar otherwise; a zero divisor is caught below.
                        if (ownerKad[dDoData].VO.id == 16)
                        {
                            dnevenMinOsd = fMinOsd / (decimal)ownerKad.grafik.rabDni;
                        }
                        else
                        {
                            dnevenMinOsd = fMinOsd / (decimal)FrmKalendar.GetRabDniMesec(dRabMesec);
                        }
                        // Daily minimum times worked plus leave days: 600 over 20 working days is
                        // 30 a day, and with 15 worked days and 3 leave days the minimum is 540.
                        fMinOsd = Math.Round(dnevenMinOsd * (decimal)(ownerKad.GetOtrDni(iOtDen, dDoData.Day) + dniBoln), 2, MidpointRounding.AwayFromZero);
                        // A shortened working day scales the minimum: 540 with prodRabDen 4 and
                        // palenRabDen 8 becomes 270.
                        if (ownerKad[dDoData].prodRabDen > 0)
                        {
                            fMinOsd *= (decimal)ownerKad[dDoData].prodRabDen / (decimal)ownerKad.palenRabDen;
                        }
                    }
                }
                catch (DivideByZeroException)
                {
                    // Decimal division by zero throws DivideByZeroException; the minimum is then
                    // dropped to 0 instead of failing the whole calculation.
                    fMinOsd = 0;
                }

                // The first t96 entry with variant 0 can override the limits: ogranichenie 1 sets
                // the maximum, 2 the minimum, 3 both.
                for (int i = 0; i < clPera.Count; i++)
                {
                    if ((clPera[i].tipPero == TIP_PERO.t96_OsD_TYPE) && ((Tip96)clPera[i]).variant == 0)
                    {
                        if (((Tip96)clPera[i]).ogranichenie == 1)
                        {
                            fMaxOsd = ((Tip96)clPera[i]).maxOsd;
                        }
                        else if (((Tip96)clPera[i]).ogranichenie == 2)
                        {
                            fMinOsd = ((Tip96)clPera[i]).minOsd;
                        }
                        else if (((Tip96)clPera[i]).ogranichenie == 3)
                        {
                            fMaxOsd = ((Tip96)clPera[i]).maxOsd;
                            fMinOsd = ((Tip96)clPera[i]).minOsd;
                        }
                        // Only the first matching t96 entry is used.
                        break;
                    }
                }
                // For a partial interval, the full-month base comes from a copy with palenMesec
                // set, whose own SmetniSumi does not recurse again because its bPalenMesec is
                // true.
                if (!bPalenMesec)
                {
                    // The copy starts with ID 0 and the same flag, so it also takes the open-sums
                    // path.
                    Schetovodna schet = new Schetovodna(this);
                    schet.palenMesec = true;
                    schet.SmetniSumi();
                    // fBPOPM takes the copy's leave base and fBazaIT its base, since fBazaIT
                    // accumulates only when bPalenMesec is true.
                    fBPOPM = schet.fBazaPO;
                    fBazaIT = schet.fBazaIT;
                }
            }

            PeroCollection Pera;
            // A working collection built from clPera with the second argument false, so that t96
            // entries can be removed and absences and corrections added without changing clPera.
            Pera = new PeroCollection(clPera, false);
            // The t96 entries are taken out so they do not count as accruals in the totals.
            PeroCollection peraOsD = Pera.PeraPoTip(TIP_PERO.t96_OsD_TYPE);

            // Изчиствам ОсД, за да го подменя с нов
            Pera.IztriiPoTipPero(TIP_PERO.t96_OsD_TYPE);
            // On a full-month copy only plain entries count; absences and corrections are left
            // out.
            if (!bPalenMesec)
            {
                Pera.Dobavi(clOtsastviq);
                Pera.Dobavi(clKorekcii);
            }

            // Accruals are summed here; deductions follow after the unpaid-absence totals.
            PeroCollection clTmp = Pera.NachisleniqPoNiva(-1);
            decimal suma = 0;
            for (int i = 0; i < clTmp.Count; i++)
            {
                // Each entry contributes its rounded sum, and only entries with sumira set count
                // toward the accrual total.
                suma = clTmp[i].zakraglenaSumaPero;
                if (clTmp[i].sumira)
                {
                    fSumaNach += suma;
                }
                // A voucher needs both its own entry and its voucher entry in the working
                // collection; a missing one is taken from clPera on the deduction side.
                if (clTmp[i].tipPero == TIP_PERO.t90_VAUCHER_TYPE)
                {
                    Tip90 vaucher = clTmp[i] as Tip90;
                    if (Pera[vaucher.kodPero, false] == null && clPera[vaucher.kodPero, false] != null)
                    {
                        Pera.Dobavi(clPera[vaucher.kodPero, false]);
                    }
                    if (Pera[vaucher.kodPeroVaucher, false] == null && clPera[vaucher.kodPeroVaucher, false] != null)
                    {
                        Pera.Dobavi(clPera[vaucher.kodPeroVaucher, false]);
                    }
                }
                // A correction whose corrected entry gives NachUdr 3 gets a copied deduction twin,
                // added to clKorekcii and to the working collection unless it is already present;
                // the deduction loop below then picks it up.
                if (clTmp[i].IsKorekciq())
                {
                    Pero kor = Kopirane<Pero>.Kopirai(clTmp[i]);
                    // The copy has its accrual flags cleared and is pointed at this object before
                    // ZadaiFlagove so its flags follow the deduction side.
                    if (clTmp[i].tipPero == TIP_PERO.t99_CORDOP_TYPE && Pero.NachUdr(((Tip99)clTmp[i]).korPero.tipPero) == 3)
                    {
                        ((Tip99)kor).korNach = false;
                        ((Tip99)kor).korPero.nachislenie = false;
                        kor.schetovodna = this;
                        kor.ZadaiFlagove();
                        // SadarjaPero prevents adding the same twin again on repeated calls of
                        // SmetniSumi.
                        if (!clKorekcii.SadarjaPero(kor))
                        {
                            clKorekcii.Dobavi(kor);
                            Pera.Dobavi(kor);
                        }
                    }
                    else if (clTmp[i].tipPero == TIP_PERO.t98_CORRECT_TYPE && Pero.NachUdr(((Tip98)clTmp[i]).korPero.tipPero) == 3)
                    {
                        ((Tip98)kor).korNach = false;
                        ((Tip98)kor).korPero.nachislenie = false;
                        kor.schetovodna = this;
                        kor.ZadaiFlagove();
                        if (!clKorekcii.SadarjaPero(kor))
                        {
                            clKorekcii.Dobavi(kor);
                            Pera.Dobavi(kor);
                        }
                    }
                }
                // fSumaT1 collects t01 and t02 accruals; fSumaT10 the t10, t36 and t37 accruals.
                if (clTmp[i].tipPero == TIP_PERO.t01_OZ1_TYPE || clTmp[i].tipPero == TIP_PERO.t02_OZ2_TYPE)
                {
                    fSumaT1 += suma;
                }
                if (clTmp[i].tipPero == TIP_PERO.t10_ZAR_TYPE || clTmp[i].tipPero == TIP_PERO.t36_ZARCHAS_TYPE || clTmp[i].tipPero == TIP_PERO.t37_ZARDNI_TYPE)
                {
                    fSumaT10 += suma;
                }

                // t99 corrections stay out of the sumator totals; a t98 correction is counted
                // under the code and sumira of the entry it corrects.
                if (clTmp[i].tipPero != TIP_PERO.t99_CORDOP_TYPE)
                {
                    // With a t98 correction of 20 against entry 500, the 20 is added to every
                    // total whose sumator holds 500.
                    int pKod = (clTmp[i].tipPero == TIP_PERO.t98_CORRECT_TYPE) ? ((Tip98)clTmp[i]).korPero.kodPero : clTmp[i].kodPero;
                    Pero pPero = (clTmp[i].tipPero == TIP_PERO.t98_CORRECT_TYPE) ? ((Tip98)clTmp[i]).korPero : clTmp[i];
                    if (pPero.sumira && smOsdNach.SadarjaPero(pKod, true))
                    {
                        fFrzSuma += suma;
                    }
                    if (pPero.sumira && smOsdBol.SadarjaPero(pKod, true))
                    {
                        // From 2008 a t25 entry in the sickness base counts at least the daily
                        // minimum times its days: 100 for 5 days at 30 a day gives 150.
                        if (pPero.tipPero == TIP_PERO.t25_BOLNR_TYPE && dRabMesec >= new DateTime(2008, 1, 1))
                        {
                            // dnevenMinOsd is 0 for closed sums and before 2003, so there the
                            // entry's own sum is used.
                            fBolSuma += Math.Max(suma, Math.Round(dnevenMinOsd * pPero.dniPero, 2, MidpointRounding.AwayFromZero));
                        }
                        else
                        {
                            fBolSuma += suma;
                        }
                    }
                    if (pPero.sumira && smOsdSoc.SadarjaPero(pKod, true))
                    {
                        fSocSuma += suma;
                    }
                    // t98 corrections are not added to the leave base, even though they count in
                    // the other totals.
                    if (pPero.sumira && smOsdBPO.SadarjaPero(pKod, true) && clTmp[i].tipPero != TIP_PERO.t98_CORRECT_TYPE)
                    {
                        fBazaPO += clTmp[i].zakraglenaSumaPero;
                    }
                    if (pPero.sumira && sm222.SadarjaPero(pKod, true))
                    {
                        f222Suma += suma;
                    }
                    // Before 2007 only.
                    if (pPero.sumira && dRabMesec.Year < 2007 && smZOObez.SadarjaPero(pKod, true))
                    {
                        fZOObez += suma;
                    }
                    // Only the full-month copy collects this base, and unlike the other totals it
                    // does not check sumira.
                    if (bPalenMesec && smBazaIT.SadarjaPero(pKod, true))
                    {
                        fBazaIT += suma;
                    }
                }

                // Taxable income takes every summing accrual marked oblagaema, corrections
                // included.
                if (clTmp[i].oblagaema && clTmp[i].sumira)
                {
                    fOblSuma += suma;
                }
            }

            // Неплатени отсъствия
            Sumator smNeplaten = clSchet.sumatoriOsd[-1004];
            // Unpaid days come from the sumator with key -1004 when it exists (sum_id above 0);
            // otherwise from a fixed list of absence types.
            int dniNeplaten = 0;
            // Each sumator entry adds the days of the absence with the same code, when this
            // interval has one.
            if (smNeplaten.sum_id > 0)
            {
                for (int i = 0; i < smNeplaten.pera.Count; i++)
                {
                    if (clOtsastviq[smNeplaten.pera[i].kodPero, true] != null)
                    {
                        dniNeplaten += ((Otsastvie)clOtsastviq[smNeplaten.pera[i].kodPero, true]).dniPero;
                    }
                }
            }
            else
            {
                // t114 days count in this total only before 2005; from 2005 they move to
                // fSumaNeplatenL below.
                dniNeplaten = DniOtsastvaPoTip(TIP_PERO.t117_NPORTS_TYPE, false) + DniOtsastvaPoTip(TIP_PERO.t22_GLD23G_TYPE, false)
                    + DniOtsastvaPoTip(TIP_PERO.t116_NPOR_TYPE, false) + (dRabMesec.Year < 2005 ? DniOtsastvaPoTip(TIP_PERO.t114_NPOL_TYPE, false) : 0);
            }
            // The minimum income per unpaid day is the minimum wage before 2002, half the minimum
            // insurance income in 2002, and the full minimum from 2003. When the schedule has no
            // working days the amount is 0.
            decimal minDohod = dRabMesec.Year < 2002 ? schetovodni.promBazi.minZap
                : (dRabMesec.Year < 2003 ? schetovodni.promBazi.minOsd / 2 : schetovodni.promBazi.minOsd);
            // With minDohod 600, 20 working days and 3 unpaid days, fSumaNeplaten is 600 / 20 × 3
            // = 90.
            fSumaNeplaten = csGrafik.rabDni > 0 ? Math.Round(minDohod / (decimal)csGrafik.rabDni * dniNeplaten, 2, MidpointRounding.AwayFromZero) : 0;
            // From 2005, a second amount uses the sumator with key -1005 or the t114 and t115
            // absences, always at the full minOsd.
            if (dRabMesec.Year >= 2005 && csGrafik.rabDni > 0)
            {
                dniNeplaten = 0;
                Sumator smNeplatenL = clSchet.sumatoriOsd[-1005];
                if (smNeplatenL.sum_id > 0)
                {
                    for (int i = 0; i < smNeplatenL.pera.Count; i++)
                    {
                        if (clOtsastviq[smNeplatenL.pera[i].kodPero, true] != null)
                        {
                            dniNeplaten += ((Otsastvie)clOtsastviq[smNeplatenL.pera[i].kodPero, true]).dniPero;
                        }
                    }
                }
                else
                {
                    dniNeplaten = DniOtsastvaPoTip(TIP_PERO.t114_NPOL_TYPE, false) + DniOtsastvaPoTip(TIP_PERO.t115_NPOLTS_TYPE, false);
                }
                // Same formula as above: 600 / 20 × 2 days gives 60.
                fSumaNeplatenL = Math.Round(schetovodni.promBazi.minOsd / (decimal)csGrafik.rabDni * dniNeplaten, 2, MidpointRounding.AwayFromZero);
            }

            for (int i = 0; i < peraOsD.Count; i++)
            {
                suma = peraOsD[i].sumaPero;
            }

            // The deductions include the twins added in the accrual loop above.
            clTmp = Pera.UdrajkiPoNiva(-1);
            for (int i = 0; i < clTmp.Count; i++)
            {
                suma = clTmp[i].zakraglenaSumaPero;
                if (clTmp[i].sumira)
                {
                    fSumaUdr += suma;
                }
                // t64 and t47 deductions reduce the taxable base even when sumira is not set.
                if (clTmp[i].tipPero == TIP_PERO.t64_LO_TYPE || clTmp[i].tipPero == TIP_PERO.t47_ZO_TYPE)
                {
                    fNamalqvaneOblS += suma;
                }
            }

            // The earliest start day and latest end day over all t39 absence periods; 0 means
            // none, so periods 3–7 and 12–15 give 3 and 15.
            nach222 = new byte();
            krai222 = new byte();
            // Read from clOtsastviq directly, so the days are set even on a full-month copy that
            // leaves absences out of the totals.
            clTmp = clOtsastviq.PeraPoTip(TIP_PERO.t39_C222A1_TYPE);
            for (int i = 0; i < clTmp.Count; i++)
            {
                for (byte k = 0; k < ((Tip39)clTmp[i]).broi; k++)
                {
                    DateTime dt = ((Tip39)clTmp[i]).NachaloOtsastvie(((Tip39)clTmp[i])[k].otData);

                    DateTime dt2 = ((Tip39)clTmp[i]).KraiOtsastvie(((Tip39)clTmp[i])[k].doData, Konstanti.NullDate, 0);

                    // The zero test lets the first period set both values.
                    if (nach222 == 0  || dt.Day < nach222)
                    {
                        nach222 = (byte)dt.Day;
                    }
                    if (krai222 == 0 || dt2.Day > krai222)
                    {
                        krai222 = (byte)dt2.Day;
                    }
                }
            }
            // Forces a full garbage collection at the end of every call that does not return
            // through the combined branch.
            GC.Collect();
        }
        /// <summary>Записва конкретните суми за всяко перо</summary>
        /// <param name="trans"></param>
        /// <returns></returns>
        private bool ZapisSumi(SqlTransaction trans)
        {
            // Without a transaction the method opens and closes its own connection; with one it
            // uses the transaction's connection and leaves it open.
            SqlCommand comm = new SqlCommand();
            // Transaction is assigned below in both cases; a null value means no transaction.
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strPredprConn);
            }
            else
            {
                comm.Connection = trans.Connection;
            }
            comm.Transaction = trans;
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                // The four stored values are deleted and reinserted, so each key has one row after
                // the call.
                comm.CommandText = string.Format("delete from schet_danni where schet_id = {0} and (pole = '{1}' or pole = '{2}' or pole = '{3}' or pole = '{4}')", iSchetID, "fBPOPM", "fSumaOZ", "fMaxOsD", "fMinOsd");
                comm.ExecuteNonQuery();

                // The insert lists no columns, so the parameters must follow the table's column
                // order: ID, value, key.
                comm.CommandText = "insert into schet_danni values(@schet_id, @danni, @pole)";
                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@schet_id", iSchetID);
                comm.Parameters.AddWithValue("@danni", fBPOPM.ToString());
                comm.Parameters.AddWithValue("@pole", "fBPOPM");
                comm.ExecuteNonQuery();

                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@schet_id", iSchetID);
                comm.Parameters.AddWithValue("@danni", fSumaOZ.ToString());
                comm.Parameters.AddWithValue("@pole", "fSumaOZ");
                comm.ExecuteNonQuery();

                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@schet_id", iSchetID);
                comm.Parameters.AddWithValue("@danni", fMaxOsd.ToString());
                comm.Parameters.AddWithValue("@pole", "fMaxOsd");
                comm.ExecuteNonQuery();

                comm.Parameters.Clear();
                comm.Parameters.AddWithValue("@schet_id", iSchetID);
                comm.Parameters.AddWithValue("@danni", fMinOsd.ToString());
                comm.Parameters.AddWithValue("@pole", "fMinOsd");
                comm.ExecuteNonQuery();

                // The computed sum and days of each entry, absence and correction are written back
                // to its schet_pera row.
                comm.CommandText = "update schet_pera set double4 = @double4, int4 = @int4 where schet_id = @schet_id and pero_id = @pero_id";
                for (int i = 0; i < clPera.Count; i++)
                {
                    comm.Parameters.Clear();
                    comm.Parameters.AddWithValue("@double4", clPera[i].sumaPero);
                    comm.Parameters.AddWithValue("@int4", clPera[i].dniPero);
                    comm.Parameters.AddWithValue("@schet_id", iSchetID);
                    comm.Parameters.AddWithValue("@pero_id", clPera[i].peroId);
                    comm.ExecuteNonQuery();
                }

                for (int i = 0; i < clOtsastviq.Count; i++)
                {
                    comm.Parameters.Clear();
                    comm.Parameters.AddWithValue("@double4", clOtsastviq[i].sumaPero);
                    comm.Parameters.AddWithValue("@int4", clOtsastviq[i].dniPero);
                    comm.Parameters.AddWithValue("@schet_id", iSchetID);
                    comm.Parameters.AddWithValue("@pero_id", clOtsastviq[i].peroId);
                    comm.ExecuteNonQuery();
                }
                for (int i = 0; i < clKorekcii.Count; i++)
                {
                    comm.Parameters.Clear();
                    comm.Parameters.AddWithValue("@double4", clKorekcii[i].sumaPero);
                    comm.Parameters.AddWithValue("@int4", clKorekcii[i].dniPero);
                    comm.Parameters.AddWithValue("@schet_id", iSchetID);
                    comm.Parameters.AddWithValue("@pero_id", clKorekcii[i].peroId);
                    comm.ExecuteNonQuery();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna::ZapisSumi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection opened here is closed.
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            // The interval row is also refreshed, using the same transaction; a failure there is
            // returned as false.
            return ObnoviDB(trans);
        }
        /// <summary>Осигурителна Доход - в общия случай</summary>
        /// <param name="s">Сума</param>
        /// <returns>Осигурителна Доход - в общия случай</returns>
        public decimal OsD(decimal s)
        {
            // Caps an amount at the maximum: 3500 with fMaxOsd 3000 gives 3000.
            return Math.Min(s, fMaxOsd);
        }
        /// <summary>Осигурителна Доход - друг окладен период в същия месец</summary>
        /// <param name="s1">Сума в началния момент</param>
        /// <param name="s2">Сума в крайният момент</param>
        /// <returns>Осигурителна Доход - друг окладен период в същия месец</returns>
        public decimal OsD(decimal s1, decimal s2)
        {
            // The part of s2 that still fits under the maximum after s1: with cap 3000, s1 2500
            // and s2 1000 the result is 500; with s1 3500 it is 0.
            return Math.Min(OsD(s1 + s2) - OsD(s1), s2);
        }
        /// <summary>Осигурителна Доход - друг окладен период в същия месец</summary>
        /// <param name="s1">Сума в началния момент</param>
        /// <param name="s2">Сума в крайният момент</param>
        /// <param name="maxOsD">Максимален</param>
        /// <returns>Осигурителна Доход - друг окладен период в същия месец</returns>
        public static decimal OsD(decimal s1, decimal s2, decimal maxOsD)
        {
            // Same rule with the cap passed in, so it can be used without an instance.
            return Math.Min(Math.Min(s1 + s2, maxOsD) - Math.Min(s1, maxOsD), s2);
        }
        /// <summary>Сума от съответният OsD</summary>
        /// <param name="vid">Вид на ОсД</param>
        /// <param name="bCor">Да се смятат ли корекции</param>
        /// <returns>Сума от съответният ОсД</returns>
        public decimal SumaOsD(VidOsD vid, bool bCor)
        {
            decimal suma = 0;
            int prkod = 0;
            int i = 0;
            // The first t96 entry of the requested variant supplies both the amount and the code
            // that corrections must match.
            for (i = 0; i < clPera.Count; i++)
            {
                if ((clPera[i].tipPero == TIP_PERO.t96_OsD_TYPE) && ((Tip96)clPera[i]).variant == vid)
                {
                    prkod = clPera[i].kodPero;
                    suma = clPera[i].sumaPero;
                    break;
                }
            }
            // The loop ran to the end without a match; a new t96 entry of that variant computes
            // the amount, and prkod stays 0.
            if (i == clPera.Count)  // Не е намерен ОсД за дадения вид, тогава го смятаме
            {
                Tip96 OsD = new Tip96();
                OsD.schetovodna = this;
                OsD.ZadaiFlagove();
                OsD.variant = vid;
                suma = OsD.sumaPero;
            }
            // Only t99 corrections whose corrected entry has the found code are added.
            if (bCor)
            {
                for (i = 0; i < clKorekcii.Count; i++)
                {
                    if (clKorekcii[i].tipPero == TIP_PERO.t99_CORDOP_TYPE
                        && ((Tip99)clKorekcii[i]).korPero.kodPero == prkod)
                    {
                        suma += clKorekcii[i].sumaPero;
                    }
                }
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Сума от съответният OsD за месец</summary>
        /// <param name="vid">Вид на ОсД</param>
        /// <param name="korMesec">Месеца за който е извършена корекцията</param>
        /// <param name="sr">Сравнение за датата</param>
        /// <returns>Сума от съответният ОсД</returns>
        public decimal SumaOsD(VidOsD vid, DateTime korMesec, SravnenieData sr)
        {
            decimal suma = 0;
            int prkod = 0;
            int i = 0;
            for (i = 0; i < clPera.Count; i++)
            {
                if ((clPera[i].tipPero == TIP_PERO.t96_OsD_TYPE) && ((Tip96)clPera[i]).variant == vid)
                {
                    prkod = clPera[i].kodPero;
                    suma = clPera[i].sumaPero;
                    break;
                }
            }
            if (i == clPera.Count)  // Не е намерен ОсД за дадения вид, тогава го смятаме
            {
                Tip96 OsD = new Tip96();
                OsD.schetovodna = this;
                OsD.ZadaiFlagove();
                OsD.variant = vid;
                suma = OsD.sumaPero;
            }
            // Here corrections are always added, filtered by month: ravno keeps the same month,
            // predi earlier months and sled later months than korMesec.
            for (i = 0; i < clKorekcii.Count; i++)
            {
                if (clKorekcii[i].tipPero == TIP_PERO.t99_CORDOP_TYPE)
                {
                    Tip99 PeroC = (Tip99)clKorekcii[i];
                    // With korMesec in March and sr predi, a correction for February counts and
                    // one for April does not.
                    if (PeroC.korPero.kodPero == prkod 
                        && ((PeroC.mesec == korMesec && sr == SravnenieData.ravno)
                        || (PeroC.mesec < korMesec && sr == SravnenieData.predi)
                        || (PeroC.mesec > korMesec && sr == SravnenieData.sled)))
                    {
                        suma += PeroC.sumaPero;
                    }
                }
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Смята суми по суматорни колекции с корекциите, както ги показва суматорът</summary>
        public decimal SumaSumator(Sumator sum, int skod)
        {
            return SumaSumator(sum, skod, true);
        }
        /// <summary>Смята суми по суматорни колекции</summary>
        /// <param name="sum">Суматорна колекция</param>
        /// <param name="skod">Код на суматорна колекция (избор по кой код от 2)</param>
        /// <param name="bKor">Да се смятат ли корекции</param>
        /// <returns>Сумарана сума</returns>
        public decimal SumaSumator(Sumator sum, int skod, bool bKor)
        {
            // A missing sumator is built from its code for this month.
            if (sum == null)
            {
                sum = new Sumator(skod, true, dRabMesec);
            }
            decimal suma = 0;
            // Each sumator entry adds the rounded sum of the entry with the same code and side,
            // looking in clPera first and then in the absences, plus its corrections.
            for (int i = 0; i < sum.pera.Count; i++)
            {
                // An entry found in clPera hides an absence with the same code and side.
                if (clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                {
                    suma += clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                }
                else if (clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                {
                    suma += clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                }

                decimal kors;
                // With entry 500, a t99 correction of 20 and a t98 correction of 10, the total is
                // 530 when bKor is true and 510 when false, since kors holds only the Tip98 part.
                decimal korn = KorekciiPoKod(sum.pera[i].kodPero, sum.pera[i].nachislenie, out kors);
                if (bKor)
                {
                    suma += korn;
                }
                else
                {
                    suma += kors;
                }
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Смята суми по суматорни колекции. Възможно е да пропусне неполучени</summary>
        /// <param name="sum">Суматорна колекция</param>
        /// <param name="skod">Код на суматорна колекция (избор по кой код от 2)</param>
        /// <param name="bKor">Да се смятат ли корекции</param>
        /// <param name="polucheni">Съдържа ли сумирани перos</param>
        /// <returns>Сумарана сума</returns>
        public decimal SumaSumator(Sumator sum, int skod, bool bKor, bool polucheni)
        {
            if (sum == null)
            {
                sum = new Sumator(skod, true, dRabMesec);
            }
            decimal suma = 0;
            for (int i = 0; i < sum.pera.Count; i++)
            {
                // With polucheni true, sumator entries whose sumira is not set are skipped.
                if (sum.pera[i].sumira || !polucheni)
                {
                    if (clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                    {
                        suma += clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                    }
                    else if (clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                    {
                        suma += clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                    }

                    decimal kors;
                    decimal korn = KorekciiPoKod(sum.pera[i].kodPero, sum.pera[i].nachislenie, out kors);
                    if (bKor)
                    {
                        suma += korn;
                    }
                    else
                    {
                        suma += kors;
                    }
                }
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Смята суми по суматорни колекции за месец</summary>
        /// <param name="sum">Суматорна колекция</param>
        /// <param name="skod">Код на суматорна колекция (избор по кой код от 2)</param>
        /// <param name="bKor">Да се смятат ли корекции</param>
        /// <param name="otMes">Месеца за който е извършена корекцията</param>
        /// <param name="polucheni">Съдържа ли само получени</param>
        /// <param name="sr">Сравнение за датата</param>
        /// <returns>Сумарана сума</returns>
        public decimal SumaSumator(Sumator sum, int skod, bool bKor, DateTime otMes, SravnenieData sr, bool polucheni)
        {
            if (sum == null)
            {
                sum = new Sumator(skod, true, dRabMesec);
            }
            decimal suma = 0;
            for (int i = 0; i < sum.pera.Count; i++)
            {
                if (sum.pera[i].sumira || !polucheni)
                {
                    if (clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                    {
                        suma += clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                    }
                    else if (clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                    {
                        suma += clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                    }
                    
                    decimal kors;
                    // The month overload filters t99 corrections by month and always includes t98
                    // corrections.
                    decimal korn = KorekciiPoKod(sum.pera[i].kodPero, sum.pera[i].nachislenie, otMes, sr, out kors);
                    if (bKor)
                    {
                        suma += korn;
                    }
                    else
                    {
                        suma += kors;
                    }
                }
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Смята суми по суматорни колекции за месец</summary>
        /// <param name="sum">Суматорна колекция</param>
        /// <param name="skod">Код на суматорна колекция (избор по кой код от 2)</param>
        /// <param name="bKor">Да се смятат ли корекции</param>
        /// <param name="otMes">Месеца за който е извършена корекцията</param>
        /// <param name="sr">Сравнение за датата</param>
        /// <returns>Сумарана сума</returns>
        public decimal SumaSumator(Sumator sum, int skod, bool bKor, DateTime otMes, SravnenieData sr)
        {
            if (sum == null)
            {
                sum = new Sumator(skod, true, dRabMesec);
            }
            decimal suma = 0;
            for (int i = 0; i < sum.pera.Count; i++)
            {
                if (clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                {
                    suma += clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                }
                else if (clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                {
                    suma += clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero;
                }

                decimal kors;
                decimal korn = KorekciiPoKod(sum.pera[i].kodPero, sum.pera[i].nachislenie, otMes, sr, out kors);
                if (bKor)
                {
                    suma += korn;
                }
                else
                {
                    suma += kors;
                }
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Смята дните по суматорни колекции</summary>
        /// <param name="skod">Код на суматорна колекция (избор по кой код от 2)</param>
        /// <returns>Сумарани дни</returns>
        public int DniSumator(int skod)
        {
            // Adds the days of each sumator entry found in clPera or the absences; corrections
            // have no days and are not counted.
            Sumator sum = new Sumator(skod, true, dRabMesec);
            int dni = 0;
            for (int i = 0; i < sum.pera.Count; i++)
            {
                if (clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                {
                    dni += clPera[sum.pera[i].kodPero, sum.pera[i].nachislenie].dniPero;
                }
                else if (clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                {
                    dni += clOtsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie].dniPero;
                }
            }
            return dni;
        }
        /// <summary>Смята суми по сумиращи процентни такси от тип ТР, ЗО и ЛО за суматорна колекция</summary>
        /// <param name="skod">Код на суматорна колекция (избор по кой код от 2)</param>
        /// <param name="tipPero">Такси Осигуровки от тип Tip47, Tip64 и Tip97 с праг MinOsd (ненулов процент)</param>
        /// <param name="kontrSuma">Контролна сума</param>
        /// <param name="sumirane">Смята ли добавъчни (true) или намаляващи (false) перота по tipPero</param>
        /// <returns>Сумарани процентни такси (само различни)</returns>
        public decimal ProcentSumator(int skod, TIP_PERO tipPero, decimal kontrSuma, bool sumirane)
        {
            // Adds the percentages of the t64 or t97 deduction entries named in the sumator;
            // NESASTESTVUVAST_TIP takes both types, and any other type gives 0.
            decimal suma = 0;
            Sumator sumOZ = new Sumator(skod, true, dRabMesec);
            for (int i = 0; i < sumOZ.pera.Count; i++)
            {
                // With entries of 2.2 and 3.0 the result is 5.2 when sumirane is true.
                switch (tipPero)
                {
                    case TIP_PERO.t64_LO_TYPE:
                        if (sumOZ.pera[i].tipPero != TIP_PERO.t64_LO_TYPE)
                        {
                            // The continue skips the sumirane check, so entries of other types
                            // never end the loop early.
                            continue;
                        }
                        if (clPera[sumOZ.pera[i].kodPero, false] != null)
                        {
                            suma += ((Tip64)clPera[sumOZ.pera[i].kodPero, false]).procent;
                        }
                        break;
                    case TIP_PERO.t97_OsVn_TYPE:
                        if (sumOZ.pera[i].tipPero != TIP_PERO.t97_OsVn_TYPE)
                        {
                            continue;
                        }
                        if (clPera[sumOZ.pera[i].kodPero, false] != null)
                        {
                            suma += ((Tip97)clPera[sumOZ.pera[i].kodPero, false]).procent;
                        }
                        break;
                    case TIP_PERO.NESASTESTVUVAST_TIP:
                        if (clPera[sumOZ.pera[i].kodPero, false] != null)
                        {
                            if (clPera[sumOZ.pera[i].kodPero, false].tipPero == TIP_PERO.t64_LO_TYPE)
                            {
                                suma += ((Tip64)clPera[sumOZ.pera[i].kodPero, false]).procent;
                            }
                            else if (clPera[sumOZ.pera[i].kodPero, false].tipPero == TIP_PERO.t97_OsVn_TYPE)
                            {
                                suma += ((Tip97)clPera[sumOZ.pera[i].kodPero, false]).procent;
                            }
                        }
                        break;
                    default:
                        break;
                }
                // With sumirane false the loop stops after the first sumator entry that reaches
                // this check, so only that entry's percentage (2.2 above) can count.
                if (!sumirane)
                {
                    break;
                }
            }
            // When the control sum is below 0.01 the percentages are discarded and 0 is returned.
            if (kontrSuma < 0.01M)
            {
                return 0;
            }
            return suma;
        }
        /// <summary>Смята суми по сумиращи процентни такси от тип ТР, ЗО и ЛО за суматорна колекция</summary>
        /// <param name="smr">Суматорна колекция</param>
        /// <param name="tipPero">Такси Осигуровки от тип Tip47, Tip64 и Tip97 с праг MinOsd (ненулов процент)</param>
        /// <param name="kontrSuma">Контролна сума</param>
        /// <param name="sumirane">Смята ли добавъчни (true) или намаляващи (false) перота по tipPero</param>
        /// <returns>Сумарани процентни такси (само различни)</returns>
        public decimal ProcentSumator(Sumator smr, TIP_PERO tipPero, decimal kontrSuma, bool sumirane)
        {
            // Same rules as the overload above, for a sumator the caller already has.
            decimal suma = 0;
            for (int i = 0; i < smr.pera.Count; i++)
            {
                switch (tipPero)
                {
                    case TIP_PERO.t64_LO_TYPE:
                        if (smr.pera[i].tipPero != TIP_PERO.t64_LO_TYPE)
                        {
                            continue;
                        }
                        if (clPera[smr.pera[i].kodPero, false] != null)
                        {
                            suma += ((Tip64)clPera[smr.pera[i].kodPero, false]).procent;
                        }
                        break;
                    case TIP_PERO.t97_OsVn_TYPE:
                        if (smr.pera[i].tipPero != TIP_PERO.t97_OsVn_TYPE)
                        {
                            continue;
                        }
                        if (clPera[smr.pera[i].kodPero, false] != null)
                        {
                            suma += ((Tip97)clPera[smr.pera[i].kodPero, false]).procent;
                        }
                        break;
                    case TIP_PERO.NESASTESTVUVAST_TIP:
                        if (clPera[smr.pera[i].kodPero, false] != null)
                        {
                            if (clPera[smr.pera[i].kodPero, false].tipPero == TIP_PERO.t64_LO_TYPE)
                            {
                                suma += ((Tip64)clPera[smr.pera[i].kodPero, false]).procent;
                            }
                            else if (clPera[smr.pera[i].kodPero, false].tipPero == TIP_PERO.t97_OsVn_TYPE)
                            {
                                suma += ((Tip97)clPera[smr.pera[i].kodPero, false]).procent;
                            }
                        }
                        break;
                    default:
                        break;
                }
                if (!sumirane)
                {
                    break;
                }
            }
            if (kontrSuma < 0.01M)
            {
                return 0;
            }
            return suma;
        }
        /// <summary>Сумира начисления/удръжки от определен тип</summary>
        /// <param name="tip">Тип на начисление/удръжка</param>
        /// <returns>Сумиране на перота</returns>
        public decimal SumaPoTip(TIP_PERO tip)
        {
            // Collects entries of the type from clPera and the absences, then adds their rounded
            // sums.
            decimal suma = 0;
            PeroCollection clTmp = clPera.PeraPoTip(tip);
            clTmp.Dobavi(clOtsastviq.PeraPoTip(tip));
            for (int i = 0; i < clTmp.Count; i++)
            {
                suma += clTmp[i].zakraglenaSumaPero;
                decimal s98 = 0;
                // Only the Tip98 part of the corrections is added; the full correction total is
                // discarded.
                KorekciiPoKod(clTmp[i].kodPero, clTmp[i].nachislenie, out s98);
                suma += s98;
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Сумира начисления/удръжки от определен тип</summary>
        /// <param name="tip">Тип на начисление/удръжка</param>
        /// <param name="bKor">Ако bKor = true се добавят корекциите</param>
        /// <returns>Сумиране на перота</returns>
        public decimal SumaPoTip(TIP_PERO tip, bool bKor)
        {
            decimal suma = 0;
            PeroCollection clTmp = clPera.PeraPoTip(tip);
            clTmp.Dobavi(clOtsastviq.PeraPoTip(tip));
            for (int i = 0; i < clTmp.Count; i++)
            {
                suma += clTmp[i].zakraglenaSumaPero;
                decimal kors;
                // With bKor true all corrections of the entry count; with false only its Tip98
                // corrections.
                decimal korn = KorekciiPoKod(clTmp[i].kodPero, clTmp[i].nachislenie, out kors);
                if (bKor)
                {
                    suma += korn;
                }
                else
                {
                    suma += kors;
                }
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }
        /// <summary>Сумира осигурителните вноски</summary>
        /// <returns>Сумирани осигурителни вноски</returns>
        public decimal T55ROS()
        {
            // The base is the taxable income, after the December advance reduction in
            // oblagaemaSuma.
            decimal fOsn = oblagaemaSuma;

            // Before 2008 a t48 entry lowers the base by its percentage: 2000 with dodProcent 10
            // becomes 1800.
            if (clPera[TIP_PERO.t48_ADOD_TYPE] != null && dRabMesec.Year < 2008)
            {
                fOsn -= Math.Round(fOsn * ((Tip48)clPera[TIP_PERO.t48_ADOD_TYPE]).dodProcent / 100, 2, MidpointRounding.AwayFromZero);
            }
            decimal pUdP = 0;
            decimal pUdJ = 0;
            int kodPens = 0;
            int kodJiv = 0;
            // The two sumator codes come from Sumator and are read with bKor false, so t99
            // corrections are left out.
            Sumator.SumatoriT55(ref kodPens, ref kodJiv);
            pUdP += SumaSumator(null, kodPens, false);
            pUdJ += SumaSumator(null, kodJiv, false);
            decimal pM;
            // From 2008 the amounts in fNamalqvaneOblS are taken off the base before the
            // percentage is applied.
            if (dRabMesec.Year < 2008)
            {
                pM = fOsn * Konstanti.percentT55 / 100;
            }
            else
            {
                pM = (fOsn - fNamalqvaneOblS) * Konstanti.percentT55 / 100;
            }
            // A base that gives less than 0.01 means no contributions are recognised.
            if (pM < 0.01M)
            {
                return 0;
            }
            decimal pPR = 0;
            // Each of the two amounts is capped at pM separately: with pM 200, amounts of 150 and
            // 300 give 150 + 200 = 350.
            pPR += Math.Round(pUdP > pM ? pM : pUdP, 2, MidpointRounding.AwayFromZero);
            pPR += Math.Round(pUdJ > pM ? pM : pUdJ, 2, MidpointRounding.AwayFromZero);
            return pPR;
        }
        /// <summary>Сумира осигурителните вноски като смята и сумата за пенсионен и осигурителен фонд</summary>
        /// <param name="sumaPens">Сумата за пенсионен фонд</param>
        /// <param name="sumaJiv">Сумата за осигурителен фонд</param>
        /// <returns>Сумирани осигурителни вноски</returns>
        public decimal T55ROS(out decimal sumaPens, out decimal sumaJiv)
        {
            decimal fOsn = oblagaemaSuma;
            // Both out values are 0 when the method returns early.
            sumaPens = sumaJiv = 0;
            if (clPera[TIP_PERO.t48_ADOD_TYPE] != null && dRabMesec.Year < 2008)
            {
                fOsn -= Math.Round(fOsn * ((Tip48)clPera[TIP_PERO.t48_ADOD_TYPE]).dodProcent / 100, 2, MidpointRounding.AwayFromZero);
            }
            decimal pM;
            if (dRabMesec.Year < 2008)
            {
                pM = fOsn * Konstanti.percentT55 / 100;
            }
            else
            {
                pM = (fOsn - fNamalqvaneOblS) * Konstanti.percentT55 / 100;
            }
            // Unlike the overload above, the cap is checked before the sumators are read, so they
            // are skipped when pM is below 0.01.
            if (pM < 0.01M)
            {
                return 0;
            }
            int kodPens = 0;
            int kodJiv = 0;
            Sumator.SumatoriT55(ref kodPens, ref kodJiv);
            sumaPens = SumaSumator(null, kodPens, false);
            sumaJiv = SumaSumator(null, kodJiv, false);
            // Each amount is capped and rounded on its own before the two are added.
            sumaPens = Math.Round((sumaPens > pM) ? pM : sumaPens, 2, MidpointRounding.AwayFromZero);
            sumaJiv = Math.Round((sumaJiv > pM) ? pM : sumaJiv, 2, MidpointRounding.AwayFromZero);
            return sumaPens + sumaJiv;
        }
        /// <summary>Смята данъчното облекчение по таблицата с облекченията</summary>
        /// <param name="osnova">Облагаемият доход</param>
        /// <param name="tdc">Данъчните облекчения</param>
        /// <returns>Сумата на облекчението</returns>
        public static decimal SmetniDOD(decimal osnova, TablicaDodCollection tdc)
        {
            // Bands are read in order of rising thresholds nad, each with the percentage that
            // applies above it; income below the first threshold gets nothing.
            if (osnova < tdc[0].nad)
            {
                return 0;
            }

            decimal dod = 0;

            // Bands 0@0%, 100@10% and 500@20% with income 700: i=1 adds 0, i=2 adds (500-100)×10%
            // = 40, and at i=3 the last band adds (700-500)×20% = 40, giving 80.
            for (int i = 1; i <= tdc.Count; i++)
            {
                if (i == tdc.Count)
                {
                    // Past the last threshold, the rest of the income is taken at the last band's
                    // percentage.
                    return dod + (osnova - tdc[i - 1].nad) * tdc[i - 1].procent / 100;
                }
                // The income ends inside band i-1, so only its part of that band is added.
                if (osnova <= tdc[i].nad)
                {
                    return dod + (osnova - tdc[i - 1].nad) * tdc[i - 1].procent / 100;
                }

                // The income passes threshold i, so the whole band i-1 is added and the loop moves
                // on.
                dod += (tdc[i].nad - tdc[i - 1].nad) * tdc[i - 1].procent / 100;
                continue;
            }
            return 0;
        }
        /// <summary>Смята суми от корекции по код</summary>
        /// <param name="kod">Код</param>
        /// <param name="nach">Начисление или рзудръжка</param>
        /// <returns>Сумарана сума</returns>
        public decimal KorekciiPoKod(int kod, bool nach, out decimal t98s)
        {
            decimal suma = 0;
            t98s = 0;
            // Corrections of a known t12 accrual are never counted, so its result is 0.
            if (Pero.nachisleniq.ContainsKey(kod))
            {
                if (nach && Pero.nachisleniq[kod].tipPero == TIP_PERO.t12_CC19_TYPE)
                {
                    return 0;
                }
            }
            
            // Both correction types are matched by the code and side of the corrected entry; types
            // are compared exactly, so subclasses of Tip98 or Tip99 are not counted.
            for (int i = 0; i < clKorekcii.Count; i++)
            {
                
                decimal sm = clKorekcii[i].zakraglenaSumaPero;
                // t99 corrections go only into the returned total.
                if (clKorekcii[i].GetType() == (typeof(Tip99)))
                {
                    if (((Tip99)clKorekcii[i]).korPero.kodPero == kod && ((Tip99)clKorekcii[i]).korPero.nachislenie == nach)
                    {
                        suma += sm;
                    }
                }
                else if (clKorekcii[i].GetType() == (typeof(Tip98)))
                {
                    if (((Tip98)clKorekcii[i]).korPero.kodPero == kod && ((Tip98)clKorekcii[i]).korPero.nachislenie == nach)
                    {
                        // t98 corrections go into both the returned total and t98s, which lets
                        // callers take the Tip98 part alone.
                        t98s += sm;
                        suma += sm;
                    }
                }
            }
            return suma;
        }
        /// <summary>Смята суми от корекции по код за месец</summary>
        /// <param name="kod">Код</param>
        /// <param name="nach">Начисление или рзудръжка</param>
        /// <param name="otMes">Месеца, когато е извършена корекцията</param>
        /// <param name="sr">Сравнение за датата</param>
        /// <returns>Сумарана сума</returns>
        public decimal KorekciiPoKod(int kod, bool nach, DateTime otMes, SravnenieData sr, out decimal t98s)
        {
            decimal suma = 0;
            t98s = 0;
            // This month overload has no t12 check; t99 corrections are kept by comparing their
            // month to otMes, and t98 corrections always count.
            for (int i = 0; i < clKorekcii.Count; i++)
            {
                decimal sm = clKorekcii[i].zakraglenaSumaPero;
                if (clKorekcii[i].GetType() == (typeof(Tip99)))
                {
                    // sled keeps corrections for months after otMes, predi those before it, ravno
                    // the same month.
                    if (((Tip99)clKorekcii[i]).korPero.kodPero == kod && ((Tip99)clKorekcii[i]).korPero.nachislenie == nach
                        && (otMes == ((Tip99)clKorekcii[i]).mesec && sr == SravnenieData.ravno
                            || otMes < ((Tip99)clKorekcii[i]).mesec && sr == SravnenieData.sled
                            || otMes > ((Tip99)clKorekcii[i]).mesec && sr == SravnenieData.predi
                            ))
                    {
                        suma += sm;
                    }
                }
                else if (clKorekcii[i].GetType() == (typeof(Tip98)))
                {
                    if (((Tip98)clKorekcii[i]).korPero.kodPero == kod && ((Tip98)clKorekcii[i]).korPero.nachislenie == nach)
                    {
                        t98s += sm;
                        suma += sm;
                    }
                }
            }
            return suma;
        }
        /// <summary>Смята суми от корекции по тип</summary>
        /// <param name="tip">Тип</param>
        /// <returns>Сумарана сума</returns>
        public decimal KorekciiPoTip(TIP_PERO tip, out decimal t98s)
        {
            decimal suma = 0, s98 = 0;
            t98s = 0;
            // Totals the corrections of each clPera entry of the type; absences of the type are
            // not included.
            PeroCollection clTmp = clPera.PeraPoTip(tip);
            for (int i = 0; i < clTmp.Count; i++)
            {
                suma += KorekciiPoKod(clTmp[i].kodPero, clTmp[i].nachislenie, out s98);
                t98s = t98s + s98;
            }
            return suma;
        }
        /// <summary>Смята суми от корекции по тип за месец</summary>
        /// <param name="tip">Тип</param>
        /// <param name="otMes">Месеца, когато е извършена корекцията</param>
        /// <param name="sr">Сравнение за датата</param>
        /// <returns>Сумарана сума</returns>
        public decimal KorekciiPoTip(TIP_PERO tip, DateTime otMes, SravnenieData sr, out decimal t98s)
        {
            decimal suma = 0, s98 =0;
            t98s = 0;
            PeroCollection clTmp = clPera.PeraPoTip(tip);
            for (int i = 0; i < clTmp.Count; i++)
            {
                suma += KorekciiPoKod(clTmp[i].kodPero, clTmp[i].nachislenie, otMes, sr, out s98);
                t98s = t98s + s98;
            }
            return suma;
        }
        /// <summary>Смята суми от корекции по сумарна колекция за месец</summary>
        /// <param name="kodSum">Код на сумарна колекция</param>
        /// <param name="otMes">Месеца, когато е извършена корекцията</param>
        /// <returns>Сумарана сума</returns>
        public decimal KorekciiSumator(int kodSum, DateTime otMes, out decimal t98s)
        {
            decimal suma = 0;
            t98s = 0;
            // The sumator is built from its code for this month.
            Sumator SMR = new Sumator(kodSum, true, dRabMesec);

            for (int i = 0; i < clKorekcii.Count; i++)
            {
                if (clKorekcii[i].GetType() == (typeof(Tip99)))
                {
                    Tip99 PeroC = clKorekcii[i] as Tip99;
                    // Konstanti.NullDate as otMes lets t99 corrections of any month count.
                    if (SMR.SadarjaPero(PeroC.korPero.kodPero, PeroC.korPero.nachislenie)
                        && (otMes == Konstanti.NullDate || otMes == ((Tip99)clKorekcii[i]).mesec))
                    {
                        suma += clKorekcii[i].zakraglenaSumaPero;
                    }
                }
                else if (clKorekcii[i].GetType() == (typeof(Tip98)))
                {
                    // t98 corrections have no month and count whenever their corrected entry is in
                    // the sumator.
                    if (SMR.SadarjaPero(((Tip98)clKorekcii[i]).korPero.kodPero, ((Tip98)clKorekcii[i]).korPero.nachislenie))
                    {
                        t98s += clKorekcii[i].zakraglenaSumaPero;
                        suma += clKorekcii[i].zakraglenaSumaPero;
                    }
                }
            }
            return suma;
        }
        /// <summary>Намира размера на базата за болнични</summary>
        /// <returns>Брутна база за болнични</returns>
        public decimal BazaBolnichen()
        {
            decimal suma = 0;
            PeroCollection TMP;

            // From 2008 t25 absences are no longer part of this base.
            if (dRabMesec.Year < 2008)
            {
                TMP = clOtsastviq.PeraPoTip(TIP_PERO.t20_BOLN_TYPE, TIP_PERO.t21_TZ_TYPE, TIP_PERO.t23_BREMIR_TYPE,
                    TIP_PERO.t25_BOLNR_TYPE, TIP_PERO.t26_BOLN26_TYPE, TIP_PERO.t27_BOLN27_TYPE);
            }
            else
            {
                TMP = clOtsastviq.PeraPoTip(TIP_PERO.t20_BOLN_TYPE, TIP_PERO.t21_TZ_TYPE, TIP_PERO.t23_BREMIR_TYPE,
                    TIP_PERO.t26_BOLN26_TYPE, TIP_PERO.t27_BOLN27_TYPE);
            }
            // Every period of every matching absence adds its bazaBoln.
            foreach (Otsastvie oc in TMP)
            {
                for (byte j = 0; j < oc.broi; j++)
                {
                    suma += oc[j].bazaBoln;
                }
            }
            return suma;
        }
        /// <summary>Намира броя дни в болнични</summary>
        /// <param name="bPalenMes">Дали да се смятат общите дни</param>
        /// <returns>Броят дни за тази сума</returns>
        public int DniBolnichen(bool bPalenMes)
        {
            // The bPalenMesec field is checked here, not the parameter, so a full-month copy
            // always gives 0.
            if (bPalenMesec)
            {
                return 0;
            }
            int broi = 0;
            for (int i = 0; i < clOtsastviq.Count; i++)
            {
                if (Pero.IsBoln(clOtsastviq[i].tipPero))
                {
                    // The parameter chooses obstoDni for the whole absence or the dniSchet of each
                    // period in this interval.
                    if (bPalenMes)
                    {
                        Otsastvie d = (Otsastvie)clOtsastviq[i];
                        broi += d.obstoDni;
                    }
                    else
                    {
                        for (byte j = 0; j < ((Otsastvie)clOtsastviq[i]).broi; j++)
                        {
                            broi += ((Otsastvie)clOtsastviq[i])[j].dniSchet;
                        }
                    }
                }
            }
            return broi;
        }
        /// <summary>Намира броя дни, за която отсъствията са били към даден тип пера</summary>
        /// <param name="tip">Тип Отсъствие</param>
        /// <param name="bPalenMes">Дали да се смятат общите дни</param>
        /// <returns>Брой дни Отсъствия от един тип</returns>
        public int DniOtsastvaPoTip(TIP_PERO tip, bool bPalenMes)
        {
            // Same rule as DniBolnichen: a full-month object gives 0 whatever the parameter.
            if (bPalenMesec)
            {
                return 0;
            }
            int broi = 0;
            PeroCollection TMP = clOtsastviq.PeraPoTip(tip);
            // With bPalenMes true, obstoDni of each absence is used; otherwise the dniSchet of its
            // periods.
            if (bPalenMes)
            {
                for (int i = 0; i < TMP.Count; i++)
                {
                    broi += ((Otsastvie)TMP[i]).obstoDni;
                }
            }
            else
            {
                for (int i = 0; i < TMP.Count; i++)
                {
                    for (byte j = 0; j < ((Otsastvie)TMP[i]).broi; j++)
                    {
                        broi += ((Otsastvie)TMP[i])[j].dniSchet;
                    }
                }
            }
            return broi;
        }
        /// <summary>Намира броя дни, за която отсъствията са били към даден тип пера по календара</summary>
        /// <param name="tip">Тип Отсъствие</param>
        /// <param name="bPalenMes">Дали да се смята целият месец</param>
        /// <returns>Броят дни за този тип отсъствия</returns>
        public int DniOtsastvaPoTipKal(TIP_PERO tip, bool bPalenMes)
        {
            if (bPalenMesec)
            {
                return 0;
            }
            int broi = 0;
            // The codes of this interval's absences of the type are compared with the day entries
            // of the owner.
            PeroCollection TMP = clOtsastviq.PeraPoTip(tip);
            List<int> kodove = new List<int>();
            for (int j = 0; j < TMP.Count; j++)
            {
                kodove.Add(TMP[j].kodPero);
            }
            // The owner's otraboteniDni string is split on ';' into one token per day, indexed
            // from 0.
            string kl = ownerKad.otraboteniDni;
            string[] d = kl.Split(';');
            int kod, i;
            if (bPalenMes)
            {
                // The whole-month branch reads every token except the last one of the split.
                for (i = 0; i < d.Length - 1; i++)
                {
                    if (d[i].Length > 1)
                    {
                        // A token starting with 'x' is read from its third character, any other
                        // from its second; a token of one character or less is skipped.
                        if (int.TryParse(d[i].Substring(1), out kod) || d[i].StartsWith("x"))
                        {
                            // For "a12" the code is 12; for "xa12" it is also 12.
                            if (!d[i].StartsWith("x") || (int.TryParse(d[i].Substring(2), out kod)))
                            {
                                if (kodove.Contains(kod))
                                {
                                    broi++;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // The interval branch reads only days otDen to the end day, with day n at index n
                // - 1, and reads every token from its second character.
                for (i = otDen - 1; i < dDoData.Day; i++)
                {
                    if (d[i].Length > 1)
                    {
                        if (int.TryParse(d[i].Substring(1), out kod))
                        {
                            if (kodove.Contains(kod))
                            {
                                broi++;
                            }
                        }
                    }
                }
            }
            return broi;
        }
        /// <summary>Копира всички данни от записанието за съответния месец ЗАПИСАНИЯ В БД!!! и ги разделя</summary>
        /// <param name="trans">Transaction ако има такова</param>
        /// <returns>Копие на съответното записание за следващият месец</returns>
        public bool KopiraiSlMesec(SqlTransaction trans, out Schetovodna newSchet)
        {
            Schetovodna sc;
            // With several intervals the next month starts from a combined object built over all
            // of them; with one, from a copy of this one.
            if (clSchet.Count > 1)
            {
                sc = schetovodni[schetovodni.Count - 1].SazdaiObsta();
            }
            else
            {
                sc = new Schetovodna(this);
            }
            // The dismissal check uses the source dates before they are moved, and needs
            // sc.kOwnerKad to be set.
            bool bUvo = sc.kOwnerKad.nuCollection.IsUvo(sc.otData, sc.dDoData);

            // The copy becomes a whole-month interval of the next month, with ID 0 so DobaviDB
            // inserts it, index 0 and all flag bits cleared.
            sc.dRabMesec = sc.dRabMesec.AddMonths(1);
            sc.iOtDen = 1;
            sc.dDoData = new DateTime(sc.dRabMesec.Year, sc.dRabMesec.Month, DateTime.DaysInMonth(sc.dRabMesec.Year, sc.dRabMesec.Month));
            sc.iSchetID = 0;
            sc.ixClSchetovodna = 0;
            sc.iFlag = 0;
            // A failed insert throws, so the caller can abandon the transaction rather than check
            // a return value.
            if (!sc.DobaviDB(trans))
            {
                throw new PrikliuchvaneException("Грешка при прехвърляне на счетоводна информация!");
            }
            // Corrections are never carried into the next month.
            sc.clKorekcii.Clear();
            for (int i = 0; i < sc.clPera.Count; i++)
            {
                // After a dismissal summing entries are dropped; t49 entries are kept only when
                // the named app setting is not "False".
                if (bUvo && sc.clPera[i].sumira)
                {
                    // RemoveAt with i-- keeps the index on the entry that moved into the removed
                    // slot.
                    if (sc.clPera[i].tipPero != TIP_PERO.t49_BEZKP_TYPE ||
                        Global.appSettings.configuration.AppSettings.Settings
                            [ZPAppSettings.AppOpcii.Перо_безкасово_плащане_НЕ_се_трие_от_уволнени.ToString()].Value == "False")
                    {
                        sc.clPera.RemoveAt(i--);
                        continue;
                    }
                }
                sc.clPera[i].schetovodna = sc;
                // Each kept entry and absence is pointed at the new interval before it copies its
                // own data into the next month.
                if (!sc.clPera[i].KopiraiSlMesec(trans))
                {
                    throw new PrikliuchvaneException("Грешка при прехвърляне на счетоводна информация!");
                }
            }
            for (int i = 0; i < sc.clOtsastviq.Count; i++)
            {
                sc.clOtsastviq[i].schetovodna = sc;
                if (!sc.clOtsastviq[i].KopiraiSlMesec(trans))
                {
                    throw new PrikliuchvaneException("Грешка при прехвърляне на счетоводна информация!");
                }
            }
            // The new interval is returned through the out parameter; the method returns true or
            // throws.
            newSchet = sc;
            return true;
        }
        /// <summary>Записва всички данни за съответния месец в БД!!!</summary>
        /// <param name="trans">Transaction ако има такова</param>
        /// <returns>Дали записът е успешен</returns>
        public bool ZapisPrikliuchena(SqlTransaction trans)
        {
            // Every interval of the month is written again as a new row with bit 0x02 set, leaving
            // the open rows as they are.
            for (int i = 0; i < clSchet.Count; i++)
            {
                // The copy has ID 0, so DobaviDB inserts it instead of updating the original.
                Schetovodna sc = new Schetovodna(clSchet[i]);
                sc.iFlag |= 0x02u;
                sc.iSchetID = 0;
                // Each failure throws PrikliuchvaneException, so one failed interval stops the
                // whole write.
                if (!sc.DobaviDB(trans))
                {
                    throw new PrikliuchvaneException("Грешка при запис на данните на счетоводна информация при приключване!");
                }

                for (int j = 0; j < sc.clPera.Count; j++)
                {
                    sc.clPera[j].schetovodna = sc;
                    if(!sc.clPera[j].DobaviDB(trans))
                    {
                        throw new PrikliuchvaneException("Грешка при запис на данните на счетоводна информация при приключване!");
                    }
                }
                for (int j = 0; j < sc.clOtsastviq.Count; j++)
                {
                    sc.clOtsastviq[j].schetovodna = sc;
                    if (!sc.clOtsastviq[j].DobaviDB(trans))
                    {
                        throw new PrikliuchvaneException("Грешка при запис на данните на счетоводна информация при приключване!");
                    }
                }
                for (int j = 0; j < sc.clKorekcii.Count; j++)
                {
                    sc.clKorekcii[j].schetovodna = sc;
                    if (!sc.clKorekcii[j].DobaviDB(trans))
                    {
                        throw new PrikliuchvaneException("Грешка при запис на данните на счетоводна информация при приключване!");
                    }
                }
                // The stored values and per-entry sums are written last, after the entries have
                // rows.
                if (!sc.ZapisSumi(trans))
                {
                    throw new PrikliuchvaneException("Грешка при запис на данните на счетоводна информация при приключване!");
                }
            }
            return true;
        }
        /// <summary>Разделя интервала на две счетоводни записания от посочения ден и записва промяната в базата данни</summary>
        /// <param name="den">Деня, в който да се смени интервала</param>
        /// <returns>Дали промяната е успешно извършена</returns>
        public bool Promqna(int den, SqlTransaction trans)
        {
            // Day 1 cannot start a new interval, and days past the end of the month are rejected.
            if (den < 2 || den > DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month))
            {
                return false;
            }
            // The interval list returns the interval that holds the given day.
            Schetovodna SchetSt = clSchet[new DateTime(dRabMesec.Year, dRabMesec.Month, den)];
            // Already split on that day: nothing to do.
            if (SchetSt.otDen == den)
            {
                return true;
            }
            // The new interval starts as a copy of the one being split, then starts on the given
            // day.
            Schetovodna SchetNew = new Schetovodna(SchetSt);
            SchetNew.otDen = den;
            // Dobavi_Sortirane puts it in order in the owner's list; a result of 0 means it was
            // not added and the split stops before any database change.
            if (SchetNew.ownerKad.schet.Dobavi_Sortirane(SchetNew) == 0)
            {
                return false;
            }

            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                SqlTransaction transaction = trans;
                // Without a caller's transaction, one is opened here and committed at the end.
                if (transaction == null)
                {
                    try
                    {
                        conn.Open();
                        transaction = conn.BeginTransaction();
                    }
                    catch (Exception er)
                    {
                        MessageBox.Show(er.Message, "Schetovodna::Promqna", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                }
                // The old interval now ends the day before the split; with a split on day 16 it
                // ends on day 15.
                SchetSt.doData = new DateTime(dRabMesec.Year, dRabMesec.Month, den - 1);
                SchetSt.ObnoviDB(transaction);

                // Through the otsastviq setter every interval in the list gets its own copy of
                // this interval's absences.
                SchetNew.otsastviq = clOtsastviq;
                // The new interval starts without corrections and with ID 0, so it is inserted as
                // a new row.
                SchetNew.korekcii.Clear();
                SchetNew.iSchetID = 0;
                if (!SchetNew.DobaviDB(transaction))
                {
                    try
                    {
                        // Only a transaction opened here is rolled back; a caller's transaction is
                        // left to the caller.
                        if (trans == null)
                        {
                            transaction.Rollback();
                        }
                        return false;
                    }
                    catch (Exception)
                    {
                    }
                }

                // After a dismissal, summing entries other than t64, t47, t40 and t41 are dropped
                // from the new interval, and the others get their own rows.
                if (SchetNew.ownerKad.nuCollection.IsUvo(SchetNew.otData))  // При уволнение се изтриват сумиращите пера
                {
                    for (int i = 0; i < SchetNew.pera.Count; i++)
                    {
                        // RemoveAt with i-- keeps the loop on the entry that moved into the
                        // removed slot.
                        if (SchetNew.pera[i].sumira && SchetNew.pera[i].tipPero != TIP_PERO.t64_LO_TYPE &&
                            SchetNew.pera[i].tipPero != TIP_PERO.t47_ZO_TYPE &&
                            SchetNew.pera[i].tipPero != TIP_PERO.t40_DOD_TYPE && SchetNew.pera[i].tipPero != TIP_PERO.t41_DODI_TYPE)
                        {
                            SchetNew.pera.RemoveAt(i--);
                        }
                        else if (!SchetNew.pera[i].DobaviDB(transaction))
                        {
                            try
                            {
                                if (trans == null)
                                {
                                    transaction.Rollback();
                                }
                                return false;
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }
                else
                {
                    // Otherwise the listed types are dropped from the new interval, and every
                    // other entry is split between old and new by working days.
                    SchetNew.pera.IztriiPoTipPero(TIP_PERO.t05_IZVTRUD_TYPE, TIP_PERO.t16_COMPRO_TYPE, TIP_PERO.t36_ZARCHAS_TYPE, TIP_PERO.t37_ZARDNI_TYPE,
                        TIP_PERO.t42_AVANS_TYPE, TIP_PERO.t43_AVANSDOM_TYPE, TIP_PERO.t44_NUDR_TYPE, TIP_PERO.t45_UDRIBAN_TYPE, TIP_PERO.t46_TIP46_TYPE,  TIP_PERO.t55_PZ_TYPE
                        );
                    // RabDni1 counts working days from the old start to the new end, RabDni2 from
                    // the split day to the new end: with a split on day 16 of a 30-day month, days
                    // 1–30 and 16–30.
                    int RabDni1 = csGrafik.RabDniPeriod(SchetSt.otDen, SchetNew.doData.Day);
                    int RabDni2 = csGrafik.RabDniPeriod(SchetNew.otDen, SchetNew.doData.Day);

                    // RazdeliPero gets the matching entry of the old interval so it can divide the
                    // amount between the two.
                    foreach (Pero pero in SchetNew.pera)
                    {
                        pero.RazdeliPero(RabDni1, RabDni2, SchetSt.pera[pero.kodPero, pero.nachislenie], transaction);
                    }
                }
                // Committing here only when the transaction was opened here keeps a caller's
                // transaction in the caller's control.
                if (trans == null)
                {
                    transaction.Commit();
                }
                conn.Close();
            }
            return true;
        }
        /// <summary>Разделя интервала на две счетоводни записания от посочения ден без запис в базата данни</summary>
        /// <param name="den">Деня, в който да се смени интервала</param>
        /// <returns>Обект новото счетоводно записание</returns>
        public Schetovodna Promqna(int den)
        {
            // Days out of range return the first or last interval instead of failing; the list is
            // not changed.
            if (den < 2)
            {
                return clSchet[0];
            }
            // A day past the month returns the last interval; SazdaiPeriod relies on this for the
            // last day.
            if (den > DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month))
            {
                return clSchet[clSchet.Count - 1];
            }
            // Same split as the database version, applied only to the objects in memory.
            Schetovodna SchetSt = clSchet[new DateTime(dRabMesec.Year, dRabMesec.Month, den)];
            if (SchetSt.otDen == den)
            {
                return SchetSt;
            }
            Schetovodna SchetNew = new Schetovodna(SchetSt);
            SchetNew.otDen = den;
            // A result of 0 means the interval was not added, and null is returned.
            if (SchetNew.clSchet.Dobavi_Sortirane(SchetNew) == 0)
            {
                return null;
            }
            // Relies on Dobavi_Sortirane setting the new interval's index, so the previous
            // interval is at ixClSchetovodna - 1.
            SchetNew.clSchet[SchetNew.ixClSchetovodna - 1].doData = new DateTime(dRabMesec.Year, dRabMesec.Month, den - 1);
            // Every interval in the list gets a copy of this interval's absences, as in the
            // database version.
            SchetNew.otsastviq = clOtsastviq;
            SchetNew.korekcii.Clear();
            SchetNew.iSchetID = 0;

            // При уволнение се изтриват сумиращите пера
            if (SchetNew.ownerKad.nuCollection.IsUvo(SchetNew.otData))
            {
                // Unlike the database version, every summing entry is dropped here, t64, t47, t40
                // and t41 included.
                for (int i = 0; i < SchetNew.pera.Count; i++)
                {
                    if (SchetNew.pera[i].sumira)
                    {
                        SchetNew.pera.RemoveAt(i--);
                    }
                }
            }
            else
            {
                // The listed types are dropped and the rest are split by working days, with no
                // transaction.
                SchetNew.pera.IztriiPoTipPero(TIP_PERO.t05_IZVTRUD_TYPE, TIP_PERO.t16_COMPRO_TYPE, TIP_PERO.t36_ZARCHAS_TYPE, TIP_PERO.t37_ZARDNI_TYPE,
                    TIP_PERO.t42_AVANS_TYPE, TIP_PERO.t43_AVANSDOM_TYPE, TIP_PERO.t44_NUDR_TYPE, TIP_PERO.t45_UDRIBAN_TYPE, TIP_PERO.t46_TIP46_TYPE,  TIP_PERO.t55_PZ_TYPE
                    );
                int RabDni1 = csGrafik.RabDniPeriod(SchetSt.otDen, SchetNew.doData.Day);
                int RabDni2 = csGrafik.RabDniPeriod(SchetNew.otDen, SchetNew.doData.Day);

                // Same division as above: the old interval's entry and the two working-day counts
                // are passed to RazdeliPero.
                foreach (Pero pero in SchetNew.pera)
                {
                    pero.RazdeliPero(RabDni1, RabDni2, SchetSt.pera[pero.kodPero, pero.nachislenie], null);
                }
            }
            return SchetNew;
        }
        /// <summary>Изтрива текущия интервал от базата данни и от списъка на счетоводните записания</summary>
        /// <returns>Дали изтриването е успешно</returns>
        public bool IztriiPromenena(SqlTransaction trans)
        {
            // The first interval cannot be deleted, because the month must keep an interval
            // starting on day 1.
            if (ixClSchetovodna <= 0)
            {
                return false;
            }

            // Триене в БД
            if (!IztriiDB(trans))
            {
                // The database row goes first; if that fails, the list is left unchanged.
                return false;
            }
            // Триене в колекцията
            kOwnerKad.schet.RemoveAt(iIxClSchet);
            // Uses kOwnerKad directly, so the owner must already be loaded; the previous
            // interval's row is written again and the following intervals move down one index.
            kOwnerKad.schet[iIxClSchet - 1].ObnoviDB(trans);
            for (int i = iIxClSchet; i < kOwnerKad.schet.Count; i++)
            {
                kOwnerKad.schet[i].ixClSchetovodna--;
            }
            return true;
        }
        /// <summary>Добавя данни към БД таблицата Schetovodna ако iSchetID <= 0</summary>
        /// <returns>Дали добавянето е успешно</returns>
        public bool DobaviDB(SqlTransaction trans)
        {
            // An object that already has an ID is updated instead of inserted.
            if (iSchetID > 0)
            {
                return ObnoviDB(trans);
            }
            // Without a transaction the command opens and closes its own connection; with one it
            // runs on the transaction's connection.
            SqlCommand comm = new SqlCommand("sp_InsertSchetovodna");
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strPredprConn);
            }
            else
            {
                comm.Transaction = trans;
                comm.Connection = trans.Connection;
            }
            comm.CommandType = CommandType.StoredProcedure;
            comm.CommandTimeout = 60;
            // The stored procedure returns the new ID through this output parameter.
            comm.Parameters.Add("@schet_id", SqlDbType.Int).Direction = ParameterDirection.Output;
            comm.Parameters.AddWithValue("@rab_mesec", dRabMesec);
            comm.Parameters.AddWithValue("@do_data", dDoData);
            comm.Parameters.AddWithValue("@kad_id", kOwnerKad.kadID);
            comm.Parameters.AddWithValue("@flag", (int)iFlag);
            // Intervals after the first store the ID of the interval before them as sbor_sch.
            if (iIxClSchet > 0)
            {
                comm.Parameters.AddWithValue("@sbor_sch", clSchet[iIxClSchet - 1].iSchetID);
            }
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                {
                    comm.Connection.Open();
                }
                comm.ExecuteNonQuery();
                // The new ID replaces 0 or -1, so later calls to DobaviDB update instead of
                // insert.
                iSchetID = (int)comm.Parameters["@schet_id"].Value;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Schetovodna::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection opened here is closed.
                if (trans == null)
                {
                    comm.Connection.Close();
                }
            }
            return true;
        }
        /// <summary>Трие данни от БД таблицата Schetovodna ако iSchetID > 0</summary>
        /// <returns>Дали трието е успешно</returns>
        public bool IztriiDB(SqlTransaction trans)
        {
            // An unsaved object has no row, and false is returned.
            if (iSchetID < 1)
            {
                return false;
            }
            SqlCommand comm = new SqlCommand(
                "delete from schetovodna where schet_id = " + iSchetID.ToString());
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strPredprConn);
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
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Schetovodna::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// <summary>Обновява данни в БД таблицата Schetovodna</summary>
        /// <returns>Дали обновяването е успешно</returns>
        public bool ObnoviDB(SqlTransaction trans)
        {
            // An unsaved object is inserted instead.
            if (iSchetID < 1)
            {
                return DobaviDB(trans);
            }
            SqlCommand comm = new SqlCommand();
            // Dates are written as MM-dd-yyyy and sbor_sch is the previous interval's ID, or 0 for
            // the first.
            comm.CommandText = string.Format("update schetovodna set kad_id = {0}, rab_mesec = '{1}', do_data = '{2}', sbor_sch = {3}, flag = {4} where schet_id = {5}",
                schetovodni.kadID, dRabMesec.ToString("MM-dd-yyyy"), dDoData.ToString("MM-dd-yyyy"), iIxClSchet > 0 ?
                schetovodni[iIxClSchet - 1].iSchetID : 0, iFlag, iSchetID);
            if (trans == null)
            {
                comm.Connection = new SqlConnection(Global.strPredprConn);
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
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Schetovodna::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// <summary>Създава сумарен обект от тип Schetovodna за един месец независимо дали има деления на отработени дни</summary>
        /// <returns>Сумарен обект от тип Schetovodna</returns>
        public Schetovodna SazdaiObsta()
        {
            // Combined from the start of the month up to and including this interval; SmetniSumi
            // on it goes to SmetniSumiPeriod.
            Schetovodna sc = new Schetovodna(this);
            sc.bObsta = true;
            // The combined object starts on the first interval's start day.
            sc.otDen = sc.clSchet[0].otDen;
            // For a later interval, corrections come from the first interval and are pointed at
            // the combined object.
            if (iIxClSchet > 0)
            {
                sc.clKorekcii = new PeroCollection(sc.clSchet[0].clKorekcii, true);
                sc.clKorekciiCopy = new PeroCollection(sc.clKorekcii, true);
                foreach (Pero per in sc.clKorekcii)
                {
                    per.schetovodna = sc;
                }
                foreach (Pero per in sc.clKorekciiCopy)
                {
                    per.schetovodna = sc;
                }
            }
            // Entries of earlier intervals that this one lacks are copied in, so every entry of
            // the range has a slot to sum into.
            if (iIxClSchet > 0)
            {
                for (int i = 0; i < iIxClSchet; i++)
                {
                    for (int j = 0; j < sc.clSchet[i].pera.Count; j++)
                    {
                        // SadarjaPero keeps one slot per entry even when several intervals hold
                        // it.
                        if (!sc.clPera.SadarjaPero(sc.clSchet[i].pera[j]))
                        {
                            Pero per = Kopirane<Pero>.Kopirai(sc.clSchet[i].pera[j]);
                            per.schetovodna = sc;
                            sc.clPera.Dobavi(per);
                        }
                    }
                }
            }
            return sc;
        }
        /// <summary>Сумира счетоводните записания в посочения диапазон от интервали</summary>
        /// <param name="ixOt">Индекс на първия интервал</param>
        /// <param name="ixDo">Индекс на последния интервал</param>
        private void SmetniSumiPeriod(int ixOt, int ixDo)
        {
            int i;
            // Each interval is summed first, so its own totals and entry sums are current before
            // they are added up.
            for (i = ixOt; i <= ixDo; i++)
            {
                schetovodni[i].SmetniSumi();
            }
            // The working collection holds this object's entries, absences and corrections in one
            // list.
            PeroCollection peraSym = new PeroCollection(clPera, false);
            peraSym.Dobavi(clOtsastviq);
            peraSym.Dobavi(clKorekcii);
            // The maximum starts at the general value and is replaced below when a t96 entry has a
            // restriction.
            fMaxOsd = (dRabMesec.Year >= 2002) ? schetovodni.promBazi.maxOsd : 10 * schetovodni.promBazi.minZap;
            fMinOsd = 0;
            // Minimums and unpaid amounts of the intervals are added: minimums of 270 and 300 give
            // 570.
            for (i = ixOt; i <= ixDo; i++)
            {
                fMinOsd += clSchet[i].fMinOsd;
                fSumaNeplaten += clSchet[i].fSumaNeplaten;
                fSumaNeplatenL += clSchet[i].fSumaNeplatenL;
            }
            // fBPOPM keeps its value when it is non-zero; otherwise it takes the first non-zero
            // value in the range, rounded.
            if (!bPalenMesec)
            {
                fSumaOZ = 0;
                for (i = ixOt; i <= ixDo; i++)
                {
                    // Once set to a non-zero value, later intervals no longer change it.
                    if (fBPOPM == 0)
                    {
                        fBPOPM = Math.Round(schetovodni[i].fBPOPM, 2, MidpointRounding.AwayFromZero);
                    }
                }
            }

            Sumator sumOsdNach = clSchet.sumatoriOsd[1];
            Sumator sumOsdBol = clSchet.sumatoriOsd[2];
            Sumator sumOsdSoc = clSchet.sumatoriOsd[3];
            Sumator sumOsdBPO = clSchet.sumatoriOsd[4];
            Sumator sum222 = clSchet.sumatoriOsd[-1000];
            Sumator sumZOObez = clSchet.sumatoriOsd[-1003];
            Sumator sumBazaIT = clSchet.sumatoriOsd[5];
            // Each accrual's sum and days are rebuilt from the intervals, so its previous values
            // are cleared first.
            PeroCollection clTmp = peraSym.NachisleniqPoNiva(-1);
            int j;
            for (i = 0; i < clTmp.Count; i++)
            {
                // Overwrites the sum and days of the combined object's entries.
                clTmp[i].sumaPero = 0;
                clTmp[i].dniPero = 0;
                // For a t96 entry of variant 0, the intervals' restrictions are merged and their
                // amounts added into the maximum.
                if ((clTmp[i].tipPero == TIP_PERO.t96_OsD_TYPE) && ((Tip96)clTmp[i]).variant == 0)
                {
                    int firstOgr = 0;
                    decimal maxOsd = 0;
                    // Restrictions 1 and 2 in different intervals merge to 3: interval A with 1
                    // and 1500 and B with 2 and 800 give 3 and a maximum of 2300.
                    for (j = ixOt; j <= ixDo; j++)
                    {
                        Tip96 p96 = (Tip96)schetovodni[j].pera[clTmp[i].kodPero, true];
                        if (p96 == null)
                        {
                            continue;
                        }

                        maxOsd += p96.sumaPero;
                        // Restriction 3 in any interval makes the result 3.
                        if (p96.ogranichenie == 1)
                        {
                            if (firstOgr == 0)
                            {
                                firstOgr = p96.ogranichenie;
                            }
                            else if (firstOgr == 2 || firstOgr == 3)
                            {
                                firstOgr = 3;
                            }
                        }
                        else if (p96.ogranichenie == 2)
                        {
                            if (firstOgr == 0)
                            {
                                firstOgr = p96.ogranichenie;
                            }
                            else if (firstOgr == 1 || firstOgr == 3)
                            {
                                firstOgr = 3;
                            }
                        }
                        else if (p96.ogranichenie == 3)
                        {
                            firstOgr = 3;
                        }
                    }
                    // With no restriction in any interval the general maximum is used.
                    if (firstOgr != 0)
                    {
                        ((Tip96)clTmp[i]).ogranichenie = firstOgr;
                        fMaxOsd = maxOsd;
                    }
                    else
                    {
                        fMaxOsd = dRabMesec.Year >= 2002 ? schetovodni.promBazi.maxOsd : 10 * schetovodni.promBazi.minZap;
                    }
                }

                // Vouchers and corrections are not added from the intervals.
                if (clTmp[i].tipPero != TIP_PERO.t90_VAUCHER_TYPE && !clTmp[i].IsKorekciq())
                {
                    // Plain accruals and the t11, t25 and t39 absences are added from each
                    // interval; other absences keep smetnataSuma false.
                    if (!Pero.IsOtsastvie(clTmp[i].tipPero) || clTmp[i].tipPero == TIP_PERO.t11_REDOTP_TYPE || clTmp[i].tipPero == TIP_PERO.t25_BOLNR_TYPE || clTmp[i].tipPero == TIP_PERO.t39_C222A1_TYPE)
                    {
                        // smetnataSuma true keeps the added sum from being recomputed.
                        clTmp[i].smetnataSuma = true;
                        for (j = ixOt; j <= ixDo; j++)
                        {
                            if (schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie] != null)
                            {
                                clTmp[i].sumaPero += schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie].zakraglenaSumaPero;
                                clTmp[i].dniPero += schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie].dniPero;
                            }
                            else if (schetovodni[j].otsastviq[clTmp[i].kodPero, clTmp[i].nachislenie] != null)
                            {
                                Otsastvie ots = (Otsastvie)schetovodni[j].otsastviq[clTmp[i].kodPero, clTmp[i].nachislenie];
                                clTmp[i].sumaPero += ots.zakraglenaSumaPero;
                                Otsastvie otst = (Otsastvie)clTmp[i];
                                // A period of the combined absence takes an interval's period when
                                // it has no days or sum and the interval's does.
                                for (byte p = 0; p < otst.broi; p++)
                                {
                                    // With the combined period at 0 days and an interval period at
                                    // 5 days, the interval's period is taken.
                                    if ((otst[p].dniSchet == 0 && ots[p].dniSchet > 0) || (otst[p].suma == 0 && ots[p].suma > 0))
                                    {
                                        otst[p] = ots[p];
                                    }
                                }
                                clTmp[i].dniPero += ots.dniPero;
                            }
                        }
                    }
                    else
                    {
                        // The combined entry is left to compute its own sum.
                        clTmp[i].smetnataSuma = false;
                    }
                }
                else
                {
                    clTmp[i].smetnataSuma = false;
                }
                // The value read back goes through zakraglenaSumaPero, so entries with
                // smetnataSuma false take whatever that property returns for them.
                clTmp[i].sumaPero = clTmp[i].zakraglenaSumaPero;
                if (clTmp[i].sumira)
                {
                    fSumaNach += clTmp[i].sumaPero;
                }

                if (clTmp[i].tipPero == TIP_PERO.t01_OZ1_TYPE || clTmp[i].tipPero == TIP_PERO.t02_OZ2_TYPE)
                {
                    fSumaT1 += clTmp[i].sumaPero;
                }
                if (clTmp[i].tipPero == TIP_PERO.t10_ZAR_TYPE || clTmp[i].tipPero == TIP_PERO.t36_ZARCHAS_TYPE || clTmp[i].tipPero == TIP_PERO.t37_ZARDNI_TYPE)
                {
                    fSumaT10 += clTmp[i].sumaPero;
                }
                // A t16 entry redistributes its days after its total is known.
                if (clTmp[i].tipPero == TIP_PERO.t16_COMPRO_TYPE)
                {
                    Tip16 t16pero = (Tip16)clTmp[i];
                    t16pero.RazpredeliDniMG(t16pero.dni, t16pero.dniMG);
                }

                // Same sumator rules as SmetniSumi: t99 corrections are skipped and t98
                // corrections count under their corrected entry.
                if (clTmp[i].tipPero != TIP_PERO.t99_CORDOP_TYPE)
                {
                    int pKod = (clTmp[i].tipPero == TIP_PERO.t98_CORRECT_TYPE) ? ((Tip98)clTmp[i]).korPero.kodPero : clTmp[i].kodPero;
                    // For a t98 correction, the sumira of the corrected entry decides whether it
                    // counts.
                    bool pSum = (clTmp[i].tipPero == TIP_PERO.t98_CORRECT_TYPE) ? ((Tip98)clTmp[i]).korPero.sumira : clTmp[i].sumira;
                    if (pSum && sumOsdNach.SadarjaPero(pKod, true))
                    {
                        fFrzSuma += clTmp[i].sumaPero;
                    }
                    if (pSum && sumOsdBol.SadarjaPero(pKod, true))
                    {
                        fBolSuma += clTmp[i].sumaPero;
                    }
                    if (pSum && sumOsdSoc.SadarjaPero(pKod, true))
                    {
                        fSocSuma += clTmp[i].sumaPero;
                    }
                    if (pSum && sumOsdBPO.SadarjaPero(pKod, true) && clTmp[i].tipPero != TIP_PERO.t98_CORRECT_TYPE)
                    {
                        fBazaPO += clTmp[i].zakraglenaSumaPero;
                    }
                    if (pSum && sum222.SadarjaPero(pKod, true))
                    {
                        f222Suma += clTmp[i].sumaPero;
                    }
                    if (pSum && dRabMesec.Year < 2007 && sumZOObez.SadarjaPero(clTmp[i].kodPero, true))
                    {
                        fZOObez += clTmp[i].sumaPero;
                    }
                    if (pSum && sumBazaIT.SadarjaPero(pKod, true))
                    {
                        fBazaIT += clTmp[i].sumaPero;
                    }
                }
                if (clTmp[i].oblagaema && clTmp[i].sumira)
                {
                    fOblSuma += clTmp[i].sumaPero;
                }
            }
            // Удръжки
            clTmp = peraSym.UdrajkiPoNiva(-1);
            // Deductions other than t41-type, bezk and corrections are rebuilt from the intervals;
            // those types keep their own calculation.
            for (i = 0; i < clTmp.Count; i++)
            {
                // IsDOD, IsBezk and IsKorekciq mark the entries whose sums are not taken from the
                // intervals.
                if (!clTmp[i].IsDOD() && !clTmp[i].IsBezk() && !clTmp[i].IsKorekciq())
                {
                    clTmp[i].sumaPero = 0;
                    clTmp[i].dniPero = 0;
                    clTmp[i].smetnataSuma = true;
                    for (j = ixOt; j <= ixDo; j++)
                    {
                        if (schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie] != null)
                        {
                            clTmp[i].sumaPero += schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie].zakraglenaSumaPero;
                            clTmp[i].dniPero += schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie].dniPero;
                        }
                    }
                }
                else
                {
                    clTmp[i].smetnataSuma = false;
                }
                // A t97 entry adds each interval's osigDohod to its existing value.
                if (clTmp[i].tipPero == TIP_PERO.t97_OsVn_TYPE)
                {
                    for (j = ixOt; j <= ixDo; j++)
                    {
                        if (schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie] != null)
                        {
                            ((Tip97)clTmp[i]).osigDohod += ((Tip97)schetovodni[j].pera[clTmp[i].kodPero, clTmp[i].nachislenie]).osigDohod;
                        }
                    }
                }
                // t64 and t47 deductions lower the taxable base whether or not they sum.
                if (clTmp[i].tipPero == TIP_PERO.t64_LO_TYPE || clTmp[i].tipPero == TIP_PERO.t47_ZO_TYPE)
                {
                    fNamalqvaneOblS += clTmp[i].zakraglenaSumaPero;
                }
                if (clTmp[i].sumira)
                {
                    fSumaUdr += clTmp[i].zakraglenaSumaPero;
                }
            }
            // 222
            nach222 = new byte();
            // As in SmetniSumi, taken from this object's absences; 0 means none.
            krai222 = new byte();
            // Periods 3–7 and 12–15 give 3 and 15.
            clTmp = clOtsastviq.PeraPoTip(TIP_PERO.t39_C222A1_TYPE);
            for (i = 0; i < clTmp.Count; i++)
            {
                for (byte p = 0; p < ((Tip39)clTmp[i]).broi; p++)
                {
                    DateTime dt = ((Tip39)clTmp[i]).NachaloOtsastvie(((Tip39)clTmp[i])[p].otData);

                    DateTime dt2 = ((Tip39)clTmp[i]).KraiOtsastvie(((Tip39)clTmp[i])[p].doData, Konstanti.NullDate, 0);
                    if (nach222 == 0 || dt.Day < nach222)
                    {
                        nach222 = (byte)dt.Day;
                    }
                    if (krai222 == 0 || dt2.Day > krai222)
                    {
                        krai222 = (byte)dt2.Day;
                    }
                }
            }
        }
        /// <summary>Създава сумарен обект от тип Schetovodna за произволен период в рамките на месеца</summary>
        /// <param name="denOt">Ден от който ще сумираме</param>
        /// <param name="denDo">Ден до който ще сумираме</param>
        /// <returns>Сумарен обект от тип Schetovodna в случай на успех и null в случай на неуспех</returns>
        public Schetovodna SazdaiPeriod(int denOt, int denDo)
        {
            // -1 marks an index that could not be found.
            int ixOt = -1;
            int ixDo = -1;
            // Days outside the month give null.
            if (denOt < 1 || denDo > DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month))
            {
                return null;
            }
            Schetovodna scT;
            // Day 1 is the start of the first interval, so no split is needed.
            if (denOt == 1)
            {
                scT = clSchet[0];
            }
            else
            {
                // Splitting on denOt inserts a new interval into clSchet when none starts there,
                // so the list changes as a side effect.
                scT = Promqna(denOt);
            }
            if (scT != null)
            {
                ixOt = scT.iIxClSchet;
            }
            // The last day of the month ends at the last interval.
            if (denDo ==  DateTime.DaysInMonth(dRabMesec.Year, dRabMesec.Month))
            {
                scT = clSchet[clSchet.Count - 1];
                if (scT != null)
                {
                    ixDo = scT.iIxClSchet;
                }
            }
            else
            {
                // Splitting at the day after denDo makes the range end at the interval before: for
                // days 10 to 20 in one interval, splits on 10 and 21 give intervals starting 1, 10
                // and 21, and ixOt = ixDo = 1.
                scT = Promqna(denDo = denDo + 1);
                if (scT != null)
                {
                    ixDo = scT.iIxClSchet - 1;
                }
            }
            // A failed split or a reversed range gives null.
            if (ixOt == -1 || ixDo == -1 || ixDo < ixOt)
            {
                return null;
            }
            // A single interval is summed and returned as it is; no combined copy is made.
            if (ixOt == ixDo)
            {
                scT = clSchet[ixOt];
                scT.SmetniSumi();
                return scT;
            }

            // The combined object starts as a copy of the first interval in the range.
            Schetovodna commonSchet = new Schetovodna(clSchet[ixOt]);
            // Corrections belong to the first interval, so a range starting later has none.
            if (ixOt > 0)
            {
                commonSchet.clKorekcii.Clear();
            }
            // Entries of every interval in the range are merged, one slot per entry.
            for (int i = ixOt; i <= ixDo; i++)
            {
                for (int j = 0; j < commonSchet.clSchet[i].pera.Count; j++)
                {
                    if (!commonSchet.clPera.SadarjaPero(commonSchet.clSchet[i].pera[j]))
                    {                
                        Pero per = Kopirane<Pero>.Kopirai(commonSchet.clSchet[i].pera[j]);
                        per.schetovodna = commonSchet;
                        commonSchet.clPera.Dobavi(per);
                    }
                }
            }
            // The combined object ends where the last interval in the range ends, and
            // SmetniSumiPeriod adds up the range.
            commonSchet.doData = commonSchet.schetovodni[ixDo].doData;
            commonSchet.SmetniSumiPeriod(ixOt, ixDo);

            return commonSchet;
        }
        #region ИЗЗПолета

        #region IZaPoleta Members

        /// <summary>Име на групата</summary>
        public string grupaIme
        {
            get
            {
                // Matches the group name in the ImeGrupa attribute on the class.
                return "Счетоводна информация";
            }
        }
        /// <summary>Полета за съответния клас</summary>
        public string[] poleta
        {
            get
            {
                // Same ten field names as in the attribute, in the order used by the index
                // indexer.
                string[] strs = new string[10];
                strs[0] = "Максимален ОсД::5:15";
                strs[1] = "Минимален ОсД::5:15";
                strs[2] = "Всичко начисления::5:15";
                strs[3] = "Всичко удръжки::5:15";
                strs[4] = "Начисления - Удръжки::5:15";
                strs[5] = "Облагаема сума::5:15";
                strs[6] = "Намляване на облагаема сума::5:15";
                strs[7] = "База платен отпуск::5:15";
                strs[8] = "БПО - пълен месец::5:15";
                strs[9] = "Отработени дни::3:10";
                return strs;
            }
        }
        /// <summary>Стойност на поле по номер</summary>
        /// <param name="index">Номер на полето</param>
        /// <param name="tip">Тип на поле</param>
        /// <returns>Стойността на полето</returns>
        public object this[int index, TipDanni tip]
        {
            get
            {
                // tip is not used; indexes outside 0 to 9 give 0.
                decimal obj = 0;
                switch (index)
                {
                    case 0:
                        obj = this.maxOsd;
                        break;
                    case 1:
                        obj = this.minOsd;
                        break;
                    case 2:
                        obj = this.sumaNachisleniq;
                        break;
                    case 3:
                        obj = this.sumaUdrajki;
                        break;
                    case 4:
                        obj = this.sumaNachisleniq - this.sumaUdrajki;
                        break;
                    case 5:
                        obj = this.oblagaemaSuma;
                        break;
                    case 6:
                        obj = this.fNamalqvaneOblS;
                        break;
                    case 7:
                        obj = this.fBazaPO;
                        break;
                    case 8:
                        obj = this.fBPOPM;
                        break;
                    case 9:
                        // Index 9 returns the owner's worked days as an int, without rounding.
                        return KadarCollection.GetOtrDni(clSchet.kadID, iOtDen, dDoData.Day, this.dRabMesec);
                }

                // Every other field is returned rounded to two places as decimal.
                return Math.Round(obj, 2, MidpointRounding.AwayFromZero);
            }
        }
        /// <summary>Стойност на поле по име</summary>
        /// <param name="pole">Име на поле</param>
        /// <param name="tip">Тип на поле</param>
        /// <returns>Стойността на полето</returns>
        public object this[string pole, TipDanni tip]
        {
            get
            {
                // The name must match a poleta entry exactly, with its "::5:15" suffix, to find
                // its index.
                int i = 0;
                foreach (string s in poleta)
                {
                    // For example "Облагаема сума::5:15" matches index 5.
                    if (s == pole)
                    {
                        return this[i, tip];
                    }
                    i++;
                }
                // An unknown name gives an empty string rather than a number.
                return "";
            }
        }

        #endregion
        #endregion

        #region Statici Metodi

        /// <summary>Нулира флага за сметнатите суми</summary>
        /// <param name="schet_id">-1 == Всички</param>
        /// <param name="mesec">Сумираният работен месец</param>
        /// <returns> Дали е приключил без грешка</returns>
        public static bool ResetSmqtaneSchet(int schet_id, DateTime mesec)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // -2 has every bit set except bit 0, so "flag & -2" clears bit 0 and keeps the others.
            int mask = -2;
            // Only rows with bit 0x02 clear are changed; schet_id -1 takes every row of the month.
            comm.CommandText = string.Format("update schetovodna set flag = flag & {0} where flag & 0x02 = 0 and {1} rab_mesec = '{2}'",
                mask, schet_id != -1 ? "schet_id = " + schet_id + " and" : "", mesec.ToString("MM-dd-yyyy"));
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna::ResetSmqtaneSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
        }
        public static bool ImaKorekciiMes(int kad_id, DateTime mes, bool vsichki, DateTime otMes)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // With vsichki, every month from mes up to Global.tekMesec is searched for a t99
            // correction with date1 equal to otMes.
            if (vsichki)
            {
                comm.CommandText =
                    string.Format(
                    "select id from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = {0} and rab_mesec between '{1}' and '{2}') and pero_id in (select pero_id from pera where pero_tip = 99) and date1 = '{3}'",
                    kad_id, mes.ToString("MM-dd-yyyy"), Global.tekMesec.ToString("MM-dd-yyyy"), otMes.ToString("MM-dd-yyyy"));
            }
            else
            {
                // Otherwise only the month mes is searched.
                comm.CommandText = 
                    string.Format(
                    "select id from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = {0} and rab_mesec = '{1}') and pero_id in (select pero_id from pera where pero_tip = 99 and date1 = '{2}')",
                    kad_id, mes.ToString("MM-dd-yyyy"), otMes.ToString("MM-dd-yyyy"));
            }
            try
            {
                conn.Open();

                // ExecuteScalar returns null when there is no row, which means no correction.
                if (comm.ExecuteScalar()==null)
                {
                    return false;
                }
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna::ImaKorekciiMes", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        public static List<int> KadriSKod(string shablon, DateTime mes, int pero_id, string pole, object uslovie)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            List<int> broi = new List<int>();
            // Without a field or a condition, the search is for employees with the entry in the
            // month whose k_slno starts with shablon and whose k_data_promqna falls in the month.
            if (pole == "" || uslovie == null)
            {
                // The template is passed as a parameter, and null becomes an empty prefix, which
                // matches every k_slno.
                comm.CommandText =
                    string.Format(
                    "select distinct kad_id from schetovodna where rab_mesec = '{0}' and schet_id in (select schet_id from schet_pera where pero_id in (select pero_id from pera where pero_id = {1})) and kad_id in (select kad_id from kadri where k_slno like @shablon + '%' and k_data_promqna between '{0}' and '{2}')",
                    mes.ToString("MM-dd-yyyy"), pero_id, new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)).ToString("MM-dd-yyyy"));
                comm.Parameters.AddWithValue("@shablon", shablon ?? "");
            }
            else
            {
                // The field name goes into the query text, so only letters, digits, underscores
                // and dots are accepted; anything else gives an empty list.
                if (!Regex.IsMatch(pole, @"^[\w\.]+$"))
                {
                    return broi;
                }
                string us;
                // A date condition is written as MM-dd-yyyy; anything else uses its ToString.
                if (uslovie is DateTime)
                {
                    DateTime dt = (DateTime)uslovie;
                    us = dt.ToString("MM-dd-yyyy");
                }
                else
                {
                    us = uslovie.ToString();
                }
                comm.CommandText =
                    string.Format(
                    "select distinct kad_id from schetovodna where rab_mesec = '{0}' and schet_id in (select schet_id from schet_pera where pero_id in (select pero_id from pera where pero_id = {1} and {2} = @uslovie)) and kad_id in (select kad_id from kadri where k_slno like @shablon + '%' and k_data_promqna between '{0}' and '{3}')",
                    mes.ToString("MM-dd-yyyy"), pero_id, pole, new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)).ToString("MM-dd-yyyy"));
                comm.Parameters.AddWithValue("@uslovie", us);
                comm.Parameters.AddWithValue("@shablon", shablon ?? "");
            }
            try
            {
                conn.Open();
                SqlDataReader drdr = comm.ExecuteReader();
                while (drdr.Read())
                {
                    broi.Add(drdr.GetInt32(0));
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna::KadriSKod", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new List<int>();
            }
            finally
            {
                conn.Close();
            }
            return broi;
        }
        public static List<int> KadriSKod(string shablon, DateTime mes, PeroCollection pera, bool vklKor)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            List<int> broi = new List<int>();

            PromBazi promB = new PromBazi(mes);
            // Spaces in pera.ToString() become commas and its last character is dropped to form
            // the entry list.
            string strPero = pera.ToString().Replace(' ', ',');
            strPero = strPero.Remove(strPero.Length - 1);
            string strKorPero = "";
            // The corrected-entry list is built from each entry's code.
            for (int i = 0; i < pera.Count; i++)
            {
                strKorPero += pera[i].kodPero + ",";
            }
            // With an empty collection, Remove(-1) throws ArgumentOutOfRangeException here,
            // outside the try block.
            strKorPero = strKorPero.Remove(strKorPero.Length - 1);

            // With vklKor, employees also match through type 98 or 99 corrections whose int1 is
            // one of the codes; rows are filtered by the closed bit, 2 when izvajdaneKorekcii is
            // set and 0 otherwise.
            comm.CommandText =
                string.Format(
                "select distinct k.kad_id from schetovodna s, kadri k where rab_mesec = '{0}' and schet_id in (select schet_id from schet_pera where pero_id in ({1})" + (vklKor
                ? " or (pero_id in (select pero_id from pera where pero_tip = 99 or pero_tip = 98) and int1 in ({2})))" : ")") +
                " and s.flag & 2 = {3} and s.kad_id in (select kad_id from kadri where k_slno like @shablon + '%' and k_data_promqna between '{0}' and '{4}') and s.kad_id = k.kad_id",
                mes.ToString("MM-dd-yyyy"), strPero, strKorPero, promB.izvajdaneKorekcii ? 2 : 0,
                new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)).ToString("MM-dd-yyyy"));
            comm.Parameters.AddWithValue("@shablon", shablon ?? "");
            try
            {
                conn.Open();
                SqlDataReader drdr = comm.ExecuteReader();
                while (drdr.Read())
                {
                    broi.Add(drdr.GetInt32(0));
                }
                drdr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna::KadriSKod", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new List<int>();
            }
            finally
            {
                conn.Close();
            }
            return broi;
        }
        public static List<int> KadriBezKod(string shablon, DateTime mes, PeroCollection pera, bool vklKor)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            List<int> broi = new List<int>();

            PromBazi promB = new PromBazi(mes);
            // Built the same way as in KadriSKod.
            string strPero = pera.ToString().Replace(' ', ',');
            strPero = strPero.Remove(strPero.Length - 1);
            string strKorPero = "";
            for (int i = 0; i < pera.Count; i++)
            {
                strKorPero += pera[i].kodPero + ",";
            }
            strKorPero = strKorPero.Remove(strKorPero.Length - 1);

            // Same query as KadriSKod with not in, so it returns employees whose intervals for the
            // month lack every listed entry.
            comm.CommandText =
                string.Format(
                "select distinct k.kad_id from schetovodna s, kadri k where rab_mesec = '{0}' and schet_id not in (select schet_id from schet_pera where pero_id in ({1})" + (vklKor
                ? " or (pero_id in (select pero_id from pera where pero_tip = 99 or pero_tip = 98) and int1 in ({2})))" : ")") +
                " and s.flag & 2 = {3} and s.kad_id in (select kad_id from kadri where k_slno like @shablon + '%' and k_data_promqna between '{0}' and '{4}') and s.kad_id = k.kad_id",
                mes.ToString("MM-dd-yyyy"), strPero, strKorPero, promB.izvajdaneKorekcii ? 2 : 0,
                new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month)).ToString("MM-dd-yyyy"));
            comm.Parameters.AddWithValue("@shablon", shablon ?? "");
            try
            {
                conn.Open();
                SqlDataReader drdr = comm.ExecuteReader();
                while (drdr.Read())
                {
                    broi.Add(drdr.GetInt32(0));
                }
                drdr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna::KadriBezKod", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return new List<int>();
            }
            finally
            {
                conn.Close();
            }
            return broi;
        }
        public static bool ImaDodInvalidi(int kad_id, DateTime period_ot, DateTime period_do)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            try
            {
                conn.Open();
                // Only open intervals (bit 0x02 clear) in the date range are searched for a t41
                // entry.
                comm.CommandText = string.Format("select id from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = {0} and rab_mesec between '{1}' and '{2}' and flag & 0x02 = 0) and pero_id in (select pero_id from pera where pero_tip = 41)",
                    kad_id, period_ot.ToString("MM-dd-yyyy"), period_do.ToString("MM-dd-yyyy"));
                // Any row means the employee has such an entry.
                return !(comm.ExecuteScalar() == null);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Schetovodna::ImaDodInvalidi", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        #endregion
    }
}
