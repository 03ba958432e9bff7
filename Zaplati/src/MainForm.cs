/*
 * Main window of the Zaplati program: it holds the main menu, the working-month toolbar and the
 * status bar. The constructor shows a splash screen and fixes the thread culture to Bulgarian with
 * "." decimals and no digit grouping. MainForm_Load then fills shared Global state from two SQL
 * Server databases: the working months, the company name, the education list, the NKID/NKPD lists
 * and the log folder. After that it disables menu items twice, first by licensed modules
 * (ZabraniMenutaReg) and then by per-user rights read from the database (ZabraniMenutaPrava). Both
 * passes only switch items off, so their order does not change the final enabled state.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.IO;
using System.Drawing.Printing;
using System.Reflection;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using Zaplati.ZPLichenSastav;
using Excel = Microsoft.Office.Interop.Excel;

namespace Zaplati
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Splash form created and shown in the constructor and hidden near the end of
        /// MainForm_Load, so it stays on screen through all the database loading.
        /// </summary>
        private FrmSplashScreen fss;
        FrmStBKadBelejkiToolTip kadBelTT;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The private menu item fields below are also looked up by name through reflection in
        /// ZabraniMenutaPrava, using the names stored in the dostap_menuta table, so renaming one
        /// silently breaks the access rules that refer to it.
        /// </summary>
        private System.Windows.Forms.MenuStrip GlavnoMenu;
        private System.Windows.Forms.ToolStripMenuItem FileMI;
        private System.Windows.Forms.ToolStripMenuItem kadriFMI;
        private System.Windows.Forms.ToolStripMenuItem SpravkiMI;
        private System.Windows.Forms.ToolStripMenuItem ServizMI;
        private System.Windows.Forms.ToolStripMenuItem ProzorciMI;
        private System.Windows.Forms.ToolStripMenuItem PomoshtMI;
        private System.Windows.Forms.ToolStripMenuItem VedAvansFMI;
        private System.Windows.Forms.ToolStripMenuItem VedPremiaFMI;
        private System.Windows.Forms.ToolStripMenuItem BezkasovoFM;
        private System.Windows.Forms.ToolStripMenuItem RecapFMI;
        private System.Windows.Forms.ToolStripMenuItem OsDAvansFMI;
        private System.Windows.Forms.ToolStripMenuItem NewDocFMI;
        private System.Windows.Forms.ToolStripMenuItem OpenDocFMI;
        private System.Windows.Forms.ToolStripMenuItem ExitFMI;
        private System.Windows.Forms.ToolStripMenuItem PomoshtPMI;
        private System.Windows.Forms.ToolStripMenuItem ZaProgPMI;
        private System.Windows.Forms.StatusStrip StatusBar;
        private System.Windows.Forms.ToolStripMenuItem SchetFMI;
        private System.Windows.Forms.ToolStripMenuItem OtsystviaFMI;
        private System.Windows.Forms.ToolStripMenuItem ParametriMI;
        private System.Windows.Forms.ToolStripMenuItem KlasoveParMI;
        private System.Windows.Forms.ToolStripMenuItem TablicaDODParMI;
        private System.Windows.Forms.ToolStripMenuItem ASpSMI;
        private System.Windows.Forms.ToolStripMenuItem DanSprSMI;
        private System.Windows.Forms.ToolStripMenuItem SumatoriParMI;
        private System.Windows.Forms.ToolStripMenuItem PromBaziParMI;
        private System.Windows.Forms.ToolStripMenuItem OsPragoveParMI;
        private System.Windows.Forms.ToolStripMenuItem StSumiSMI;
        private System.Windows.Forms.ToolStripMenuItem BiuroTrudSMI;
        private System.Windows.Forms.ToolStripMenuItem StatSMI;
        private System.Windows.Forms.ToolStripMenuItem ReviziaSMI;
        private System.Windows.Forms.ToolStripMenuItem K10RevSMI;
        private System.Windows.Forms.ToolStripMenuItem SchShemiSMI;
        private System.Windows.Forms.ToolStripMenuItem NOISMI;
        private System.Windows.Forms.ToolStripMenuItem D1NOISMI;
        private System.Windows.Forms.ToolStripMenuItem D6NOISMI;
        private System.Windows.Forms.ToolStripMenuItem TrDogSMI;
        private System.Windows.Forms.ToolStripMenuItem chl62TrDSMI;
        private System.Windows.Forms.ToolStripMenuItem chl123TrDSMI;
        private System.Windows.Forms.ToolStripMenuItem ObshtiSprSMI;
        private System.Windows.Forms.ToolStripMenuItem KalServPopUp;
        private System.Windows.Forms.ToolStripMenuItem KalServMI;
        private System.Windows.Forms.ToolStripMenuItem KalSHServMI;
        private System.Windows.Forms.ToolStripMenuItem RazpServMI;
        private System.Windows.Forms.ToolStripMenuItem DlajServMI;
        private System.Windows.Forms.ToolStripMenuItem KgpServMI;
        private System.Windows.Forms.ToolStripMenuItem PodServMI;
        private System.Windows.Forms.ToolStripMenuItem VOServMI;
        private System.Windows.Forms.ToolStripMenuItem ParServMI;
        private System.Windows.Forms.ToolStripMenuItem NKIDServMI;
        private System.Windows.Forms.ToolStripMenuItem NKPDServMI;
        private System.Windows.Forms.OpenFileDialog OpenDocDlg;
        private System.Windows.Forms.ToolStripMenuItem KvGrpServMI;
        private System.Windows.Forms.ToolStrip tbRabMesec;
        /// <summary>
        /// Item 0 is always the label "Текущ месец", which stands for the newest working month.
        /// Later items are older months as "MM-yyyy", newest first, as filled in MainForm_Load.
        /// </summary>
        private System.Windows.Forms.ToolStripComboBox cbRabMesec;
        private System.Windows.Forms.ToolStripLabel tlTekMesec;
        private System.Windows.Forms.ToolStripMenuItem ShablonServMI;
        private System.Windows.Forms.ToolStripMenuItem StariSumiFMI;
        private System.Windows.Forms.ToolStripMenuItem ArhServMI;
        private System.Windows.Forms.ToolStripMenuItem VastServMI;
        private System.Windows.Forms.ToolStripMenuItem ArhPServMI;
        private System.Windows.Forms.ToolStripMenuItem ArhTServMI;
        private System.Windows.Forms.ToolStripMenuItem LSMI;
        private System.Windows.Forms.ToolStripMenuItem LSMI_Karton;
        private System.Windows.Forms.ToolStripMenuItem LSMI_Konfig;
        private System.Windows.Forms.ToolStripMenuItem LSMI_Nomenklaturi;
        private System.Windows.Forms.ToolStripMenuItem LSMI_Maketi;
        private System.Windows.Forms.ToolStripMenuItem LSMI_NovMaket;
        private System.Windows.Forms.ToolStripMenuItem LSMI_OtvarqneMak;
        private System.Windows.Forms.ToolStripMenuItem LSMI_Dokumenti;
        private System.Windows.Forms.ToolStripMenuItem AdminMI;
        private System.Windows.Forms.ToolStripMenuItem PredprAdminMI;
        private System.Windows.Forms.ToolStripMenuItem DobaviPrAdminMI;
        private System.Windows.Forms.ToolStripMenuItem PotrebitelAdminMI;
        private System.Windows.Forms.ToolStripMenuItem DostapAdminMI;
        private System.Windows.Forms.ToolStripMenuItem IztriiPrAdminMI;
        private System.Windows.Forms.ToolStripSeparator SeparatorPrAdminMI;
        private System.Windows.Forms.ToolStripMenuItem SmqnaPrAdminMI;
        internal System.Windows.Forms.ToolStripComboBox cbSmqnaTek;
        private System.Windows.Forms.ToolStripMenuItem LSMI_KadKarton;
        private System.Windows.Forms.ToolStripMenuItem LSMI_SchetKarton;
        private System.Windows.Forms.ToolStripMenuItem LSMI_SSKarton;
        private System.Windows.Forms.ToolStripMenuItem LSMI_POKarton;
        private System.Windows.Forms.ToolStripMenuItem NastrAdminMI;
        private System.Windows.Forms.ToolStripMenuItem DanniRabParMI;
        private System.Windows.Forms.ToolStripMenuItem POPNOISMI;
        private System.Windows.Forms.ToolStripMenuItem DnevnikNOISMI;
        private System.Windows.Forms.ToolStripMenuItem MCmpltFMI;
        private System.Windows.Forms.ToolStripMenuItem VedZaplatiFMI;
        private System.Windows.Forms.ToolStripMenuItem VanshniParMI;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
        private System.Windows.Forms.ToolStripComboBox cbRejimSpravki;
        private System.Windows.Forms.ToolStripMenuItem DoplastaniqFMI;
        private System.Windows.Forms.ToolStripMenuItem DatiPlastaneParMI;
        private System.Windows.Forms.ToolStripMenuItem IzprateniD6NOISMI;
        private System.Windows.Forms.ToolStripMenuItem pomgSMI;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem BezkasovoFMI;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem EpayFMI;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem BezkSpisaciFMI;
        private System.Windows.Forms.ToolStripMenuItem ImportServMI;
        private System.Windows.Forms.ToolStripMenuItem ImpIBANServMI;
        private System.Windows.Forms.OpenFileDialog importFileDlg;
        private System.Windows.Forms.ToolStripMenuItem ImpEmailServMI;
        private System.Windows.Forms.ToolStripLabel lRabMesec;
        private System.Windows.Forms.ToolStripMenuItem SchetPeriodSMI;
        private System.Windows.Forms.ToolStripMenuItem PrehvarlqneAdminMI;
        private System.Windows.Forms.ToolStripMenuItem forma76SMI;
        private System.Windows.Forms.ToolStripMenuItem ObnovqvaneAdminMI;
        private System.Windows.Forms.ToolStripMenuItem LSMI_Spravki;
        private System.Windows.Forms.ToolStripMenuItem LSMI_SprNaz;
        private System.Windows.Forms.ToolStripMenuItem ImpSnimkiServMI;
        private System.Windows.Forms.ToolStripMenuItem ImpNPOMGServMI;
        private System.Windows.Forms.ToolStripMenuItem LSMI_Statno;
        private System.Windows.Forms.ToolStripMenuItem ImpSchetShemiServMI;
        private System.Windows.Forms.ToolStripMenuItem SdelnoMI;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Operacii;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Klienti;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Porachki;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Zarabotki;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Brigadi;
        private System.Windows.Forms.ToolStripMenuItem SDMI_BrigKoef;
        private System.Windows.Forms.ToolStripMenuItem SDMI_RabKarti;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Sebestoinost;
        private System.Windows.Forms.ToolStripMenuItem SDMI_KamZap;
        private System.Windows.Forms.ToolStripMenuItem SDMI_SumiOp;
        private System.Windows.Forms.ToolStripMenuItem SDMI_DostapBrig;
        private System.Windows.Forms.ToolStripMenuItem SDMI_BrigZar;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Koef;
        private System.Windows.Forms.ToolStripMenuItem RegistraciqPMI;
        private System.Windows.Forms.ToolStripMenuItem SmqtaneITParMI;
        private System.Windows.Forms.ToolStripMenuItem ImportSO16ParMI;
        private System.Windows.Forms.ToolStripMenuItem SDMI_VidOperacii;
        private System.Windows.Forms.ToolStripMenuItem SDMI_ZarabotkiNom;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Podnevna;
        private System.Windows.Forms.ToolStripMenuItem ImpROServMI;
        private System.Windows.Forms.ToolStripMenuItem OsigParMI;
        private System.Windows.Forms.ToolStripMenuItem SumarnoParMI;
        private System.Windows.Forms.ToolStripMenuItem SDMI_Spravki;
        private System.Windows.Forms.ToolStripSeparator SeparatorAdminMI;
        private System.Windows.Forms.ToolStripMenuItem VanshniSMI;
        private System.Windows.Forms.ToolStripMenuItem TraciattoVanshniSMI;
        private System.Windows.Forms.ToolStripMenuItem ImpLSServMI;
        private System.Windows.Forms.ToolStripMenuItem ImpRecapServMI;
        private System.Windows.Forms.ToolStripMenuItem BezkSumiFMI;
        private System.Windows.Forms.ToolStripSeparator ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator27;
        private System.Windows.Forms.ToolStripMenuItem BolnSMI;
        private System.Windows.Forms.ToolStripMenuItem ChistoVyznSMI;
        private System.Windows.Forms.ToolStripMenuItem PomoshtiDecaSMI;
        private System.Windows.Forms.ToolStripMenuItem UP2SMI;
        private System.Windows.Forms.ToolStripMenuItem UP3SMI;
        private System.Windows.Forms.ToolStripMenuItem NadvzetiSMI;
        private System.Windows.Forms.ToolStripMenuItem GrSmianaSlNoServMI;
        /// <summary>
        /// Shows the number of the last entry in Global.kad, which MainForm_Load fills in. The same
        /// text, minus its last character, is used to look up the department shown in tslPodelenie.
        /// </summary>
        private System.Windows.Forms.ToolStripDropDownButton stbSlNo;
        private System.Windows.Forms.ToolStripMenuItem menuKopiraiSlNo;
        private System.Windows.Forms.ToolStripDropDownButton stbIme;
        private System.Windows.Forms.ToolStripMenuItem menuKopiraiIme;
        /// <summary>
        /// Holds the notes of Global.kad on one line, because MainForm_Load replaces CRLF pairs
        /// with spaces.
        /// </summary>
        private System.Windows.Forms.ToolStripStatusLabel stbKadBelejki;
        private System.Windows.Forms.ToolStripMenuItem LSMI_NOMGSchet;
        private System.Windows.Forms.ToolStripStatusLabel tslPodelenie;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ToolStripMenuItem ImpPragServMI;
        private System.Windows.Forms.ToolStripMenuItem sprOtsSMI;
        private int newDocsOpened = 1;

        /// <summary>
        /// Runs before MainForm_Load. It prepares the UI culture, the user settings and the printer
        /// choice, and Load then reads the databases.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            // OpenForms returns null when no open form has the name "FrmVhod", so the login form
            // is hidden only when it is still open.
            if (System.Windows.Forms.Application.OpenForms["FrmVhod"] != null)
                System.Windows.Forms.Application.OpenForms["FrmVhod"].Hide();

            fss = new FrmSplashScreen();
 
            fss.Show();
            // DoEvents lets the splash window paint before the slow work below blocks the UI
            // thread.
            Application.DoEvents();     // за да се прекарат съобщенията за осъществяване на FrmSplashScreen

            // A CultureInfo created with new is writable, which is why its NumberFormat can be
            // changed in place. With these settings 1234.5 formats as "1234.5", not in the usual
            // Bulgarian style with a group separator and a comma, and strings with a dot parse
            // back the same way.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("bg-BG");
            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator = "";
            Thread.CurrentThread.CurrentCulture.NumberFormat.PercentDecimalSeparator = ".";
            Thread.CurrentThread.CurrentCulture.NumberFormat.PercentGroupSeparator = "";

            // The UI culture gets the same number rules, so formatting or parsing that goes
            // through CurrentUICulture agrees with CurrentCulture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("bg-BG");
            Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberDecimalSeparator = ".";
            Thread.CurrentThread.CurrentUICulture.NumberFormat.NumberGroupSeparator = "";
            Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyDecimalSeparator = ".";
            Thread.CurrentThread.CurrentUICulture.NumberFormat.CurrencyGroupSeparator = "";
            Thread.CurrentThread.CurrentUICulture.NumberFormat.PercentDecimalSeparator = ".";
            Thread.CurrentThread.CurrentUICulture.NumberFormat.PercentGroupSeparator = "";

            ZapisStanciq();

            // Loads the saved settings of the logged-in user. MainForm_Load later reads
            // rejimSpravki from them to choose the report mode.
            Global.usrSettings = new ZPUsrSettings(false, Global.userLogin);
            // Uses the year of Global.rabMesec as it stands at this point. MainForm_Load sets
            // rabMesec again from the database only after this call.
            KodovePlatenOtpusk.InitKodove(Global.rabMesec.Year);

            // Keeps the saved printer only if its name exactly matches an installed printer.
            // Otherwise the setting becomes "no". For example, a saved name of a printer that has
            // since been removed is replaced.
            bool pecSet = false;
            foreach (string str_printer in PrinterSettings.InstalledPrinters)
            {
                if (Global.appSettings.currentPrinter == str_printer)
                {
                    pecSet = true;
                    break;
                }
            }
            if (pecSet == false)
                Global.appSettings.currentPrinter = "no";
        }

        /// <summary>
        /// Load order matters: the working month is read first because the education and classifier
        /// queries below filter by Global.rabMesec. The single SqlCommand cm is reused for every
        /// query, switching CommandText, Parameters and Connection between steps.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            this.cbRabMesec.Items.Clear();

            SqlConnection cn = new SqlConnection(Global.strPredprConn);           // за четене на kadri
            SqlConnection cn_main = new SqlConnection(Global.strMainConn);      // за четене на nkid и nkpd
            SqlCommand cm = new SqlCommand("select pb_rab_mesec from prom_bazi order by pb_rab_mesec desc", cn);
            // Allows 90 seconds for each query run through cm, instead of the default timeout.
            cm.CommandTimeout = 90;
            // Name of the current step. It is added to the error message in the catch block so a
            // failure can be traced to the query that caused it.
            string stage = "";

            try
            {
                cn.Open();
                cn_main.Open();

                //************ зареждане на работен месец **************
                stage = "четене работен месец";
                // The months come newest first, so the first row read is the current month.
                SqlDataReader dr = cm.ExecuteReader();
                if (!dr.HasRows)
                {
                    dr.Close();

                    // With no rows in prom_bazi the month is taken from the latest bulstat change
                    // date, cut back to day 1 of that month; for example, day 17 of a month
                    // becomes day 1 of the same month. An empty bulstat falls back to day 1 of
                    // today's month.
                    cm.CommandText = "select buls_data_promqna from bulstat order by buls_data_promqna desc";
                    object oTemp = cm.ExecuteScalar();
                    if (oTemp == null)      // неинициализирана база данни
                        Global.rabMesec = Global.tekMesec = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1);
                    else
                        Global.rabMesec = new DateTime(((DateTime)oTemp).Year, ((DateTime)oTemp).Month, 1);
                    Global.tekMesec = Global.rabMesec;
                    cbRabMesec.Items.Add("Текущ месец");
                }
                else
                {
                    dr.Read();
                    // The newest month becomes both the working and the current month. It appears
                    // in the combo only as "Текущ месец", and the while loop adds the older rows.
                    Global.rabMesec = Global.tekMesec = dr.GetDateTime(0);
                    cbRabMesec.Items.Add("Текущ месец");
                    while (dr.Read())
                        cbRabMesec.Items.Add(dr.GetDateTime(0).ToString("MM-yyyy"));
                }
                dr.Close();
                // Under the bg-BG culture set in the constructor, "MMMM" gives the Bulgarian month
                // name.
                tlTekMesec.Text = Global.tekMesec.ToString("MMMM, yyyy");

                stage = "зареждане работен месец";
                // Setting SelectedIndex raises the combo's SelectedIndexChanged event if a handler
                // is attached.
                cbRabMesec.SelectedIndex = 0;

                //************ зареждане на предприятие **************
                stage = "предприятие";
                // Uses the company name from the latest bulstat row. If no row exists, only a
                // warning is shown and loading goes on.
                cm.CommandText = "select predpriqtie from bulstat order by buls_data_promqna desc";
                object o = cm.ExecuteScalar();
                if (o != null)
                {
                    this.Text = "Работна заплата ДЕМО версия - " + o.ToString();
                    ObnovqvaneAdminMI.Enabled = false;
                }
                else
                {
                    MessageBox.Show(this, "Липсват данни за предприятието!", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                //********** Образование ********
                stage = "образование";
                Global.obrList = new AutoCompleteStringCollection();
                // Collects the distinct education values from kadri rows whose change date is on
                // or after the working month, to be used as an autocomplete source.
                cm.CommandText = "SELECT DISTINCT k_obr FROM kadri where k_data_promqna >= @data";
                cm.Parameters.AddWithValue("@data", Global.rabMesec.Date);
                dr = cm.ExecuteReader();
                if (dr.HasRows)
                    while (dr.Read())
                        Global.obrList.Add(dr[0].ToString());
                dr.Close();
                // The parameters are cleared after each query so that the next command on the
                // shared cm does not carry a stale @data or @godina.
                cm.Parameters.Clear();

                //**** зареждане на списък с КИД и НКПД ****
                stage = "нкпд и кид";
                // The NKID and NKPD classifiers live in the main database, so cm is moved to
                // cn_main for these two queries and moved back to cn afterwards.
                cm.Connection = cn_main;
                Global.nkidList = new AutoCompleteStringCollection();
                Global.nkpdList = new AutoCompleteStringCollection();
                cm.Parameters.AddWithValue("@godina", Global.rabMesec.Year);
                cm.CommandText = "SELECT * FROM nkid WHERE nk_godina = @godina";
                dr = cm.ExecuteReader();
                if (dr.HasRows)
                    while (dr.Read())
                        Global.nkidList.Add(String.Format("{0,-10}{1}", dr["nkid_kod"].ToString(), dr["nkid_ime"]));
                dr.Close();
                cm.CommandText = "SELECT * FROM nkpd WHERE nk_godina = @godina";
                dr = cm.ExecuteReader();
                if (dr.HasRows)
                    while (dr.Read())
                        Global.nkpdList.Add(String.Format("{0,-10}{1}", dr["nkpd_kod"].ToString(), dr["nkpd_ime"]));
                dr.Close();
                cm.Parameters.Clear();
                cm.Connection = cn;

                //********** Версия на база данни ********
                stage = "версия на база данни";

                cm.CommandText = "select versiq from versiq_db";
                o = cm.ExecuteScalar();
                // A missing versiq_db row (null) skips the check. A version that differs from
                // FrmAbout.DBVersiq only warns the user and does not stop the start-up.
                if (o != null && o.ToString() != FrmAbout.DBVersiq)
                {
                    MessageBox.Show(this, "Версията на базата данни на предприятието не съвпада с версията на програмата!\n" +
                        "Това може да доведе до грешки при работата на програмата!", this.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                // Reads the company's database name from the main database. It is used as a
                // subfolder name for logs, for example StartupPath\logs\<imeDB>\.
                // Global.predpriqtie here still has the value it had before this method, because
                // it is reassigned further down.
                SqlConnection cnm = new SqlConnection(Global.strMainConn);
                SqlCommand cmm = new SqlCommand("SELECT imeDB FROM predpriqtiq WHERE predpriqtie=@predpriqtie", cnm);
                cmm.Parameters.AddWithValue("@predpriqtie", (object)Global.predpriqtie ?? DBNull.Value);
                cnm.Open();
                o = cmm.ExecuteScalar();
                Global.logDir = (o == null) ? "" : o.ToString();

                // When no company row is found, logDir stays an empty string and no folder is
                // created.
                if (Global.logDir.Length > 0)
                {
                    Global.logDir = Application.StartupPath + "\\logs\\" + Global.logDir + "\\";
                    if (System.IO.Directory.Exists(Global.logDir) == false)
                        System.IO.Directory.CreateDirectory(Global.logDir);
                }
            }
            catch(Exception ex)
            {
                // Shows the error together with the failed step, then asks the application to
                // exit. Application.Exit does not return from this method, so the statements after
                // the try block still run.
                MessageBox.Show(this, ex.Message + "\n" + stage, this.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                MessageBox.Show(this, "Поради грешки при зареждането на програмата, тя не може да бъде стартирана!", this.Text,
                     MessageBoxButtons.OK, MessageBoxIcon.Error);
                Application.Exit();
            }
            finally
            {
                // Closing a connection that never opened does nothing, so this is safe to reach
                // from any step of the try block.
                cn.Close();
                cn_main.Close();
            }

            Pero.InitNachUdr();
            // Changing the working month is allowed only for users who have the smqnaRabMes right.
            cbRabMesec.Enabled = Global.prava.smqnaRabMes;
            // These user and access management items are visible only to administrators.
            DobaviPrAdminMI.Visible = Global.prava.administrator;
            IztriiPrAdminMI.Visible = Global.prava.administrator;
            PotrebitelAdminMI.Visible = Global.prava.administrator;
            DostapAdminMI.Visible = Global.prava.administrator;
            SeparatorPrAdminMI.Visible = Global.prava.administrator;

            // Registration is applied before user rights. An item stays disabled if either pass
            // turns it off, because neither pass ever enables anything.
            ZabraniMenutaReg();

            ZabraniMenutaPrava();

            // Must follow both disabling passes, because it copies the final enabled state of the
            // old-sums menu item into the rights object.
            Global.prava.SSOtvarqne = StariSumiFMI.Enabled;

            // Sets the company name that other code later reads from Global.predpriqtie, based on
            // the bulstat data for the current month.
            Global.predpriqtie = new Bulstat(Global.tekMesec).predpriqtie;

            // These three admin items are always disabled here, whatever the rights or
            // registration allow. This also overrides the ObnovqvaneAdminMI setting made earlier.
            IztriiPrAdminMI.Enabled = DobaviPrAdminMI.Enabled = ObnovqvaneAdminMI.Enabled = false;
            // The report-mode enum value is used directly as the combo index, so its numeric
            // values must match the order of the combo items.
            cbRejimSpravki.SelectedIndex =(int) Global.usrSettings.rejimSpravki;

            fss.Hide();

            this.Text = this.Text + "   (" + Application.StartupPath + ")" ;

            // Зареждане на КИН "последния в списъка"
            try
            {
                // Shows the last entry of Global.kad. Remove drops the final character of the
                // number before the department lookup; for example "12345" becomes "1234". Any
                // exception here, such as Remove(-1) on an empty number, is swallowed so the form
                // still opens without status details.
                stbSlNo.Text = Global.kad[Global.kad.Count - 1].slNo;
                stbIme.Text = Global.kad[Global.kad.Count - 1].ime;
                stbKadBelejki.Text = Global.kad.belejki.Replace("\r\n", " ");
                tslPodelenie.Text = Podelenie.ImePodelenie(stbSlNo.Text.Remove(stbSlNo.Text.Length - 1), Global.rabMesec, false);
            }
            catch (Exception)
            {
            }
           

        }
        /// <summary>
        /// Disables the menu items listed in dostap_menuta. It uses rows for this user in this
        /// company, plus global rows where both columns are NULL. A null login or company is sent
        /// as DBNull, and "= NULL" never matches in SQL, so in that case only the global rows
        /// apply. Each menu_ime must be the exact name of a private ToolStripMenuItem field. An
        /// unknown name gives a null FieldInfo, and a field of another type fails the cast. Either
        /// error is caught, shown once, and stops processing of the remaining rows.
        /// </summary>
        private void ZabraniMenutaPrava()
        {
            SqlConnection cn = new SqlConnection(Global.strMainConn);
            SqlCommand cm = new SqlCommand();
            cm.Connection = cn;
            cm.CommandText = "select menu_ime from dostap_menuta where (p_ime = @p_ime" +
                " and predpriqtie = @predpriqtie" +
                ") or (p_ime is NULL and predpriqtie is NULL)";
            cm.Parameters.AddWithValue("@p_ime", (object)Global.userLogin ?? DBNull.Value);
            cm.Parameters.AddWithValue("@predpriqtie", (object)Global.predpriqtie ?? DBNull.Value);
            try
            {
                cn.Open();
                SqlDataReader dr = cm.ExecuteReader();
                while (dr.Read())
                {
                    FieldInfo fi = this.GetType().GetField(dr[0].ToString(),
                    BindingFlags.Instance | BindingFlags.NonPublic);
                    // Disabling a top-level item such as SchetFMI also blocks its whole submenu,
                    // so one row can lock a full menu.
                    System.Windows.Forms.ToolStripMenuItem tsmi = (System.Windows.Forms.ToolStripMenuItem)fi.GetValue(this);
                    tsmi.Enabled = false;
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "MainForm::Load - menuta", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                cn.Close();
            }
        }

        /// <summary>
        /// zapModuli is a flags value. Each test masks one module bit, and a result of 0 means that
        /// module is not licensed. For example, if only the Заплати bit is set, every block below
        /// except the first runs.
        /// </summary>
        private void ZabraniMenutaReg()
        {
            // забрана на менютата според регистрацията
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Заплати) == 0)
            {
                this.SchetFMI.Enabled = false;      // за цялото меню
            }
            // Without the personnel module, each personnel item is switched off one by one, except
            // LSMI_Statno, which depends on its own module below.
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Личен_състав) == 0)
            {
                this.LSMI_Konfig.Enabled = false;
                this.LSMI_Karton.Enabled = false;
                this.LSMI_Nomenklaturi.Enabled = false;
                this.LSMI_Dokumenti.Enabled = false;
                this.LSMI_Maketi.Enabled = false;
                this.LSMI_Spravki.Enabled = false;
                this.LSMI_SprNaz.Enabled = false;
                this.LSMI_NOMGSchet.Enabled = false;
            }
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Щатно_разписание) == 0)      // за цялото меню
            {
                this.LSMI_Statno.Enabled = false;
            }
            // SdelnoMI is the parent of all SDMI_ items, so disabling it blocks that whole
            // submenu.
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Сделно) == 0)
            {
                this.SdelnoMI.Enabled = false;
            }
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Параграфи) == 0)
            {
                this.ParServMI.Enabled = false;
            }
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Счетоводни_схеми) == 0)
            {
                this.SchShemiSMI.Enabled = false;
            }
            // One module covers three items: the UP2 and UP3 reports and the labour-bureau report.
            if ((Global.registraciq.zapModuli & ZaplatiModuli.УП2_УП3_БТ) == 0)
            {
                this.UP2SMI.Enabled = false;
                this.UP3SMI.Enabled = false;
                this.BiuroTrudSMI.Enabled = false;
            }
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Статистика) == 0)
            {
                this.StatSMI.Enabled = false;
            }
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Форма_76) == 0)
            {
                this.forma76SMI.Enabled = false;
            }
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Данъчни_справки) == 0)
            {
                this.DanSprSMI.Enabled = false;
            }
            // The NOI ПОП module controls two items, POPNOISMI and DnevnikNOISMI.
            if ((Global.registraciq.zapModuli & ZaplatiModuli.НОИ_ПОП) == 0)
            {
                this.POPNOISMI.Enabled = false;
                this.DnevnikNOISMI.Enabled = false;
            }
            // The НАП declarations module controls D1NOISMI and D6NOISMI. The item for sent D6
            // files, IzprateniD6NOISMI, is not disabled here.
            if ((Global.registraciq.zapModuli & ZaplatiModuli.НАП_Декларации) == 0)
            {
                this.D1NOISMI.Enabled = false;
                this.D6NOISMI.Enabled = false;
            }
            // The НАП notifications module controls the two items for employment-contract
            // articles, chl123TrDSMI and chl62TrDSMI.
            if ((Global.registraciq.zapModuli & ZaplatiModuli.НАП_уведомления) == 0)
            {
                this.chl123TrDSMI.Enabled = false;
                this.chl62TrDSMI.Enabled = false;
            }
            // Without the external-data module, only the parameters item VanshniParMI is disabled.
            // The report item VanshniSMI is not affected here.
            if ((Global.registraciq.zapModuli & ZaplatiModuli.Външни_данни) == 0)
            {
                this.VanshniParMI.Enabled = false;
            }
        }
    }
}
