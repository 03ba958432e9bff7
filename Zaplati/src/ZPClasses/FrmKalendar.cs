/*
 * Edits a per-month day calendar stored in the `kalendar` table, one row per month. Each row holds
 * a `dni` string with one ';'-terminated token per day and a `rab_sedmica` value. `ZarediMesec`
 * loads a month into the `ckKalendar` control, or a default when no row exists. `TextDni` recounts
 * working and rest days after each change. Navigation and close call `proveriPromeni` first, which
 * compares against the snapshot in `tmpMonthString` and offers `Zapazi`. `Zapazi` inserts or
 * updates depending on `prisastvaDB`. The static helpers read the same stored string without the
 * form and fall back to a Monday–Friday month.
 */
namespace Zaplati.ZPClasses {
    using custKalendar;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using Zaplati.ZPGlobal;
    
    
    /// <summary>
    /// Tokens starting with '*' or '$' count as working days everywhere in this class. Every other
    /// token counts as a rest day.
    /// </summary>
    public class FrmKalendar : System.Windows.Forms.Form {
        
        // Indicates if the month is already stored in the database
        private bool prisastvaDB;
        
        // Indicates a programmatic change due to the new selected date
        private bool init;
        
        // Saves the days string for previous date
        private string tmpMonthString;
        
        // Used for passing the desired month for set up
        private System.DateTime zarMes;
        
        ///<summary>
        ///Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Panel pMesInfo;
        
        private System.Windows.Forms.Label lPochDni;
        
        private System.Windows.Forms.Label lRabDni;
        
        private System.Windows.Forms.Panel pPeriod;
        
        private System.Windows.Forms.ComboBox cbDo;
        
        private System.Windows.Forms.ComboBox cbOt;
        
        private System.Windows.Forms.ComboBox cbRabSedmica;
        
        private System.Windows.Forms.Button bPredishen;
        
        private System.Windows.Forms.Button bSledvast;
        
        private System.Windows.Forms.Button bZapazi;
        
        private System.Windows.Forms.Button bZatvori;
        
        private System.Data.SqlClient.SqlConnection sqlConn;
        
        private System.Data.SqlClient.SqlCommand sqlMesecCmd;
        
        private System.Windows.Forms.ComboBox cbMesec;
        
        private custKalendar.CustKalendar ckKalendar;
        
        private System.Windows.Forms.ComboBox cbOpredeli;
        
        private System.Windows.Forms.Button bOpredeli;
        
        private System.Windows.Forms.Panel pRabS;
        
        private System.Windows.Forms.HelpProvider hlpKalendar;
        
        private System.Windows.Forms.Button bHelp;
        
        public FrmKalendar() {
            this.InitializeComponent();
            this.ckKalendar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.zarMes = Zaplati.ZPGlobal.Global.rabMesec;
        }
        
        /// <summary>
        /// Years before 1753 fall outside SQL Server's datetime range. These, including a default
        /// `DateTime` (year 1), fall back to `Global.rabMesec`.
        /// </summary>
        public FrmKalendar(System.DateTime aMes) {
            this.InitializeComponent();
            this.ckKalendar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.zarMes = Zaplati.ZPGlobal.Global.rabMesec;
            if ((aMes.Year >= 1753)) {
                this.zarMes = aMes;
            }
        }
        
        private void FrmKalendar_Load(object sender, System.EventArgs e) {
            this.ckKalendar.rejim = 0;
            this.ZarediMesec(this.zarMes);
            this.TextDni();
        }
        
