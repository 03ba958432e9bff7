/*
 * Loads the kadri rows whose k_data_promqna falls inside one calendar month and keeps one entry
 * per kad_id, then sorts them in place by one of several keys. kadriTyrsene splits a full name
 * with Kadar's helpers into three parts and builds three sort keys from them, each starting with a
 * different part. The loading constructor depends on the query's ordering: Dobavi compares each
 * row only with the last stored entry, so grouped rows with the newest change first leave the
 * latest in-month row for each kad_id. Each nested comparer orders by its key with
 * string.CompareTo and breaks ties by putting the earlier k_data_promqna first.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
	/// <summary>
	/// One person's row for searching and sorting; nothing can change after construction because
	/// every property is get-only.
	/// </summary>
	public class kadriTyrsene
    {
        private int iKadID;
        private string sEGN;
        private string sSlno;
        private string sMalkoIme;  //Ime - Malko
        private string sPrezime;
        private string sFamilia;
        private DateTime dDataPromqna;
        private string sProekt;
        private string sPoMalkoIme;
        private string sPoPrezime;
        private string sPoFamilia;


        public int kadID
        {
            get { return iKadID; }
        }

        public string EGN
        {
            get { return sEGN; }
        }

        public string slNo
        {
            get { return sSlno; }
        }

        public string proekt
        {
            get { return sProekt; }
        }

        public string poMalkoIme
        {
            get { return sPoMalkoIme;}
        }

        public string poPrezime
        {
            get { return sPoPrezime; }
        }

        public string poFamilia
        {
            get { return sPoFamilia; }
        }

        public DateTime dataPromqna
        {
            get { return dDataPromqna; }
        }

        /// <summary>
        /// Builds the keys from name parts M, P and F. Example: M "A", P "B", F "C" gives
        /// poMalkoIme "A B C", poPrezime "B A C" and poFamilia "C A B". With P empty, poPrezime is
        /// "A C"; with P and F both empty, all three keys are "A". The Length checks need Kadar's
        /// helpers to return non-null strings.
        /// </summary>
        public kadriTyrsene(int aKadID, string aEGN, string aSlNo, string aProekt, string aIme, DateTime aDataPromqna)
        {

            this.iKadID = aKadID;
            this.sEGN = aEGN;
            this.sSlno = aSlNo;
            this.sProekt = aProekt;
            this.sMalkoIme = Kadar.MalkoIme(aIme);
            this.sPrezime = Kadar.Prezime(aIme);
            this.sFamilia = Kadar.Familia(aIme);
            this.dDataPromqna = aDataPromqna;

            sPoMalkoIme = sMalkoIme;
            sPoPrezime = sPrezime;
            sPoFamilia = sFamilia;

            //ako ne sa nishoto popylneni
            //popylvame ih s imeto
            if (sFamilia.Length == 0)
            {
                sPoFamilia = sMalkoIme;
            }
            else
            {
                sPoFamilia += (" " + sMalkoIme);
            }

            if (sPrezime.Length == 0)
            {
                sPoPrezime = sMalkoIme;
            }
            else
            {
                sPoPrezime += (" " + sMalkoIme);
            }

            //ako imeto sydyrja prezime
            //dobavqme go v sPoMalkoIme i sPoFamilia
            if (sPrezime.Length > 0)
            {
                sPoMalkoIme = sPoMalkoIme + " " + sPrezime;
                sPoFamilia = sPoFamilia + " " + sPrezime;
            }

            //ako imeto sydyrja familia
            //dobavqme go v sPoMalkoIme i sPoPrezime
            if (sFamilia.Length > 0)
            {
                sPoMalkoIme = sPoMalkoIme + " " + sFamilia;
                sPoPrezime = sPoPrezime + " " + sFamilia;
            }

        }

        /// <summary>
        /// Value equality over all stored fields; the derived keys come from the same name parts,
        /// so they need no separate check. obj must be a non-null kadriTyrsene, or the cast or the
        /// field access throws.
        /// </summary>
        public override bool Equals(object obj)
        {
            kadriTyrsene p = (kadriTyrsene)obj;
            if (p.iKadID == this.iKadID && p.sEGN == this.sEGN &&
                p.sSlno == this.sSlno && p.sProekt == this.sProekt &&
                p.sMalkoIme == this.sMalkoIme && p.sPrezime == this.sPrezime &&
                p.sFamilia == this.sFamilia && p.dDataPromqna == this.dDataPromqna)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode ();
        }


    }


	public class kadriTyrseneCollection : CollectionBase
	{

		/// <summary>
		/// The bounds are the first and the last day of rabMesec's month, both at midnight, and the
		/// query includes both of them.
		/// </summary>
		public kadriTyrseneCollection(DateTime rabMesec)
		{
            System.Data.SqlClient.SqlConnection sqlKon = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            
            DateTime dOt = new DateTime(rabMesec.Year, rabMesec.Month, 1);
            DateTime dDo = new DateTime(rabMesec.Year,rabMesec.Month, DateTime.DaysInMonth (rabMesec.Year,rabMesec.Month ));

            try
            {
                System.Data.SqlClient.SqlCommand sqlZaradi;
                System.Data.SqlClient.SqlDataReader sqlChetci;

                sqlZaradi = new System.Data.SqlClient.SqlCommand("", sqlKon);
                // Dates are passed as typed parameters. The ordering is required by
                // Dobavi: rows of one kad_id are adjacent, and the newest change comes first.
                sqlZaradi.CommandText =
                    "SELECT kad_id, k_egn, k_slno, k_proekt, k_ime, k_data_promqna " +
                    "FROM kadri WHERE k_data_promqna >= @dOt AND k_data_promqna <= @dDo " +
                    "ORDER BY kad_id ASC, k_data_promqna DESC";
                sqlZaradi.Parameters.Add("@dOt", System.Data.SqlDbType.DateTime).Value = dOt;
                sqlZaradi.Parameters.Add("@dDo", System.Data.SqlDbType.DateTime).Value = dDo;

                if (sqlKon.State != System.Data.ConnectionState.Open)
                {
                    sqlKon.Open();
                }

                sqlChetci = sqlZaradi.ExecuteReader();
                if (sqlChetci.HasRows)
                {
                    while (sqlChetci.Read())
                    {
                        // A row with a null in any of the six columns is skipped. If a kad_id's
                        // newest row is skipped this way, its next row in the month can become the
                        // kept entry.
                        if (!System.Convert.IsDBNull(sqlChetci["kad_id"]) &&
                            !System.Convert.IsDBNull(sqlChetci["k_egn"]) &&
                            !System.Convert.IsDBNull(sqlChetci["k_slno"]) &&
                            !System.Convert.IsDBNull(sqlChetci["k_proekt"]) &&
                            !System.Convert.IsDBNull(sqlChetci["k_ime"]) &&
                            !System.Convert.IsDBNull(sqlChetci["k_data_promqna"]))
                        {
                            // The date column is cast directly to DateTime, and kad_id is parsed
                            // from its string form.
                            Dobavi(new kadriTyrsene(int.Parse(sqlChetci["kad_id"].ToString()),
                                sqlChetci["k_egn"].ToString(), 
                                sqlChetci["k_slno"].ToString(),
                                sqlChetci["k_proekt"].ToString(),
                                sqlChetci["k_ime"].ToString(),
                                (DateTime)sqlChetci["k_data_promqna"]));
                        }
                    }
                }
                sqlChetci.Close();
            }
            catch (System.Exception e)
            {
                // On error the collection keeps whatever rows were added before the exception.
                System.Windows.Forms.MessageBox.Show(e.Message, "Zaplati.kadriTyrseneCollection.kadriTyrseneCollection()",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                sqlKon.Close();
            }
        }

		/// <summary>
		/// Copies the elements as given, with no kad_id de-duplication and no type check; an
		/// element that is not a kadriTyrsene fails later in the indexer's cast.
		/// </summary>
		public kadriTyrseneCollection(ICollection col)
		{
            this.InnerList.AddRange(col);
		}

		/// <summary>
		/// Each SortPo method re-orders InnerList in place; afterwards, entries of one kad_id are
		/// no longer guaranteed to sit together, which is what Dobavi's check needs.
		/// </summary>
		public void SortPoIme()
		{
            this.InnerList.Sort(new PoImeComparer());
		}

		public void SortPoPrezime()
		{
            this.InnerList.Sort(new PoPrezimeComparer());
		}
		public void SortPoFamilia()
		{
            this.InnerList.Sort(new PoFamiliaComparer());
		}
		public void SortPoSlNo()
		{
            this.InnerList.Sort(new SlNoComparer());
		}

		public void SortPoProekt()
		{
            this.InnerList.Sort(new ProektComparer());
		}

		public void SortPoEgn()
		{
            this.InnerList.Sort(new EgnComparer());
		}

        /// <summary>
        /// The setter writes straight into InnerList and bypasses the one-entry-per-kad_id check in
        /// Dobavi.
        /// </summary>
        public kadriTyrsene this[int index]
		{
			get	{ return (kadriTyrsene)InnerList[index];}
			set	{ InnerList[index] = value;}			
		}

		/// <summary>
		/// Checks only the last entry. For incoming rows with kad_id 7 (newest), 7 (older), 9, it
		/// keeps the first 7 and the 9. It de-duplicates only because the query keeps each kad_id's
		/// rows next to each other.
		/// </summary>
		private void Dobavi(kadriTyrsene value)
		{
            if (this.Count == 0 || value.kadID != this[this.Count - 1].kadID)
            {
                List.Add(value);
            }
		}
		/// <summary>
		/// List.Remove finds its target through Equals, so it removes the first entry that is
		/// value-equal, not necessarily the same instance.
		/// </summary>
		private void Iztrii(kadriTyrsene value)
		{
			List.Remove(value);
		}

        /// <summary>
        /// Ascending by poMalkoIme, so by first name part, then the second, then the third; equal
        /// keys put the older dataPromqna first. string.CompareTo uses the current culture's
        /// comparison.
        /// </summary>
        public class PoImeComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                if (((kadriTyrsene)x).poMalkoIme == ((kadriTyrsene)y).poMalkoIme)
                {
                    if (((kadriTyrsene)x).dataPromqna > ((kadriTyrsene)y).dataPromqna)
                    {
                        return 1;
                    }
                    else if (((kadriTyrsene)x).dataPromqna < ((kadriTyrsene)y).dataPromqna)
                    {
                        return -1;
                    }
                    return 0;
                }
                return ((kadriTyrsene)x).poMalkoIme.CompareTo(((kadriTyrsene)y).poMalkoIme);

            }
        }
        /// <summary>
        /// Same scheme as PoImeComparer with poPrezime, the key that starts with the middle name
        /// part.
        /// </summary>
        public class PoPrezimeComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                if (((kadriTyrsene)x).poPrezime == ((kadriTyrsene)y).poPrezime)
                {
                    if (((kadriTyrsene)x).dataPromqna > ((kadriTyrsene)y).dataPromqna)
                    {
                        return 1;
                    }
                    else if (((kadriTyrsene)x).dataPromqna < ((kadriTyrsene)y).dataPromqna)
                    {
                        return -1;
                    }
                    return 0;
                }
                return ((kadriTyrsene)x).poPrezime.CompareTo(((kadriTyrsene)y).poPrezime);

            }
        }
        /// <summary>
        /// Same scheme with poFamilia, the key that starts with the last name part.
        /// </summary>
        public class PoFamiliaComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                if (((kadriTyrsene)x).poFamilia == ((kadriTyrsene)y).poFamilia)
                {
                    if (((kadriTyrsene)x).dataPromqna > ((kadriTyrsene)y).dataPromqna)
                    {
                        return 1;
                    }
                    else if (((kadriTyrsene)x).dataPromqna < ((kadriTyrsene)y).dataPromqna)
                    {
                        return -1;
                    }
                    return 0;
                }
                return ((kadriTyrsene)x).poFamilia.CompareTo(((kadriTyrsene)y).poFamilia);
            }
            }
        /// <summary>
        /// slNo is compared as text, not as a number, so "10" sorts before "9"; ties fall back to
        /// the earlier date.
        /// </summary>
        public class SlNoComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                if (((kadriTyrsene)x).slNo == ((kadriTyrsene)y).slNo)
                {
                    if (((kadriTyrsene)x).dataPromqna > ((kadriTyrsene)y).dataPromqna)
                    {
                        return 1;
                    }
                    else if (((kadriTyrsene)x).dataPromqna < ((kadriTyrsene)y).dataPromqna)
                    {
                        return -1;
                    }
                    return 0;
                }
                return ((kadriTyrsene)x).slNo.CompareTo(((kadriTyrsene)y).slNo);
            }
        }
        /// <summary>
        /// Text order of proekt, with equal values ordered by the earlier dataPromqna.
        /// </summary>
        public class ProektComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                if (((kadriTyrsene)x).proekt == ((kadriTyrsene)y).proekt)
                {
                    if (((kadriTyrsene)x).dataPromqna > ((kadriTyrsene)y).dataPromqna)
                    {
                        return 1;
                    }
                    else if (((kadriTyrsene)x).dataPromqna < ((kadriTyrsene)y).dataPromqna)
                    {
                        return -1;
                    }
                    return 0;
                }
                return ((kadriTyrsene)x).proekt.CompareTo(((kadriTyrsene)y).proekt);
            }
        }
        /// <summary>
        /// EGN is also compared as text under the current culture, with the earlier date winning
        /// ties.
        /// </summary>
        public class EgnComparer : System.Collections.IComparer
        {
            public int Compare(object x, object y)
            {
                if (((kadriTyrsene)x).EGN == ((kadriTyrsene)y).EGN)
                {
                    if (((kadriTyrsene)x).dataPromqna > ((kadriTyrsene)y).dataPromqna)
                    {
                        return 1;
                    }
                    else if (((kadriTyrsene)x).dataPromqna < ((kadriTyrsene)y).dataPromqna)
                    {
                        return -1;
                    }
                    return 0;
                }
                return ((kadriTyrsene)x).EGN.CompareTo(((kadriTyrsene)y).EGN);
            }
        }

    }


}
