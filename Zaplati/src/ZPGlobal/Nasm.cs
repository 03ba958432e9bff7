/*
 * Builds lists of Nasm entries from rows of the three-column AdmEdiniciArrays.nasmArray table. The
 * filtered constructor keeps rows matching the given oblast and obstina, and the parameterless one
 * builds shortened, de-duplicated names sorted by nasm. Both put a blank entry first. Sort orders
 * entries by oblast, then obstina, then nasm.
 */
using System;

namespace Zaplati.ZPGlobal
{
	/// <summary>
	/// Summary description for Nasm.
	/// </summary>
	public class Nasm
	{
		private string sOblast;
		private string sObstina;
		private string sNasm;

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
		
		public string nasm
		{
			get
			{
				return sNasm;
			}
		}

		public Nasm(string aOblast,string aObstina,string aNasm)
		{
			sOblast=aOblast;
			sObstina=aObstina;
			sNasm=aNasm;
		}
	}

	public class NasmCollection: System.Collections.CollectionBase
	{
		public NasmCollection(string aOblast,string aObstina)
		{
			InnerList.Clear();
			int i;

			// If either argument is "prazno", the collection stays empty, with no blank entry.
			if(aOblast=="prazno" || aObstina=="prazno") return;
			// A two-dimensional array's Length counts every cell, so dividing by three columns
			// gives the row count; an empty argument matches any value.
			for(i=0;i<AdmEdiniciArrays.nasmArray.Length/3;i++)
			{
				if((aOblast=="") || (AdmEdiniciArrays.nasmArray[i,0]==aOblast))
					if((aObstina=="") || (AdmEdiniciArrays.nasmArray[i,1]==aObstina))
					{
						InnerList.Add( new Nasm(AdmEdiniciArrays.nasmArray[i,0],AdmEdiniciArrays.nasmArray[i,1],AdmEdiniciArrays.nasmArray[i,2]));
					}
			}

			if(InnerList.Count>0)
			{
				if(((Nasm)InnerList[0]).oblast!="")
					InnerList.Insert(0,new Nasm("","",""));
			}
			else
				InnerList.Add(new Nasm("","",""));
			
		}

		public NasmCollection()
		{
			InnerList.Clear();

			string nas="";
			for(int i=0;i<AdmEdiniciArrays.nasmArray.Length/3;i++)
			{
				if(AdmEdiniciArrays.nasmArray[i,2]!="")
				{
					// The name keeps its first 23 characters, is cut at the first double space,
					// and loses one trailing space, so "Ab  Cd..." becomes "Ab".
					nas=AdmEdiniciArrays.nasmArray[i,2].Remove(23);
					if(nas.IndexOf("  ")>-1)
						nas=nas.Remove(nas.IndexOf("  "));
					if(nas[nas.Length-1]==' ')
						nas=nas.Remove(nas.Length-1);
				}
				// A row with an empty name reuses nas from the previous row, so that row is added
				// only if that value is not yet present.
				if(IndexOf(nas)<0)
					InnerList.Add(new Nasm(AdmEdiniciArrays.nasmArray[i,0],AdmEdiniciArrays.nasmArray[i,1],nas));
			}
			if(InnerList.Count>0)
			{
				if(((Nasm)InnerList[0]).oblast!="")
					InnerList.Insert(0,new Nasm("","",""));
				// Sorting by name alone after the insert keeps the blank entry first, because an
				// empty string compares below any other.
				InnerList.Sort(new NasmCollection.NasmComparerDefault());
			}
			else
				InnerList.Add(new Nasm("","",""));
		}

		public Nasm this[int ix]
		{
			get { return (Nasm)InnerList[ix]; }
		}
		public int IndexOf(string nasm)
		{
			int ind=-1;
			for(int i=0;i<InnerList.Count;i++)
			{
				if(nasm==((Nasm)InnerList[i]).nasm)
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
				InnerList.Sort(new NasmCollection.NasmComparer() );
		}
		public class NasmComparerDefault : System.Collections.IComparer
		{
			public int Compare( object x, object y )
			{
				return ((Nasm)x).nasm.CompareTo(((Nasm)y).nasm);
			}
		}
		public class NasmComparer : System.Collections.IComparer
		{
			public int Compare( object x, object y )
			{
				if(((Nasm)x).oblast==((Nasm)y).oblast)
					if(((Nasm)x).obstina==((Nasm)y).obstina)
						return ((Nasm)x).nasm.CompareTo(((Nasm)y).nasm);
					else
						return ((Nasm)x).obstina.CompareTo(((Nasm)y).obstina);
				else
					return ((Nasm)x).oblast.CompareTo(((Nasm)y).oblast);
			}
		}
	}
}
