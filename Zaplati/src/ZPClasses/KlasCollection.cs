using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
	public class KlasCollection : System.Collections.CollectionBase
	{
		private DateTime dRabMesec = new DateTime();

		public KlasCollection( System.DateTime mes, SqlConnection conn)
		{
			dRabMesec = mes;
			SqlCommand     kom = new SqlCommand("select * from klasove where kl_rab_mesec = @mes", conn);
			kom.Parameters.Add("@mes", SqlDbType.DateTime).Value = mes.Date;
			try 
			{
				SqlDataReader r = kom.ExecuteReader();
				while(r.Read()) 
				{
					InnerList.Add(new KlasStaj(
						(System.Int64)r["kl_id"],
						decimal.Parse(r["kl_nad"].ToString()),
						(System.Int32)r["kl_kategoriq"],
						decimal.Parse(r["kl_procent"].ToString()),
						(System.DateTime)r["kl_rab_mesec"]
						));
				}
				r.Close();
			}
			catch(Exception ex) 
			{
				// On a load failure the month becomes 1753-01-01, the SQL datetime minimum, and
				// the list keeps whatever rows were read before the error.
				dRabMesec = ZPGlobal.Konstanti.NullDate;
				MessageBox.Show(ex.Message, "KlasCollection(mes, conn)", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		public KlasCollection() {}

		#region Properties

		public DateTime rabMesec
		{
			get
			{
				return dRabMesec;
			}
			// Assignments are ignored; the month is only set by the loading constructor.
			set
			{
			}
		}

		public KlasStaj this[int index] {
			get
			{
				return (KlasStaj)InnerList[index];
			}
			set 
			{
				InnerList[index] = value;
			}
		}

		#endregion Properties

		#region Methods

		public int Dobavi(KlasStaj kls)
		{
			return InnerList.Add(kls);
		}

		public void Insert(int index, KlasStaj kls)
		{
			InnerList.Insert(index, kls);
		}

		public void IztriiPoStoinost(KlasStaj kls)
		{
			InnerList.Remove(kls);
		}

		public decimal Procent(decimal nad, int kategoriq)
		{
			decimal predProcent = 0;
			for(int poz = 0; poz<Count; poz++)
			{
				// Returns the percent of the band in this category just before the first one whose
				// staj_nad exceeds the given service, so bands are expected in ascending staj_nad order as loaded.
				if (this[poz].kategoriq == kategoriq && this[poz].staj_nad > nad)
				{
					// A match with no earlier band of its category yields 0; service past
					// the last band yields that band's percent, and no band of the category 0.
					if (poz == 0)
						return 0;
					else
						return predProcent;
				}
				if (this[poz].kategoriq == kategoriq)
					predProcent = this[poz].procent;
			}
			return predProcent;
		}


		public bool KopiraiSlMesec(SqlTransaction trans)
		{
			DateTime slMesec = dRabMesec.AddMonths(1);
 
			foreach(KlasStaj k in this.InnerList)
			{
				KlasStaj novKl = new KlasStaj(k.staj_nad, k.kategoriq, k.procent, slMesec);
				if (!novKl.DobaviDB(trans))
				{
					// Any failed insert aborts the copy by exception, so the caller's transaction
					// can roll back all bands for the next month.
					throw new PrikliuchvaneException("Грешка при прехвърлянето на класовете!");
				}
			}
			return true;
		}
		#endregion Methods
	}
}
