/*
 * Keeps a list of named brigade coefficient kinds from the sdelno_koef_nom table, with a static
 * cache keyed by id that is filled once, when the class is first used. Instances built from an id
 * copy their data from that cache, and an unknown id gives -1 and an empty name. DobaviDB inserts
 * and ObnoviDB updates, and each hands off to the other depending on whether the id is positive.
 * These two and IztriiDB change the cache only after their SQL call succeeds, and on an error they
 * show a message box and return false.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Sdelno
{
    public class KoeficientBrig: OperaciiDB2
    {
        private int iID;
        private String sIme;
        private float fKoef;
        private Byte iFlagove;

        /// <summary>
        /// Shared cache keyed by koef_id. The static constructor fills it, and insert, update and
        /// delete keep it in step with the table.
        /// </summary>
        public static Dictionary<int, KoeficientBrig> koeficienti;

        /// <summary>
        /// Runs once, before the class is first used. If loading fails, PopalniSpisak reports the
        /// error and the cache stays empty or partly filled. A repeated koef_id would make Add
        /// throw inside the type initializer.
        /// </summary>
        static KoeficientBrig()
        {
            koeficienti = new Dictionary<int, KoeficientBrig>();
            List<KoeficientBrig>lst =  new List<KoeficientBrig>();
            PopalniSpisak(lst);
            foreach (KoeficientBrig kb in lst)
            {
                koeficienti.Add(kb.iID, kb);
            }
        }

        public KoeficientBrig(String Ime)
        {
            sIme = Ime;
        }

        /// <summary>
        /// Copies only the name from the cache, so flags and coefficient stay 0. An id of -1 makes
        /// DobaviDB and ObnoviDB treat the object as a new row.
        /// </summary>
        public KoeficientBrig(int id)
        {
            if (koeficienti.ContainsKey(id))
            {
                iID = id;
                sIme = koeficienti[id].sIme;
            }
            else
            {
                iID = -1;
                sIme = "";
            }
        }

        /// <summary>
        /// Name and flags come from the cache, but the coefficient is the value passed in. fKoef is
        /// never read from or written to the table.
        /// </summary>
        public KoeficientBrig(int id, float val)
        {
            fKoef = val;
            if (koeficienti.ContainsKey(id))
            {
                iID = id;
                sIme = koeficienti[id].sIme;
                iFlagove = koeficienti[id].iFlagove;
            }
            else
            {
                iID = -1;
                sIme = "";
                iFlagove = 0;
            }
        }

        private KoeficientBrig(SqlDataReader rdr)
        {
            ZarediDanni(rdr);
        }

        public int ID
        {
            get{ return iID; }
        }

        public String ime
        {
            get{return sIme;}
            set{sIme = value;}
        }

        public float koeficient
        {
            get {return fKoef;}
            set {fKoef = value;}
        }

        public Byte flagove
        {
            get {return iFlagove;}
            set {iFlagove = value; }
        }

        /// <summary>
        /// Bits 0x01 and 0x02 exclude each other, so setting one clears the other. Example: flags
        /// 0x02 set to true gives 0x02 &amp; 0xfd = 0x00, then | 0x01 = 0x01. Setting it to false
        /// clears only its own bit.
        /// </summary>
        public bool kOtraboteniDni
        {
            get {return (iFlagove & 0x01) > 0;}
            set 
            {
                if (value)
                {
                    iFlagove &= 0xfd;
                    iFlagove |= 0x01;
                }
                else
                {
                    iFlagove &= 0xfe;
                }
            }
        }

        /// <summary>
        /// Mirror of kOtraboteniDni for bit 0x02. Example: flags 0x01 set to true gives 0x01 &amp;
        /// 0xfe = 0x00, then | 0x02 = 0x02.
        /// </summary>
        public bool kBrojSlujiteli
        {
            get {return (iFlagove & 0x02) > 0;}
            set 
            {
                if (value)
                {
                    iFlagove &= 0xfe;
                    iFlagove |= 0x02;
                }
                else
                {
                    iFlagove &= 0xfd;
                }
            }
        }

        /// <summary>
        /// The direct casts need koef_id to arrive as int and koef_flagove as a single byte. A NULL
        /// in either column throws an InvalidCastException.
        /// </summary>
        private void ZarediDanni(SqlDataReader rdr)
        {
            iID = (int)rdr["koef_id"];
            sIme = rdr["koef_ime"].ToString();
            iFlagove = (Byte)rdr["koef_flagove"];
        }

        /// <summary>
        /// Appends to the given list without clearing it first. On an error, the rows read before
        /// the failure stay in the list.
        /// </summary>
        public static void PopalniSpisak(IList spisak)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select koef_id, koef_ime, koef_flagove from sdelno_koef_nom", conn);

            try
            {
                conn.Open();
                SqlDataReader rdr = comm.ExecuteReader();
                while (rdr.Read())
                {
                    spisak.Add(new KoeficientBrig(rdr));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KoeficientBrig::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        
        }

        public override string ToString()
        {
            return sIme;
        }

        /// <summary>
        /// Equality and hash depend only on the id. So all unsaved instances with the same id (0
        /// from the name constructor, -1 from an unknown id) count as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            KoeficientBrig kb = obj as KoeficientBrig;
            return (kb != null && kb.iID == iID);
        }

        public override int GetHashCode()
        {
            return iID;
        }

        /// <summary>
        /// Only a positive id is sent to update. The name constructor leaves the id at 0, so such
        /// an object is inserted here.
        /// </summary>
        public bool DobaviDB()
        {
            if (iID > 0)
            {
                return ObnoviDB();
            }
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            // Flags go into the SQL text as a number, and the name is passed as a parameter. The
            // insert lists no columns, so it relies on the table's column order after the identity
            // column.
            SqlCommand comm  = new SqlCommand("insert into sdelno_koef_nom values(@ime, " + iFlagove.ToString() + ")\r\n" +
                        "select scope_identity()", conn);
            comm.Parameters.AddWithValue("@ime", sIme ?? "");

            try
            {
                conn.Open();
                // scope_identity returns a numeric value, which arrives as decimal, so it is
                // unboxed as decimal before narrowing to int. The cache entry is added only after
                // the insert succeeds.
                iID = (int)(decimal)comm.ExecuteScalar();
                koeficienti.Add(iID, this);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KoeficientBrig::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// An id below 1 has no row, so there is nothing to delete and the call reports success.
        /// </summary>
        public bool IztriiDB()
        {
            if (iID < 1)
            {
                return true;
            }
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm  = new SqlCommand("delete from sdelno_koef_nom where koef_id = " + iID.ToString(), conn);

            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
                // The cache entry is removed only after the delete ran without an exception.
                koeficienti.Remove(iID);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KoeficientBrig::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// An id below 1 is sent to insert, which gives the object its new id and adds it to the
        /// cache.
        /// </summary>
        public bool ObnoviDB()
        {
            if (iID < 1)
            {
                return DobaviDB();
            }
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.CommandText = string.Format("update sdelno_koef_nom set koef_ime = @ime, koef_flagove = {0} where koef_id = {1}",
                                             iFlagove, iID);
            comm.Parameters.AddWithValue("@ime", sIme ?? "");
            comm.Connection = conn;


            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
                // The indexer adds or replaces the entry, so the cache then holds this instance
                // rather than the one loaded earlier.
                koeficienti[iID] = this;
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "KoeficientBrig::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
