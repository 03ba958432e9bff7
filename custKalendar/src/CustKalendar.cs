/*
 * A WinForms user control that shows one month as a grid of day labels, with one row per weekday
 * (Monday first) and one column per week, each label colored and tagged from a per-day code string
 * in dniMes. SmeniMesec takes a semicolon-separated code string, or builds codes from the weekday
 * and the rabSedm cutoff when that string is empty. It checks the string, stores the month, then
 * runs PokajiMesec, SazdaiDni and OcvetiRS in that order to redraw. OpredeliDni and the rabSedm
 * setter change codes and repaint, and MesecDni and MesecDniMasiv read them back. rejim chooses
 * between a simple mode, where clicking a day cycles its code and raises PromenenDen, and mode 1,
 * which allows digit and x codes and ignores clicks.
 */
namespace custKalendar
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Handler signature for PromenenDen, which is raised after a day label is clicked.
    /// </summary>
    public delegate void PromqnaDenEventHandler( object sender, EventArgs e);

    public partial class CustKalendar : UserControl
    {
        /// <summary>
        /// Backing delegate for PromenenDen; it is null while no handler is attached.
        /// </summary>
        private PromqnaDenEventHandler promqnaDen;
        /// <summary>
        /// Thirty-one day labels are made once in each constructor and reused for every month;
        /// index i shows day i+1, and labels past the month's length are hidden.
        /// </summary>
        private System.Windows.Forms.Label [] ls;

        /// <summary>
        /// Number of days in the displayed month, which is also how many labels SazdaiDni shows.
        /// </summary>
        private int iBroiDni;
        /// <summary>
        /// Mode 1 allows digit and x codes and richer colors, and ignores clicks; any other value
        /// is the simple mode, with one of *, -, = or $ per day.
        /// </summary>
        private int iRejim;
        /// <summary>
        /// One code per day of the month, index 0 for day 1; its first character picks the color
        /// and the marker in OcvetiRS.
        /// </summary>
        private string [] dniMes;
        private DateTime dMesec;
        /// <summary>
        /// Weekday cutoff: days whose Monday-based index from DenSedmica is below it get *, and the
        /// rest get -, so 5 makes Monday to Friday * and the weekend -.
        /// </summary>
        private int iRabSedm;

        /// <summary>
        /// Add and remove are Synchronized, so they lock on the control instance while the delegate
        /// is combined.
        /// </summary>
        public event PromqnaDenEventHandler PromenenDen {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { this.promqnaDen += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { this.promqnaDen -= value; }
        }
        /// <summary>
        /// Invokes the handlers with this control as sender, and does nothing when none are
        /// attached.
        /// </summary>
        protected virtual void OnPromqnaDen( EventArgs e ) {
            if( promqnaDen != null ) promqnaDen( this, e );
        }

        /// <summary>
        /// Only stores the mode; the existing codes and colors stay as they are until the next
        /// SmeniMesec, OcvetiRS run or click.
        /// </summary>
        public int rejim {
            set { this.iRejim = value; }
            get { return this.iRejim; }
        }

        /// <summary>
        /// Date last stored by a constructor or SmeniMesec; the constructors pass the first of the
        /// month.
        /// </summary>
        public DateTime mesec {
            get { return this.dMesec; }
        }

        /// <summary>
        /// Accepts 0 to 7 and silently ignores other values. It then flips only * and - codes to
        /// match the new cutoff, keeping any suffix after the first character.
        /// </summary>
        public int rabSedm {
            set {
                if(value < 0 || value > 7) return;
                this.iRabSedm = value;
                for(int i=0;i<this.dniMes.Length;i++) {
                    string b = "";
                    if(this.dniMes[i].Length > 1) { b = this.dniMes[i].Substring(1); }
                    // Example with value 6: a Saturday (index 5) is below the cutoff, so a code
                    // "-3" becomes "*3", and a Sunday (index 6) with "*" becomes "-". Codes
                    // starting with =, $ or x are left alone.
                    if(this.DenSedmica(new DateTime(this.dMesec.Year, this.dMesec.Month, i + 1)) < this.iRabSedm) {
                        if(this.dniMes[i].StartsWith("-")) this.dniMes[i] = "*" + b;
                    }
                    else {
                        if(this.dniMes[i].StartsWith("*")) this.dniMes[i] = "-" + b;
                    }
                }
                // Repaints because the codes changed; the layout needs no redo because the month
                // is the same.
                this.OcvetiRS();
            }
            get { return this.iRabSedm; }
        }

        /// <summary>
        /// Starts on a fixed month with a cutoff of 5 and codes built from the weekdays.
        /// </summary>
        public CustKalendar() {
            InitializeComponent();
            this.dMesec = new DateTime(2006, 9, 1);
            this.iRabSedm = 5;
            this.iBroiDni = DateTime.DaysInMonth(this.dMesec.Year, this.dMesec.Month);
            this.iRejim = 0;
            // Labels are parented to pDni, the panel holding the weekday letters, and each one
            // routes clicks to denClick.
            this.ls = new System.Windows.Forms.Label [31];
            for( int i = 0; i < 31; i++) {
                ls[i] = new Label();
                ls[i].Parent = this.pDni;
                ls[i].Width = 43;
                ls[i].Height = 13;
                ls[i].Click += new System.EventHandler( this.denClick );
            }
            // An empty day string makes SmeniMesec build the codes from the weekday, so no
            // character check can fail here.
            this.SmeniMesec(this.dMesec, "", this.iRabSedm);
        }

        /// <summary>
        /// rs outside 1 to 7 falls back to 5, and mes is reduced to the first of its month.
        /// </summary>
        public CustKalendar(DateTime mes, int rej, int rs) {
            InitializeComponent();
            this.iRejim = rej;
            this.dMesec = new DateTime(mes.Year, mes.Month, 1);
            this.iBroiDni = DateTime.DaysInMonth(this.dMesec.Year, this.dMesec.Month);
            this.dniMes = new string[this.iBroiDni];
            if(rs < 1 || rs > 7) this.iRabSedm = 5; else this.iRabSedm = rs;
            this.ls = new System.Windows.Forms.Label [31];
            for( int i = 0; i < 31; i++) {
                ls[i] = new Label();
                ls[i].Parent = this.pDni;
                ls[i].Width = 43;
                ls[i].Height = 13;
                ls[i].Click += new System.EventHandler( this.denClick );
            }
            this.SmeniMesec(this.dMesec, "", this.iRabSedm);
        }

        public CustKalendar(DateTime mes, int rej, string dni) {
            InitializeComponent();
            this.iRejim = rej;
            this.dMesec = new DateTime(mes.Year, mes.Month, 1);
            this.iBroiDni = DateTime.DaysInMonth(this.dMesec.Year, this.dMesec.Month);
            this.ls = new System.Windows.Forms.Label [31];
            for( int i = 0; i < 31; i++) {
                ls[i] = new Label();
                ls[i].Parent = this.pDni;
                ls[i].Width = 43;
                ls[i].Height = 13;
                ls[i].Click += new System.EventHandler( this.denClick );
            }
            // iRabSedm is still 0 here, and SmeniMesec replaces it with 5.
            // An invalid day string falls back to codes built from the weekday.
            if(!this.SmeniMesec(this.dMesec, dni, this.iRabSedm)) this.SmeniMesec(this.dMesec, "", this.iRabSedm);
        }

        /// <summary>
        /// Shows the month name and year in the current culture and centers the label in its panel.
        /// The label is AutoSize, so its Width already reflects the new text when the offsets are
        /// computed.
        /// </summary>
        private void PokajiMesec() {
            this.lMesec.Text = this.dMesec.ToString("MMMM, yyyy");
			this.lMesec.Left = (this.lMesec.Parent.Width - this.lMesec.Width)/2;
			this.lMesec.Top = (this.lMesec.Parent.Height - this.lMesec.Height)/2;
        }

        /// <summary>
        /// Positions each day label: the row is the weekday, 16 pixels apart to line up with the
        /// weekday letters, and the column moves 49 pixels right after each Sunday.
        /// </summary>
        private void SazdaiDni() {
            int left = 23, top = 0;
            this.SuspendLayout();
            for(int i = 0; i < this.iBroiDni; i++) {
                int j = this.DenSedmica(new DateTime(this.dMesec.Year, this.dMesec.Month, i + 1));
                this.ls[i].Top = top + j * 16;
                this.ls[i].Left = left ;
                if(j == 6) left += 49;
                // Columns start at 23, 72, 121, 170 and 219; a sixth column at 268 gives 268/49 =
                // 5 and wraps back to 23. A month reaches a sixth week only when its first and
                // last weeks together hold at most three days, so the wrapped days fill rows the
                // partial first week left empty.
                if(left / 49 > 4) left = 23;
                this.ls[i].Show();
            }
            // Labels past the month's length are hidden but keep their old text and color.
            for(int i = this.iBroiDni; i < 31; i++) {
                this.ls[i].Hide();
            }
            this.ResumeLayout();
        }

        /// <summary>
        /// Paints each label's color and text: the day number padded to two digits plus a marker in
        /// parentheses. Nothing is painted when there are fewer codes than days.
        /// </summary>
        private void OcvetiRS() {
            if(this.dniMes.Length < this.iBroiDni) return;
            // Mode 1 first matches bare *, -, = and $ exactly, then -, = and $ with a suffix,
            // which show that suffix, then any x code. Anything else shows its text after the
            // first character. Example: "-12" on day 3 gives "03(12)" in LimeGreen, while "*12"
            // reaches the last branch and gives "03(12)" in Goldenrod.
            if(this.iRejim == 1) {
                for(int i = 0; i < this.dniMes.Length; i++) {
                    if(this.dniMes[i] == "*") {
                        this.ls[i].ForeColor = Color.Black;
                        this.ls[i].Text = (i + 1).ToString("00") + "(+)";
                    }
                    else if(this.dniMes[i] == "-") {
                        this.ls[i].ForeColor = Color.Red;
                        this.ls[i].Text = (i + 1).ToString("00") + "(-)";
                    }
                    else if(this.dniMes[i] == "=") {
                        this.ls[i].ForeColor = Color.MediumVioletRed;
                        this.ls[i].Text = (i + 1).ToString("00") + "(-)";
                    }
                    else if(this.dniMes[i] == "$") {
                        this.ls[i].ForeColor = Color.Blue;
                        this.ls[i].Text = (i + 1).ToString("00") + "(+)";
                    }
                    else if(this.dniMes[i].Length > 1 && this.dniMes[i].StartsWith("-")) {
                        this.ls[i].ForeColor = Color.LimeGreen;
                        this.ls[i].Text = (i + 1).ToString("00") + "(" + this.dniMes[i].Substring(1) + ")";
                    }
                    else if(this.dniMes[i].Length > 1 && this.dniMes[i].StartsWith("=")) {
                        this.ls[i].ForeColor = Color.ForestGreen;
                        this.ls[i].Text = (i + 1).ToString("00") + "(" + this.dniMes[i].Substring(1) + ")";
                    }
                    else if(this.dniMes[i].Length > 1 && this.dniMes[i].StartsWith("$")) {
                        this.ls[i].ForeColor = Color.Orange;
                        this.ls[i].Text = (i + 1).ToString("00") + "(" + this.dniMes[i].Substring(1) + ")";
                    }
                    else if(this.dniMes[i].StartsWith("x")) {
                        this.ls[i].ForeColor = Color.DimGray;
                        this.ls[i].Text = (i + 1).ToString("00") + "(-)";
                    }
                    else {
                        this.ls[i].ForeColor = Color.Goldenrod;
                        this.ls[i].Text = (i + 1).ToString("00") + "(" + this.dniMes[i].Substring(1) + ")";
                    }
                }
            }
            else {
                // The simple mode looks only at the first character; = and any unknown code share
                // MediumVioletRed with a (-) marker.
                for(int i = 0; i < this.dniMes.Length; i++) {
                    if(this.dniMes[i].StartsWith("*")) {
                        this.ls[i].ForeColor = Color.Black;
                        this.ls[i].Text = (i + 1).ToString("00") + "(+)";
                    }
                    else if(this.dniMes[i].StartsWith("-")) {
                        this.ls[i].ForeColor = Color.Red;
                        this.ls[i].Text = (i + 1).ToString("00") + "(-)";
                    }
                    else if(this.dniMes[i].StartsWith("$")) {
                        this.ls[i].ForeColor = Color.Blue;
                        this.ls[i].Text = (i + 1).ToString("00") + "(+)";
                    }
                    else {
                        this.ls[i].ForeColor = Color.MediumVioletRed;
                        this.ls[i].Text = (i + 1).ToString("00") + "(-)";
                    }
                }
            }
        }

        /// <summary>
        /// Returns false and changes nothing if dni has the wrong number of semicolons or a
        /// character outside the mode's set. On success it stores the month, the cutoff and the
        /// codes, then redraws.
        /// </summary>
        public bool SmeniMesec(DateTime novMesec, string dni, int novaRabS) {
            int i = 0, j;
            for(j = 0; j < dni.Length; j++) {
                if(dni[j] == ';') i++;
            }
            // A non-empty dni needs exactly one semicolon per day, for example 30 for a 30-day
            // month, which matches what MesecDni writes with its trailing semicolon.
            int k = DateTime.DaysInMonth(novMesec.Year, novMesec.Month);
            if(k != i && dni != "") return false;
            // Mode 1 also admits x and digits; the simple mode admits only *, -, =, $ and the
            // separator.
            if(this.iRejim == 1) {
                for(j = 0; j < dni.Length; j++) {
                    if(dni[j] != '*' && dni[j] != 'x' && dni[j] != '-' && dni[j] != '=' && dni[j] != '$' && dni[j] != ';') {
                        if(dni[j] < '0' || dni[j] > '9') { return false; }
                    }
                }
            }
            else {
                for(j = 0; j < dni.Length; j++) {
                    if(dni[j] != '*' && dni[j] != '-' && dni[j] != '=' && dni[j] != '$' && dni[j] != ';') { return false; }
                }
            }
            this.dMesec = novMesec;
            this.iBroiDni = k;
            // An out-of-range novaRabS keeps the current cutoff, and a current cutoff outside 1 to
            // 7 becomes 5; it is 0 on the first call from the day-string constructor.
            if(novaRabS >= 1 && novaRabS <= 7) this.iRabSedm = novaRabS;
            if(this.iRabSedm < 1 || this.iRabSedm > 7) this.iRabSedm = 5;
            this.dniMes = new string[this.iBroiDni];
            if(dni != "") {
                // Dropping the trailing separator makes Split give one entry per day instead of an
                // extra empty one.
                if(dni.EndsWith(";")) dni = dni.Remove(dni.Length -1);
                this.dniMes = dni.Split(';');
            }
            else {
                // With a cutoff of 5, Monday to Friday (indexes 0 to 4) get * and Saturday and
                // Sunday get -.
                for(j = 0; j < this.iBroiDni; j++) {
                    int m = this.DenSedmica(new DateTime(this.dMesec.Year, this.dMesec.Month, j + 1));
                    if(m >= this.iRabSedm) this.dniMes[j] = "-";
                    else this.dniMes[j] = "*";
                }
            }
            // Order matters: the title uses dMesec, SazdaiDni uses iBroiDni, and OcvetiRS uses the
            // new codes.
            this.PokajiMesec();
            this.SazdaiDni();
            this.OcvetiRS();
            return true;
        }

        /// <summary>
        /// Applies kod to the part of dOt..dDo that falls in the displayed month, clamping the ends
        /// to its first and last day. Returns -1 when the range misses the month or kod is not
        /// allowed, and otherwise returns 0 after repainting.
        /// </summary>
        public int OpredeliDni(DateTime dOt, DateTime dDo, int kod) {
            if(dOt > new DateTime(this.dMesec.Year, this.dMesec.Month, DateTime.DaysInMonth(this.dMesec.Year, this.dMesec.Month))) {
                return -1;
            }
            if(dDo < this.dMesec) return -1;
            // Example: in a 30-day month, dOt in the previous month and dDo on the 10th of the
            // next month give i = 1 and j = 30, so the loop covers indexes 0 to 29.
            int i = dOt < this.dMesec ? 1 : dOt.Day;
            int j = dDo > new DateTime(this.dMesec.Year, this.dMesec.Month, DateTime.DaysInMonth(this.dMesec.Year, this.dMesec.Month)) ? DateTime.DaysInMonth(this.dMesec.Year, this.dMesec.Month) : dDo.Day;
            for(int k = i-1; k < j; k++) {
                // Codes 0, -1, -2 and -3 set *, -, = and $ in the simple mode. In mode 1 they all
                // strip the suffix instead, keeping one character, or two for x codes: "-12"
                // becomes "-" and "x*5" becomes "x*".
                switch(kod) {
                    case 0:
                        if(this.iRejim == 1) {
                            this.dniMes[k] = this.dniMes[k].StartsWith("x") ? this.dniMes[k].Substring(0, this.dniMes[k].Length > 1 ? 2 : this.dniMes[k].Length) : this.dniMes[k].Substring(0, this.dniMes[k].Length > 0 ? 1 : 0);
                        }
                        else this.dniMes[k] = "*";
                        break;
                    case -1:
                        if(this.iRejim == 1) {
                            this.dniMes[k] = this.dniMes[k].StartsWith("x") ? this.dniMes[k].Substring(0, this.dniMes[k].Length > 1 ? 2 : this.dniMes[k].Length) : this.dniMes[k].Substring(0, this.dniMes[k].Length > 0 ? 1 : 0);
                        }
                        else this.dniMes[k] = "-";
                        break;
                    case -2:
                        if(this.iRejim == 1) {
                            this.dniMes[k] = this.dniMes[k].StartsWith("x") ? this.dniMes[k].Substring(0, this.dniMes[k].Length > 1 ? 2 : this.dniMes[k].Length) : this.dniMes[k].Substring(0, this.dniMes[k].Length > 0 ? 1 : 0);
                        }
                        else this.dniMes[k] = "=";
                        break;
                    case -3:
                        if(this.iRejim == 1) {
                            this.dniMes[k] = this.dniMes[k].StartsWith("x") ? this.dniMes[k].Substring(0, this.dniMes[k].Length > 1 ? 2 : this.dniMes[k].Length) : this.dniMes[k].Substring(0, this.dniMes[k].Length > 0 ? 1 : 0);
                        }
                        else this.dniMes[k] = "$";
                        break;
                    // For other values, the simple mode and any kod below -3 return -1 at the
                    // first day, before anything changes. In mode 1 a positive kod replaces what
                    // follows the first *, -, = or $, searched in that order, so "x-3" with kod 8
                    // becomes "x-8", and a code with none of them is unchanged.
                    default:
                        if(this.iRejim != 1) return -1;
                        if(kod < -3) return -1;
                        if(this.dniMes[k].Contains("*")) this.dniMes[k] = this.dniMes[k].Substring(0, this.dniMes[k].IndexOf("*") + 1) + kod.ToString();
                        else if(this.dniMes[k].Contains("-")) this.dniMes[k] = this.dniMes[k].Substring(0, this.dniMes[k].IndexOf("-") + 1) + kod.ToString();
                        else if(this.dniMes[k].Contains("=")) this.dniMes[k] = this.dniMes[k].Substring(0, this.dniMes[k].IndexOf("=") + 1) + kod.ToString();
                        else if(this.dniMes[k].Contains("$")) this.dniMes[k] = this.dniMes[k].Substring(0, this.dniMes[k].IndexOf("$") + 1) + kod.ToString();
                        break;
                }
            }
            this.OcvetiRS();
            return 0;
        }

        /// <summary>
        /// Writes one entry per day, each followed by ;, reduced to a single symbol in the simple
        /// mode, so the result can be passed back to SmeniMesec.
        /// </summary>
        public string MesecDni {
            get {
                string s = "";
                for(int i = 0; i < this.dniMes.Length; i++) {
                    if(this.iRejim != 1) {
                        if(this.dniMes[i].StartsWith("-")) s += "-";
                        else if(this.dniMes[i].StartsWith("=")) s += "=";
                        else if(this.dniMes[i].StartsWith("$")) s += "$";
                        else s += "*";
                    }
                    else {
                        s += this.dniMes[i];
                    }
                    s += ";";
                }
                return s;
            }
        }

        /// <summary>
        /// Mode 1 returns the control's own array, so changes to it alter the codes without a
        /// repaint; the simple mode returns a new array of single symbols.
        /// </summary>
        public string [] MesecDniMasiv {
            get {
                if(this.iRejim == 1) return this.dniMes;
                else {
                    string [] s = new string [this.dniMes.Length];
                    for(int i = 0; i < this.dniMes.Length; i++) {
                        if(this.dniMes[i].StartsWith("-")) s[i] = "-";
                        else if(this.dniMes[i].StartsWith("=")) s[i] = "=";
                        else if(this.dniMes[i].StartsWith("$")) s[i] = "$";
                        else s[i] = "*";
                    }
                    return s;
                }
            }
        }

        /// <summary>
        /// In the simple mode a click cycles the day * to = to - to $ and back to *. It picks the
        /// next step from the label's current color and updates the code, the color and the marker
        /// together.
        /// </summary>
        private void denClick(object sender, EventArgs e) {
            if(this.iRejim == 1) return;
		    try
		    {
                Label lLabel = (Label)sender;
                // The day number comes from the two-digit prefix OcvetiRS writes, so "07(+)" gives
                // index 6.
                int i = int.Parse(lLabel.Text.Substring(0,2));
                if(lLabel.ForeColor == Color.Black) {
                    lLabel.ForeColor = Color.MediumVioletRed;
                    this.dniMes[i-1] = "=";
                    lLabel.Text = lLabel.Text.Substring(0,2)+"(-)";
                }
                else if(lLabel.ForeColor == Color.MediumVioletRed) {
                    lLabel.ForeColor = Color.Red;
                    this.dniMes[i-1] = "-";
                    lLabel.Text = lLabel.Text.Substring(0,2)+"(-)";
                }
                else if(lLabel.ForeColor == Color.Red) {
                    lLabel.ForeColor = Color.Blue;
                    this.dniMes[i-1] = "$";
                    lLabel.Text = lLabel.Text.Substring(0,2)+"(+)";
                }
                else {
                    lLabel.ForeColor = Color.Black;
                    this.dniMes[i-1] = "*";
                    lLabel.Text = lLabel.Text.Substring(0,2)+"(+)";
                }
            }
            catch(Exception)
            {
            }
            // Raised after every click in the simple mode, even when the block above failed and
            // changed nothing.
            OnPromqnaDen(EventArgs.Empty);
        }

        /// <summary>
        /// Maps DayOfWeek to a Monday-first index 0 to 6, which is the row SazdaiDni uses and the
        /// value compared with the cutoff.
        /// </summary>
        private int DenSedmica(DateTime dt) {
            switch(dt.DayOfWeek) {
                case DayOfWeek.Monday: return 0;
                case DayOfWeek.Tuesday: return 1;
                case DayOfWeek.Wednesday: return 2;
                case DayOfWeek.Thursday: return 3;
                case DayOfWeek.Friday: return 4;
                case DayOfWeek.Saturday: return 5;
                case DayOfWeek.Sunday: return 6;
            }
            return -1;
        }

    }
}
