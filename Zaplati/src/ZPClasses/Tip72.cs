/*
 * Tip72 is a Pero whose amount is a percentage, fProcent, of the total that csSchet.SumaSumator
 * returns for the sumator code iKodSumator. The dialog path (InitDialog, then ObrabotiDanni) edits
 * both values. It rejects a sumator that SadarjaUdrajki flags or that contains a Tip72 entry, then
 * writes to schet_pera through DobaviDB or ObnoviDB. Loading reads the values back from schet_pera
 * for a Schetovodna or from shablon_pera for a template. In both tables double1 holds fProcent and
 * int1 holds iKodSumator.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The query lists every pera row with pero_tip 72 as a three-character code and name, paired
    /// with pero_id. The second column spec has two comma-separated parts, which match the code and
    /// text forms the indexer returns for index 1.
    /// </summary>
    [ImeGrupa("Начисления", new string[] { 
        "Процент::8:7",
        "Суматор::1:25,2:3",
        "Сума за месеца::5:15"},"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 72", podGrID = true)]
    [Serializable]
    public class Tip72 : Pero
    {
        #region Tansient

        // Persisted as double1 and applied as a percentage, not as a fraction.
        private decimal fProcent;
        // Persisted as int1. This is the code of the Sumator whose total SmetniSuma takes the
        // percentage of.
        private int iKodSumator;

        #endregion

        #region Constructors

        public Tip72(int pero_id, int schet_id): base(pero_id) {
            ZarediSchetovodna(schet_id);
        }

        public Tip72(int pero_id, Schetovodna schet)
            : base(pero_id) {
            ZarediSchetovodna(schet);
        }

        // Sets the type tag and resets iKodPero. iKodSumator stays at its default 0 until a load
        // or the dialog sets it.
        public Tip72() {
            enTipPero = TIP_PERO.t72_CBKO_TYPE;
            fProcent = 0;
            iKodPero = 0;
        }

        #endregion

        #region Members

        public decimal procent {
            get { return fProcent; }
            set { fProcent = value; }
        }

        public int kodSumator {
            get { return iKodSumator; }
            set { iKodSumator = value; }
        }

        public override string danni {
            // For example, 5 percent with sumator 12 reads "5%,сум.12".
            get { return fProcent + "%,сум." + iKodSumator; }
        }

        // Inserts the current values unchanged, so the next month starts with the same percent and
        // sumator.
        public override bool KopiraiSlMesec(SqlTransaction trans) {
            return DobaviDB(trans);
        }

        public override string pokajiDanni() {
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        #endregion

        #region Predefined

        // The result is not rounded here; the indexer rounds it to cents only when it is
        // displayed. A total of zero or less gives 0. For example, a total of 2000 at 10 percent
        // gives 2000 × 10 ÷ 100 = 200.
        protected override decimal SmetniSuma() {
            base.SmetniSuma();

            // This is the current total of the selected sumator, taken from the attached
            // Schetovodna.
            decimal suma = csSchet.SumaSumator(null, iKodSumator, false);

            if (suma > 0) {
                return (suma * fProcent) / 100;
            }
            return 0;
        }

        protected override void InitDialog() {
            base.InitDialog();

            this.label4.Text = "Процент:";
            this.label4.Visible = true;
            this.textBox4.Text = fProcent.ToString();
            this.textBox4.Visible = true;

            this.label5.Text = "Суматор: ";
            this.label5.Show();

            // The list is cleared before refilling so that repeated calls do not duplicate items.
            this.comboBox1.Items.Clear();
            Sumator.PopalniSpisak(this.comboBox1.Items, Global.rabMesec);
            // Items begin with the code right-aligned in three characters, so code 7 is searched
            // as "  7". When no item matches, FindString returns -1 and the combo box shows no
            // selection, which ObrabotiDanni then rejects.
            this.comboBox1.SelectedIndex = this.comboBox1.FindString(String.Format("{0,3}", iKodSumator));

            this.comboBox1.Visible = true;
        }

        // Checks run in this order: percent, selection, no deductions, and no Tip72 inside the
        // sumator. Each failure sets DialogResult.None, focuses the offending control and leaves
        // the fields unchanged.
        protected override void ObrabotiDanni() {

            decimal procent = 0;

            // Negative percentages are rejected, while zero is accepted and leads to a zero
            // amount.
            if (!decimal.TryParse(this.textBox4.Text, out procent) || procent < 0) {
               MessageBox.Show(this.form, "Въвели сте некоректен процент!", this.form.Text,
                   MessageBoxButtons.OK, MessageBoxIcon.Warning);

               form.DialogResult = DialogResult.None;
               this.textBox4.Focus();
               return;
            }
            if (this.comboBox1.SelectedIndex == -1) {
                MessageBox.Show(this.form, "Не сте избрали суматор!", this.form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                form.DialogResult = DialogResult.None;
                this.comboBox1.Focus();
                return;
            }

            // The code is the first three characters of the selected text. For example, "  7. …"
            // becomes "  7" and then 7. The sumator is loaded for the Schetovodna's month, or for
            // Global.rabMesec when there is none.
            Sumator sum = new Sumator(int.Parse(this.comboBox1.Text.Remove(3).Trim()), true, csSchet == null ? Global.rabMesec : csSchet.rabMesec);

            if (sum.SadarjaUdrajki()) {
                MessageBox.Show(this.form, "Суматорът за тип 72 не може да съдържа удръжки!", form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                form.DialogResult = DialogResult.None;
                this.comboBox1.Focus();
                return;
            }

            // A sumator containing a Tip72 entry is refused, because its total would itself depend
            // on a percentage of a sumator.
            if (sum.SadarjaTipPero(TIP_PERO.t72_CBKO_TYPE)) {
                MessageBox.Show(this.form, "Суматорът за тип 72 не може да съдържа перо от същия тип!", form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);

                form.DialogResult = DialogResult.None;
                this.comboBox1.Focus();
                return;
            }

            fProcent = procent;
            // The code is parsed again from the same text, so it matches the sumator checked
            // above.
            iKodSumator = int.Parse(this.comboBox1.Text.Remove(3).Trim());
			
			// With no Schetovodna, the edited values are kept only in memory.
			if (csSchet == null)
                return;

            // SadarjaPero decides between an update and an insert. A failed write sets
            // DialogResult.Cancel.
            if (schetovodna.pera.SadarjaPero(this)) {
                if (!this.ObnoviDB(null)) {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else {
                if (!this.DobaviDB(null)) {
                    form.DialogResult = DialogResult.Cancel;
                }
            }
        }

        // Reads four columns in the order double1, int1, double4, int4, so indexes 0 to 3 follow
        // that order. The stored sum and day count are used only when prikliucheniSumi is set and
        // double4 is not NULL.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader(); // select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id

                if (reader.Read()) {
                    
                    // Unboxing needs an int. A NULL int1 throws here, and the catch block then
                    // resets both fields.
                    this.iKodSumator = (int)reader[1];
                    this.fProcent = decimal.Parse(reader[0].ToString());
                    
                    // double4 - sumaPer, int4 - dniPer
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(2)) {
                        fSumaPero = (decimal) reader[2];
                        iDniPero = (int) reader[3];
                    }
                }
            }
            catch (Exception exc) {
                // After an error, the sumator code and percent are reset to 0.
                MessageBox.Show(exc.Message, "Tip72::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.iKodSumator = 0;
                this.fProcent = 0;
            }
            finally {
                conn.Close();
            }
        }

        // Uses the caller's open connection and closes only the reader, so the connection stays
        // available for the next entry.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            SqlDataReader reader = null;
            try {
                reader = cmd.ExecuteReader(); // select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id

                if (reader.Read()) {

                    this.iKodSumator = (int)reader[1];
                    this.fProcent = decimal.Parse(reader[0].ToString());

                    // double4 - sumaPer, int4 - dniPer
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(2)) {
                        fSumaPero = (decimal)reader[2];
                        iDniPero = (int)reader[3];
                    }
                }
                reader.Close();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip72::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.iKodSumator = 0;
                this.fProcent = 0;
            }
            finally {
                if (reader != null) reader.Close();
            }
        }

        // The base loader runs first. An sh_id of 0 skips the template read and keeps the current
        // values.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);

            try {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader(); // select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id

                if (reader.Read()) {
                    this.iKodSumator = (int)reader[1];
                    this.fProcent = decimal.Parse(reader[0].ToString());
                }
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip72::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.iKodSumator = 0;
                this.fProcent = 0;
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
            cmd.CommandText = "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);

            SqlDataReader reader = null;
            try {
                reader = cmd.ExecuteReader(); // select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id

                if (reader.Read()) {
                    this.iKodSumator = (int)reader[1];
                    this.fProcent = decimal.Parse(reader[0].ToString());
                }
                reader.Close();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip72::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                this.iKodSumator = 0;
                this.fProcent = 0;
            }
            finally {
                if (reader != null) reader.Close();
            }
        }

        // With a transaction, the command runs on trans.Connection and leaves it open. Without
        // one, a private connection is opened and closed within the call.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            cmd.CommandText =
                "insert into schet_pera (pero_id, schet_id, double1, int1) values (@pero_id, @schet_id, @double1, @int1)";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", this.fProcent); // procent
            cmd.Parameters.AddWithValue("@int1", this.iKodSumator); // kod_suma

            try {
                // The connection is opened only when it is closed, so a transaction's connection
                // is used as it is.
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip72::DobaviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (trans == null) // NE ZATVARAME VRAZKATA AKO IM PRATIM TRANSAKCIIATA!
                    cmd.Connection.Close();
            }
            return true;
        }

        // Deleting needs nothing specific to Tip72, so the work goes to the shared IztriiSchetDB.
        public override bool IztriiDB(SqlTransaction trans) {
            return base.IztriiSchetDB(trans);
        }

        // Updates the row matching pero_id and schet_id. The method returns true even when no row
        // matched, because the affected count is not checked.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            cmd.CommandText = 
                "update schet_pera set double1 = @double1, int1 = @int1 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", this.fProcent);
            cmd.Parameters.AddWithValue("@int1", this.iKodSumator);
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip72::ObnoviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (trans == null) // NE ZATVARAME VRAZKATA AKO IM PRATIM TRANSAKCIIATA!
                    cmd.Connection.Close();
            }
            return true;
        }

        // The base template row is written first. If that fails, nothing goes into shablon_pera.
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
                "insert into shablon_pera (pero_id, sh_id, double1, int1) values (@pero_id, @sh_id, @double1, @int1)";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", this.fProcent); // procent
            cmd.Parameters.AddWithValue("@int1", this.iKodSumator); // kod_suma

            try {
                // Opens only when there is no transaction, so it relies on trans.Connection
                // already being open.
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception exc) {
                MessageBox.Show(exc.Message, "Tip72::DobaviShablonDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally {
                if (trans == null) // NE ZATVARAME VRAZKATA AKO IM PRATIM TRANSAKCIIATA!
                    cmd.Connection.Close();
            }
            return true;
        }

        // Two Tip72 entries are equal when both the percent and the sumator code match.
        public override bool EqualsPoTip(Pero p) {
            if (!base.EqualsPoTip(p)) return false;
            if (this.fProcent == ((Tip72)p).procent && this.iKodSumator == ((Tip72)p).kodSumator) {
                return true;
            }
            return false;
        }

        // These are the column specs in indexer order: percent, sumator and monthly sum.
        public override string[] poleta
        {
            get
            {
                return new string[] { "Процент::8:6",
                  "Суматор::1:25,2:3",
                  "Сума за месеца::5:15"};
            }
        }

        // Index 0 returns fProcent unrounded, and index 2 returns sumaPero rounded to cents with
        // halves away from zero. For index 1, код gives the numeric code and текст gives the name
        // of a Sumator built for csSchet.rabMesec. Any other tip value breaks out and returns 0.
        public override Object this[int index, TipDanni tip]
        {
            get
            {
                switch (index) {
                    case 0: return fProcent;
                    case 1:
                        if (tip == TipDanni.код) {
                            return this.iKodSumator;
                        }
                        else if (tip == TipDanni.текст) {
                            // Building the Sumator needs csSchet, because the name is resolved for
                            // that Schetovodna's month.
                            return new Sumator(this.iKodSumator, true, csSchet.rabMesec).ime;
                        }
                        break;
                    case 2: return Math.Round(this.sumaPero, 2, MidpointRounding.AwayFromZero);
                }
                return 0;
            }
        }
        #endregion
    }
}