        private void ZarediMesec(System.DateTime mes) {
            this.init = true;
            // The cbMesec index is 0 based, so we have to decrement the month number
            this.cbMesec.SelectedIndex = (mes.Month - 1);
            this.cbOt.Items.Clear();
            this.cbDo.Items.Clear();
            // One entry per day for both range boxes, for example 29 entries for February 2024.
            for (int i = 1; (i <= System.DateTime.DaysInMonth(mes.Year, mes.Month)); i++) {
                this.cbOt.Items.Add(i.ToString());
                this.cbDo.Items.Add(i.ToString());
            }
            this.prisastvaDB = false;
            this.sqlConn.ConnectionString = Zaplati.ZPGlobal.Global.strPredprConn;
            // Replaces the designer-created parameter with one holding the requested month. Lookup
            // is by exact `mesec` value, so stored months are expected on day 1.
            this.sqlMesecCmd.Parameters["@Mesec"] = new System.Data.SqlClient.SqlParameter("@Mesec", mes);
            try {
                this.sqlConn.Open();
                System.Data.SqlClient.SqlDataReader sqlReader = this.sqlMesecCmd.ExecuteReader();
                if (sqlReader.HasRows) {
                    sqlReader.Read();
                    // The stored `rab_sedmica` maps to a 0-based index, so 5 selects index 4,
                    // whose text is "5".
                    this.cbRabSedmica.SelectedIndex = (sqlReader.GetInt32(sqlReader.GetOrdinal("rab_sedmica")) - 1);
                    // Since `init` is true, the `cbRabSedmica` handler does not run. The week
                    // length reaches the control through this call instead.
                    this.ckKalendar.SmeniMesec(mes, sqlReader.GetString(sqlReader.GetOrdinal("dni")), int.Parse(this.cbRabSedmica.SelectedItem.ToString()));
                    this.prisastvaDB = true;
                }
            }
            catch (System.Exception excp) {
                System.Windows.Forms.MessageBox.Show(this, excp.Message, "FrmKalendar_Load", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally {
                // Runs even after a failed query, so the connection is released and the handlers
                // are re-enabled.
                this.sqlConn.Close();
                this.init = false;
            }
            // Also reached after a read error. The month then opens with default settings and will
            // be inserted on save.
            if ((this.prisastvaDB == false)) {
                this.tmpMonthString = "";
                // Runs after `init` is cleared. If the index actually changes, the `cbRabSedmica`
                // handler also runs and sets `rabSedm` to 5.
                this.cbRabSedmica.SelectedIndex = 4;
                this.ckKalendar.SmeniMesec(mes, "", 5);
            }
            else {
                this.tmpMonthString = this.ckKalendar.MesecDni;
            }
        }
        
        private void TextDni() {
            // Empty tokens are dropped, so "*;*;-;$;" gives 3 working days and 1 rest day.
            string[] dni = this.ckKalendar.MesecDni.Split(new char[] {
                        ';'}, System.StringSplitOptions.RemoveEmptyEntries);
            int rab = 0;
            int poch = 0;
            for (int i = 0; (i < dni.Length); i++) {
                if ((dni[i].StartsWith("*") || dni[i].StartsWith("$"))) {
                    rab = (rab + 1);
                }
                else {
                    poch = (poch + 1);
                }
            }
            this.lRabDni.Text = ("Работни дни: " + rab.ToString());
            this.lPochDni.Text = ("Почивни дни: " + poch.ToString());
        }
        
        private void bPredishen_Click(object sender, System.EventArgs e) {
            // Offers to save before the new month replaces the control's contents. Answering No
            // discards the edits.
            this.proveriPromeni();
            this.ZarediMesec(this.ckKalendar.mesec.AddMonths(-1));
            this.TextDni();
        }
        
        private void bSledvast_Click(object sender, System.EventArgs e) {
            this.proveriPromeni();
            this.ZarediMesec(this.ckKalendar.mesec.AddMonths(1));
            this.TextDni();
        }
        
        private void cbRabSedmica_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (this.init) {
                return;
            }
            // Index 0..6 maps to 1..7 days per week.
            this.ckKalendar.rabSedm = (this.cbRabSedmica.SelectedIndex + 1);
            this.TextDni();
        }
        
        private void bOpredeli_Click(object sender, System.EventArgs e) {
            // Only indexes 1..4 act. Index 0 is the blank entry.
            if (((this.cbOpredeli.SelectedIndex < 1) || (this.cbOpredeli.SelectedIndex > 4))) {
                return;
            }
            // The range boxes accept typed text, so only day numbers present in the current
            // month's list are accepted.
            if ((this.cbOt.Items.Contains(this.cbOt.Text) == false)) {
                return;
            }
            if ((this.cbDo.Items.Contains(this.cbDo.Text) == false)) {
                return;
            }
            // Maps index 1→0, 2→-1, 3→-2, 4→-3 as the status passed to `OpredeliDni`.
            int status = ((this.cbOpredeli.SelectedIndex - 1) * -1);
            int ot = int.Parse(this.cbOt.Text);
            int i_do = int.Parse(this.cbDo.Text);
            // A reversed range collapses to the start day: From 20, To 5 marks only day 20.
            if ((i_do < ot)) {
                i_do = ot;
            }
            this.ckKalendar.OpredeliDni(new System.DateTime(this.ckKalendar.mesec.Year, this.ckKalendar.mesec.Month, ot), new System.DateTime(this.ckKalendar.mesec.Year, this.ckKalendar.mesec.Month, i_do), status);
            this.TextDni();
        }
        
        private void ckKalendar_PromenenDen(object sender, System.EventArgs e) {
            this.TextDni();
        }
        
        private void bZatvori_Click(object sender, System.EventArgs e) {
            this.proveriPromeni();
            this.Close();
        }
        
        private void bZapazi_Click(object sender, System.EventArgs e) {
            this.Zapazi();
        }
        
        private void Zapazi() {
            // Initialization
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Connection = this.sqlConn;
            // Building the INSERT or UPDATE statement
            if (this.prisastvaDB) {
                cmd.CommandText = "update kalendar set dni = @dni, rab_sedmica = @rabSedmica where mesec = @mesec";
            }
            else {
                // A positional insert, so the table's columns must be in the order mesec, dni,
                // rab_sedmica.
                cmd.CommandText = "insert into kalendar values (@mesec, @dni, @rabSedmica)";
            }
            cmd.Parameters.AddWithValue("@dni", this.ckKalendar.MesecDni);
            cmd.Parameters.AddWithValue("@rabSedmica", this.ckKalendar.rabSedm);
            // `.Date` drops any time part so the stored key matches later lookups by month.
            cmd.Parameters.AddWithValue("@mesec", this.ckKalendar.mesec.Date);
            try {
                this.sqlConn.Open();
                cmd.ExecuteNonQuery();
                // Only on success does the snapshot advance and later saves switch to UPDATE. A
                // failed save leaves both unchanged.
                this.tmpMonthString = this.ckKalendar.MesecDni;
                this.prisastvaDB = true;
            }
            catch (System.Exception excp) {
                System.Windows.Forms.MessageBox.Show(this, excp.Message, "bZapazi_Click", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally {
                this.sqlConn.Close();
            }
        }
        
        private void cbMesec_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (this.init) {
                return;
            }
            this.proveriPromeni();
            // Keeps the current year and loads day 1 of the chosen month.
            this.ZarediMesec(new System.DateTime(this.ckKalendar.mesec.Year, (this.cbMesec.SelectedIndex + 1), 1));
            this.TextDni();
        }
        
        private void proveriPromeni() {
            // Is there anything changed?
            if ((this.tmpMonthString == this.ckKalendar.MesecDni)) {
                return;
            }
            if ((System.Windows.Forms.MessageBox.Show("Желаете ли да запазите промените?", "Календар", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question) 
                        == System.Windows.Forms.DialogResult.Yes)) {
                this.Zapazi();
            }
        }
        
        /// <summary>
        /// Returns the stored `dni` string for `aMonth`'s month. If no row exists, it builds a
        /// default where Saturdays and Sundays are "-;" and all other days "*;".
        /// </summary>
        public static string GetCalendar(System.Data.SqlClient.SqlTransaction trans, System.DateTime aMonth) {
            // This takes the calendar for the month, not using it directly 
            // from the database, because there might be subsequent 
            // transactions in the same month
            System.DateTime otMes = new System.DateTime(aMonth.Year, aMonth.Month, 1);
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            string mes = "";
            try {
                // We need a distinct connection, because we wouldn't like 
                // to mix up with the main sqlCommand in case of another 
                // select command is running there waiting for iteration
                cmd.CommandText = "SELECT dni FROM kalendar WHERE mesec=@mesec";
                cmd.Parameters.AddWithValue("@mesec", otMes);
                // Without a transaction, a private connection is opened and closed here. With one,
                // the transaction's connection is reused and left open for the caller.
                if ((trans == null)) {
                    cmd.Connection = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
                }
                else {
                    cmd.Connection = trans.Connection;
                }
                cmd.Transaction = trans;
                // A transaction's connection is normally already open. Opening it again would
                // throw.
                if ((cmd.Connection.State != System.Data.ConnectionState.Open)) {
                    cmd.Connection.Open();
                }
                System.Data.SqlClient.SqlDataReader sqlReader = cmd.ExecuteReader();
                if (sqlReader.HasRows) {
                    sqlReader.Read();
                    mes = sqlReader[0].ToString();
                }
                sqlReader.Close();
            }
            catch (System.Exception) {
                // Any failure reaches the caller as a plain `Exception` with no message or inner
                // exception.
                throw new System.Exception();
            }
            finally {
                if ((trans == null)) {
                    cmd.Connection.Close();
                }
            }
            // The fallback has no holidays. A 30-day month starting on Monday yields 22 "*" tokens
            // and 8 "-" tokens.
            if ((mes == "")) {
                for (int i = 0; (i < System.DateTime.DaysInMonth(otMes.Year, otMes.Month)); i++) {
                    System.DateTime den = otMes.AddDays(i);
                    if (((den.DayOfWeek == System.DayOfWeek.Saturday) 
                                || (otMes.AddDays(i).DayOfWeek == System.DayOfWeek.Sunday))) {
                        // Почивен
                        mes += "-;";
                    }
                    else {
                        // Редовен
                        mes += "*;";
                    }
                }
            }
            return mes;
        }
        
        /// <summary>
        /// Counts working days from `otData` to `doData`, both inclusive, one calendar month per
        /// pass, with one database read per month. For example, Jan 30–Feb 2 2024 first scans
        /// indexes 29–30 of January. Then tmp becomes Feb 1, whose end is clipped to Feb 2, so it
        /// scans indexes 0–1. Then tmp becomes Feb 3, which ends the loop.
        /// </summary>
        public static int GetRabDniPeriod(System.DateTime otData, System.DateTime doData) {
            System.DateTime tmp = otData;
            int rabDni = 0;
            // Ако са в два различни месеца
            do {
                // The last day of tmp's month, reduced to `doData` when the period ends earlier.
                System.DateTime otMes = new System.DateTime(tmp.Year, tmp.Month, 1).AddMonths(1).AddDays(-1);
                if ((doData < otMes)) {
                    otMes = doData;
                }
                // Зареждаме дните за проверяваният месец
                string[] dni = FrmKalendar.GetCalendar(null, tmp).Split(new char[] {
                            ';'});
                // Намиране на броя на работните дни за периода
                for (int i = (tmp.Day - 1); (i < otMes.Day); i++) {
                    // No `RemoveEmptyEntries` here, so day N is always at index N-1.
                    if (((dni[i].Contains("*") == true) || (dni[i].Contains("$") == true))) {
                        rabDni = (rabDni + 1);
                    }
                }
                // Минаване на нов месец
                tmp = otMes.AddDays(1);
            }
            while ((tmp <= doData));
            return rabDni;
        }
        
        /// <summary>
        /// Counts the working-day tokens of one month's stored or default string, using the same
        /// rule as `TextDni`.
        /// </summary>
        public static int GetRabDniMesec(System.DateTime mesec) {
            string[] dni = FrmKalendar.GetCalendar(null, mesec).Split(new char[] {
                        ';'}, System.StringSplitOptions.RemoveEmptyEntries);
            int rab = 0;
            for (int i = 0; (i < dni.Length); i++) {
                if (((dni[i][0] == '*') 
                            || (dni[i][0] == '$'))) {
                    rab = (rab + 1);
                }
            }
            return rab;
        }
        
        private void bHelp_Click(object sender, System.EventArgs e) {
            // Opens topic id 801 in the help file set on `hlpKalendar`.
            Help.ShowHelp(this, this.hlpKalendar.HelpNamespace, HelpNavigator.TopicId, "801");
        }
        
        protected override void Dispose(bool disposing) {
            if ((disposing && (this.components != null))) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        ///<summary>
        ///Required method for Designer support - do not modify
        ///the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent() {
            this.sqlConn = new System.Data.SqlClient.SqlConnection();
            this.sqlMesecCmd = new System.Data.SqlClient.SqlCommand();
            this.ckKalendar = new custKalendar.CustKalendar();
            this.pMesInfo = new System.Windows.Forms.Panel();
            this.lPochDni = new System.Windows.Forms.Label();
            this.lRabDni = new System.Windows.Forms.Label();
            this.pPeriod = new System.Windows.Forms.Panel();
            this.cbOpredeli = new System.Windows.Forms.ComboBox();
            this.bOpredeli = new System.Windows.Forms.Button();
            this.cbDo = new System.Windows.Forms.ComboBox();
            this.cbOt = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            this.cbRabSedmica = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Panel panel1 = new System.Windows.Forms.Panel();
            this.cbMesec = new System.Windows.Forms.ComboBox();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            this.bPredishen = new System.Windows.Forms.Button();
            this.bSledvast = new System.Windows.Forms.Button();
            this.bZapazi = new System.Windows.Forms.Button();
            this.bZatvori = new System.Windows.Forms.Button();
            this.pRabS = new System.Windows.Forms.Panel();
            this.hlpKalendar = new System.Windows.Forms.HelpProvider();
            this.bHelp = new System.Windows.Forms.Button();
            this.pMesInfo.SuspendLayout();
            this.pPeriod.SuspendLayout();
            panel1.SuspendLayout();
            this.pRabS.SuspendLayout();
            this.SuspendLayout();
            // 
            // sqlConn
            // 
            this.sqlConn.ConnectionString = "Data Source=sqlhost.example\\SQLEXPRESS;Initial Catalog=ZP;Integrated Security=True" +
                ";Pooling=False";
            this.sqlConn.FireInfoMessageEventOnUserErrors = false;
            // 
            // sqlMesecCmd
            // 
            this.sqlMesecCmd.CommandText = @"SELECT     mesec, dni, rab_sedmica
FROM         Kalendar
WHERE     (mesec = @Mesec)";
            this.sqlMesecCmd.Connection = this.sqlConn;
            this.sqlMesecCmd.Parameters.AddRange(new System.Data.SqlClient.SqlParameter[] {
                        new System.Data.SqlClient.SqlParameter("@Mesec", System.Data.SqlDbType.DateTime, 8, "mesec")});
            // 
            // ckKalendar
            // 
            this.ckKalendar.Location = new System.Drawing.Point(12, 10);
            this.ckKalendar.Name = "ckKalendar";
            this.ckKalendar.rabSedm = 5;
            this.ckKalendar.rejim = 0;
            this.ckKalendar.Size = new System.Drawing.Size(278, 195);
            this.ckKalendar.TabIndex = 0;
            this.ckKalendar.PromenenDen += new custKalendar.PromqnaDenEventHandler(this.ckKalendar_PromenenDen);
            // 
            // pMesInfo
            // 
            this.pMesInfo.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pMesInfo.Controls.Add(this.lPochDni);
            this.pMesInfo.Controls.Add(this.lRabDni);
            this.pMesInfo.Location = new System.Drawing.Point(291, 12);
            this.pMesInfo.Name = "pMesInfo";
            this.pMesInfo.Size = new System.Drawing.Size(107, 63);
            this.pMesInfo.TabIndex = 1;
            // 
            // lPochDni
            // 
            this.lPochDni.AutoSize = true;
            this.lPochDni.Location = new System.Drawing.Point(3, 38);
            this.lPochDni.Name = "lPochDni";
            this.lPochDni.Size = new System.Drawing.Size(77, 13);
            this.lPochDni.TabIndex = 0;
            this.lPochDni.Text = "Почивни дни: ";
            // 
            // lRabDni
            // 
            this.lRabDni.AutoSize = true;
            this.lRabDni.Location = new System.Drawing.Point(3, 13);
            this.lRabDni.Name = "lRabDni";
            this.lRabDni.Size = new System.Drawing.Size(76, 13);
            this.lRabDni.TabIndex = 0;
            this.lRabDni.Text = "Работни дни: ";
            // 
            // pPeriod
            // 
            this.pPeriod.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pPeriod.Controls.Add(this.cbOpredeli);
            this.pPeriod.Controls.Add(this.bOpredeli);
            this.pPeriod.Controls.Add(this.cbDo);
            this.pPeriod.Controls.Add(this.cbOt);
            this.pPeriod.Controls.Add(label2);
            this.pPeriod.Controls.Add(label1);
            this.pPeriod.Location = new System.Drawing.Point(12, 211);
            this.pPeriod.Name = "pPeriod";
            this.pPeriod.Size = new System.Drawing.Size(273, 74);
            this.pPeriod.TabIndex = 2;
            // 
            // cbOpredeli
            // 
            this.cbOpredeli.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOpredeli.FormattingEnabled = true;
            this.cbOpredeli.Items.AddRange(new object[] {
                        "",
                        "Работен",
                        "Почивен",
                        "Празник",
                        "Отработване"});
            this.cbOpredeli.Location = new System.Drawing.Point(155, 11);
            this.cbOpredeli.Name = "cbOpredeli";
            this.cbOpredeli.Size = new System.Drawing.Size(107, 21);
            this.cbOpredeli.TabIndex = 5;
            // 
            // bOpredeli
            // 
            this.bOpredeli.Location = new System.Drawing.Point(187, 38);
            this.bOpredeli.Name = "bOpredeli";
            this.bOpredeli.Size = new System.Drawing.Size(75, 23);
            this.bOpredeli.TabIndex = 4;
            this.bOpredeli.Text = "Определи";
            this.bOpredeli.UseVisualStyleBackColor = true;
            this.bOpredeli.Click += new System.EventHandler(this.bOpredeli_Click);
            // 
            // cbDo
            // 
            this.cbDo.FormattingEnabled = true;
            this.cbDo.Location = new System.Drawing.Point(104, 11);
            this.cbDo.Name = "cbDo";
            this.cbDo.Size = new System.Drawing.Size(36, 21);
            this.cbDo.TabIndex = 3;
            // 
            // cbOt
            // 
            this.cbOt.FormattingEnabled = true;
            this.cbOt.Location = new System.Drawing.Point(30, 11);
            this.cbOt.Name = "cbOt";
            this.cbOt.Size = new System.Drawing.Size(36, 21);
            this.cbOt.TabIndex = 3;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(77, 14);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(28, 13);
            label2.TabIndex = 1;
            label2.Text = "До: ";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(3, 14);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(26, 13);
            label1.TabIndex = 0;
            label1.Text = "От: ";
            // 
            // cbRabSedmica
            // 
            this.cbRabSedmica.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbRabSedmica.FormattingEnabled = true;
            this.cbRabSedmica.Items.AddRange(new object[] {
                        "1",
                        "2",
                        "3",
                        "4",
                        "5",
                        "6",
                        "7"});
            this.cbRabSedmica.Location = new System.Drawing.Point(64, 40);
            this.cbRabSedmica.Name = "cbRabSedmica";
            this.cbRabSedmica.Size = new System.Drawing.Size(36, 21);
            this.cbRabSedmica.TabIndex = 3;
            this.cbRabSedmica.SelectedIndexChanged += new System.EventHandler(this.cbRabSedmica_SelectedIndexChanged);
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(3, 14);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(102, 13);
            label3.TabIndex = 2;
            label3.Text = "Работна седмица: ";
            // 
            // panel1
            // 
            panel1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            panel1.Controls.Add(this.cbMesec);
            panel1.Controls.Add(label4);
            panel1.Controls.Add(this.bPredishen);
            panel1.Controls.Add(this.bSledvast);
            panel1.Location = new System.Drawing.Point(291, 81);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(107, 118);
            panel1.TabIndex = 6;
            // 
            // cbMesec
            // 
            this.cbMesec.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMesec.FormattingEnabled = true;
            this.cbMesec.Items.AddRange(new object[] {
                        "Януари",
                        "Февруари",
                        "Март",
                        "Април",
                        "Май",
                        "Юни",
                        "Юли",
                        "Август",
                        "Септември",
                        "Октомври",
                        "Ноември",
                        "Декември"});
            this.cbMesec.Location = new System.Drawing.Point(3, 26);
            this.cbMesec.Name = "cbMesec";
            this.cbMesec.Size = new System.Drawing.Size(97, 21);
            this.cbMesec.TabIndex = 6;
            this.cbMesec.SelectedIndexChanged += new System.EventHandler(this.cbMesec_SelectedIndexChanged);
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(3, 10);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(40, 13);
            label4.TabIndex = 5;
            label4.Text = "Месец";
            // 
            // bPredishen
            // 
            this.bPredishen.Location = new System.Drawing.Point(14, 53);
            this.bPredishen.Name = "bPredishen";
            this.bPredishen.Size = new System.Drawing.Size(75, 23);
            this.bPredishen.TabIndex = 3;
            this.bPredishen.Text = "Предишен";
            this.bPredishen.UseVisualStyleBackColor = true;
            this.bPredishen.Click += new System.EventHandler(this.bPredishen_Click);
            // 
            // bSledvast
            // 
            this.bSledvast.Location = new System.Drawing.Point(14, 82);
            this.bSledvast.Name = "bSledvast";
            this.bSledvast.Size = new System.Drawing.Size(75, 23);
            this.bSledvast.TabIndex = 4;
            this.bSledvast.Text = "Следващ";
            this.bSledvast.UseVisualStyleBackColor = true;
            this.bSledvast.Click += new System.EventHandler(this.bSledvast_Click);
            // 
            // bZapazi
            // 
            this.bZapazi.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.bZapazi.Location = new System.Drawing.Point(242, 296);
            this.bZapazi.Name = "bZapazi";
            this.bZapazi.Size = new System.Drawing.Size(75, 23);
            this.bZapazi.TabIndex = 7;
            this.bZapazi.Text = "Запази";
            this.bZapazi.UseVisualStyleBackColor = true;
            this.bZapazi.Click += new System.EventHandler(this.bZapazi_Click);
            // 
            // bZatvori
            // 
            this.bZatvori.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
            this.bZatvori.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bZatvori.Location = new System.Drawing.Point(323, 296);
            this.bZatvori.Name = "bZatvori";
            this.bZatvori.Size = new System.Drawing.Size(75, 23);
            this.bZatvori.TabIndex = 8;
            this.bZatvori.Text = "Затвори";
            this.bZatvori.UseVisualStyleBackColor = true;
            this.bZatvori.Click += new System.EventHandler(this.bZatvori_Click);
            // 
            // pRabS
            // 
            this.pRabS.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pRabS.Controls.Add(this.cbRabSedmica);
            this.pRabS.Controls.Add(label3);
            this.pRabS.Location = new System.Drawing.Point(291, 211);
            this.pRabS.Name = "pRabS";
            this.pRabS.Size = new System.Drawing.Size(107, 74);
            this.pRabS.TabIndex = 9;
            // 
            // hlpKalendar
            // 
            this.hlpKalendar.HelpNamespace = "Zaplati.chm";
            // 
            // bHelp
            // 
            this.bHelp.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
            this.bHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
            this.hlpKalendar.SetHelpKeyword(this.bHelp, "");
            this.bHelp.Location = new System.Drawing.Point(12, 296);
            this.bHelp.Name = "bHelp";
            this.hlpKalendar.SetShowHelp(this.bHelp, true);
            this.bHelp.Size = new System.Drawing.Size(23, 23);
            this.bHelp.TabIndex = 54;
            this.bHelp.Text = "?";
            this.bHelp.UseVisualStyleBackColor = true;
            this.bHelp.Click += new System.EventHandler(this.bHelp_Click);
            // 
            // FrmKalendar
            // 
            this.AcceptButton = this.bZapazi;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bZatvori;
            this.ClientSize = new System.Drawing.Size(410, 331);
            this.Controls.Add(this.bHelp);
            this.Controls.Add(this.pRabS);
            this.Controls.Add(this.ckKalendar);
            this.Controls.Add(this.bZatvori);
            this.Controls.Add(this.bZapazi);
            this.Controls.Add(panel1);
            this.Controls.Add(this.pPeriod);
            this.Controls.Add(this.pMesInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.hlpKalendar.SetHelpKeyword(this, "801");
            this.hlpKalendar.SetHelpNavigator(this, System.Windows.Forms.HelpNavigator.KeywordIndex);
            this.MaximizeBox = false;
            this.Name = "FrmKalendar";
            this.hlpKalendar.SetShowHelp(this, true);
            this.Text = "Календар";
            this.Load += new System.EventHandler(this.FrmKalendar_Load);
            this.pMesInfo.ResumeLayout(false);
            this.pMesInfo.PerformLayout();
            this.pPeriod.ResumeLayout(false);
            this.pPeriod.PerformLayout();
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            this.pRabS.ResumeLayout(false);
            this.pRabS.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
