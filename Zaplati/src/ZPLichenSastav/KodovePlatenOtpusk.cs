/*
 * Loads from the company database a map from pi_pogodina to ls_pole_kod for rows with
 * ls_pole_karton 3 and pi_index 1, into a static dictionary shared by all callers. InitKodove must
 * run before the dictionary is read. It clears the dictionary first, so each call reloads it.
 * Errors are shown in a message box, and the connection is closed either way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaplati.ZPGlobal;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Drawing.Printing;
namespace Zaplati.ZPLichenSastav
{
    public class KodovePlatenOtpusk
    {
        public static Dictionary<int, int> kodovePolagaem = new Dictionary<int, int>();

        public static void InitKodove(int godina)
        {
            kodovePolagaem.Clear();
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select pi_pogodina, ls_pole_kod "
                + "from ls_poleta ls inner join pole_iztochnik pi on ls.pi_id = pi.pi_id "
                + "where ls_pole_karton = {0} and pi_index = 1", 3);
            try
            {
                conn.Open();
                SqlDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    // Both columns must come back as SQL int for these casts. A repeated
                    // pi_pogodina makes Add throw, which shows the message box and keeps only the
                    // rows read so far.
                    kodovePolagaem.Add((int)rd[0], (int)rd[1]);

                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message, "KodovePlatenOtpusk::InitKodove", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            finally
            {
                conn.Close();
            }

        }
    }
}
