using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    /// <summary>
    /// Вход в програмата. Сървърът идва от conn.ini в папката на програмата (записва го
    /// DBZaplatiCreate), потребителят и паролата са SQL вход, а предприятието се избира от тези в
    /// ZWinMainDB, до които потребителят има достъп (dostap). Формата остава скрита, докато
    /// работи MainForm; Program.Main приключва, когато тя се затвори.
    /// </summary>
    public partial class FrmVhod : Form
    {
        // предприятие -> име на базата данни (predpriqtiq.imeDB) за заредения списък
        private Dictionary<string, string> predprDB = new Dictionary<string, string>();
        // низът за връзка, с който е зареден списъкът с предприятия
        private string zaredenoZa = null;

        public FrmVhod()
        {
            InitializeComponent();
        }

        private void FrmVhod_Load(object sender, EventArgs e)
        {
            eServer.Text = CheteServer();
        }

        /// <summary>
        /// Първият ред на conn.ini (windows-1251). Без файл се ползва сървърът от настройките на
        /// програмата.
        /// </summary>
        private string CheteServer()
        {
            string fileName = Path.Combine(Application.StartupPath, "conn.ini");
            if (File.Exists(fileName))
            {
                using (StreamReader sr = new StreamReader(fileName, System.Text.Encoding.GetEncoding(1251)))
                {
                    string server = sr.ReadLine();
                    if (server != null && server.Trim() != "")
                        return server.Trim();
                }
            }
            return Global.appSettings.dbServer;
        }

        /// <summary>
        /// Връзка към ZWinMainDB със SQL вход (потребител и парола от формата).
        /// </summary>
        private SqlConnectionStringBuilder MainConn()
        {
            SqlConnectionStringBuilder csb = new SqlConnectionStringBuilder();
            csb.DataSource = eServer.Text;
            csb.InitialCatalog = "ZWinMainDB";
            csb.IntegratedSecurity = false;
            csb.UserID = eLogin.Text;
            csb.Password = eParola.Text;
            return csb;
        }

        /// <summary>
        /// Влиза в ZWinMainDB и зарежда предприятията, до които потребителят има достъп. При отказ
        /// на сървъра (грешна парола, празен или непознат потребител) показва неговото съобщение и
        /// връща false.
        /// </summary>
        private bool ZarediPredpriqtiq()
        {
            string conn = MainConn().ConnectionString;
            if (conn == zaredenoZa)
                return true;

            string izbrano = cbPredpriqtie.Text;
            cbPredpriqtie.Items.Clear();
            predprDB.Clear();
            zaredenoZa = null;

            SqlConnection cn = new SqlConnection(conn);
            SqlCommand cmd = new SqlCommand("select p.predpriqtie, p.imeDB from predpriqtiq p inner join dostap d on d.predpriqtie = p.predpriqtie " +
                "where d.p_ime = @p_ime order by p.predpriqtie", cn);
            cmd.Parameters.AddWithValue("@p_ime", eLogin.Text);
            try
            {
                cn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    predprDB[dr[0].ToString()] = dr[1].ToString();
                    cbPredpriqtie.Items.Add(dr[0].ToString());
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                cn.Close();
            }

            zaredenoZa = conn;
            if (cbPredpriqtie.Items.Contains(izbrano))
                cbPredpriqtie.SelectedItem = izbrano;
            else if (cbPredpriqtie.Items.Count == 1)
                cbPredpriqtie.SelectedIndex = 0;
            return true;
        }

        private void cbPredpriqtie_DropDown(object sender, EventArgs e)
        {
            ZarediPredpriqtiq();
        }

        private void bVhod_Click(object sender, EventArgs e)
        {
            if (!ZarediPredpriqtiq())
                return;
            if (cbPredpriqtie.Items.Count == 0)
            {
                MessageBox.Show(this, "Потребителят '" + eLogin.Text + "' няма достъп до нито едно предприятие!", this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (cbPredpriqtie.SelectedIndex < 0)
            {
                MessageBox.Show(this, "Изберете предприятие!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                cbPredpriqtie.Focus();
                return;
            }

            Vhod();

            // MainForm скрива тази форма; списъкът за смяна на предприятието съдържа същите
            // предприятия, без избран ред (изборът му зарежда предприятието наново).
            MainForm mf = new MainForm();
            Global.mainForm = mf;
            foreach (object o in cbPredpriqtie.Items)
                mf.cbSmqnaTek.Items.Add(o);
            mf.Show();
        }

        /// <summary>
        /// Записва в Global всичко, което MainForm и формите четат: сървър, потребител, низове за
        /// връзка към ZWinMainDB и към базата на предприятието, предприятие, регистрация и права.
        /// </summary>
        private void Vhod()
        {
            string predpr = cbPredpriqtie.SelectedItem.ToString();
            SqlConnectionStringBuilder csb = MainConn();

            Global.dbServer = eServer.Text;
            Global.userLogin = Global.tekushtPotrebitel = eLogin.Text;
            Global.strMainConn = csb.ConnectionString;
            csb.InitialCatalog = predprDB[predpr];
            Global.strPredprConn = csb.ConnectionString;
            Global.predpriqtie = Global.predpriqtieALIAS = predpr;
            Global.registraciq = new Registraciq();
            Global.prava = new Prava(Global.userLogin, Global.predpriqtie);
            Global.kadList = new KadriPoRedCollection();
        }

        private void bOtkaz_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
