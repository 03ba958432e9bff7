/*
 * Builds the dnevnik entries of one month for a zveno prefix, as DnevnikZapis objects held in the
 * underlying CollectionBase list. Load takes the kad_id of everyone with a k_data_promqna in that
 * month and a matching k_slno, and reads their dnevnik rows for the month. Each entry then loads
 * its periods over the same open connection, and the list is sorted. An error is shown in a
 * message box and leaves whatever was read so far.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class DnevnikZapisCollection : CollectionBase
    {
        private string sZveno;
        private DateTime dMesec;

        public DnevnikZapisCollection(string zvno, DateTime mes)
        {
            // dMesec has to be set before Load runs, because the query uses it; later Load calls
            // can change the zveno but not the month.
            dMesec = mes;
            Load(zvno);
        }

        public string zveno { get { return sZveno; } }

        public DateTime mesec { get { return dMesec; } }
        
        public DnevnikZapis this[int index] 
        {
            get { return (DnevnikZapis)InnerList[index]; }
        }
        
        public void Load(string zvno)
        {
            // Clearing first makes a repeated Load replace the contents instead of appending to
            // them.
            Clear();
            sZveno = zvno;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm1 = new SqlCommand();
            comm1.Connection = conn;
            try
            {
                conn.Open();

                //tezi koito sa promenili rabotnoto si mqsto, zaplatata sw se e v dnevnika

                string strKad_ID = string.Format("SELECT distinct kadri.kad_id FROM kadri WHERE k_data_promqna between '{0}' AND '{1}' AND k_slno LIKE @zveno + '%'",
                    new DateTime(dMesec.Year, dMesec.Month, 1).ToString("MM-dd-yyyy"),
                    new DateTime(dMesec.Year, dMesec.Month, DateTime.DaysInMonth(dMesec.Year, dMesec.Month)).ToString("MM-dd-yyyy"));

                // The subquery covers the first to the last day of dMesec's month (for example the
                // 1st to the 30th for a 30-day month) and takes k_slno values that start with
                // zveno. The first branch of the union adds date2 and date3 from schet_pera for
                // rows with a dn_ots_id, and the second branch fills those two columns with NULL.
                // dn_mesec is compared with dMesec exactly as given.
                comm1.CommandText = string.Format("select d.*, sp.date2, sp.date3 from dnevnik d, schet_pera sp where d.kad_id in ({0}) and dn_mesec = '{1}' and d.dn_ots_id = sp.id and not d.dn_ots_id is null union " +
                    "select d.*, NULL, NULL from dnevnik d where d.kad_id in ({0}) and dn_mesec = '{1}' and dn_ots_id is null order by dn_vhno", strKad_ID, dMesec.ToString("MM-dd-yyyy"));
                comm1.Parameters.AddWithValue("@zveno", zvno ?? "");

                SqlDataReader datRead = comm1.ExecuteReader();
                while (datRead.Read())
                    InnerList.Add(new DnevnikZapis(datRead));
                // The reader must be closed before ZarediPeriodi reuses the connection, because a
                // SqlConnection normally allows only one open reader.
                datRead.Close();
                
                foreach(DnevnikZapis dz in InnerList)
                    dz.ZarediPeriodi(conn);   
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "DnevnikZapisCollection::Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            
            // Sorting runs even after an error; with two or more entries, ArrayList.Sort needs
            // DnevnikZapis to be comparable or it throws.
            InnerList.Sort();
        }

        public void Sort()
        {
            InnerList.Sort();
        }
    }
}
