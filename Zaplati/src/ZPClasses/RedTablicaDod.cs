/*
 * Holds one row of the income tax table for a work month and inserts it into tablica_dod. The
 * values come from the constructor or the properties, and DobaviDB writes them either on its own
 * connection or inside a transaction the caller supplies.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Ред от таблицата за данък върху доходите (tablica_dod) за работен месец: над сумата nad се
    /// облага с procent процента.
    /// </summary>
    public class RedTablicaDod
    {
        private decimal fNad;
        private decimal fProcent;
        private DateTime dRabMesec;

        public RedTablicaDod(decimal nad, decimal procent, DateTime rabMesec)
        {
            fNad = nad;
            fProcent = procent;
            dRabMesec = rabMesec;
        }

        public decimal nad
        {
            get { return fNad; }
            set { fNad = value; }
        }

        public decimal procent
        {
            get { return fProcent; }
            set { fProcent = value; }
        }

        public DateTime rabMesec
        {
            get { return dRabMesec; }
            set { dRabMesec = value; }
        }

        public bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand("insert into tablica_dod (td_rab_mesec, td_nad, td_procent) values (@mes, @nad, @procent)");
            // Only the date part of rabMesec is stored, so any time of day is dropped.
            cmd.Parameters.AddWithValue("@mes", dRabMesec.Date);
            cmd.Parameters.AddWithValue("@nad", fNad);
            cmd.Parameters.AddWithValue("@procent", fProcent);
            // Without a transaction a new connection is built from Global.strPredprConn; with one,
            // the command must use the transaction's own connection, since SqlCommand requires the
            // two to match.
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            try
            {
                // A transaction's connection is normally already open, so Open is called only when
                // the state is Closed.
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc)
            {
                // Any failure in opening or executing is shown in a message box and becomes a
                // false result instead of an exception.
                MessageBox.Show(exc.Message, "RedTablicaDod::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection this method created is closed; the transaction's connection
                // stays open so the caller can go on, commit or roll back.
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
    }
}
