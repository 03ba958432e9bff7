/*
 * Builds a list of Obstina entries from rows of the two-column AdmEdiniciArrays.obstiniArray
 * table, keeping rows whose oblast matches the argument, where an empty argument matches all.
 * Unless the argument is "prazno", the first entry always has an empty oblast. IndexOf finds the
 * first entry with a given obstina. Sort orders entries by oblast, then obstina.
 */
using System;
using System.Collections;

namespace Zaplati.ZPGlobal
{
	/// <summary>
	/// Summary description for Obstina.
	/// </summary>
	public class Obstina
	{
		private string sOblast;
		private string sObstina;

		public string oblast
		{
			get
			{
				return sOblast;
			}
		}

		public string obstina
		{
			get
			{
				return sObstina;
			}
		}

		public Obstina(string aOblast,string aObstina)
		{
			sOblast=aOblast;
			sObstina=aObstina;
		}
	}

	public class ObstinaCollection: System.Collections.CollectionBase
	{
		public ObstinaCollection(string aOblast)
		{
			InnerList.Clear();
			int i;

			if(aOblast=="prazno") return;
			// A specific oblast gets its blank entry here, so the check below inserts nothing more
			// for it.
			if(aOblast!="")
				InnerList.Add(new Obstina("",""));
			for(i=0;i<AdmEdiniciArrays.obstiniArray.Length/2;i++)
			{
				if((aOblast=="") || (AdmEdiniciArrays.obstiniArray[i,0]==aOblast))
				{
					InnerList.Add(new Obstina(AdmEdiniciArrays.obstiniArray[i,0],AdmEdiniciArrays.obstiniArray[i,1]));
				}
			}

			if(InnerList.Count>0)
			{
				if(((Obstina)InnerList[0]).oblast!="")
					InnerList.Insert(0,new Obstina("",""));
			}
			else
				InnerList.Add(new Obstina("",""));
		}
		public Obstina this[int ix]
		{
			get { return (Obstina)InnerList[ix]; }
		}
		public int IndexOf(string obstina)
		{
			int ind=-1;
			for(int i=0;i<InnerList.Count;i++)
			{
				if(obstina==((Obstina)InnerList[i]).obstina)
				{
					ind=i;
					break;
				}

			}
			return ind;
		}

		public void Sort()
		{
			if(List.Count>0)
				InnerList.Sort(new ObstinaCollection.ObstinaComparer() );
		}
		public class ObstinaComparer : System.Collections.IComparer
		{
			public int Compare( object x, object y )
			{
				// Entries in the same oblast are ordered by obstina, and all others by oblast
				// alone.
				if(((Obstina)x).oblast==((Obstina)y).oblast)
					return ((Obstina)x).obstina.CompareTo(((Obstina)y).obstina);
				else
					return ((Obstina)x).oblast.CompareTo(((Obstina)y).oblast);
			}
		}

	}
}
