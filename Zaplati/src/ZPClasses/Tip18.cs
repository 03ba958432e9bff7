/*
 * Tip18 is a Pero holding an amount and a from/to date range. The default constructor sets its
 * type tag, null dates and a zero amount. Deletion goes through IztriiSchetDB, and equality adds
 * these three values to the base comparison.
 */
using System;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    [Serializable]
	public class Tip18: Pero
	{
		private decimal fSuma;
		private DateTime dOtData;
		private DateTime dDoData;

		public Tip18(int pero_id, int schet_id): base(pero_id)
		{
			ZarediSchetovodna(schet_id);
		}

		public Tip18(int pero_id, Schetovodna schet): base(pero_id)
		{
			ZarediSchetovodna(schet);
		}

		public Tip18(): base()
		{
			this.enTipPero = TIP_PERO.t18_PREMIA_TYPE;
			// Both dates start as Konstanti.NullDate rather than DateTime.MinValue.
			this.dOtData = this.dDoData = Konstanti.NullDate;
			this.fSuma = 0;
		}

		public decimal suma { get { return this.fSuma; } set { fSuma = value; } }
		public DateTime otData { get { return this.dOtData; } set { dOtData = value; } }
		public DateTime doData { get { return this.dDoData; } set { dDoData = value; } }
		
		public override bool IztriiDB(SqlTransaction trans)
		{
			return IztriiSchetDB(trans);
		}

		public override bool EqualsPoTip(Pero p)
		{
			if(!base.EqualsPoTip(p))
			{
				return false;
			}

			// The cast requires p to be a Tip18. The amount and both dates must all match after
			// the base check passes.
			if(this.fSuma == ((Tip18)p).suma && this.dOtData == ((Tip18)p).otData && this.dDoData == ((Tip18)p).doData)
			{
				return true;
			}
			
			return false;
		}
	}
}
