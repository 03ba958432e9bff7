/*
 * Holds one field definition from ls_poleta and, for one owner record (kad_id), the field's values
 * on a set of change dates, kept in two parallel arrays. Constructors either build the definition
 * in memory or load it by id or by code plus card kind; ZarediDanni then fills the arrays, either
 * computing values through the PoleIztochnik source or reading them from lichen_systav. DobaviDB,
 * ObnoviDB and IztriiDB maintain the definition row, the ZapaziDanni overloads write values, and
 * static helpers query codes and values by source year and the hidden-field table. Methods taking
 * a transaction run on its connection; the others open and close their own connection from
 * Global.strPredprConn and report errors in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    //клас за описание на поле за лично състояние
    [Serializable()]
    [ImeGrupa("Личен състав","select '<' + cast(ls_pole_kod as nvarchar(10)) + '> ' + ls_pole_ime, ls_pole_tip from ls_poleta order by ls_pole_kod", "", tip=true)]
    public partial class LS_pole : OperaciiDB
    {
        //member данни
        private Int32 iPole_id;           //ид в базата данни
        /// <summary>
        /// Together with eKarton this code identifies the field: the by-code lookups, DobaviDB's
        /// duplicate check and Equals all use the pair.
        /// </summary>
        private Int32 iKod;               //код
        private String sIme;              //име
        private TipDanni eTip;            //тип
        /// <summary>
        /// Stored and reloaded as ls_pole_flags; no method here reads individual bits.
        /// </summary>
        private Int32 iFlags;             //флаг стойности
        /// <summary>
        /// Loaded from the database but may then be overwritten by ZadaiKarton from the source's
        /// class name, so the stored and in-memory values can differ.
        /// </summary>
        private LKartoni eKarton;         //символен код на картона за което се отнася полето
        /// <summary>
        /// -1 means no owner record; the lichenSastav setter copies the collection's kadID here,
        /// and every lichen_systav query filters on it.
        /// </summary>
        private Int64 iKad_id;            //ид на картона на служителя
        /// <summary>
        /// Parallel to sStoinosti: the value at index i belongs to the date at index i. ZapaziDanni
        /// loops over sStoinosti and indexes this array, so it must be at least as long.
        /// </summary>
        private DateTime[] dDati_promqna; //масив с дати на промяна на стойности на полето
        private String[] sStoinosti;      //масив с стойностите
        /// <summary>
        /// When its piID is positive and it is not a nomenclature, ZarediDanni computes values
        /// through it instead of reading lichen_systav (except the LSPlatenOtpusk index-1 case).
        /// </summary>
        private PoleIztochnik csIztochnik;//източник
        /// <summary>
        /// Static, so one value is shared by all instances; ZarediDanni overwrites it through
        /// int.TryParse on each date it reads for the LSPlatenOtpusk index-1 source.
        /// </summary>
        public static int iPOPolagast = 0;//използва се при изчисляване на плащан отпуск
        /// <summary>
        /// The working month of this instance: the default single date in ZarediDanni and the start
        /// of the delete range in ZapaziDanni(SqlTransaction).
        /// </summary>
        private DateTime dRabMes;
        /// <summary>
        /// Excluded from serialization, so a deserialized field has a null collection and takes the
        /// no-collection paths in ZarediDanni.
        /// </summary>
        [NonSerialized()]
        //рефренция към колекцията в която е включен служителя или банка или схема и др. от даден картон
        private LS_poleCollection clLichenSastav;

        //конструктори
        public LS_pole()
        {
          // Defaults give one empty value dated at Global.rabMesec, no owner (-1) and no saved id
          // (0).
          iPole_id = 0;
          iKod = 0;
          sIme = "";
          eTip = TipDanni.текст;
          iKad_id = -1;
          sStoinosti = new string[1] { "" };
          dDati_promqna = new DateTime[1];
          dDati_promqna[0] = Global.rabMesec;
          dRabMes = Global.rabMesec;
          iFlags = 0;
          csIztochnik = new PoleIztochnik();
          eKarton = LKartoni.Vsichki;
        }

        /// <summary>
        /// Builds a definition in memory without touching the database; a null source becomes an
        /// empty PoleIztochnik so later code can read csIztochnik without checks.
        /// </summary>
        public LS_pole(Int32 Kod, TipDanni t, String Ime, Int32 flag, LKartoni kart, PoleIztochnik izt)
        {
          iPole_id = 0;
          iKod = Kod;
          eTip = t;
          eKarton = kart;
          sIme = Ime;
          iKad_id = -1;
          sStoinosti = new string[1] {""};
          dDati_promqna = new DateTime[1];
          dDati_promqna[0] = Global.rabMesec;
          dRabMes = Global.rabMesec;
          iFlags = flag;
          if (izt == null)
            csIztochnik = new PoleIztochnik();
          else
            csIztochnik = izt;

          // Must run after csIztochnik is assigned, because it derives the card kind from the
          // source and may replace kart.
          ZadaiKarton();
        }

        /// <summary>
        /// Loads only the definition by id; sStoinosti and dDati_promqna stay unassigned until
        /// ZarediDanni or a caller fills them.
        /// </summary>
        public LS_pole(Int32 idPole, SqlConnection conn)
        {
          iPole_id = idPole;
          ZarediPoleId(conn);
        }

        /// <summary>
        /// Loads the definition by code and card kind on the caller's open connection; the value
        /// arrays stay unassigned.
        /// </summary>
        public LS_pole(Int32 Kod, LKartoni kart, SqlConnection conn)
        {
          iKod = Kod;
          eKarton = kart;
          ZarediPoleKod(conn);
        }

        /// <summary>
        /// Opens its own connection; if loading fails the message is shown and the object is left
        /// as far as loading got.
        /// </summary>
        public LS_pole(Int32 Kod, LKartoni kart)
        {
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          iKod = Kod;
          eKarton = kart;
          try
          {
            conn.Open();
            ZarediPoleKod(conn);
          }
          catch (Exception e)
          {
            MessageBox.Show(e.Message,"LS_pole(kod, kart)", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            conn.Close();
          }
        }
        /// <summary>
        /// Assigning through lichenSastav also sets iKad_id from the collection, and dRabMes comes
        /// from the owner; both must be in place before ZarediDanni, which uses them to pick dates
        /// and filter rows.
        /// </summary>
        public LS_pole(LS_poleCollection sastav, int idPole, SqlConnection conn)
        {
          this.iPole_id = idPole;
          this.lichenSastav = sastav;
          // The setter already dereferenced sastav, so a null collection throws there; this check
          // only guards a missing owner.
          if (clLichenSastav != null && clLichenSastav.ownerKad != null)
            dRabMes = clLichenSastav.ownerKad.rabMesec;
          else
            dRabMes = Global.rabMesec;
          ZarediPoleId(conn);
          ZarediDanni(conn);
        }
        /// <summary>
        /// Loads values for one owner on one date without a collection: the arrays are preset to a
        /// single entry at prom, which ZarediDanni's read path then queries.
        /// </summary>
        public LS_pole(int idKad, DateTime prom, int kodPole, LKartoni kart, SqlConnection conn)
        {
          this.iKod = kodPole;
          this.iKad_id = idKad;
          this.dRabMes = prom;
          this.eKarton = kart;
          this.sStoinosti = new String[1] { "" };
          this.dDati_promqna = new DateTime[1] { prom };
          ZarediPoleKod(conn);
          ZarediDanni(conn);
        }
        
        /// <summary>
        /// Same as the id-based collection constructor, but the definition is found by code and
        /// card kind.
        /// </summary>
        public LS_pole(LS_poleCollection sastav, int kodPole, LKartoni kart, SqlConnection conn)
        {
          this.iKod = kodPole;
          this.lichenSastav = sastav;
          if (clLichenSastav != null && clLichenSastav.ownerKad != null)
            dRabMes = clLichenSastav.ownerKad.rabMesec;
          else
            dRabMes = Global.rabMesec;
          this.eKarton = kart;
          ZarediPoleKod(conn);
          ZarediDanni(conn);
        }

        //property ************************************************
        public Int32 poleID
        {
          // 0 for an unsaved field, -1 after a failed load, otherwise the ls_poleta key.
          get
          {
            return iPole_id;
          }
        }

        public String ime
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

        public Int32 kod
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

        public TipDanni tip
        {
          get
          {
            return eTip;
          }
          set
          {
            eTip = value;
          }
        }

        public Int32 flags
        {
          get
          {
            return iFlags;
          }
          set
          {
            iFlags = value;
          }
        }

        public LKartoni karton
        {
          get
          {
            return eKarton;
          }
          set
          {
            eKarton = value;
          }
        }

        /// <summary>
        /// Types without a case here, such as процент and код, give an empty label.
        /// </summary>
        public String sTip
        {
          get
          {
            switch (eTip)
            {
              case TipDanni.маска:
                return "маска";
              case TipDanni.текст:
                return "текст";
              case TipDanni.целочислен:
                return "целочислен";
              case TipDanni.дата:
                return "дата";
              case TipDanni.десетичен:
                return "десетичен";
              case TipDanni.стаж:
                return "стаж";
              case TipDanni.сума:
                return "сума";
              default:
              return "";
            }
          }

        }

        /// <summary>
        /// Returns the internal array, so writes into it change this field's values.
        /// </summary>
        public String[] stoinosti
        {
          get
          {
            return sStoinosti;
          }
        }

        public Int64 kad_id
        {
          get
          {
            return iKad_id;
          }
          set
          {
            iKad_id = value;
          }
        }

        /// <summary>
        /// Ties the field to its collection and owner; ZarediDanni reads the owner's history and
        /// working month through it.
        /// </summary>
        public LS_poleCollection lichenSastav
        {
          get
          {
            return clLichenSastav;
          }
          set
          {
            clLichenSastav = value;
            // Keeps iKad_id in step with the collection; a null value throws here.
            iKad_id = value.kadID;
          }
        }

        public DateTime[] promeni
        {
          get
          {
            return dDati_promqna;
          }
        }

        public PoleIztochnik iztochnik
        {
          get 
          {
            return csIztochnik;
          }
          set
          {
            csIztochnik = value;
          }
        }
        /// <summary>
        /// True only when the source has a positive id and a nomenclature object; such fields read
        /// stored values in ZarediDanni and spread edits to sibling fields in ZapaziDanni(int).
        /// </summary>
        public bool otNomenklatura
        {
          get
          {
            if (csIztochnik.piID > 0 && csIztochnik.nomenklatura != null)
              return true;
            else
              return false;
          }
        }
        //**********************************************************
        private void ZadaiKarton()
        {
          // A missing source or an empty class name leaves eKarton as it was.
          if (csIztochnik.piID <= 0 || csIztochnik.klas == "" )
            return;
          if (csIztochnik.klas == "Kadar")
          {
            eKarton = LKartoni.Kadri;
            return;
          }
          if (csIztochnik.klas == "StariSumiRed")
          {
            eKarton  = LKartoni.StariSumi;
            return;
          }
          // Short-circuit evaluation means Type.GetType runs only for class names other than the
          // two literals; any class derived from Pero in this namespace also maps to Schetovodna.
          if (csIztochnik.klas == "Schetovodna" || csIztochnik.klas == "Sumator" || Type.GetType("Zaplati.ZPClasses." + csIztochnik.klas).IsSubclassOf(typeof(Pero)))
          {
            eKarton = LKartoni.Schetovodna;
            return;
          }
          if (csIztochnik.klas == "LSPlatenOtpusk")
          {
            eKarton = LKartoni.PlatenOtpusk;
            return;
          }
          else
            return;
        }

        //** вътрешни методи *****************************************************
        //зарежда данни за поле от ls_poleta от База данни
        private void ZarediPoleId(SqlConnection conn)
        {
          // On a missing row the definition is reset to sentinel values (-1 id and code) rather
          // than throwing. The reader is closed before PoleIztochnik reuses conn, since the
          // connection may hold only one open reader.
          SqlCommand cmd = new SqlCommand("select * from ls_poleta where ls_pole_id = "  + iPole_id);
          cmd.Connection = conn;
          SqlDataReader reader = cmd.ExecuteReader();
          if (!reader.Read())
          {
            iPole_id = -1;
            iKod = -1;
            sIme = "";
            eTip = TipDanni.текст;
            iFlags = 0;
            csIztochnik = new PoleIztochnik();
            eKarton = LKartoni.Vsichki;
            reader.Close();
            return;
          }
          // The casts require the int columns to be non-null.
          iKod = (Int32)reader["ls_pole_kod"];
          sIme = reader["ls_pole_ime"].ToString();
          eTip = (TipDanni)(Int32)reader["ls_pole_tip"];
          eKarton = (LKartoni)(Int32)reader["ls_pole_karton"];
          iFlags = (Int32)reader["ls_pole_flags"];
          long idIz;
          // A NULL source id becomes 0, which the PoleIztochnik constructor receives.
          if (reader.IsDBNull(reader.GetOrdinal("pi_id")))
            idIz = 0;
          else
            idIz = Int64.Parse(reader["pi_id"].ToString());
          reader.Close();
          csIztochnik = new PoleIztochnik(idIz, conn);
          // Gives the source the same type as the field, so the values it computes match the
          // field's Format.
          csIztochnik.tip = eTip;
          // Run last because it needs the loaded source and may replace the card kind just read.
          ZadaiKarton();
        }

        //зарежда полето по код от ls_poleta от База данни при конструиране без даден идентификатор
        private void ZarediPoleKod(SqlConnection conn)
        {
          // A failed lookup resets the code to -1 and the card kind to Vsichki, so the caller's
          // code and kart are lost.
          SqlCommand cmd = new SqlCommand("select * from ls_poleta where ls_pole_kod = " + iKod + " and ls_pole_karton = " + (int)eKarton);
          cmd.Connection = conn;
          SqlDataReader reader = cmd.ExecuteReader();
          if (!reader.Read())
          {
            iPole_id = -1;
            iKod = -1;
            sIme = "";
            eTip = TipDanni.текст;
            iFlags = 0;
            csIztochnik = new PoleIztochnik();
            eKarton = LKartoni.Vsichki;
            reader.Close();
            return;
          }
          iPole_id = (Int32)reader["ls_pole_id"];
          sIme = reader["ls_pole_ime"].ToString();
          eTip = (TipDanni)(Int32)reader["ls_pole_tip"];
          eKarton = (LKartoni)(Int32)reader["ls_pole_karton"];
          iFlags = (Int32)reader["ls_pole_flags"];
          long idIz;
          if (reader.IsDBNull(reader.GetOrdinal("pi_id")))
            idIz = 0;
          else
            idIz = Int64.Parse(reader["pi_id"].ToString());
          reader.Close();
          csIztochnik = new PoleIztochnik(idIz, conn);
          csIztochnik.tip = eTip;
          ZadaiKarton();
        }


        //форматира данните за вход данните във зависимост от типа
        private String Format(Object obj)
        {
          // Empty input stays empty for every type, before any parse is tried.
          if (obj.ToString() == "")
            return "";
          switch (eTip)
          {
            case TipDanni.сума:
              decimal sum;
              if (!decimal.TryParse(obj.ToString(), out sum))
              {
                MessageBox.Show(obj.ToString() + " не е валиднa стойност за сума!", "LS_pole::Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return obj.ToString();
              }
              return sum.ToString("0.00");
            case TipDanni.десетичен:
              decimal d;
              if (!decimal.TryParse(obj.ToString(), out d))
              {
                MessageBox.Show(obj.ToString() + " не е валиднa десетична стойност!", "LS_pole::Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return obj.ToString();
              }
              return d.ToString();
            case TipDanni.процент:
              decimal dec;
              if (!decimal.TryParse(obj.ToString(), out dec))
              {
                MessageBox.Show(obj.ToString() + " не е валиднa стойност за процент!", "LS_pole::Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return obj.ToString();
              }
              return dec.ToString();
            case TipDanni.дата:
              DateTime dat;
              if (!DateTime.TryParse(obj.ToString(), out dat))
              {
                MessageBox.Show(obj.ToString() + " не е валидна дата!", "LS_pole::Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return obj.ToString();
              }
              // Konstanti.NullDate and DateTime's default both display as empty instead of a
              // formatted date.
              if (dat == Konstanti.NullDate || dat == new DateTime())
                return "";
              else
                return dat.ToString("dd.MM.yyyyг.");
            case TipDanni.код:
              int cod;
              if (!int.TryParse(obj.ToString(), out cod))
              {
                MessageBox.Show(obj.ToString() + " не е валиднa стойност за код!", "LS_pole::Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return obj.ToString();
              }
              return cod.ToString();
            case TipDanni.целочислен:
              int i;
              if (!int.TryParse(obj.ToString(), out i))
              {
                MessageBox.Show(obj.ToString() + " не е валиднa целочислена стойност!", "LS_pole::Format", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return obj.ToString();
              }
              return i.ToString();
            default:
              return obj.ToString();
          }
        }
        //зарежда стойностите от базата данни
        public void ZarediDanni(SqlConnection conn)
        {
          // Fills the value and date arrays. Computed sources (positive piID, not nomenclature,
          // not LSPlatenOtpusk index 1) take their values from csIztochnik.Stoinost and return
          // without a database read; every other field gets its dates chosen here and its values
          // read from lichen_systav below.
          if (csIztochnik.piID > 0 && !otNomenklatura)
          {
            if (csIztochnik.klas != "LSPlatenOtpusk" || csIztochnik.poleIx != 1)
            {//ако не е плащен отпуск зареден от предишния месец
              if (clLichenSastav != null)
              {
                switch (eKarton)
                {
                  // One entry per owner history item in reverse order, so index 0 holds the last
                  // item. With Count 3, j = 0, 1, 2 take items 2, 1, 0.
                  case LKartoni.Kadri:
                    // Breaking with no owner reaches the return below, leaving the arrays as they
                    // were.
                    if (clLichenSastav.ownerKad == null)
                      break;
                    // An unsaved owner (negative kadID) returns with the arrays unchanged.
                    if (clLichenSastav.ownerKad.kadID < 0)
                      return;
                    sStoinosti = new String[clLichenSastav.ownerKad.Count];
                    dDati_promqna = new DateTime[clLichenSastav.ownerKad.Count];
                    int j = 0;
                    for (int i = clLichenSastav.ownerKad.Count - 1; i >= 0; i--)
                    {
                      dDati_promqna[j] = clLichenSastav.ownerKad[i].dataPromqna;
                      sStoinosti[j] = Format(csIztochnik.Stoinost(clLichenSastav.ownerKad, dDati_promqna[j]));
                      j++;
                    }
                    break;
                  // Dates follow the owner's schet list in its own order, each taken from otData.
                  case LKartoni.Schetovodna:
                    if (clLichenSastav.ownerKad == null || clLichenSastav.ownerKad.schet == null)
                      break;
                    if (clLichenSastav.ownerKad.kadID < 0)
                      return;
                    sStoinosti = new String[clLichenSastav.ownerKad.schet.Count];
                    dDati_promqna = new DateTime[clLichenSastav.ownerKad.schet.Count];
                    for (int i = 0; i < clLichenSastav.ownerKad.schet.Count; i++)
                    {
                      dDati_promqna[i] = clLichenSastav.ownerKad.schet[i].otData;
                      sStoinosti[i] = Format(csIztochnik.Stoinost(clLichenSastav.ownerKad, dDati_promqna[i]));
                    }
                    break;
                  // Other card kinds get one value at the owner's working month; no owner means
                  // the arrays are left untouched.
                  default:
                    if (clLichenSastav.ownerKad == null)
                      return;
                    sStoinosti = new String[1];
                    dDati_promqna = new DateTime[1];
                    dDati_promqna[0] = clLichenSastav.ownerKad.rabMesec;
                    sStoinosti[0] = Format(csIztochnik.Stoinost(clLichenSastav.ownerKad, dDati_promqna[0]));
                    break;
                }
              }
              else
              {
                // Without a collection a computed field holds one empty value; dDati_promqna is
                // not reset.
                sStoinosti = new String[1] { "" };
              }
              return;
            }
          }
          // Read path. Without a collection no dates are chosen here, so the dates already in
          // dDati_promqna (for example the single date from the owner-id constructor) are queried.
          if (clLichenSastav != null)
          {
            switch (eKarton)
            {
              case LKartoni.Kadri:
                // Same reversed ordering as the computed Kadri case, so both paths index dates
                // alike; values are filled by the query loop.
                if (clLichenSastav.ownerKad == null || clLichenSastav.ownerKad.kadID < 0)
                  break;
                sStoinosti = new String[clLichenSastav.ownerKad.Count];
                dDati_promqna = new DateTime[sStoinosti.Length];
                int j = 0;
                for (int i = clLichenSastav.ownerKad.Count - 1; i >= 0; i--)
                {
                  dDati_promqna[j] = clLichenSastav.ownerKad[i].dataPromqna;
                  j++;
                }
                break;
              case LKartoni.Schetovodna:
                if (clLichenSastav.ownerKad == null || clLichenSastav.ownerKad.schet == null || clLichenSastav.ownerKad.kadID < 0)
                  break;
                sStoinosti = new String[clLichenSastav.ownerKad.schet.Count];
                dDati_promqna = new DateTime[sStoinosti.Length];
                for (int i = 0; i < clLichenSastav.ownerKad.schet.Count; i++)
                {
                  dDati_promqna[i] = clLichenSastav.ownerKad.schet[i].otData;
                }
                break;
              // Unlike the computed path, the single date is this field's dRabMes, not the owner's
              // working month.
              default:
                sStoinosti = new String[1];
                dDati_promqna = new DateTime[1];
                dDati_promqna[0] = dRabMes;
                break;
            }
          }
          // One scalar query per date, matching owner, field id and the exact date; a missing row
          // gives an empty value.
          if (dDati_promqna != null)
          {
            for (int i = 0; i < dDati_promqna.Length; i++)
            {
              SqlCommand cmd2 = new SqlCommand("select ls_danni from lichen_systav where kad_id = " + iKad_id + " and ls_pole_id = " + iPole_id + " and ls_data_promqna = '" + dDati_promqna[i].ToString("MM-dd-yyyy") + "'");
              cmd2.Connection = conn;
              Object obj = cmd2.ExecuteScalar();
              if (obj != null)
              {
                sStoinosti[i] = Format(obj);
              }
              else
              {
                sStoinosti[i] = "";
              }
              // For the LSPlatenOtpusk index-1 source every value must be an integer: after the
              // loop the static holds the last date's number, and an empty or non-numeric value
              // becomes "0".
              if (csIztochnik.piID > 0 && csIztochnik.klas == "LSPlatenOtpusk" && csIztochnik.poleIx == 1 && !(int.TryParse(sStoinosti[i], out iPOPolagast)))
              {//ако няма данни полето става нула
                sStoinosti[i] = "0";
                iPOPolagast = 0;
              }
            }
          }
        }

        /// <summary>
        /// Saves the definition. A saved id goes to ObnoviDB; otherwise an existing row with the
        /// same code and card kind is reused and updated, so the pair is not inserted twice.
        /// ObnoviDB calls back here only when the id is below 1, so the two never call each other
        /// in a loop.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
          if (iPole_id > 0)
            return ObnoviDB(trans);
          SqlCommand cmd = new SqlCommand();

          // Without a transaction the command gets its own connection, closed in finally; with
          // one, the caller's connection is used and left open.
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
            cmd.CommandText = "select ls_pole_id from ls_poleta where ls_pole_kod = " + iKod + " and ls_pole_karton = " + (int)eKarton;
            Object found = cmd.ExecuteScalar();
            // -1 when no row has this code and card kind, which leads to the insert.
            iPole_id = found != null ? (Int32)found : -1;
            if (iPole_id > 0)
            {
              if (ObnoviDB(trans))
              {
                return true;
              }
              else
              {
                return false;
              }
            }
            // The column order must match the table's column order exactly, because the insert has
            // no column list. A source id of 0 is stored as NULL.
            // scope_identity in the same batch gives this insert's id, read back as a decimal.
            cmd.CommandText = string.Format("insert into ls_poleta values({0}, @ime, {1}, {2}, {3}, {4}); select scope_identity()",
                              iKod, (int)eTip, iFlags, (int)eKarton, iztochnik.piID > 0 ? iztochnik.piID.ToString() : "NULL");
            cmd.Parameters.AddWithValue("@ime", sIme ?? "");
            Object obj = cmd.ExecuteScalar();
            // scope_identity comes back as a decimal, so it is unboxed as decimal before narrowing
            // to int.
            if (obj != null)
              iPole_id = (int)(decimal)obj;
          }
          catch (Exception e)
          {
            MessageBox.Show(e.Message, "LS_pole::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// An unsaved field (id below 1) returns false without a query. Only the ls_poleta row is
        /// deleted; true is returned even if no row matched.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
          if (iPole_id < 1)
            return false;
          SqlCommand cmd = new SqlCommand("delete from ls_poleta where ls_pole_id = " + iPole_id);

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
            cmd.ExecuteNonQuery();
          }
          catch (Exception e)
          {
            MessageBox.Show(e.Message, "LS_pole::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Writes every column of the definition by id; a source id of 0 or less is stored as NULL,
        /// and the name goes through a parameter.
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
          if (iPole_id < 1)
            return DobaviDB(trans);
          SqlCommand cmd = new SqlCommand();
          
          if (trans == null)
            cmd.Connection = new SqlConnection(Global.strPredprConn);
          else
          {
            cmd.Transaction = trans;
            cmd.Connection = trans.Connection;
          }
          cmd.CommandText = string.Format("update ls_poleta set ls_pole_kod = {0}, ls_pole_tip = {1}, ls_pole_ime = @ime, ls_pole_flags = {2}, ls_pole_karton = {3}, pi_id = {4} where ls_pole_id = {5}",
                                          iKod, (int)eTip, iFlags, (int)eKarton, iztochnik.piID > 0 ? iztochnik.piID.ToString() : "NULL", iPole_id);
          cmd.Parameters.AddWithValue("@ime", sIme ?? "");

          try
          {
            if (cmd.Connection.State == System.Data.ConnectionState.Closed)
              cmd.Connection.Open();
            cmd.ExecuteNonQuery();
          }
          catch (Exception e)
          {
            MessageBox.Show(e.Message, "LS_pole::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
        /// Replaces this field's stored values for the working month: deletes the owner's rows
        /// dated from dRabMes to the month's last day, then inserts one row per value. If dRabMes
        /// is day 1 of a 31-day month, rows dated days 1 to 31 are removed.
        /// </summary>
        public bool ZapaziDanni(SqlTransaction Trans)
        {
          // Trans keeps the caller's argument, so later checks can tell whether this method began
          // the local transaction held in trans.
          SqlTransaction trans = Trans;
          
          DateTime endMonth = new DateTime(dRabMes.Year, dRabMes.Month, DateTime.DaysInMonth(dRabMes.Year, dRabMes.Month));
          SqlCommand cmd = new SqlCommand("delete from lichen_systav where ls_pole_id = " + iPole_id + " and kad_id = "
                                          + iKad_id + " and ls_data_promqna between '" + dRabMes.ToString("MM-dd-yyyy") + "' and '" + endMonth.ToString("MM-dd-yyyy") + "'");
          if (trans == null)
            cmd.Connection = new SqlConnection(Global.strPredprConn);
          else
            cmd.Connection = trans.Connection;

          try
          {
            if (cmd.Connection.State == System.Data.ConnectionState.Closed)
              cmd.Connection.Open();

            // A transaction is begun only when none was passed, and only then is it committed or
            // rolled back here; a passed transaction is left to the caller on both success and
            // failure.
            if (trans == null)
              trans = cmd.Connection.BeginTransaction();
            cmd.Transaction = trans;
            cmd.ExecuteNonQuery();
            // Each value is paired with the date at the same index.
            for (int i = 0; i < sStoinosti.Length; i++)
            {
              // The insert has no column list, so the value order (owner id, field id, value,
              // date) must match the table's columns.
              cmd.CommandText = string.Format("insert into lichen_systav values({0}, {1}, @danni, '{2}')",
                                              iKad_id, iPole_id, dDati_promqna[i].ToString("MM-dd-yyyy"));
              // The same command is reused for each insert, so the previous @danni must be cleared
              // before adding it again.
              cmd.Parameters.Clear();
              cmd.Parameters.AddWithValue("@danni", sStoinosti[i] ?? "");
              cmd.ExecuteNonQuery();
            }
            if (Trans == null)
              trans.Commit();
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "LichenSastav::ZapaziDanni", MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (trans != null && Trans == null)
            {
              try
              {
                trans.Rollback();
              }
              catch (Exception) { }
            }
            return false;
          }
          finally
          {
            if (Trans == null)
              cmd.Connection.Close();
          }
          return true;
        }

        /// <summary>
        /// Upserts the single value at index ix on its own connection without a transaction; for a
        /// multi-column nomenclature field it then writes the matching values into the sibling
        /// fields. The main upsert stays saved even if the propagation fails and false is returned.
        /// </summary>
        public bool ZapaziDanni(int ix)
        {
            //проверява дали има запис в базата данни
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            try
            {
                conn.Open();
                // One batch chooses update or insert by checking for an existing row with the same
                // owner, field and date.
                cmd.CommandText = string.Format("if( exists(select ls_danni from lichen_systav where kad_id = {0} and ls_pole_id = {1} and ls_data_promqna = '{2}')) update lichen_systav set ls_danni = @danni where kad_id = {0} and ls_pole_id = {1} and ls_data_promqna = '{2}' else insert into lichen_systav values({0}, {1}, @danni, '{2}')",
                                            iKad_id, iPole_id, dDati_promqna[ix].ToString("MM-dd-yyyy"));
                cmd.Parameters.AddWithValue("@danni", sStoinosti[ix] ?? "");
                cmd.ExecuteNonQuery();
                //ако полето е от секция номенклатури и секцията има повече от една поле се променя стойността на всички
                if (otNomenklatura && csIztochnik.nomenklatura.danni.Count > 1)
                {
                  //търсене иднекс на код-текст
                  cmd.CommandText = string.Format("select lsns_stoinost, lsnd_id from lsn_stoinost where lsns_red in (select lsns_red from lsn_stoinost where lsns_stoinost = @danni and lsn_id = {0}) and lsn_id = {0} and lsnd_id <> {1}",
                                                  csIztochnik.nomenklatura.nomID, csIztochnik.poleIx);
                  SqlDataReader reader = cmd.ExecuteReader();
                  Dictionary<int,string> d = new Dictionary<int,string>();
                  while (reader.Read())
                  {
                    d.Add((int)reader[1],reader[0].ToString());
                  }
                  reader.Close();
                  //търсене кодове на полета
                  cmd.CommandText = string.Format("select ls_pole_id, pi_index from ls_poleta inner join pole_iztochnik on ls_poleta.pi_id = pole_iztochnik.pi_id where pi_klas = 'LSNomenklatura' and pi_klas_id = {0} and pi_index <> {1}", 
                                                  csIztochnik.nomenklatura.nomID, csIztochnik.poleIx);
                  reader = cmd.ExecuteReader();
                  List<string> cmds = new List<string>();
                  List<string> vals = new List<string>();
                  while (reader.Read())
                  {
                    // The pi_index is used as the lsnd_id key into d, so each sibling receives the
                    // value from its own column; an empty saved value clears the siblings. A
                    // missing key throws and is caught below.
                    vals.Add(sStoinosti[ix] == "" ? "" : d[(int)reader[1]]);
                    cmds.Add(string.Format("if( exists(select ls_danni from lichen_systav where kad_id = {0} and ls_pole_id = {1} and ls_data_promqna = '{2}')) update lichen_systav set ls_danni = @danni where kad_id = {0} and ls_pole_id = {1} and ls_data_promqna = '{2}' else insert into lichen_systav values({0}, {1}, @danni, '{2}')",
                                            iKad_id, (int)reader[0], dDati_promqna[ix].ToString("MM-dd-yyyy")));
                  }
                  // Statements are collected first and run only after the reader is closed,
                  // because the command's connection cannot execute while a reader is open.
                  reader.Close();
                  for (int n = 0; n < cmds.Count; n++)
                  {
                    cmd.CommandText = cmds[n];
                    // Reuses the @danni parameter added for the first upsert, changing only its
                    // value.
                    cmd.Parameters["@danni"].Value = vals[n] ?? "";
                    cmd.ExecuteNonQuery();
                  }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "LichenSastav::ZapaziDanni(ix)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
            return true;
          }

        /// <summary>
        /// Builds next month's copy of an LSPlatenOtpusk index-1 field; any other field returns
        /// null. The copy starts from the default constructor, so it has one date (next month) and
        /// one value. December applies the year-rollover rules; other months carry the last value
        /// forward.
        /// </summary>
        public LS_pole KopiraiPOSlMesec(int[] kodoveOstatak, int kodPolagaemNG)
        {
          if (csIztochnik.klas != "LSPlatenOtpusk" || csIztochnik.poleIx != 1)
            return null;
          if (dRabMes.Month == 12)
          {
            LS_pole POS = new LS_pole();
            POS.iKad_id = this.iKad_id;
            POS.iPole_id = this.iPole_id;
            POS.kod = this.iKod;
            POS.eKarton = this.eKarton;
            POS.dRabMes = dRabMes.AddMonths(1);
            POS.dDati_promqna[0] = POS.dRabMes;
            // If the source year is after the working year, the current value carries over
            // unchanged.
            if (csIztochnik.poGodina > dRabMes.Year)
              POS.sStoinosti[0] = sStoinosti[0];
            else
            {
              // Same year: the current value must parse as an integer, the new value comes from
              // plOtpDni of month 12 in stariSumi when positive, else from the field at
              // kodoveOstatak[0], and the old value is passed to the kodPolagaemNG field with
              // index 0.
              if (csIztochnik.poGodina == dRabMes.Year)
              {
                int stoinost = int.Parse(this.sStoinosti[0]);
                if (clLichenSastav.ownerKad.stariSumi[dRabMes.Year][12].plOtpDni >0 )
                  POS.sStoinosti[0] = "" + clLichenSastav.ownerKad.stariSumi[dRabMes.Year][12].plOtpDni;
                else
                  POS.sStoinosti[0] = clLichenSastav[kodoveOstatak[0], LKartoni.PlatenOtpusk].sStoinosti[0];
                if (kodPolagaemNG > 0)
                  clLichenSastav[kodPolagaemNG, LKartoni.PlatenOtpusk].setStoinost(stoinost, 0);
              }
              else
              {
                // Earlier year: razlika counts years back and indexes kodoveOstatak, which
                // KodoveLSPO fills for 0 to 3 years. Source three years back gives razlika 3; four
                // or more leaves the copy's value empty.
                int razlika = dRabMes.Year - csIztochnik.poGodina;
                if (razlika <= 3)
                  POS.sStoinosti[0] = clLichenSastav[kodoveOstatak[razlika], LKartoni.PlatenOtpusk].sStoinosti[0];
              }
            }
            // Only the December copy shares this field's source object; the other branch keeps the
            // empty source from the default constructor.
            POS.csIztochnik = this.csIztochnik;
            return POS;
          }
          else
          {
            LS_pole POS = new LS_pole();
            POS.iPole_id = this.iPole_id;
            POS.iKad_id = this.iKad_id;
            POS.iKod = this.iKod;
            POS.eKarton = this.eKarton;
            POS.dRabMes = dRabMes.AddMonths(1);
            POS.dDati_promqna[0] = POS.dRabMes;
            // The last value is carried forward; with three values, index 2 is copied.
            POS.sStoinosti[0] = this.sStoinosti[this.sStoinosti.Length - 1];
            return POS;
          }
        }

        /// <summary>
        /// Returns the code of the PlatenOtpusk-card field whose source is for year godina with
        /// index 1; ExecuteScalar takes the first row's first column, and no row or an error gives
        /// 0.
        /// </summary>
        public static int KodPolagaemPO(int godina)
        {
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          SqlCommand cmd = new SqlCommand();
          cmd.Connection = conn;
          cmd.CommandText = string.Format("select ls_pole_kod from ls_poleta ls inner join pole_iztochnik pi on ls.pi_id = pi.pi_id where pi_pogodina = {0} and ls_pole_karton = {1} and pi_index = 1", godina, (int)LKartoni.PlatenOtpusk);
          try
          {
            conn.Open();
            Object obj = cmd.ExecuteScalar();
            if (obj == null)
              return 0;
            else 
              return (int)obj;
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "LS_pole::KodPolagaemPO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 0;
          }
          finally
          {
            conn.Close();
          }
        }


        /// <summary>
        /// Reads the value stored for owner kad_id on exactly the date mesec in the year-godina,
        /// index-1 PlatenOtpusk field; no row or an empty value gives 0, and a non-integer value
        /// throws, is caught and also gives 0.
        /// </summary>
        public static int PolagaemPO (long kad_id, int godina, DateTime mesec)
        {
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          SqlCommand cmd = new SqlCommand();
          cmd.Connection = conn;
          cmd.CommandText = string.Format("select ls_danni from lichen_systav where ls_data_promqna = '{0}' and ls_pole_id in (select ls_pole_id from ls_poleta ls inner join pole_iztochnik pi on ls.pi_id = pi.pi_id where pi_pogodina = {1} and ls_pole_karton = {2} and pi_index = {3}) and kad_id = {4}", 
                  mesec.ToString("MM-dd-yyyy"), godina, (int)LKartoni.PlatenOtpusk,1, kad_id);
          try
          {
            conn.Open();
            Object obj = cmd.ExecuteScalar();
            if (obj == null || obj.ToString() == "")
              return 0;
            else
              return int.Parse(obj.ToString());
          }
          catch(Exception ex)
          {
            MessageBox.Show(ex.Message, "LS_pole::PolagaemPO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return 0;
          }
          finally
          {
            conn.Close();
          }
        }

        /// <summary>
        /// Fills two four-slot arrays indexed by years back from tekGodina: index-1 sources go to
        /// kodovePolagaem, the others (index 5) to kodoveOstatak. For tekGodina Y a row for year
        /// Y-2 with index 5 lands in kodoveOstatak[2]. Slots without a row stay 0, and after an
        /// error the partly filled arrays are still returned.
        /// </summary>
        public static void KodoveLSPO(int tekGodina, out int[] kodovePolagaem, out int[] kodoveOstatak)
        {
          kodovePolagaem = new int[4];
          kodoveOstatak = new int[4];
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          SqlCommand cmd = new SqlCommand();
          cmd.Connection = conn;
          cmd.CommandText = string.Format("select pi_pogodina, ls_pole_kod, pi_index from ls_poleta ls inner join pole_iztochnik pi on ls.pi_id = pi.pi_id where pi_pogodina between {0} and {1} and ls_pole_karton = {2} and (pi_index = 1 or pi_index = 5)",
                                          tekGodina - 3, tekGodina, (int)LKartoni.PlatenOtpusk);
          try
          {
            conn.Open();
            SqlDataReader reader = cmd.ExecuteReader();
            while (reader.Read())
            {
              int ix = tekGodina  - (int)reader[0];
              if ((int)reader[2] == 1)
                kodovePolagaem[ix] = (int)reader[1];
              else
                kodoveOstatak[ix] = (int)reader[1];
            }
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "LS_pole::KodoveLSPO", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            conn.Close();
          }
        }

        /// <summary>
        /// Same "&lt;code&gt; name" form as the query in the ImeGrupa attribute.
        /// </summary>
        public override String ToString()
        {
          return "<" + this.iKod.ToString() + "> " + this.sIme;
        }

        /// <summary>
        /// Equality uses code and card kind, not the database id; GetHashCode below uses the id.
        /// </summary>
        public override bool Equals(Object obj)
        { 
          return (obj != null && obj is LS_pole && iKod == ((LS_pole)obj).iKod && eKarton == ((LS_pole)obj).eKarton); 
        }

        public override int GetHashCode()
        {
          return iPole_id.GetHashCode();
        }

        /// <summary>
        /// Counts the code across all card kinds; on a query error it returns true, so callers
        /// treat the code as taken.
        /// </summary>
        public static bool SastestvuvaKod(int kod)
        {
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          SqlCommand cmd = new SqlCommand("select count(ls_pole_kod) from ls_poleta where ls_pole_kod = " + kod, conn);
          try
          {
            conn.Open();
            if ((int.Parse(cmd.ExecuteScalar().ToString())) > 0)
              return true;
            else
              return false;
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "LS_pole::SastestvuvaKod",MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
          }
          finally
          {
            conn.Close();
          }
        }

        /// <summary>
        /// Marks the field hidden for the given month; an unsaved field is skipped, and an insert
        /// error is only shown as a message.
        /// </summary>
        public void Skrii_RM(DateTime rabMesec)
        {
          if (iPole_id < 1)
            return;
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          SqlCommand cmd = new SqlCommand("insert into ls_skritipoleta values(" + iPole_id + ", '" + rabMesec.ToString("MM-dd-yyyy") + "')", conn);
          try
          {
            conn.Open();
            cmd.ExecuteNonQuery();
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "LS_pole::Skrii_RM", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            conn.Close();
          }
        }
        /// <summary>
        /// True when a hidden-field row exists for this field on exactly that month's date.
        /// </summary>
        public bool Skrito_RM(DateTime rabMesec)
        {
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          SqlCommand cmd = new SqlCommand("select ls_pole_id from ls_skritipoleta where ls_pole_id = " + iPole_id + 
                                          " and lss_rab_mesec = '" + 
                                          rabMesec.ToString("MM-dd-yyyy") + "'", conn);
          try
          {
            conn.Open();
            if (cmd.ExecuteScalar() == null)
              return false;
            else
              return true;
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "LS_pole::Skrito_RM", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
          }
          finally
          {
            conn.Close();
          }
        }
        /// <summary>
        /// Removes the hidden-field row for the month; an unsaved field is skipped and a missing
        /// row is not an error.
        /// </summary>
        public void Pokaji_RM(DateTime rabMesec)
        {
          if (iPole_id < 1)
            return;
          SqlConnection conn = new SqlConnection(Global.strPredprConn);
          SqlCommand cmd = new SqlCommand("delete from ls_skritipoleta where ls_pole_id = " + iPole_id + 
                                          " and lss_rab_mesec = '" + rabMesec.ToString("MM-dd-yyyy") + "'", conn);
          try
          {
            conn.Open();
            cmd.ExecuteNonQuery();
          }
          catch (Exception ex)
          {
            MessageBox.Show(ex.Message, "LS_pole::Pokaji_RM", MessageBoxButtons.OK, MessageBoxIcon.Error);
          }
          finally
          {
            conn.Close();
          }
        }
    }
}
