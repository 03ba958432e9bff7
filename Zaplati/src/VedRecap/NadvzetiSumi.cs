using System;

namespace Zaplati.VedRecap
{
	/// <summary>
	/// An employee's overpaid sum found by the recapitulation: deductions above the earnings, or
	/// a negative SIPP payment. The recap lists these before itself and saves each as a Minus.
	/// </summary>
	public class NadvzetiSumi
	{
		int iKadID;
		string sIme;
		string sSlNo;
		decimal fSuma;

		public NadvzetiSumi(int kadID, string ime, string slNo, decimal suma)
		{
			iKadID = kadID;
			sIme = ime;
			sSlNo = slNo;
			fSuma = suma;
		}

		public int kadID
		{
			get {return iKadID;}
		}

		public string ime
		{
			get {return sIme;}
		}

		public string slNo
		{
			get {return sSlNo;}
		}

		public decimal suma
		{
			get {return fSuma;}
		}

		/// <summary>
		/// Orders the list by service number, the first column of the printed list.
		/// </summary>
		public static int NadvzetiSumiCompare(NadvzetiSumi x, NadvzetiSumi y)
		{
			return String.CompareOrdinal(x.slNo, y.slNo);
		}
	}
}
