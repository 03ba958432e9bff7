/*
 * Represents one dated employee record of the kadri table in a payroll program and moves it
 * between the database and memory. Loading and saving go by KadID plus the exact change date. The
 * owning KadarCollection supplies the service-length figures, full working day, schedule, notes
 * and hire and dismissal dates that are written or shown alongside each record. DobaviDB inserts a
 * new row or hands over to ObnoviDB, and both then spread the collection's service lengths over
 * the employee's rows for that month and replace the notes row. Static helpers run standalone
 * queries on kadri and split or check names and EGN numbers. The IZaPoleta members expose the
 * fields by position or spec string for reporting, and most database errors are shown in a message
 * box and returned as false, -1 or empty values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    // The group name and field specs here are repeated word for word by grupaIme and poleta. The
    // position of each spec in this list is the index the integer indexer switches on, so a spec
    // added, removed or moved must change in all three places together.
    [
        ImeGrupa("Кадрова информация",
            new String[]{
                "Служебен номер::0:12",
                "Име::1:35",
                "ЕГН::0:10",
                "Дата на раждане::6:10",
                "Пол::1:4",
                "Чужденец::1:2",
                "Лична карта №::1:9",
                "Лична карта издадена на::6:10",
                "Лична карта издадена от::1:20",
                "IBAN (Разплащателна сметка)::1:22",
                "IBAN за НОИ::1:22",
                "Деклариран IBAN за НОИ::1:2",
                "BIC::1:8",
                "Образование::1:20",
                "Област::1:15,2:5",
                "Община::1:15,2:15",
                "Населено място::1:15,2:5",
                "Район::1:15,2:5",
                "Пощенски код::1:4",
                "Адрес::1:30",
                "e-mail::1:20",
                "Държава::1:20,2:2",
                "Адрес в чужбина::1:20",
                "Длъжност::1:20",
                "Проект::1:10",
                "Назначаване::6:10",
                "Уволнение::6:10",
                "Основание за напускане::1:15,2:2",
                "Система на заплащане::1:10",
                "Класове::1:10",
                "Код по НКИД::1:20,2:8",
                "Код по НКПД::1:20,2:8",
                "Квалификационна група::1:15,2:2",
                "Продължителност на работен ден::4:11",
                "Пълен работен ден::4:11",
                "Категория персонал::1:10,2:2",
                "СО трудов договор::1:15,2:2",
                "СО граждански договор::1:15,2:2",
                "Вид доход гр. договор::1:15,2:2",
                "Основание договор::1:15,2:2",
                "Договор №::1:10",
                "Основно тр. възнаграждение::5:15",
                "Дата договор::6:10",
                "Доп.споразумение::6:10",
                "Срок на договора::6:10",
                "Осигурителен стаж::7:11",
                "Трудов стаж за клас::7:9",
                "Тр. стаж в с-мата::7:9",
                "Тр. стаж в предприятието::7:9",
                "Осиг. стаж от предишния месец::4:3",
                "Тр. стаж от предишния месец::3:2",
                "Процент за клас::4:5",
                "Доп. споразумение №::1:10",
                "ПНИД ::3:2",
                "Заповед №::1:10",
                "Дата заповед::6:10",
                "Срок на заповедта::6:10"
            }, "", podGrID = false)]
    public class Kadar:
        Zaplati.ZPClasses.OperaciiDB, IZaPoleta
    {
        #region Полета
        // Both constructors set this, replacing a null argument with a new collection. Saving
        // reads its service-length values, full working day, schedule and notes, and naz, uvo and
        // the display indexer read from it too.
        private KadarCollection clOwnerCollection;          //Collection на Kadri, която съдържа контейнера
        // -1 marks a record that was never loaded or saved. NewEmptyKad sets it, and operator ==
        // treats -1 on either side as unequal.
        private int iKadID;                                 //служебен код
        // Together with iKadID it picks one row of kadri; every load, update, delete and move in
        // this class matches on both.
        private DateTime dDataPromqna;                      //дата на променя
        private String sSlNo;                               //Служебен номер

        private String sIme;                                //Имена на работника/служителя
        private String sEgn;                                //ЕГН
        private Boolean bLnch;                              //Чужденец (ЛНЧ)
        private DateTime dDataRChujd;                       //Дата на раждане ако работника/Служителя е чужденец
        private String sAdresChujbina;                      //Адрес в чужбина
        private String sStrana;                             //държава
        private String sLKNomer;                            //Личната карта номер
        private DateTime dLKIzdadenaNa;                     //Дата на издаване на личната карта
        private String sLKIzdadenaOt;                       //Личната карта, издадена от
        private String sEmail;                             //адрес на пощенската кутия
        private Dlajnost csDlajnost;                        //длъжност
        private UvoOsn csUvoOsnovanie;                      //код основание за уволнение
        private String sObrazovanie;                        //образование

        private int iPol;                                   //1=мъж, 2=жена
        private int iSisZap;                                //система на заплащане:
                                                            //0 - щатно, 1 - повременно, 2 - сделно
        private int iKlasove;                               //Класове:
                                                            //0 - върху тип 1 и 2, 1 - върху 36,37 и 10
        private String sProekt;                             //код на проект



        private Boolean bBezSO;                             //Без осигуровки
        private Vid_osiguren csVO;                          //Вид осигуровки
        private GVidOsiguren csGVO;                         //Вид осигурен
        private GVidDohod csGVD;                            //Вид доход
        private Single fProdRabDen;                         //продължителност на работен ден
        // Loaded from k_palenrd and shown at indexer position 34, but inserts and updates write
        // the owner collection's palenRabDen into that column instead of this field.
        private Single fPalenRabDen;
        private String sIBAN;
        private String sNoiIBAN;                            //Декларирана сметка за НОИ, различна от тази за възнагражджения
        private String sNoiBic;
        private Boolean bNoiDekl;                           //True - сметката е декларирана и се води в НОИ; False - не е декларирана.
                                                            //В тази ситуация задължително ще бъде поискана декларация по образец 1
        private String sPK;
        // The place texts here and in sStrana may hold a name followed by a '#' part and a '|'
        // code; the BezNom properties and the indexer split on those marks.
        private String sOblast;
        private String sObstina;
        private String sNasm;
        private String sRaion;
        private String sAdres;
        private Kv_grupa csKvGrupa;                         //Квалификационна група
        // The NKID and NKPD objects are built for the year of dDataPromqna, both in the empty
        // record and on load.
        private Nkid csNKID;
        private Nkpd csNKPD;
        private DogOsn csOsnovanieDogovor;
        private string sNomerDogovor;
        private string sNomerDopSporaz;
        private DateTime dDataDogovor;
        private DateTime dSrokDogovor;
        private Decimal fOsnTrudovoVazn;                    //основно трудово възнаграждение по трудов договор
        private DateTime dDopSporazumenie;                  //дата на допълнително споразумение
        private string sZapN;                               //номер на заповед
        private DateTime dZapData;                          //дата на заповед
        private DateTime dZapSrok;                          //срок на заповед

        #region стаж
        // -1 in an empty record; stored in k_oid and shown at indexer position 53.
        private int iOid;
        #endregion
        #endregion

        #region Пропъртита
        public KadarCollection OwnerCollection
        {
            get { return clOwnerCollection; }
            set { clOwnerCollection = value; }
        }
        public int KadID
        {
            get { return iKadID; }
            set { iKadID = value; }
        }
        // Hire date in force at this record's change date, read through the owner collection's
        // nuCollection for dDataPromqna, so it needs an owner collection.
        public DateTime naz
        {
            get { return clOwnerCollection.nuCollection.GetDateNaz(dDataPromqna); }
        }
        // Dismissal date, looked up the same way as naz; the indexer turns a default DateTime
        // result into Konstanti.NullDate.
        public DateTime uvo
        {
            get { return clOwnerCollection.nuCollection.GetDateUvo(dDataPromqna); }
        }
        public Boolean lnch
        {
            get { return bLnch; }
            set { bLnch = value; }
        }
        public String strana
        {
            get { return sStrana; }
            set { sStrana = value; }
        }
        public Dlajnost dlajnost
        {
            get { return csDlajnost; }
            set { csDlajnost = value; }
        }
        public Kv_grupa kvGrupa
        {
            get { return csKvGrupa; }
            set { csKvGrupa = value; }
        }
        public UvoOsn uvoOsnovanie
        {
            get { return csUvoOsnovanie; }
            set { csUvoOsnovanie = value; }
        }
        public DateTime dataDogovor
        {
            get { return dDataDogovor; }
            set { dDataDogovor = value; }
        }
        public Boolean bezSO
        {
            get { return bBezSO; }
            set { bBezSO = value; }
        }
        public GVidOsiguren gVO
        {
            get { return csGVO; }
            set { csGVO = value; }
        }
        public GVidDohod gVD
        {
            get { return csGVD; }
            set { csGVD = value; }
        }
        public Nkid nkid
        {
            get { return csNKID; }
            set { csNKID = value; }
        }
        public Nkpd nkpd
        {
            get { return csNKPD; }
            set { csNKPD = value; }
        }
        public DateTime dataPromqna
        {
            get { return dDataPromqna; }
            set { dDataPromqna = value; }
        }
        public DateTime dopSporazumenie
        {
            get { return dDopSporazumenie; }
            set { dDopSporazumenie = value; }
        }
        public DateTime dataRChujd
        {
            get { return dDataRChujd; }
            set { dDataRChujd = value; }
        }
        public DateTime LKIzdadenaNa
        {
            get { return dLKIzdadenaNa; }
            set { dLKIzdadenaNa = value; }
        }
        public Decimal osnTrudovoVazn
        {
            get { return fOsnTrudovoVazn; }
            set { fOsnTrudovoVazn = value; }
        }
        public Single prodRabDen
        {
            get { return fProdRabDen; }
            set { fProdRabDen = value; }
        }
        public int Klasove
        {
            get { return iKlasove; }
            set { iKlasove = value; }
        }
        public String nomerDogovor
        {
            get { return sNomerDogovor; }
            set { sNomerDogovor = value; }
        }
        public String nomerDopSporaz
        {
            get { return sNomerDopSporaz; }
            set { sNomerDopSporaz = value; }
        }
        public Vid_osiguren VO
        {
            get { return csVO; }
            set { csVO = value; }
        }
        public int pol
        {
            get { return iPol; }
            set { iPol = value; }
        }
        public int sisZap
        {
            get { return iSisZap; }
            set { iSisZap = value; }
        }
        public DateTime srokDogovor
        {
            get { return dSrokDogovor; }
            set { dSrokDogovor = value; }
        }
        public String adres
        {
            get { return sAdres; }
            set { sAdres = value; }
        }
        public String adresChujbina
        {
            get { return sAdresChujbina; }
            set { sAdresChujbina = value; }
        }
        public String egn
        {
            get { return sEgn; }
            set { sEgn = value; }
        }
        public String email
        {
            get { return sEmail; }
            set { sEmail = value; }
        }
        public String IBAN
        {
            get { return sIBAN; }
            set { sIBAN = value; }
        }
        public String noiIBAN
        {
            get { return sNoiIBAN; }
            set { sNoiIBAN = value; }
        }
        public String noiBic
        {
            get { return sNoiBic; }
            set { sNoiBic = value; }
        }
        public Boolean noiDekl
        {
            get { return bNoiDekl; }
            set { bNoiDekl = value; }
        }
        public String ime
        {
            get { return sIme; }
            set { sIme = value; }
        }
        public String LKIzdadenaOt
        {
            get { return sLKIzdadenaOt; }
            set { sLKIzdadenaOt = value; }
        }
        public String LKNomer
        {
            get { return sLKNomer; }
            set { sLKNomer = value; }
        }
        public String nasm
        {
            get { return sNasm; }
            set { sNasm = value; }
        }
        // Place name without its '#' part or '|' code: the text is cut at the first '#', then at
        // the first '|' in what remains, then trailing spaces are trimmed. Example: "Varna |03"
        // gives "Varna".
        public String nasmBezNom
        {
            get
            {
                String s = sNasm;
                s = (s.IndexOf('#') >= 0) ? s.Remove(sNasm.IndexOf('#')) : s;
                // After the first cut, s is still a prefix of sNasm, so a '|' inside s sits at the
                // same index in sNasm and the cut lands in the same place.
                s = (s.IndexOf('|') >= 0) ? s.Remove(sNasm.IndexOf('|')) : s;
                s = s.TrimEnd();
                return s;
            }
        }
        public String obstina
        {
            get { return sObstina; }
            set { sObstina = value; }
        }
        // Same trimming as nasmBezNom, applied to the municipality text.
        public String obstinaBezNom
        {
            get
            {
                String s = sObstina;
                s = (s.IndexOf('#') >= 0) ? s.Remove(sObstina.IndexOf('#')) : s;
                s = (s.IndexOf('|') >= 0) ? s.Remove(sObstina.IndexOf('|')) : s;
                s = s.TrimEnd();
                return s;
            }
        }
        public String oblast
        {
            get { return sOblast; }
            set { sOblast = value; }
        }
        // Same trimming as nasmBezNom, applied to the region text.
        public String oblastBezNom
        {
            get
            {
                String s = sOblast;
                s = (s.IndexOf('#') >= 0) ? s.Remove(sOblast.IndexOf('#')) : s;
                s = (s.IndexOf('|') >= 0) ? s.Remove(sOblast.IndexOf('|')) : s;
                s = s.TrimEnd();
                return s;
            }
        }
        public String raion
        {
            get { return sRaion; }
            set { sRaion = value; }
        }
        // Same trimming as nasmBezNom, applied to the district text.
        public String raionBezNom
        {
            get
            {
                String s = sRaion;
                s = (s.IndexOf('#') >= 0) ? s.Remove(sRaion.IndexOf('#')) : s;
                s = (s.IndexOf('|') >= 0) ? s.Remove(sRaion.IndexOf('|')) : s;
                s = s.TrimEnd();
                return s;
            }
        }
        public String obrazovanie
        {
            get { return sObrazovanie; }
            set { sObrazovanie = value; }
        }
        public DogOsn osnovanieDogovor
        {
            get { return csOsnovanieDogovor; }
            set { csOsnovanieDogovor = value; }
        }
        public String PK
        {
            get { return sPK; }
            set { sPK = value; }
        }
        public String proekt
        {
            get { return sProekt; }
            set { sProekt = value; }
        }
        public String slNo
        {
            get { return sSlNo; }
            set { sSlNo = value; }
        }
        // These three properties split sIme with the static MalkoIme, Prezime and Familia helpers
        // further down; an empty name gives empty strings.
        public string malkoIme
        {
            get
            {
                return MalkoIme(sIme);
            }
        }
        public string prezime
        {
            get
            {
                return Prezime(sIme);
            }
        }
        public string familia
        {
            get
            {
                return Familia(sIme);
            }
        }
        // Date of birth: the stored date for a foreigner, otherwise derived from the EGN.
        public DateTime RojdenaData
        {
            get
            {
                // With lnch set, the EGN is not used at all and dDataRChujd is returned as stored.
                if (bLnch) return dDataRChujd;

                // A failed check, including a wrong length, gives the same 1753-01-01 value the
                // constructors use for empty dates.
                if (!IsEGNCorrect(sEgn))
                    return new DateTime(1753, 01, 01);

                // The first six digits are read as yyMMdd. Example: "850312…" gives 12 March 1985.
                // A month above 40 marks a birth in 2000 or later. Otherwise the century comes
                // from the culture's two-digit-year rule.
                string godina = sEgn.Remove(6);
                int mesec = int.Parse(godina.Substring(2, 2));
                // Example: month digits 45, year digits 07 and day digits 20 give 20 May 2007,
                // since 45 - 40 = 5 and the year is 2000 + 7.
                if (mesec > 40)
                    return new DateTime(2000 + int.Parse(godina.Remove(2)), mesec - 40, int.Parse(godina.Substring(4, 2)));
                // Month digits from 13 to 40, or a day the month lacks, reach ParseExact and make
                // it throw a FormatException.
                return DateTime.ParseExact (godina, "yyMMdd", null);
            }
        }
        public int oid
        {
            get { return iOid; }
            set { iOid = value; }
        }
        public string ZapN
        {
            get { return sZapN; }
            set { sZapN = value; }
        }
        public DateTime ZapData
        {
            get { return dZapData; }
            set { dZapData = value; }
        }
        public DateTime ZapSrok
        {
            get { return dZapSrok; }
            set { dZapSrok = value; }
        }
        #endregion

        #region Инициализация
        // Builds an empty record; with a null collection it gets a private one that holds this
        // record.
        public Kadar(KadarCollection ownerCol)
        {
            NewEmptyKad(ownerCol);
        }
        // Resets every field to the empty state. Both constructors call it, and the loading
        // constructor calls it again when no row is found or loading fails.
        private void NewEmptyKad(KadarCollection ownerCol)
        {
            if (ownerCol == null)
            {
                // A private collection keyed -1 for the global working month, so a standalone
                // record still has the owner that naz, uvo, saving and the indexer dereference.
                clOwnerCollection = new KadarCollection(-1, Global.rabMesec);
                // Slot 0 of that private collection is this record itself.
                clOwnerCollection[0] = this;
            }
            else
            {
                // A given collection is only referenced; this record is not placed in it here.
                clOwnerCollection = ownerCol;
            }
            iKadID = -1;
            bLnch = false;
            // 1753-01-01 serves as the empty date throughout this class; every date field not
            // otherwise set gets it.
            dDataDogovor = new DateTime(1753, 01, 01);
            // The change date defaults to the first day of the global working month, so a working
            // month value on the 17th still gives the 1st.
            dDataPromqna = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, 1);
            dDataRChujd = new DateTime(1753, 01, 01);
            dDopSporazumenie = new DateTime(1753, 01, 01);
            dZapSrok = new DateTime(1753, 01, 01);
            dZapData = new DateTime(1753, 01, 01);
            dLKIzdadenaNa = new DateTime(1753, 01, 01);
            sLKIzdadenaOt = "";
            sLKNomer = "";
            fOsnTrudovoVazn = 0;
            fProdRabDen = 0;
            sNomerDogovor = "";
            sNomerDopSporaz = "";
            sZapN = "";
            sNasm = "";
            sOblast = "";
            sObstina = "";
            sRaion = "";
            sStrana = "";
            iPol = 0;
            iSisZap = 0;
            iKlasove = 0;
            dSrokDogovor = new DateTime(1753, 01, 01);
            sAdres = "";
            sAdresChujbina = "";
            sEgn = "";
            sEmail = "";
            sIBAN = "";
            sNoiIBAN = "";
            sNoiBic = "";
            bNoiDekl = false;
            sIme = "";
            sObrazovanie = "";
            sPK = "";
            sProekt = "";
            sSlNo = "";
            bBezSO = false;
            iOid = -1;

            // Lookup objects start from their parameterless constructors, so display and save code
            // can read their ids and names without null checks.
            csDlajnost = new Dlajnost();
            csGVO = new GVidOsiguren();
            csGVD = new GVidDohod();
            csKvGrupa = new Kv_grupa();
            csNKID = new Nkid(dDataPromqna.Year);
            csNKPD = new Nkpd(dDataPromqna.Year);
            csUvoOsnovanie = new UvoOsn();
            csOsnovanieDogovor = new DogOsn();
            csVO = new Vid_osiguren();
        }
        // Loads the kadri row with this KadID and exact change date; with no row, or on any error,
        // the result is the empty record instead.
        public Kadar(KadarCollection ownerCol, long aKadID, DateTime aDataPromiana)
        {
            // Unlike the one-argument constructor, the new collection made here does not get this
            // record placed in it.
            if (ownerCol == null)
                ownerCol = new KadarCollection(-1, Global.rabMesec);
            clOwnerCollection = ownerCol;
            // A new connection on the company connection string; it is closed in finally whatever
            // happens.
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand(String.Format(
                "SELECT * FROM kadri WHERE kad_id = {0} AND k_data_promqna = '{1}'",
                aKadID, aDataPromiana.ToString ("MM-dd-yyyy")), conn);
            try
            {
                //отваря базата данни
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                //изпълнява command-а
                SqlDataReader dr = cmd.ExecuteReader();

                // Only the first matching row is used.
                if (dr.HasRows)
                {
                    dr.Read();
                    iKadID = int.Parse(dr["kad_id"].ToString());
                    // k_lnch counts as set only when exactly 1, while k_noidekl and k_bez_so below
                    // count any positive value.
                    if (int.Parse(dr["k_lnch"].ToString()) == 1) bLnch = true;
                    else bLnch = false;
                    // Direct DateTime casts need non-NULL columns; a NULL makes the cast throw,
                    // and the catch then replaces everything with the empty record.
                    dDataDogovor = (DateTime)dr["k_data_dog"];
                    dDataPromqna = (DateTime)dr["k_data_promqna"];
                    dDataRChujd = (DateTime)dr["k_dr_chujd"];
                    dDopSporazumenie = (DateTime)dr["k_dop_sporaz"];
                    dZapData = (DateTime)dr["k_data_zapoved"];
                    dZapSrok = (DateTime)dr["k_srok_zapoved"];
                    dLKIzdadenaNa = (DateTime)dr["k_lk_izd"];
                    sLKIzdadenaOt = dr["k_lk_ot"].ToString();
                    sLKNomer = dr["k_lkn"].ToString();
                    // Numeric columns are read by formatting to text and parsing back, so a NULL's
                    // empty text makes the parse throw the same way.
                    fOsnTrudovoVazn = Decimal.Parse(dr["k_otvazn"].ToString());
                    fProdRabDen = Single.Parse(dr["k_prabd"].ToString());
                    fPalenRabDen = Single.Parse(dr["k_palenrd"].ToString());
                    sNomerDogovor = dr["k_nom_dog"].ToString();
                    sNomerDopSporaz = dr["k_nom_dop_sporaz"].ToString();
                    sZapN = dr["k_nom_zapoved"].ToString();
                    sNasm = dr["k_nasm"].ToString();
                    sOblast = dr["k_oblast"].ToString();
                    sObstina = dr["k_obstina"].ToString();
                    sRaion = dr["k_raion"].ToString();
                    sStrana = dr["k_strana"].ToString();
                    iPol = int.Parse(dr["k_pol"].ToString());
                    iSisZap = int.Parse(dr["k_siszap"].ToString());
                    iKlasove = int.Parse(dr["k_klasove"].ToString());
                    dSrokDogovor = (DateTime)dr["k_srok_dog"];
                    sAdres = dr["k_adres"].ToString();
                    sAdresChujbina = dr["k_chujb_adres"].ToString();
                    sEgn = dr["k_egn"].ToString();
                    sEmail = dr["k_email"].ToString();
                    sIBAN = dr["k_iban"].ToString();
                    sNoiIBAN = dr["k_noiiban"].ToString();
                    sNoiBic = dr["k_noibic"].ToString();
                    if (int.Parse(dr["k_noidekl"].ToString()) > 0) bNoiDekl = true;
                    else bNoiDekl = false;
                    sIme = dr["k_ime"].ToString();
                    sObrazovanie = dr["k_obr"].ToString();
                    csOsnovanieDogovor = new DogOsn(int.Parse(dr["k_osn_dog"].ToString()));
                    sPK = dr["k_pk"].ToString();
                    sProekt = dr["k_proekt"].ToString();
                    sSlNo = dr["k_slno"].ToString();
                    if (int.Parse(dr["k_bez_so"].ToString()) > 0) bBezSO = true;
                    else bBezSO = false;
                    csDlajnost = new Dlajnost(int.Parse(dr["dl_id"].ToString()));
                    csGVO = new GVidOsiguren((long)(int.Parse(dr["gvo_id"].ToString())));
                    csGVD = new GVidDohod((long)(int.Parse(dr["gvd_id"].ToString())));
                    csKvGrupa = new Kv_grupa(int.Parse(dr["kv_grupa_nom"].ToString()));
                    csNKID = new Nkid(dr["nkid_kod"].ToString(), dDataPromqna.Year);
                    // When the stored code gives an Nkid with an empty kod, it is replaced by the
                    // empty Nkid for the same year; NKPD is handled the same way below.
                    if (csNKID.kod == "") csNKID = new Nkid(dDataPromqna.Year);
                    csNKPD = new Nkpd(dr["nkpd_kod"].ToString(), dDataPromqna.Year);
                    if (csNKPD.kod == "") csNKPD = new Nkpd(dDataPromqna.Year);
                    // The cast needs k_oid to be a non-NULL int column.
                    iOid = (int)dr["k_oid"];
                    csUvoOsnovanie = new UvoOsn(int.Parse(dr["uvo_osn"].ToString()));
                    csVO = new Vid_osiguren(int.Parse(dr["vo_id"].ToString()));
                }
                else
                {
                    // No record on that date gives the same empty record (KadID -1) as an error.
                    NewEmptyKad(ownerCol);
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                // ownerCol is non-null here, so NewEmptyKad keeps this collection and does not
                // place the record in it.
                NewEmptyKad(ownerCol);
                // The error is shown to the user; the caller only sees an empty record with KadID
                // -1.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.Kadar(long aKadID, DateTime aDataPromiana)");
            }
            finally { conn.Close(); }
        }
        #endregion

        #region Оператори за сравнение
        // Equals and GetHashCode keep the base object behaviour, while == and != below compare
        // fields. Code that uses Equals, such as List lookups, sees two separately loaded copies
        // of the same row as different.
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        // Field-by-field comparison of two records; two nulls are equal, and a null against a
        // non-null is not.
        public static bool operator ==(Kadar a, Kadar b)
        {
            if (((Object)a == null) && ((Object)b == null)) return true;
            if (((Object)a == null) || ((Object)b == null)) return false;
            // Only the null-ness of the owner collections matters; two different collections do
            // not make records unequal.
            if (a.clOwnerCollection == null && b.clOwnerCollection != null) return false;
            if (a.clOwnerCollection != null && b.clOwnerCollection == null) return false;
            // An unsaved record (KadID -1) is never equal to anything, even to itself, so a == a
            // is false for it.
            if (a.iKadID == -1 || b.iKadID == -1) return false;
            if (a.iKadID != b.iKadID) return false;
            // Change dates are compared by month only. Adding 1 - Day moves each to the first of
            // its month, so records dated the 5th and the 20th of the same month match.
            if (a.dDataPromqna.AddDays(1 - a.dDataPromqna.Day) != b.dDataPromqna.AddDays(1 - b.dDataPromqna.Day)) return false;
            // Fields not checked in this list, such as fPalenRabDen, the order number and dates,
            // and iOid, do not affect the result.
            if (a.bLnch != b.bLnch) return false;
            if (a.dDataDogovor != b.dDataDogovor) return false;
            if (a.dDataRChujd != b.dDataRChujd) return false;
            if (a.dDopSporazumenie != b.dDopSporazumenie) return false;
            if (a.dLKIzdadenaNa != b.dLKIzdadenaNa) return false;
            if (a.sLKIzdadenaOt != b.sLKIzdadenaOt) return false;
            if (a.sLKNomer != b.sLKNomer) return false;
            if (a.fOsnTrudovoVazn != b.fOsnTrudovoVazn) return false;
            if (a.fProdRabDen != b.fProdRabDen) return false;
            if (a.sNomerDogovor != b.sNomerDogovor) return false;
            if (a.sNomerDopSporaz != b.sNomerDopSporaz) return false;
            if (a.sNasm != b.sNasm) return false;
            if (a.sOblast != b.sOblast) return false;
            if (a.sObstina != b.sObstina) return false;
            if (a.sRaion != b.sRaion) return false;
            if (a.sStrana != b.sStrana) return false;
            if (a.iPol != b.iPol) return false;
            if (a.iSisZap != b.iSisZap) return false;
            if (a.iKlasove != b.iKlasove) return false;
            if (a.dSrokDogovor != b.dSrokDogovor) return false;
            if (a.sAdres != b.sAdres) return false;
            if (a.sAdresChujbina != b.sAdresChujbina) return false;
            if (a.sEgn != b.sEgn) return false;
            if (a.sEmail != b.sEmail) return false;
            if (a.sIBAN != b.sIBAN) return false;
            if (a.sNoiIBAN != b.sNoiIBAN) return false;
            if (a.sNoiBic != b.sNoiBic) return false;
            if (a.bNoiDekl != b.bNoiDekl) return false;
            if (a.sIme != b.sIme) return false;
            if (a.sObrazovanie != b.sObrazovanie) return false;
            if (a.csOsnovanieDogovor.osn != b.csOsnovanieDogovor.osn) return false;
            if (a.sPK != b.sPK) return false;
            if (a.sProekt != b.sProekt) return false;
            if (a.sSlNo != b.sSlNo) return false;
            if (a.bBezSO != b.bBezSO) return false;
            if (a.csDlajnost.Id != b.csDlajnost.Id) return false;
            if (a.csGVD.id != b.csGVD.id) return false;
            if (a.csGVO.id != b.csGVO.id) return false;
            if (a.csKvGrupa.nom != b.csKvGrupa.nom) return false;
            // NKID and NKPD are compared as whole objects with ==, unlike the other lookups, which
            // compare an id or number.
            if (a.csNKID != b.csNKID) return false;
            if (a.csNKPD != b.csNKPD) return false;
            if (a.csUvoOsnovanie.osn != b.csUvoOsnovanie.osn) return false;
            if (a.csVO.id != b.csVO.id) return false;
            return true;
        }
        // Repeats the == checks with inverted results; a change to one operator must be mirrored
        // in the other to keep them opposite.
        public static bool operator !=(Kadar a, Kadar b)
        {
            if ((Object)a == null && (Object)b == null) return false;
            if ((Object)a == null || (Object)b == null) return true;
            if (a.clOwnerCollection == null && b.clOwnerCollection != null) return true;
            if (a.clOwnerCollection != null && b.clOwnerCollection == null) return true;
            // As in ==, a record with KadID -1 is always unequal, so a != a is true for it.
            if (a.iKadID == -1 || b.iKadID == -1) return true;
            if (a.iKadID != b.iKadID) return true;
            if (a.dDataPromqna.AddDays(1 - a.dDataPromqna.Day) != b.dDataPromqna.AddDays(1 - b.dDataPromqna.Day)) return true;
            if (a.bLnch != b.bLnch) return true;
            if (a.dDataDogovor != b.dDataDogovor) return true;
            if (a.dDataRChujd != b.dDataRChujd) return true;
            if (a.dDopSporazumenie != b.dDopSporazumenie) return true;
            if (a.dLKIzdadenaNa != b.dLKIzdadenaNa) return true;
            if (a.sLKIzdadenaOt != b.sLKIzdadenaOt) return true;
            if (a.sLKNomer != b.sLKNomer) return true;
            if (a.fOsnTrudovoVazn != b.fOsnTrudovoVazn) return true;
            if (a.fProdRabDen != b.fProdRabDen) return true;
            if (a.sNomerDogovor != b.sNomerDogovor) return true;
            if (a.sNomerDopSporaz != b.sNomerDopSporaz) return true;
            if (a.sNasm != b.sNasm) return true;
            if (a.sOblast != b.sOblast) return true;
            if (a.sObstina != b.sObstina) return true;
            if (a.sRaion != b.sRaion) return true;
            if (a.sStrana != b.sStrana) return true;
            if (a.iPol != b.iPol) return true;
            if (a.iSisZap != b.iSisZap) return true;
            if (a.iKlasove != b.iKlasove) return true;
            if (a.dSrokDogovor != b.dSrokDogovor) return true;
            if (a.sAdres != b.sAdres) return true;
            if (a.sAdresChujbina != b.sAdresChujbina) return true;
            if (a.sEgn != b.sEgn) return true;
            if (a.sEmail != b.sEmail) return true;
            if (a.sIBAN != b.sIBAN) return true;
            if (a.sNoiIBAN != b.sNoiIBAN) return true;
            if (a.sNoiBic != b.sNoiBic) return true;
            if (a.bNoiDekl != b.bNoiDekl) return true;
            if (a.sIme != b.sIme) return true;
            if (a.sObrazovanie != b.sObrazovanie) return true;
            if (a.csOsnovanieDogovor.osn != b.csOsnovanieDogovor.osn) return true;
            if (a.sPK != b.sPK) return true;
            if (a.sProekt != b.sProekt) return true;
            if (a.sSlNo != b.sSlNo) return true;
            if (a.bBezSO != b.bBezSO) return true;
            if (a.csDlajnost.Id != b.csDlajnost.Id) return true;
            if (a.csGVD.id != b.csGVD.id) return true;
            if (a.csGVO.id != b.csGVO.id) return true;
            if (a.csKvGrupa.nom != b.csKvGrupa.nom) return true;
            if (a.csNKID != b.csNKID) return true;
            if (a.csNKPD != b.csNKPD) return true;
            if (a.csUvoOsnovanie.osn != b.csUvoOsnovanie.osn) return true;
            if (a.csVO.id != b.csVO.id) return true;

            return false;
        }
        #endregion

        #region DB
        // Adds a string parameter, turning null into an empty string, so these text columns
        // receive '' rather than NULL.
        private static void DobaviParam(SqlCommand cmd, string name, string value)
        {
            cmd.Parameters.AddWithValue(name, value ?? "");
        }
        // Saves this record. It updates the existing row for KadID and change date if there is
        // one, otherwise it inserts one. It then copies the collection's service-length values to
        // every row of that employee in the month and replaces the notes row. Returns false on
        // failure.
        public Boolean DobaviDB(SqlTransaction trans)
        {
            // Despite its name this is the command; it is reused for every statement below.
            SqlCommand conn = new SqlCommand();
            try
            {
                // Existence check on the same key the insert would create.
                conn.CommandText = String.Format("SELECT kad_id FROM kadri WHERE kad_id = {0} AND k_data_promqna = '{1}'",
                    KadID, dataPromqna.ToString ("MM-dd-yyyy"));
                // Without a transaction, a new connection is made and closed in finally; with one,
                // the transaction's connection is used and left open.
                if (trans == null) conn.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
                else conn.Connection = trans.Connection;
                conn.Transaction = trans;
                if (conn.Connection.State != System.Data.ConnectionState.Open)
                    conn.Connection.Open();
                SqlDataReader dr = conn.ExecuteReader();
                // A non-NULL kad_id match hands the whole save over to ObnoviDB with the same
                // transaction.
                if (dr.Read() && dr.HasRows && (!dr.IsDBNull(dr.GetOrdinal("kad_id"))))
                {
                    dr.Close();
                    return ObnoviDB(trans);
                }
                dr.Close();

                // The column list and the VALUES list must stay in the same order. Values come
                // from this record, from the owner collection (schedule gr_id, full working day,
                // service-length parts, worked days) and from the text parameters added below.
                conn.CommandText =
                "INSERT INTO kadri (kad_id, k_data_promqna, k_slno, k_ime, k_egn, k_lnch, k_dr_chujd, k_chujb_adres, k_strana, " +
                "k_lkn, k_lk_izd, k_lk_ot, k_email, dl_id, uvo_osn, k_obr, k_pol, k_siszap, k_proekt, vo_id, gvo_id, gvd_id, gr_id, " +
                "k_prabd, k_palenrd, k_iban, k_pk, k_oblast, k_obstina, k_nasm, k_raion, k_adres, kv_grupa_nom, nkid_kod, nkpd_kod, " +
                "k_osn_dog, k_nom_dog, k_data_dog, k_srok_dog, k_otvazn, k_dop_sporaz, " +
                "k_os_staj_god, k_os_staj_mes, k_os_staj_dni, k_os_staj_chas, " +
                "k_tr_staj_god, k_tr_staj_mes, k_tr_staj_dni, " +
                "k_tr_staj_sis_god, k_tr_staj_sis_mes, k_tr_staj_sis_dni, " +
                "k_tr_staj_predpr_god, k_tr_staj_predpr_mes, k_tr_staj_predpr_dni, " +
                "k_os_staj_p_mes, k_tr_staj_p_mes, k_otrd, k_klasove, k_noiiban, k_noibic, k_noidekl, k_bez_so, k_nom_dop_sporaz, k_oid, k_nom_zapoved, k_data_zapoved, k_srok_zapoved) VALUES (" +
                iKadID +
                ", '" +
                dDataPromqna.ToString ("MM-dd-yyyy") +
                "', @slno, @ime, @egn, " +
                (bLnch ? 1 : 0) +
                ", '" +
                dDataRChujd .ToString ("MM-dd-yyyy") +
                "', @chujbAdres, @strana, @lkn, '" +
                dLKIzdadenaNa .ToString ("MM-dd-yyyy") +
                "', @lkOt, @email, " +
                csDlajnost.Id +
                ", " +
                csUvoOsnovanie.osn +
                ", @obr, " +
                iPol +
                ", " +
                iSisZap +
                ", @proekt, " +
                csVO.id +
                ", " +
                csGVO.id +
                ", " +
                csGVD.id +
                ", " +
                clOwnerCollection.grafik.gr_id +
                ", " +
                fProdRabDen +
                ", " +
                clOwnerCollection.palenRabDen +
                ", @iban, @pk, @oblast, @obstina, @nasm, @raion, @adres, " +
                csKvGrupa.nom +
                ", @nkid, @nkpd, '" +
                csOsnovanieDogovor.osn +
                "', @nomDog, '" +
                dDataDogovor .ToString ("MM-dd-yyyy") +
                "', '" +
                dSrokDogovor .ToString ("MM-dd-yyyy") +
                "', " +
                fOsnTrudovoVazn +
                ", '" +
                dDopSporazumenie .ToString ("MM-dd-yyyy") +
                "', " +
                clOwnerCollection.osStajGod +
                ", " +
                clOwnerCollection.osStajMes +
                ", " +
                clOwnerCollection.osStajDni +
                ", " +
                clOwnerCollection.osStajChas +
                ", " +
                clOwnerCollection.trStajGod +
                ", " +
                clOwnerCollection.trStajMes +
                ", " +
                clOwnerCollection.trStajDni +
                ", " +
                clOwnerCollection.trStajSisGod +
                ", " +
                clOwnerCollection.trStajSisMes +
                ", " +
                clOwnerCollection.trStajSisDni +
                ", " +
                clOwnerCollection.trStajPredprGod +
                ", " +
                clOwnerCollection.trStajPredprMes +
                ", " +
                clOwnerCollection.trStajPredprDni +
                ", " +
                clOwnerCollection.osStajChasPMes +
                ", " +
                clOwnerCollection.trStajDniPMes +
                ", '" +
                clOwnerCollection.otraboteniDni +
                "', " +
                iKlasove +
                ", @noiIban, @noiBic, " +
                (bNoiDekl ? 1 : 0) +
                ", " +
                (bBezSO ? 1 : 0) +
                ", @nomDopSporaz, " +
                iOid + 
                ", @zapN, '" +
                dZapData .ToString ("MM-dd-yyyy") +
                "', '" +
                dZapSrok .ToString ("MM-dd-yyyy") +
                "')";
                // Each @ name used in the insert text needs its parameter here; a missing one
                // makes the execute throw.
                DobaviParam(conn, "@slno", sSlNo);
                DobaviParam(conn, "@ime", sIme);
                DobaviParam(conn, "@egn", sEgn);
                DobaviParam(conn, "@chujbAdres", sAdresChujbina);
                DobaviParam(conn, "@strana", sStrana);
                DobaviParam(conn, "@lkn", sLKNomer);
                DobaviParam(conn, "@lkOt", sLKIzdadenaOt);
                DobaviParam(conn, "@email", sEmail);
                DobaviParam(conn, "@obr", sObrazovanie);
                DobaviParam(conn, "@proekt", sProekt);
                DobaviParam(conn, "@iban", sIBAN);
                DobaviParam(conn, "@pk", sPK);
                DobaviParam(conn, "@oblast", sOblast);
                DobaviParam(conn, "@obstina", sObstina);
                DobaviParam(conn, "@nasm", sNasm);
                DobaviParam(conn, "@raion", sRaion);
                DobaviParam(conn, "@adres", sAdres);
                DobaviParam(conn, "@nkid", csNKID.kod);
                DobaviParam(conn, "@nkpd", csNKPD.kod);
                DobaviParam(conn, "@nomDog", sNomerDogovor);
                DobaviParam(conn, "@noiIban", sNoiIBAN);
                DobaviParam(conn, "@noiBic", sNoiBic);
                DobaviParam(conn, "@nomDopSporaz", sNomerDopSporaz);
                DobaviParam(conn, "@zapN", sZapN);
                // Same open check as before the reader; it does nothing when the connection is
                // already open.
                if (conn.Connection.State != System.Data.ConnectionState.Open)
                    conn.Connection.Open();
                // When no row is inserted, the method returns false without rolling back the
                // caller's transaction.
                if (conn.ExecuteNonQuery() == 0)
                    return false;

                // Spreads the owner collection's service lengths and full working day over all of
                // this employee's rows from the first to the last day of the change month.
                // Example: a record dated the 10th updates rows dated the 1st through the 30th of
                // a 30-day month, so every change record in that month carries the same values.
                conn.CommandText = string.Format(
                    "UPDATE kadri " +
                    "SET k_os_staj_god = {0}, k_os_staj_mes = {1}, k_os_staj_dni = {2}, " +
                    "k_os_staj_chas = {3}, " +
                    "k_tr_staj_god = {4}, k_tr_staj_mes = {5}, k_tr_staj_dni = {6}, " +
                    "k_tr_staj_sis_god = {7}, k_tr_staj_sis_mes = {8}, k_tr_staj_sis_dni = {9}, " +
                    "k_tr_staj_predpr_god = {10}, k_tr_staj_predpr_mes = {11}, k_tr_staj_predpr_dni = {12}, " +
                    "k_os_staj_p_mes = {13}, k_tr_staj_p_mes = {14}, k_palenrd = {15} " +
                    "WHERE kad_id={16} AND k_data_promqna >='{17}' AND k_data_promqna <='{18}'",
                    clOwnerCollection.osStajGod, clOwnerCollection.osStajMes, clOwnerCollection.osStajDni,
                    clOwnerCollection.osStajChas,
                    clOwnerCollection.trStajGod, clOwnerCollection.trStajMes, clOwnerCollection.trStajDni,
                    clOwnerCollection.trStajSisGod, clOwnerCollection.trStajSisMes, clOwnerCollection.trStajSisDni,
                    clOwnerCollection.trStajPredprGod, clOwnerCollection.trStajPredprMes, clOwnerCollection.trStajPredprDni,
                    clOwnerCollection.osStajChasPMes, clOwnerCollection.trStajDniPMes, clOwnerCollection.palenRabDen,
                    iKadID,
                    new DateTime(dDataPromqna.Year, dDataPromqna.Month, 1).ToString("MM-dd-yyyy"),
                    new DateTime(dDataPromqna.Year, dDataPromqna.Month, DateTime.DaysInMonth(dDataPromqna.Year, dDataPromqna.Month)).ToString("MM-dd-yyyy")
                    );
                conn.ExecuteNonQuery();
                
                // Notes are kept per employee, not per change date: the old row for kad_id is
                // deleted, and one row with the collection's belejki is inserted.
                conn.CommandText = "DELETE FROM kad_belejki WHERE kad_id="+iKadID.ToString ();
                conn.ExecuteNonQuery();
                conn.CommandText = "INSERT INTO kad_belejki (kad_id, belejki) VALUES (" +
                    iKadID.ToString() + ", @belejki)";
                // Parameters from the insert stay on the command; this statement only refers to
                // @belejki.
                DobaviParam(conn, "@belejki", clOwnerCollection.belejki);
                conn.ExecuteNonQuery();

            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.DobaviDB()");
                // Rolls back to a savepoint named SaveKad, which the caller must have created on
                // the transaction.
                if (trans != null) trans.Rollback("SaveKad");
                return false;
            }
            finally { if (trans == null) conn.Connection.Close(); }
            // Reached only after the insert path; the update path has already returned ObnoviDB's
            // result at the existence check.
            return true;
        }
        // Deletes this record's row. When it was the employee's last one, it also removes the
        // employee's kad_naz_uvo and kad_belejki rows.
        public Boolean IztriiDB(SqlTransaction trans)
        {
            bool autontr = false;           // да не пуска транзакция
            // With no transaction from the caller, the method opens its own connection and
            // transaction and commits or rolls back itself; otherwise both are left to the caller.
            if (trans == null) autontr = true;
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            try
            {
                if (autontr)
                {
                    if (conn.State != System.Data.ConnectionState.Open)
                        conn.Open();
                    // All deletes below share this transaction, so a failure leaves every table as
                    // it was.
                    trans = conn.BeginTransaction();
                }
                cmd.CommandText = "DELETE FROM kadri WHERE kad_id=" + iKadID.ToString() +
                    " AND k_data_promqna='" + dDataPromqna.ToString("MM-dd-yyyy") + "'";

                // The command runs on the method's own connection or on the caller's transaction
                // connection.
                cmd.Connection = autontr ? conn : trans.Connection;
                cmd.Transaction = trans;
                if (cmd.Connection.State != System.Data.ConnectionState.Open)
                    cmd.Connection.Open();
                // Deleting no row counts as an error: the throw sends control to the catch, which
                // rolls back an own transaction and returns false.
                if (cmd.ExecuteNonQuery() < 1) throw new Exception();

                cmd.CommandText = "SELECT COUNT (kad_id) FROM kadri WHERE kad_id=" + iKadID.ToString();

                // COUNT comes back as a number; its text "0" means the record just deleted was the
                // employee's last.
                if (cmd.ExecuteScalar().ToString() == "0")
                {
                    cmd.CommandText = "DELETE FROM kad_naz_uvo WHERE kad_id=" + iKadID.ToString();
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "DELETE FROM kad_belejki WHERE kad_id=" + iKadID.ToString();
                    cmd.ExecuteNonQuery();
                }
                if (autontr) trans.Commit();
            }
            catch (Exception ex)
            {
                // A caller's transaction is left untouched here.
                if (autontr) trans.Rollback();
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.IztriiDB()");
                return false;
            }
            finally { if (autontr) conn.Close(); }
            return true;
        }
        // Updates the row with this KadID and exact change date from every field. It then applies
        // the same month-wide service-length update and notes replacement as DobaviDB.
        public Boolean ObnoviDB(SqlTransaction trans)
        {
            SqlCommand conn = new SqlCommand();
            try
            {
                // Text fields go in as parameters, while numbers, flags and MM-dd-yyyy dates are
                // joined into the statement text. The WHERE uses the full change date, not the
                // month.
                conn.CommandText = "UPDATE kadri SET " +
                    "k_slno = @slno, k_ime = @ime" +
                    ", k_egn = @egn, k_lnch = " + (bLnch ? "1" : "0") +
                    ", k_dr_chujd = '" + dDataRChujd .ToString ("MM-dd-yyyy") + "', k_chujb_adres = @chujbAdres" +
                    ", k_strana = @strana, k_lkn = @lkn" +
                    ", k_lk_izd = '" + dLKIzdadenaNa .ToString ("MM-dd-yyyy") + "', k_lk_ot = @lkOt" +
                    ", k_email = @email" +
                    ", dl_id = " + csDlajnost.Id.ToString() + ", uvo_osn = " + csUvoOsnovanie.osn.ToString() +
                    ", k_obr = @obr, k_pol = " + iPol.ToString() +
                    ", k_siszap = " + iSisZap.ToString() + ", k_proekt = @proekt" +
                    ", vo_id = " + csVO.id.ToString() + ", gvo_id = " + csGVO.id.ToString() +
                    ", gvd_id = " + csGVD.id.ToString() + ", k_prabd = " + fProdRabDen.ToString() +
                    ", k_palenrd = " + clOwnerCollection.palenRabDen.ToString ()+
                    ", k_iban = @iban" +
                    ", k_pk = @pk, k_oblast = @oblast" +
                    ", k_obstina = @obstina, k_nasm = @nasm" +
                    ", k_raion = @raion, k_adres = @adres" +
                    ", kv_grupa_nom = " + csKvGrupa.nom.ToString() + ", nkid_kod = @nkid" +
                    ", nkpd_kod = @nkpd" +
                    ", k_osn_dog = '" + csOsnovanieDogovor.osn + "', k_nom_dog = @nomDog" +
                    ", k_nom_dop_sporaz = @nomDopSporaz" +
                    ", k_data_dog = '" + dDataDogovor.ToString ("MM-dd-yyyy") + "', k_srok_dog = '" + dSrokDogovor .ToString ("MM-dd-yyyy")+
                    "', k_otvazn = " + fOsnTrudovoVazn.ToString() + ", k_dop_sporaz = '" + dDopSporazumenie .ToString ("MM-dd-yyyy")+ "', " +
                    "k_os_staj_god = " + clOwnerCollection.osStajGod.ToString() + ", k_os_staj_mes = " + clOwnerCollection.osStajMes.ToString() + ", k_os_staj_dni = " +
                    clOwnerCollection.osStajDni.ToString() + ", k_os_staj_chas = " + clOwnerCollection.osStajChas.ToString() + ", " +
                    "k_tr_staj_god = " + clOwnerCollection.trStajGod.ToString() + ", k_tr_staj_mes = " + clOwnerCollection.trStajMes.ToString() +
                    ", k_tr_staj_dni = " + clOwnerCollection.trStajDni.ToString() + ", k_tr_staj_sis_god = " + clOwnerCollection.trStajSisGod.ToString() +
                    ", k_tr_staj_sis_mes = " + clOwnerCollection.trStajSisMes.ToString() + ", k_tr_staj_sis_dni = " + clOwnerCollection.trStajSisDni.ToString() +
                    ", k_tr_staj_predpr_god = " + clOwnerCollection.trStajPredprGod.ToString() + ", k_tr_staj_predpr_mes = " + clOwnerCollection.trStajPredprMes.ToString() +
                    ", k_tr_staj_predpr_dni = " + clOwnerCollection.trStajPredprDni.ToString() + ", k_os_staj_p_mes = " + clOwnerCollection.osStajChasPMes.ToString() +
                    ", k_tr_staj_p_mes = " + clOwnerCollection.trStajDniPMes.ToString() + ", k_klasove = " + iKlasove.ToString() +
                    ", k_noiiban = @noiIban, k_noibic = @noiBic, k_noidekl = " +
                    (bNoiDekl ? "1" : "0") + ", k_bez_so = " + (bBezSO ? "1" : "0") +
                    ", k_oid = " + iOid + 
                    ", k_nom_zapoved = @zapN, k_data_zapoved = '" + dZapData .ToString ("MM-dd-yyyy") + "', k_srok_zapoved = '" + dZapSrok .ToString ("MM-dd-yyyy")+
                    "' " +
                    "WHERE kad_id=" + iKadID.ToString() + " AND k_data_promqna='" + dDataPromqna.ToString("MM-dd-yyyy") + "'";
                // Parameter names must match the @ names in the text above; their order does not
                // matter.
                DobaviParam(conn, "@slno", sSlNo);
                DobaviParam(conn, "@ime", sIme);
                DobaviParam(conn, "@egn", sEgn);
                DobaviParam(conn, "@chujbAdres", sAdresChujbina);
                DobaviParam(conn, "@strana", sStrana);
                DobaviParam(conn, "@lkn", sLKNomer);
                DobaviParam(conn, "@lkOt", sLKIzdadenaOt);
                DobaviParam(conn, "@email", sEmail);
                DobaviParam(conn, "@obr", sObrazovanie);
                DobaviParam(conn, "@proekt", sProekt);
                DobaviParam(conn, "@iban", sIBAN);
                DobaviParam(conn, "@pk", sPK);
                DobaviParam(conn, "@oblast", sOblast);
                DobaviParam(conn, "@obstina", sObstina);
                DobaviParam(conn, "@nasm", sNasm);
                DobaviParam(conn, "@raion", sRaion);
                DobaviParam(conn, "@adres", sAdres);
                DobaviParam(conn, "@nkid", csNKID.kod);
                DobaviParam(conn, "@nkpd", csNKPD.kod);
                DobaviParam(conn, "@nomDog", sNomerDogovor);
                DobaviParam(conn, "@nomDopSporaz", sNomerDopSporaz);
                DobaviParam(conn, "@noiIban", sNoiIBAN);
                DobaviParam(conn, "@noiBic", sNoiBic);
                DobaviParam(conn, "@zapN", sZapN);
                // Connection rules as in DobaviDB: an own connection is closed in finally, and the
                // caller's is left open.
                if (trans == null) conn.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
                else conn.Connection = trans.Connection;
                conn.Transaction = trans;
                if (conn.Connection.State != System.Data.ConnectionState.Open)
                    conn.Connection.Open();
                // No matching row returns false, without rolling back and without touching other
                // rows or the notes.
                if (conn.ExecuteNonQuery() < 1) return false;
                // Same month-wide spread as in DobaviDB: all rows of this employee from the 1st to
                // the last day of the change month get the collection's values.
                conn.CommandText = 
                    "UPDATE kadri " +
                    "SET k_os_staj_god = " + clOwnerCollection.osStajGod + ", k_os_staj_mes = " +
                        clOwnerCollection.osStajMes + ", k_os_staj_dni = " +
                        clOwnerCollection.osStajDni + ", k_os_staj_chas = " +
                        clOwnerCollection.osStajChas + ", k_tr_staj_god = " + 
                        clOwnerCollection.trStajGod + ", k_tr_staj_mes = " + 
                        clOwnerCollection.trStajMes + ", k_tr_staj_dni = " +
                        clOwnerCollection.trStajDni + ", k_tr_staj_sis_god = " + 
                        clOwnerCollection.trStajSisGod + ", k_tr_staj_sis_mes = " + 
                        clOwnerCollection.trStajSisMes + ", k_tr_staj_sis_dni = " +
                        clOwnerCollection.trStajSisDni + ", k_tr_staj_predpr_god = " + 
                        clOwnerCollection.trStajPredprGod + ", k_tr_staj_predpr_mes = " + 
                        clOwnerCollection.trStajPredprMes + ", k_tr_staj_predpr_dni = " + 
                        clOwnerCollection.trStajPredprDni + ", k_os_staj_p_mes = " + 
                        clOwnerCollection.osStajChasPMes + ", k_tr_staj_p_mes = " + 
                        clOwnerCollection.trStajDniPMes + ", k_palenrd = " + 
                        clOwnerCollection.palenRabDen +
                    " WHERE kad_id=" + iKadID.ToString() + 
                    " AND k_data_promqna >='" + new DateTime (dDataPromqna.Year, dDataPromqna.Month, 1).ToString ("MM-dd-yyyy") +
                    "' AND k_data_promqna <='" + new DateTime (dDataPromqna.Year, dDataPromqna.Month, DateTime.DaysInMonth (dDataPromqna.Year, dDataPromqna.Month)).ToString ("MM-dd-yyyy")+"'";
                conn.ExecuteNonQuery();

                // Replaces the single notes row for kad_id, as DobaviDB does.
                conn.CommandText = "DELETE FROM kad_belejki WHERE kad_id=" + iKadID.ToString();
                conn.ExecuteNonQuery();
                conn.CommandText = "INSERT INTO kad_belejki (kad_id, belejki) VALUES (" +
                    iKadID.ToString() + ", @belejki)";
                DobaviParam(conn, "@belejki", clOwnerCollection.belejki);
                conn.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // On error with a transaction, rolls back to the SaveKad savepoint the caller set,
                // then returns false.
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.ObnoviDB()");
                if (trans != null)
                    trans.Rollback("SaveKad");
                return false;
            }
            finally
            {
                if (trans == null)
                    conn.Connection.Close();
            }
            return true;
        }
        // Moves this record's row to a new change date by rewriting k_data_promqna; the in-memory
        // dDataPromqna keeps the old value.
        public Boolean ObnoviDataPromqnaDB(SqlTransaction trans, DateTime newDataPromqna)
        {
            SqlCommand conn = new SqlCommand();
            try
            {
                // Matches the row on the current dDataPromqna and KadID.
                conn.CommandText = String.Format("UPDATE kadri SET k_data_promqna='{0}'" +
                    "WHERE k_data_promqna='{1}' AND kad_id={2}",
                    newDataPromqna.ToString ("MM-dd-yyyy"), dDataPromqna.ToString ("MM-dd-yyyy"), iKadID);
                if (trans == null) conn.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
                else conn.Connection = trans.Connection;
                conn.Transaction = trans;
                if (conn.Connection.State != System.Data.ConnectionState.Open)
                    conn.Connection.Open();
                // Moving no row returns false.
                if (conn.ExecuteNonQuery() < 1) return false;
            }
            catch (Exception ex)
            {
                // Unlike the save methods, an error here does not roll back the caller's
                // transaction.
                MessageBox.Show(ex.Message, "Zaplati.Kadar.ObnoviDataPromqnaDB(DateTime newDataPromqna)");
                return false;
            }
            finally
            {
                if (trans == null)
                    conn.Connection.Close();
            }
            return true;
        }
        // True when another employee (a kad_id other than aKadID) uses the same service number in
        // the month of mes; false when none does or when the query fails.
        public static Boolean IfSlNoExists(string aSlNo, long aKadID, DateTime mes)
        {
            // Moves mes to the 1st of its month, so the 17th becomes the 1st; the range below is
            // built from year and month only.
            if (mes.Day != 1) mes = mes.AddDays (-mes.Day + 1);
            //дали има kad_id, различен от KadID и със същия slNo
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            // The range covers the whole month, from the 1st to DaysInMonth.
            SqlCommand cmd = new SqlCommand("SELECT kad_id FROM kadri WHERE k_slno=@slno" +
                " AND k_data_promqna>='" + new DateTime (mes.Year, mes.Month, 1).ToString ("MM-dd-yyyy") +
                    "' AND k_data_promqna<='" + new DateTime (mes.Year, mes.Month, DateTime.DaysInMonth (mes.Year, mes.Month)).ToString ("MM-dd-yyyy")+"'", conn);
            DobaviParam(cmd, "@slno", aSlNo);

            SqlDataReader dr;
            try
            {
                //отваря базата данни
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                //изпълнява command-а
                dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    dr.Close();
                    return false;
                }
                // Rows of aKadID itself are skipped, so a record's own number never counts as
                // taken.
                while (dr.Read())
                {
                    if (dr.IsDBNull(dr.GetOrdinal("kad_id"))) continue;
                    // Returns on the first other kad_id found.
                    if (int.Parse(dr["kad_id"].ToString()) != aKadID) return true;
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                // Errors are shown and then fall through to false, so a failed check reads as "not
                // taken".
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.IfSlNoExists(string aSlNo)");
            }
            finally { conn.Close(); }

            return false;
        }
        // Same check as the other overload, but it can run inside a caller's transaction. Only
        // aDt's year and month enter the query.
        public static Boolean IfSlNoExists(string aSlNo, long aKadID, DateTime aDt, SqlTransaction trans)
        {
            //дали има kad_id, различен от KadID и със същия slNo
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("SELECT kad_id FROM kadri WHERE k_slno=@slno" +
                " AND k_data_promqna>='" + new DateTime(aDt.Year, aDt.Month, 1).ToString("MM-dd-yyyy") +
                    "' AND k_data_promqna<='" + new DateTime(aDt.Year, aDt.Month, 
                    DateTime.DaysInMonth(aDt.Year, aDt.Month)).ToString("MM-dd-yyyy") + "'", conn);
            DobaviParam(cmd, "@slno", aSlNo);

            SqlDataReader dr;
            try
            {
                //отваря базата данни
                if (trans == null)
                {
                    // The own connection is opened only when there is no transaction.
                    if (conn.State != System.Data.ConnectionState.Open) conn.Open();
                }
                else
                {
                    // With a transaction, the command switches to the transaction's connection,
                    // and the conn created above stays unopened.
                    cmd.Transaction = trans;
                    cmd.Connection = trans.Connection;
                }
                //изпълнява command-а
                dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    dr.Close();
                    return false;
                }
                while (dr.Read())
                {
                    if (dr.IsDBNull(dr.GetOrdinal("kad_id"))) continue;
                    // Closes the reader before returning; a shared connection without multiple
                    // active result sets can't run its next command while a reader is open.
                    if (int.Parse(dr["kad_id"].ToString()) != aKadID) { dr.Close(); return true; }
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.IfSlNoExists(string aSlNo)");
            }
            finally 
            {
                // A caller's connection is left open.
                if (trans == null) conn.Close();
            }

            return false;
        }
        // Checks a 10-digit EGN: the first nine digits are multiplied by the weights in arr and
        // summed. The sum is taken modulo 11 and then modulo 10, and the result must equal the
        // tenth digit. Example: a weighted sum of 120 gives 120 % 11 = 10, then 10 % 10 = 0, so
        // the last digit must be 0.
        public static Boolean IsEGNCorrect(String aEGN)
        {

            // Any length other than 10 fails at once; a null argument throws here.
            if (aEGN.Length != 10) return false;
            int[] arr = { 2, 4, 8, 5, 10, 9, 7, 3, 6 };
            int a = 0;
            // A non-digit character makes int.Parse throw a FormatException rather than return
            // false.
            for (int i = 0; i < 9; i++)
                a += int.Parse(aEGN[i].ToString()) * arr[i];
            // The double modulo maps a remainder of 10 to 0, so the expected check digit is always
            // a single digit.
            int b = (a % 11 % 10);
            int c = int.Parse(aEGN[9].ToString());
            return b == c;
        }
        // Next employee id: MAX(kad_id) + 1, 0 for an empty table, -1 on error.
        public static int GetNewKadID()
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("SELECT MAX (kad_id) FROM kadri", conn);
            try
            {
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();

                SqlDataReader dr = cmd.ExecuteReader();
                // MAX over no rows still returns one row holding NULL, so an empty table reaches
                // the IsDBNull test below and yields 0.
                if (!dr.HasRows)
                {
                    dr.Close();
                    return 0;
                }
                if (dr.Read())
                {
                    if (!dr.IsDBNull(0))
                    {
                        // Example: a highest kad_id of 41 returns 42.
                        int offset = int.Parse (dr[0].ToString ());
                        return ++offset;
                    }
                    dr.Close();
                    return 0;
                }
                dr.Close();
                // Reached only if Read fails after HasRows was true.
                return -1;
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.GetNewKadID()");
                return -1;
            }
            finally { conn.Close(); }
        }
        // First word of a full name: the text up to the first space, or the whole string when
        // there is none. "Ivan Petrov Ivanov" gives "Ivan"; a null name throws at the Length
        // check.
        public static string MalkoIme(string sIme)
        {
            if (sIme.Length <= 0) return "";
            int i = sIme.IndexOf(' ');
            if (i < 0) return sIme;
            return sIme.Substring(0, i);
        }
        // Middle word: the text between the first and second spaces, empty for one- or two-word
        // names. For "Ivan Petrov Ivanov", i = 4, the rest is "Petrov Ivanov", j = 6, so
        // Substring(5, 6) is "Petrov".
        public static string Prezime(string sIme)
        {
            if (sIme.Length <= 0) return "";
            int i = sIme.IndexOf(' ');//първи интервал
            if (i < 0) return "";//има само едно име, няма презиме
            int j = sIme.Substring(i + 1).IndexOf(' '); //след първи интервал има ли втори
            if (j < 0) return ""; 

            return sIme.Substring(i + 1, j);
        }
        // Everything after the second space, or after the first when there is only one. "Ivan
        // Petrov Ivanov" gives "Ivanov", "Ivan Ivanov" gives "Ivanov" too, and "A B C D" gives "C
        // D".
        public static string Familia(string sIme)
        {
            if (sIme.Length <= 0) return "";
            int i = sIme.IndexOf(' ');//първи интервал
            if (i < 0) return "";//има само едно име, няма фамилия
            int j = sIme.Substring(i + 1).IndexOf(' '); //след първи интервал има ли втори
            if (j < 0) return sIme.Substring(i + 1);
            // j counts from just after the first space, so j + i + 2 is the index just after the
            // second space: for "A B C D", i = 1, j = 1, and the cut starts at 4.
            return sIme.Substring(j + i + 2);
        }
        /// <summary>
        /// Дали кадър има кода на категория, който е задължителен за осигуряване
        /// </summary>
        /// <param name="kad_id">код на кадър</param>
        /// <param name="data">период</param>
        /// <param name="vo">код на категория</param>
        /// <returns></returns>
        public static Boolean KadKSO(int kad_id, DateTime data, out int vo)
        {
            // Reads the latest kadri row for kad_id from the 1st of data's month up to data
            // itself. vo receives its vo_id, and the result is true only when k_bez_so is exactly
            // 1. No row gives vo -1 and false, as does an error.
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // Newest first, so the one row read is the last change on or before data. Example:
            // with data on the 20th and changes on the 5th and 15th, the 15th is read; a change on
            // the 25th is outside the range.
            comm.CommandText = "select vo_id, k_bez_so from kadri where kad_id = " + kad_id +
                " and k_data_promqna between '" + new DateTime(data.Year, data.Month, 1).ToString("MM-dd-yyyy") +
                "' and '" + data.ToString("MM-dd-yyyy") + "' order by k_data_promqna desc";
            vo = 0;
            try
            {
                conn.Open();
                SqlDataReader dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    // Direct int casts need vo_id and k_bez_so to be non-NULL int columns;
                    // otherwise the cast throws into the catch.
                    vo = (int)dr[0];
                    return (int)dr[1] == 1;
                }
                vo = -1;
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FrmNapDekl6::KadKSO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                vo = -1;
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
        // Splits mes's month into runs of equal vo_id and k_bez_so flag. It returns the flags and
        // fills vo with the categories and dni with the day each run starts. All three arrays have
        // the same length, and an error returns the runs read so far.
        public static Boolean[] KadKSO(int kad_id, DateTime mes, out int[] vo, out int[] dni)
        {
            List<int> voList = new List<int>();
            List<int> dniList = new List<int>();
            List<Boolean> boolList = new List<bool>();
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // kraj is the last day of mes's month. The start is mes as given, so mes should be the
            // 1st for the whole month to be covered.
            DateTime kraj = new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month));
            
            comm.CommandText = "select vo_id, k_bez_so, k_data_promqna from kadri where kad_id = " + kad_id +
                " and k_data_promqna between '" + mes.ToString("MM-dd-yyyy") +
                "' and '" + kraj.ToString("MM-dd-yyyy") + "' order by k_data_promqna";
            try
            {
                conn.Open();
                SqlDataReader dr = comm.ExecuteReader();
                while (dr.Read())
                {
                    // A new run starts with the first row, or when the flag or category differs
                    // from the previous run. Example: rows on the 1st (vo 3, flag 0), the 10th (vo
                    // 3, flag 0) and the 15th (vo 5, flag 0) give vo [3, 5], dni [1, 15] and flags
                    // [false, false].
                    if (voList.Count == 0 || boolList[boolList.Count - 1] != ((int)dr[1] != 0) ||
                        voList[voList.Count - 1] != (int)dr[0])
                    {
                        voList.Add((int)dr[0]);
                        // Only the day of the month is kept, which works because all rows come
                        // from one month.
                        dniList.Add(((DateTime)dr[2]).Day);
                        boolList.Add((int)dr[1] != 0);
                    }
                }
                dr.Read();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FrmNapDekl6::KadKSO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            vo = voList.ToArray();
            dni = dniList.ToArray();
            return boolList.ToArray();
        }
        // Returns k_prabd and k_palenrd from a kadri row of kad_id in mes's month; both stay 0
        // when there is no row or on error.
        public static void KadRabDen(int kad_id, DateTime mes, out decimal rabDen, out decimal palenRabDen)
        {
            rabDen = palenRabDen = 0;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            DateTime kraj = new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month));

            // As in KadKSO, mes is taken as the start of the range as given. The query has no
            // ORDER BY, so with several rows in the month the row used is whichever the server
            // returns first.
            comm.CommandText = "select k_prabd, k_palenrd from kadri where kad_id = " + kad_id +
                " and k_data_promqna between '" + mes.ToString("MM-dd-yyyy") +
                "' and '" + kraj.ToString("MM-dd-yyyy") + "'";
            try
            {
                conn.Open();
                SqlDataReader dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    rabDen = decimal.Parse(dr[0].ToString());
                    palenRabDen = decimal.Parse(dr[1].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FrmNapDekl6::KadRabDen", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Изравнява дължината на slNo в текущия месец на база избраната служебен номер
        /// </summary>
        /// <param name="trans"></param>
        /// <param name="newLen">дължината на slNo-то</param>
        /// <returns></returns>
        public static Boolean EqKadSlnoLen(SqlTransaction trans, int newLen)
        {
            // Pads every distinct service number of the global working month on the right with '0'
            // characters up to newLen, updating all rows of that month. Example: newLen 4 turns
            // "12" into "1200"; numbers already that long or longer are written back unchanged.
            SqlDataAdapter da = new SqlDataAdapter();
            DataTable dt = new DataTable();
            // The table starts with a column named slno. Fill adds the selected k_slno as a second
            // column because the names differ, which is why the loop reads ItemArray[1].
            dt.Columns.Add("slno", typeof(String));
            try
            {
                da.SelectCommand = new SqlCommand();
                da.SelectCommand.CommandText = String.Format("SELECT DISTINCT k_slno FROM kadri WHERE k_data_promqna>='{0}' AND k_data_promqna<='{1}'",
                    Global.rabMesec.ToString("MM-dd-yyyy"), new DateTime (Global.rabMesec.Year, Global.rabMesec.Month, 
                    DateTime.DaysInMonth (Global.rabMesec.Year, Global.rabMesec.Month)).ToString ("MM-dd-yyyy"));
                // Without a transaction, the select and the update each get their own new
                // connection, both closed in finally; with one, both use the transaction's
                // connection.
                if (trans == null) da.SelectCommand.Connection = new SqlConnection(Global.strPredprConn);
                else da.SelectCommand.Connection = trans.Connection;
                da.SelectCommand.Transaction = trans;
                if (da.SelectCommand.Connection.State != System.Data.ConnectionState.Open)
                    da.SelectCommand.Connection.Open();
                da.Fill(dt);

                da.UpdateCommand = new SqlCommand();
                if (trans == null) da.UpdateCommand.Connection = new SqlConnection(Global.strPredprConn);
                else da.UpdateCommand.Connection = trans.Connection;
                da.UpdateCommand.Transaction = trans;
                if (da.UpdateCommand.Connection.State != System.Data.ConnectionState.Open)
                    da.UpdateCommand.Connection.Open();
                // DISTINCT gives one row per number, so each update changes every row in the month
                // that carries that number.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // The loop that follows appends '0' until the length reaches newLen.
                    String s = dt.Rows[i].ItemArray[1].ToString ();
                    while(s.Length < newLen) {s += "0";};
                    da.UpdateCommand.CommandText = String.Format(
                        "UPDATE kadri SET k_slno=@novSlno WHERE  k_slno=@starSlno AND k_data_promqna>='{0}' AND k_data_promqna<='{1}'",
                        Global.rabMesec.ToString ("MM-dd-yyyy"), new DateTime (Global.rabMesec.Year, Global.rabMesec.Month,
                        DateTime.DaysInMonth (Global.rabMesec.Year, Global.rabMesec.Month)).ToString ("MM-dd-yyyy"));
                    // The same command is reused for each number, so its parameters are cleared
                    // first; otherwise each pass would add a second @novSlno and @starSlno.
                    da.UpdateCommand.Parameters.Clear();
                    DobaviParam(da.UpdateCommand, "@novSlno", s);
                    DobaviParam(da.UpdateCommand, "@starSlno", dt.Rows[i].ItemArray[1].ToString());

                    // A number that matches no row stops the loop and returns false; numbers
                    // already updated stay changed unless the caller's transaction is rolled back.
                    if (da.UpdateCommand.ExecuteNonQuery() < 1)
                        return false;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Zaplati.Kadar.EqKadSlnoLen(SqlTransaction trans, int newLen)");
                return false;
            }
            finally
            {
                if (trans == null)
                {
                    da.SelectCommand.Connection.Close();
                    da.UpdateCommand.Connection.Close();
                }
            }
            return true;
        }
        // Finds the employee id for a service number within aDtOt to aDtDo. The row with the
        // latest change date wins, and its date is returned in aMaxDate. No match or an error
        // gives -1.
        public static int KadIDFromSlNo(string aSlNo, DateTime aDtOt, DateTime aDtDo, ref DateTime aMaxDate)
        {
            // Reset to DateTime(0), the lowest DateTime, so a miss never leaves the caller's old
            // value.
            aMaxDate = new DateTime (0);
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("SELECT kad_id, k_data_promqna FROM kadri WHERE k_slno=@slno" +
                " AND k_data_promqna>='" + aDtOt.ToString ("MM-dd-yyyy") + "' AND k_data_promqna<='" +
                aDtDo.ToString("MM-dd-yyyy") + "' ORDER BY k_data_promqna DESC", conn);
            DobaviParam(cmd, "@slno", aSlNo);
            int aKad_id = -1;
            try
            {
                //отваря базата данни
                if (conn.State != System.Data.ConnectionState.Open)
                    conn.Open();
                //изпълнява command-а
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows)
                {
                    dr.Close();
                    return -1;
                }

                // Rows come newest first, so only this first row is used.
                dr.Read();
                if (!dr.IsDBNull(dr.GetOrdinal("kad_id")))
                    aKad_id = int.Parse(dr["kad_id"].ToString());
                // The date is only taken when kad_id is not NULL, so a NULL id leaves -1 and
                // DateTime(0).
                if (!dr.IsDBNull(dr.GetOrdinal("kad_id")))
                    aMaxDate = (DateTime)dr["k_data_promqna"];
                dr.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.KadIDFromSlNo(string aSlNo, DateTime aDt)");
                return -1;
            }
            finally { conn.Close(); }
            return aKad_id;
        }
        // Name of kad_id as of mes: finds the latest change date on or before mes, then reads
        // k_ime from that row. Any failure, including no row at all, gives an empty string.
        public static string ImeFromKadID(int kad_id, DateTime mes)
        {
            DateTime dateMax = new DateTime(0);
            SqlConnection connect = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand("SELECT MAX(k_data_promqna) FROM kadri WHERE kad_id=" +
                kad_id.ToString() + " AND k_data_promqna<='" + mes.ToString("MM-dd-yyyy") + "'", connect);
            string sname = "";
            try
            {
                if (connect.State != System.Data.ConnectionState.Open)
                    connect.Open();
                // When kad_id has no row up to mes, MAX returns NULL, whose text is empty.
                // DateTime.Parse then throws, and the catch shows the message and returns "".
                DateTime dt = DateTime.Parse(comm.ExecuteScalar().ToString());
                dateMax = new DateTime(dt.Ticks);
                // The exact-date match hits the row MAX found, since both dates go through the
                // same MM-dd-yyyy text.
                comm.CommandText = "SELECT k_ime FROM kadri WHERE kad_id=" + kad_id.ToString()
                    + " AND k_data_promqna='" + dateMax.ToString("MM-dd-yyyy") + "'";
                sname = comm.ExecuteScalar().ToString();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Zaplati.Kadar.ImeFromKadID(int kad_id, DateTime mes)");
                return "";
            }
            finally { connect.Close(); }
            return sname;
        }
        // Moves every kadri row of a month from schedule starGrID to novGrID. It only works inside
        // the caller's transaction and returns false without one.
        public static bool ObnoviGrafik(SqlTransaction trans, DateTime rabMes, int starGrID, int novGrID)
        {
            if (trans == null) return false;
            // Normalises rabMes to the 1st. The range end is the 1st plus DaysInMonth - 1 days, so
            // it is the 30th for a 30-day month.
            if (rabMes.Day != 1) rabMes = rabMes.AddDays(-rabMes.Day + 1);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = trans.Connection;
            cmd.Transaction= trans;
            cmd.CommandText = String.Format("UPDATE kadri SET gr_id={0} WHERE gr_id={1}" +
                " AND (k_data_promqna BETWEEN '{2}' AND '{3}')", novGrID, starGrID,
                rabMes.ToString("MM-dd-yyyy"),
                rabMes.AddDays(DateTime.DaysInMonth(rabMes.Year, rabMes.Month)-1).ToString("MM-dd-yyyy"));
            // There is no catch here, so a failure propagates to the caller. The result is true
            // whenever the statement ran, even if no row matched.
            cmd.ExecuteNonQuery();
            return true;
        }
        /// <summary>
        /// Клонира обекта
        /// </summary>
        /// <returns></returns>
        public Kadar Clone()
        {
            // The copy is built through the one-argument constructor, so it shares this record's
            // owner collection. Fields are then copied, and lookup objects are copied through
            // their own Clone methods.
            Kadar newK = new Kadar(clOwnerCollection);
            // The copy keeps KadID and change date, so == finds it equal to the original while no
            // compared field differs and KadID is not -1.
            newK.iKadID = this.iKadID;
            newK.bLnch = this.bLnch;
            newK.dDataDogovor = new DateTime(this.dDataDogovor.Ticks);
            newK.dDataPromqna = new DateTime(this.dDataPromqna.Ticks);
            newK.dDataRChujd = new DateTime(this.dDataRChujd.Ticks);
            newK.dDopSporazumenie = new DateTime(this.dDopSporazumenie.Ticks);
            newK.dLKIzdadenaNa = new DateTime(this.dLKIzdadenaNa.Ticks);
            newK.dZapData = new DateTime(this.dZapData.Ticks);
            newK.dZapSrok = new DateTime(this.dZapSrok.Ticks);
            newK.sLKIzdadenaOt = this.sLKIzdadenaOt;
            newK.sLKNomer = this.sLKNomer;
            newK.fOsnTrudovoVazn = this.fOsnTrudovoVazn;
            newK.fProdRabDen = this.fProdRabDen;
            newK.sNomerDogovor = this.sNomerDogovor;
            newK.sNomerDopSporaz = this.sNomerDopSporaz;
            newK.sNasm = this.sNasm;
            newK.sOblast = this.sOblast;
            newK.sObstina = this.sObstina;
            newK.sRaion = this.sRaion;
            newK.sStrana = this.sStrana;
            newK.iPol = this.iPol;
            newK.iSisZap = this.iSisZap;
            newK.iKlasove = this.iKlasove;
            newK.dSrokDogovor = this.dSrokDogovor;
            newK.sAdres = this.sAdres;
            newK.sAdresChujbina = this.sAdresChujbina;
            newK.sEgn = this.sEgn;
            newK.sEmail = this.sEmail;
            newK.sIBAN = this.sIBAN;
            newK.sNoiIBAN = this.sNoiIBAN;
            newK.sNoiBic = this.sNoiBic;
            newK.bNoiDekl = this.bNoiDekl;
            newK.sIme = this.sIme;
            newK.sObrazovanie = this.sObrazovanie;
            newK.sPK = this.sPK;
            newK.sProekt = this.sProekt;
            newK.sSlNo = this.sSlNo;
            newK.bBezSO = this.bBezSO;
            newK.csDlajnost = this.csDlajnost.Clone();
            newK.csGVO = this.csGVO.Clone();
            newK.csGVD = this.csGVD.Clone();
            newK.csKvGrupa = this.csKvGrupa.Clone();
            newK.csNKID = this.csNKID.Clone();
            newK.csNKPD = this.csNKPD.Clone();
            newK.iOid = this.iOid;
            newK.csUvoOsnovanie = this.csUvoOsnovanie.Clone();
            newK.csOsnovanieDogovor = this.csOsnovanieDogovor.Clone();
            newK.csVO = this.csVO.Clone();
            newK.sZapN = this.sZapN;
            return newK;
        }
        #endregion

        #region Интерфейс IZaPoleta
        // Must match the group name in the ImeGrupa attribute.
        public string grupaIme
        {
            get { return "Кадрова информация"; }
        }
        public string[] poleta
        {
            get
            {
                // 57 specs in the attribute's order. Index i here is case i of the indexer, and
                // the string indexer finds a spec's position by scanning this array.
                string[] result = new String[57];
                result[0] = "Служебен номер::0:12";
                result[1] = "Име::1:35";
                result[2] = "ЕГН::0:10";
                result[3] = "Дата на раждане::6:10";
                result[4] = "Пол::1:4";
                result[5] = "Чужденец::1:2";
                result[6] = "Лична карта №::1:9";
                result[7] = "Лична карта издадена на::6:10";
                result[8] = "Лична карта издадена от::1:20";
                result[9] = "IBAN (Разплащателна сметка)::1:22";
                result[10] = "IBAN за НОИ::1:22";
                result[11] = "Деклариран IBAN за НОИ::1:2";
                result[12] = "BIC::1:8";
                result[13] = "Образование::1:20";
                result[14] = "Област::1:15,2:5";
                result[15] = "Община::1:15,2:15";
                result[16] = "Населено място::1:15,2:5";
                result[17] = "Район::1:15,2:5";
                result[18] = "Пощенски код::1:4";
                result[19] = "Адрес::1:30";
                result[20] = "e-mail::1:20";
                result[21] = "Държава::1:20,2:2";
                result[22] = "Адрес в чужбина::1:20";
                result[23] = "Длъжност::1:20";
                result[24] = "Проект::1:10";
                result[25] = "Назначаване::6:10";
                result[26] = "Уволнение::6:10";
                result[27] = "Основание за напускане::1:15,2:2";
                result[28] = "Система на заплащане::1:10";
                result[29] = "Класове::1:10";
                result[30] = "Код по НКИД::1:20,2:8";
                result[31] = "Код по НКПД::1:20,2:8";
                result[32] = "Квалификационна група::1:15,2:2";
                result[33] = "Продължителност на работен ден::4:11";
                result[34] = "Пълен работен ден::4:11";
                result[35] = "Категория персонал::1:10,2:2";
                result[36] = "СО трудов договор::1:15,2:2";
                result[37] = "СО граждански договор::1:15,2:2";
                result[38] = "Вид доход гр. договор::1:15,2:2";
                result[39] = "Основание договор::1:15,2:2";
                result[40] = "Договор №::1:10";
                result[41] = "Основно тр. възнаграждение::5:15";
                result[42] = "Дата договор::6:10";
                result[43] = "Доп.споразумение::6:10";
                result[44] = "Срок на договора::6:10";
                result[45] = "Осигурителен стаж::7:11";
                result[46] = "Трудов стаж за клас::7:9";
                result[47] = "Тр. стаж в с-мата::7:9";
                result[48] = "Тр. стаж в предприятието::7:9";
                result[49] = "Осиг. стаж от предишния месец::4:3";
                result[50] = "Тр. стаж от предишния месец::3:2";
                result[51] = "Процент за клас::4:5";
                result[52] = "Доп. споразумение №::1:10";
                result[53] = "ПНИД ::3:2";
                result[54] = "Заповед №::1:10";
                result[55] = "Дата заповед::6:10";
                result[56] = "Срок на заповедта::6:10";
                return result;
            }
        }
        // Value of one field by its position in poleta; for fields that have both, tip chooses
        // between display text and the stored code or number.
        public object this[int index, TipDanni tip]
        {
        get
        {
            switch (index)
            {
                case 0:
                    return sSlNo;//Служебен номер
                case 1:
                    return sIme;//Име
                case 2:
                    return sEgn;//ЕГН
                case 3:
                    // Returns dDataRChujd as stored; for a record without lnch this is not the
                    // date RojdenaData derives from the EGN.
                    return dDataRChujd;//Дата на раждане
                case 4://Пол
                    // Any iPol other than 1 or 2 gives an empty string.
                    if (iPol == 1) return "Мъж";
                    if (iPol == 2) return "Жена";
                    return "";
                case 5://Чужденец
                    if (bLnch) return "Да";
                    return "Не";
                case 6:
                    return sLKNomer;//Личната карта номер
                case 7:
                    return dLKIzdadenaNa;//Дата на издаване на личната карта
                case 8:
                    return sLKIzdadenaOt;//Личната карта, издадена от
                case 9:
                    return sIBAN;//IBAN
                case 10:
                    return sNoiIBAN;//NoiIBAN
                case 11://Декларирани ли са сметки за НОИ
                    if (bNoiDekl) return "Да";
                    return "Не";
                case 12:
                    return sNoiBic;//NoiBIC
                case 13:
                    return sObrazovanie;//Образование
                case 14:
                    // Place fields hold "name|code". Text returns the part before the first '|',
                    // trimmed, and any other tip returns what follows the last '|'. Example:
                    // "Varna |03" gives "Varna" as text and "03" as code; without a '|', the code
                    // is empty.
                    if (sOblast == "") return "";
                    if (tip == TipDanni.текст)
                        if (sOblast.IndexOf('|') < 0) return sOblast;
                        else return sOblast.Remove(sOblast.IndexOf('|')).TrimEnd();
                    if (sOblast.IndexOf('|') < 0) return "";
                    else return sOblast.Substring(sOblast.LastIndexOf('|') + 1);//код област
                case 15:
                    if (sObstina == "") return "";
                    if (tip == TipDanni.текст)
                        if (sObstina.IndexOf('|') < 0) return sObstina;
                        else return sObstina.Remove(sObstina.IndexOf('|')).TrimEnd();
                    else
                        if (sObstina.IndexOf('|') < 0) return "";
                        else return sObstina.Substring(sObstina.LastIndexOf('|') + 1);//код община
                case 16:
                    if (sNasm == "") return "";
                    if (tip == TipDanni.текст)
                        if (sNasm.IndexOf('|') < 0) return sNasm;
                        else return sNasm.Remove(sNasm.IndexOf('|')).TrimEnd();
                    else
                        if (sNasm.IndexOf('|') < 0) return "";
                        else return sNasm.Substring(sNasm.LastIndexOf('|') + 1);//код населено място
                case 17:
                    if (sRaion == "") return "";
                    if (tip == TipDanni.текст)
                        if (sRaion.IndexOf('|') < 0) return sRaion;
                        else return sRaion.Remove(sRaion.IndexOf('|')).TrimEnd();
                    else
                        if (sRaion.IndexOf('|') < 0) return "";
                        else return sRaion.Substring(sRaion.LastIndexOf('|') + 1);//код район
                case 18:
                    return sPK;//Пощенски код
                case 19:
                    return sAdres;//Адрес
                case 20:
                    return sEmail;//e-mail адрес
                case 21:
                    if (sStrana == "") return "";
                    if (tip == TipDanni.текст)
                        if (sStrana.IndexOf('|') < 0) return sStrana;
                        else return sStrana.Remove(sStrana.IndexOf('|')).TrimEnd();
                    else
                        if (sStrana.IndexOf('|') < 0) return "";
                        else return sStrana.Substring(sStrana.LastIndexOf('|') + 1);//код държава
                case 22:
                    return sAdresChujbina;//Адрес в чужбина
                case 23:
                    return csDlajnost.ime;//Длъжност
                case 24:
                    return sProekt;//Проект
                case 25:
                    return naz;//Назначаване
                case 26:
                    // A default DateTime from uvo, meaning no dismissal date, is shown as
                    // Konstanti.NullDate.
                    if (uvo == default(DateTime)) return Konstanti.NullDate;//Уволнение
                    return uvo;
                case 27:
                    // A negative osn gives an empty string for either tip.
                    if (csUvoOsnovanie.osn < 0) return "";
                    if (tip == TipDanni.текст)
                        return csUvoOsnovanie.text;
                    return csUvoOsnovanie.osn;//Основание за напускане
                case 28:
                    // Any value other than 0 or 1 shows as the third payment system.
                    if (iSisZap == 0) return "Щатно";
                    if (iSisZap == 1) return "Повременно";
                    return "Сделно";
                case 29:
                    // Any non-zero value shows the second text.
                    if (iKlasove == 0) return "Върху типове 1 и 2";
                    return "Върху типове 36, 37 и 10";
                case 30:
                    if (tip == TipDanni.текст)
                        return csNKID.ime;
                    return csNKID.kod;
                case 31:
                    if (tip == TipDanni.текст)
                        return csNKPD.ime;
                    return csNKPD.kod;
                case 32:
                    if (tip == TipDanni.текст)
                        return csKvGrupa.ime;
                    return csKvGrupa.nom;
                case 33:
                    return prodRabDen;//Продължителност на работен ден
                case 34:
                    // Shows the loaded fPalenRabDen, while saving writes the owner collection's
                    // palenRabDen.
                    return fPalenRabDen;//Пълен работен ден
                case 35:
                    // The staff category comes from the position's kgp object, not from a field of
                    // this record.
                    if (tip == TipDanni.текст)
                        return csDlajnost.kgp.ime;
                    return csDlajnost.kgp.nom;
                case 36:
                    if (tip == TipDanni.текст)
                        return csVO.ime;
                    return csVO.id;
                case 37:
                    if (tip == TipDanni.текст)
                        return csGVO.ime;
                    return csGVO.id;
                case 38:
                    if (tip == TipDanni.текст)
                        return csGVD.ime;
                    return csGVD.id;
                case 39:
                    // osn 0 is treated as not set and shown empty.
                    if (csOsnovanieDogovor.osn == 0) return "";
                    if (tip == TipDanni.текст)
                        return csOsnovanieDogovor.text;
                    return csOsnovanieDogovor.osn;
                case 40:
                    return sNomerDogovor;//Договор №
                case 41:
                    return fOsnTrudovoVazn;//Основно трудово възнаграждение
                case 42:
                    return dDataDogovor;//Дата договор
                case 43:
                    return dDopSporazumenie;//Доп. споразумение
                case 44:
                    return dSrokDogovor;//Срок на договор
                case 45:
                    // Service lengths come from the owner collection, not this record; values 3,
                    // 2, 15 and 4 print as 3г2м15д4ч.
                    return String.Format("{0}г{1}м{2}д{3}ч", clOwnerCollection.osStajGod, clOwnerCollection.osStajMes,
                        clOwnerCollection.osStajDni, clOwnerCollection.osStajChas);//Осиг. стаж
                case 46:
                    return String.Format("{0}г{1}м{2}д", clOwnerCollection.trStajGod, clOwnerCollection.trStajMes,
                        clOwnerCollection.trStajDni);//Трудов стаж
                case 47:
                    return String.Format("{0}г{1}м{2}д", clOwnerCollection.trStajSisGod, clOwnerCollection.trStajSisMes, clOwnerCollection.trStajSisDni);//Тр. стаж в с-мата
                case 48:
                    return String.Format("{0}г{1}м{2}д", clOwnerCollection.trStajPredprGod, clOwnerCollection.trStajPredprMes,
                        clOwnerCollection.trStajPredprDni);//Тр. стаж в предприятието
                case 49:
                    return clOwnerCollection.osStajChasPMes;//Осиг. стаж от предишен месец
                case 50:
                    return clOwnerCollection.trStajDniPMes;//Тр. стаж от предишен месец
                case 51://Процент за клас
                    // Percentage worked out by KlasStaj from the collection's whole years of
                    // service and its working month.
                    return KlasStaj.ProcentZaKlas((decimal)clOwnerCollection.trStajGod, 1, clOwnerCollection.rabMesec);
                case 52:
                    return sNomerDopSporaz;
                case 53:
                    return iOid;
                case 54:
                    return sZapN;
                case 55:
                    return dZapData;
                case 56:
                    return dZapSrok;
            }
            // Indexes outside 0 to 56 give an empty string.
            return "";
        }
        }
        // Looks a field up by its full spec string, such as "Име::1:35", not by the bare name; an
        // unknown spec gives an empty string.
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
    }
}
