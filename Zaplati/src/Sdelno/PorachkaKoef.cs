/*
 * Holds one brigade order's extra sum, earned sum and coefficient lists keyed by an int, and
 * writes them back to the database. Zapazi updates the order row, may copy its flags to the
 * brigade's other orders, then replaces the order's stored coefficients with the dictionary's
 * contents, all on one connection opened for the call.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace Sdelno
{
    public class PorachkaKoef
    {
        private int iID;
        private decimal fDopSuma;
        private decimal fSumaZar;
        /// <summary>
        /// Each key is written as the kad column, and each list item becomes one inserted row; it
        /// starts empty, so Zapazi inserts nothing unless callers fill it.
        /// </summary>
        private Dictionary<int, List<KoeficientBrig>> dicKadKoef;

        public PorachkaKoef() 
        {
            dicKadKoef = new Dictionary<int, List<KoeficientBrig>>();
        }

        public int ID
        {
            get { return iID; }

            set { iID = value; }
        }

        public decimal dopSuma
        {
            get { return fDopSuma; }

            set { fDopSuma = value; }
        }

        public decimal sumaZar
        {
            get { return fSumaZar; }

            set { fSumaZar = value; }
        }

        /// <summary>
        /// Derived only and never stored; for example sumaZar 100 and dopSuma 25 give 125.
        /// </summary>
        public decimal obstaSuma
        {
            get { return fSumaZar + fDopSuma; }
        }

        public Dictionary<int, List<KoeficientBrig>> kadKoeficienti
        {
            get { return dicKadKoef; }
            set { dicKadKoef = value; }
        }
 
        /// <summary>
        /// Returns without touching the database when ID is below 1; only dopSuma is saved as
        /// brp_suma, and sumaZar is not written here.
        /// </summary>
        public void Zapazi(short flagove)
        {
            if (iID < 1)
                return;

            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            comm.CommandText = "update sdelno_brigadi_porachki set brp_suma = @suma, brp_flagove = @flagove " +
                               "where brp_id = @id";
            comm.Parameters.AddWithValue("@suma", fDopSuma);
            comm.Parameters.AddWithValue("@flagove", flagove);
            comm.Parameters.AddWithValue("@id", iID);
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();

                // Runs when bit 0 of flagove is clear, e.g. 2 (2 & 1 = 0) but not 3, and reuses
                // @flagove and @id to set the same flags on every order of this order's brigade.
                if ((flagove & 1) == 0)
                {
                    comm.CommandText = "update sdelno_brigadi_porachki set brp_flagove = @flagove where brig_id in " +
                                       "(select brig_id from sdelno_brigadi_porachki where brp_id = @id)";
                    comm.ExecuteNonQuery();
                }

                // Deleting first makes the inserts below a full replacement, so coefficients
                // removed from the dictionary also leave the table.
                comm.CommandText = "delete from sdelno_brigada_koef where brp_id = @id";
                comm.ExecuteNonQuery();

                foreach (KeyValuePair<int, List<KoeficientBrig>> kv in dicKadKoef)
                {
                    foreach (KoeficientBrig ekz in kv.Value)
                    { 
                        comm.CommandText = "insert into sdelno_brigada_koef values(@id, @kad, @koefId, @koef)";
                        // Clearing drops the previous values so each insert binds fresh ones,
                        // which is why @id is added back on every pass.
                        comm.Parameters.Clear();
                        comm.Parameters.AddWithValue("@id", iID);
                        comm.Parameters.AddWithValue("@kad", kv.Key);
                        comm.Parameters.AddWithValue("@koefId", ekz.ID);
                        comm.Parameters.AddWithValue("@koef", ekz.koeficient);
                        comm.ExecuteNonQuery();
                    }
                }
            }
            catch(Exception exc)
            {
                // The message is shown and not rethrown, so the method returns normally after a
                // failure; finally still closes the connection.
                System.Windows.Forms.MessageBox.Show(exc.Message, "PorachkaKoef::Zapazi", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }
    }
}
