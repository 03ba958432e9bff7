/*
 * Describes one column of a report definition: its number, two header texts, width, data type, a
 * source field, a comparison filter and a bit flag that packs the hidden state and the header and
 * data alignment. PopalniSpisak reads every column row of a given ObstaSpravka from the os_poleta
 * table and appends one OS_pole per row to the caller's list, linking each back to that report.
 * The comparison value is kept as a string and parsed by the source field's type, or as сума when
 * no source is set, so iztochnik should be assigned before stoinostSravnenie.
 */
namespace Zaplati.Spravki
{
	using System;
	using System.Collections;
	using System.Windows.Forms;
	using Zaplati.ZPClasses;
	using Zaplati.ZPLichenSastav;

	public class OS_pole
	{
		/// <summary>
		/// Bit values packed into iFlag: 1 marks the column hidden, 2, 4 and 8 select left, centre
		/// or right header alignment, and 16, 32 and 64 do the same for the data cells.
		/// </summary>
		private const int osp_f_skrito = 1;
		private const int osp_f_zlqv = 2;
		private const int osp_f_zsreda = 4;
		private const int osp_f_zdqsno = 8;
		private const int osp_f_dlqv = 16;
		private const int osp_f_dsreda = 32;
		private const int osp_f_ddqsno = 64;

		private int iNo;
		private string sZaglavie;
		private string sZaglavie2;
		private int iShirina;
		private int iFlag;
		private OS_drugi enDrugi;
		private string sSravnenie;
		private string sSravnenieSt;
		private TipDanni enTip;

		private ObstaSpravka csObstaSpravka;
		private PoleIztochnik csIztochnik;

		/// <summary>
		/// Allowed comparison operators; operatorSravnenie ignores any value not in this list.
		/// </summary>
		public static string[] Sravneniq = {"*",
												"=",
												"<>",
												">",
												">=",
												"<",
												"<="
											  };

		/// <summary>
		/// Each entry's position is the numeric value of its TipDanni member, because tipstr casts
		/// the index to the enum, so this order must stay in step with the enum.
		/// </summary>
		public static string[] Tipove = {   "маска",
											"текст",
											"код",
											"целочислен",
											"десетичен",
											"сума",
											"дата",
											"стаж",
											"процент"
										};

		/// <summary>
		/// A new column has no filter (operator * and an empty value) and drugi set to Няма.
		/// </summary>
		public OS_pole() {
			sSravnenie = "*";
			sSravnenieSt = "";
			enDrugi = OS_drugi.Няма;
		}

		public TipDanni tip {
			get {return enTip;}
			set {enTip = value;}
		}
		/// <summary>
		/// The setter casts the index of the matching Tipove entry to TipDanni, and a string not in
		/// Tipove leaves the type unchanged; the getter returns the enum member name.
		/// </summary>
		public string tipstr {
			get {return enTip.ToString();}
			set {
				for (int i=0;i<Tipove.Length;i++)
					if (value == Tipove[i])
						enTip = (TipDanni)i;
			}
		}
		/// <summary>
		/// Only sum, decimal and integer columns are totalled.
		/// </summary>
		public bool sumira {
			get {
				switch (enTip){
					case  TipDanni.сума:
	  				case  TipDanni.десетичен:
	  				case  TipDanni.целочислен:
			 			return true;
				}
				return false;
			}
		}
		public int flag {
			get {return iFlag;}
			set {iFlag = value;}
		}
		public bool skrito {
			get {return ((iFlag & osp_f_skrito) != 0);}
			// Sets or clears only bit 1, leaving the alignment bits untouched.
			set {
				int mask = osp_f_skrito;
				if (value)
					iFlag |=  mask;
				else
					iFlag &= ~mask;
			}
		}
		public int nomer {
			get {return iNo;}
			set {iNo = value;}
		}
		public string zaglavie {
			get {return sZaglavie;}
			set {sZaglavie = value;}
		}
		public string zaglavie2 {
			get {return sZaglavie2;}
			set {sZaglavie2 = value;}
		}
		public int shirina {
			get {return iShirina;}
			set {iShirina = value;}
		}
		public HorizontalAlignment posZaglavie {
			// Left is tested before centre, so if both bits were set the header reads as left;
			// with none of the three bits set, as with flag 0, the result is Right.
			get {
				if ((iFlag & osp_f_zlqv) != 0)
					return HorizontalAlignment.Left;
				if ((iFlag & osp_f_zsreda) != 0)
					return HorizontalAlignment.Center;
				return HorizontalAlignment.Right;
			}
			set {
				// All three header bits are cleared first so that exactly one remains set; for
				// example flag 3 (hidden plus left) set to Center becomes 1 | 4 = 5.
				int mask = osp_f_zlqv | osp_f_zsreda | osp_f_zdqsno;
				iFlag &= ~mask;

				switch (value){
					case HorizontalAlignment.Left:
						iFlag |= osp_f_zlqv;
						break;
					case HorizontalAlignment.Center:
						iFlag |= osp_f_zsreda;
						break;
					case HorizontalAlignment.Right:
						iFlag |= osp_f_zdqsno;
						break;
				}
			}
		}
		public HorizontalAlignment posDanni {
			// Same decoding as posZaglavie but on bits 16, 32 and 64, so header and data alignment
			// are independent.
			get {
				if ((iFlag & osp_f_dlqv) != 0)
					return HorizontalAlignment.Left;
				if ((iFlag & osp_f_dsreda) != 0)
					return HorizontalAlignment.Center;
				return HorizontalAlignment.Right;
			}
			set {
				int mask = osp_f_dlqv | osp_f_dsreda | osp_f_ddqsno;
				iFlag &= ~mask;

				switch (value){
					case HorizontalAlignment.Left:
						iFlag |= osp_f_dlqv;
						break;
					case HorizontalAlignment.Center:
						iFlag |= osp_f_dsreda;
						break;
					case HorizontalAlignment.Right:
						iFlag |= osp_f_ddqsno;
						break;
				}
			}
		}

