/*
 * Models one absence entry, a Pero holding a list of DanniOtsastvie periods tied to the accounting
 * record csSchet. ZarediDanniSchet fills the list from schet_pera rows, and SmetniDni derives each
 * period's day counts by clipping it to the month and to the record's otData–doData range. Reading
 * dniPero reruns SmetniDni while either done-flag is false. DobaviDB inserts every period and
 * writes the returned id back into otsID, and ObnoviDB deletes and then re-inserts. KopiraiSlMesec
 * carries periods that are still running into the record's month and marks their days in the
 * owner's schedule string, while Tip11SumaDen turns an earlier base month found by
 * NachalenMesecOtsastvie into a daily sum.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using System.Collections;
using System.Collections.Generic;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Period order in arrOts matters: the date indexer returns the first match, and the print
    /// lists pair rows by position.
    /// </summary>
    [Serializable]
    public class Otsastvie: Pero
    {
        /// <summary>
        /// Holds the periods in list order; the indexers, counts, inserts and print rows all walk
        /// it from index 0.
        /// </summary>
        protected List<DanniOtsastvie> arrOts;
        /// <summary>
        /// Set by PokajiDialog just before the dialog is initialised and shown.
        /// </summary>
        protected DanniOtsastvie danniOts;
        /// <summary>
        /// Set true by SmetniDni; nothing in this class sets it back to false, so after the first
        /// count, later recounts through dniPero depend on bSmetnataSuma.
        /// </summary>
        protected bool bSmetnatiDni;

        /// <summary>
        /// The list is created before ZarediSchetovodna runs, so any loading it triggers has a list
        /// to fill.
        /// </summary>
        public Otsastvie(int pero_id, int schet_id)
            : base(pero_id)  
        {
            arrOts = new List<DanniOtsastvie>();
            ZarediSchetovodna(schet_id);
        }

        /// <summary>
        /// Same as the id constructor, but it takes an already built Schetovodna, which is also
        /// handed to the base.
        /// </summary>
        public Otsastvie(int pero_id, Schetovodna schet)
            : base(pero_id, schet) 
        {
            arrOts = new List<DanniOtsastvie>();
            ZarediSchetovodna(schet);
        }

        /// <summary>
        /// Only the empty list is set up; no record is attached, so members that read csSchet need
        /// one set first.
        /// </summary>
        public Otsastvie()
        {
            arrOts = new List<DanniOtsastvie>();
        }

        #region Properties

        /// <summary>
        /// Returns the live list itself; assigning a new list does not recount days or reset
        /// bSmetnatiDni.
        /// </summary>
        public List<DanniOtsastvie> otsastviq
        {
            get { return arrOts; }
            set { arrOts = value; }
        }

        /// <summary>
        /// Byte index, so only positions 0–255 are reachable; an index past Count throws
        /// ArgumentOutOfRangeException from List.
        /// </summary>
        public DanniOtsastvie this[byte index]
        {
            get { return arrOts[index]; }
            set { arrOts[index] = value; }
        }

        /// <summary>
        /// Linear scan with inclusive bounds that returns the first period containing the date, or
        /// null if none does. For example, with periods 3–10 and 8–15, the 9th returns the first
        /// one.
        /// </summary>
        public DanniOtsastvie this[DateTime data]
        {
            get 
            { 
                for (int i = 0; i < arrOts.Count; i++ )
                    if (arrOts[i].otData <= data && arrOts[i].doData >= data)
                        return arrOts[i];
                return null;
            }
        }

        /// <summary>
        /// SmetniDni refreshes iDniPero before the base value is read, so the getter can trigger
        /// database lookups and the warnings raised in KraiOtsastvie.
        /// </summary>
        public override int dniPero
        {
            get
            {
                if (!bSmetnatiDni || !bSmetnataSuma)
                    SmetniDni();
                return base.dniPero;
            }
            set
            {
                base.dniPero = value;
            }
        }

        public int broi
        {
            get { return arrOts.Count; }
        }

        /// <summary>
        /// Adds up dniMes over all periods; these are the in-month days written by SmetniDni or
        /// read back with stored sums.
        /// </summary>
        public int obstoDni
        {
            get 
            {
                int iDni = 0;

                for (byte i = 0; i < arrOts.Count; i++)
                {
                    iDni += this[i].dniMes;
                }

                return iDni;
            }
        }

        /// <summary>
        /// Builds one label per period in list order. For working months before the year threshold
        /// in the check, it prefixes the coefficient as a percent, so 0.8 and 5 days give
        /// "80.0%,5д". Koeficient runs once per period, with its database reads.
        /// </summary>
        public virtual String[] danni
        {
            get
            {
                List<String> arr = new List<String>();

                for (byte i = 0; i < broi; i++)
                {
                   if (csSchet.rabMesec.Year < 2007)
                        arr.Add((Koeficient() * 100).ToString() + "%," + this[i].dniSchet + "д");
                    else
                        arr.Add(this[i].dniSchet + "д");
                }

                return arr.ToArray();
            }
        }

        /// <summary>
        /// Column order matches the two-argument indexer: position 0 is days and position 1 is the
        /// month's sum.
        /// </summary>
        public override String[] poleta
        {
            get
            {
                String[] poleta = new String[2];
                poleta[0] = "Дни::3";
                poleta[1] = "Сума за месеца::5";
                return poleta;
            }
        }
        #endregion

        #region Indexer
        /// <summary>
        /// The tip argument is not used. Index 0 asks ownerKad for the days from otDen to
        /// doData.Day under this code. Index 1 rounds sumaPero to two places half away from zero
        /// (12.345 gives 12.35), and any other index returns a boxed int 0.
        /// </summary>
        public override Object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return csSchet.ownerKad.GetDniOtsastvie(csSchet.otDen, csSchet.doData.Day, iKodPero);
                    case 1:
                        return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    default:                        
                        return 0;
                }
            }
        }
        #endregion   
   
        #region Database methods

        /// <summary>
        /// An empty list returns true without touching the database. With no transaction it opens
        /// its own connection and closes it in finally; with one it uses the transaction's
        /// connection and leaves that connection open. A single command is reused, with its
        /// parameter values reassigned for every period.
        /// </summary>
        public override bool DobaviDB(SqlTransaction trans)
        {
            if (arrOts.Count == 0)
                return true;

            SqlCommand command = new SqlCommand("sp_InsertOtsastvie");
            if (trans == null)
                command.Connection = new SqlConnection(Global.strPredprConn);
            else
                command.Connection = trans.Connection;
            command.Transaction = trans;
            command.CommandType = CommandType.StoredProcedure;

            // The procedure returns the new row id through this output parameter; it is read after
            // each execute.
            SqlParameter param1 = new SqlParameter("@id", SqlDbType.BigInt);
            param1.Direction = ParameterDirection.Output;
            command.Parameters.Add(param1);

            command.Parameters.Add("@pero_id", SqlDbType.Int);
            command.Parameters.Add("@schet_id", SqlDbType.Int);
            command.Parameters.Add("@parv", SqlDbType.DateTime);
            command.Parameters.Add("@nach", SqlDbType.DateTime);
            command.Parameters.Add("@krai", SqlDbType.DateTime);

            try
            {
                // Opens only when closed, so a connection from the caller's transaction is used as
                // is.
                if (command.Connection.State == ConnectionState.Closed)
                    command.Connection.Open();

                for (byte i = 0; i < arrOts.Count; i++)
                {
                    command.Parameters["@pero_id"].Value = iPero_id;
                    command.Parameters["@schet_id"].Value = csSchet.schetID;
                    command.Parameters["@parv"].Value = this[i].nachaloParvBoln;
                    command.Parameters["@nach"].Value = this[i].otData;
                    command.Parameters["@krai"].Value = this[i].doData;
                    command.ExecuteNonQuery();
                    // The id is stored on the period so the follow-up update below can target the
                    // row just inserted.
                    this[i].otsID = (long)command.Parameters["@id"].Value;

                    // For this type the period kind is saved as an int in int1, the column the
                    // loader reads back into vidBrem.
                    if (enTipPero == TIP_PERO.t23_BREMIR_TYPE)
                    {
                        SqlCommand cmd23 = new SqlCommand();
                        cmd23.Connection = command.Connection;
                        cmd23.Transaction = trans;                        
                        cmd23.CommandText = "update schet_pera set int1 = @int1 where id = @id";
                        cmd23.Parameters.AddWithValue("@int1", (int)this[i].vidBrem);
                        cmd23.Parameters.AddWithValue("@id", this[i].otsID);
                        cmd23.ExecuteNonQuery();
                    }

                    // For this type procentRabotodatel is saved in double1, which the loader reads
                    // back as reader[7].
                    if (enTipPero == TIP_PERO.t25_BOLNR_TYPE)
                    {
                        SqlCommand cmd25 = new SqlCommand();
                        cmd25.Connection = command.Connection;
                        cmd25.Transaction = trans;
                        cmd25.CommandText = "update schet_pera set double1 = @double1 where id = @id";
                        cmd25.Parameters.AddWithValue("@double1", this[i].procentRabotodatel);
                        cmd25.Parameters.AddWithValue("@id", this[i].otsID);
                        cmd25.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception error)
            {
                // Rows inserted before the failure stay in place unless the caller rolls back its
                // transaction.
                MessageBox.Show(error.Message, "Otsastvie::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection this method opened itself is closed here.
                if (trans == null)
                    command.Connection.Close();
            }

            return true;
        }

        public override bool IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        /// <summary>
        /// Deletes, then re-inserts the current list. Without a transaction the two steps run on
        /// separate connections, so a failed insert leaves the old rows already deleted.
        /// </summary>
        public override bool ObnoviDB(SqlTransaction trans)
        {     
            if (IztriiDB(trans) == false)
                return false;

            if (DobaviDB(trans) == false)
                return false;

            return true;
        }

        #endregion

        #region Metodi

        /// <summary>
        /// Resets the total, then for each period stores in dniMes the days from its start, raised
        /// to rabMesec, to its end, capped at the month's last day. It then adds to the total the
        /// days that overlap the record's otData–doData range, stored in dniSchet.
        /// </summary>
        public void SmetniDni()
        {
            iDniPero = 0;
            for (byte i = 0; i < arrOts.Count; i++)
            {
                // KraiOtsastvie runs here on every recount, so its warnings can show again each
                // time the days are recomputed.
                this[i].dniMes = KadarCollection.GetDniOtsastvie(csSchet.schetovodni.kadID, NachaloOtsastvie(this[i].otData).Day,
                    KraiOtsastvie(this[i].doData, arrOts[i].nachaloParvBoln, i).Day, iKodPero, csSchet.rabMesec);

                DateTime otD, doD;

                // A period that lies wholly outside the record's range adds nothing, and its
                // dniSchet keeps whatever value it held before.
                if (csSchet.otData > this[i].doData || this[i].otData > csSchet.doData)
                    continue;

                // Clips to the overlap. For example, with a record range of 1–15 and a period of
                // 10–20, otD is the 10th and doD is the 15th.
                if (this[i].doData > csSchet.doData)
                    doD = csSchet.doData;
                else
                    doD = this[i].doData;

                if (this[i].otData > csSchet.otData)
                    otD = this[i].otData;
                else
                    otD = csSchet.otData;


                // Sick-leave types call the lookup with the extra true argument; all other types
                // use the five-argument form.
                if(Pero.IsBoln(this.enTipPero))
                    this[i].dniSchet = KadarCollection.GetDniOtsastvie(csSchet.schetovodni.kadID, otD.Day,
                    doD.Day, iKodPero, csSchet.rabMesec, true);
                else
                    this[i].dniSchet = KadarCollection.GetDniOtsastvie(csSchet.schetovodni.kadID, otD.Day,
                    doD.Day, iKodPero, csSchet.rabMesec);

                iDniPero += this[i].dniSchet;
            }
            bSmetnatiDni = true;
        }

        /// <summary>
        /// The staj values come from GetStaj for the month, and birth data comes from KadarPoRed at
        /// otData. The result is 0.0 or 0.8. For example, with iSEGOD 0, iGodini 2 and a year gap
        /// of 18, it returns 0.0 if dataRajdane.AddYears(18) is on or before doData, and 0.8 if it
        /// is later.
        /// </summary>
        public virtual decimal Koeficient()
        {
            int iSEGOD, iGodini, iMesec;
            KadarCollection.GetStaj(csSchet.schetovodni.kadID, csSchet.rabMesec, out iSEGOD, out iGodini, out iMesec, 1);

            KadarPoRed kadar = new KadarPoRed(csSchet.schetovodni.kadID, csSchet.otData);

            // When the date is unknown it warns and decides on the staj values alone: 0.8 if
            // iSEGOD is at least 1 or iGodini is at least 6, otherwise 0.0.
            if (kadar.dataRajdane == Konstanti.NullDate)
            {
                MessageBox.Show("Датата на раждане не може да бъде определена.", "Отсъствие", MessageBoxButtons.OK, MessageBoxIcon.Warning);                                  
                return (iSEGOD >= 1 || iGodini >= 6) ? (decimal)0.8 : (decimal)0.0;
            }

            if (iSEGOD < 1 && iGodini < 6 && csSchet.rabMesec.Year - kadar.dataRajdane.Year >= 18 &&
                !(csSchet.rabMesec.Year - kadar.dataRajdane.Year == 18 && kadar.dataRajdane.AddYears(18) > csSchet.doData))
                return (decimal)0.0;

            return (decimal)0.8;
        }

        #endregion

        #region Zadelqne na danni

        /// <summary>
        /// Clears the list and the running sum and day totals, then reloads from its own
        /// connection. The query takes rows for this pero from every schetovodna with the same
        /// kadID and month, so rows from several records of that month end up in one list, ordered
        /// by date1.
        /// </summary>
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            arrOts.Clear();
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "select id, date1, date2, date3, int1, double4, int4, double1 from schet_pera where pero_id = @pero_id and schet_id in " +
                "(select schet_id from schetovodna where kad_id = @kad_id and rab_mesec = @rab_mesec and flag & 2 = @flag) order by date1";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@kad_id", csSchet.schetovodni.kadID);
            // Only the date part of rabMesec is sent, so a time component cannot break the
            // equality match.
            command.Parameters.Add("@rab_mesec", SqlDbType.DateTime).Value = csSchet.rabMesec.Date;
            // Bit 2 of flag must be set when izvajdaneKorekcii is true and clear when it is false.
            // For example, flag 3 gives 3 & 2 = 2 and matches only the first case.
            command.Parameters.AddWithValue("@flag", csSchet.schetovodni.promBazi.izvajdaneKorekcii ? 2 : 0);

            try
            {
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                DanniOtsastvie danni;
                fSumaPero = 0;
                iDniPero = 0;

                while (reader.Read())
                {                   
                    danni = null;

                    // A null date1 becomes Konstanti.NullDate as the first constructor argument.
                    if (reader.IsDBNull(1)) //Bez datata "Do"
                        danni = new DanniOtsastvie(Konstanti.NullDate, (DateTime)reader[2], (DateTime)reader[3]);
                    else
                        danni = new DanniOtsastvie((DateTime)reader[1], (DateTime)reader[2], (DateTime)reader[3]);

                    danni.otsID = (long)reader[0];

                    if (enTipPero == TIP_PERO.t23_BREMIR_TYPE)
                    {
                        // A null int1 defaults to do135dni.
                        if (reader.IsDBNull(4))
                            danni.vidBrem = VidBremennost.do135dni;
                        else
                            danni.vidBrem = (VidBremennost)(int)reader[4];
                    }

                    // A null double1 means 100; the stored value arrives as decimal and is
                    // narrowed to float.
                    if (reader.IsDBNull(7))
                        danni.procentRabotodatel = 100;
                    else
                        danni.procentRabotodatel = (float)(decimal)reader[7];

                    // Stored sum and in-month days are taken only when sums are marked final and
                    // double4 is present. This matches bSmetnataSuma, which is set from the same
                    // flag at the top.
                    if (csSchet.prikliucheniSumi && reader.IsDBNull(5) == false)
                    {
                        danni.suma = (Decimal)reader[5];
                        danni.dniMes = (int)reader[6];
                        fSumaPero += danni.suma;
                        iDniPero += danni.dniMes;
                    }

                    arrOts.Add(danni);
                }
            }
            catch (Exception error)
            {
                // On error the list keeps the rows read so far, and the totals reflect only those
                // rows.
                MessageBox.Show(error.Message, "Otsastvie::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
        }

        /// <summary>
        /// Same load on the caller's connection, which must already be open. The reader is closed
        /// on success so the connection can run further commands, and the connection itself is left
        /// open.
        /// </summary>
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            arrOts.Clear();            
            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "select id, date1, date2, date3, int1, double4, int4, double1 from schet_pera where pero_id = @pero_id and schet_id in " +
                "(select schet_id from schetovodna where kad_id = @kad_id and rab_mesec = @rab_mesec and flag & 2 = @flag) order by date1";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@kad_id", csSchet.schetovodni.kadID);
            command.Parameters.Add("@rab_mesec", SqlDbType.DateTime).Value = csSchet.rabMesec.Date;
            command.Parameters.AddWithValue("@flag", csSchet.schetovodni.promBazi.izvajdaneKorekcii ? 2 : 0);

            try
            {
                SqlDataReader reader = command.ExecuteReader();
                DanniOtsastvie danni;
                fSumaPero = 0;
                iDniPero = 0;

                while (reader.Read())
                {                   
                    danni = null;

                    if (reader.IsDBNull(1)) //Bez datata "Do"
                        danni = new DanniOtsastvie(Konstanti.NullDate, (DateTime)reader[2], (DateTime)reader[3]);
                    else
                        danni = new DanniOtsastvie((DateTime)reader[1], (DateTime)reader[2], (DateTime)reader[3]);

                    danni.otsID = (long)reader[0];

                    if (enTipPero == TIP_PERO.t23_BREMIR_TYPE)
                    {
                        if (reader.IsDBNull(4))
                            danni.vidBrem = VidBremennost.do135dni;
                        else
                            danni.vidBrem = (VidBremennost)(int)reader[4];
                    }

                    if (reader.IsDBNull(7))
                        danni.procentRabotodatel = 100;
                    else
                        danni.procentRabotodatel = (float)(decimal)reader[7];

                    if (csSchet.prikliucheniSumi && reader.IsDBNull(5) == false)
                    {
                        danni.suma = (Decimal)reader[5];
                        danni.dniMes = (int)reader[6];
                        fSumaPero += danni.suma;
                        iDniPero += danni.dniMes;
                    }

                    arrOts.Add(danni);
                }

                reader.Close();
            }
            catch (Exception error)
            {
                MessageBox.Show(error.Message, "Otsastvie::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }
        #endregion

        #region Kopirane

        /// <summary>
        /// First drops periods whose doData is earlier than rabMesec; the i-- keeps the loop on the
        /// element that shifted into the removed slot. The remaining periods are inserted, and the
        /// schedule is updated for the first period only.
        /// </summary>
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            for (int i = 0; i < arrOts.Count; i++)			
                if (arrOts[i].doData < csSchet.rabMesec)
                {
					arrOts.RemoveAt(i);
					i--;
				}

			if (arrOts.Count > 0)
			{
				if (DobaviDB(trans) == false)
					return false;

				#region Promqna grafik na kadrovika

				byte i = 0;
				// Day range for index 0 is its start, or day 1 if it began earlier, through its
				// end, or the month's last day if it runs past it. For example, a period from the
				// prior month's 20th to the 10th marks days 1–10, array slots 0–9.
				int nachDen = this[i].otData < csSchet.rabMesec ? 1 : this[i].otData.Day;				
				int krDen = this[i].doData > new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month,
					DateTime.DaysInMonth(csSchet.rabMesec.Year, csSchet.rabMesec.Month)) ?
					DateTime.DaysInMonth(csSchet.rabMesec.Year, csSchet.rabMesec.Month) : this[i].doData.Day;
				// Both split strings must have at least krDen entries, since slots up to krDen - 1
				// are written.
				String[] otrDni = csSchet.ownerKad.otraboteniDni.Split(';');
				String[] grafik = csSchet.ownerKad.grafik.grafik.Split(';');
				for (int d = nachDen - 1; d < krDen; d++)
				{										
					// Entries starting with X or x keep a lowercase x prefix before the schedule
					// value and code. Others are replaced only for the t25 type or when they are a
					// single character, and the rest stay unchanged.
					if (otrDni[d].StartsWith("X") || otrDni[d].StartsWith("x"))
						otrDni[d] = "x" + grafik[d] + iKodPero;
					else
						if (enTipPero == TIP_PERO.t25_BOLNR_TYPE || otrDni[d].Length == 1)
							otrDni[d] = "" + grafik[d] + iKodPero;
				}
				// The rebuilt string is saved within the same transaction as the inserts.
				return csSchet.ownerKad.SetOtrDni(Grafik.MasivKamString(otrDni), trans);
				#endregion
			}
            return true;
        }

        #endregion

        #region Spisak pechat        

        /// <summary>
        /// When csSchet.obsta is true, a single row is built from Pero's own pokajiDanni and
        /// pokajiSuma. Otherwise there is one row per printed period; the two arrays line up
        /// because both keep only periods with dniSchet &gt; 0, in list order.
        /// </summary>
        public override void DobaviVSpisak(IList spisak, bool bSuma)
        {
            if (csSchet.obsta == true)
            {
                spisak.Add(new SchetPero(this, base.pokajiDanni(), base.pokajiSuma(), bSuma));
                return;
            }

            String[] pokSum = pokajiSuma();
            String[] pokDan = pokajiDanni();
            for (int i = 0; i < pokSum.Length; i++)
                spisak.Add(new SchetPero(this, pokDan[i], pokSum[i], bSuma));
        }

        /// <summary>
        /// Reads the labels once, then keeps periods with positive dniSchet. The code is
        /// right-aligned in 3 characters and the name left-aligned in 32, so code 7 starts the line
        /// with "  7. ".
        /// </summary>
        public virtual String[] pokajiDanni()
        {
            ArrayList arr = new ArrayList();

            String[] danni = this.danni;
            for (byte i = 0; i < broi; i++)
                if (this[i].dniSchet > 0)
                    arr.Add(String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni[i]));

            return (String[])arr.ToArray(typeof(String));
        }

        /// <summary>
        /// Makes sure sums exist through SmetniSuma first, then prints each kept sum right-aligned
        /// in 8 characters with two decimals, so 123.4 becomes "  123.40".
        /// </summary>
        public virtual String[] pokajiSuma()
        {
            if (!bSmetnataSuma) SmetniSuma();
            ArrayList arr = new ArrayList();

            for (byte i = 0; i < broi; i++)
            {
                if (this[i].dniSchet > 0)
                    arr.Add(String.Format("{0,3}. {1,-32}{2,8}", iKodPero, sImePero, this[i].suma.ToString("0.00")));
            }

            return (String[])arr.ToArray(typeof(String));
        }
        #endregion

        #region Dialog

        protected virtual void InitDialog(IWin32Window owner)
        {
            base.InitDialog();
            // A non-null owner that is not a Form throws InvalidCastException here.
            form.Owner = (Form)owner;
        }

        /// <summary>
        /// The form is disposed once ShowDialog returns, so a later call depends on InitDialog to
        /// supply a usable form.
        /// </summary>
        public virtual DialogResult PokajiDialog(DanniOtsastvie danni, IWin32Window owner)
        {
            //Initialize Form values
            danniOts = danni;

            //Inicializira danni
            InitDialog(owner);

            //Chete se
            DialogResult dialResult = form.ShowDialog();

            form.Dispose();

            return dialResult;
        }

        protected override void ObrabotiDanni()
        {
            base.ObrabotiDanni();
        }

        #endregion

        #region Min mesec za izchisliavane na suma-ta

        /// <summary>
        /// Starts at the month before data, so January steps back to December of the prior year. It
        /// then walks backwards until a month in clStariSumi has otrDni of at least otrd, and
        /// returns the first day of that month. For example, with data in March, otrd 10, February
        /// at 8 and January at 12, it returns January 1.
        /// </summary>
        public DateTime NachalenMesecOtsastvie(DateTime data, int otrd)
        {
            DateTime godMes = new DateTime(data.Month == 1 ? data.Year - 1 : data.Year, data.Month == 1 ? 12 : data.Month - 1, 1);
            StariSumiGodina sumi = csSchet.clStariSumi[godMes.Year];

            while (sumi != null)
            {
                if (sumi[godMes.Month - 1].otrDni >= otrd)
                    return godMes;

                godMes = godMes.AddMonths(-1);
                // The year object is swapped only when stepping below its godina; the walk ends
                // when the collection returns null for a year.
                if (godMes.Year < sumi.godina)
                    sumi = csSchet.clStariSumi[godMes.Year];
            }

            // The warning shows only for working months before the year threshold in the check;
            // NullDate is returned either way.
            if (csSchet.rabMesec.Year < 2009)
                MessageBox.Show("Няма валиден базов месец, върху който да се изчисли сумата на отсъствието!", palnoIme, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return Konstanti.NullDate;
        }

		/// <summary>
		/// Same walk as the instance overload, but it reads the given schet and uses a fixed
		/// caption for the warning.
		/// </summary>
		public static DateTime NachalenMesecOtsastvie(Schetovodna schet, DateTime data, int otrd)
		{
			DateTime godMes = new DateTime(data.Month == 1 ? data.Year - 1 : data.Year, data.Month == 1 ? 12 : data.Month - 1, 1);
			StariSumiGodina sumi = schet.clStariSumi[godMes.Year];

			while (sumi != null)
			{
				if (sumi[godMes.Month - 1].otrDni >= otrd)
					return godMes;

				godMes = godMes.AddMonths(-1);
				if (godMes.Year < sumi.godina)
					sumi = schet.clStariSumi[godMes.Year];
			}

			if (schet.rabMesec.Year < 2009)
				MessageBox.Show("Няма валиден базов месец, върху който да се изчисли сумата на отсъствието!", 
					"Otsastvie::NachalenMesecOtsastvie", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return Konstanti.NullDate;
		}
        #endregion

        #region Koregirane na sekniata v otd. sl.mesec
        /// <summary>
        /// Nachaloto na otsastvieto ne moje da bude predi nachaloto na slq.to.
        /// </summary>
        public DateTime NachaloOtsastvie(DateTime data)
        {
            // Returns the later of the two dates. For example, a start before the month's first
            // day becomes rabMesec.
            return data > csSchet.rabMesec ? data : csSchet.rabMesec;
        }

        /// <summary>
        /// Krainata data na pokrit. otsastvie ne moje da bude sled kraia na katuk slq.
        /// Pokriti otsastviq sled uvoln-ne ne se dopuskat.
        /// </summary>
        public DateTime KraiOtsastvie(DateTime data, DateTime nachParv, byte otsix)
        {
            // Result is the earlier of data and the last day of rabMesec's month, so in a 30-day
            // month an end date in the next month becomes the 30th. The warnings below never
            // change the returned date.
            DateTime pData;
            pData = new DateTime(csSchet.rabMesec.Year, csSchet.rabMesec.Month,
                                DateTime.DaysInMonth(csSchet.rabMesec.Year, csSchet.rabMesec.Month));

            if (data < pData)
                pData = data;

            switch (this.enTipPero)
            {
                case TIP_PERO.t11_REDOTP_TYPE:
                case TIP_PERO.t22_GLD23G_TYPE:
                case TIP_PERO.t24_GLD2G_TYPE:
                case TIP_PERO.t28_ABSINFO_TYPE:
                case TIP_PERO.t114_NPOL_TYPE:
                case TIP_PERO.t116_NPOR_TYPE:
                    NazUvoPeriodCollection nazUvo = new NazUvoPeriodCollection(csSchet.schetovodni.kadID);
                    // Warns when a dismissal date is on record and falls before the capped end
                    // date.
                    if (nazUvo.GetDateUvo(pData) != Konstanti.NullDateNazUvo &&
                        nazUvo.GetDateUvo(pData) < pData)
                        MessageBox.Show("Отсъствието продължава след уволнението!", palnoIme, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case TIP_PERO.t23_BREMIR_TYPE:
                    // The +1 makes the count inclusive, so a period ending on its starting day
                    // counts as 1. otsix must be a valid index into arrOts for this type.
                    if ((pData - nachParv).Days + 1 > Konstanti.dniBremennostRajdane
                        && arrOts[otsix].vidBrem == VidBremennost.do135dni)
                        MessageBox.Show("Отпускът по майчинство надхвърля " + Konstanti.dniBremennostRajdane + " дни!"
                            , palnoIme, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                case TIP_PERO.t25_BOLNR_TYPE:
                    break;
                case TIP_PERO.t26_BOLN26_TYPE:
                    break;
                case TIP_PERO.t27_BOLN27_TYPE:
                    break;
                case TIP_PERO.t115_NPOLTS_TYPE:
                    break;
            }
            return pData;
        }

        #endregion

        #region Metodi za izchisliavane na denevnata suma

        /// <summary>
        /// Finds the base month, then computes bpoSuma / otrDni, scaled by rabDni / rabDniMes when
        /// dniKoef is true or the month is before the threshold. For example, 1000 / 20 = 50, and
        /// with 22 and 20 working days that gives 55.00.
        /// </summary>
        public decimal Tip11SumaDen(DateTime data, bool indexirane, int minOtrd, bool dniKoef)
        {
            //ne e graniica, a minimalno obuv.trudovo za njakoi drugi mesec
            DateTime nacMes = NachalenMesecOtsastvie(data, minOtrd);
            // With no base month or a near-zero base sum, the fallback divides fBPOPM by
            // srMesKoef5 from the threshold month onward, or by the month's working days in the
            // earlier year range. It returns 0 when fBPOPM is not positive.
            if (nacMes == Konstanti.NullDate || csSchet.clStariSumi[nacMes.Year][nacMes.Month - 1].bpoSuma < 0.01M)
            {
                if (csSchet.fBPOPM > 0)
                {
                    if (csSchet.rabMesec >= new DateTime(2013, 1, 1))
                        return Math.Round(csSchet.fBPOPM / csSchet.schetovodni.promBazi.srMesKoef5, 2, MidpointRounding.AwayFromZero);
                    else if (csSchet.rabMesec.Year > 2008)                
                        return Math.Round(csSchet.fBPOPM / csSchet.grafik.rabDni, 2, MidpointRounding.AwayFromZero);
                }
                else
                    return 0;
            }

            int otrDni = csSchet.clStariSumi[nacMes.Year][nacMes.Month - 1].otrDni;
            int rabDni = csSchet.clStariSumi[nacMes.Year][nacMes.Month - 1].rabDni;
            Decimal sumaBPO = csSchet.clStariSumi[nacMes.Year][nacMes.Month - 1].bpoSuma;
            int rabDniMes = csSchet.grafik.rabDni;

            Decimal fZaSuma;
            if (dniKoef || csSchet.rabMesec < new DateTime(2013, 1, 1))
                fZaSuma = (sumaBPO / otrDni) * ((decimal)rabDni / rabDniMes);
            else
                fZaSuma = (sumaBPO / otrDni);

            //Indexirane na sumata
            if (indexirane)
            {
                Decimal fBPOPM = csSchet.clStariSumi[nacMes.Year][nacMes.Month - 1].bpoPMSuma;
                // Indexing applies only when the base month's bpoPMSuma exceeds 0.01, and it only
                // ever scales upward. For example, bpoPM 900 against 600 gives 1.5, so 55.00
                // becomes 82.50.
                if (fBPOPM > 0.01M)
                {
                    Decimal fKoef = Math.Max(csSchet.bpoPM, fBPOPM) / fBPOPM;
                    if (fKoef > 1)
                        fZaSuma *= fKoef;
                }
            }

            // Rounded to two places with midpoints away from zero.
            return Math.Round(fZaSuma, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Static form of the same calculation for a given schet. It takes working days from a
        /// newly built Grafik, and only a missing base month, not a near-zero base sum, sends it to
        /// the fallback.
        /// </summary>
        public static decimal Tip11SumaDen(Schetovodna schet, DateTime data, bool indexirane, int minOtrd, bool dniKoef)
        {
            //ne e graniica, a minimalno obuv.trudovo za njakoi drugi mesec
            DateTime nacMes = Otsastvie.NachalenMesecOtsastvie(schet, data, minOtrd);
            if (nacMes == Konstanti.NullDate)
            {
                if (schet.fBPOPM > 0)
                {
                    if (schet.rabMesec >= new DateTime(2013, 1, 1))
                        return Math.Round(schet.fBPOPM / schet.schetovodni.promBazi.srMesKoef5, 2, MidpointRounding.AwayFromZero);
                    else if (schet.rabMesec.Year > 2008)
                        return Math.Round(schet.fBPOPM / schet.grafik.rabDni, 2, MidpointRounding.AwayFromZero);
                }
                else
                    return 0;
            }

            int otrDni = schet.clStariSumi[nacMes.Year][nacMes.Month - 1].otrDni;
            int rabDni = schet.clStariSumi[nacMes.Year][nacMes.Month - 1].rabDni;
            Decimal sumaBPO = schet.clStariSumi[nacMes.Year][nacMes.Month - 1].bpoSuma;
            int rabDniMes = new Grafik(schet.schetovodni.kadID, schet.rabMesec).rabDni;

            Decimal fZaSuma;
            if (dniKoef || schet.rabMesec < new DateTime(2013, 1, 1))
                fZaSuma = (sumaBPO / otrDni) * ((decimal)rabDni / rabDniMes);
            else
                fZaSuma = (sumaBPO / otrDni);

            //Indexirane na sumata
            if (indexirane)
            {
                Decimal fBPOPM = schet.clStariSumi[nacMes.Year][nacMes.Month - 1].bpoPMSuma;
                if (fBPOPM > 0.01M)
                {
                    Decimal fKoef = Math.Max(schet.bpoPM, fBPOPM) / fBPOPM;
                    if (fKoef > 1)
                        fZaSuma *= fKoef;
                }
            }

            return Math.Round(fZaSuma, 2, MidpointRounding.AwayFromZero);
        }

        #endregion
    }
}
