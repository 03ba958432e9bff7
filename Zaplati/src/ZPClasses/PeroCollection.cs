/*
 * Holds a list of Pero objects, loaded from SQL Server tables according to the TipPeroCollection
 * kind passed to a constructor, with helpers to filter, split, order and copy them. Each
 * constructor stores the kind, data id and working month, then calls one of the Popalni...DB
 * loaders. Each loader opens connections from Global.strPredprConn, reads pero_id rows and appends
 * Pero objects to InnerList. Loader errors appear in a message box instead of being thrown, so a
 * failed load leaves the collection partly filled. The filter and ordering methods return new
 * collections that hold the same Pero instances; only the copy constructor with bNoviPera set
 * makes copies.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati.ZPClasses
{
	public class PeroCollection : CollectionBase
	{
		/// <summary>
		/// Kind that picked the loader at construction; the copy constructor carries it over when
		/// the source is a PeroCollection.
		/// </summary>
		private TipPeroCollection iTipCollection;
		private DateTime dRabMesec;
		/// <summary>
		/// Id of the account, paragraph, summator or template that the id-based loaders filter on;
		/// those loaders return at once when it is below 1.
		/// </summary>
		private int iDataID;
		/// <summary>
		/// Only the Schetovodna constructor sets this; when it is set, PopalniSchetovodnaDB passes
		/// the object itself to ZarediSchetovodna instead of the id.
		/// </summary>
		private object obekt;
		/// <summary>
		/// Loads only for the schetovodna kind, and Obekt must then be a Schetovodna or the cast
		/// throws; any other kind gives an empty collection with obekt left null.
		/// </summary>
		public PeroCollection(object Obekt, TipPeroCollection tip, DateTime mesec)
		{
			iTipCollection = tip;
			dRabMesec = mesec;
			switch (tip)
			{
				case TipPeroCollection.schetovodna:
					this.obekt = Obekt;
					// The id is read before loading because the loader's SQL filters on iDataID,
					// not on the object.
					iDataID = ((Schetovodna)obekt).schetID;
					PopalniSchetovodnaDB();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// For kinds that need no id or month; dRabMesec keeps its default value, and kinds without
		/// a case here give an empty collection.
		/// </summary>
		public PeroCollection(TipPeroCollection tip)
		{
			iTipCollection = tip;
			switch (tip)
			{
				case TipPeroCollection.nachisleniq:
					PopalniNachisleniqDB();
					break;
				case TipPeroCollection.udrajki:
					PopalniUdrajkiDB();
					break;
				case TipPeroCollection.vsichki:
					PopalniVsichkiDB();
					break;
				case TipPeroCollection.otsastviq:
					PopalniOtsastviqDB();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Covers the id-based kinds; passing an id below 1 leaves the collection empty because
		/// each of these loaders checks iDataID first.
		/// </summary>
		public PeroCollection(int id, TipPeroCollection tip, DateTime mesec)
		{
			iTipCollection = tip;
			iDataID = id;
			dRabMesec = mesec;
			switch (tip)
			{
				case TipPeroCollection.schetovodna:
					PopalniSchetovodnaDB();
					break;
				case TipPeroCollection.paragraf:
					PopalniParagrafDB();
					break;
				case TipPeroCollection.sumator:
					PopalniSumatorDB();
					break;
				case TipPeroCollection.shablon:
					PopalniShablonDB();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// The exact type name is compared, so a subclass of PeroCollection falls into the else
		/// branch and gets kind vsichki and Global.rabMesec; obekt is never copied.
		/// </summary>
		public PeroCollection(ICollection pera, bool bNoviPera)
		{
			if (pera.GetType().Name == "PeroCollection")
			{
				this.dRabMesec = ((PeroCollection)pera).dRabMesec;
				this.iDataID = ((PeroCollection)pera).iDataID;
				this.iTipCollection = ((PeroCollection)pera).iTipCollection;
			}
			else
			{
				iTipCollection = TipPeroCollection.vsichki;
				dRabMesec = Global.rabMesec;
			}
			// With bNoviPera false both collections share the same Pero instances; with true each
			// item is copied through Kopirane, and the original's schetovodna is then assigned to
			// the copy.
			if (!bNoviPera)
				InnerList.AddRange(pera);
			else
			{
				IEnumerator enumerator = pera.GetEnumerator();
				while (enumerator.MoveNext())
				{
					// Throws InvalidCastException if any element of pera is not a Pero.
					Pero stariPero = (Pero)enumerator.Current;
					Pero novPero = Kopirane<Pero>.Kopirai(stariPero);
					novPero.schetovodna = stariPero.schetovodna;
					InnerList.Add(novPero);
				}
			}
		}

		public PeroCollection()
		{
			iTipCollection = TipPeroCollection.vsichki;
		}

		#region properties & indexers

		public Pero this[int index]
		{
			get {return (Pero)InnerList[index]; }
			set {InnerList[index] = value;}
		}

		/// <summary>
		/// The getter returns the first entry matching both code and accrual flag, or null; the
		/// setter replaces every match and adds nothing when none matches, so callers check for
		/// null first, as PopalniSchetovodnaDB does.
		/// </summary>
		public Pero this[int kod, bool bNach]
		{
			get 
			{
				for (int i = 0; i < Count; i++)
					if (this[i].kodPero == kod && this[i].nachislenie == bNach) return this[i]; 
				return null; 
			}
			set 
			{
				for (int i = 0; i < Count; i++)
					if (this[i].kodPero == kod && this[i].nachislenie == bNach) this[i] = value; 
			}
		}

		/// <summary>
		/// Returns the first entry of that type, or null when none exists.
		/// </summary>
		public Pero this[TIP_PERO tip]
		{
			get 
			{
				for (int i = 0; i < Count; i++)
					if (this[i].tipPero == tip) return this[i]; 
				return null; 
			}
		}

		public TipPeroCollection tipCollection
		{
			get {return iTipCollection; }
			set { iTipCollection = value; }
		}

		#endregion

		/// <summary>
		/// Returns the peroId values separated by spaces, with a trailing space; an empty
		/// collection gives "".
		/// </summary>
		public override string ToString()
		{
			string s = "";
			IEnumerator ie = GetEnumerator();
			while (ie.MoveNext())
				s += ((Pero)ie.Current).peroId + " ";
			return s;
		}

		#region basic operations

		public void Insert(int index, Pero pero)
		{
			InnerList.Insert(index, pero);
		}

		public int Dobavi(Pero pero)
		{
			return InnerList.Add(pero);
		}

		public void Dobavi(ICollection c)
		{
			InnerList.AddRange(c);
		}

		/// <summary>
		/// Returns true or throws: ArrayList.RemoveAt raises ArgumentOutOfRangeException for a bad
		/// index.
		/// </summary>
		public bool IztriiPoIndex(int aIx)
		{
			InnerList.RemoveAt(aIx);
			return true;
		}

		/// <summary>
		/// Returns true even when the Pero was absent, since ArrayList.Remove does nothing in that
		/// case.
		/// </summary>
		public bool IztriiPoStoinost(Pero pero)
		{
			InnerList.Remove(pero);
			return true;
		}

		public bool SadarjaPero(Pero pero)
		{
			return InnerList.Contains(pero);
		}

		public int IndexOf(Pero pero)
		{
			return InnerList.IndexOf(pero);
		}

		#endregion

		#region sorting & other operations

		/// <summary>
		/// The result is a new collection of kind vsichki that holds the same instances in their
		/// current order.
		/// </summary>
		public PeroCollection PeraPoTip(TIP_PERO tip)
		{
			PeroCollection pc = new PeroCollection();
			for (int i = 0; i < Count; i++)
				if (this[i].tipPero == tip)
					pc.Dobavi(this[i]);
			return pc;
		}

		/// <summary>
		/// Calling it with no types returns an empty collection; a call with exactly one type
		/// resolves to the overload above.
		/// </summary>
		public PeroCollection PeraPoTip(params TIP_PERO[] tipove)
		{
			PeroCollection pc = new PeroCollection();
			System.Collections.Generic.List<TIP_PERO> l = new System.Collections.Generic.List<TIP_PERO>(tipove);
			for (int i = 0; i < Count; i++)
				if (l.Contains(this[i].tipPero))
					pc.Dobavi(this[i]);
			return pc;
		}

		public void PopalniSpisak(IList spisak)
		{
			IEnumerator ie = InnerList.GetEnumerator();
			while (ie.MoveNext())
				spisak.Add(ie.Current);
		}

		/// <summary>
		/// Copies only deductions, meaning entries whose nachislenie flag is false, keeping their
		/// order.
		/// </summary>
		public void PopalniSpisakUdr(IList spisakUdr)
		{
			IEnumerator ie = InnerList.GetEnumerator();
			while (ie.MoveNext())
				if (!((Pero)ie.Current).nachislenie)
					spisakUdr.Add(ie.Current);
		}
		public void PopalniSpisakNach(IList spisakNach)
		{
			IEnumerator ie = InnerList.GetEnumerator();
			while (ie.MoveNext())
				if (((Pero)ie.Current).nachislenie)
					spisakNach.Add(ie.Current);
		}

		/// <summary>
		/// Builds an OR filter from the integer values of the types and appends new Pero(id)
		/// objects after any existing items, with accruals first (pero_fl_nach desc) and then by
		/// code. tipove must have at least one element, because tipove[0] is read outside the try
		/// block.
		/// </summary>
		public void DobaviPoTipPero(params TIP_PERO[] tipove)
		{
			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			SqlCommand selCmd = new SqlCommand();
			selCmd.Connection = predprConn;
			selCmd.CommandText = "select pero_id from pera where pero_tip = " + ((int)tipove[0]).ToString();
			for (int i = 1; i < tipove.Length; i++)
				selCmd.CommandText += " or pero_tip = " + ((int)tipove[i]).ToString();
			selCmd.CommandText += " order by pero_fl_nach desc, pero_kod asc";
			try
			{
				predprConn.Open();
				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					InnerList.Add(new Pero(reader.GetInt32(0)));
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PeroCollection::DobaviPoTipPero", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
			}
		}

		/// <summary>
		/// Uses the caller's open connection and handles no errors itself, so the caller opens,
		/// closes and catches; the reader is closed at the end so the connection can run further
		/// commands.
		/// </summary>
		protected void DobaviPoTipPero(TIP_PERO[] tipove, SqlConnection contextConn)
		{
			SqlCommand selCmd = new SqlCommand();
			selCmd.Connection = contextConn;
			selCmd.CommandText = "select pero_id from pera where pero_tip = " + ((int)tipove[0]).ToString();
			for (int i = 1; i < tipove.Length; i++)
				selCmd.CommandText += " or pero_tip = " + ((int)tipove[i]).ToString();
			selCmd.CommandText += " order by pero_fl_nach desc, pero_kod asc";
			
			SqlDataReader reader = selCmd.ExecuteReader();
			while (reader.Read())
			{
				InnerList.Add(new Pero(reader.GetInt32(0)));
			}
			reader.Close();
		}

		/// <summary>
		/// Stepping i back after RemoveAt re-checks the slot that the next element moved into.
		/// Example: [A(t1), B(t1), C(t2)] with t1 removes A at i=0, i returns to 0, then B is
		/// removed and only C remains.
		/// </summary>
		public void IztriiPoTipPero(params TIP_PERO[] tipove)
		{
			System.Collections.Generic.List<TIP_PERO> l = new System.Collections.Generic.List<TIP_PERO>(tipove);
			for (int i = 0; i < Count; i++)
				if (l.Contains(this[i].tipPero))
					this.RemoveAt(i--);
		}

		#endregion

		#region populating

		/// <summary>
		/// Reads the perа linked to the account through schet_pera, accruals first and then by
		/// code, and leaves out absence types plus t98 and t99. Each Pero is built for its type and
		/// given its account data on qryConn. predprConn stays busy with the open reader, so those
		/// extra queries need the second connection.
		/// </summary>
		public void PopalniSchetovodnaDB()
		{
			// Returns only when there is neither a valid id nor an object; with an object set, the
			// query still filters on iDataID taken from schetID.
			if (iDataID <1 && obekt == null) return;
			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			SqlCommand selCmd = new SqlCommand("select  pero_id, pero_tip from pera where pero_id in (select pero_id from schet_pera where schet_id = " + iDataID.ToString()
				+ ") order by pero_fl_nach desc, pero_kod asc", predprConn);
			SqlConnection qryConn = new SqlConnection(Global.strPredprConn);
			try
			{
				predprConn.Open();
				qryConn.Open();

				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					TIP_PERO tp = (TIP_PERO)((int)reader[1]);
					int pero_id = (int)reader[0];
					if (!Pero.IsOtsastvie(tp) && tp != TIP_PERO.t98_CORRECT_TYPE && tp != TIP_PERO.t99_CORDOP_TYPE)
					{
						Pero pero = Pero.ClasPoTip(tp, pero_id, qryConn);
						if (this.obekt == null)
							pero.ZarediSchetovodna(this.iDataID, qryConn);
						else
							pero.ZarediSchetovodna((Schetovodna)this.obekt, qryConn);
						this.Dobavi(pero);
						// For types where Pero.NachUdr returns 3, a copy flagged as a deduction is
						// added as well. It replaces an existing deduction with the same code
						// instead of creating a duplicate.
						if (Pero.NachUdr(tp) == 3)
						{
							Pero pr = Kopirane<Pero>.Kopirai(pero);
							pr.schetovodna = pero.schetovodna;
							pr.nachislenie = false;
							if (this[pr.kodPero, false] == null)
								this.Dobavi(pr);
							else
								this[pr.kodPero, false] = pr;
						}
					}
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PeroCollection::PopalniShablonDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
				qryConn.Close();
			}
		}
		/// <summary>
		/// Populates the collection with all "otsastvie" type peras
		/// </summary>
		public void PopalniOtsastviqDB()
		{
			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			try
			{
				predprConn.Open();
				// Loads the types listed in Konstanti.tipoveOtsastviq through the
				// shared-connection overload, which adds them in the same accruals-first,
				// then-by-code order.
				DobaviPoTipPero(Konstanti.tipoveOtsastviq, predprConn);
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PeroCollection::PopalniOtsastviq", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
			}
		}

		/// <summary>
		/// Adds plain Pero(id) objects for the summator; the query has no ORDER BY, so the row
		/// order is whatever SQL Server returns.
		/// </summary>
		public void PopalniSumatorDB()
		{
			if (iDataID <1) return;
			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			SqlCommand selCmd = new SqlCommand("select pero_id from sum_pera where sum_id = " + iDataID.ToString(), predprConn);
			try
			{
				predprConn.Open();

				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					InnerList.Add(new Pero(reader.GetInt32(0)));
				}

			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PopalniSumatorDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
			}
		}

		/// <summary>
		/// Works like PopalniSumatorDB but reads par_pera for the paragraph id, also with no
		/// ordering.
		/// </summary>
		public void PopalniParagrafDB()
		{
			if (iDataID <1) return;

			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			SqlCommand selCmd = new SqlCommand("select pero_id from par_pera where par_id = " + iDataID.ToString(), predprConn);
			try
			{
				predprConn.Open();

				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					InnerList.Add(new Pero(reader.GetInt32(0)));
				}

			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PopalniParagrafDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
			}
		}

		/// <summary>
		/// Unlike the account loader, it keeps every type. Each Pero is built for its type and then
		/// loaded with that template's data through ZarediDanniShablon on the second connection,
		/// because the open reader holds predprConn.
		/// </summary>
		public void PopalniShablonDB()
		{
			if (iDataID < 1) return;

			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			SqlConnection qryConn = new SqlConnection(Global.strPredprConn);
			SqlCommand selCmd = new SqlCommand("select  pero_id, pero_tip from pera where pero_id in (select pero_id from shablon_pera where sh_id = " + iDataID.ToString() 
				+ ") order by pero_fl_nach desc, pero_kod asc", predprConn);
			try
			{
				predprConn.Open();
				qryConn.Open();

				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					TIP_PERO tp = (TIP_PERO)((int)reader[1]);
					int pero_id = (int)reader[0];
					Pero pero = Pero.ClasPoTip(tp, pero_id, qryConn);
					pero.ZarediDanniShablon(pero_id, iDataID, qryConn);
					this.Dobavi(pero);
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PeroCollection::PopalniShablonDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
				qryConn.Close();
			}
		}

		/// <summary>
		/// Loads every accrual (pero_fl_nach = 1) ordered by code.
		/// </summary>
		public void PopalniNachisleniqDB()
		{
			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			SqlCommand selCmd = new SqlCommand("select pero_id from pera where pero_fl_nach = 1 order by pero_kod", predprConn);
			try
			{
				predprConn.Open();

				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					InnerList.Add(new Pero(reader.GetInt32(0)));
				}

			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PopalniNachisleniqDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
			}
		}

		/// <summary>
		/// Populates with the names of all available with db deductions
		/// </summary>
		public void PopalniUdrajkiDB()
		{
			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			// Loads every deduction (pero_fl_nach = 0) ordered by code.
			SqlCommand selCmd = new SqlCommand("select pero_id from pera where pero_fl_nach = 0 order by pero_kod", predprConn);
			try
			{
				predprConn.Open();

				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					InnerList.Add(new Pero(reader.GetInt32(0)));
				}

			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PopalniUdrajkiDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
			}
		}

		/// <summary>
		/// Populates with all peras available in the db
		/// </summary>
		public void PopalniVsichkiDB()
		{
			SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
			// Loads all perа regardless of the accrual flag, ordered by code only.
			SqlCommand selCmd = new SqlCommand("select pero_id from pera order by pero_kod", predprConn);
			try
			{
				predprConn.Open();

				SqlDataReader reader = selCmd.ExecuteReader();
				while (reader.Read())
				{
					InnerList.Add(new Pero(reader.GetInt32(0)));
				}

			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "PopalniVsichkiDB", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
			finally
			{
				predprConn.Close();
			}
		}

		/// <summary>
		/// Passes the same transaction to every Pero in list order; committing or rolling back is
		/// left to the caller.
		/// </summary>
		public void KopiraiSlMesec(SqlTransaction trans)
		{
			for (int i = 0; i < Count; i++)
				this[i].KopiraiSlMesec(trans);
		}
		#endregion
		#region ispolzvane v predavatelni

		/// <summary>
		/// With nivo -1, accruals are grouped by level 0 through 5 in ascending order, and Reset
		/// restarts the scan for each level. Levels outside 0–5 are left out. Example: accruals at
		/// levels [2, 0, 1] come back as [0, 1, 2]. Any other nivo returns that level's accruals in
		/// a single pass.
		/// </summary>
		public PeroCollection NachisleniqPoNiva(int nivo)
		{
			PeroCollection res = new PeroCollection();
			IEnumerator enumerator = this.GetEnumerator();
			if (nivo == -1)
			{
				for (int i = 0; i < 6; i++)
				{
					while (enumerator.MoveNext())
						if (((Pero)enumerator.Current).nachislenie && ((Pero)enumerator.Current).nivo == i)
							res.Dobavi((Pero)enumerator.Current);
					enumerator.Reset();
				}
			}
			else
			{
				while (enumerator.MoveNext())
					if (((Pero)enumerator.Current).nachislenie && ((Pero)enumerator.Current).nivo == nivo)
						res.Dobavi((Pero)enumerator.Current);
			}
			return res;
		}

		/// <summary>
		/// Mirrors NachisleniqPoNiva for deductions: with nivo -1 they are grouped by levels 0 to
		/// 5, otherwise one level is returned.
		/// </summary>
		public PeroCollection UdrajkiPoNiva(int nivo)
		{
			PeroCollection res = new PeroCollection();
			IEnumerator enumerator = this.GetEnumerator();
			if (nivo == -1)
			{
				for (int i = 0; i < 6; i++)
				{
					while (enumerator.MoveNext())
						if (!((Pero)enumerator.Current).nachislenie && ((Pero)enumerator.Current).nivo == i)
							res.Dobavi((Pero)enumerator.Current);
					enumerator.Reset();
				}
			}
			else
			{
				while (enumerator.MoveNext())
					if (!((Pero)enumerator.Current).nachislenie && ((Pero)enumerator.Current).nivo == nivo)
						res.Dobavi((Pero)enumerator.Current);
			}
			return res;
		}

		#endregion

		/// <summary>
		/// Sorts the peras: summed ones first, ordered by code, then the rest ordered by code;
		/// corrections are grouped after the first correction of each part
		/// </summary>
		/// <returns></returns>
		public PeroCollection SortiranPoSumiraKorekciiKod()
		{
			// tmpPerori is a work list that shares this collection's instances; each item is
			// removed from it once placed in perori. The first pass places summed items. The first
			// correction found is appended and its index saved; later corrections are searched
			// from that index and inserted after equal codes. Example: summed codes 5, 3,
			// correction 8, correction 6 give [5], [3,5], [3,5,8], then 6 goes in at index 2 to
			// give [3,5,6,8].
			PeroCollection tmpPerori = new PeroCollection(this, false);
			PeroCollection perori = new PeroCollection();
			int nachKorekcii = -1;
			int nach = 0;
			for (int poz = 0; poz < tmpPerori.Count; poz++)
			{
				if (tmpPerori[poz].sumira)
				{
					nach = 0;
					if (tmpPerori[poz].IsKorekciq() && nachKorekcii == -1)
					{
						nachKorekcii = perori.Dobavi(tmpPerori[poz]);
						tmpPerori.RemoveAt(poz--);
						continue;
					}
					else if (tmpPerori[poz].IsKorekciq())
						nach = nachKorekcii;
					while (nach < perori.Count)
					{
						if (perori[nach].kodPero > tmpPerori[poz].kodPero)
							break;
						nach += 1;
					}
					perori.Insert(nach, tmpPerori[poz]);
					tmpPerori.RemoveAt(poz--);
				}
			}
			// The second pass does the same for items that are not summed, searching from just
			// after the summed block, with its own first-correction anchor.
			nachKorekcii = -1;
			int nachNesumirani = perori.Count > 0 ? perori.Count : 0;
			for (int poz_nach = 0; poz_nach < tmpPerori.Count; poz_nach++)
			{
				nach = nachNesumirani;
				if (tmpPerori[poz_nach].IsKorekciq() && nachKorekcii == -1)
				{
					nachKorekcii = perori.Dobavi(tmpPerori[poz_nach]);
					tmpPerori.RemoveAt(poz_nach--);
					continue;
				}
				else if (tmpPerori[poz_nach].IsKorekciq())
					nach = nachKorekcii;
				while (nach < perori.Count)
				{
					if (perori[nach].kodPero > tmpPerori[poz_nach].kodPero)
						break;
					nach += 1;
				}
				perori.Insert(nach, tmpPerori[poz_nach]);
				tmpPerori.RemoveAt(poz_nach--);
			}
			return perori;
		}

		/// <summary>
		/// Vryshta poredicata s nachislenija (ako e true) ili s udrajki
		/// </summary>
		/// <param name="nach"></param>
		/// <returns></returns>
		public PeroCollection NachUdr(bool nach)
		{
			PeroCollection pc = new PeroCollection();
			for (int i = 0; i < Count; i++)
				if ((this[i].nachislenie == true && nach != false) || (!this[i].nachislenie && !nach))
					pc.Dobavi(this[i]);
			return pc;
		}
	}
}
