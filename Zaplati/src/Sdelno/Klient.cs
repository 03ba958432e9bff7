/*
 * Holds a client's name, BULSTAT, phone, address and extra information and keeps them in step with
 * the klienti table. A client can be loaded by ID, built from a reader row, or gathered with all
 * the others by PopalniSpisak; ZarediDanni maps the columns to fields on each of these paths.
 * DobaviDB inserts through sp_InsertKlient and keeps the returned ID, and ObnoviDB updates by
 * kl_id. Each of the two defers to the other depending on whether the ID is positive. Equality and
 * hashing depend only on the ID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zaplati.ZPClasses;
using System.Data.SqlClient;
using System.Data;
using Zaplati.ZPGlobal;
using System.Windows.Forms;
using Pechat;
using System.Collections;


namespace Sdelno
{
    public class Klient : OperaciiDB2
    {
        private int iID;
        private string sKlient;
        private string sBulstat;
        private string sTelefon;
        private string sAdres;
        private string sDopInfo;

        /// <summary>
        /// A new client starts with ID 0, which the save methods treat as not yet stored, and with
        /// empty rather than null strings.
        /// </summary>
        public Klient()
        {
            sKlient = sBulstat = sTelefon = sAdres = sDopInfo = "";
        }

        /// <summary>
        /// Loads the client with the given ID. It does not chain to the parameterless constructor,
        /// so when no row matches or the query fails, iID stays 0 and the string fields stay null
        /// rather than empty.
        /// </summary>
        public Klient(int id)
        {

            SqlConnection cn = new SqlConnection(Global.strPredprConn);
            SqlCommand cm = new SqlCommand("select kl_id, kl_klient, kl_bulstat, kl_telefon, kl_adres, kl_dopinfo " +
                                           "from klienti where kl_id = @id",cn);
            cm.Parameters.AddWithValue("@id", id);
            try
            {
                cn.Open();
                SqlDataReader rdr = cm.ExecuteReader();
                if (rdr.Read())
                {
                    ZarediDanni(rdr);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Klient(int)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally 
            {
                cn.Close();
            }
        }

        private Klient(SqlDataReader rdr)
        {
            ZarediDanni(rdr);
        }

        /// <summary>
        /// ToString turns a NULL column (DBNull) into an empty string, so text fields loaded here
        /// are never null.
        /// </summary>
        private void ZarediDanni(SqlDataReader rdr)
        {
            iID = (int)rdr["kl_id"];
            sKlient = rdr["kl_klient"].ToString();
            sBulstat = rdr["kl_bulstat"].ToString();
            sTelefon = rdr["kl_telefon"].ToString();
            sAdres = rdr["kl_adres"].ToString();
            sDopInfo = rdr["kl_dopinfo"].ToString();
        }

        public int ID { get { return iID; } }

        public string klient
        {
            get { return sKlient; }
            set { sKlient = value; }
        }

        public string bulstat
        {
            get { return sBulstat; }
            set { sBulstat = value; }
        }

        public string telefon
        {
            get { return sTelefon; }
            set { sTelefon = value; }
        }

        public string adres
        {
            get { return sAdres; }
            set { sAdres = value; }
        }

        public string dopInfo
        {
            get { return sDopInfo; }
            set { sDopInfo = value; }
        }

        public override string ToString()
        {
            return sKlient;
        }

        /// <summary>
        /// Two clients are equal when their IDs match, whatever their other fields hold. This also
        /// makes all unsaved clients, which have ID 0, equal to each other.
        /// </summary>
        public override bool Equals(object obj)
        {
            Klient kl = obj as Klient;
            return (kl != null && kl.iID == iID);
        }

        /// <summary>
        /// This matches Equals. The hash changes when DobaviDB assigns a new ID, so an unsaved
        /// client put into a hashed collection would not be found there again after it is saved.
        /// </summary>
        public override int GetHashCode()
        {
            return iID;
        }

        public bool DobaviDB()
        {
            // Clients with a positive ID are updated instead. ObnoviDB calls back here only for an
            // ID of 0 or less, so the pair cannot recurse.
            if (iID > 0)
            {
                return ObnoviDB();
            }

            SqlConnection cn = new SqlConnection(Global.strPredprConn);
            SqlCommand cm = new SqlCommand();
            cm.Connection = cn;
            cm.CommandType = CommandType.StoredProcedure;
            cm.CommandText = "sp_InsertKlient";
            cm.Parameters.Add("@id", SqlDbType.Int).Direction = ParameterDirection.Output;
            cm.Parameters.AddWithValue("@klient", sKlient);
            cm.Parameters.AddWithValue("@bulstat", sBulstat);
            cm.Parameters.AddWithValue("@telefon", sTelefon);
            cm.Parameters.AddWithValue("@adres", sAdres);
            cm.Parameters.AddWithValue("@dop_info", sDopInfo);

            try
            {
                cn.Open();
                cm.ExecuteNonQuery();
                // The key generated by the procedure arrives in the output parameter and is stored
                // only after the call succeeds.
                iID = (int)cm.Parameters["@id"].Value;
                return true;
            }
            catch (System.Exception excp)
            {
                MessageBox.Show(excp.Message, "Klient::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Removes the row by ID. The object keeps its ID and fields afterwards.
        /// </summary>
        public bool IztriiDB()
        {
            SqlConnection cn = new SqlConnection(Global.strPredprConn);
            SqlCommand cm = new SqlCommand("delete from klienti where kl_id = @id", cn);
            cm.Parameters.AddWithValue("@id", iID);
            try
            {
                cn.Open();
                cm.ExecuteNonQuery();
                return true;
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message, "Klient::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cn.Close();
            }
        }

        public bool ObnoviDB()
        {
            if (iID <= 0)
            {
                return DobaviDB();
            }

            SqlConnection cn = new SqlConnection(Global.strPredprConn);
            SqlCommand cm = new SqlCommand();
            cm.Connection = cn;
            cm.CommandText = "update klienti set kl_klient = @klient, kl_bulstat = @bulstat, kl_telefon = @telefon, kl_adres = @adres, kl_dopinfo = @dop_info where kl_id = @id";
            cm.Parameters.AddWithValue("@klient", sKlient);
            cm.Parameters.AddWithValue("@bulstat", sBulstat);
            cm.Parameters.AddWithValue("@telefon", sTelefon);
            cm.Parameters.AddWithValue("@adres", sAdres);
            cm.Parameters.AddWithValue("@dop_info", sDopInfo);
            cm.Parameters.AddWithValue("@id", iID);

            try
            {
                cn.Open();
                cm.ExecuteNonQuery();
                return true;
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "Klient::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// Appends every client to the caller's list without clearing it first. Rows are gathered
        /// into a local list and copied only after the connection is closed. If reading fails
        /// partway, the local list is cleared, so the caller's list receives none of the rows
        /// rather than a partial set.
        /// </summary>
        public static void  PopalniSpisak(IList spisak)
        {
            List<Klient> spis = new List<Klient>();

            SqlConnection cn = new SqlConnection(Global.strPredprConn);
            SqlCommand cm = new SqlCommand("select kl_id, kl_klient, kl_bulstat, kl_telefon, kl_adres, kl_dopinfo from klienti", cn);
            try
            {
                cn.Open();
                SqlDataReader rdr = cm.ExecuteReader();
                
                while (rdr.Read())
                {
                    spis.Add(new Klient(rdr));
                }
            }
            catch (Exception excp)
            {
                MessageBox.Show(excp.Message, "Klient::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                spis.Clear();
            }
            finally
            {
                cn.Close();
            }

            foreach (Klient kl in spis)
            {
                spisak.Add(kl);
            }
        }
    }
}