		public ObstaSpravka obstaSpravka {
			get {return csObstaSpravka;}
			set {csObstaSpravka = value;}
		}
		public PoleIztochnik iztochnik {
			get {return csIztochnik;}
			set {csIztochnik = value;}
		}
		public OS_drugi drugi {
			get {return enDrugi;}
			set {enDrugi = value;}
		}
		public string operatorSravnenie {
			get {return sSravnenie;}
			// Only a value found in Sravneniq is stored; anything else, including null, keeps the
			// previous operator.
			set {
				foreach (string s in Sravneniq)
					if (s == value)
						sSravnenie = value;
			}
		}
		public object stoinostSravnenie {
			// null clears the value; otherwise the text is parsed and stored only if parsing
			// succeeds, in the form ParseStoinost leaves in ss, and a failed parse keeps the old
			// value.
			set {
				if (value == null)
					sSravnenieSt = "";
				else {
					string ss = value.ToString();
					bool ok = false;
					if (csIztochnik == null)
						ok = TipDanniServiz.ParseStoinost(ref ss, TipDanni.сума);
					else
						ok = TipDanniServiz.ParseStoinost(ref ss, csIztochnik.tip);

					if (ok)
						sSravnenieSt = ss;
				}
			}
			// Converts the stored string using the same type choice as the setter, so changing
			// iztochnik afterwards changes how the stored text is read.
			get {
				if (csIztochnik == null)
					return TipDanniServiz.ParseStoinost(TipDanni.сума, sSravnenieSt);
				return TipDanniServiz.ParseStoinost(csIztochnik.tip, sSravnenieSt);
			}
		}
		public static void PopalniSpisak(ObstaSpravka os, IList spisak){
		   System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
		   System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand("select * " +
		   											" from os_poleta" +
													" where os_id = @os_id",   conn);
		   cmd.Parameters.AddWithValue("@os_id", os.osID);
		   try {
				conn.Open();
				System.Data.SqlClient.SqlDataReader rd = cmd.ExecuteReader();

				while (rd.Read())	{
		   	  		OS_pole os_p = new OS_pole();
		   	  		os_p.obstaSpravka = os;

		   	  		// A NULL pi_id means the column has no source field; otherwise a PoleIztochnik
		   	  		// is built from the id.
		   	  		if (rd.IsDBNull(rd.GetOrdinal("pi_id")))
		   	  				os_p.iztochnik = null;
		   	  		else
							os_p.iztochnik = new PoleIztochnik((long)rd["pi_id"]);

					os_p.drugi		= (OS_drugi)((int)rd["os_pole_drugi"]);
		   	  		os_p.nomer 		= (int)rd["os_pole_nom"];
		   	  		os_p.flag 		= (int)rd["os_pole_flag"];
		   	  		os_p.shirina	= (int)rd["os_pole_shirina"];
		   	  		// The fields are written directly, bypassing the operatorSravnenie and
		   	  		// stoinostSravnenie checks, so the stored text is kept as is.
		   	  		os_p.sSravnenie = rd["os_pole_sravnenie"].ToString();
		   	  		os_p.sSravnenieSt = rd["os_pole_sravnenie_st"].ToString();
		   	  		os_p.zaglavie  	= rd["os_pole_zaglavie"].ToString();
		   	  		os_p.zaglavie2 	= rd["os_pole_zaglavie2"].ToString();
		   	  		os_p.tip 		= (TipDanni)((int)rd["os_pole_tip"]);

		   	  		// Rows are appended in reader order; if a later row fails, the rows already
		   	  		// added stay in spisak.
		   	  		spisak.Add(os_p);
		   		}
		   } catch (Exception exc) {
		    	// The error is shown to the user and not rethrown, so the caller gets no signal
		    	// beyond a possibly partial list.
		    	MessageBox.Show (exc.Message, "OS_pole::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
		   } finally {
		    	// Runs on success and on failure, so the connection is closed either way.
		    	conn.Close();
		   }
		}
	}
}
