/*
 * Loads, classifies, computes and saves items stored as rows of the pera table, and picks the
 * subclass that handles each TIP_PERO value. An instance gets its data in one of four ways: a
 * constructor or ZarediDanniShablon reads one row, explicit values are passed in, or InitNachUdr
 * caches every row in two static dictionaries split on pero_fl_nach. After the type is known,
 * ZadaiFlagove sets the remaining booleans and nivo from it, and for some types from the working
 * month's year. Once ZarediSchetovodna attaches a Schetovodna, sumaPero and dniPero compute
 * through the virtual SmetniSuma and are cached until bSmetnataSuma is cleared again, for example
 * by the dialog's OK button. DobaviDB, ObnoviDB and the delete methods use the caller's
 * transaction and connection when one is given, and otherwise open and close their own; errors are
 * caught and shown in a MessageBox instead of being thrown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Описва едно начисляване/удържане.
    /// Всеки клас, описващ специфично начисляване/удръжка трябва да наследи този клас.
    /// </summary>
    #region Pero

    [Serializable]
    public class Pero : OperaciiDB, IZaPoleta, IDisposable
    {
        #region Entity

        /// <summary>
        /// Row key with three meanings used by the methods below: 0 means not yet saved (ObnoviDB
        /// turns into an insert), -1 means a failed load (ObnoviDB refuses), and a positive value
        /// is a stored row that DobaviDB updates instead of inserting.
        /// </summary>
        protected int iPero_id;
        protected String sImePero;
        protected Boolean bNach;
        /// <summary>
        /// Besides being saved as pero_fl_sum, this decides the marker in pokajiDanni and
        /// pokajiSuma: a space when true, "~" when false.
        /// </summary>
        protected Boolean bSumira;
        protected Boolean bPoluchava;
        protected Boolean bOblagaema;
        protected Boolean bNamalqvaOblS;
        protected Boolean bGen99;
        /// <summary>
        /// The database constructors and ZarediDanniShablon do not read pero_flag, so after those
        /// loads this stays 0 unless it is set. It is copied by KopiraiFlagove and written by
        /// DobaviDB and ObnoviDB.
        /// </summary>
        protected int iFlag;
        /// <summary>
        /// Set only by ZadaiFlagove, KopiraiFlagove and the nivo setter; the values ZadaiFlagove
        /// assigns are 0 to 5, and 5 comes from its local OPEN_4_BF.
        /// </summary>
        protected int iNivo;
        /// <summary>
        /// Cached result of SmetniSuma, valid only while bSmetnataSuma is true; the setter writes
        /// it without changing that flag.
        /// </summary>
        protected decimal fSumaPero;
        protected int iDniPero;
        protected TIP_PERO enTipPero;
        protected int iKodPero;

        /// <summary>
        /// Cache switch for fSumaPero and iDniPero. While false, every read of sumaPero, dniPero or
        /// pokajiSuma calls SmetniSuma again. The OK button sets it back to false, and the
        /// ZarediSchetovodna overloads without a connection set it to true when the sums are
        /// closed.
        /// </summary>
        protected Boolean bSmetnataSuma;
        /// <summary>
        /// ZadaiFlagove sets this to true and clears it only for the two correction types; nothing
        /// else in this class reads it.
        /// </summary>
        protected Boolean bPromqnaMesec;

        /// <summary>
        /// Both dictionaries stay null until InitNachUdr runs. That method keys them by kodPero, so
        /// codes must be unique within each side.
        /// </summary>
        static public Dictionary<int, Pero> nachisleniq;
        static public Dictionary<int, Pero> udrajki;

        /// <summary>
        /// Dialog form created by InitDialog; it is not serialized, so after deserialization it is
        /// null until the next PokajiDialog.
        /// </summary>
        [NonSerialized]
        protected FrmDanniPero form;

        /// <summary>
        /// Short display labels for each VidOsD value, filled once by the static constructor with
        /// ten entries. The dictionary is public and can be changed.
        /// </summary>
        static public Dictionary<VidOsD, string> lstOsD;

        #endregion

        #region Static Constructor

        /// <summary>
        /// Runs once before the first use of Pero; Add throws on a repeated key, so each VidOsD
        /// value may appear only once here.
        /// </summary>
        static Pero()
        {
            lstOsD = new Dictionary<VidOsD, string>();
            lstOsD.Add(VidOsD.FRZ, "ФРЗ");
            lstOsD.Add(VidOsD.Bolnichni, "СО Болнични");
            lstOsD.Add(VidOsD.SocialniR, "Соц. разходи");
            lstOsD.Add(VidOsD.chl222, "Чл. 222/1");
            lstOsD.Add(VidOsD.FRZ_Soc, "ФРЗ+Соц. р-ди");
            lstOsD.Add(VidOsD.OblagS, "Здравно осиг.");
            lstOsD.Add(VidOsD.Obezsteteniq, "ЗО Болнични");
            lstOsD.Add(VidOsD.Neplaten, "ЗО Непл.");
            lstOsD.Add(VidOsD.NeplatenLichno, "ЗО Непл. ЛО");
            lstOsD.Add(VidOsD.ZO_Soc, "ЗО+Соц. р-ди");
        }

        #endregion
        #region Svoistva

        /// <summary>
        /// These wrappers read straight from form, so they throw NullReferenceException until
        /// InitDialog has created it. After PokajiDialog returns they point into the disposed form.
        /// </summary>
        protected TextBox textBox1 { get { return form.textBox1; } }
        protected TextBox textBox2 { get { return form.textBox2; } }
        protected TextBox textBox3 { get { return form.textBox3; } }
        protected TextBox textBox4 { get { return form.textBox4; } }
        protected TextBox textBox5 { get { return form.textBox5; } }
        protected TextBox textBox6 { get { return form.textBox6; } }
        protected Button bZatvori { get { return form.bZatvori; } }
        protected Button bOK { get { return form.bOK; } }
        protected Label label1 { get { return form.label1; } }
        protected Label label2 { get { return form.label2; } }
        protected Label label3 { get { return form.label3; } }
        protected Label label4 { get { return form.label4; } }
        protected Label label5 { get { return form.label5; } }
        protected Label label6 { get { return form.label6; } }
        protected Label label7 { get { return form.label7; } }
        protected Label label8 { get { return form.label8; } }
        protected Label label9 { get { return form.label9; } }
        protected Label label10 { get { return form.label10; } }
        protected Label label11 { get { return form.label11; } }
        protected Label label12 { get { return form.label12; } }
        protected ComboBox comboBox1 { get { return form.comboBox1; } }
        protected ComboBox comboBox2 { get { return form.comboBox2; } }
        protected CheckBox checkBox1 { get { return form.checkBox1; } }
        protected CheckBox checkBox2 { get { return form.checkBox2; } }
        protected RadioButton radioButton1 { get { return form.radioButton1; } }
        protected RadioButton radioButton2 { get { return form.radioButton2; } }
        protected Button button1 { get { return form.button1; } }
        protected Button button2 { get { return form.button2; } }
        protected CheckBox ckbDeklNoi { get { return form.ckbDeklNoi; } }
        
        protected Label lBIC { get { return form.lBIC; } }
        protected TextBox eBIC { get { return form.eBIC; } }
        protected Label lIBAN { get { return form.lIBAN; } }
        protected TextBox eIBAN { get { return form.eIBAN; } }

        /// <summary>
        /// Идентификационен номер на текущото перо
        /// </summary>
        public int peroId
        {
            get { return iPero_id; }
            set { iPero_id = value; }
        }

        public int kodPero
        {
            get { return iKodPero; }
            set { iKodPero = value; }
        }

        public virtual String imePero
        {
            get { return sImePero; }
            set { sImePero = value; }
        }

        public TIP_PERO tipPero
        {
            get { return enTipPero; }
            set { enTipPero = value; }
        }

        public int flag
        {
            get { return iFlag; }
            set { iFlag = value; }
        }

        public int nivo
        {
            get { return iNivo; }
            set { iNivo = value; }
        }

        /// <summary>
        /// Начисление или удръжка
        /// </summary>
        public Boolean nachislenie
        {
            // True for an accrual row, read from pero_fl_nach == 1 and saved back as 1 or 0.
            get { return bNach; }
            set { bNach = value; }
        }

        /// <summary>
        /// Сумира се при изграждане на ведомостта 
        /// </summary>
        public Boolean sumira
        {
            get { return bSumira; }
            set { bSumira = value; }
        }

        /// <summary>
        /// This and the next three read-only flags are set only by ZadaiFlagove or KopiraiFlagove,
        /// never by a database load.
        /// </summary>
        public Boolean poluchava
        {
            get { return bPoluchava; }
        }

        /// <summary>
        /// Сумата е облагаема
        /// </summary>
        public Boolean oblagaema
        {
            get { return bOblagaema; }
        }

        public Boolean gen99
        {
            get { return bGen99; }
        }

        public Boolean namalqvaOblS
        {
            get { return bNamalqvaOblS; }
        }

        /// <summary>
        /// Пълно име на перо. Включва първо код, след това вид и накрая име
        /// </summary>
        public String palnoIme
        {
            // Code and numeric type are right-aligned in three characters; e.g. code 5, type 10
            // and name "A" give "  5.  10. A".
            get { return String.Format("{0,3}. {1,3}. {2}", iKodPero, (int)enTipPero, sImePero); }
        }

        #endregion

        #region Svoistva s Schetovodna

        /// <summary>
        /// Not serialized, so a deserialized instance has no Schetovodna, and sumaPero and dniPero
        /// throw until ZarediSchetovodna is called again.
        /// </summary>
        [NonSerialized]
        protected Schetovodna csSchet;

        public Schetovodna schetovodna
        {
            get { return csSchet; }
            set { csSchet = value; }
        }

        /// <summary>
        /// Setting this to true without setting sumaPero makes the getters return whatever
        /// fSumaPero currently holds.
        /// </summary>
        public Boolean smetnataSuma
        {
            get { return bSmetnataSuma; }
            set { bSmetnataSuma = value; }
        }


        public decimal sumaPero
        {
            get
            {
                // When csSchet.palenMesec is true, absence and correction types report zero
                // without computing. csSchet must not be null here, or the read throws
                // NullReferenceException.
                if (csSchet.palenMesec && ( IsOtsastvie() || IsKorekciq() ) )
                    return 0.0M;

                Boolean prikScht = csSchet.prikliucheniSumi;
                // Computes only on a cache miss. SmetniSuma is expected to set bSmetnataSuma, so
                // repeated reads reuse fSumaPero.
                if (!bSmetnataSuma)
                {
                    fSumaPero = SmetniSuma();
                }
                return fSumaPero;
            }

            // The setter does not touch bSmetnataSuma, so a value set while that flag is false is
            // overwritten by the next read.
            set { fSumaPero = value; }
        }

        public decimal zakraglenaSumaPero
        {
            // Rounds to cents with halves away from zero: 12.345 becomes 12.35 and -12.345 becomes
            // -12.35, instead of banker's rounding to 12.34.
            get { return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero); }
        }

        public virtual int dniPero
        {
            get
            {
                // Only absence types are zeroed here when palenMesec is true; correction types
                // still go through the normal path, unlike in sumaPero.
                if (csSchet.palenMesec && IsOtsastvie())
                    return 0;

                // The day count is produced by SmetniSuma as a side effect, so it is the sum
                // computation that refreshes iDniPero.
                if (!bSmetnataSuma)
                {
                    fSumaPero = SmetniSuma();
                }
                return iDniPero;
            }
            set { iDniPero = value; }
        }
        public virtual string danni
        {
            // Empty in this class; this is a virtual extra text for the item.
            get { return ""; }
        }
        #endregion
        #region Methods

        /// <summary>
        /// Loads one row by pero_id through its own connection, with csSchet left null. That means
        /// ZadaiFlagove takes the year-dependent flags from Global.rabMesec. If no row matches, the
        /// object keeps all defaults, including iPero_id 0.
        /// </summary>
        public Pero (Int32 id)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select * from pera where pero_id = " + id.ToString(), conn);

            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows) return;

                iPero_id = id;
                dr.Read();
                sImePero = dr.GetString(dr.GetOrdinal("pero_ime"));
                enTipPero = (TIP_PERO)dr.GetInt32(dr.GetOrdinal("pero_tip"));
                // Flags are derived before pero_fl_nach is read, so the bNach read on the next
                // lines overrides anything ZadaiFlagove set. For t93 this means a stored accrual
                // flag of 1 stays true here, whereas ZarediDanniShablon keeps it false.
                ZadaiFlagove();
                iKodPero = dr.GetInt32(dr.GetOrdinal("pero_kod"));
                bNach = (dr.GetByte(dr.GetOrdinal("pero_fl_nach")) == 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Marks the failed load so ObnoviDB refuses to write this object.
                iPero_id = -1;
            }
            finally { conn.Close(); }
        }

        public Pero (Int32 id, Schetovodna schet)
        {
            // csSchet is assigned before the query so that ZadaiFlagove reads the year from this
            // Schetovodna and not from Global. It also lets the correction types reach their
            // korPero copy instead of returning early.
            csSchet = schet;
            
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select * from pera where pero_id = " + id.ToString(), conn);

            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows) return;

                iPero_id = id;
                dr.Read();
                sImePero = dr.GetString(dr.GetOrdinal("pero_ime"));
                enTipPero = (TIP_PERO)dr.GetInt32(dr.GetOrdinal("pero_tip"));
                ZadaiFlagove();
                iKodPero = dr.GetInt32(dr.GetOrdinal("pero_kod"));
                bNach = (dr.GetByte(dr.GetOrdinal("pero_fl_nach")) == 1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iPero_id = -1;
            }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Finds the row by code and accrual flag instead of by id. If several rows match, only the
        /// first returned is read.
        /// </summary>
        public Pero(int kod, Boolean nach)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select * from pera where pero_kod = " + kod.ToString() + 
                                            " and pero_fl_nach = " + (nach ? 1 : 0).ToString(), conn);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows) return;

                // Code and flag come from the arguments, not from the row; they match it because
                // the query filtered on them.
                iKodPero = kod;
                bNach = nach;

                dr.Read();
                iPero_id = dr.GetInt32(dr.GetOrdinal("pero_id"));
                sImePero = dr.GetString(dr.GetOrdinal("pero_ime"));
                enTipPero = (TIP_PERO)dr.GetInt32(dr.GetOrdinal("pero_tip"));
                // Unlike the id constructors, ZadaiFlagove runs after bNach is set, so a type
                // whose case clears bNach (t93) keeps it cleared.
                ZadaiFlagove();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iPero_id = -1;
            }
            finally { conn.Close(); }
        }

        /// <summary>
        /// Builds an item from values without touching the database. csSchet is null, so correction
        /// types return early from ZadaiFlagove and the year checks use Global.rabMesec.
        /// </summary>
        public Pero(String Ime, TIP_PERO Tip, int Kod, Boolean nach, int fl)
        {
            sImePero = Ime;
            enTipPero = Tip;
            iKodPero = Kod;
            bNach = nach;
            ZadaiFlagove();
            // Assigned after ZadaiFlagove; KopiraiFlagove could have changed iFlag, and this line
            // overwrites it with fl.
            iFlag = fl;
        }

        /// <summary>
        /// Leaves every field at its default, with iPero_id 0 and the type equal to the enum's zero
        /// value; ClasPoTip uses this as its fallback.
        /// </summary>
        public Pero()
        {
        }

        /// <summary>
        /// Търси се безусловно (за всеки месец) зададено перо от даден тип.
        /// </summary>
        /// <param name="tip">Вид перо</param>
        /// <returns>Перо ИД</returns>
        public static Int32 PeroIDPoTip(TIP_PERO tip) 
        {
            // Returns the pero_id of a row with the given type, or 0 when there is none or on
            // error. Without ORDER BY, the row chosen when several share the type is up to the
            // server.
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select pero_id from pera where pero_tip = " + ((int)tip).ToString();
            try
            {
                conn.Open();
                object o = cmd.ExecuteScalar();
                if (o == null) return 0;

                // The scalar is parsed from its text; a non-numeric result would throw
                // FormatException, which the catch turns into a message and 0.
                return Int32.Parse(o.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::PeroIDPoTip", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return 0;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Създава Перо от тип tip
        /// </summary>
        /// <param name="tip">Вид перо</param>
        /// <param name="pero_id"></param>
        /// <returns></returns>
        public static Pero ClasPoTip(TIP_PERO tip, Int32 pero_id)
        {
            // Type values with no case below, such as t81 and t82, leave this plain Pero, which
            // then computes zero sums.
            Pero pero = new Pero();

            switch (tip)
            {
                case TIP_PERO.t01_OZ1_TYPE: pero = new Tip01(); break;
                case TIP_PERO.t02_OZ2_TYPE: pero = new Tip02(); break;
                case TIP_PERO.t03_CLAS_TYPE: pero = new Tip03(); break;
                case TIP_PERO.t04_OBLOTR_TYPE: pero = new Tip04(); break;
                case TIP_PERO.t05_IZVTRUD_TYPE: pero = new Tip05(); break;
                case TIP_PERO.t06_TIP6_TYPE: pero = new Tip06(); break;
                case TIP_PERO.t07_TIP7_TYPE: pero = new Tip07(); break;
                case TIP_PERO.t08_DMC_TYPE: pero = new Tip08(); break;
                case TIP_PERO.t09_TIP9_TYPE: pero = new Tip09(); break;
                case TIP_PERO.t10_ZAR_TYPE: pero = new Tip10(); break;
                case TIP_PERO.t11_REDOTP_TYPE: pero = new Tip11(); break;
                case TIP_PERO.t12_CC19_TYPE: pero = new Tip12(); break;
                case TIP_PERO.t13_NIPO_TYPE: pero = new Tip13(); break;
                case TIP_PERO.t114_NPOL_TYPE: pero = new Tip114(); break;
                case TIP_PERO.t115_NPOLTS_TYPE: pero = new Tip115(); break;
                case TIP_PERO.t16_COMPRO_TYPE: pero = new Tip16(); break;
                case TIP_PERO.t116_NPOR_TYPE: pero = new Tip116(); break;
                case TIP_PERO.t117_NPORTS_TYPE: pero = new Tip117(); break;
                case TIP_PERO.t18_PREMIA_TYPE: pero = new Tip18(); break;
                case TIP_PERO.t19_TIP19_TYPE: pero = new Tip19(); break;
                case TIP_PERO.t20_BOLN_TYPE: pero = new Tip20(); break;
                case TIP_PERO.t21_TZ_TYPE: pero = new Tip21(); break;
                case TIP_PERO.t22_GLD23G_TYPE: pero = new Tip22(); break;
                case TIP_PERO.t23_BREMIR_TYPE: pero = new Tip23(); break;
                case TIP_PERO.t24_GLD2G_TYPE: pero = new Tip24(); break;
                case TIP_PERO.t25_BOLNR_TYPE: pero = new Tip25(); break;
                case TIP_PERO.t26_BOLN26_TYPE: pero = new Tip26(); break;
                case TIP_PERO.t27_BOLN27_TYPE: pero = new Tip27(); break;
                case TIP_PERO.t28_ABSINFO_TYPE: pero = new Tip28(); break;
                case TIP_PERO.t30_TIP30_TYPE: pero = new Tip30(); break;
                case TIP_PERO.t31_TIP31_TYPE: pero = new Tip31(); break;
                case TIP_PERO.t32_TIP32_TYPE: pero = new Tip32(); break;
                case TIP_PERO.t33_TIP33_TYPE: pero = new Tip33(); break;
                case TIP_PERO.t34_DETNADB_TYPE: pero = new Tip34(); break;
                case TIP_PERO.t35_DECAINV_TYPE: pero = new Tip35(); break;
                case TIP_PERO.t36_ZARCHAS_TYPE: pero = new Tip36(); break;
                case TIP_PERO.t37_ZARDNI_TYPE: pero = new Tip37(); break;
                case TIP_PERO.t38_KOROZ_TYPE: pero = new Tip38(); break;
                case TIP_PERO.t39_C222A1_TYPE: pero = new Tip39(); break;
                case TIP_PERO.t40_DOD_TYPE: pero = new Tip40(); break;
                case TIP_PERO.t41_DODI_TYPE: pero = new Tip41(); break;
                case TIP_PERO.t42_AVANS_TYPE: pero = new Tip42(); break;
                case TIP_PERO.t43_AVANSDOM_TYPE: pero = new Tip43(); break;
                case TIP_PERO.t44_NUDR_TYPE: pero = new Tip44(); break;
                case TIP_PERO.t45_UDRIBAN_TYPE: pero = new Tip45(); break;
                case TIP_PERO.t46_TIP46_TYPE: pero = new Tip46(); break;
                case TIP_PERO.t47_ZO_TYPE: pero = new Tip47(); break;
                case TIP_PERO.t48_ADOD_TYPE: pero = new Tip48(); break;
                case TIP_PERO.t49_BEZKP_TYPE: pero = new Tip49(); break;
                case TIP_PERO.t51_NT51_TYPE: pero = new Tip51(); break;
                case TIP_PERO.t52_NT52_TYPE: pero = new Tip52(); break;
                case TIP_PERO.t53_NT53_TYPE: pero = new Tip53(); break;
                case TIP_PERO.t54_NT54_TYPE: pero = new Tip54(); break;
                case TIP_PERO.t55_PZ_TYPE: pero = new Tip55(); break;
                case TIP_PERO.t60_PROFS_TYPE: pero = new Tip60(); break;
                case TIP_PERO.t64_LO_TYPE: pero = new Tip64(); break;
                case TIP_PERO.t70_NOFOOD_TYPE: pero = new Tip70(); break;
                case TIP_PERO.t71_TIP71_TYPE: pero = new Tip71(); break;
                case TIP_PERO.t72_CBKO_TYPE: pero = new Tip72(); break;
                case TIP_PERO.t73_VAUCHER_DEN: pero = new Tip73(); break;
                case TIP_PERO.t90_VAUCHER_TYPE: pero = new Tip90(); break;
                case TIP_PERO.t93_OsVn_NCC19: pero = new Tip93(); break;
                case TIP_PERO.t96_OsD_TYPE: pero = new Tip96(); break;
                case TIP_PERO.t97_OsVn_TYPE: pero = new Tip97(); break;
                case TIP_PERO.t98_CORRECT_TYPE: pero = new Tip98(); break;
                case TIP_PERO.t99_CORDOP_TYPE: pero = new Tip99(); break;
            }

            // Only a positive id is loaded, through the virtual ZarediDanniShablon with template
            // 0, so a subclass override runs on the new object. For 0 or a negative id the caller
            // gets an empty object of the right class.
            if (pero_id > 0) pero.ZarediDanniShablon(pero_id, 0);

            return pero;
        }

        /// <summary>
        /// Създава Перо от тип tip
        /// </summary>
        /// <param name="tip">Вид перо</param>
        /// <param name="pero_id"></param>
        /// <param name="conn">Връзка за сметките на базата данни</param>
        /// <returns></returns>
        public static Pero ClasPoTip(TIP_PERO tip, Int32 pero_id, SqlConnection conn)
        {
            // Without a connection this falls back to the version that opens its own.
            if (conn == null) return ClasPoTip(tip, pero_id);

            Pero pero = new Pero();
            
            switch (tip)
            {
                case TIP_PERO.t01_OZ1_TYPE: pero = new Tip01(); break;
                case TIP_PERO.t02_OZ2_TYPE: pero = new Tip02(); break;
                case TIP_PERO.t03_CLAS_TYPE: pero = new Tip03(); break;
                case TIP_PERO.t04_OBLOTR_TYPE: pero = new Tip04(); break;
                case TIP_PERO.t05_IZVTRUD_TYPE: pero = new Tip05(); break;
                case TIP_PERO.t06_TIP6_TYPE: pero = new Tip06(); break;
                case TIP_PERO.t07_TIP7_TYPE: pero = new Tip07(); break;
                case TIP_PERO.t08_DMC_TYPE: pero = new Tip08(); break;
                case TIP_PERO.t09_TIP9_TYPE: pero = new Tip09(); break;
                case TIP_PERO.t10_ZAR_TYPE: pero = new Tip10(); break;
                case TIP_PERO.t11_REDOTP_TYPE: pero = new Tip11(); break;
                case TIP_PERO.t12_CC19_TYPE: pero = new Tip12(); break;
                case TIP_PERO.t13_NIPO_TYPE: pero = new Tip13(); break;
                case TIP_PERO.t114_NPOL_TYPE: pero = new Tip114(); break;
                case TIP_PERO.t115_NPOLTS_TYPE: pero = new Tip115(); break;
                case TIP_PERO.t16_COMPRO_TYPE: pero = new Tip16(); break;
                case TIP_PERO.t116_NPOR_TYPE: pero = new Tip116(); break;
                case TIP_PERO.t117_NPORTS_TYPE: pero = new Tip117(); break;
                case TIP_PERO.t18_PREMIA_TYPE: pero = new Tip18(); break;
                case TIP_PERO.t19_TIP19_TYPE: pero = new Tip19(); break;
                case TIP_PERO.t20_BOLN_TYPE: pero = new Tip20(); break;
                case TIP_PERO.t21_TZ_TYPE: pero = new Tip21(); break;
                case TIP_PERO.t22_GLD23G_TYPE: pero = new Tip22(); break;
                case TIP_PERO.t23_BREMIR_TYPE: pero = new Tip23(); break;
                case TIP_PERO.t24_GLD2G_TYPE: pero = new Tip24(); break;
                case TIP_PERO.t25_BOLNR_TYPE: pero = new Tip25(); break;
                case TIP_PERO.t26_BOLN26_TYPE: pero = new Tip26(); break;
                case TIP_PERO.t27_BOLN27_TYPE: pero = new Tip27(); break;
                case TIP_PERO.t28_ABSINFO_TYPE: pero = new Tip28(); break;
                case TIP_PERO.t30_TIP30_TYPE: pero = new Tip30(); break;
                case TIP_PERO.t31_TIP31_TYPE: pero = new Tip31(); break;
                case TIP_PERO.t32_TIP32_TYPE: pero = new Tip32(); break;
                case TIP_PERO.t33_TIP33_TYPE: pero = new Tip33(); break;
                case TIP_PERO.t34_DETNADB_TYPE: pero = new Tip34(); break;
                case TIP_PERO.t35_DECAINV_TYPE: pero = new Tip35(); break;
                case TIP_PERO.t36_ZARCHAS_TYPE: pero = new Tip36(); break;
                case TIP_PERO.t37_ZARDNI_TYPE: pero = new Tip37(); break;
                case TIP_PERO.t38_KOROZ_TYPE: pero = new Tip38(); break;
                case TIP_PERO.t39_C222A1_TYPE: pero = new Tip39(); break;
                case TIP_PERO.t40_DOD_TYPE: pero = new Tip40(); break;
                case TIP_PERO.t41_DODI_TYPE: pero = new Tip41(); break;
                case TIP_PERO.t42_AVANS_TYPE: pero = new Tip42(); break;
                case TIP_PERO.t43_AVANSDOM_TYPE: pero = new Tip43(); break;
                case TIP_PERO.t44_NUDR_TYPE: pero = new Tip44(); break;
                case TIP_PERO.t45_UDRIBAN_TYPE: pero = new Tip45(); break;
                case TIP_PERO.t46_TIP46_TYPE: pero = new Tip46(); break;
                case TIP_PERO.t47_ZO_TYPE: pero = new Tip47(); break;
                case TIP_PERO.t48_ADOD_TYPE: pero = new Tip48(); break;
                case TIP_PERO.t49_BEZKP_TYPE: pero = new Tip49(); break;
                case TIP_PERO.t51_NT51_TYPE: pero = new Tip51(); break;
                case TIP_PERO.t52_NT52_TYPE: pero = new Tip52(); break;
                case TIP_PERO.t53_NT53_TYPE: pero = new Tip53(); break;
                case TIP_PERO.t54_NT54_TYPE: pero = new Tip54(); break;
                case TIP_PERO.t55_PZ_TYPE: pero = new Tip55(); break;
                case TIP_PERO.t60_PROFS_TYPE: pero = new Tip60(); break;
                case TIP_PERO.t64_LO_TYPE: pero = new Tip64(); break;
                case TIP_PERO.t70_NOFOOD_TYPE: pero = new Tip70(); break;
                case TIP_PERO.t71_TIP71_TYPE: pero = new Tip71(); break;
                case TIP_PERO.t72_CBKO_TYPE: pero = new Tip72(); break;
                case TIP_PERO.t73_VAUCHER_DEN: pero = new Tip73(); break;
                case TIP_PERO.t90_VAUCHER_TYPE: pero = new Tip90(); break;
                case TIP_PERO.t93_OsVn_NCC19: pero = new Tip93(); break;
                case TIP_PERO.t96_OsD_TYPE: pero = new Tip96(); break;
                case TIP_PERO.t97_OsVn_TYPE: pero = new Tip97(); break;
                case TIP_PERO.t98_CORRECT_TYPE: pero = new Tip98(); break;
                case TIP_PERO.t99_CORDOP_TYPE: pero = new Tip99(); break;
            }

            // The given connection must already be open, because this overload of
            // ZarediDanniShablon never opens it.
            if (pero_id > 0) pero.ZarediDanniShablon(pero_id, 0, conn);

            return pero;
        }

        /// <summary>
        /// Дали перото може да се изчислява само веднъж, дори да е за друго място.
        /// </summary>
        /// <param name="tip"></param>
        /// <returns></returns>
        public static Boolean Edinichen(TIP_PERO tip)
        {
            // True for eleven types: four in the t10 to t24 range, t34, t35, the three types that
            // IsDOD recognises, and the two correction types.
            switch (tip)
            {
                case TIP_PERO.t10_ZAR_TYPE:
                case TIP_PERO.t22_GLD23G_TYPE:
                case TIP_PERO.t23_BREMIR_TYPE:
                case TIP_PERO.t24_GLD2G_TYPE:
                case TIP_PERO.t34_DETNADB_TYPE:
                case TIP_PERO.t35_DECAINV_TYPE:

                case TIP_PERO.t40_DOD_TYPE:
                case TIP_PERO.t41_DODI_TYPE:
                case TIP_PERO.t48_ADOD_TYPE:
                case TIP_PERO.t98_CORRECT_TYPE:
                case TIP_PERO.t99_CORDOP_TYPE:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Връща дали перо от този тип е начисление (1), удръжка (2), няма значение (3) или корекция (4)
        /// </summary>
        /// <param name="tip"></param>
        /// <returns></returns>
        public static byte NachUdr(TIP_PERO tip)
        {
            // Types not listed here return 0, for example t93, which also has its own case in
            // ZadaiFlagove.
            switch (tip)
            {
                case TIP_PERO.t01_OZ1_TYPE:
                case TIP_PERO.t02_OZ2_TYPE:
                case TIP_PERO.t03_CLAS_TYPE:
                case TIP_PERO.t04_OBLOTR_TYPE:
                case TIP_PERO.t05_IZVTRUD_TYPE:
                case TIP_PERO.t06_TIP6_TYPE:
                case TIP_PERO.t07_TIP7_TYPE:
                case TIP_PERO.t08_DMC_TYPE:
                case TIP_PERO.t09_TIP9_TYPE:
                case TIP_PERO.t10_ZAR_TYPE:
                case TIP_PERO.t11_REDOTP_TYPE:
                case TIP_PERO.t12_CC19_TYPE:
                case TIP_PERO.t13_NIPO_TYPE:
                case TIP_PERO.t16_COMPRO_TYPE:
                case TIP_PERO.t18_PREMIA_TYPE:
                case TIP_PERO.t20_BOLN_TYPE:
                case TIP_PERO.t21_TZ_TYPE:
                case TIP_PERO.t22_GLD23G_TYPE:
                case TIP_PERO.t23_BREMIR_TYPE:
                case TIP_PERO.t24_GLD2G_TYPE:
                case TIP_PERO.t25_BOLNR_TYPE:
                case TIP_PERO.t26_BOLN26_TYPE:
                case TIP_PERO.t27_BOLN27_TYPE:
                case TIP_PERO.t28_ABSINFO_TYPE:
                case TIP_PERO.t30_TIP30_TYPE:
                case TIP_PERO.t31_TIP31_TYPE:
                case TIP_PERO.t34_DETNADB_TYPE:
                case TIP_PERO.t35_DECAINV_TYPE:
                case TIP_PERO.t36_ZARCHAS_TYPE:
                case TIP_PERO.t37_ZARDNI_TYPE:
                case TIP_PERO.t38_KOROZ_TYPE:
                case TIP_PERO.t39_C222A1_TYPE:
                case TIP_PERO.t51_NT51_TYPE:
                case TIP_PERO.t52_NT52_TYPE:
                case TIP_PERO.t53_NT53_TYPE:
                case TIP_PERO.t54_NT54_TYPE:
                case TIP_PERO.t70_NOFOOD_TYPE:
                case TIP_PERO.t72_CBKO_TYPE:
                case TIP_PERO.t81_PREM81_TYPE:
                case TIP_PERO.t82_PREM82_TYPE:
                case TIP_PERO.t90_VAUCHER_TYPE:
                case TIP_PERO.t96_OsD_TYPE:
                case TIP_PERO.t114_NPOL_TYPE:
                case TIP_PERO.t115_NPOLTS_TYPE:
                case TIP_PERO.t116_NPOR_TYPE:
                case TIP_PERO.t117_NPORTS_TYPE:
                    return 1;
                case TIP_PERO.t40_DOD_TYPE:
                case TIP_PERO.t41_DODI_TYPE:
                case TIP_PERO.t42_AVANS_TYPE:
                case TIP_PERO.t43_AVANSDOM_TYPE:
                case TIP_PERO.t44_NUDR_TYPE:
                case TIP_PERO.t45_UDRIBAN_TYPE:
                case TIP_PERO.t46_TIP46_TYPE:
                case TIP_PERO.t47_ZO_TYPE:
                case TIP_PERO.t48_ADOD_TYPE:
                case TIP_PERO.t49_BEZKP_TYPE:
                case TIP_PERO.t55_PZ_TYPE:
                case TIP_PERO.t60_PROFS_TYPE:
                case TIP_PERO.t64_LO_TYPE:
                case TIP_PERO.t97_OsVn_TYPE:
                    return 2;

                case TIP_PERO.t19_TIP19_TYPE:
                case TIP_PERO.t32_TIP32_TYPE:
                case TIP_PERO.t33_TIP33_TYPE:
                case TIP_PERO.t71_TIP71_TYPE:
                case TIP_PERO.t73_VAUCHER_DEN:
                    return 3;

                case TIP_PERO.t98_CORRECT_TYPE:
                case TIP_PERO.t99_CORDOP_TYPE:
                    return 4;

                default:
                    return 0;
            }
        }

        /// <summary>
        /// Derives poluchava, sumira, oblagaema, namalqvaOblS, gen99 and nivo from enTipPero, and
        /// for t70, t72, t25 and t39 from the year of the working month. Most branches only set
        /// flags to true and none clears all of them first, so calling this twice, or after
        /// KopiraiFlagove, keeps any flag that is already true.
        /// </summary>
        public void ZadaiFlagove()
        {
            // Local value 5 assigned to nivo by t12, t13, t49, t93, t96 and t97.
            int OPEN_4_BF = 5;
            bPromqnaMesec = true;

            // Types with no case, t81 and t82 aside, keep whatever flag values they already had
            // and nivo stays at its current value.
            switch (enTipPero)
            {
                case TIP_PERO.t01_OZ1_TYPE:
                case TIP_PERO.t04_OBLOTR_TYPE:
                case TIP_PERO.t06_TIP6_TYPE:
                case TIP_PERO.t08_DMC_TYPE:
                case TIP_PERO.t10_ZAR_TYPE:
                case TIP_PERO.t11_REDOTP_TYPE:
                case TIP_PERO.t16_COMPRO_TYPE:
                case TIP_PERO.t36_ZARCHAS_TYPE:
                case TIP_PERO.t37_ZARDNI_TYPE:
                case TIP_PERO.t51_NT51_TYPE:
                case TIP_PERO.t52_NT52_TYPE:
                case TIP_PERO.t53_NT53_TYPE:
                case TIP_PERO.t54_NT54_TYPE:
                    bPoluchava = bSumira = bOblagaema = bGen99 = true;
                    iNivo = 0;
                    break;
                case TIP_PERO.t02_OZ2_TYPE:
                    bGen99 = true;
                    iNivo = 0;
                    break;
                case TIP_PERO.t19_TIP19_TYPE:
                    bOblagaema = bSumira = bGen99 = true;
                    iNivo = 0;
                    break;
                case TIP_PERO.t32_TIP32_TYPE:
                case TIP_PERO.t33_TIP33_TYPE:
                    bOblagaema = bGen99 = bSumira = true;
                    iNivo = 0;
                    break;
                case TIP_PERO.t71_TIP71_TYPE:
                    bSumira = bGen99 = true;
                    iNivo = 0;
                    break;
                case TIP_PERO.t28_ABSINFO_TYPE:
                case TIP_PERO.t114_NPOL_TYPE:
                case TIP_PERO.t115_NPOLTS_TYPE:
                case TIP_PERO.t116_NPOR_TYPE:
                case TIP_PERO.t117_NPORTS_TYPE:
                    bSumira = true;
                    iNivo = 0;
                    break;

                case TIP_PERO.t20_BOLN_TYPE:
                case TIP_PERO.t21_TZ_TYPE:
                case TIP_PERO.t22_GLD23G_TYPE:
                case TIP_PERO.t23_BREMIR_TYPE:
                case TIP_PERO.t24_GLD2G_TYPE:
                case TIP_PERO.t26_BOLN26_TYPE:
                case TIP_PERO.t27_BOLN27_TYPE:
                case TIP_PERO.t30_TIP30_TYPE:
                case TIP_PERO.t31_TIP31_TYPE:
                case TIP_PERO.t35_DECAINV_TYPE:
                    bPoluchava = bSumira = bGen99 = true;
                    iNivo = 0;
                    break;

                case TIP_PERO.t70_NOFOOD_TYPE:
                case TIP_PERO.t72_CBKO_TYPE:
                    // schetovodna is the property over csSchet. The year comes from the attached
                    // Schetovodna when there is one, otherwise from Global.rabMesec; e.g. a 2006
                    // month leaves oblagaema unchanged, while 2007 or later sets it.
                    Boolean is2007 = (schetovodna == null ? Global.rabMesec.Year >= 2007 : schetovodna.rabMesec.Year >= 2007);
                    if (is2007)
                        bPoluchava = bSumira = bGen99 = bOblagaema = true;
                    else
                        bPoluchava = bSumira = bGen99 = true;
                    iNivo = 0;
                    break;

                case TIP_PERO.t73_VAUCHER_DEN:
                    bPoluchava = bOblagaema = false;
                    bSumira = bGen99 = true;
                    iNivo = 0;
                    break;

                case TIP_PERO.t90_VAUCHER_TYPE:
                    bPoluchava = bSumira = true;
                    bGen99 = false;
                    iNivo = 4;
                    break;

                    /*Да става облагаем само за периода 2007-2008 г.*/
                case TIP_PERO.t25_BOLNR_TYPE:
                    // The flag comes from the Schetovodna's own promBazi when one is attached,
                    // otherwise from Global.promBaziRMesec, so both sources must be set for this
                    // branch.
                    PromBazi promBazi1;
                    int year25;
                    if (schetovodna == null)
                    {
                        promBazi1 = Global.promBaziRMesec;
                        year25 = Global.rabMesec.Year;
                    }
                    else
                    {
                        promBazi1 = schetovodna.schetovodni.promBazi;
                        year25 = schetovodna.rabMesec.Year;
                    }


                    // Only 2007 and 2008 with dodTip25 enabled take the taxable branch with nivo
                    // 3. For example, 2008 with the flag set is taxable; 2009, 2006 or a cleared
                    // flag give nivo 0 and leave oblagaema unchanged.
                    if (year25 < 2007 || !promBazi1.dodTip25 || year25 > 2008)
                    {
                        bPoluchava = bSumira = bGen99 = true;
                        iNivo = 0;

                    }
                    else
                    {
                        bPoluchava = bSumira = bGen99 = bOblagaema = true;
                        iNivo = 3;
                    }

                    break;

                case TIP_PERO.t39_C222A1_TYPE:
                    // Taxable from 2004 on: a 2003 month sets only the three payment flags, and
                    // 2004 or later also sets oblagaema.
                    int year1 = (schetovodna == null ? Global.rabMesec.Year : schetovodna.rabMesec.Year);

                    if (year1 < 2004)
                    {
                        bPoluchava = bSumira = bGen99 = true;
                    }
                    else
                    {
                        bOblagaema = bPoluchava = bSumira = bGen99 = true;
                    }
                    iNivo = 0;
                    break;

                case TIP_PERO.t34_DETNADB_TYPE:
                    bSumira = bGen99 = bPoluchava = true;
                    iNivo = 0;
                    break;

                case TIP_PERO.t05_IZVTRUD_TYPE:
                case TIP_PERO.t38_KOROZ_TYPE:
                    bOblagaema = bPoluchava = bSumira = bGen99 = true;
                    iNivo = 3;
                    break;
                case TIP_PERO.t03_CLAS_TYPE:
                case TIP_PERO.t07_TIP7_TYPE:
                case TIP_PERO.t09_TIP9_TYPE:
                    bOblagaema = bPoluchava = bSumira = bGen99 = true;
                    iNivo = 2;
                    break;
                case TIP_PERO.t12_CC19_TYPE:
                    bGen99 = true;
                    iNivo = OPEN_4_BF;
                    break;
                case TIP_PERO.t13_NIPO_TYPE:
                    iNivo = OPEN_4_BF;
                    break;
                case TIP_PERO.t96_OsD_TYPE:
                    bGen99 = true;
                    iNivo = OPEN_4_BF;
                    break;
                case TIP_PERO.t18_PREMIA_TYPE:
                case TIP_PERO.t81_PREM81_TYPE:
                case TIP_PERO.t82_PREM82_TYPE:
                    bOblagaema = true;
                    iNivo = 3;
                    break;
                case TIP_PERO.t42_AVANS_TYPE:
                case TIP_PERO.t43_AVANSDOM_TYPE:
                case TIP_PERO.t44_NUDR_TYPE:
                case TIP_PERO.t45_UDRIBAN_TYPE:
                case TIP_PERO.t46_TIP46_TYPE:
                    bSumira = bGen99 = true;
                    iNivo = 0;
                    break;
                case TIP_PERO.t47_ZO_TYPE:
                case TIP_PERO.t55_PZ_TYPE:
                case TIP_PERO.t64_LO_TYPE:
                    bNamalqvaOblS = bSumira = bGen99 = true;
                    iNivo = 0;
                    break;
                case TIP_PERO.t40_DOD_TYPE:
                case TIP_PERO.t41_DODI_TYPE:
                case TIP_PERO.t48_ADOD_TYPE:
                    bSumira = bGen99 = true;
                    iNivo = 1;
                    break;
                case TIP_PERO.t60_PROFS_TYPE:
                    bSumira = bGen99 = true;
                    iNivo = 1;
                    break;

                case TIP_PERO.t49_BEZKP_TYPE:
                    bSumira = bGen99 = true;
                    iNivo = OPEN_4_BF;
                    break;
                case TIP_PERO.t97_OsVn_TYPE:
                    bGen99 = true;
                    iNivo = OPEN_4_BF;
                    break;
                case TIP_PERO.t93_OsVn_NCC19:
                    // The only case that sets bNach. Whether the cleared value survives depends on
                    // the caller's order, as the constructors and ZarediDanniShablon show.
                    bPoluchava = bNach = bSumira = false;
                    iNivo = OPEN_4_BF;
                    break;

                case TIP_PERO.t98_CORRECT_TYPE:
                    // Without a Schetovodna, correction types return before anything is set, so
                    // bPromqnaMesec stays true. The cast needs the object to be a Tip98; a plain
                    // Pero of this type would throw InvalidCastException.
                    if (csSchet == null) return;
                    ((Tip98)this).korPero.KopiraiFlagove(this);
                    bPromqnaMesec = false;
                    break;
                case TIP_PERO.t99_CORDOP_TYPE:
                    if (csSchet == null) return;
                    ((Tip99)this).korPero.KopiraiFlagove(this);
                    // Takes all flags from the corrected item and then overrides three of them:
                    // never taxable, nivo 0, and not month-changing.
                    bOblagaema = false;
                    iNivo = 0;
                    bPromqnaMesec = false;
                    break;
            }
        }

        public void KopiraiFlagove(Pero p)
        {
            // Copies the six flags plus nivo and flag into p; name, type, code and id of p are not
            // changed.
            p.bNach = bNach;
            p.bSumira = bSumira;
            p.bPoluchava = bPoluchava; 
            p.bGen99 = bGen99;
            p.bOblagaema = bOblagaema;
            p.bNamalqvaOblS = bNamalqvaOblS;
            p.nivo = iNivo;
            p.flag = iFlag;
        }

        public Boolean IsOtsastvie()
        {
            // This switch and the static overload below list the same fifteen types and must be
            // kept in step. sumaPero and dniPero rely on this one.
            switch (enTipPero)
            {
                case TIP_PERO.t11_REDOTP_TYPE:
                case TIP_PERO.t20_BOLN_TYPE:
                case TIP_PERO.t21_TZ_TYPE:
                case TIP_PERO.t22_GLD23G_TYPE:
                case TIP_PERO.t23_BREMIR_TYPE:
                case TIP_PERO.t24_GLD2G_TYPE:
                case TIP_PERO.t25_BOLNR_TYPE:
                case TIP_PERO.t26_BOLN26_TYPE:
                case TIP_PERO.t27_BOLN27_TYPE:
                case TIP_PERO.t28_ABSINFO_TYPE:
                case TIP_PERO.t39_C222A1_TYPE:
                case TIP_PERO.t114_NPOL_TYPE:
                case TIP_PERO.t115_NPOLTS_TYPE:
                case TIP_PERO.t116_NPOR_TYPE:
                case TIP_PERO.t117_NPORTS_TYPE:
                    return true;
                default:
                    return false;
            }
        }
        
        public static Boolean IsOtsastvie(TIP_PERO tip)
        {
            switch (tip)
            {
                case TIP_PERO.t11_REDOTP_TYPE:
                case TIP_PERO.t20_BOLN_TYPE:
                case TIP_PERO.t21_TZ_TYPE:
                case TIP_PERO.t22_GLD23G_TYPE:
                case TIP_PERO.t23_BREMIR_TYPE:
                case TIP_PERO.t24_GLD2G_TYPE:
                case TIP_PERO.t25_BOLNR_TYPE:
                case TIP_PERO.t26_BOLN26_TYPE:
                case TIP_PERO.t27_BOLN27_TYPE:
                case TIP_PERO.t28_ABSINFO_TYPE:
                case TIP_PERO.t39_C222A1_TYPE:
                case TIP_PERO.t114_NPOL_TYPE:
                case TIP_PERO.t115_NPOLTS_TYPE:
                case TIP_PERO.t116_NPOR_TYPE:
                case TIP_PERO.t117_NPORTS_TYPE:
                    return true;
                default:
                    return false;
            }

        }

        /// <summary>
        /// A subset of the absence types: t22 and t24 count as absences but are not included here.
        /// </summary>
        public static Boolean IsBoln(TIP_PERO tip)
        {
            switch (tip)
            {
                case TIP_PERO.t20_BOLN_TYPE:
                case TIP_PERO.t21_TZ_TYPE:
                case TIP_PERO.t23_BREMIR_TYPE:
                case TIP_PERO.t25_BOLNR_TYPE:
                case TIP_PERO.t26_BOLN26_TYPE:
                case TIP_PERO.t27_BOLN27_TYPE:
                    return true;
                default:
                    return false;
            }
        }

        public Boolean IsKorekciq()
        {
            switch (enTipPero)
            {
                case TIP_PERO.t98_CORRECT_TYPE:
                case TIP_PERO.t99_CORDOP_TYPE:
                    return true;
                default:
                    return false;
            }
        }

        public static Boolean IsKorekciq(TIP_PERO tip)
        {
            switch (tip)
            {
                case TIP_PERO.t98_CORRECT_TYPE:
                case TIP_PERO.t99_CORDOP_TYPE:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The same three types receive nivo 1 in ZadaiFlagove, together with t60.
        /// </summary>
        public Boolean IsDOD()
        {
            switch (enTipPero)
            {
                case TIP_PERO.t40_DOD_TYPE:
                case TIP_PERO.t41_DODI_TYPE:
                case TIP_PERO.t48_ADOD_TYPE:
                    return true;
            }
            return false;
        }

        public Boolean IsBezk()
        {
            if (enTipPero == TIP_PERO.t49_BEZKP_TYPE)
                return true;
            return false;
        }

        /// <summary>
        /// Търси кои сметки използват даденото перо
        /// </summary>
        /// <returns>Минимална дата на използване на перото или NullDate.AddMonth(1) (от наличната база)</returns>
        public DateTime IzpolzvaSeSchet()
        {
            // Returns the rab_mesec of the first schetovodna row that uses this item in
            // schet_pera, or NullDate when none does. The query has no ORDER BY, so which month
            // comes first is up to the server.
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select distinct rab_mesec from schetovodna where schet_id in " +
                                        "(select schet_id from schet_pera where pero_id = " + iPero_id + ")", conn);

            try
            {
                conn.Open();
                object o = cmd.ExecuteScalar();
                if (o == null) return Konstanti.NullDate;

                return DateTime.Parse(o.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::IzpolzvaSeSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On error the result is one month after NullDate, which a caller can tell apart
                // from the "not used" value.
                return Konstanti.NullDate.AddMonths(1);
            }
            finally
            {
                conn.Close();
            }
        }
        
        /// <summary>
        /// 
        /// </summary>
        /// <param name="spisak"></param>
        /// <param name="bSuma">Дали трябва да гледа само за общия файл или и за изходни</param>
        public virtual void DobaviVSpisak(IList spisak, Boolean bSuma)
        {
            // Without a Schetovodna the sum column is an empty string. With one, pokajiSuma runs
            // and may compute the sum.
            if (csSchet == null)
                spisak.Add(new SchetPero(this, this.pokajiDanni(), "", bSuma));
            else
                spisak.Add(new SchetPero(this, this.pokajiDanni(), this.pokajiSuma(), bSuma));
        }

        public virtual string pokajiDanni()
        {
            // Code right-aligned to three, then the sumira marker, then the name left-aligned in
            // 32 characters; e.g. code 7 with sumira false gives "  7.~" followed by the padded
            // name.
            return String.Format("{0,3}.{1}{2,-32}", iKodPero, (bSumira ? " " : "~"), sImePero);
        }

        public virtual string pokajiSuma()
        {
            if (!bSmetnataSuma)
            {
                fSumaPero = SmetniSuma();
            }

            // Same layout as pokajiDanni with the amount appended, right-aligned in eight
            // characters with two decimals; e.g. 1234.5 gives " 1234.50", using the current
            // culture's decimal separator.
            return String.Format("{0,3}.{1}{2,-32}{3, 8}", iKodPero, (bSumira ? " " : "~"), sImePero, fSumaPero.ToString("0.00"));
        }


        /// <summary>
        /// As declared here, every amount and day count is zero. Setting bSmetnataSuma makes later
        /// reads reuse the cached zero instead of calling this again.
        /// </summary>
        protected virtual decimal SmetniSuma()
        {
            bSmetnataSuma = true;
            fSumaPero = 0.0M;
            iDniPero = 0;
            return 0.0M;
        }

        public virtual void ZarediSchetovodna(Int32 schetID)
        {
            // Loads a new Schetovodna by id and then the item's own data for it through the
            // ZarediDanniSchet hook, but only when that id turned out positive.
            csSchet = new Schetovodna(schetID, (KadarCollection)null);
            if( csSchet.schetID > 0 ) ZarediDanniSchet();
            // When the Schetovodna's sums are closed, the cache is treated as already valid, so
            // the getters return fSumaPero as loaded instead of recomputing.
            bSmetnataSuma = csSchet.prikliucheniSumi;
            
        }

        /// <summary>
        /// Unlike the overload without a connection, this one leaves bSmetnataSuma unchanged.
        /// </summary>
        public virtual void ZarediSchetovodna(Int32 schetID, SqlConnection conn)
        {
            csSchet = new Schetovodna(schetID, (KadarCollection)null);
            if (csSchet.schetID > 0) ZarediDanniSchet(conn);
        }

        public virtual void ZarediSchetovodna(Schetovodna schet)
        {
            csSchet = schet;
            if (csSchet.schetID > 0) ZarediDanniSchet();
            bSmetnataSuma = csSchet.prikliucheniSumi;
        }

        public virtual void ZarediSchetovodna(Schetovodna schet, SqlConnection conn)
        {
            csSchet = schet;
            if (csSchet.schetID > 0) ZarediDanniSchet(conn);
        }

        /// <summary>
        /// Empty hooks in this class; ZarediSchetovodna calls them only for a Schetovodna with a
        /// positive schetID.
        /// </summary>
        protected virtual void ZarediDanniSchet() { }
        protected virtual void ZarediDanniSchet(SqlConnection conn) { }


        /// <summary>
        /// sh_id is not used in this class. Reads the pera row and then runs ZadaiFlagove after all
        /// columns, including bNach, are set. A missing row returns without changing anything.
        /// </summary>
        public virtual void ZarediDanniShablon(Int32 pero_id, Int32 sh_id)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select * from pera where pero_id = " + pero_id.ToString(), conn);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (!dr.HasRows) return;

                iPero_id = pero_id;
                dr.Read();
                sImePero = dr.GetString(dr.GetOrdinal("pero_ime"));
                enTipPero = (TIP_PERO)dr.GetInt32(dr.GetOrdinal("pero_tip"));
                iKodPero = dr.GetInt32(dr.GetOrdinal("pero_kod"));
                bNach = (dr.GetByte(dr.GetOrdinal("pero_fl_nach")) == 1);
                ZadaiFlagove();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iPero_id = -1;
            }
            finally { conn.Close(); }
        }

        public virtual void ZarediDanniShablon(Int32 pero_id, Int32 sh_id, SqlConnection conn)
        {
            // A null connection falls back to the overload that opens and closes its own.
            if (conn == null)
            {
                ZarediDanniShablon(pero_id, sh_id);
                return;
            }

            // Runs on the caller's connection, which must already be open; otherwise ExecuteReader
            // throws, the catch shows the message and iPero_id becomes -1. The connection is never
            // closed here.
            SqlCommand cmd = new SqlCommand("select * from pera where pero_id = " + pero_id.ToString(), conn);

            try
            {
                SqlDataReader dr = cmd.ExecuteReader();
                // The reader is closed on every path that reads, because a SqlConnection without
                // multiple active result sets allows only one open reader at a time. A subclass
                // override or a later caller can then reuse the connection.
                if (!dr.HasRows) { dr.Close(); return; }

                iPero_id = pero_id;
                dr.Read();
                sImePero = dr.GetString(dr.GetOrdinal("pero_ime"));
                enTipPero = (TIP_PERO)dr.GetInt32(dr.GetOrdinal("pero_tip"));
                iKodPero = dr.GetInt32(dr.GetOrdinal("pero_kod"));
                bNach = (dr.GetByte(dr.GetOrdinal("pero_fl_nach")) == 1);
                dr.Close();

                // Runs after the reader is closed, so any query made for a correction type's
                // korPero can use the same connection.
                ZadaiFlagove();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iPero_id = -1;
            }
        }

        /// <summary>
        /// In this class there is nothing to carry to the next month, so it reports success without
        /// touching the transaction.
        /// </summary>
        public virtual Boolean KopiraiSlMesec(SqlTransaction trans)
        {
            return true;
        }


        /// <summary>
        /// Rebuilds both static dictionaries from every pera row ordered by code, sorting each row
        /// by its accrual flag. It must run before nachisleniq or udrajki are read.
        /// </summary>
        static public void InitNachUdr()
        {
            nachisleniq = new Dictionary<int, Pero>();
            udrajki = new Dictionary<int, Pero>();

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select pero_id, pero_kod, pero_ime, pero_tip, pero_fl_nach from pera order by pero_kod";

            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    // Column order follows the select list: 0 id, 1 code, 2 name, 3 type, 4
                    // accrual byte. The five-argument constructor runs ZadaiFlagove with no
                    // Schetovodna, so year-dependent flags use Global.rabMesec.
                    Pero pero = new Pero(dr[2].ToString(), (TIP_PERO)dr.GetInt32(3), (int)dr[1], (((byte)dr[4]) == 1), 0);
                    pero.iPero_id = (int)dr[0];

                    // Add throws on a code already present on the same side. The catch then shows
                    // the message, and the dictionaries keep only the rows read up to that point.
                    if (pero.nachislenie)
                    {
                        nachisleniq.Add(pero.kodPero, pero);
                    }
                    else
                    {
                        udrajki.Add(pero.kodPero, pero);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::InitNachUdr", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Inserts through the sp_InsertPero stored procedure and stores the new id from its output
        /// parameter. An object that already has a positive id is updated instead.
        /// </summary>
        public virtual Boolean DobaviDB(SqlTransaction trans)
        {
            if (iPero_id > 0) return ObnoviDB(trans);

            SqlCommand cmd = new SqlCommand("sp_InsertPero");

            // With no transaction a new connection is opened and closed here; with one, the
            // transaction's connection is used and left open for the caller.
            if (trans == null)
            {
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            }
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }

            cmd.CommandType = System.Data.CommandType.StoredProcedure;

            SqlParameter paramOut = new SqlParameter("@id", System.Data.SqlDbType.Int);
            paramOut.Direction = System.Data.ParameterDirection.Output;

            cmd.Parameters.Add(paramOut);
            cmd.Parameters.Add("@ime", System.Data.SqlDbType.VarChar);
            cmd.Parameters.Add("@tip", System.Data.SqlDbType.Int);
            cmd.Parameters.Add("@kod", System.Data.SqlDbType.Int);
            cmd.Parameters.Add("@fl_nach", System.Data.SqlDbType.TinyInt);
            cmd.Parameters.Add("@fl_sum", System.Data.SqlDbType.TinyInt);
            cmd.Parameters.Add("@fl_get", System.Data.SqlDbType.TinyInt);
            cmd.Parameters.AddWithValue("@fl_obl", bOblagaema ? 1 : 0);
            cmd.Parameters.AddWithValue("@fl_ros", bNamalqvaOblS ? 1 : 0);
            cmd.Parameters.AddWithValue("@fl_gen99", bGen99 ? 1 : 0);
            
            cmd.Parameters.AddWithValue("@flag", iFlag);
            cmd.Parameters["@ime"].Value = sImePero;
            cmd.Parameters["@tip"].Value = (int)enTipPero;
            cmd.Parameters["@kod"].Value = iKodPero;
            cmd.Parameters["@fl_nach"].Value = (bNach ? 1 : 0);
            cmd.Parameters["@fl_sum"].Value = (bSumira ? 1 : 0);
            cmd.Parameters["@fl_get"].Value = (bPoluchava ? 1 : 0);

            try
            {
                // Opens only a closed connection, so a caller's open transaction connection is
                // used as it is.
                if (cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                iPero_id = (Int32)cmd.Parameters["@id"].Value;
            }
            catch (SqlException ex)
            {
                // SQL Server error 2601 is a duplicate key on a unique index; the message tells
                // the user that this code already exists on the same side.
                if (ex.Errors.Count > 0 && ex.Errors[0].Number == 2601)
                {
                    MessageBox.Show("Перо с този код вече присъства като " +
                        (bNach ? "начисление!" : "удръжка!"), "Запис на перо", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show(ex.Message, "Pero::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // After a SqlException iPero_id keeps its previous value, while any other
                // exception sets it to -1.
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iPero_id = -1;
                return false;
            }
            finally { if (trans == null)cmd.Connection.Close(); }

            return true;
        }

        /// <summary>
        /// An object that was never saved (id 0) or failed to load (-1) is rejected without
        /// contacting the database.
        /// </summary>
        public virtual Boolean IztriiDB(SqlTransaction trans)
        {
            if (iPero_id < 1) return false;

            SqlCommand cmd = new SqlCommand("delete from pera where pero_id = " + iPero_id.ToString());
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) cmd.Connection.Close(); }

            return true;
        }

        /// <summary>
        /// Removes only the schet_pera link between this item and the attached Schetovodna; csSchet
        /// must be set, or building the command throws.
        /// </summary>
        protected virtual Boolean IztriiSchetDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }

            cmd.CommandText = "delete from schet_pera where schet_id = " + csSchet.schetID.ToString() +
                " and pero_id = " + iPero_id.ToString();

            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::IztriiSchetDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) cmd.Connection.Close(); }

            return true;
        }



        /// <summary>
        /// -1 blocks the write and 0 becomes an insert through DobaviDB. Any other value, including
        /// other negatives, runs the update, which changes nothing if no row has that id.
        /// </summary>
        public virtual Boolean ObnoviDB(SqlTransaction trans)
        {
            if (iPero_id == -1) return false;
            if (iPero_id == 0) return DobaviDB(trans);

            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {

                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }

            // All columns except the name are written from fields as numbers, with booleans as 1
            // or 0; the name goes through the @ime parameter.
            cmd.CommandText = String.Format("update pera set pero_ime = @ime, pero_tip = {0}, pero_kod = {1}, pero_fl_nach = {2}, pero_fl_sum = {3}, " +
                             "pero_fl_get = {4}, pero_fl_obl = {5}, pero_fl_ros = {6}, pero_fl_gen99 = {7}, pero_flag = {8} where pero_id = {9}",
                             (int)enTipPero, iKodPero, bNach ? 1 : 0, bSumira ? 1 : 0, bPoluchava ? 1 : 0, bOblagaema ? 1 : 0,
                             bNamalqvaOblS ? 1 : 0, bGen99 ? 1 : 0, iFlag, iPero_id );
            // A null name is stored as an empty string.
            cmd.Parameters.AddWithValue("@ime", sImePero ?? "");

            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed) cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) cmd.Connection.Close(); }

            return true;
        }

        /// <summary>
        /// In this class, adding to a template only removes any existing shablon_pera row for this
        /// item and template, and returns that result.
        /// </summary>
        public virtual Boolean DobaviShablonDB(Int32 sh_id, SqlTransaction trans)
        {
            return IztriiShablonDB(sh_id, trans);
        }

        public virtual Boolean IztriiShablonDB(Int32 sh_id, SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand("delete from shablon_pera where pero_id = " + iPero_id.ToString() +
                                            " and sh_id = " + sh_id.ToString());
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;

            cmd.Transaction = trans;

            try
            {
                // Opens only the connection it created itself. With a transaction, the
                // transaction's connection is expected to be open already.
                if (trans == null) cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Pero::IztriiShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { if (trans == null) cmd.Connection.Close(); }

            return true;
        }
        
        
        
        
        /// <summary>
        /// Lists and combo boxes that show the item display the palnoIme text.
        /// </summary>
        public override string ToString()
        {
            return this.palnoIme;
        }
        /// <summary>
        /// Дали върнатото Перо съвпада до такава степен, че да могат да се сметнат
        /// суми от 2 перед един и същ клас.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            // Equality ignores the id and the runtime class: type, code and accrual flag are
            // enough. So a plain Pero and a subclass loaded from the same row compare equal.
            if (!(obj is Pero)) return false;

            Pero pero = (Pero)obj;
            return enTipPero == pero.enTipPero && iKodPero == pero.iKodPero && bNach == pero.bNach;
        }

        public virtual bool EqualsPoTip(Pero p)
        {
            // Requires the same runtime class before the field comparison.
            if (p.GetType() != this.GetType())
                return false;

            return Equals(p);
        }

        /// <summary>
        /// Saved objects hash by id; unsaved ones fall back to the object's identity hash.
        /// </summary>
        public override int GetHashCode()
        {
            if (iPero_id > 0)
                return iPero_id;

            return base.GetHashCode();
        }



        /// <summary>
        /// Each call creates a fresh FrmDanniPero and wires bOK_Click to it; subclasses that
        /// override this fill the controls through the wrapper properties.
        /// </summary>
        protected virtual void InitDialog()
        {
            form = new FrmDanniPero();
            form.Text = sImePero + " - Тип " + ((int)enTipPero).ToString();
            form.StartPosition = FormStartPosition.CenterParent;

            form.bOK.Click += new EventHandler(bOK_Click);
            // With a Schetovodna attached, OK is enabled only when the user has the schetRedak
            // right and the sums are not closed; without one it keeps the form's default state.
            if (csSchet != null)
                form.bOK.Enabled = Global.prava.schetRedak && !csSchet.prikliucheniSumi;
        }

        /// <summary>
        /// Modal and synchronous. The form is disposed before returning, so any data the dialog
        /// changes must be taken in the OK handler, not after ShowDialog.
        /// </summary>
        public virtual DialogResult PokajiDialog(IWin32Window owner)
        {
            InitDialog();
            DialogResult dlg = form.ShowDialog(owner);
            // The form field keeps referring to the disposed form; the next PokajiDialog replaces
            // it through InitDialog.
            form.Dispose();
            return dlg;
        }

        protected virtual void ObrabotiDanni()
        {
        }

        /// <summary>
        /// ObrabotiDanni takes the edited values first; then the cache is cleared, so the next
        /// sumaPero or dniPero read recomputes from the new data.
        /// </summary>
        void bOK_Click(object sender, EventArgs e)
        {
            ObrabotiDanni();
            bSmetnataSuma = false;
            fSumaPero = 0.0M;
        }

        #endregion

        #region IZaPoleta Members

        /// <summary>
        /// Group name used through IZaPoleta, the same text as palnoIme.
        /// </summary>
        public virtual String grupaIme
        {
            get { return this.palnoIme; }
        }

        public virtual String[] poleta
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public virtual Object this[int index, TipDanni tip]
        {
            get
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public virtual Object this[String pole, TipDanni tip]
        {
            get
            {
                // Finds the position of the name in poleta and returns the integer indexer's value
                // for that position, or "" when no field matches. As declared in this class both
                // poleta and the integer indexer throw, so this yields a value only on a type that
                // overrides them.
                Int32 i = 0;
                foreach (String s in this.poleta)
                {
                    if (s == pole)
                        return this[i, tip];
                    i++;
                }
                return "";
            }
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disposes the dialog form if one was ever created; PokajiDialog already disposes it after
        /// each showing.
        /// </summary>
        public void Dispose()
        {
            if (form != null) form.Dispose();
        }
        
        #endregion

        #region Не са още пренесени

        /// <summary>
        /// Appends every field name from poleta to the list in order, so it depends on the same
        /// override as the string indexer.
        /// </summary>
        public void DobaviSpisak(IList spisak)
        {
            foreach (String pole in this.poleta)
                spisak.Add(pole);
        }

        #endregion

       

        /// <summary>
        /// In this class the day counts and the base item are ignored: with a transaction the item
        /// is only saved through DobaviDB, and without one nothing happens.
        /// </summary>
        internal virtual void RazdeliPero(int dniObsto, int dniNova, Pero bazovoPero, SqlTransaction trans)
        {
            if (trans != null)
                this.DobaviDB(trans);

        }

    }
    #endregion
}
