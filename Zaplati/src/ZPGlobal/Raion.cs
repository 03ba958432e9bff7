/*
 * Builds a list of Raion names from column 1 of a slice of AdmEdiniciArrays.raioniArray chosen by
 * vid, with a blank name always at index 0.
 */
namespace Zaplati.ZPGlobal
{
	/// <summary>
	/// Summary description for Raion.
	/// </summary>
	public class Raion
	{
		private string sRaion;

		public string raion
		{
			get
			{
				return sRaion;
			}
		}



		public Raion(string aRaion)
		{
			sRaion=aRaion;
		}
	}

	public class RaioniCollection: System.Collections.CollectionBase
	{
		public RaioniCollection(int vid)
		{	
			InnerList.Clear();
			int kraj,zapochni;
			// vid 1 takes rows 0–23, 2 takes rows 24–29 and 3 takes rows 30–34, and any other
			// value takes none, so vid 2 yields seven entries.
			if(vid==1)
			{
				zapochni=0;kraj=24;
			}
			else if(vid==2)
			{
				zapochni=24;kraj=30;
			}
			else if(vid==3)
			{
				zapochni=30;kraj=35;
			}
			else
			{
				zapochni=0;kraj=0;
			}
			for(int i=zapochni;i<kraj;i++)
			{
				InnerList.Add(new Raion(AdmEdiniciArrays.raioniArray[i,1]));
			}
			InnerList.Insert(0,new Raion(""));
		}
		public Raion this[int ix]
		{
			get { return (Raion)InnerList[ix]; }
		}
		public int IndexOf(string raion)
		{
			int ind=-1;
			for(int i=0;i<InnerList.Count;i++)
			{
				if(raion==((Raion)InnerList[i]).raion)
				{
					ind=i;
					break;
				}

			}
			return ind;
		}
	}
}
