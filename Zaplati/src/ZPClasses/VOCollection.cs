/*
 * Keeps a typed list of Vid_osiguren on top of CollectionBase and fills it from the database or
 * from another collection. The id and name constructors read vo_id values from par_vo when bPar is
 * true or from vo_shablon_vo otherwise. They build each element with Vid_osiguren(Int32), which
 * runs one more query per row, while the bAll constructor reads ids and names together from
 * vid_osiguren. Shablon_VO sends the space-separated id list from ToString to its stored
 * procedures.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    using Zaplati.ZPGlobal;

    public class VOCollection : CollectionBase
    {
        public VOCollection(Int32 id, Boolean bPar)
        {
            SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select vo_id from par_vo where par_id = " + id.ToString(), predprConn);
            if (!bPar)
                comm.CommandText = "select vo_id from vo_shablon_vo where sh_id = " + id.ToString();
            try
            {
                predprConn.Open();
                SqlDataReader rdr = comm.ExecuteReader();
                if (!rdr.HasRows)
                    return;
                while (rdr.Read())
                {
                    // Each element opens its own connection to read its name while this reader is
                    // still open, so n rows cost n + 1 queries.
                    InnerList.Add(new Vid_osiguren(rdr.GetInt32(0)));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "VOCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                predprConn.Close();
            }
        }
        /// <summary>
        /// Resolves the name to an id first: par_id from paragrafi when bPar is true, sh_id from
        /// shablon_vo otherwise. ExecuteScalar yields null when nothing matches, leaving the list
        /// empty, and takes the first row if the name repeats.
        /// </summary>
        public VOCollection(String ime, Boolean bPar)
        {
            SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand("select par_id from paragrafi where par_ime = @ime", predprConn);
            if (!bPar)
                comm.CommandText = "select sh_id from shablon_vo where shablon = @ime";
            comm.Parameters.AddWithValue("@ime", ime ?? "");
            try
            {
                predprConn.Open();
                Object rez = comm.ExecuteScalar();
                if (rez == null)
                    return;
                Int32 id = Int32.Parse(rez.ToString());
                // The same command is reused, so the name parameter is cleared before its text is
                // replaced.
                comm.Parameters.Clear();
                if (bPar)
                    comm.CommandText = "select vo_id from par_vo where par_id = " + id.ToString();
                else
                    comm.CommandText = "select vo_id from vo_shablon_vo where sh_id = " + id.ToString();
                SqlDataReader rdr = comm.ExecuteReader();
                if (!rdr.HasRows)
                    return;

                while (rdr.Read())
                {
                    InnerList.Add(new Vid_osiguren(rdr.GetInt32(0)));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "VOCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                predprConn.Close();
            }
        }
        /// <summary>
        /// bNovi false copies the element references, so both collections share the same objects.
        /// True clones each element, and then vo must be a VOCollection or the cast throws.
        /// </summary>
        public VOCollection(ICollection vo, Boolean bNovi)
        {
            if (!bNovi)
                this.InnerList.AddRange(vo);
            else
            {
                for (Int32 i = 0; i < vo.Count; i++)
                    InnerList.Add(((VOCollection)vo)[i].Clone());
            }
        }
        /// <summary>
        /// false leaves the list empty; true loads every vid_osiguren row with its name, so no
        /// per-element queries are made.
        /// </summary>
        public VOCollection(Boolean bAll)
        {
            if (bAll)
            {
                SqlConnection predprConn = new SqlConnection(Global.strPredprConn);
                SqlCommand comm = new SqlCommand();
                comm.Connection = predprConn;
                comm.CommandText = "select vo_id, vo_ime from vid_osiguren";
                try
                {
                    predprConn.Open();
                    SqlDataReader rdr = comm.ExecuteReader();
                    if (!rdr.HasRows)
                        return;
                    while (rdr.Read())
                    {
                        InnerList.Add(new Vid_osiguren(rdr.GetInt32(0), rdr.GetString(1)));
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "VOCollection", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    predprConn.Close();
                }
            }
        }       
        
        public Vid_osiguren this[Int32 index]
        {
            get
            {
                return (Vid_osiguren)InnerList[index];
            }
            set
            {
                InnerList[index] = value;
            }
        }

        public override string ToString()
        {
            // Example: ids 1 and 12 give "1 12 " with a trailing space; an empty list gives "".
            String v="";

            foreach(Vid_osiguren vo in this)
                v+=vo.id+" ";
            return v;
        }

        public Boolean Dobavi(Vid_osiguren vo)
        {
            InnerList.Add(vo);

            return true;
        }
        /// <summary>
        /// RemoveAt throws ArgumentOutOfRangeException for an index outside 0..Count-1; the true
        /// result carries no information.
        /// </summary>
        public Boolean IztriiPoIndex(Int32 aIx)
        {
            InnerList.RemoveAt(aIx);

            return true;
        }
        /// <summary>
        /// Remove and Contains go through Vid_osiguren.Equals, so they match any element with the
        /// same id and name, not only the same object; Remove drops the first match and does
        /// nothing if there is none.
        /// </summary>
        public Boolean IztriiPoStoinost(Vid_osiguren aVO)
        {
            InnerList.Remove(aVO);

            return true;
        }
        public Boolean SadarjaVid(Vid_osiguren vo)
        {
            return InnerList.Contains(vo);
        }

        public void PopylniListControl(System.Collections.IList spisak)
        {
            // The target list is cleared and gets the same element references, not copies.
            spisak.Clear();

            for (Int32 i = 0; i < InnerList.Count; i++)
                spisak.Add(this[i]);
        }
    }
}
