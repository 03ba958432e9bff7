/*
 * Holds one line of a Vedomost, made of a code, a name, an amount, extra data and flags. It can
 * insert itself into ved_pera inside a transaction supplied by the caller. Equality and hashing
 * use the code, the nachislenie flag and the owning Vedomost's vedID, so two lines count as the
 * same when these three agree.
 */
using System;
using System.Data.SqlClient;
using Zaplati.ZPClasses;

namespace Zaplati.VedRecap
{
	public class VedPero
	{
		Vedomost csVedomost;
		int iKod;
		TIP_PERO enTip;
		string sIme;
		bool bNach;
		decimal fSuma;
		string sDanni;
		int iKorKod;
		TIP_PERO enKorTip;
		bool bSumira;
		bool bOtRabotodatel;
		int iFlag;

		public VedPero(Vedomost ved, int k, string i, bool n, decimal s, string d, int kor, 
			TIP_PERO tip, TIP_PERO kort, int fl)
		{
			csVedomost = ved;
			iKod = k;
			sIme = i;
			bNach = n;
			// Amounts are kept at two decimals with halves rounded away from zero, so 2.345
			// becomes 2.35 and -2.345 becomes -2.35. The suma setter does no rounding.
			fSuma = Math.Round(s, 2, MidpointRounding.AwayFromZero);
			sDanni = d;
			iKorKod = kor;
			enTip = tip;
			enKorTip = kort;
			iFlag = fl;
		}

		#region Properties
		public Vedomost vedomost
		{
			get {return csVedomost;}
			set {csVedomost = value;}
		}

		public int kod
		{
			get {return iKod;}
			set {iKod = value;}
		}

		public TIP_PERO tip
		{
			get {return enTip;}
			set {enTip = value;}
		}

		public string ime
		{
			get {return sIme;}
			set {sIme = value;}
		}

		public bool nachislenie
		{
			get {return bNach;}
			set {bNach = value;}
		}

		public decimal suma
		{
			get {return fSuma;}
			set {fSuma = value;}
		}

		public string danni
		{
			get {return sDanni;}
			set {sDanni = value;}
		}

		public int korKod
		{
			get {return iKorKod;}
			set {iKorKod = value;}
		}

		public TIP_PERO korTip
		{
			get {return enKorTip;}
			set {enKorTip = value;}
		}

		public bool sumira
		{
			get {return bSumira;}
			set {bSumira = value;}
		}

		public bool otRabotodatel
		{
			get {return bOtRabotodatel;}
			set {bOtRabotodatel = value;}
		}

		public int flag
		{
			get {return iFlag;}
			set {iFlag = value;}
		}
		#endregion

		#region Overrides
		public override bool Equals(object obj)
		{
			// Two lines match when their code and nachislenie agree and their Vedomost objects
			// share a vedID. Name, amount and flags are ignored.
			VedPero osPero = (VedPero)obj;
			if ((osPero.kod == iKod) &&
				(osPero.nachislenie == bNach) &&
				(osPero.vedomost != null) &&
				(osPero.vedomost.vedID == csVedomost.vedID))
				return true;
			return false;
		}

		public override int GetHashCode()
		{
			// Mixes the same three values that Equals compares. For kod 5 with nachislenie true
			// this gives (5*31+1)*31 = 4836 before the vedID hash is added, and unchecked lets
			// large codes wrap instead of throwing.
			return unchecked((iKod * 31 + (bNach ? 1 : 0)) * 31 +
				(csVedomost != null ? csVedomost.vedID.GetHashCode() : 0));
		}
		#endregion

		#region Services
		public bool DobaviDB(SqlConnection conn, SqlTransaction trans)
		{
			// Returns false without touching the database when the line has no Vedomost or its
			// code or vedID is not positive.
			if ((csVedomost == null) || (iKod <= 0) || (csVedomost.vedID <= 0)) return false;
			
			SqlCommand SQLCmd = new SqlCommand();
			SQLCmd.Connection = conn;
			SQLCmd.Transaction = trans;
			// Packs the flags into one number. It is 4 whenever otRabotodatel is set. Otherwise it
			// is 1 or 0 for an accrual or non-accrual that sums, and 3 or 2 for one that does not.
			// For example, sumira false with nachislenie true gives 3.
			int iFlTip = bOtRabotodatel ? 4 : (bSumira ? (bNach ? 1 : 0) : (bNach ? 3 : 2));
			SQLCmd.CommandText = "insert into ved_pera values(@vedID, @kod, @ime, @flTip, @suma, @danni, @korKod, @flag)";
			SQLCmd.Parameters.AddWithValue("@vedID", csVedomost.vedID);
			SQLCmd.Parameters.AddWithValue("@kod", iKod);
			SQLCmd.Parameters.AddWithValue("@ime", sIme ?? "");
			SQLCmd.Parameters.AddWithValue("@flTip", iFlTip);
			SQLCmd.Parameters.AddWithValue("@suma", fSuma);
			SQLCmd.Parameters.AddWithValue("@danni", sDanni ?? "");
			SQLCmd.Parameters.AddWithValue("@korKod", iKorKod);
			SQLCmd.Parameters.AddWithValue("@flag", iFlag);
			// The connection must already be open. Exceptions are not caught here, so they reach
			// the caller that owns the transaction.
			SQLCmd.ExecuteNonQuery();
			return true;
		}
		#endregion
	}
}
