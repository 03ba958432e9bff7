/*
 * Represents one entry of the incoming journal and maps it to and from the dnevnik table and its
 * child table dnevnik_periodi. Constructors load an entry in several ways: by payment id, by entry
 * number and month, by entry id, or from a reader row. Other constructors start a new entry and
 * take the next free entry number for the month or the year. Zaredi and ZarediPeriodi fill the
 * fields and the period list, and every loading path that reads the periods closes its own reader
 * first. DobaviDB inserts through a stored procedure and ObnoviDB updates with SQL; each hands off
 * to the other according to whether the entry id is set, and both then rewrite the period rows
 * through DobaviPeriodi. Four boolean fields are stored packed into a single integer column as
 * bits 1, 2, 4 and 8.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// One journal row plus its per-month period list. Document type 0 is the sick-leave case: only
	/// then do the sick-leave number, year and series, the start date and the extended fields
	/// apply. Instances sort by entry number through both IComparable and IComparer.
	/// </summary>
	[Serializable]
	public class DnevnikZapis : OperaciiDB, IComparable, IComparer<DnevnikZapis>
	{
		/// <summary>
		/// Zero means the entry is not stored yet; the idots constructor sets -1 after a load
		/// error. Positive values make DobaviDB update rather than insert, and make Equals compare
		/// by id.
		/// </summary>
		private long     iDnID;			// код
		private int      iKadID;		// код на работник
		/// <summary>
		/// Assigned as the current maximum plus one, within a month or a year depending on an
		/// application setting; see the constructors that take no id.
		/// </summary>
		private int      iVhNo;			// пореден номер на влизане в дневника
		private DateTime dMesec;		// месец
		private DateTime dDataZapis;	// дата, кога е записано в дневника
		/// <summary>
		/// Zero stands for "no payment": Zaredi maps a database NULL to 0, and ObnoviDB writes 0
		/// back as NULL.
		/// </summary>
		private long     iOtsID;		// код на операцията (плащане) в конкретен месец
		private int      iBln;			// номер на болнничен
		private int      iGodina;		// година на болничен
		private char     cSeriq;		// серия на болничен
		private TipDokument csTipDok;	// вид документ
		private string   sPrilKod;		// кодове на приложени документи
		private int      iBroiPril;		// брой на приложените документи
		private bool     bSamoPril;		// дали има други основания освен кодовете на некоректия документ
		private DateTime dNach;			// начало на период
		/// <summary>
		/// Holds the day after the period end. The krai setter adds a day and its getter subtracts
		/// one, so this field and krai must stay in step.
		/// </summary>
		private DateTime dNaRabota;     // дата, на която е започнал да работи
		private string   sBelejki;		// бележки, само при вид != болничен
		private DateTime dDataBoln;		// от коя дата е започнал периода, който се плаща от НОИ
		private DateTime dInvOtData;	// дата отпуснат от ТЕЛК
		private string   sZapInvN;		// заповед за инвалидност
		private DateTime dZapInvData;	// дата на зап. за инв.
		private decimal  fSrednoVazn;	// средно-възвиматн осн. възмездие
		private string   sZapTzN;		// заповед за тр. злополука
		private DateTime dZapTzData;	// дата на зап.
		private string   sZapPbN;		// заповед за проф. болест
		private DateTime dZapPbData;	// дата на зап.
		private int      iBroiPravootn; // брой правоотношения
		private int      iPoredenNomer; // пореден номер на правоотношението
		private bool     bObjalvan;		// на обикновен анализ
		/// <summary>
		/// Never null after construction, because every constructor allocates it. When the list is
		/// non-empty it overrides dNach and dNaRabota in the nachalo and krai getters.
		/// </summary>
		private List<DanniPeriodBolnichen> lstDanniPeriod; // списък с данни по периоди (дни и часове)
		private DateTime dDataPrekasvane;  // дата на връщане от отпуск
		private DateTime dDataPrekratqvane; // дата на прекратяване на трудово правоотношение
		private bool bOsiguren; // дали е осиг. преди започване на заболяването
		private bool bOsSt6;  // дали да се докарва осигурителен стаж по чл. 6
		private DateTime dDataOsSt6; // издадено преди дата
		private bool bOsSt12; // дали да се докарва осигурителен стаж по чл. 12
		private DateTime dDataOsSt12; // издадено преди дата
		private bool bBremBoln; // Бременна
		private int iPrinID;	// код на причина от НОИ

		/// <summary>
		/// One month slice of a period. It stores the month, the first and last day within that
		/// month, and three counts. Each slice is saved as one dnevnik_periodi row.
		/// </summary>
		[Serializable]
		public class DanniPeriodBolnichen
		{
			/// <summary>
			/// Only the Year and Month of this value are used by nachalo and krai; the day comes
			/// from otDen or doDen.
			/// </summary>
			private DateTime dMesec;
			private int iOtDen;
			private int iDoDen;
			private int iRabDni;
			private int iRabChasove;
			private int iRabVreme;

			// Properties
			public DateTime mesec
			{
				get { return dMesec; }
				set { dMesec = value; }
			}

			public int otDen
			{
				get { return iOtDen; }
				set { iOtDen = value; }
			}

			public int doDen
			{
				get { return iDoDen; }
				set { iDoDen = value; }
			}

			public int rabDni
			{
				get { return iRabDni; }
				set { iRabDni = value; }
			}

			public int rabChasove
			{
				get { return iRabChasove; }
				set { iRabChasove = value; }
			}

			public int rabVreme
			{
				get { return iRabVreme; }
				set { iRabVreme = value; }
			}
		}

		// конструктори, без параметри еднозначно идентифицират запис в дневника или плащане
		#region Constructors
		// конструктор, който конструира от idots
		public DnevnikZapis(long idots, DateTime dot, DateTime ddo)
		{
			// The list is allocated before any database work, so the period getters and
			// DobaviPeriodi can rely on it even when the load fails.
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			// Finds the entry linked to a payment. Only the first matching row is read, and the
			// payment id is taken from the argument rather than from the row.
			SqlCommand cmd = new SqlCommand("select * from dnevnik where dn_ots_id = " + idots, conn);
			try
			{
				conn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				if (rdr.Read())					// има такъв дневник от сметка за заплата
				{
					iDnID = (long)rdr["dn_id"];
					iKadID = (int)rdr["kad_id"];
					dMesec = (DateTime)rdr["dn_mesec"];
					dDataZapis = (DateTime)rdr["dn_data_zapis"];
					iOtsID = idots;
					iVhNo = (int)rdr["dn_vhno"];
					iBln = (int)rdr["dn_bln"];
					iGodina = (int)rdr["dn_blgodina"];
					// Takes the first character of the stored series string.
					cSeriq = rdr["dn_blseriq"].ToString()[0];
					csTipDok = new TipDokument((int)rdr["td_tip"]);
					sPrilKod = rdr["dn_kodove"].ToString();
					iBroiPril = (int)rdr["dn_broi_kod"];
					// The flag column is read as a byte; any non-zero value counts as true.
					bSamoPril = ((byte)rdr["dn_samo_pril"] == 0 ? false : true);
					sBelejki = rdr["dn_belejki"].ToString();
					// The extended sick-leave fields are read only for type 0 rows that have a
					// start date; the else branch below gives them neutral defaults instead.
					if ((csTipDok.tip == 0) &&
						(!rdr.IsDBNull(rdr.GetOrdinal("dn_data_boln"))))
					{
						dDataBoln = (DateTime)rdr["dn_data_boln"];
						dInvOtData = (DateTime)rdr["dn_inv_otdata"];
						sZapInvN = (string)rdr["dn_inv_zapn"];
						dZapInvData = (DateTime)rdr["dn_inv_zapdata"];
						fSrednoVazn = (decimal)rdr["dn_sredno_vazn"];
						iBroiPravootn = (int)rdr["dn_broi_pravootn"];
						// Older rows may have no sequence number; 1 is the default, matching the
						// value that new entries get.
						if (rdr.IsDBNull(rdr.GetOrdinal("dn_poreden_nomer")))
						{
							iPoredenNomer = 1;
						} else
						{
							iPoredenNomer = (int)rdr["dn_poreden_nomer"];
						}

						if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_prekratqvane")))
						{
							dDataPrekratqvane = Konstanti.NullDate;
						}
						else
						{
							dDataPrekratqvane = (DateTime)rdr["dn_data_prekratqvane"];
						}

						if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_prekasvane")))
						{
							dDataPrekasvane = Konstanti.NullDate;
						}
						else
						{
							dDataPrekasvane = (DateTime)rdr["dn_data_prekasvane"];
						}
						if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_osst6")))
						{
							dDataOsSt6 = Konstanti.NullDate;
						}
						else
						{
							dDataOsSt6 = (DateTime)rdr["dn_data_osst6"];
						}

						if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_osst12")))
						{
							dDataOsSt12 = Konstanti.NullDate;
						}
						else
						{
							dDataOsSt12 = (DateTime)rdr["dn_data_osst12"];
						}

						int pril15Flags;
						if (rdr.IsDBNull(rdr.GetOrdinal("dn_pril15_flags")))
						{
							pril15Flags = 0;
						}
						else 
						{
							pril15Flags = (int)rdr["dn_pril15_flags"];
						}
						// Unpacks the bit flags, for example 5 (binary 0101) gives bOsiguren =
						// true, bOsSt6 = false, bOsSt12 = true and bBremBoln = false. DobaviDB and
						// ObnoviDB pack the flags back with the same bits.
						bOsiguren = ((pril15Flags & 1) > 0);
						bOsSt6 = ((pril15Flags & 2) > 0);
						bOsSt12 = ((pril15Flags & 4) > 0);
						bBremBoln = ((pril15Flags & 8) > 0);

						if (rdr.IsDBNull(rdr.GetOrdinal("prin_id")))
						{
							iPrinID = 0;
						}
						else
						{
							iPrinID = (int)rdr["prin_id"];
						}

						// The reader has to be closed before ZarediPeriodi runs a second reader on
						// the same connection. In this constructor the periods are loaded only on
						// the type 0 path.
						rdr.Close();
						ZarediPeriodi(conn);
					}
					else
					{
						dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
						iBroiPravootn = iPoredenNomer = 1;
						iPrinID = 0;
						fSrednoVazn = 0;
						sZapInvN = sZapTzN = sZapPbN = "";
						bObjalvan = false;
					}
					// The period start and the day after the end come from the caller's dot and
					// ddo, not from the database. For example, ddo on the 15th gives dNaRabota on
					// the 16th, and krai reports the 15th again.
					dNach = dot;
					dNaRabota = ddo.AddDays(1);
				} else
				{
					// No journal entry exists for this payment: the object is left as an unsaved
					// blank with type -1. DobaviDB later turns type -1 into type 0.
					iDnID = 0;
					sPrilKod = "";
					csTipDok = new TipDokument(-1, "");
					dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
					iBroiPravootn = iPoredenNomer = 1;
					iPrinID = 0;
					fSrednoVazn = 0;
					sZapInvN = sZapTzN = sZapPbN = sBelejki = "";
					bObjalvan = false;
				}
			} catch (Exception ex)
			{
				// Errors are shown to the user and not rethrown; iDnID = -1 lets the caller tell a
				// failed load apart from "not found" (0).
				MessageBox.Show(ex.Message, "DnevnikZapis(idots)", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iDnID = -1;
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Извлича от БД конкретен дневник, записан под поредигв номер в него
		/// </summary>
		/// <param name="vhno">пореден номер във влизащия дневник</param>
		/// <param name="mes">месец</param>
		public DnevnikZapis(int vhno, DateTime mes)
		{
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			iVhNo = vhno;
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			// The first half of the union joins the payment row to get date2 and date3 for entries
			// that have a payment. The second half returns entries without a payment and puts NULL
			// in those two columns, so Zaredi can always read date2 and date3.
			cmd.CommandText = string.Format(
				"select d.*, sp.date2, sp.date3 " +
					"from dnevnik d, schet_pera sp " +
					"where d.dn_vhno = {0} and d.dn_mesec = '{1}' and d.dn_ots_id = sp.id " +
						"and not d.dn_ots_id is null " +
					"union " +
				"select d.*, NULL, NULL " +
					"from dnevnik d " +
					"where d.dn_vhno = {0} and d.dn_mesec = '{1}' and dn_ots_id is null",
				iVhNo,
				mes.ToString("MM-dd-yyyy"));
			try
			{
				conn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				if (rdr.Read())
				{
					Zaredi(rdr);
					rdr.Close();
					ZarediPeriodi(conn);
				}
				else
				{
					iDnID = 0;
					sPrilKod = "";
					dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
					iBroiPravootn = iPoredenNomer = 1;
					fSrednoVazn = 0;
					sZapInvN = sZapTzN = sZapPbN = sBelejki = "";
					bObjalvan = false;
					csTipDok = new TipDokument(-1, "");
				}
			} catch (Exception ex)
			{
				// Unlike the idots constructor, a failure here leaves iDnID at its default of 0,
				// the same as "not found".
				MessageBox.Show(ex.Message, "DnevnikZapis(vhno, mes)", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}
		
		/// <summary>
		/// Инициализира клас Dnevnikzapis по SqlDataReader
		/// </summary>
		/// <param name="rdr">
		/// резултат от данни за един ред в дневника
		/// </param>
		public DnevnikZapis(SqlDataReader rdr)
		{
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			Zaredi(rdr);
		}

		// конструктор, който конструира от иддн
		public DnevnikZapis(long iddn)
		{
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			cmd.CommandText = string.Format(
				"select d.*, sp.date2, sp.date3 " +
				"from dnevnik d, schet_pera sp " +
				"where d.dn_id = {0} and d.dn_ots_id = sp.id " +
					"and not d.dn_ots_id is null " +
				"union " +
				"select d.*, NULL, NULL " +
				"from dnevnik d " +
				"where d.dn_id = {0} and dn_ots_id is null",
				iddn);
			try
			{
				conn.Open();
				SqlDataReader rdr = cmd.ExecuteReader();
				if (rdr.Read())					// има такъв дневник от сметка за заплата
				{
					Zaredi(rdr);
					rdr.Close();
					ZarediPeriodi(conn);
				} else
				{
					iDnID = 0;
					sPrilKod = "";
					dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
					iBroiPravootn = iPoredenNomer = 1;
					iPrinID = 0;
					fSrednoVazn = 0;
					sZapInvN = sZapTzN = sZapPbN = sBelejki = "";
					bObjalvan = false;
					csTipDok = new TipDokument(-1, "");
				}
				// Closes the reader a second time on the found path; this has no further effect
				// once it is already closed.
				rdr.Close();
			} catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "DnevnikZapis(id)", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}

		/// <summary>
		/// Инициализира екземпляр по зададено id, като използва подадена отворена конекция
		/// </summary>
		/// <param name="iddn">Код на дневник</param>
		/// <param name="conn">Отворена конекция</param>
		public DnevnikZapis(long iddn, SqlConnection conn)
		{
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			cmd.CommandText = string.Format(
				"select d.*, sp.date2, sp.date3 " +
				"from dnevnik d, schet_pera sp " +
				"where d.dn_id = {0} and d.dn_ots_id = sp.id " +
					"and not d.dn_ots_id is null " +
				"union " +
				"select d.*, NULL, NULL " +
				"from dnevnik d " +
				"where d.dn_id = {0} and dn_ots_id is null",
				iddn);
			SqlDataReader rdr = cmd.ExecuteReader();
			try
			{
			if (rdr.Read())					// има такъв дневник от сметка за заплата
			{
				Zaredi(rdr);
				rdr.Close();
				ZarediPeriodi(conn);
			} else
			{
				iDnID = 0;
				sPrilKod = "";
				dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
				iBroiPravootn = iPoredenNomer = 1;
				iPrinID = 0;
				fSrednoVazn = 0;
				sZapInvN = sZapTzN = sZapPbN = sBelejki = "";
				bObjalvan = false;
				csTipDok = new TipDokument(-1, "");
			}
			}
			finally
			{
				rdr.Close();
			}
		}

		/// <summary>
		/// Инициализира нов екземпляр на класа, който получава пореден номер във влизащия дневник
		/// </summary>
		/// <param name="trans">Активна транзакция</param>
		public DnevnikZapis(SqlTransaction trans)
		{
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			dDataZapis = DateTime.Today;
			dMesec = Global.tekMesec;
			sPrilKod = "";
			dNach = Konstanti.NullDate;
			dNaRabota = Konstanti.NullDate;
			csTipDok = new TipDokument();
			iKadID = -1;
			dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
			iBroiPravootn = iPoredenNomer = 1;
			iPrinID = 0;
			fSrednoVazn = 0;
			sZapInvN = sZapTzN = sZapPbN = sBelejki = "";
			bObjalvan = false;
			SqlCommand cmd = new SqlCommand();
			// Numbering is per month unless the setting exists and is not "False"; in that case
			// entry numbers run through the whole year.
			if (Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Годишна_номерация_в_Дневник_за_НОИ.ToString()] == null
				|| Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Годишна_номерация_в_Дневник_за_НОИ.ToString()].Value == "False")
			{
				cmd.CommandText = string.Format("select max(dn_vhno) from dnevnik where dn_mesec = '{0}'", dMesec.ToString("MM-dd-yyyy"));
			} else
			{
				cmd.CommandText = string.Format("select max(dn_vhno) from dnevnik where year(dn_mesec) = {0}", dMesec.Year);
			}
			// With no transaction a private connection is opened here and closed in finally; with
			// a transaction the transaction's connection is used and left open.
			if (trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			} else
			{
				cmd.Connection = trans.Connection;
			}
			cmd.Transaction = trans;
			try
			{
				if (cmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					cmd.Connection.Open();
				}
				object tmp = cmd.ExecuteScalar();
				// max() over no rows returns DBNull, whose text is empty, so the first entry of a
				// month or year gets 1. Otherwise the number is the maximum plus one, for example
				// 41 gives 42.
				if (tmp == null || tmp.ToString() == "")
				{
					iVhNo = 1;
				} else
				{
					iVhNo = int.Parse(tmp.ToString()) + 1;
				}
			} catch (Exception ex)
			{
				// On error iVhNo stays 0. DobaviDB then asks for a number again, because it does
				// that whenever iVhNo < 1.
				MessageBox.Show(ex.Message, "DnenvikZapis()", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				if (trans == null)
				{
					cmd.Connection.Close();
				}
			}
		}
		
		/// <summary>
		/// Инициализира нов екземпляр на класа и му присвоява пореден номер във влизащия дневник
		/// </summary>
		public DnevnikZapis()
		{
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			dDataZapis = DateTime.Today;
			dMesec = Global.tekMesec;
			sPrilKod = "";
			dNach = Konstanti.NullDate;
			dNaRabota = Konstanti.NullDate;
			csTipDok = new TipDokument();
			iKadID = -1;
			dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
			iBroiPravootn = iPoredenNomer = 1;
			iPrinID = 0;
			fSrednoVazn = 0;
			sZapInvN = sZapTzN = sZapPbN = sBelejki = "";
			bObjalvan = false;
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			if (Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Годишна_номерация_в_Дневник_за_НОИ.ToString()] == null
				|| Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Годишна_номерация_в_Дневник_за_НОИ.ToString()].Value == "False")
			{
				cmd.CommandText = string.Format("select max(dn_vhno) from dnevnik where dn_mesec = '{0}'", dMesec.ToString("MM-dd-yyyy"));
			}
			else
			{
				cmd.CommandText = string.Format("select max(dn_vhno) from dnevnik where year(dn_mesec) = {0}", dMesec.Year);
			}
			try
			{
				conn.Open();
				object tmp =cmd.ExecuteScalar();
				if (tmp == null || tmp.ToString() == "")
				{
					iVhNo = 1;
				} else
				{
					iVhNo = int.Parse(tmp.ToString()) + 1;
				}
			} catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "DnenvikZapis()", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
            finally
            { conn.Close(); }
        }
        
		/// <summary>
		/// Инициализира нов екземпляр на класа с месеца, който получава пореден номер във влизащия дневник
		/// </summary>
		/// <param name="mes">Месец в предприятието</param>
		public DnevnikZapis(DateTime mes)
		{
			lstDanniPeriod = new List<DanniPeriodBolnichen>();
			dDataZapis = DateTime.Today;
			dMesec = mes;
			sPrilKod = "";
			dNach = dNaRabota = Konstanti.NullDate;
			csTipDok = new TipDokument();
			iKadID = -1;
			dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
			iBroiPravootn = iPoredenNomer = 1;
			iPrinID = 0;
			fSrednoVazn = 0;
			sZapInvN = sZapTzN = sZapPbN = sBelejki = "";
			bObjalvan = false;
			SqlConnection conn = new SqlConnection(Global.strPredprConn);
			SqlCommand cmd = new SqlCommand();
			cmd.Connection = conn;
			if (Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Годишна_номерация_в_Дневник_за_НОИ.ToString()] == null
				|| Global.appSettings.configuration.AppSettings.Settings[ZPAppSettings.AppOpcii.Годишна_номерация_в_Дневник_за_НОИ.ToString()].Value == "False")
			{
				cmd.CommandText = string.Format("select max(dn_vhno) from dnevnik where dn_mesec = '{0}'", dMesec.ToString("MM-dd-yyyy"));
			}
			else
			{
				cmd.CommandText = string.Format("select max(dn_vhno) from dnevnik where year(dn_mesec) = {0}", dMesec.Year);
			}
			try
			{
				conn.Open();
				object tmp = cmd.ExecuteScalar();
				if (tmp == null || tmp.ToString() == "")
				{
					iVhNo = 1;
				} else
				{
					iVhNo = int.Parse(tmp.ToString()) + 1;
				}
			} catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "DnenvikZapis()", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				conn.Close();
			}
		}

		#endregion

		#region Properties
		public long dnevnikID
		{
			get { return iDnID; }
			set { iDnID = value; }
		}

		public int kadID
		{
			get { return iKadID; }
			set { iKadID = value; }
		}

		public int vhNomer
		{
			get { return iVhNo; }
			set { iVhNo = value; }
		}

		public DateTime mesec
		{
			get { return dMesec; }
			set { dMesec = value; }
		}

		public DateTime dataZapis
		{
			get { return dDataZapis; }
			set { dDataZapis = value; }
		}

		public long otsID
		{
			get { return iOtsID; }
			set { iOtsID = value; }
		}

		/// <summary>
		/// The getter returns the stored number only for type 0 and 0 otherwise. The setter always
		/// stores the value.
		/// </summary>
		public int blNomer		// blNum
		{
			set
			{
				iBln = value;
			}
			get
			{
				// Not null-safe: this getter and the other type-dependent members dereference
				// csTipDok. Every constructor path that completes normally sets it.
				return (csTipDok.tip == 0 ? iBln : 0);
			}
		}

		public int blGodina		// blYear
		{
			set
			{
				iGodina = value;
			}
			get
			{
				return (csTipDok.tip == 0 ? iGodina : 0);
			}
		}

		/// <summary>
		/// The setter drops the value unless the document type is already 0, so tipDokument has to
		/// be assigned before blSeriq.
		/// </summary>
		public char blSeriq		// blSrrie
		{
			set
			{
				if (csTipDok.tip == 0)
				{
					cSeriq = value;
				}
			}
			get
			{
				if (csTipDok.tip == 0)
				{
					return cSeriq;
				}
				return '\0';
			}
		}

		public TipDokument tipDokument		// DocType
		{
			set { csTipDok = value; }
			get { return csTipDok; }
		}

		/// <summary>
		/// The setter normalizes the list to end with ';', checks every code, and derives the count
		/// from it. For example "1;5" becomes "1;5;", which splits into three parts, and two codes
		/// are checked. An empty value stays "" with a count of 0. An empty part such as in "1;;2"
		/// fails TryParse. The codes 10 and 13, and values outside 1..21, raise ArgumentException
		/// before any field changes. Type 3 ignores the assignment completely.
		/// </summary>
		public string prilKodove			// applicationCodes
		{
			set
			{
				int i = 0;
				if (csTipDok.tip == 3)
				{
					return;
				}
				string tmpKodove = (value == null ? "" : value);
				if (!tmpKodove.EndsWith(";") && tmpKodove != "")
				{
					tmpKodove += ';';
				}
				// Извличане на кодовете за бр. приложени документи от подадения им низ
				string[] tmpPril = tmpKodove.Split(';');
				// The loop stops one part before the end because the last part, after the final
				// ';', is always empty.
				for (int j = 0; j < tmpPril.Length - 1; j++)
				{
					if (!int.TryParse(tmpPril[j], out i) 
						|| (i < 1 || i > 21 || i == 10 || i == 13))
					{
						throw new ArgumentException("Невалидни кодове на приложения!", "prilKodove");
					}
				}
				iBroiPril = tmpPril.Length - 1;
				sPrilKod = tmpKodove;
			}
			get { return sPrilKod; }
		}

		/// <summary>
		/// The count can be set directly only for types above 2; for other types it follows from
		/// prilKodove.
		/// </summary>
		public int broiKodove			// codesQty
		{
			set
			{
				if (csTipDok.tip > 2)
				{
					iBroiPril = value;
				}
			}
			get { return iBroiPril; }
		}

		public bool samoPril			// onlyApp
		{
			set { bSamoPril = value; }
			get { return bSamoPril; }
		}

		/// <summary>
		/// Like blSeriq, the setter needs type 0 already set. The getter prefers the first period
		/// slice, for example a slice for March with otDen 4 gives March 4 of that slice's year.
		/// </summary>
		public DateTime nachalo			// start
		{
			set
			{
				if (csTipDok.tip == 0)
				{
					dNach = value;
				}
			}
			get
			{
				if (lstDanniPeriod.Count > 0)
				{
					DateTime tmpDate = lstDanniPeriod[0].mesec;
					return new DateTime(tmpDate.Year, lstDanniPeriod[0].mesec.Month, lstDanniPeriod[0].otDen);
				}
				else if (csTipDok.tip == 0)
				{
					return dNach;
				}
				return Konstanti.NullDate;
			}
		}

		/// <summary>
		/// Read-only. The value is set by krai, by the idots constructor, or by Zaredi from date3
		/// plus one day.
		/// </summary>
		public DateTime naRabota		// toWork
		{
			get
			{
				if (csTipDok.tip == 0)
				{
					return dNaRabota;
				}
				return Konstanti.NullDate;
			}
		}

		/// <summary>
		/// The setter stores end + 1 day whatever the type. The getter returns the last slice's
		/// doDen in that slice's month, or for type 0 the stored value minus one day, and NullDate
		/// otherwise.
		/// </summary>
		public DateTime krai			// end
		{
			set
			{
				dNaRabota = value.AddDays(1);
			}
			get
			{
				if (lstDanniPeriod.Count > 0)
				{
					DateTime tmpDate = lstDanniPeriod[lstDanniPeriod.Count - 1].mesec;
					return new DateTime(tmpDate.Year, lstDanniPeriod[lstDanniPeriod.Count - 1].mesec.Month, lstDanniPeriod[lstDanniPeriod.Count - 1].doDen);
				} else if (csTipDok.tip == 0 &&
						dNaRabota != Konstanti.NullDate)
				{
					return dNaRabota.AddDays(-1);
				}
				return Konstanti.NullDate;
			}
		}

		public string belejki			// comments
		{
			set { sBelejki = value; }
			get { return sBelejki; }
		}

		public DateTime dataBoln		// sickFromDate
		{
			set { dDataBoln = value; }
			get { return dDataBoln; }
		}

		public DateTime invOtData		// adaptOnDate
		{
			set { dInvOtData = value; }
			get { return dInvOtData; }
		}

		public string zapInvN			// adaptOrderNumber
		{
			set { sZapInvN = value; }
			get { return sZapInvN; }
		}

		public DateTime zapInvData		// adaptOrderDate
		{
			set { dZapInvData = value; }
			get { return dZapInvData; }
		}

		public decimal srednoVazn		// AverageWeightableProceeds
		{
			set { fSrednoVazn = value; }
			get { return fSrednoVazn; }
		}

		public string zapTzN			// InjuryOrderNumber
		{
			set { sZapTzN = value; }
			get { return sZapTzN; }
		}

		public DateTime zapTzData		// injuryOrderDate
		{
			set { dZapTzData = value; }
			get { return dZapTzData; }
		}

		public string zapPbN			// sicknessOrderNumber
		{
			set { sZapPbN = value; }
			get { return sZapPbN; }
		}

		public DateTime zapPbData		// sicknessOrderDate
		{
			set { dZapPbData = value; }
			get { return dZapPbData; }
		}

		public int broiPravootn			// RelationCount
		{
			set { iBroiPravootn = value; }
			get { return iBroiPravootn; }
		}

		public int poredenNomer			// CountOrder
		{
			set { iPoredenNomer = value; }
			get { return iPoredenNomer; }
		}

		public bool objalvan			// onCompare
		{
			set { bObjalvan = value; }
			get { return bObjalvan; }
		}

		/// <summary>
		/// The setter replaces the list reference and does not copy it. A null value would break
		/// the nachalo, krai and DobaviPeriodi code, which read Count.
		/// </summary>
		public List<DanniPeriodBolnichen> danniPeriod // periodData
		{
			set
			{
				lstDanniPeriod = value;
			}
			get
			{
				return lstDanniPeriod;
			}
		}

		public DateTime dataPrekasvane		// restoreDate
		{
			set { dDataPrekasvane = value; }
			get { return dDataPrekasvane; }
		}

		public DateTime dataPrekratqvane	// terminateDate
		{
			set { dDataPrekratqvane = value; }
			get { return dDataPrekratqvane; }
		}

		public bool osiguren // insurance
		{
			set { bOsiguren = value; }
			get { return bOsiguren; }
		}

		public bool osSt6 // osSt6
		{
			set { bOsSt6 = value; }
			get { return bOsSt6; }
		}

		public DateTime dataOsSt6 // data osSt6
		{
			set { dDataOsSt6 = value; }
			get { return dDataOsSt6; }
		}

		public bool osSt12 // osSt12
		{
			set { bOsSt12 = value; }
			get { return bOsSt12; }
		}

		public DateTime dataOsSt12 // data osSt12
		{
			set { dDataOsSt12 = value; }
			get { return dDataOsSt12; }
		}

		public bool bremBoln // bremenna
		{
			set { bBremBoln = value; }
			get { return bBremBoln; }
		}

		public int prinID // prinID
		{
			set { iPrinID = value; }
			get { return iPrinID; }
		}
		#endregion


		/// <summary>
		/// Copies one reader row into the fields. It expects the dnevnik columns plus date2 and
		/// date3. The reader is not advanced or closed, and it does not load periods.
		/// </summary>
		private void Zaredi(SqlDataReader rdr)
		{
			#region data from rdr
			iDnID = (long)rdr["dn_id"];
			iVhNo = (int)rdr["dn_vhno"];
			iKadID = (int)rdr["kad_id"];
			dMesec = (DateTime)rdr["dn_mesec"];
			dDataZapis = (DateTime)rdr["dn_data_zapis"];
			// A NULL payment link becomes 0, which ObnoviDB turns back into NULL.
			if (!rdr.IsDBNull(rdr.GetOrdinal("dn_ots_id")))
			{
				iOtsID = (long)rdr["dn_ots_id"];
			} else
			{
				iOtsID = 0;
			}
			iBln = (int)rdr["dn_bln"];
			iGodina = (int)rdr["dn_blgodina"];
			cSeriq = rdr["dn_blseriq"].ToString()[0];
			csTipDok = new TipDokument((int)rdr["td_tip"]);
			sPrilKod = rdr["dn_kodove"].ToString();
			iBroiPril = (int)rdr["dn_broi_kod"];
			bSamoPril = ((byte)rdr["dn_samo_pril"] == 0 ? false : true);
			sBelejki = rdr["dn_belejki"].ToString();
			if ((csTipDok.tip == 0) &&
				(!rdr.IsDBNull(rdr.GetOrdinal("dn_data_boln"))))
			{
				dDataBoln = (DateTime)rdr["dn_data_boln"];
				dInvOtData = (DateTime)rdr["dn_inv_otdata"];
				sZapInvN = (string)rdr["dn_inv_zapn"];
				dZapInvData = (DateTime)rdr["dn_inv_zapdata"];
				fSrednoVazn = (decimal)rdr["dn_sredno_vazn"];
				iBroiPravootn = (int)rdr["dn_broi_pravootn"];
				if (rdr.IsDBNull(rdr.GetOrdinal("dn_poreden_nomer")))
				{
					iPoredenNomer = 1;
				} else
				{
					iPoredenNomer = (int)rdr["dn_poreden_nomer"];
				}
				if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_prekratqvane")))
				{
					dDataPrekratqvane = Konstanti.NullDate;
				} else
				{
					dDataPrekratqvane = (DateTime)rdr["dn_data_prekratqvane"];
				}

				if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_prekasvane")))
				{
					dDataPrekasvane = Konstanti.NullDate;
				} else
				{
					dDataPrekasvane = (DateTime)rdr["dn_data_prekasvane"];
				}
				if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_osst6")))
				{
					dDataOsSt6 = Konstanti.NullDate;
				} else
				{
					dDataOsSt6 = (DateTime)rdr["dn_data_osst6"];
				}

				if (rdr.IsDBNull(rdr.GetOrdinal("dn_data_osst12")))
				{
					dDataOsSt12 = Konstanti.NullDate;
				} else
				{
					dDataOsSt12 = (DateTime)rdr["dn_data_osst12"];
				}
				int pril15Flags;
				if (rdr.IsDBNull(rdr.GetOrdinal("dn_pril15_flags")))
				{
					pril15Flags = 0;
				} else
				{
					pril15Flags = (int)rdr["dn_pril15_flags"];
				}
				bOsiguren = ((pril15Flags & 1) > 0);
				bOsSt6 = ((pril15Flags & 2) > 0);
				bOsSt12 = ((pril15Flags & 4) > 0);
				bBremBoln = ((pril15Flags & 8) > 0);

				if (rdr.IsDBNull(rdr.GetOrdinal("prin_id")))
				{
					iPrinID = 0;
				}
				else
				{
					iPrinID = (int)rdr["prin_id"];
				}
			} else
			{
				dDataBoln = dInvOtData = dZapInvData = dZapTzData = dZapPbData = dDataOsSt12 = dDataOsSt6 = dDataPrekasvane = dDataPrekratqvane = Konstanti.NullDate;
				iBroiPravootn = iPoredenNomer = 1;
				fSrednoVazn = 0;
				sZapInvN = sZapTzN = sZapPbN = "";
				bObjalvan = false;
			}
			// date2 becomes the period start and date3 the period end; the end is stored as the
			// next day, following the dNaRabota convention used by krai.
			if (!rdr.IsDBNull(rdr.GetOrdinal("date2")))
			{
				dNach = (DateTime)rdr["date2"];
			} else
			{
				dNach = Konstanti.NullDate;
			}
			if (!rdr.IsDBNull(rdr.GetOrdinal("date3")))
			{
				dNaRabota = ((DateTime)rdr["date3"]).AddDays(1);
			} else
			{
				dNaRabota = Konstanti.NullDate;
			}
			#endregion
		}

		/// <summary>
		/// Appends, and does not replace, this entry's period rows in month order. It needs iDnID
		/// to be already set, and no other reader may be open on conn, so callers close their
		/// reader before calling it.
		/// </summary>
		internal void ZarediPeriodi(SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "select dnp_mesec, dnp_otden, dnp_doden, dnp_rabdni, dnp_rabchasove, dnp_rabvreme from dnevnik_periodi where dn_id = " + iDnID + " order by dnp_mesec";
			cmd.Connection = conn;
			SqlDataReader rdr = cmd.ExecuteReader();
			while (rdr.Read())
			{
				DanniPeriodBolnichen tmpDan = new DanniPeriodBolnichen();
				tmpDan.mesec = (DateTime)rdr["dnp_mesec"];
				tmpDan.otDen = (int)rdr["dnp_otden"];
				tmpDan.doDen = (int)rdr["dnp_doden"];
				tmpDan.rabDni = (int)rdr["dnp_rabdni"];
				tmpDan.rabChasove = (int)rdr["dnp_rabchasove"];
				tmpDan.rabVreme = (int)rdr["dnp_rabvreme"];
				lstDanniPeriod.Add(tmpDan);
			}
			rdr.Close();
		}

		/// <summary>
		/// Returns true in every case; no field is checked.
		/// </summary>
		public bool Validni()
		{
			return true;
		}

		// този метод добавя нов запис в дневника или обновява вече записан
		// и като резултат iDnID получава кода на записа.
		public bool DobaviDB(SqlTransaction trans)
		{
			// Entries that already have an id go to ObnoviDB, which hands back here only when the
			// id is below 1. Because these two conditions never overlap, the calls cannot go back
			// and forth.
			if (iDnID > 0)
			{
				return ObnoviDB(trans);
			}
			SqlCommand cmd = new SqlCommand("sp_InsertDnevnik");
			if (trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			} else
			{
				cmd.Connection = trans.Connection;
			}
			cmd.Transaction = trans;
			cmd.CommandType = System.Data.CommandType.StoredProcedure;
			cmd.Parameters.Add(new SqlParameter("@id", System.Data.SqlDbType.BigInt));
			cmd.Parameters["@id"].Direction = System.Data.ParameterDirection.Output;
			cmd.Parameters.AddWithValue("@kad_id", iKadID);
			// An entry that has no number yet gets the next one, counted in the same transaction
			// when there is one.
			if (iVhNo < 1)
			{
				iVhNo = new DnevnikZapis(trans).iVhNo;
			}
			cmd.Parameters.AddWithValue("@vhno", iVhNo);
			// Fields still at default(DateTime) are filled in just before the insert: the month
			// from Global.rabMesec and the entry date from today.
			if (dMesec == new DateTime())
			{
				dMesec = Global.rabMesec;
			}
			cmd.Parameters.AddWithValue("@mesec", dMesec);
			if (dDataZapis == new DateTime())
			{
				dDataZapis = DateTime.Today;
			}
			cmd.Parameters.AddWithValue("@dataZapis", dDataZapis);
			cmd.Parameters.AddWithValue("@ots_id", iOtsID);
			cmd.Parameters.AddWithValue("@bln", iBln);
			cmd.Parameters.AddWithValue("@godina", iGodina);
			cmd.Parameters.AddWithValue("@seriq", cSeriq);
			// An entry that was never loaded (type -1) is saved as type 0.
			if (csTipDok.tip == -1)
			{
				csTipDok = new TipDokument(0, "Болничен");
			}
			cmd.Parameters.AddWithValue("@tip", csTipDok.tip);
			cmd.Parameters.AddWithValue("@kodove", sPrilKod);
			cmd.Parameters.AddWithValue("@broi_kod", iBroiPril);
			cmd.Parameters.AddWithValue("@samoPril", bSamoPril ? 1 : 0);
			cmd.Parameters.AddWithValue("@dataBoln", dDataBoln);
			cmd.Parameters.AddWithValue("@invOtData", dInvOtData);
			cmd.Parameters.AddWithValue("@invZapN", sZapInvN);
			cmd.Parameters.AddWithValue("@invZapData", dZapInvData);
			cmd.Parameters.AddWithValue("@srednoVazn", fSrednoVazn);
			cmd.Parameters.AddWithValue("@broiPravootn", iBroiPravootn);
			cmd.Parameters.AddWithValue("@poredenN", iPoredenNomer);
			cmd.Parameters.AddWithValue("@dataPrekratqvane", dDataPrekratqvane);
			cmd.Parameters.AddWithValue("@dataPrekasvane", dDataPrekasvane);
			cmd.Parameters.AddWithValue("@dataOsSt6", dDataOsSt6);
			cmd.Parameters.AddWithValue("@dataOsSt12", dDataOsSt12);
			cmd.Parameters.AddWithValue("@prinID", iPrinID);
			// Packs the four flags into the bit layout that Zaredi unpacks: 1, 2, 4 and 8.
			int pril15Flags = 0;
			if (bOsiguren) pril15Flags |= 1; 
			if (bOsSt6) pril15Flags |= 2;
			if (bOsSt12) pril15Flags |= 4;
			if (bBremBoln) pril15Flags |= 8;
			cmd.Parameters.AddWithValue("pril15Flags", pril15Flags);
			
			try
			{
				if (cmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					cmd.Connection.Open();
				}
				// Проверка дали избрания болничен не се явява в друг дневник и добавяне на бележка за връзка
				if (csTipDok.tip == 0 && iBln != 0)
				{
					SastestvuvastBolnList(trans, cmd.Connection);
				}
				// Ограничаване на дължината на бележките до 150 симв.
				if (sBelejki.Length > 150)
				{
					sBelejki = sBelejki.Remove(150);
				}
				cmd.Parameters.AddWithValue("@belejki", sBelejki);
				cmd.ExecuteNonQuery();
				// The stored procedure returns the new id through the output parameter, and the
				// period rows are then written under that id on the same connection and
				// transaction.
				iDnID = (long)cmd.Parameters["@id"].Value;
				DobaviPeriodi(trans, cmd.Connection);
			}
			catch (Exception ex)
			{
				// A failure shows a message and returns false; with a caller transaction, rolling
				// back is left to the caller.
				MessageBox.Show(ex.Message, "DnevnikZapis::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					cmd.Connection.Close();
				}
			}
			return true;
		}

		/// <summary>
		/// Запазва периоди на дневник за заплата в БД
		/// </summary>
		/// <param name="trans">Активна транзакция</param>
		/// <param name="conn">Подадена активна конекция</param>
		private void DobaviPeriodi(SqlTransaction trans, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Transaction = trans;
			cmd.Connection = conn;
			cmd.CommandText = string.Format(
				"delete from dnevnik_periodi " +
					"where dn_id = {0}",
				iDnID);
			cmd.ExecuteNonQuery();
			for (int i = 0; i < lstDanniPeriod.Count; i++)
			{
				cmd.CommandText = string.Format(
					"insert into dnevnik_periodi " +
						"values({0}, '{1}', {2}, {3}, {4}, {5}, {6})",
					iDnID, lstDanniPeriod[i].mesec.ToString("MM-dd-yyyy"),
					lstDanniPeriod[i].otDen, lstDanniPeriod[i].doDen, lstDanniPeriod[i].rabDni,
					lstDanniPeriod[i].rabChasove, lstDanniPeriod[i].rabVreme);
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Проверява дали избрания болничен вече не е съществувал в дневника и се добавя сестветстваща бележка за тази връзка
		/// </summary>
		/// <param name="trans">Активна транзакция от която зависи проверка</param>
		/// <param name="conn">Активна конекция</param>
		private void SastestvuvastBolnList(SqlTransaction trans, SqlConnection conn)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Transaction = trans;
			cmd.Connection = conn;
			cmd.CommandText = string.Format(
				"select dn_id, dn_vhno, dn_mesec from dnevnik " +
				"where dn_bln = {0} and dn_blgodina = {1} and dn_blseriq = @seriq " +
				"order by dn_mesec desc",
				iBln, iGodina);
			cmd.Parameters.AddWithValue("@seriq", cSeriq.ToString());
			SqlDataReader rdr = cmd.ExecuteReader();
			SqlCommand cmdVruzki = new SqlCommand();
			cmdVruzki.Connection = conn;
			cmdVruzki.Transaction = trans;
			cmdVruzki.CommandText = "";
			// Stops once the notes reach 130 characters; whatever is appended past 150 is cut off
			// in DobaviDB.
			while (rdr.Read() && sBelejki.Length < 130)
			{
				cmdVruzki.CommandText = cmdVruzki.CommandText + string.Format(
					"update dnevnik set dn_belejki = dn_belejki + ' -> {0},{1}' " +
					"where dn_id = {2}",
					iVhNo, dMesec.ToString("MM-yy"), rdr[0]);
				sBelejki = sBelejki + string.Format(" -> {0},{1}; ", rdr[1], ((DateTime)rdr[2]).ToString("MM-yy"));
			}
			rdr.Close();
			// The collected updates run only after the reader is closed, because the connection
			// cannot run them while the reader is open.
			if (cmdVruzki.CommandText != "")
			{
				cmdVruzki.ExecuteNonQuery();
			}
		}

		// Изтрива запвсан дневник, работи само с id
		public bool IztriiDB(SqlTransaction trans)
		{
			if (iDnID < 1)
			{
				return false;
			}
			SqlCommand cmd = new SqlCommand("delete from dnevnik where dn_id = " + iDnID);
			if (trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			} else
			{
				cmd.Connection = trans.Connection;
			}
			cmd.Transaction = trans;
			try
			{
				if (cmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					cmd.Connection.Open();
				}
				cmd.ExecuteNonQuery();
			} catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Dnevnik::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					cmd.Connection.Close();
				}
			}
			return true;
		}
        
		// този метод обновява една запис в дневника
		public bool ObnoviDB(SqlTransaction trans)
		{
			if (iDnID < 1)
			{
				return DobaviDB(trans);
			}
			SqlCommand cmd = new SqlCommand();
			if (trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			} else
			{
				cmd.Connection = trans.Connection;
			}
			cmd.Transaction = trans;
			int pril15Flags = 0;
			if (bOsiguren) pril15Flags |= 1;
			if (bOsSt6) pril15Flags |= 2;
			if (bOsSt12) pril15Flags |= 4;
			if (bBremBoln) pril15Flags |= 8;
			// Dates are written as MM-dd-yyyy text and the free-text values go in as parameters. A
			// payment id of 0 is written as SQL NULL.
			cmd.CommandText = string.Format(
				"update dnevnik set " +
					"kad_id = {0}, dn_vhno = {1}, dn_mesec = '{2}', dn_data_zapis = '{3}', " +
					"dn_ots_id = {4}, dn_bln = {5}, dn_blgodina = {6}, dn_blseriq = @seriq, " +
					"td_tip = {7}, dn_kodove = @kodove, dn_broi_kod = {8}, dn_samo_pril = {9}, " +
					"dn_data_boln = '{10}', dn_inv_otdata = '{11}', dn_inv_zapn = @invZapN, " +
					"dn_inv_zapdata = '{12}', dn_sredno_vazn = @srednoVazn, dn_broi_pravootn = {13}, " +
					"dn_poreden_nomer = {14}, dn_data_prekratqvane = '{15}', dn_data_prekasvane = '{16}', " +
					"dn_data_osst6 = '{17}', dn_data_osst12 = '{18}', dn_pril15_flags = {19}, " +
					"prin_id = {20}, " +
					"dn_belejki = @belejki " +
				"where dn_id = {21}",
				iKadID, iVhNo, dMesec.ToString("MM-dd-yyyy"), dDataZapis.ToString("MM-dd-yyyy"),
				iOtsID == 0 ? "null" : iOtsID.ToString(), iBln, iGodina,
				csTipDok.tip, iBroiPril, bSamoPril ? 1 : 0,
				dDataBoln.ToString("MM-dd-yyyy"), dInvOtData.ToString("MM-dd-yyyy"), dZapInvData.ToString("MM-dd-yyyy"),
				iBroiPravootn, iPoredenNomer, dDataPrekratqvane.ToString("MM-dd-yyyy"), 
				dDataPrekasvane.ToString("MM-dd-yyyy"), dDataOsSt6.ToString("MM-dd-yyyy"), 
				dDataOsSt12.ToString("MM-dd-yyyy"), pril15Flags, iPrinID,
				iDnID);
			cmd.Parameters.AddWithValue("@seriq", cSeriq.ToString());
			cmd.Parameters.AddWithValue("@kodove", sPrilKod == null ? "" : sPrilKod);
			cmd.Parameters.AddWithValue("@invZapN", sZapInvN == null ? "" : sZapInvN);
			cmd.Parameters.AddWithValue("@srednoVazn", fSrednoVazn);
			cmd.Parameters.AddWithValue("@belejki", sBelejki == null ? "" : sBelejki);
			try
			{
				if (cmd.Connection.State == System.Data.ConnectionState.Closed)
				{
					cmd.Connection.Open();
				}
				cmd.ExecuteNonQuery();
				DobaviPeriodi(trans, cmd.Connection);
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Dnevnik::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
				{
					cmd.Connection.Close();
				}
			}
			return true;
		}

		// методи за показване, сравнение и сортиране на записите
		public override string ToString()
		{
			string res = string.Format("{0,3}. ", iVhNo);
			res += dDataZapis.ToString("dd-MM-yyг.");
			return res;
		}

		/// <summary>
		/// Stored entries are equal when their ids match. For unsaved type 0 entries, the
		/// sick-leave number, year and series decide. In every other case, and for objects of other
		/// types, base (reference) equality decides.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is DnevnikZapis))
			{
				return base.Equals(obj);
			}
			DnevnikZapis tmpDn = (DnevnikZapis)obj;
			if (iDnID > 0)
			{
				return iDnID == tmpDn.iDnID;
			} else if (tipDokument != null && tipDokument.tip == 0)
			{
				return (tmpDn.blNomer == iBln && tmpDn.blGodina == iGodina && tmpDn.blSeriq == cSeriq);
			}
			return base.Equals(obj);
		}

		/// <summary>
		/// Returns the base object hash; the value-based rules in Equals do not feed into it.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Orders by entry number only, for example 3 before 12. A null argument throws
		/// NullReferenceException and an object of another type throws InvalidCastException.
		/// </summary>
		public int CompareTo(object obj)
		{
			if (iVhNo < ((DnevnikZapis)obj).iVhNo)
			{
				return -1;
			} else if (iVhNo > ((DnevnikZapis)obj).iVhNo)
			{
				return 1;
			}
			return 0;
		}

		/// <summary>
		/// The same order as CompareTo, so one instance can be passed as the comparer to List.Sort.
		/// </summary>
		public int Compare(DnevnikZapis x, DnevnikZapis y)
		{
			if (x.iVhNo < y.iVhNo)
			{
				return -1;
			} else if (x.iVhNo > y.iVhNo)
			{
				return 1;
			}
			return 0;
		}
	}
}
