/*
 * Tip36 is a Pero whose amount comes from two decimals, fChasove and fStavka, and a calculation
 * mode from the private TipSuma enum. Values pass between the dialog (InitDialog fills the
 * controls, ObrabotiDanni checks and stores them), schet_pera rows of a Schetovodna
 * (ZarediDanniSchet reads, DobaviDB inserts, ObnoviDB updates) and shablon_pera rows of a template
 * (ZarediDanniShablon, DobaviShablonDB). Both tables use the same columns: double1 for fChasove,
 * double2 for fStavka and int1 for the TipSuma ordinal. SmetniSuma turns the loaded values into
 * the amount and reads csSchet for the divisors of the last three modes.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The query lists every pera row with pero_tip 36 as a label of code and name, paired with its
    /// pero_id; the cast to nchar(3) gives the code a fixed width of three characters. Each column
    /// spec here is the matching poleta entry with one more ':'-separated part.
    /// </summary>
    [ImeGrupa("Начисления", new string[] { 
        "Часове::4:6",
        "Ставка::5:15",
        "Сума за месеца::5:15"}, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 36", podGrID = true)]
    [Serializable]
    public class Tip36 : Pero
    {
        #region Transient

        // Persisted as double1. SmetniSuma also rounds it into iDniPero, and it is the multiplier
        // in every mode except Готова_сума.
        private decimal fChasove;
        // Persisted as double2. It is the rate, the fixed amount, or the dividend, depending on
        // enTipSuma.
        private decimal fStavka;
        // Persisted as the int1 ordinal. A NULL int1 is read back as Часова_Ставка.
        private TipSuma enTipSuma;

        // The member order sets the ordinals written to int1, so reordering or inserting members
        // changes how rows already stored are read. InitDialog lists the members in the combo box
        // in this same order.
        private enum TipSuma {Часова_Ставка, Готова_сума, Осн_заплата, Осн_запл_норма, Осн_запл_срм_коеф};

        #endregion

        #region Constructors

        // Binds the entry to pero_id and to a Schetovodna given by its id. ZarediSchetovodna does
        // the loading.
        public Tip36(int pero_id, int schet_id): base(pero_id) {
            ZarediSchetovodna(schet_id);
        }

        public Tip36(int pero_id, Schetovodna schet):base(pero_id) {
            ZarediSchetovodna(schet);
        }

        // No Schetovodna is attached here. InitDialog and ObrabotiDanni check csSchet for null and
        // then skip their workday display and database steps.
        public Tip36() {
            enTipPero = TIP_PERO.t36_ZARCHAS_TYPE;
            fChasove = 0;
            fStavka = 0;
            enTipSuma = TipSuma.Часова_Ставка;
        }

        #endregion

        #region Members

        public decimal chasove {
            get { return fChasove; }
            set { fChasove = value; }
        }

        public decimal stavka {
            get { return fStavka; }
            set { fStavka = value; }
        }

        // Shows fChasove followed by a suffix. For example, 8 hours gives "8ч.".
        public override string danni {
            get { return fChasove + "ч."; }
        }

        public override string pokajiDanni() {
            // The code is right-aligned in 3 characters and the name is left-aligned in 32, so
            // columns line up in a list. For example, code 5 becomes "  5. " followed by the
            // padded name and danni.
            return String.Format("{0,3}. {1,-32}{2}", this.iKodPero, this.sImePero, this.danni);
        }

        // Clears fChasove on this object before inserting, so the copied row keeps fStavka and
        // enTipSuma but starts at zero. Because SmetniSuma multiplies by fChasove or requires it
        // to be above zero, the copy yields 0 until new values are entered.
        public override bool KopiraiSlMesec(SqlTransaction trans) { 
            this.fChasove = 0;
            return DobaviDB(trans);
        }

        #endregion

        #region Predefined

        // base.SmetniSuma runs first, and then iDniPero is overwritten with fChasove rounded to a
        // whole number. Math.Round on a decimal rounds to even by default, so 7.5 becomes 8 and
        // 8.5 also becomes 8.
        protected override decimal SmetniSuma() {
            base.SmetniSuma();
            iDniPero = (int)Math.Round(fChasove, 0); 
            
            switch (enTipSuma) {
                // Часова ставка
                case TipSuma.Часова_Ставка:
                    // The product is rounded to cents with halves away from zero. For example,
                    // 10.5 × 12.345 = 129.6225, which gives 129.62.
                    return Math.Round(fChasove * fStavka, 2, MidpointRounding.AwayFromZero);
                // Готова сума
                case TipSuma.Готова_сума:
                    // fStavka is taken as a fixed amount, but only when fChasove is positive. Zero
                    // hours give 0 whatever the amount.
                    if (fChasove > 0) return Math.Round(fStavka, 2, MidpointRounding.AwayFromZero);
                    return 0;
                // Основна заплата
                case TipSuma.Осн_заплата:
                    // The formula is fStavka ÷ grafik.rabDni ÷ prodRabDen × fChasove. For example,
                    // 1200 ÷ 20 ÷ 8 × 16 = 120.00. A zero in either divisor throws
                    // DivideByZeroException from decimal division.
                    return Math.Round((fStavka / csSchet.grafik.rabDni / (decimal)csSchet.ownerKad[csSchet.otData].prodRabDen * fChasove), 2, MidpointRounding.AwayFromZero);
                // Основна гарантирана заплата по норма
                case TipSuma.Осн_запл_норма:
                    // This is the same formula as Осн_заплата, except that the first divisor is
                    // the day count FrmKalendar.GetRabDniMesec returns for csSchet.rabMesec, not
                    // the schedule's rabDni.
                    return Math.Round((fStavka / FrmKalendar.GetRabDniMesec(csSchet.rabMesec) / (decimal) csSchet.ownerKad[csSchet.otData].prodRabDen * fChasove), 2, MidpointRounding.AwayFromZero);
				// Основна гарантирана заплата по среден месечен коефициент
                case TipSuma.Осн_запл_срм_коеф:
                    // This is the same formula again, with srMesKoef5 from promBazi as the first
                    // divisor.
                    return Math.Round((fStavka / csSchet.schetovodni.promBazi.srMesKoef5 / (decimal)csSchet.ownerKad[csSchet.otData].prodRabDen * fChasove), 2, MidpointRounding.AwayFromZero);
                // This is reached when int1 held an integer outside the five ordinals, because the
                // cast on load accepts any int.
                default:
                    return 0;
            }
        }

        // Reuses the base dialog's generic controls. textBox2 holds fChasove, comboBox1 holds the
        // mode, and textBox3 holds fStavka.
        protected override void InitDialog() {
            base.InitDialog();

            this.label2.Text = "Заработени часове за месеца:";
            this.label2.Visible = true;
            this.textBox2.Text = fChasove.ToString();
            this.textBox2.Visible = true;

            // The items are boxed TipSuma values, so SelectedItem can be set to enTipSuma
            // directly. ObrabotiDanni casts SelectedItem straight back.
            foreach (TipSuma ts in Enum.GetValues(typeof(TipSuma))) {
                comboBox1.Items.Add(ts);
            }
            this.comboBox1.SelectedItem = this.enTipSuma;
            this.comboBox1.Width = 150;
            // The combo box is placed at label3's position and takes that label's slot.
            this.comboBox1.Location = label3.Location;
            this.comboBox1.Visible = true;

            this.textBox3.Text = fStavka.ToString();
            this.textBox3.Visible = true;

            // Without a Schetovodna there is no schedule to show, so the workday labels stay
            // hidden.
            if (csSchet == null)
                return;

            this.label5.Text = "Работни дни за месеца:";
            this.label5.Visible = true;
            // The day count shown comes from csSchet.ownerKad.grafik, while the Осн_заплата
            // formula divides by csSchet.grafik.rabDni.
            this.label9.Text = csSchet.ownerKad.grafik.rabDni.ToString();
            this.label9.Visible = true;
        }

        // Both boxes are checked before any field is assigned, so a rejected entry leaves the
        // object unchanged. Setting DialogResult.None keeps the form open and moves focus to the
        // bad box.
        protected override void ObrabotiDanni() {
            decimal chasove = 0, stavka = 0;

            // Parses with the current culture. Negative values are rejected, but zero is accepted.
            if (!decimal.TryParse(textBox2.Text, out chasove) || chasove < 0) {
                MessageBox.Show(this.form, "Въвели сте некоректен брой часове!", this.form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                form.DialogResult = DialogResult.None;
                this.textBox2.Focus();
                return;
            }

            if (!decimal.TryParse(textBox3.Text, out stavka) || stavka < 0) {
                MessageBox.Show(this.form, "Въвели сте некоректна сума за ставка!", this.form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                form.DialogResult = DialogResult.None;
                this.textBox3.Focus();
                return;
            }
            // The fields change only after both numbers have passed the checks.
            enTipSuma = (TipSuma) comboBox1.SelectedItem;
            fChasove = chasove;
            fStavka = stavka;
            // With no Schetovodna the values stay in memory only, for example while a template is
            // being edited.
            if (csSchet == null)
                return;

            // SadarjaPero decides between an update and an insert. A failed write sets
            // DialogResult.Cancel, so the caller can tell that the database was not changed.
            if (schetovodna.pera.SadarjaPero(this)) {
                if (!this.ObnoviDB(null)) {
                    this.form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else {
                if (!this.DobaviDB(null)) {
                    this.form.DialogResult = DialogResult.Cancel;
                }
            }
        }

        // Opens its own connection. bSmetnataSuma mirrors prikliucheniSumi. When that flag is set
        // and double4 is not NULL, the stored sum and day count replace fSumaPero and iDniPero.
        // Otherwise those two fields keep whatever they held.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();

                if (reader.Read()) {
                    
                    // The values go through ToString and decimal.Parse. A NULL in double1 or
                    // double2 makes the parse throw, and execution continues in the catch block.
                    fChasove = decimal.Parse(reader[0].ToString());
                    fStavka = decimal.Parse(reader[1].ToString());
                    enTipSuma = reader.IsDBNull(2) ? TipSuma.Часова_Ставка : (TipSuma)reader[2];
                    // double4 - sumaPer, int4 - dniPer
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(3)) {
                        fSumaPero = (decimal)reader[3];
                        iDniPero = (int)reader[4];
                    }
                }
            }
            catch (Exception exc) {
                // After an error, both numbers are reset to 0, but enTipSuma keeps its previous
                // value.
                MessageBox.Show(exc.Message, "Tip36::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = fStavka = (decimal)0;
            }
            finally {
                conn.Close();
            }
        }

        // Uses the caller's connection, which ExecuteReader needs to be open. This method closes
        // only its reader, so several entries can be loaded over one connection.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
                       
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            SqlDataReader reader = null;
            try {
                reader = cmd.ExecuteReader();

                if (reader.Read()) {                    
                    fChasove = decimal.Parse(reader[0].ToString());
                    fStavka = decimal.Parse(reader[1].ToString());
                    enTipSuma = reader.IsDBNull(2) ? TipSuma.Часова_Ставка : (TipSuma)reader[2];
                    // double4 - sumaPer, int4 - dniPer
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(3)) {
                        fSumaPero = (decimal)reader[3];
                        iDniPero = (int)reader[4];
                    }
                }
                reader.Close();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip36::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = fStavka = (decimal)0;
            }
            finally {
                if (reader != null) reader.Close();
            }
        }

        // The base loader runs first. An sh_id of 0 means there is no template row to read, so the
        // fields keep their current values.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);

            try {
                conn.Open();
                // Only the three edited values are read. Template rows carry no stored sum or day
                // count.
                SqlDataReader reader = cmd.ExecuteReader(); // select double1, double2, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id

                if (reader.Read()) {
                    fChasove = decimal.Parse(reader[0].ToString());
                    fStavka = decimal.Parse(reader[1].ToString());
                    enTipSuma = reader.IsDBNull(2) ? TipSuma.Часова_Ставка : (TipSuma)reader[2];
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip36::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = fStavka = (decimal)0;
            }
            finally {
                conn.Close();
            }
         }

        // This is the shared-connection form of the template loader. The connection stays open for
        // the caller.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;

            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);

            SqlDataReader reader = null;
            try {
                reader = cmd.ExecuteReader(); // select double1, double2, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id

                if (reader.Read()) {
                    fChasove = decimal.Parse(reader[0].ToString());
                    fStavka = decimal.Parse(reader[1].ToString());
                    enTipSuma = reader.IsDBNull(2) ? TipSuma.Часова_Ставка : (TipSuma)reader[2];
                }
                reader.Close();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip36::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = fStavka = (decimal)0;
            }
            finally {
                if (reader != null) reader.Close();
            }
        }

        // With a transaction, the command joins it on trans.Connection and that connection is
        // never closed here. Without one, a new connection is created, opened and closed within
        // the call.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            cmd.CommandText =
                "insert into schet_pera (pero_id, schet_id, double1, double2, int1) values (@pero_id, @schet_id, @double1, @double2, @int1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", fChasove);
            cmd.Parameters.AddWithValue("@double2", fStavka);
            // The enum is stored as its ordinal. This matches the cast used when reading int1
            // back.
            cmd.Parameters.AddWithValue("@int1", (int)enTipSuma);

            try {
                // The connection is opened only when it is closed, so a transaction's already-open
                // connection is used as is.
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip36::DobaviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (trans == null) // NE ZATVARAME VRAZKATA AKO IM PRATIM TRANSAKCIIATA!
                    cmd.Connection.Close();
            }
            return true;
        }

        // Deleting needs nothing specific to Tip36, so the work goes to the shared IztriiSchetDB.
        public override bool IztriiDB(SqlTransaction trans) {
            return base.IztriiSchetDB(trans); 
        }

        // Updates the row matching pero_id and schet_id. If no row matches, zero rows change and
        // the method still returns true, because ExecuteNonQuery's count is not checked.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            cmd.CommandText =
                "update schet_pera set double1 = @double1, double2 = @double2, int1 = @int1 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", fChasove);
            cmd.Parameters.AddWithValue("@double2", fStavka);
            cmd.Parameters.AddWithValue("@int1", (int)enTipSuma);
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip36::ObnoviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (trans == null) // NE ZATVARAME VRAZKATA AKO IM PRATIM TRANSAKCIIATA!
                    cmd.Connection.Close();
            }
            return true;
        }

        // The base row is inserted first. If that fails, the method returns false before anything
        // is added to shablon_pera.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans)) {
                return false;
            }

            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            cmd.CommandText =
                "insert into shablon_pera (pero_id, sh_id, double1, double2, int1) values (@pero_id, @sh_id, @double1, @double2, @int1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", fChasove);
            cmd.Parameters.AddWithValue("@double2", fStavka);
            cmd.Parameters.AddWithValue("@int1", (int)enTipSuma);

            try {
                // Unlike DobaviDB, this opens the connection only when there is no transaction, so
                // it relies on trans.Connection already being open.
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip36::DobaviShablonDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (trans == null) // NE ZATVARAME VRAZKATA AKO IM PRATIM TRANSAKCIIATA!
                    cmd.Connection.Close();
            }
            return true;
        }

        // Compares fStavka and fChasove only. Two entries that differ only in enTipSuma count as
        // equal.
        public override bool EqualsPoTip(Pero p) {
            if (!base.EqualsPoTip(p)) return false;
            if (this.fStavka == ((Tip36)p).stavka && this.fChasove == ((Tip36)p).chasove) {
                return true;
            }
            return false;
        }

        // These are the column specs for grid output, indexed in the same order as this[index,
        // tip].
        public override string[] poleta
        {
            get
            {
                return new string[] { 
                    "Часове::4", 
                    "Ставка::5",
                    "Сума за месеца::5"
                };
            }
        }

        // tip is ignored here. Index 0 returns fChasove unrounded, indexes 1 and 2 are rounded to
        // cents with halves away from zero, and any other index returns a boxed int 0.
        public override Object this[int index, TipDanni tip]
        {
            get
            {
                switch (index) {
                    case 0: return fChasove;
                    case 1: return Math.Round(fStavka, 2, MidpointRounding.AwayFromZero);
                    case 2: return Math.Round(this.sumaPero, 2, MidpointRounding.AwayFromZero);
                    default: return 0;
                }
            }
        }
        #endregion        
    }
}
