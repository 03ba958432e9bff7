/*
 * Loads and stores three values from the bulstat table in the Global.strPredprConn database:
 * sBulstat, the change date dData_promqna and sPredpriqtie. The DateTime constructor fills them
 * from the newest row dated on or before the given date, and the parameterless constructor gives
 * empty strings and Konstanti.NullDate. Promqna overwrites all three values and inserts them as a
 * new row through DobaviDB. Only if that insert succeeds does it rename matching predpriqtie rows
 * in the Global.strMainConn database. Errors are shown in a message box and never thrown to the
 * caller.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    public class Bulstat
    {
        private string sBulstat;
        private DateTime dData_promqna;
        private string sPredpriqtie;

        public Bulstat(DateTime data)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm1 = new SqlCommand();
            comm1.Connection = conn;
            // Rows are ordered newest first, so the single Read below takes the latest row not
            // after data; with rows from January and June and data in March, the January row is
            // used.
            comm1.CommandText = "select bulstat, buls_data_promqna, predpriqtie from bulstat where buls_data_promqna <= '" 
                + data.ToString("MM-dd-yyyy") + "' order by buls_data_promqna desc";
            
            try
            {
                conn.Open();
                SqlDataReader datReader = comm1.ExecuteReader();
                // When no row qualifies, the fields keep their defaults (null strings and
                // DateTime.MinValue), not the "" and NullDate of the parameterless constructor;
                // the finally block still closes the connection.
                if (!datReader.HasRows) return;
                datReader.Read();
                sBulstat = datReader.GetString(0);
                sPredpriqtie = datReader.GetString(2);
                dData_promqna = datReader.GetDateTime(1);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Bulstat", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Resetting sBulstat to "" makes a later DobaviDB call return false without
                // writing.
                sBulstat = "";
            }
            finally
            {
                conn.Close();
            }
        }

        public Bulstat()
        {
            sBulstat = "";
            sPredpriqtie = "";
            dData_promqna = Konstanti.NullDate;
        }

        public string bulstat
        {
            get { return sBulstat; }
            set { sBulstat = value; }
        }

        public DateTime data_promqna
        {
            get { return dData_promqna; }
            set { dData_promqna = value; }
        }

        public string predpriqtie
        {
            get { return sPredpriqtie; }
            set { sPredpriqtie = value; }
        }

        public void Promqna(string nov_bulstat, DateTime data, string novo_ime)
        {
            // Empty strings leave the object untouched, but null passes this check.
            if (nov_bulstat == "" || novo_ime == "")
                return;
            sBulstat = nov_bulstat;
            dData_promqna = data;
            // The old name is saved before it is overwritten, so the update below can still find
            // rows that carry it.
            string staroIme = sPredpriqtie;
            sPredpriqtie = novo_ime;

            // The fields are already replaced at this point, so a failed insert leaves the object
            // holding the new values while the database keeps the old ones.
            if (DobaviDB())
            {
                // This update uses the main database, while the insert went to the
                // Global.strPredprConn one; the two writes share no transaction.
                SqlConnection conn = new SqlConnection(Global.strMainConn);
                SqlCommand comm = new SqlCommand();
                comm.Connection = conn;
                comm.CommandText = "update predpriqtiq set predpriqtie = @novoIme where predpriqtie = @staroIme";
                comm.Parameters.AddWithValue("@novoIme", novo_ime ?? "");
                comm.Parameters.AddWithValue("@staroIme", staroIme ?? "");
                try
                {
                    conn.Open();
                    comm.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Bulstat::Promqna", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally { conn.Close(); }
            }
        }

        public bool DobaviDB()
        {
            // An empty identifier is never written, and the method returns false without opening a
            // connection.
            if (sBulstat == "")
                return false;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            // The date goes into the SQL text as month-day-year and the two strings go in as
            // parameters; the values must match the table's column order of identifier, date,
            // name.
            comm.CommandText = String.Format("insert into bulstat values(@bulstat, '{0}', @predpriqtie)",
                dData_promqna.ToString("MM-dd-yyyy"));
            comm.Parameters.AddWithValue("@bulstat", sBulstat ?? "");
            comm.Parameters.AddWithValue("@predpriqtie", sPredpriqtie ?? "");
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Bulstat::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally { conn.Close(); }

            return true;
        }
    }
}
