/*
 * Holds one bank-transfer deduction for a payroll ledger: a monthly amount, an accumulated total,
 * and the IBAN, BIC and bank that receive it. The amounts and bank details are loaded from and
 * saved to the ledger's schet_pera row, and the amounts alone to a template's shablon_pera row.
 * The BIC and bank name are stored together in string2 as "BIC;bank" and split again when loaded.
 * When the deduction is saved, the monthly amount is also passed to
 * FrmBezkSumi.OpresniSumaPlatejni. An edit dialog validates the input and then either updates or
 * inserts the row, depending on whether the ledger already holds this deduction.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The attribute's lookup query lists only deductions whose pero_tip is 45, each shown as
    /// "code. name". Its field list must stay identical to poleta and to the indexer's order.
    /// </summary>
    [Serializable]
    [ImeGrupa("Удръжки", new string[] { "Сума::5:15", "Натрупана сума::5:15", "IBAN::1:22", "BIC::1:8", "Банка::1:35" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 45", podGrID=true)]
    public class Tip45 : Pero
    {
        // Monthly contribution and running total, saved in double1 and double2 of both tables.
        private decimal fSuma, fNatrupanaSuma;
        // The parameterless constructor sets only sIBAN, so sBIC and sBanka can be null until data
        // is loaded or edited.
        private string sIBAN, sBIC, sBanka;

        // Loads the ledger by id; the base constructor receives only the deduction id.
        public Tip45(int pero_id, int schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip45(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // Builds an empty deduction of this type with zero amounts and an empty IBAN.
        public Tip45()
        {
            enTipPero = TIP_PERO.t45_UDRIBAN_TYPE;
            fSuma = fNatrupanaSuma = 0;
            sIBAN = "";
        }

        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }

        public decimal natrupanaSuma
        {
            get { return fNatrupanaSuma; }
            set { fNatrupanaSuma = value; }
        }

        public string IBAN
        {
            get { return sIBAN; }
            set { sIBAN = value; }
        }

        public string BIC
        {
            get { return sBIC; }
            set { sBIC = value; }
        }

        public string banka
        {
            get { return sBanka; }
            set { sBanka = value; }
        }

        #region inherited
        //Zaplati.ZPClasses.Pero IPero Members
        public override string danni
        {
	        get 
	        { 
		        // Shows only the accumulated total, prefixed with "н.с." and formatted as currency
		        // in the current culture.
		        return "н.с." + fNatrupanaSuma.ToString("C");
	        }
        }

        // Inserts this deduction's ledger row and returns false after showing the error if any
        // step throws. Without a transaction it opens and closes its own connection; with one, the
        // transaction's connection is left open for the caller.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            // Numbers are formatted straight into the SQL text in the invariant culture; only the
            // two strings travel as parameters.
            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "insert into schet_pera (pero_id, schet_id, double1, double2, string1, string2) values ({0}, {1}, {2}, {3}, @iban, @bic)",
                iPero_id, csSchet.schetID, fSuma, fNatrupanaSuma);
            cmd.Parameters.AddWithValue("@iban", sIBAN ?? "");
            // Packs BIC and bank into one column, e.g. "UNCRBGSF;Some Bank"; the loaders split it
            // back on ';'.
            cmd.Parameters.AddWithValue("@bic", sBIC + ";" + sBanka);
            try
            {
                //validate connection
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                //run statement
                cmd.ExecuteNonQuery();

                // Runs inside the same try and transaction as the insert, so a failure here also
                // makes the method return false.
                FrmBezkSumi.OpresniSumaPlatejni(trans, iPero_id, fSuma);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip45::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)         //if isolated connection
                    cmd.Connection.Close();
            }
            return true;
        }

        // Zeroes this month's payment amount and then, only if that update succeeded, returns the
        // result of the base class's IztriiSchetDB.
        public override bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            // Deleting zeroes the payment amount for that employee, deduction and
            // month instead of removing its row.
            cmd.CommandText = String.Format("UPDATE bezk_sumi SET bs_suma=0 WHERE kad_id={0} AND pero_id={1} AND bs_rab_mesec=@rab_mesec",
                                            csSchet.ownerKad.kadID, iPero_id);
            // The working month is passed as a date parameter with any time part removed, so it
            // can match bs_rab_mesec.
            cmd.Parameters.AddWithValue("@rab_mesec", csSchet.rabMesec.Date);
            try
            {
                //validate connection
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                //run statement
                cmd.ExecuteNonQuery();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip45::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)         //if isolated connection
                    cmd.Connection.Close();
            }

            return base.IztriiSchetDB(trans);
        }

        // Mirrors DobaviDB but updates the existing row for this deduction and ledger, then passes
        // the new monthly amount on in the same way.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "update schet_pera set double1 = {0}, double2 = {1}, string1 = @iban, string2 = @bic where pero_id = {2} and schet_id = {3}",
                fSuma, fNatrupanaSuma, iPero_id, csSchet.schetID);
            cmd.Parameters.AddWithValue("@iban", sIBAN ?? "");
            cmd.Parameters.AddWithValue("@bic", sBIC + ";" + sBanka);
            try
            {
                //validate connection
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                //run statement
                cmd.ExecuteNonQuery();

                FrmBezkSumi.OpresniSumaPlatejni(trans, iPero_id, fSuma);
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip45::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)         //if isolated connection
                    cmd.Connection.Close();
            }
            return true;
        }

        // The base template row is written first, and nothing more is done if that fails. Only the
        // two amounts are stored for a template; IBAN, BIC and bank are not.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "insert into shablon_pera (pero_id, sh_id, double1, double2) values ({0}, {1}, {2}, {3})", iPero_id, sh_id, fSuma, fNatrupanaSuma);
            try
            {
                //validate connection
                if (trans == null)
                    cmd.Connection.Open();

                //run statement
                cmd.ExecuteNonQuery();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip45::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)         //if isolated connection
                    cmd.Connection.Close();
            }
            return true;
        }

        // Moving to the next month adds this month's contribution to the total before inserting.
        // For example, an amount of 50 and a total of 200 are saved as 50 and 250.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            fNatrupanaSuma += fSuma;
            return DobaviDB(trans);
        }

        public override string pokajiDanni()
        {
            // The code is right-aligned in three characters and the name is padded to 32, so the
            // totals line up in a list.
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }
        #endregion

        #region Helper functions
        protected override decimal SmetniSuma()
        {
            // The base calculation is still run, but its result is discarded and the entered
            // monthly amount is returned as is.
            base.SmetniSuma();
            return fSuma;
        }

        protected override void InitDialog()
        {
            //initDialog
            base.InitDialog();
            label1.Text = "Вноска за месеца:";
            label1.Show();
            textBox1.Text = fSuma.ToString("0.00");
            textBox1.Show();
            label2.Text = "Натрупана сума:";
            label2.Show();
            textBox2.Text = fNatrupanaSuma.ToString("0.00");
            textBox2.Show();
            label3.Text = "IBAN:";
            label3.Show();
            textBox3.MaxLength = 22;
            textBox3.Text = sIBAN;
            textBox3.Show();
            label4.Text = "BIC:";
            label4.Show();
            textBox4.MaxLength = 8;
            textBox4.Text = sBIC;
            textBox4.Show();
            label5.Text = "Банка:";
            label5.Show();
            // The bank box reuses label9's position and takes textBox4's size, because the dialog
            // has no sixth label-box pair in that spot.
            textBox5.Location = label9.Location;
            textBox5.Size = textBox4.Size;
            textBox5.MaxLength = 35;
            textBox5.Text = sBanka;
            textBox5.Show();

            // Without a ledger, the button that opens the payment amounts form is not shown.
            if (csSchet == null)
                return;
            
            button2.Show();
            button2.Click += new EventHandler(button2_Click);
        }

        void button2_Click(object sender, EventArgs e)
        {
            // Opens the payment amounts form modally for this deduction with the current monthly
            // amount.
            FrmBezkSumi frm = new FrmBezkSumi(iPero_id, suma);
            frm.ShowDialog();
            frm.WindowState = FormWindowState.Normal;
        }

        // Both amounts must parse as non-negative decimals in the current culture. On failure,
        // DialogResult is set to None, which keeps the dialog open and puts focus on the bad box.
        // No field is changed until both pass.
        protected override void ObrabotiDanni()
        {
            decimal dSuma, dNatrupanaSuma;
            if (!decimal.TryParse(textBox1.Text, out dSuma) || dSuma < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }
            if (!decimal.TryParse(textBox2.Text, out dNatrupanaSuma) || dNatrupanaSuma < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox2.Focus();
                return;
            }

            sIBAN = textBox3.Text;
            // An invalid IBAN only raises a warning, and the value is still kept and saved. An
            // empty IBAN skips the check.
            if (sIBAN != "")
            {
                IBAN iban = new IBAN(sIBAN);
                if (!iban.IsIbanCorrect())
                    MessageBox.Show(form, "Невалиден IBAN!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            sBIC = textBox4.Text;
            sBanka = textBox5.Text;

            fSuma = dSuma;
            fNatrupanaSuma = dNatrupanaSuma;
            
            // Without a ledger the edit stays in memory only.
            if (csSchet == null)
                return;

            // Updates the row if the ledger already contains this deduction and inserts it
            // otherwise. A failed save sets the dialog's result to Cancel.
            if (schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null))
                    form.DialogResult = DialogResult.Cancel;
            }
            else
            {
                if (!DobaviDB(null))
                    form.DialogResult = DialogResult.Cancel;
            }
        }

        // Reads this deduction's ledger row through a private connection. If no row exists, the
        // fields keep their current values.
        protected override void ZarediDanniSchet()
        {
            // Closed sums mark the amount as already calculated, and only then are the stored sum
            // and days taken from double4 and int4.
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlConnection myConnection = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = myConnection;
            cmd.CommandText = string.Format("select double1, double2, string1, string2, double4, int4 from schet_pera " +
                                "where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            try
            {
                myConnection.Open();
                //run query
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fSuma = decimal.Parse(rdr[0].ToString());
                    fNatrupanaSuma = decimal.Parse(rdr[1].ToString());
                    sIBAN = rdr[2].ToString();
                    sBanka = rdr[3].ToString();
                    // Only an exact "BIC;bank" pair is split. A value with no ';' or with more
                    // than one stays whole in sBanka and leaves sBIC unchanged.
                    string[] txts = sBanka.Split(';');
                    if (txts.Length == 2)
                    {
                        sBIC = txts[0];
                        sBanka = txts[1];
                    }
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(4))
                    {
                        fSumaPero = (decimal)rdr[4];
                        iDniPero = (int)rdr[5];
                    }
                }
            }
            catch (Exception er)
            {
                // On any error both amounts are reset to zero, while any strings already read are
                // kept.
                MessageBox.Show(er.Message, "Tip45::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fSuma = fNatrupanaSuma = 0;
            }
            finally
            {
                myConnection.Close();
            }
        }

        // Same as the overload above, but it uses the caller's connection, which must already be
        // open and is not closed here; only the reader is closed.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select double1, double2, string1, string2, double4, int4 from schet_pera " +
                                "where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            SqlDataReader rdr = null;
            try
            {
                //run query
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fSuma = decimal.Parse(rdr[0].ToString());
                    fNatrupanaSuma = decimal.Parse(rdr[1].ToString());
                    sIBAN = rdr[2].ToString();
                    sBanka = rdr[3].ToString();
                    string[] txts = sBanka.Split(';');
                    if (txts.Length == 2)
                    {
                        sBIC = txts[0];
                        sBanka = txts[1];
                    }
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(4))
                    {
                        fSumaPero = (decimal)rdr[4];
                        iDniPero = (int)rdr[5];
                    }
                }
                rdr.Close();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip45::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fSuma = fNatrupanaSuma = 0;
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
        }

        // After the base loads its part, a template id of 0 means there is no template row to
        // read, so the amounts stay as they were.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0)
                return;
            SqlConnection myConnection = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = myConnection;
            cmd.CommandText = string.Format("select double1, double2 from shablon_pera where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            try
            {
                myConnection.Open();
                //run query
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    // Only the two amounts come from a template; bank details stay as they were.
                    fSuma = decimal.Parse(rdr[0].ToString());
                    fNatrupanaSuma = decimal.Parse(rdr[1].ToString());
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip45::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = fNatrupanaSuma = 0;
            }
            finally
            {
                myConnection.Close();
            }
        }

        // Same as the overload above, using the caller's open connection without closing it.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select double1, double2 from shablon_pera where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            SqlDataReader rdr = null;
            try
            {
                //run query
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fSuma = decimal.Parse(rdr[0].ToString());
                    fNatrupanaSuma = decimal.Parse(rdr[1].ToString());
                }
                rdr.Close();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip45::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = fNatrupanaSuma = 0;
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
        }
        #endregion

        #region grid functions
        // Each entry is a column caption followed by layout numbers; for the text columns the last
        // number matches the MaxLength of their dialog boxes (22, 8, 35). The order must match the
        // indexer.
        public override string[] poleta
        {
            get
            {
                string[] bufPoleta = new string[5];
                bufPoleta[0] = "Сума::5:15";
                bufPoleta[1] = "Натрупана сума::5:15";
                bufPoleta[2] = "IBAN::1:22";
                bufPoleta[3] = "BIC::1:8";
                bufPoleta[4] = "Банка::1:35";

                return bufPoleta;
            }
        }

        // The tip argument is ignored. Amounts are rounded to two places with midpoints away from
        // zero, e.g. 12.345 gives 12.35 and -12.345 gives -12.35. An index outside 0 to 4 returns
        // 0.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0: return Math.Round(fSuma, 2, MidpointRounding.AwayFromZero);
                    case 1: return Math.Round(fNatrupanaSuma, 2, MidpointRounding.AwayFromZero);
                    case 2: return sIBAN;
                    case 3: return sBIC;
                    case 4: return sBanka;
                    default: return 0;
                }
            }
        }
        #endregion
    }
}
