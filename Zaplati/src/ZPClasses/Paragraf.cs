/*
 * Models one payroll paragraph: a row of the paragrafi table for one working month, plus its
 * PeroCollection of items and VOCollection. Constructors load it by id, by name and month, or from
 * an open reader, copy another instance, or build an empty default. For reports, SmetniParagraf
 * fills the totals and 17 report slots from one Schetovodna. Izvejdane then renders those slots as
 * fixed-width text, and operator + adds the results of many Schetovodna together. The slot data
 * exists only after the parameterless constructor or SmetniParagraf has run, and the copy
 * constructor and + need it. DobaviDB, ObnoviDB and IztriiDB write the row back, optionally inside
 * a caller's transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Data;

namespace Zaplati.ZPClasses
{
    public class Paragraf : OperaciiDB
    {
        /// <summary>
        /// Database key. The lookup constructors set it to -1 when no row matches. DobaviDB inserts
        /// when it is 0 or less and fills it from the procedure's output parameter. ObnoviDB
        /// updates when it is 1 or more.
        /// </summary>
        private int iPar_id;
        private string sIme;
        private string sInfo;
        private string sDopIme;
        private string sOsn;
        private string sDopOsn;
        private FilterRodeni enRodeni;
        private DateTime dRabMesec;
        private VOCollection clVo;
        private PeroCollection clPera;
        private bool bBezkasovo;
        private string sBic;
        private string sIban;
        private string sBezkOsn;
        /* За отчитанията */
        private decimal fObstoAvans;
        /// <summary>
        /// Sum of each t97 item's percentage share of fObstoAvans.
        /// </summary>
        private decimal fObstoZaAvans;
        /// <summary>
        /// Sum of the amounts of every item found in the Schetovodna, advance items excluded.
        /// </summary>
        private decimal fObstoZaParag;
        /// <summary>
        /// Days summed from the items that fall into the "other" branch of SmetniParagraf.
        /// </summary>
        private int iObstoDniZaParag;
        /// <summary>
        /// 17 slots, one per VidOsD index. Element [0] holds the slot's base value keyed by the
        /// slot index. Element [1] holds per-item amounts keyed by RekaptDanniKliuch. Those amounts
        /// are decimals, except in the branch that stores RekaptDanni.
        /// </summary>
        private List<Hashtable[]> lstVidOsd;
        /// <summary>
        /// Display label per slot. An empty string marks the slot as unused, and both Izvejdane and
        /// operator + skip such slots.
        /// </summary>
        private string[] izpolzvaniOsD;

        #region Konstruktori

        /// <summary>
        /// Loads the row with the given id. If there is no row, iPar_id becomes -1, the collections
        /// stay null and the method returns early; finally still closes the connection. Any
        /// exception, including reading a NULL through GetString, is shown in a message box and
        /// leaves the object partly filled.
        /// </summary>
        public Paragraf(int par_id)
        {
            this.iPar_id = par_id;

            SqlConnection con = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand com = new SqlCommand("select * from paragrafi where par_id = " + par_id.ToString(), con);
            try
            {
                con.Open();
                SqlDataReader rdr = com.ExecuteReader();
                if (!rdr.HasRows)
                {
                    iPar_id = -1;
                    return;
                }
                rdr.Read();

                // Columns read with GetString must be non-NULL, while the bank fields below use
                // ToString, which turns DBNull into an empty string.
                dRabMesec = rdr.GetDateTime(rdr.GetOrdinal("par_rab_mesec"));
                sIme = rdr.GetString(rdr.GetOrdinal("par_ime"));
                sInfo = rdr.GetString(rdr.GetOrdinal("par_info"));
                sDopIme = rdr.GetString(rdr.GetOrdinal("par_dop_ime"));
                sOsn = rdr.GetString(rdr.GetOrdinal("par_osn"));
                sDopOsn = rdr.GetString(rdr.GetOrdinal("par_dop_osn"));
                enRodeni = (FilterRodeni)rdr.GetInt32(rdr.GetOrdinal("par_rodeni"));
                // par_bezkosig is unboxed as a byte, so the column must hold a value of exactly
                // that type; any nonzero value means true.
                bBezkasovo = (((byte)rdr["par_bezkosig"]) != 0);
                sBic = rdr["par_bezkbic"].ToString();
                sIban = rdr["par_bezkiban"].ToString();
                sBezkOsn = rdr["par_bezkosn"].ToString();

                // The item and VO collections are loaded only after the row has been read, keyed
                // by the id and the working month.
                clVo = new VOCollection(iPar_id, true);
                clPera = new PeroCollection(iPar_id, TipPeroCollection.paragraf, dRabMesec);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paragraf", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Looks the paragraph up by name and month. The field keeps the first day of the month.
        /// The SQL text compares against the passed date as given, formatted month-day-year, and
        /// PeroCollection also receives that date rather than the first-day value.
        /// </summary>
        public Paragraf(string par_ime, DateTime mesec)
        {
            this.sIme = par_ime;
            dRabMesec = new DateTime(mesec.Year, mesec.Month, 1);

            SqlConnection con = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand com = new SqlCommand("select * from paragrafi where par_ime = @ime and par_rab_mesec = '" + mesec.ToString("MM-dd-yyyy") + "'", con);
            // The name goes in as a parameter, with null replaced by an empty string.
            com.Parameters.AddWithValue("@ime", par_ime ?? "");
            SqlDataReader rdr;
            
            try
            {
                con.Open();
                rdr = com.ExecuteReader();
                if (!rdr.HasRows)
                {
                    this.iPar_id = -1;
                    return;
                }
                rdr.Read();
                this.iPar_id = rdr.GetInt32(rdr.GetOrdinal("par_id"));
                this.sInfo = rdr.GetString(rdr.GetOrdinal("par_info"));
                this.sDopIme = rdr.GetString(rdr.GetOrdinal("par_dop_ime"));
                this.sOsn = rdr.GetString(rdr.GetOrdinal("par_osn"));
                this.sDopOsn = rdr.GetString(rdr.GetOrdinal("par_dop_osn"));
                this.enRodeni = (FilterRodeni)rdr.GetInt32(rdr.GetOrdinal("par_rodeni"));

                bBezkasovo = (((byte)rdr["par_bezkosig"]) != 0);
                sBic = rdr["par_bezkbic"].ToString();
                sIban = rdr["par_bezkiban"].ToString();
                sBezkOsn = rdr["par_bezkosn"].ToString();

                clVo = new VOCollection(iPar_id, true);
                clPera = new PeroCollection(iPar_id, TipPeroCollection.paragraf, mesec);
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paragraf", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Copies another instance, including its report totals and slot data. par must therefore
        /// have its slots created, by the parameterless constructor or SmetniParagraf, or the
        /// foreach throws.
        /// </summary>
        public Paragraf(Paragraf par)
        {
            this.iPar_id = par.par_id;
            this.sIme = par.ime;
            this.sInfo = par.info;
            this.sOsn = par.osn;
            this.sDopIme = par.dopIme;
            this.sDopOsn = par.dopOsn;
            this.enRodeni = par.rodeni;
            this.dRabMesec = par.rabMesec;
            this.bBezkasovo = par.zaBezkosovo;
            this.sBic = par.bic;
            this.sIban = par.iban;
            this.sBezkOsn = par.osnovanieBezkasovo;

            // The collections are rebuilt through their copying constructors rather than by
            // sharing par's references.
            this.clPera = new PeroCollection(par.pera, true);
            this.clVo = new VOCollection(par.vo, true);

            this.fObstoAvans = par.fObstoAvans;
            this.fObstoZaAvans = par.fObstoZaAvans;
            this.fObstoZaParag = par.fObstoZaParag;
            this.iObstoDniZaParag = par.iObstoDniZaParag;
            // The list and its Hashtables are copied, so a later change to the copy's tables does
            // not change par.
            this.lstVidOsd = new List<Hashtable[]>();
            foreach (Hashtable[] ht in par.lstVidOsd)
                this.lstVidOsd.Add(new Hashtable[] { (Hashtable)ht[0].Clone(), (Hashtable)ht[1].Clone() });
            // The labels are copied element by element into a new array of the same length, so
            // relabelling the copy leaves par's labels alone.
            this.izpolzvaniOsD = new string[par.izpolzvaniOsD.Length];
            for (int i = 0; i < par.izpolzvaniOsD.Length; i++)
            {
                this.izpolzvaniOsD[i] = par.izpolzvaniOsD[i];
            }
        }

        /// <summary>
        /// Builds an instance from the reader's current row. It neither advances nor closes the
        /// reader, which stays the caller's job. The casts need par_id and par_rodeni to be int and
        /// par_rab_mesec to be a datetime.
        /// </summary>
        public Paragraf(SqlDataReader rdr)
        {
            this.iPar_id = (int)rdr["par_id"];
            this.sIme = rdr["par_ime"].ToString();
            this.dRabMesec = (DateTime)rdr["par_rab_mesec"];
            this.sInfo = rdr["par_info"].ToString();
            this.sDopIme = rdr["par_dop_ime"].ToString();
            this.sOsn = rdr["par_osn"].ToString();
            this.sDopOsn = rdr["par_dop_osn"].ToString();
            this.enRodeni = (FilterRodeni)((int)rdr["par_rodeni"]);

            bBezkasovo = (((byte)rdr["par_bezkosig"]) != 0);
            sBic = rdr["par_bezkbic"].ToString();
            sIban = rdr["par_bezkiban"].ToString();
            sBezkOsn = rdr["par_bezkosn"].ToString();

            clVo = new VOCollection(iPar_id, true);
            clPera = new PeroCollection(iPar_id, TipPeroCollection.paragraf, dRabMesec);
        }

        /// <summary>
        /// Makes an empty paragraph for the global working month, with id 0 so that DobaviDB
        /// inserts it. It is the only constructor that also creates the 17 empty report slots.
        /// </summary>
        public Paragraf()
        {
            clVo = new VOCollection(false);
            clPera = new PeroCollection();
            sIme = sInfo = sDopIme = sDopOsn = sOsn = "";
            enRodeni = FilterRodeni.bezuslovno;
            dRabMesec = Zaplati.ZPGlobal.Global.rabMesec;
            bBezkasovo = false;
            sBic = sIban = sBezkOsn = "";

            lstVidOsd = new List<Hashtable[]>();
            // The array length and the loop bound 0..16 must match the 17 slots that
            // SmetniParagraf and operator + index into.
            izpolzvaniOsD = new string[17];
            for (int i = 0; i <= 16; i++)
            {
                lstVidOsd.Add(new Hashtable[2]);
                lstVidOsd[i][0] = new Hashtable();
                lstVidOsd[i][1] = new Hashtable();
                izpolzvaniOsD[i] = "";
            }
        }
        #endregion

        #region get/set
        /// <summary>
        /// Returns the live collection, so callers change this paragraph's items in place.
        /// </summary>
        public PeroCollection pera
        {
            get { return clPera; }
        }

        public VOCollection vo
        {
            get { return clVo; }
        }

        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }

        public int par_id
        {
            get { return iPar_id; }
            set { iPar_id = value; }
        }

        public string ime
        {
            get { return sIme; }
            set { sIme = value; }
        }

        public string info
        {
            get { return sInfo; }
            set { sInfo = value; }
        }

        public string dopIme
        {
            get { return sDopIme; }
            set { sDopIme = value; }
        }

        public string osn
        {
            get { return sOsn; }
            set { sOsn = value; }
        }

        public string dopOsn
        {
            get { return sDopOsn; }
            set { sDopOsn = value; }
        }

        public FilterRodeni rodeni
        {
            get { return enRodeni; }
            set { enRodeni = value; }
        }

        public bool zaBezkosovo
        {
            get { return bBezkasovo; }
            set { bBezkasovo = value; }
        }

        public string bic
        {
            get { return sBic; }
            set { sBic = value; }
        }

        public string iban
        {
            get { return sIban; }
            set { sIban = value; }
        }

        public string osnovanieBezkasovo
        {
            get { return sBezkOsn; }
            set { sBezkOsn = value; }
        }

        #region Za otchitaniq
        /// <summary>
        /// Valid only after SmetniParagraf has run; before that it is the decimal default, 0.
        /// </summary>
        public decimal obstoOsigAvans
        {
            get { return fObstoZaAvans; }
        }

        /// <summary>
        /// Despite its name, returns the sum of all item amounts, fObstoZaParag.
        /// </summary>
        public decimal obstoOsigOstatak
        {
            get { return fObstoZaParag; }
        }
        #endregion

        #endregion

        #region Metodi

        /// <summary>
        /// True when the collection's type indexer finds any item of type t97.
        /// </summary>
        public bool SadarjaTip97()
        {
            return clPera[TIP_PERO.t97_OsVn_TYPE] != null;
        }

        public bool SadarjaAvans()
        {
            return clPera[TIP_PERO.t42_AVANS_TYPE] != null;
        }

        /// <summary>
        /// Walks this paragraph's t97 items and looks each one up by code in the Schetovodna. It
        /// returns true at the first match whose variant is ZO, OblagS, FRZ_Soc or ZO_Soc. Items
        /// the Schetovodna lacks are skipped, and no t97 items gives false.
        /// </summary>
        public bool PokajiPriAvans(Schetovodna schet)
        {
            PeroCollection clPeraTip97 = clPera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);

            for (int i = 0; i < clPeraTip97.Count; i++)
            {
                if (schet.pera[clPeraTip97[i].kodPero] != null)
                {
                    // The first test compares the enums through int casts and the rest compare
                    // them directly; both forms give the same result.
                    if ((int)((Tip97)schet.pera[clPeraTip97[i].kodPero]).variant == (int)VidOsD.ZO || ((Tip97)schet.pera[clPeraTip97[i].kodPero]).variant == VidOsD.OblagS || ((Tip97)schet.pera[clPeraTip97[i].kodPero]).variant == VidOsD.FRZ_Soc || ((Tip97)schet.pera[clPeraTip97[i].kodPero]).variant == VidOsD.ZO_Soc)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Linear scan by id. An empty VO collection returns false.
        /// </summary>
        public bool ImaVO(int vo)
        {
            for (int i = 0; i < clVo.Count; i++)
                if (clVo[i].id == vo)
                    return true;

            return false;
        }
        #endregion

        /* Методи за отчитанията */
        #region  Metodi za otchitaniq

        public void SmetniParagraf(Schetovodna schet, bool bSledvastMes, bool bKor, DateTime otKorMesec)
        {
            // Entry point of SmetniParagraf, which fills the report data for one Schetovodna. The
            // totals and slots are reset here so that each call reflects only the given schet.
            // Summing across schets is left to operator +.
            fObstoAvans = 0;
            fObstoZaAvans = 0;
            fObstoZaParag = 0;
            iObstoDniZaParag = 0;

            lstVidOsd = new List<Hashtable[]>();
            izpolzvaniOsD = new string[17];
            int i;
            for (i = 0; i <= 16; i++)
            {
                lstVidOsd.Add(new Hashtable[2]);
                lstVidOsd[i][0] = new Hashtable();
                lstVidOsd[i][1] = new Hashtable();
                izpolzvaniOsD[i] = "";
            }

            // Advance total. bSledvastMes selects each t42 item's sumaSledvast instead of
            // sumaPero; for example, items of 100 and 50 give 150.
            PeroCollection clPeraAvans = clPera.PeraPoTip(TIP_PERO.t42_AVANS_TYPE);
            for (i = 0; i < clPeraAvans.Count; i++)
            {
                if (schet.pera[clPeraAvans[i].kodPero] != null)
                {
                    fObstoAvans += bSledvastMes ? ((Tip42)schet.pera[clPeraAvans[i].kodPero]).sumaSledvast : ((Tip42)schet.pera[clPeraAvans[i].kodPero]).sumaPero;
                }
            }

            // The employee's FRZ total, the ceiling against which the advance is checked.
            decimal fSumaZaAv = schet.SumaOsD(VidOsD.FRZ, bKor);

            // When the advance exceeds that ceiling and the ceiling equals schet.maxOsd, the
            // advance is cut down to it. For example, an advance of 150 against an FRZ total of
            // 120 that equals maxOsd becomes 120. Otherwise the amount stays as it is and only a
            // warning is shown.
            if (fObstoAvans > fSumaZaAv) // Avansut nadvishava 'Za da vnesa'
            {
                if (fSumaZaAv == schet.maxOsd) // Propusna sposobnost
                    fObstoAvans = fSumaZaAv;
                else
                    MessageBox.Show("Сумата на аванса надхвърля начисленията на служителя!", "Рекапитулация по параграфи", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // Maha Avansa ot parag. spisak
            PeroCollection clPeraIzklu = new PeroCollection(clPera, false);
            // clPeraIzklu drops advance and both correction types, so those items are not counted
            // in the per-item loop below.
            clPeraIzklu.IztriiPoTipPero(new TIP_PERO[] { TIP_PERO.t42_AVANS_TYPE, TIP_PERO.t99_CORDOP_TYPE, TIP_PERO.t98_CORRECT_TYPE });

            // The Schetovodna's t96 items supply the labels for the slots.
            PeroCollection clPeraOsD = schet.pera.PeraPoTip(TIP_PERO.t96_OsD_TYPE);
            for (i = 0; i < clPeraIzklu.Count; i++)
            {
                Pero objPero;
                // The item is looked up by code and accrual, first in pera and then in otsastviq.
                // When neither has it, the item is skipped and adds nothing to any total.
                if (schet.pera[clPeraIzklu[i].kodPero, clPeraIzklu[i].nachislenie] != null)
                    objPero = schet.pera[clPeraIzklu[i].kodPero, clPeraIzklu[i].nachislenie];
                else
                    objPero = schet.otsastviq[clPeraIzklu[i].kodPero, clPeraIzklu[i].nachislenie];

                if (objPero != null)
                {
                    decimal fSuma = 0;

                    // t47 items always go to slot 10, matching the existing note that ZO is
                    // reported the same way as FRZ.
                    if (objPero.tipPero == TIP_PERO.t47_ZO_TYPE)
                    {
                        // Doxod - zakrugleno // ZO = FRZ = procent
                        int varZO = 10;
                        // The loop does not break, so when several t96 items share the variant,
                        // the last one's name becomes the label.
                        for (int j = 0; j < clPeraOsD.Count; j++)
                            if ((int)((Tip96)clPeraOsD[j]).variant == varZO)
                            {
                                izpolzvaniOsD[varZO] = clPeraOsD[j].imePero;
                            }

                        // The slot's base value is stored only by the first item that reaches an
                        // empty slot. Later items in the same call compute the same value and are
                        // not added again.
                        decimal fStoinost = schet.SumaOsD((VidOsD)varZO, otKorMesec, SravnenieData.predi); //doxod
                        if (lstVidOsd[varZO][0].Count == 0)
                            lstVidOsd[varZO][0].Add(varZO, fStoinost);

                        fSuma = objPero.zakraglenaSumaPero;
                        decimal fKor = 0, fKorProc = 0;
                        // KorekciiPoKod returns one correction and gives the other through
                        // fKorProc, and bKor selects which one is added.
                        fKor = schet.KorekciiPoKod(objPero.kodPero, objPero.nachislenie, otKorMesec, SravnenieData.predi, out fKorProc);
                        fSuma += bKor ? fKor : fKorProc; // Так като в отчета за задържания отчитаме само текущ месец, няма да сумираме корекцията, от предишен месец

                        // The key combines the item id and its percentage. A second item with the
                        // same key keeps the first amount, but its fSuma still counts toward
                        // fObstoZaParag at the end.
                        RekaptDanniKliuch kliuch = new RekaptDanniKliuch(objPero.peroId, ((Tip47)objPero).procent);
                        if (!lstVidOsd[varZO][1].ContainsKey(kliuch))
                            lstVidOsd[varZO][1].Add(kliuch, fSuma);                        
                    }
                    else if (objPero.tipPero == TIP_PERO.t64_LO_TYPE)
                    {
                        // t64 items go to the slot given by their own variant, then follow the
                        // same steps as the t47 branch.
                        int varOsd = (int)((Tip64)objPero).variant;
                        for (int j = 0; j < clPeraOsD.Count; j++)
                            if ((int)((Tip96)clPeraOsD[j]).variant == varOsd)
                            {
                                izpolzvaniOsD[varOsd] = clPeraOsD[j].imePero;
                            }

                        decimal fStoinost = schet.SumaOsD((VidOsD)varOsd, otKorMesec, SravnenieData.predi); //doxod
                        if (lstVidOsd[varOsd][0].Count == 0)
                            lstVidOsd[varOsd][0].Add(varOsd, fStoinost);

                        fSuma = objPero.zakraglenaSumaPero;
                        decimal fKor = 0, fKorProc = 0;
                        fKor = schet.KorekciiPoKod(objPero.kodPero, objPero.nachislenie, otKorMesec, SravnenieData.predi, out fKorProc);
                        fSuma += bKor ? fKor : fKorProc; // Так като в отчета за задържания отчитаме само текущ месец, няма да сумираме корекцията, от предишен месец

                        RekaptDanniKliuch kliuch = new RekaptDanniKliuch(objPero.peroId, ((Tip64)objPero).procent);
                        if (!lstVidOsd[varOsd][1].ContainsKey(kliuch))
                            lstVidOsd[varOsd][1].Add(kliuch, fSuma);
                    }
                    else if (objPero.tipPero == TIP_PERO.t97_OsVn_TYPE)
                    {
                        // t97 items go to the slot of their variant, and their base value and
                        // amount can be reduced by the advance.
                        int varOsD = (int)((Tip97)objPero).variant;
                        for (int j = 0; j < clPeraOsD.Count; j++)
                            if ((int)((Tip96)clPeraOsD[j]).variant == varOsD)
                            {
                                izpolzvaniOsD[varOsD] = clPeraOsD[j].imePero;
                            }

                        decimal fStoinost = 0;
                        // When the item belongs to the net-amount summator, the base is the
                        // smaller of that summator's total and the slot's own total. Otherwise
                        // only the slot total is used.
                        if (schet.schetovodni.sumatoriOsd[(int)sumKod.s_netoSuma].pera.SadarjaPero(objPero))
                            fStoinost = Math.Min(schet.SumaSumator(schet.schetovodni.sumatoriOsd[1], 1, bKor, otKorMesec, SravnenieData.predi, true), schet.SumaOsD((VidOsD)varOsD, otKorMesec, SravnenieData.predi));
                        else
                            fStoinost = schet.SumaOsD((VidOsD)varOsD, otKorMesec, SravnenieData.predi);
                        if (lstVidOsd[varOsD][0].Count == 0)
                            lstVidOsd[varOsD][0].Add(varOsD, fStoinost);

                        decimal fSumaAvans = 0;
                        // Only Doxod, ZO, FRZ and Neopl items carry an advance share. Items of
                        // every other variant keep fSumaAvans at 0.
                        switch (varOsD)
                        {
                            case (int)VidOsD.Doxod:
                            case (int)VidOsD.ZO:
                            case (int)VidOsD.FRZ:
                            case (int)VidOsD.Neopl:
                                izpolzvaniOsD[(int)VidOsD.Aq] = "ОсД Аванс";

                                // AVANS
                                RekaptDanniKliuch kliuchAvans = new RekaptDanniKliuch(objPero.peroId, ((Tip97)objPero).procent);
                                // Example: an advance of 120.00 at 8 percent gives 9.60. Halves
                                // are rounded away from zero at two decimals.
                                fSumaAvans = Math.Round((fObstoAvans * ((Tip97)objPero).procent) / 100, 2, MidpointRounding.AwayFromZero);
                                // The Aq slot's base value is the whole advance, stored once per
                                // call.
                                if (lstVidOsd[(int)VidOsD.Aq][0].Count == 0)
                                    lstVidOsd[(int)VidOsD.Aq][0].Add((int)VidOsD.Aq, fObstoAvans);
                                // A second item with the same id and percent keeps the first amount.
                                if (!lstVidOsd[(int)VidOsD.Aq][1].ContainsKey(kliuchAvans))
                                    lstVidOsd[(int)VidOsD.Aq][1].Add(kliuchAvans, fSumaAvans);
                                // Accumulates the advance shares of all qualifying t97 items.
                                fObstoZaAvans += fSumaAvans;

                                fStoinost -= fObstoAvans; // Obshta stoinost OsD bez avans za Doxod, NetoSuma, FRZ, Neopl
                                break;
                        };

                        // Only the rest after the advance is recorded. For example, 80.00 minus a
                        // 9.60 share gives 70.40 before the correction is added.
                        fSuma = objPero.zakraglenaSumaPero - fSumaAvans;
                        decimal fKor = 0, fKorProc = 0;
                        fKor = schet.KorekciiPoKod(objPero.kodPero, objPero.nachislenie, otKorMesec, SravnenieData.predi, out fKorProc);
                        fSuma += bKor ? fKor : fKorProc; // Так като в отчета за задържания отчитаме само текущ месец, няма да сумираме корекцията, от предишен месец

                        // Prihod, Otpusnati /tekushto + predishno zakragluvane/
                        RekaptDanniKliuch kliuch = new RekaptDanniKliuch(objPero.peroId, ((Tip97)objPero).procent);
                        if (!lstVidOsd[varOsD][1].ContainsKey(kliuch))
                            lstVidOsd[varOsD][1].Add(kliuch, fSuma);
                    }
                    else
                    {
                        // Items of any other type share the "Drug" slot with percentage 0. Their
                        // value pairs the amount with the item's days.
                        izpolzvaniOsD[(int)VidOsD.Drug] = "Drug";
                        RekaptDanniKliuch kliuch = new RekaptDanniKliuch(objPero.peroId, 0);

                        fSuma = objPero.zakraglenaSumaPero;
                        decimal fKor = 0, fKorProc = 0;
                        fKor = schet.KorekciiPoKod(objPero.kodPero, objPero.nachislenie, otKorMesec, SravnenieData.predi, out fKorProc);
                        fSuma += bKor ? fKor : fKorProc; // Так като в отчета за задържания отчитаме само текущ месец, няма да сумираме корекцията, от предишен месец

                        // Days are added even when the key already exists, just as fSuma is added
                        // at 502.
                        iObstoDniZaParag += objPero.dniPero;
                        if (!lstVidOsd[(int)VidOsD.Drug][1].ContainsKey(kliuch))
                            lstVidOsd[(int)VidOsD.Drug][1].Add(kliuch, new RekaptDanni(fSuma, objPero.dniPero));
                    }
                    // Every item found in the Schetovodna adds to the paragraph total, in all four
                    // branches.
                    fObstoZaParag += fSuma;
                }
            }

            // Zakradlqne na obshtite sumi
            fObstoAvans = Math.Round(fObstoAvans, 2, MidpointRounding.AwayFromZero);
            // Totals are rounded to two decimals with halves away from zero, so 12.345 becomes
            // 12.35.
            fObstoZaAvans = Math.Round(fObstoZaAvans, 2, MidpointRounding.AwayFromZero);
            fObstoZaParag = Math.Round(fObstoZaParag, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Renders this paragraph's report block as text, from data filled by SmetniParagraf or
        /// operator +. bAvans picks the advance layout, bOsd adds the slot base lines, bNulevi
        /// keeps zero results, bAntetka prepends the header, and razredka inserts that many blank
        /// lines before each item line.
        /// </summary>
        public string Izvejdane(bool bAvans, bool bOsd, bool bNulevi, bool bAntetka, int razredka, out int ant_shirina)
        {
            string snRez = "";

            string Linija = Zaplati.ZPGlobal.ObstiFunkcii.CenterText("Параграф", 10) + " " + Zaplati.ZPGlobal.ObstiFunkcii.CenterText("Перо", 35) + " " +
                Zaplati.ZPGlobal.ObstiFunkcii.CenterText("Сума/Процент", 16) +
                (bAvans ? Zaplati.ZPGlobal.ObstiFunkcii.CenterText("За внасяне", 16) : Zaplati.ZPGlobal.ObstiFunkcii.CenterText("Внесено", 16) + " " + Zaplati.ZPGlobal.ObstiFunkcii.CenterText("За довнасяне", 16));
            // Reports the header's length so the caller can size its own rules to the same width.
            ant_shirina = Linija.Length;

            if (bAntetka)
            {
                snRez += "\r\n" + Linija + "\r\n";
                for (int i = 0; i < Linija.Length; i++)
                    snRez += "-";
            }

            // Since && binds tighter than ||, the advance layout stops when there are no advance
            // items, or when the advance is below 0.001 and bNulevi is false. The other layout
            // stops when both amount and days are zero and bNulevi is false. Either way only the
            // optional header is returned.
            if ((bAvans && (fObstoAvans < 0.001m && !bNulevi || !SadarjaAvans())) || (!bAvans && fObstoZaParag < 0.001m && iObstoDniZaParag == 0 && !bNulevi))
                return snRez;
            else
                snRez += "\r\n" + Zaplati.ZPGlobal.ObstiFunkcii.CenterText(sIme, 10) + "\r\n";
            

            if (bAvans)
            {
                // When this test fails in the advance layout, execution falls through to the full
                // listing below instead of returning.
                if (fObstoZaAvans > 0.001m || bNulevi && SadarjaAvans())
                {
                    if (bOsd)
                        snRez += string.Format("{0} {1} {2,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText(izpolzvaniOsD[(int)VidOsD.Aq], 35),
                            lstVidOsd[(int)VidOsD.Aq][0][(int)VidOsD.Aq] == null ? 0m : (decimal)lstVidOsd[(int)VidOsD.Aq][0][(int)VidOsD.Aq]);

                    // One line per advance share, giving the percentage with three decimals and
                    // the amount with two.
                    IDictionaryEnumerator enumeratorAvans = lstVidOsd[(int)VidOsD.Aq][1].GetEnumerator();
                    while (enumeratorAvans.MoveNext())
                    {
                        for (int j = 0; j < razredka; j++)
                            snRez += "\r\n";

                        RekaptDanniKliuch k = (RekaptDanniKliuch)enumeratorAvans.Key;
                        // Each line builds a Pero from the key's id just to get its name.
                        Pero p = new Pero(k.peroID);
                        snRez += string.Format("{0} {1} {2,12:F3} %   {3,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText(p.imePero, 35), k.procent,
                            (decimal)lstVidOsd[(int)VidOsD.Aq][1][k]);
                    }

                    int i;
                    // The rule starts after 10 spaces, under the item columns, and runs to the
                    // header's width.
                    for (i = 0; i < 10; i++)
                        snRez += " ";
                    for (i = 0; i < Linija.Length - 10; i++)
                        snRez += "_";
                    snRez += "\r\n";

                    snRez += Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10) + Zaplati.ZPGlobal.ObstiFunkcii.CenterText("ОБЩО", 37) + Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 17) + string.Format("{0,12:F2} лв.", fObstoZaAvans);

                    snRez += "\r\n";
                    for (i = 0; i < Linija.Length; i++)
                        snRez += "-";

                    return snRez;
                }
            }

            // In both layouts, shows the advance base line when there is an advance or when
            // bNulevi is set and advance items exist.
            if (fObstoAvans > 0.001m || bNulevi && SadarjaAvans())
            {
                if (bOsd)
                {
                    snRez += string.Format("{0} {1} {2,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText("ОсД Аванс", 35),
                        lstVidOsd[(int)VidOsD.Aq][0][(int)VidOsD.Aq] == null ? 0m : (decimal)lstVidOsd[(int)VidOsD.Aq][0][(int)VidOsD.Aq]);

                    for (int j = 0; j < razredka; j++)
                        snRez += "\r\n";
                }
            }

            // Visits slots 0 to 15. Aq was handled above and the last slot is printed separately
            // below. A labelled slot always has a base value, because every branch that sets a
            // label also stores one.
            for (int i = 0; i < lstVidOsd.Count - 1; i++)
            {
                if (izpolzvaniOsD[i] != "" && i != (int)VidOsD.Aq)
                {
                    if (bOsd)
                        snRez += string.Format("{0} {1} {2,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText(izpolzvaniOsD[i], 35), (decimal)lstVidOsd[i][0][i]);

                    IDictionaryEnumerator enumerator = lstVidOsd[i][1].GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        for (int j = 0; j < razredka; j++)
                            snRez += "\r\n";

                        RekaptDanniKliuch k = (RekaptDanniKliuch)enumerator.Key;
                        Pero p = new Pero(k.peroID);

                        // t97 lines gain a column with that item's advance share when the
                        // paragraph has advance items. A missing key reads as null from the
                        // Hashtable and prints as 0.
                        if (p.tipPero == TIP_PERO.t97_OsVn_TYPE)
                        {
                            if (SadarjaAvans())
                            {
                                snRez += string.Format("{0} {1} {2,12:F3} %   {3,12:F2} лв. {4,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText(p.imePero, 35), k.procent,
                                    lstVidOsd[(int)VidOsD.Aq][1][k] == null ? 0m : (decimal)lstVidOsd[(int)VidOsD.Aq][1][k],
                                    (decimal)lstVidOsd[i][1][k]);
                            }
                            else
                            {
                                snRez += string.Format("{0} {1} {2,12:F3} %   {3} {4,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText(p.imePero, 35), k.procent,
                                    Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 16), (decimal)lstVidOsd[i][1][k]);
                            }
                        }
                        else
                        {
                            // Lines without an advance column are padded with 16 blanks so the
                            // amount stays in the last column.
                            snRez += string.Format("{0} {1} {2,12:F3} %   {3} {4,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText(p.imePero, 35), k.procent,
                             Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 16), (decimal)lstVidOsd[i][1][k]);
                        }

                    }
                }
            }

            // Items of the other type print their RekaptDanni stoinost unformatted, 14 wide,
            // instead of a percentage.
            if (izpolzvaniOsD[(int)VidOsD.Drug] != "")
            {
                IDictionaryEnumerator enumerator = lstVidOsd[(int)VidOsD.Drug][1].GetEnumerator();
                while (enumerator.MoveNext())
                {
                    for (int j = 0; j < razredka; j++)
                        snRez += "\r\n";

                    Pero p = new Pero(((RekaptDanniKliuch)enumerator.Key).peroID);
                    RekaptDanni x = (RekaptDanni)lstVidOsd[(int)VidOsD.Drug][1][enumerator.Key];
                    snRez += string.Format("{0} {1} {2,14}   {3} {4,12:F2} лв.\r\n", Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10), Zaplati.ZPGlobal.ObstiFunkcii.CenterText(p.imePero, 35), x.stoinost,
                            Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 16), x.suma);
                }
            }

            {
                int i;

                for (i = 0; i < 10; i++)
                    snRez += " ";
                for (i = 0; i < Linija.Length - 10; i++)
                    snRez += "_";
                snRez += "\r\n";

                // Without other-type items, the total row shows advance shares and the paragraph
                // total. With them, it shows the summed days in place of the advance column.
                if (izpolzvaniOsD[(int)VidOsD.Drug] == "" || izpolzvaniOsD[(int)VidOsD.Drug] == null)
                    snRez += Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10) + Zaplati.ZPGlobal.ObstiFunkcii.CenterText("ОБЩО", 37) + Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 17) + string.Format("{0,12:F2} лв. {1,12:F2} лв.", fObstoZaAvans, fObstoZaParag);
                else
                    snRez += Zaplati.ZPGlobal.ObstiFunkcii.CenterText("", 10) + Zaplati.ZPGlobal.ObstiFunkcii.CenterText("ОБЩО", 37) + string.Format("{0,14}   {1,16} {2,12:F2} лв.", iObstoDniZaParag, "", fObstoZaParag);
            }

            snRez += "\r\n";
            for (int i = 0; i < Linija.Length; i++)
                snRez += "-";

            return snRez;
        }

        #endregion


        #region Metodi za DB
        /// <summary>
        /// Dobavq izbraniq Paragraf v tablicata paragrafi
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            // Paired with the check in ObnoviDB: ids above 0 update and ids below 1 insert, so for
            // any int the two methods never call each other back.
            if (this.iPar_id > 0)
                return ObnoviDB(trans);

            SqlCommand com = new SqlCommand("sp_InsertParagraf");
            // With a transaction, the command joins that transaction's connection and the caller
            // keeps ownership. Without one, a new connection is opened here and closed in finally.
            if (trans == null)
                com.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
            {
                com.Transaction = trans;
                com.Connection = trans.Connection;
            }

            com.CommandType = CommandType.StoredProcedure;
            com.Parameters.Add("@par_id", SqlDbType.Int).Direction = ParameterDirection.Output;
            com.Parameters.AddWithValue("@ime", sIme);
            com.Parameters.AddWithValue("@info", sInfo);
            com.Parameters.AddWithValue("@dop_ime", sDopIme);
            com.Parameters.AddWithValue("@osn", sOsn);
            com.Parameters.AddWithValue("@dop_osn", sDopOsn);
            com.Parameters.AddWithValue("@rodeni", (int)enRodeni);
            com.Parameters.AddWithValue("@rab_mesec", dRabMesec);
            // The insert stores the item and VO lists in the same procedure call, as the text of
            // each collection's ToString.
            com.Parameters.AddWithValue("@pera_list", pera.ToString());
            com.Parameters.AddWithValue("@vo_list", vo.ToString());
            com.Parameters.AddWithValue("@bezk", bBezkasovo ? 1 : 0);
            com.Parameters.AddWithValue("@bic", sBic);
            com.Parameters.AddWithValue("@iban", sIban);
            com.Parameters.AddWithValue("@bezkosn", sBezkOsn);

            try
            {
                if (com.Connection.State == ConnectionState.Closed)
                    com.Connection.Open();

                com.ExecuteNonQuery();
                // The new key from the procedure's output parameter is written back, so later
                // saves take the update path.
                iPar_id = (int)com.Parameters["@par_id"].Value;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paragraf::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    com.Connection.Close();
            }

            return true;
        }

        /// <summary>
        /// Iztriva izbraniq Paragraf ot tablicata paragrafi.
        /// </summary>
        public bool IztriiDB(SqlTransaction trans)
        {
            // Ids below 1 have no row to delete, so the method returns false without touching the
            // database.
            if (iPar_id < 1)
                return false;

            SqlCommand com = new SqlCommand("delete from paragrafi where par_id = " + iPar_id.ToString());
            if (trans == null)
                com.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
            {
                com.Transaction = trans;
                com.Connection = trans.Connection;
            }
            try
            {
                if (com.Connection.State == ConnectionState.Closed)
                    com.Connection.Open();

                int iResult = com.ExecuteNonQuery();
                // Returns false when no row matched the id, even though the statement itself
                // succeeded.
                if (iResult < 1)
                    return false;
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paragraf::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    com.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Obnovqva parametrite na izbraniq Paragraf
        /// </summary>
        public bool ObnoviDB(SqlTransaction trans)
        {
            // Unsaved paragraphs are inserted instead; see the matching check in DobaviDB.
            if (iPar_id < 1)
                return DobaviDB(trans);

            SqlCommand com = new SqlCommand();
            if (trans == null)
                com.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
            {
                com.Transaction = trans;
                com.Connection = trans.Connection;
            }

            com.CommandText = "update paragrafi set par_ime = @ime, par_info = @info, par_dop_ime = @dop_ime, par_osn = @osn, par_dop_osn = @dop_osn, " +
                "par_rodeni = @rodeni, par_rab_mesec = @rab_mesec, par_bezkosig = @bezk, par_bezkbic = @bic, par_bezkiban = @iban, par_bezkosn = @bezkosn " +
                "where par_id = @par_id";
            // Null strings are sent as empty strings.
            com.Parameters.AddWithValue("@ime", sIme ?? "");
            com.Parameters.AddWithValue("@info", sInfo ?? "");
            com.Parameters.AddWithValue("@dop_ime", sDopIme ?? "");
            com.Parameters.AddWithValue("@osn", sOsn ?? "");
            com.Parameters.AddWithValue("@dop_osn", sDopOsn ?? "");
            com.Parameters.AddWithValue("@rodeni", (int)enRodeni);
            // Only the date part of the working month is stored.
            com.Parameters.AddWithValue("@rab_mesec", dRabMesec.Date);
            com.Parameters.AddWithValue("@bezk", bBezkasovo ? 1 : 0);
            com.Parameters.AddWithValue("@bic", sBic ?? "");
            com.Parameters.AddWithValue("@iban", sIban ?? "");
            com.Parameters.AddWithValue("@bezkosn", sBezkOsn ?? "");
            com.Parameters.AddWithValue("@par_id", iPar_id);

            try
            {
                if (com.Connection.State == ConnectionState.Closed)
                    com.Connection.Open();

                // When no row matched the id, the item and VO lists are left untouched and false
                // is returned.
                if (com.ExecuteNonQuery() <= 0)
                    return false;

                // The same command, connection and transaction are reused. Parameters are cleared
                // because each procedure takes a different set. Without a transaction, each of the
                // three statements commits on its own.
                com.CommandText = "sp_ObnoviPeraParagraf";
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.Clear();
                com.Parameters.AddWithValue("@par_id", iPar_id);
                com.Parameters.AddWithValue("@pera_list", clPera.ToString());
                com.ExecuteNonQuery();

                // CommandType stays StoredProcedure from the previous step.
                com.CommandText = "sp_ObnoviVOParagraf";
                com.Parameters.Clear();
                com.Parameters.AddWithValue("@par_id", iPar_id);
                com.Parameters.AddWithValue("@vo_list", clVo.ToString());
                com.ExecuteNonQuery();

            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paragraf::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    com.Connection.Close();
            }

            return true;
        }

        /// <summary>
        /// Moves this instance to the next month and saves it as a new row. The id is reset to 0 so
        /// that DobaviDB inserts rather than updates. AddMonths keeps the day of the month and
        /// clamps it at the month's end. On failure it throws after DobaviDB has already shown its
        /// message, and the instance keeps the new month.
        /// </summary>
        public bool KopiraiSlMesec(SqlTransaction trans)
        {
            this.dRabMesec = this.dRabMesec.AddMonths(1);
            this.iPar_id = 0;
            if (!this.DobaviDB(trans))
                throw new PrikliuchvaneException("Грешка при прехвърлянето на параграфите!");

            return true;
        }
        #endregion

        #region Staticni metodi
        /// <summary>
        /// Appends the month's paragraph names to spisak in name order without clearing it first.
        /// On error it shows a message and keeps the names already added.
        /// </summary>
        public static void PopalniSpisak(IList spisak, DateTime mesec)
        {
            SqlConnection con = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand com = new SqlCommand("select par_ime from paragrafi where par_rab_mesec = '" + mesec.ToString("MM-dd-yyyy") + "' order by par_ime", con);
            try
            {
                con.Open();
                SqlDataReader rdr = com.ExecuteReader();
                while (rdr.Read())
                    spisak.Add(rdr[0].ToString());
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paragraf::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }
        }

        /// <summary>
        /// Uses the caller's connection, which must already be open; the connection is neither
        /// opened nor closed here. Exceptions are not caught and go to the caller.
        /// </summary>
        public static List<Paragraf> ParagrafiVMesec(DateTime mes, SqlConnection conn)
        {
            List<Paragraf> lstRez = new List<Paragraf>();

            SqlCommand com = new SqlCommand("select * from paragrafi where par_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "'", conn);
            SqlDataReader rdr = com.ExecuteReader();
            while (rdr.Read())
                lstRez.Add(new Paragraf(rdr));
            rdr.Close();

            return lstRez;
        }

        /// <summary>
        /// Returns the month's paragraphs whose par_bezkosig is nonzero. On error it shows a
        /// message and returns whatever was read before the failure.
        /// </summary>
        public static List<Paragraf> ParagrafiBezkasovo(DateTime mes)
        {
            List<Paragraf> lstRez = new List<Paragraf>();

            SqlConnection con = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand com = new SqlCommand("select * from paragrafi where par_rab_mesec = '" + mes.ToString("MM-dd-yyyy") + "' and par_bezkosig <> 0", con);
            try
            {
                con.Open();
                SqlDataReader rdr = com.ExecuteReader();
                while (rdr.Read())
                    lstRez.Add(new Paragraf(rdr));
                rdr.Close();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Paragraf::ParagrafiBezkasovo", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                con.Close();
            }

            return lstRez;
        }
        #endregion

        #region Processing Operators
        /// <summary>
        /// Adds two report results, for example to total a paragraph over many Schetovodna. The
        /// result starts as a copy of par1, so par1 needs slot data. Its cloned tables receive the
        /// sums, and neither operand is changed.
        /// </summary>
        public static Paragraf operator +(Paragraf par1, Paragraf par2)
        {
            Paragraf parRez = new Paragraf(par1);
            parRez.fObstoAvans += par2.fObstoAvans;
            parRez.fObstoZaAvans += par2.fObstoZaAvans;
            parRez.fObstoZaParag += par2.fObstoZaParag;
            parRez.iObstoDniZaParag += par2.iObstoDniZaParag;

            int i = 0;
            // Merges slots 0 to 15. A slot that par2 uses takes par2's label, adds par2's base
            // value, and sums amounts key by key. For example, 10.00 and 12.50 under the same key
            // give 22.50.
            for (i = 0; i < 16; i++)
            {
                IDictionaryEnumerator enumerator;
                if (par2.izpolzvaniOsD[i] != "")
                {
                    parRez.izpolzvaniOsD[i] = par2.izpolzvaniOsD[i];

                    // When par1's slot has no base value yet, par2's value is taken over as it is.
                    if (parRez.lstVidOsd[i][0].Count == 0)
                        parRez.lstVidOsd[i][0].Add(i, par2.lstVidOsd[i][0][i]);
                    else
                        parRez.lstVidOsd[i][0][i] = (decimal)parRez.lstVidOsd[i][0][i] + (decimal)par2.lstVidOsd[i][0][i];

                    enumerator = par2.lstVidOsd[i][1].GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        // The Hashtable indexer returns null for a missing key, which is how a key
                        // that is new to the result is detected.
                        if (parRez.lstVidOsd[i][1][enumerator.Key] == null)
                            parRez.lstVidOsd[i][1].Add(enumerator.Key, enumerator.Value);
                        else
                            parRez.lstVidOsd[i][1][enumerator.Key] = (decimal)parRez.lstVidOsd[i][1][enumerator.Key] + (decimal)enumerator.Value;
                    }
                }
            }

            // After the loop, i is 16. This last slot holds RekaptDanni values, so they are merged
            // with that type's + operator, and no base value is merged for it.
            if (par2.izpolzvaniOsD[i] != "")
            {
                parRez.izpolzvaniOsD[i] = par2.izpolzvaniOsD[i];

                IDictionaryEnumerator enumerator = par2.lstVidOsd[i][1].GetEnumerator();
                while (enumerator.MoveNext())
                {
                    if (parRez.lstVidOsd[i][1][enumerator.Key] == null)
                        parRez.lstVidOsd[i][1].Add(enumerator.Key, enumerator.Value);
                    else
                        parRez.lstVidOsd[i][1][enumerator.Key] = (RekaptDanni)parRez.lstVidOsd[i][1][enumerator.Key] + (RekaptDanni)enumerator.Value;
                }
            }

            return parRez;
        }
        #endregion
    }
}
