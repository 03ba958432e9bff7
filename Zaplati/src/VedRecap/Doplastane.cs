/*
 * Computes and formats a recalculation record: the difference between an employee's newer and
 * older payroll sheet for the same work month. Payroll lines flagged as summed are split into
 * gross sum, additional deductions, social, health and union amounts, and a net amount. The
 * amounts come either from two sheets passed in directly or from the first two sheets a database
 * query finds for an employee and month. The code classifies deductions with four static
 * summators, so InitSumatori must run before any sheet-based constructor, or the SadarjaPero calls
 * fail on null. The + and - operators combine records into totals, and Text renders one
 * fixed-width report line.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati.VedRecap
{
    public class Doplastane
    {
        private int iKad_id;
        private string sSlNo, sIme;
        private DateTime dDataDopl;

		/// <summary>
		/// All amounts are differences (newer minus older) and start at zero; SmqtaneSumi
		/// accumulates into them with += and -=, so it is called only once per instance.
		/// </summary>
		private decimal fSuma, fDod, fLO, fLoSr, fZO, fZoSr, fDzpo, fDzpoSr, fProfChlVnos, fChistaSuma;

        private long iStaraVedID, iNovaVedID;

        // sumatorite, koito se sumirat doplastaniq
        private static Sumator smrDoo   = null;
		/// <summary>
		/// These summators are static and shared by every instance, so a second InitSumatori call
		/// with another month changes how all later records classify deductions.
		/// </summary>
		private static Sumator smrDzpo  = null;
		private static Sumator smrSoc   = null;
        private static Sumator smrZoSoc = null;

        /// <summary>
        /// Makes an empty record with kad id -1 and the date 1753-01-01, the smallest value SQL
        /// Server's datetime type accepts; the operators use it as the base for their results.
        /// </summary>
        public Doplastane()
        {
            iKad_id = -1;
            sSlNo = sIme = "";
			dDataDopl = new DateTime(1753, 1, 1);
			fChistaSuma = 0;
        }

        /// <summary>
        /// Copies the employee and payment date from the newer sheet, then fills all amounts from
        /// the two sheets.
        /// </summary>
        public Doplastane(Vedomost nova, Vedomost stara)
        {
	        fChistaSuma = 0;
            iKad_id = nova.kadID;
            dDataDopl = nova.plastane;
            iStaraVedID = stara.vedID;
            iNovaVedID = nova.vedID;

            SmqtaneSumi(nova, stara);
		}

		public Doplastane(int kad_id, DateTime mes)
		{
	        fChistaSuma = 0;
			SqlConnection sqlCngHDD = new SqlConnection(Global.strPredprConn);
			SqlCommand sqlCmdHDD = new SqlCommand();
			sqlCmdHDD.Connection = sqlCngHDD;

			// The query returns sheet ids only for an employee who has more than one sheet in the
			// month, ordered by payment date, so the earliest sheet comes first.
			sqlCmdHDD.CommandText = String.Format("select ved_id from vedomosti " +
				"where kad_id in (select kad_id from vedomosti where kad_id in ({0}) and ved_rab_mesec = '{1}' " +
				"group by kad_id having count(kad_id) > 1) and ved_rab_mesec = '{1}' order by kad_id, ved_plastane", kad_id, 
				mes.ToString("MM-dd-yyyy"));

			Vedomost nova = null, stara = null;

			try
			{
				sqlCngHDD.Open();
				
				SqlDataReader sqlReadHDD = sqlCmdHDD.ExecuteReader();

				// Only the first two rows are read; a third or later sheet in the same month is
				// ignored. Fewer than two rows leaves kad id -1 and returns with all amounts at
				// zero; finally still closes the connection.
				if(sqlReadHDD.Read())
				{
					nova = new Vedomost((long)sqlReadHDD[0]);
				}
				else
				{
					iKad_id = -1;
					return;
				}

				if(sqlReadHDD.Read())
				{
					stara = new Vedomost((long)sqlReadHDD[0]);
				}
				else
				{
					iKad_id = -1;
					return;
				}
				
			}
			catch(Exception greshka)
			{
				MessageBox.Show(greshka.Message, "Doplastane(kad_id, mes)", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // After an error one or both sheets can still be null, and the check below then
                // returns before any amounts are computed.
                iKad_id = -1;
			}
			finally
			{
				sqlCngHDD.Close();
			}

			if(stara == null || nova == null)
			{
				return;
			}

            // Rows are ordered by payment date, so "stara" holds the later (new) sheet here.
            iKad_id = stara.kadID;
            dDataDopl = stara.plastane;
            // The ids follow the swapped roles, so novaVedID is always the later sheet's id.
            iStaraVedID = nova.vedID;
            iNovaVedID = stara.vedID;

            SmqtaneSumi(stara, nova);
    	}

        /// <summary>
        /// Adds the newer sheet's lines and subtracts the older sheet's, so every bucket holds a
        /// change. Example: accruals 1000 new and 900 old give fSuma 100; DOO deductions 138 new
        /// and 124.20 old give fLO 13.80; the net is then 86.20.
        /// </summary>
        void SmqtaneSumi(Vedomost nova, Vedomost stara)
	    {
            // smq novata vedomost
		    int i = 0;

		    for(i = 0; i < nova.nachisleniq.Count; ++i)
		    {
				if(((VedPero)nova.nachisleniq[i]).sumira)
				{
					fSuma += ((VedPero)nova.nachisleniq[i]).suma;
				}
		    }

		    for(i = 0; i < nova.udrajki.Count; ++i)
		    {
  				if(((VedPero)nova.udrajki[i]).sumira)
				{
					// Looks up the deduction definition by the correction code if it is non-zero,
					// else by the line's own code.
					Pero prsPero = (Pero)Pero.udrajki[(((VedPero)nova.udrajki[i]).korKod == 0)?((VedPero)nova.udrajki[i]).kod : ((VedPero)nova.udrajki[i]).korKod];

					// dopylnitelno otchisleniq
					if(prsPero.tipPero == TIP_PERO.t40_DOD_TYPE || prsPero.tipPero == TIP_PERO.t41_DODI_TYPE)
					{
						// Only this bucket is rounded at each step; the other buckets round once,
						// through the net amount at the end.
						fDod = Math.Round(fDod + ((VedPero)nova.udrajki[i]).suma, 2, MidpointRounding.AwayFromZero);
					}
					else if(smrDoo.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fLO += ((VedPero)nova.udrajki[i]).suma;
					}
					else if(smrDzpo.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fDzpo += ((VedPero)nova.udrajki[i]).suma;
					}
					else if(smrSoc.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fLoSr += ((VedPero)nova.udrajki[i]).suma;
					}
					else if(smrZoSoc.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fZoSr += ((VedPero)nova.udrajki[i]).suma;
					}
					else if(prsPero.tipPero == TIP_PERO.t47_ZO_TYPE)
					{
						fZO += ((VedPero)nova.udrajki[i]).suma;
					}
					else if(prsPero.tipPero == TIP_PERO.t60_PROFS_TYPE)
					{
						fProfChlVnos += ((VedPero)nova.udrajki[i]).suma;
					}
					else if(prsPero.tipPero == TIP_PERO.t49_BEZKP_TYPE) // 49
					{
					}
					else
					{
						fSuma -= ((VedPero)nova.udrajki[i]).suma;
					}
				}
		    }
		
            // smq staraq vedomost
		
		    for(i = 0; i < stara.nachisleniq.Count; ++i)
		    {
				// Lines from the older sheet use the opposite sign of the newer-sheet loops above.
				if(((VedPero)stara.nachisleniq[i]).sumira)
				{
					fSuma -= ((VedPero)stara.nachisleniq[i]).suma;
				}
		    }

		    for(i = 0; i < stara.udrajki.Count; ++i)
		    {
  				if(((VedPero)stara.udrajki[i]).sumira)
				{
					Pero prsPero = (Pero)Pero.udrajki[(((VedPero)stara.udrajki[i]).korKod == 0)?((VedPero)stara.udrajki[i]).kod : ((VedPero)stara.udrajki[i]).korKod];

					// dopylnitelno otchisleniq
					if(prsPero.tipPero == TIP_PERO.t40_DOD_TYPE || prsPero.tipPero == TIP_PERO.t41_DODI_TYPE)
					{
						fDod = Math.Round(fDod - ((VedPero)stara.udrajki[i]).suma, 2, MidpointRounding.AwayFromZero);
					}
					else if(smrDoo.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fLO -= ((VedPero)stara.udrajki[i]).suma;
					}
					else if(smrDzpo.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fDzpo -= ((VedPero)stara.udrajki[i]).suma;
					}
					else if(smrSoc.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fLoSr -= ((VedPero)stara.udrajki[i]).suma;
					}
					else if(smrZoSoc.SadarjaPero(prsPero.kodPero, prsPero.nachislenie))
					{
						fZoSr -= ((VedPero)stara.udrajki[i]).suma;
					}
					else if(prsPero.tipPero == TIP_PERO.t47_ZO_TYPE)
					{
						fZO -= ((VedPero)stara.udrajki[i]).suma;
					}
					else if(prsPero.tipPero == TIP_PERO.t60_PROFS_TYPE)
					{
						fProfChlVnos -= ((VedPero)stara.udrajki[i]).suma;
					}
					else if(prsPero.tipPero == TIP_PERO.t49_BEZKP_TYPE) // 49
					{
					}
					else
					{
						fSuma += ((VedPero)stara.udrajki[i]).suma;
					}
				}
		    }
		
		    // The net is gross minus every deduction bucket. fDzpoSr is not part of it.
		    fChistaSuma = Math.Round(fSuma - fDod - fDzpo - fLO - fLoSr - fZO - fZoSr - fProfChlVnos, 2, MidpointRounding.AwayFromZero);

	    }

        public long novaVedID { get { return iNovaVedID; } }
        public long staraVedID { get { return iStaraVedID; } }

        public string ime
        {
            set { sIme = value; }
            get { return sIme; }
        }

        public string slNo
        {
            set { sSlNo = value; }
            get { return sSlNo; }
        }

        public DateTime dataDoplastane { get { return dDataDopl; } }

        public decimal suma { get { return fSuma; } }
	    public decimal dod { get { return fDod; } }
	    public decimal lo { get { return fLO; } }
	    public decimal loSr { get { return fLoSr; } }
	    public decimal dzpo { get { return fDzpo; } }
	    public decimal dzpoSr { get { return fDzpoSr; } }
	    public decimal zo { get { return fZO; } }
	    public decimal zoSr { get { return fZoSr; } }
	    public decimal profChlenskiVnos { get { return fProfChlVnos; } }
	    public decimal chistaSuma { get { return fChistaSuma; } }

	    /// <summary>
	    /// Each line starts with CRLF and uses fixed column widths. The pension and health columns
	    /// show the base plus its Sr amount, for example lo 13.80 and loSr 2.00 print as 15.80.
	    /// </summary>
	    public string Text()
		{
		    string str = "";
		
		    str += 
				"\r\n"
				+ " " + string.Format("{0,-12}", slNo) 
				+ " " + string.Format("{0,-33}", ime)
				+ " " + string.Format("{0,10}", dDataDopl.ToString("dd-MM-yyyy")) 
				+ " " + string.Format("{0,12:F2}", suma)
				+ " " + string.Format("{0,12:F2}", dod)  
				+ " " + string.Format("{0,12:F2}", dzpo)
				+ " " + string.Format("{0,12:F2}", lo + loSr)
				+ " " + string.Format("{0,12:F2}", zo + zoSr)
				+ " " + string.Format("{0,12:F2}", profChlenskiVnos) 
				+ " " + string.Format("{0,12:F2}", chistaSuma)
				+ "   ..........";
		
		    return str;

	    }

	    /// <summary>
	    /// Combines the two records field by field, rounding each field to 2 places away from zero,
	    /// for example 10.005 becomes 10.01. The net is combined directly rather than recomputed,
	    /// and the result keeps the empty identity of the default constructor.
	    /// </summary>
	    public static Doplastane operator +(Doplastane dop1, Doplastane dop2)
	    {
			Doplastane ret = new Doplastane();
			
			ret.fSuma = Math.Round(dop1.fSuma + dop2.fSuma, 2, MidpointRounding.AwayFromZero);
			ret.fDod = Math.Round(dop1.fDod + dop2.fDod, 2, MidpointRounding.AwayFromZero);
			ret.fDzpo = Math.Round(dop1.fDzpo + dop2.fDzpo, 2, MidpointRounding.AwayFromZero);
			ret.fDzpoSr = Math.Round(dop1.fDzpoSr + dop2.fDzpoSr, 2, MidpointRounding.AwayFromZero);
			ret.fLO = Math.Round(dop1.fLO + dop2.fLO, 2, MidpointRounding.AwayFromZero);
			ret.fLoSr = Math.Round(dop1.fLoSr + dop2.fLoSr, 2, MidpointRounding.AwayFromZero);
			ret.fZO = Math.Round(dop1.fZO + dop2.fZO, 2, MidpointRounding.AwayFromZero);
			ret.fZoSr = Math.Round(dop1.fZoSr + dop2.fZoSr, 2, MidpointRounding.AwayFromZero);
			ret.fProfChlVnos = Math.Round(dop1.fProfChlVnos + dop2.fProfChlVnos, 2, MidpointRounding.AwayFromZero);
			ret.fChistaSuma = Math.Round(dop1.fChistaSuma + dop2.fChistaSuma, 2, MidpointRounding.AwayFromZero);

			return ret;
        }

        /// <summary>
        /// The same as +, with each field of dop2 subtracted from dop1.
        /// </summary>
        public static Doplastane operator -(Doplastane dop1, Doplastane dop2)
        {
			Doplastane ret = new Doplastane();
			
			ret.fSuma = Math.Round(dop1.fSuma - dop2.fSuma, 2, MidpointRounding.AwayFromZero);
			ret.fDod = Math.Round(dop1.fDod - dop2.fDod, 2, MidpointRounding.AwayFromZero);
			ret.fDzpo = Math.Round(dop1.fDzpo - dop2.fDzpo, 2, MidpointRounding.AwayFromZero);
			ret.fDzpoSr = Math.Round(dop1.fDzpoSr - dop2.fDzpoSr, 2, MidpointRounding.AwayFromZero);
			ret.fLO = Math.Round(dop1.fLO - dop2.fLO, 2, MidpointRounding.AwayFromZero);
			ret.fLoSr = Math.Round(dop1.fLoSr - dop2.fLoSr, 2, MidpointRounding.AwayFromZero);
			ret.fZO = Math.Round(dop1.fZO - dop2.fZO, 2, MidpointRounding.AwayFromZero);
			ret.fZoSr = Math.Round(dop1.fZoSr - dop2.fZoSr, 2, MidpointRounding.AwayFromZero);
			ret.fProfChlVnos = Math.Round(dop1.fProfChlVnos - dop2.fProfChlVnos, 2, MidpointRounding.AwayFromZero);
			ret.fChistaSuma = Math.Round(dop1.fChistaSuma - dop2.fChistaSuma, 2, MidpointRounding.AwayFromZero);

			return ret;
        }

        public static void InitSumatori(DateTime rabMesec)
        {
			// The DOO and DZPO groups each merge the items of two summators into one, while the Sr
			// and health-social groups use one summator each. Every group is built for the given
			// work month.
			smrDoo = new Sumator(-103, true, rabMesec);
			smrDoo.pera.Dobavi(new Sumator(-104, true, rabMesec).pera);
			smrDzpo = new Sumator(-106, true, rabMesec);
			smrDzpo.pera.Dobavi(new Sumator(-107, true, rabMesec).pera);
			smrSoc = new Sumator(-108, true, rabMesec);
			smrZoSoc = new Sumator(-105, true, rabMesec);
        }
    }
}
