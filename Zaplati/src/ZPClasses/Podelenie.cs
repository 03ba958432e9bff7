using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Поделение (звено) от таблица podeleniq: шифър и наименование. Служебният номер на служителя
    /// започва с шифъра на поделението му.
    /// </summary>
    public class Podelenie : OperaciiDB
    {
        private string sShifar;
        private string sIme;

        public Podelenie(string shifar, string ime)
        {
            sShifar = shifar;
            sIme = ime;
        }

        public string shifar
        {
            get { return sShifar; }
            set { sShifar = value; }
        }

        public string ime
        {
            get { return sIme; }
            set { sIme = value; }
        }

        /// <summary>
        /// Както в списъка на поделенията: шифърът подравнен в 14 знака, после наименованието.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0,-14}{1}", sShifar, sIme);
        }

        /// <summary>
        /// Наименованието на поделението с този шифър (поделенията не се водят по дати, mes не
        /// променя резултата). sShifarIIme - "шифър наименование", иначе само наименованието.
        /// Непознат шифър дава само шифъра, съответно празен текст.
        /// </summary>
        public static string ImePodelenie(string shifar, DateTime mes, bool sShifarIIme)
        {
            string ime = "";
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select pod_ime from podeleniq where pod_shifar = @shifar", conn);
            cmd.Parameters.AddWithValue("@shifar", shifar ?? "");
            try
            {
                conn.Open();
                object o = cmd.ExecuteScalar();
                if (o != null && o != DBNull.Value)
                    ime = o.ToString();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Podelenie::ImePodelenie", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
            if (!sShifarIIme)
                return ime;
            return (shifar + " " + ime).Trim();
        }

        /// <summary>
        /// Всички поделения по шифър: samoShifar - само шифрите (string), иначе обекти Podelenie.
        /// </summary>
        public static void PopalniSpisak(IList spisak, bool samoShifar)
        {
            PopalniSpisak(spisak, "", samoShifar);
        }

        /// <summary>
        /// Поделенията, чиито шифри започват с shablon ('_' е произволен знак, както в LIKE),
        /// включително самото поделение shablon.
        /// </summary>
        public static void PopalniSpisak(IList spisak, string shablon, bool samoShifar)
        {
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand("select pod_shifar, pod_ime from podeleniq where pod_shifar like @shablon order by pod_shifar", conn);
            cmd.Parameters.AddWithValue("@shablon", (shablon ?? "") + "%");
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    if (samoShifar)
                        spisak.Add(dr[0].ToString());
                    else
                        spisak.Add(new Podelenie(dr[0].ToString(), dr[1].ToString()));
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Podelenie::PopalniSpisak", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        private bool Izpalni(SqlTransaction trans, string sql, string kade)
        {
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.AddWithValue("@shifar", sShifar ?? "");
            cmd.Parameters.AddWithValue("@ime", sIme ?? "");
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
            {
                cmd.Transaction = trans;
                cmd.Connection = trans.Connection;
            }
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, kade, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// Записва поделението; съществуващ шифър получава новото наименование.
        /// </summary>
        public bool DobaviDB(SqlTransaction trans)
        {
            return Izpalni(trans,
                "if exists (select pod_shifar from podeleniq where pod_shifar = @shifar) " +
                "update podeleniq set pod_ime = @ime where pod_shifar = @shifar " +
                "else insert into podeleniq (pod_shifar, pod_ime) values (@shifar, @ime)",
                "Podelenie::DobaviDB");
        }

        public bool ObnoviDB(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        public bool IztriiDB(SqlTransaction trans)
        {
            return Izpalni(trans, "delete from podeleniq where pod_shifar = @shifar", "Podelenie::IztriiDB");
        }
    }
}
