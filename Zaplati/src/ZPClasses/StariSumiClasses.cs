/*
 * Loads, totals and saves the stari_sumi records of one kad_id, grouped by year. StariSumiGodina
 * holds fourteen StariSumiRed rows for one year: indices 0 to 11 are the months, index 12 is a
 * thirteenth record, and index 13 is a totals row that SmetniObstRed rebuilds. StariSumiCollection
 * loads every stored year, newest first, and passes itself to each year. Through that link a
 * year's totals can add the previous year's index-12 row, so the collection recomputes all totals
 * once every year is loaded. Inserts and updates go row by row, while each delete is a single SQL
 * statement covering a year or the whole kad_id.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
	//Класа StariSumiGodina служи за обединяване на 12 месечни записа за стаж и доп.труд.геод и 13 ти за
	//едногодишен отбелязан на вълещо място

	public class StariSumiGodina : CollectionBase, OperaciiDB
	{
		private int iGodina;
		private KadarCollection clKad;
		/// <summary>
		/// Set to -1 when loading finds no rows or fails, so callers can detect that through kadID.
		/// </summary>
		private int iKadId;
		/// <summary>
		/// Parent collection, used only to reach the previous year's row 12 when building totals;
		/// it may be null.
		/// </summary>
		private StariSumiCollection clSsc;

		public StariSumiGodina(KadarCollection Kad, int godina, StariSumiCollection ssc)
		{
			iGodina = godina;
			clKad = Kad;
			iKadId = (int) clKad.kadID;
			clSsc = ssc;

			// Rows are created before loading, so months missing from the table still have a row;
			// slot i always holds mesec i+1, giving 1 to 14.
			for(int i = 0; i < 14; i++)
			{
				InnerList.Add(new StariSumiRed());
				this[i].kadId = iKadId;
				this[i].kad = clKad;
				this[i].mesec = i+1;
				this[i].godina = godina;
			}

			SqlConnection cnSt = new SqlConnection(Global.strPredprConn);
			SqlCommand cmdSt = new SqlCommand();
			cmdSt.Connection = cnSt;
			cmdSt.CommandText = string.Format("select * from stari_sumi where kad_id = {0} and godina = {1} order by mesec",
				iKadId, iGodina);
			
			try
			{
				cnSt.Open();
				SqlDataReader drSt = cmdSt.ExecuteReader();

				// With no stored rows the constructor returns here, leaving iKadId at -1 and the
				// totals row uncomputed.
				if(!drSt.HasRows)
				{
					iKadId = -1;
					return;
				}

				while(drSt.Read())
				{
					// Each record lands in the slot given by its mesec column, so mesec 1 goes to
					// index 0.
					this[((int)drSt["mesec"])-1].ZarediOtDB(drSt);
				}

			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, "StariSumiGodina", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iKadId = -1;
				return;
			}
			finally
			{
				cnSt.Close();
			}

			// When called from StariSumiCollection, the previous year is not yet in clSsc because
			// years load newest first, so the collection repeats this step later.
			SmetniObstRed(StariSumiPole.MAX, 12);
		}

		/// <summary>
		/// Same load as the constructor above, but keyed only by kad_id; the rows get no kad
		/// reference.
		/// </summary>
		public StariSumiGodina(int kad_id, int godina, StariSumiCollection ssc)
		{
			iGodina = godina;
			iKadId = kad_id;
			clSsc = ssc;

			for(int i = 0; i < 14; i++)
			{
				InnerList.Add(new StariSumiRed());
				this[i].kadId = iKadId;
				this[i].mesec = i+1;
				this[i].godina = godina;
			}

			SqlConnection cnSt = new SqlConnection(Global.strPredprConn);
			SqlCommand cmdSt = new SqlCommand();
			cmdSt.Connection = cnSt;
			cmdSt.CommandText = string.Format("select * from stari_sumi where kad_id = {0} and godina = {1} order by mesec",
				kad_id, iGodina);
			
			try
			{
				cnSt.Open();
				SqlDataReader drSt = cmdSt.ExecuteReader();

				if(!drSt.HasRows)
				{
					iKadId = -1;
					return;
				}

				while(drSt.Read())
				{
					this[((int)drSt["mesec"])-1].ZarediOtDB(drSt);
				}

			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, "StariSumiGodina", MessageBoxButtons.OK, MessageBoxIcon.Error);
				iKadId = -1;
				return;
			}
			finally
			{
				cnSt.Close();
			}

			SmetniObstRed(StariSumiPole.MAX, 12);
		}

		/// <summary>
		/// Builds an empty year in memory with no kad, kad_id or parent, and reads nothing from the
		/// database.
		/// </summary>
		public StariSumiGodina(int god)
		{
			iGodina = god;

			for (int i = 1; i <= 14; i++)
			{
				InnerList.Add(new StariSumiRed());
				this[i-1].mesec = i;
				this[i-1].godina = iGodina; 
			}
			
			// clSsc is null here, so no previous-year value is added; the 13 is capped to 12
			// inside SmetniObstRed.
			SmetniObstRed(StariSumiPole.MAX, 13);
		}

		public int godina
		{
			get {return iGodina;}
			set {iGodina = value;}
		}

		public KadarCollection kad
		{
			get {return clKad;}
			set 
			{
				// A null value is stored and passed to the rows but leaves iKadId unchanged.
				clKad = value;
				if(clKad != null)
					iKadId = (int)clKad.kadID;
				for(int i = 0; i < this.Count; i++)
				{
					this[i].kad = clKad;
				}
			}
		}
		public int kadID
		{
			get {return iKadId;}
			set {iKadId = value;}
		}

		public StariSumiCollection stariSumi
		{
			get {return clSsc;}
			set {clSsc = value;}
		}

		/// <summary>
		/// Indexed by row position 0 to 13, not by month number.
		/// </summary>
		public StariSumiRed this[int mes]
		{
			get {return (StariSumiRed)InnerList[mes];}
			set {InnerList[mes] = value;}
		}
		public void KopiraiDanni(StariSumiGodina ssg)
		{
			// The target is cleared first, so its kad setter below updates no rows; each slot is
			// finally replaced by the object Kopirai returns.
			ssg.Clear();
			ssg.godina = iGodina;
			ssg.kadID = iKadId;
			ssg.kad = clKad;

			for(int i = 0; i < this.Count; i++)
			{
				ssg.Dobavi(new StariSumiRed());
				ssg[i].godina = iGodina;
				ssg[i].mesec = i+1;
				ssg[i].kad = clKad;
				ssg[i] = this[i].Kopirai();
			}
		}
		/// <summary>
		/// Връща сбора на дадено поле за дадена година до дадено време
		/// </summary>
		/// <param name="mes">време до което се сумира в месеци</param>
		public decimal Obsto(StariSumiPole pole, int mes)
		{
			decimal suma = 0;
			// Sums positions 0 to mes-1; for example, mes 3 adds months 1 to 3, and a mes above
			// the row count throws.
			for(int i = 0; i < mes; i++)
				suma += this[i][pole];

			return suma;
		}
		public void SmetniObstRed(StariSumiPole pole, int mes)
		{
			// MAX rebuilds every field index from 0 to 31; any other value rebuilds only that
			// field. Only rows below both mes and 12 are added, so rows 12 and 13 never feed the
			// total. Example: with mes 12, total = months 1 to 12 plus the previous year's row 12,
			// when that year is in clSsc and Sumira13Red allows the field.
			if(pole == StariSumiPole.MAX)
			{				
				for(int i = 0; i < 32; i++)
				{
					// Reset first so repeated calls do not accumulate.
					this[13][(StariSumiPole)i] = 0;
					for(int j = 0; j < mes && j < 12; j++)
					{
						this[13][(StariSumiPole)i] += this[j][(StariSumiPole)i];
					}
					if(clSsc != null && clSsc[iGodina - 1] != null && StariSumiRed.Sumira13Red((StariSumiPole)i))
						this[13][(StariSumiPole)i] += clSsc[iGodina - 1][12][(StariSumiPole)i];
				}				
			}
			else
			{	
				this[13][pole] = 0;
				for(int j = 0; j < mes  && j < 12; j++)
				{
					this[13][pole] += this[j][pole];						
				}
				if(clSsc != null && clSsc[iGodina - 1] != null && StariSumiRed.Sumira13Red(pole))
					this[13][pole] += clSsc[iGodina - 1][12][pole];
			}
		}

		public int Dobavi(StariSumiRed red)
		{
			return InnerList.Add(red);				
		}
		public void Iztrii(StariSumiRed red)
		{
			// Zeroes the row in place instead of removing it, so the year keeps its fourteen rows;
			// red must be an object held here, otherwise IndexOf returns -1 and the indexer
			// throws.
			this[InnerList.IndexOf(red)].Zanuli();
		}

		public bool DobaviDB(SqlTransaction trans)
		{
			bool result = true;

			// Every row is attempted even after a failure; the result is false if any row failed.
			for(int i = 0; i < this.Count; i++)
			{
				if(!this[i].DobaviDB(trans))
					result = false;
			}

			return result;
		}

		public bool IztriiDB(SqlTransaction trans)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "delete from stari_sumi where kad_id = " + kadID + " and godina = " + iGodina.ToString();
			// Without a transaction, a private connection is opened and closed here; with one, the
			// transaction's connection is used and left open for the caller.
			if(trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				cmd.Connection = trans.Connection;
			}
			cmd.Transaction = trans;
			try
			{
				if(cmd.Connection.State == ConnectionState.Closed)
					cmd.Connection.Open();

				cmd.ExecuteNonQuery();
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, "StariSumiGodina::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					cmd.Connection.Close();
			}
			return true;
		}

		public bool ObnoviDB(SqlTransaction trans)
		{
			bool result = true;
			
			for(int i = 0; i < this.Count; i++)
			{
				if(!this[i].ObnoviDB(trans))
					result = false;
			}
			return result;
		}
	}


	//class StariSumiCollection
	public class StariSumiCollection : CollectionBase, OperaciiDB
	{
		private KadarCollection clKad;
		private int iKadId;
	
		public StariSumiCollection(KadarCollection Kad)
		{
			clKad = Kad;
			iKadId = (int) clKad.kadID;

			SqlConnection cnSt = new SqlConnection(Global.strPredprConn);
			SqlCommand cmdSt = new SqlCommand();
			cmdSt.Connection = cnSt;
			cmdSt.CommandText = "select distinct godina from stari_sumi where kad_id = " + clKad.kadID + " order by godina desc";
			try
			{
				cnSt.Open();
				SqlDataReader drSt = cmdSt.ExecuteReader();

				// Only flags the empty result; the loop below then adds nothing.
				if(!drSt.HasRows)
				{
					iKadId = -1;
				}
								
				while(drSt.Read())
					InnerList.Add(new StariSumiGodina(clKad, (int)drSt[0], this));
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, "StariSumiCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
				// After a failure the collection is left empty and detached from any kad.
				InnerList.Clear();
				clKad = null;
				iKadId = -1;
			}
			finally
			{
				cnSt.Close();
			}
			
			// Recomputed after all years are added, because only now can each year find its
			// predecessor through this collection's indexer.
			for(int i = 0; i < this.Count; i++)
			{
				((StariSumiGodina)InnerList[i]).SmetniObstRed(StariSumiPole.MAX, 12);	
			}
		}
		/// <summary>
		/// Same as the constructor above, keyed only by kad_id; clKad stays null.
		/// </summary>
		public StariSumiCollection(int kad_id)
		{
			iKadId = kad_id;
			SqlConnection cnSt = new SqlConnection(Global.strPredprConn);
			SqlCommand cmdSt = new SqlCommand();
			cmdSt.Connection = cnSt;
			cmdSt.CommandText = "select distinct godina from stari_sumi where kad_id = " + iKadId + " order by godina desc";
			try
			{
				cnSt.Open();
				SqlDataReader drSt = cmdSt.ExecuteReader();

				if(!drSt.HasRows)
				{
					iKadId = -1;
				}
								
				while(drSt.Read())
					InnerList.Add(new StariSumiGodina(iKadId, (int)drSt[0], this));
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, "StariSumiCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
				InnerList.Clear();
				clKad = null;
				iKadId = -1;
			}
			finally
			{
				cnSt.Close();
			}
			
			for(int i = 0; i < this.Count; i++)
			{
				((StariSumiGodina)InnerList[i]).SmetniObstRed(StariSumiPole.MAX, 12);	
			}
		}
		/// <summary>
		/// Holds the work month's year and the year before, built in memory. stariSumi is assigned
		/// only after each year is constructed, so their totals were computed without the
		/// previous-year row 12.
		/// </summary>
		public StariSumiCollection()
		{
			this.Dobavi(new StariSumiGodina(Global.rabMesec.Year));
			this[Global.rabMesec.Year].stariSumi = this;
			this.Dobavi(new StariSumiGodina(Global.rabMesec.Year - 1));
			this[Global.rabMesec.Year - 1].stariSumi = this;
		}

		public StariSumiGodina this[int godina]
		{
			get 
			{
				// Looks up by year value, not by position, and returns null when the year is
				// absent; the setter replaces every matching entry and does nothing when none
				// matches.
				for(int i = 0; i < InnerList.Count; i++)
				{
					if(((StariSumiGodina)InnerList[i]).godina == godina)
						return (StariSumiGodina)InnerList[i];
				}
				return null;
			}
			set 
			{
				for(int i = 0; i < InnerList.Count; i++)
				{
					if(((StariSumiGodina)InnerList[i]).godina == godina)
						InnerList[i] = value;
				}
			}
		}

		public KadarCollection kad
		{
			get {return clKad;}
			set 
			{
				clKad = value;
				if(clKad != null)
					iKadId = (int)clKad.kadID;
				for(int i = 0; i < this.Count; i++)
				{
					this.PoIndex(i).kad = clKad;
				}
			}
		}
		public int kadID
		{
			get {return iKadId;}
			set {iKadId = value;}
		}
		public int Dobavi(StariSumiGodina ssg)
		{
			return InnerList.Add(ssg);
		}
		public StariSumiGodina PoIndex(int index)
		{
			return (StariSumiGodina)InnerList[index];
		}
		public decimal ObstoNazad(StariSumiPole pole, DateTime mes, int broi)
		{
			decimal result = 0;
			DateTime tmpTime = mes;
			int i = 0;

			// Walks back broi months starting with mes itself and skips years that are not loaded.
			// Example: February 2020 with broi 3 adds February and January 2020, then December
			// 2019 at index 11.
			while(i < broi)
			{
				if(this[tmpTime.Year] != null)
					result += this[tmpTime.Year][tmpTime.Month - 1][pole];
				i++;
				tmpTime = tmpTime.AddMonths(-1);
			}
			return result;
		}

		public int SumaDniNaMZ(DateTime mes, int broi, out decimal s)
		{
			int result = 0;
			s = 0;
			DateTime tmpTime = mes;
			int i = 0;
			while(i < broi)
			{
				if(this[tmpTime.Year] != null)
				{
					if(this[tmpTime.Year][tmpTime.Month - 1].minZaplata <= 0.0m)
						MessageBox.Show("Минималната заплата за месец " + tmpTime.ToString("MMM, yyyyг.") + " е " + 
							this[tmpTime.Year][tmpTime.Month - 1].minZaplata.ToString("C"), "Стари суми",
							MessageBoxButtons.OK, MessageBoxIcon.Warning);
					// Counted days = rabDni - plOtpDni - otrDni - bazaBolnDni. The minimum pay is
					// prorated by counted days over rabDni, or added whole when rabDni is 0.
					// Example: rabDni 22, plOtpDni 2, others 0, minZaplata 440 gives 20 days and
					// adds 400 to s.
					int tmpDni = this[tmpTime.Year][tmpTime.Month - 1].rabDni - this[tmpTime.Year][tmpTime.Month - 1].plOtpDni - 
						this[tmpTime.Year][tmpTime.Month - 1].otrDni - this[tmpTime.Year][tmpTime.Month - 1].bazaBolnDni;
					s += (this[tmpTime.Year][tmpTime.Month - 1].rabDni == 0 ? this[tmpTime.Year][tmpTime.Month - 1].minZaplata : 
						((decimal)tmpDni) * this[tmpTime.Year][tmpTime.Month - 1].minZaplata / ((decimal)this[tmpTime.Year][tmpTime.Month - 1].rabDni));
						result += tmpDni;
				}
				i++;
				tmpTime = tmpTime.AddMonths(-1);
			}
			return result;
		}

		public bool ObnovqvaneSS(Schetovodna schet, int oss)
		{
			// In December the following year is also created and stored; the update below
			// goes to the current year, which is created here as well when it is not loaded.
			if(schet.rabMesec.Month == 12 && this[schet.rabMesec.Year + 1] == null)
			{
				// New years are given the kad and inserted at once with DobaviDB(null), outside
				// any transaction.
				this.Dobavi(new StariSumiGodina(schet.rabMesec.Year + 1));
				this[schet.rabMesec.Year + 1].kad = this.clKad;
				this[schet.rabMesec.Year + 1].DobaviDB(null);
			}
			if(this[schet.rabMesec.Year] == null)
			{
				this.Dobavi(new StariSumiGodina(schet.rabMesec.Year));
				this[schet.rabMesec.Year].kad = this.clKad;
				this[schet.rabMesec.Year].DobaviDB(null);
			}

			// The month index is rabMesec.Month - 1, so December updates row 11.
			return this[schet.rabMesec.Year][schet.rabMesec.Month - 1].Obnovqvane(schet, oss);
		}

		public bool DobaviDB(SqlTransaction trans)
		{
			bool result = true;

			for(int i = 0; i < this.Count; i++)
			{
				if(!(this.PoIndex(i)).DobaviDB(trans))
					result = false;
			}

			return result;
		}

		public bool IztriiDB(SqlTransaction trans)
		{
			// Removes every year of this kad_id, unlike the per-year delete in StariSumiGodina.
			SqlCommand cmd = new SqlCommand("delete from stari_sumi where kad_id = " + iKadId);
			if(trans == null)
			{
				cmd.Connection = new SqlConnection(Global.strPredprConn);
			}
			else
			{
				cmd.Connection = trans.Connection;
			}
			cmd.Transaction = trans;
			try
			{
				if(cmd.Connection.State == ConnectionState.Closed)
					cmd.Connection.Open();

				cmd.ExecuteNonQuery();
			}
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message, "StariSumiCollection::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if(trans == null)
					cmd.Connection.Close();
			}
			return true;
		}

		public bool ObnoviDB(SqlTransaction trans)
		{
			bool result = true;

			for(int i = 0; i < this.Count; i++)
			{
				// Every year is attempted even after a failure; the result is false if any year
				// failed.
				if(!(this.PoIndex(i)).ObnoviDB(trans))
					result = false;
			}

			return result;
		}
	}

}
