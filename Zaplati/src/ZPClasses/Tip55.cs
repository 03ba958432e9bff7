/*
 * Holds one type-55 item, an amount plus two flags, for an account record (csSchet) or for a
 * template, and moves it between the edit dialog, the database and the pay calculation. The flags
 * are packed into the int1 column of schet_pera and shablon_pera (bit 1 is bSmqtaneSuma, bit 2 is
 * bOtRabotodatel), and every load method unpacks them the same way. InitDialog fills the inherited
 * controls, and ObrabotiDanni reads them back and then inserts or updates the account row.
 * SmetniSuma either returns the stored fSuma or works out a percentage of csSchet.oblagaemaSuma.
 * Saving to an account also passes the amount to FrmBezkSumi.OpresniSumaPlatejni, and deleting
 * first zeroes the matching bezk_sumi row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The query lists every pero row with pero_tip 55, labelling each one as its code cast to
    /// three characters, then ". " and the name, with pero_id as the value.
    /// </summary>
    [ImeGrupa("Удръжки", new string[] { "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 55",
        podGrID = true)]
    [Serializable]
    public class Tip55: Pero
    {
        // Stored in double1; typed by the user, or returned by SmetniSuma when bit 1 is off.
        protected decimal fSuma;
        // When set, SmetniSuma derives the amount from the taxable sum instead of returning fSuma.
        protected bool bSmqtaneSuma;
        // When set, the item is neither paid out nor summed (see ObrabotiDanni), and pokajiDanni
        // marks it with '~'.
        protected bool bOtRabotodatel;

        // The base constructor sets up the item by pero_id, then the account record is loaded by
        // its id.
        public Tip55(int pero_id, int schet_id) : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip55(int pero_id, Schetovodna schet) : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // bOtRabotodatel is not set here and keeps the field default of false.
        public Tip55() 
        {
            enTipPero = TIP_PERO.t55_PZ_TYPE;
            fSuma = 0;
            bSmqtaneSuma = false;
        }

        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }

        public bool smqtaneSuma
        {
            get { return bSmqtaneSuma; }
            set { bSmqtaneSuma = value; }
        }

        public bool otRabotodatel
        {
            get { return bOtRabotodatel; }
            set { bOtRabotodatel = value; }
        }

        // "C" formats with the currency symbol and rules of the current culture.
        public override string danni
        {
            get
            {
                 return  fSuma.ToString("C");
            }
        }

        // With no transaction the method opens and closes its own connection; with one it borrows
        // trans.Connection and leaves it open for the caller. Errors are shown in a message box
        // and reported as false, never rethrown.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            // For example, both flags set gives fl = 1 | 2 = 3, and only the second flag gives 2.
            int fl = 0;
            if (bSmqtaneSuma) fl |= 1;
            if (bOtRabotodatel) fl |= 2;

            comm.CommandText = "insert into schet_pera (pero_id, schet_id, double1, int1)" +
                 " values (@pero_id, @schet_id, @double1, @int1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", fSuma);
            comm.Parameters.AddWithValue("@int1", fl);
            try
            {
                // A transaction's connection is normally already open, so it is opened only when
                // closed.
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();

                // This runs inside the same try, so an exception from it is reported in the
                // message box as a failure of DobaviDB.
                FrmBezkSumi.OpresniSumaPlatejni(trans, iPero_id, fSuma);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::DobaviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection created by this method is closed; a caller's transaction stays
                // usable.
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // Zeroes this item's bezk_sumi amount for the owner, item and work month, then lets the
        // base class remove the account row. If the update fails, the base call is skipped and
        // false is returned.
        public override bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;

            comm.CommandText = " UPDATE bezk_sumi SET bs_suma=0 " +
                " WHERE kad_id=@kad_id AND pero_id=@pero_id AND bs_rab_mesec=@bs_rab_mesec ";
            comm.Parameters.AddWithValue("@kad_id", csSchet.ownerKad.kadID);
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            // .Date drops the time-of-day part of the work month before it is compared with
            // bs_rab_mesec.
            comm.Parameters.AddWithValue("@bs_rab_mesec", csSchet.rabMesec.Date);

            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::IztriiDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            // The base result decides the overall result once the bezk_sumi update has succeeded.
            return base.IztriiSchetDB(trans);
        }

        // Same connection rules as DobaviDB. If no row matches pero_id and schet_id, nothing is
        // updated and true is still returned.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            int fl = 0;
            if (bSmqtaneSuma) fl |= 1;
            if (bOtRabotodatel) fl |= 2;

            comm.CommandText = "update schet_pera set double1 = @double1, int1 = @int1" +
                " where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@double1", fSuma);
            comm.Parameters.AddWithValue("@int1", fl);
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();

                FrmBezkSumi.OpresniSumaPlatejni(trans, iPero_id, fSuma);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::ObnoviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // The base class writes its part of the template first; if that fails, no shablon_pera row
        // is inserted.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;

            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, int1)" +
                " values (@pero_id, @sh_id, @double1, @int1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            comm.Parameters.AddWithValue("@double1", fSuma);
            // The same bits as DobaviDB: 1 for the computed amount, 2 for paid by the employer.
            comm.Parameters.AddWithValue("@int1", (bSmqtaneSuma ? 1 : 0) | (bOtRabotodatel ? 2 : 0));
            try
            {
                // Unlike DobaviDB, this opens the connection only when there is no transaction, so
                // with a transaction the caller must have its connection open already.
                if (trans == null)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::DobaviShablonDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // Inserts a new row under the csSchet.schetID in effect at call time, so the target
        // account must already be set.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        // The code is right-aligned in three columns and the name left-aligned in 32, followed by
        // danni. For example, code 5 gives "  5. " and then the padded name; with bOtRabotodatel
        // set it gives "  5.~" instead.
        public override string pokajiDanni()
        {
            if (bOtRabotodatel)
                return String.Format("{0,3}.~{1,-32}{2}", iKodPero, sImePero, danni);
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

		// The base result is discarded; only the branch below decides the value.
		protected override decimal SmetniSuma()
		{
			base.SmetniSuma();
			if (bSmqtaneSuma)
			{
			    // Before 2008 the rate applies to the whole taxable sum. From 2008 fNamalqvaneOblS
			    // is taken off first: 1000 and 200 at a rate of 5 give 800 * 5 / 100 = 40.00.
			    // Rounding is to two places with midpoints away from zero, so 12.345 becomes
			    // 12.35.
			    if (csSchet.rabMesec.Year < 2008)
                    return decimal.Round((csSchet.oblagaemaSuma * Konstanti.percentT55) / 100, 2, MidpointRounding.AwayFromZero);
                else
                    return decimal.Round((csSchet.oblagaemaSuma - csSchet.fNamalqvaneOblS) * Konstanti.percentT55 / 100, 2, MidpointRounding.AwayFromZero);
			}
            // With bit 1 off, the amount entered by the user is used unchanged.
            return fSuma;
		}
		
		// Reuses the generic dialog controls, placing the two check boxes where label2 and label3
		// stand.
		protected override void InitDialog()
        {
            base.InitDialog();

            label1.Text = "Сума за месеца:";
            label1.Show();
            textBox1.Text = fSuma.ToString();
            textBox1.Show();

            checkBox1.Text = "Изчисляване на сума";
            checkBox1.Location = label2.Location;
            checkBox1.Checked = this.bSmqtaneSuma;
            checkBox1.Show();

            checkBox2.Text = "За см. на работодател";
            checkBox2.Location = label3.Location;
            checkBox2.Checked = this.bOtRabotodatel;
            checkBox2.Show();

            // In template editing there is no account, so the bezk_sumi button and the total label
            // stay hidden.
            if (this.csSchet == null) return;

            button2.Show();
            button2.Click += new EventHandler(button2_Click);

            label5.Text = "Нам. на обл. сума (общо):";
            label5.Show();
            // T55ROS is shown with two decimals, as in "150.00".
            label9.Text = csSchet.T55ROS().ToString("0.00");
            label9.Show();
        }

        // Opens FrmBezkSumi modally with this item's id and current amount. WindowState is set
        // only after the dialog has closed.
        void button2_Click(object sender, EventArgs e)
        {
            FrmBezkSumi newForm = new FrmBezkSumi(iPero_id, this.suma);
            newForm.ShowDialog();
            newForm.WindowState = FormWindowState.Normal;
        }

        // Validates the text box and copies the control values into the fields. For an account it
        // also saves at once, insert or update, and it cancels the dialog if the save fails.
        protected override void ObrabotiDanni()
        {
            decimal base_parsed = 0;
            // TryParse uses the current culture; text that does not parse, or a negative value, is
            // rejected.
            if (!decimal.TryParse(textBox1.Text, out base_parsed)
                || base_parsed < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!",
                    this.form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // DialogResult.None keeps the form open so the user can correct the amount.
                this.form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }

            this.fSuma = base_parsed;
            this.bSmqtaneSuma = checkBox1.Checked;
            this.bOtRabotodatel = checkBox2.Checked;

            // Employer-side items are excluded from both payment and summing; otherwise both flags
            // are true.
            bPoluchava = bSumira = !bOtRabotodatel;

            // Without an account, the values stay in memory only, for template handling.
            if (this.csSchet == null) return;
            // An item already held in the account's collection is updated; a new one is inserted.
            if (this.schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null))
                    this.form.DialogResult = DialogResult.Cancel;
            }
            else
            {
                if (!DobaviDB(null))
                    this.form.DialogResult = DialogResult.Cancel;
            }
        }

        // Loads the saved values for the current account over its own connection. If no row is
        // found, or reading fails, fSuma and bSmqtaneSuma are reset while bOtRabotodatel keeps its
        // previous value.
        protected override void ZarediDanniSchet()
        {
            // Marks whether the account's sums are already final; this also decides whether
            // double4 and int4 are read below.
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection connKonf = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = connKonf;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera" +
                " where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                connKonf.Open();
                SqlDataReader dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    // A NULL in double1 becomes an empty string, which makes decimal.Parse throw,
                    // so the catch block resets the values.
                    fSuma = decimal.Parse(dr[0].ToString());
                    int fl = (int)dr[1];
                    bSmqtaneSuma = ((fl & 1) != 0);
                    bOtRabotodatel = ((fl & 2) != 0);

                    bSumira = bPoluchava = !bOtRabotodatel;

                    // The stored final amount and day count are used only for finished accounts
                    // and only when double4 is not NULL.
                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        fSumaPero = (decimal)dr[2];
                        iDniPero = (int)dr[3];
                    }
                    
                }
                else
                {
                    fSuma = 0;
                    bSmqtaneSuma = false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
                bSmqtaneSuma = false;
            }
            finally
            {
                connKonf.Close();
            }
        }

        // Same reading as the overload above, but on a connection the caller owns: it must already
        // be open and it is never closed here. Only the reader is closed, so the connection can
        // run its next command.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera" +
                " where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader dr = null;
            try
            {
                dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    fSuma = decimal.Parse(dr[0].ToString());
                    int fl = (int)dr[1];
                    bSmqtaneSuma = ((fl & 1) != 0);
                    bOtRabotodatel = ((fl & 2) != 0);

                    bSumira = bPoluchava = !bOtRabotodatel;

                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        fSumaPero = (decimal)dr[2];
                        iDniPero = (int)dr[3];
                    }
                }
                else
                {
                    fSuma = 0;
                    bSmqtaneSuma = false;
                }
                // Closing the reader again in finally has no further effect.
                dr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
                bSmqtaneSuma = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }

        // Base data is loaded first; sh_id 0 means there is no template row, so the fields stay as
        // the base left them.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0) return;

            SqlConnection connKonf = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = connKonf;
            // Templates store only double1 and int1; there are no final-amount columns to read.
            comm.CommandText = "select double1, int1 from shablon_pera" +
                " where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                connKonf.Open();
                SqlDataReader dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    fSuma = decimal.Parse(dr[0].ToString());
                    int fl = (int)dr[1];
                    bSmqtaneSuma = ((fl & 1) != 0);
                    bOtRabotodatel = ((fl & 2) != 0);
                }
                else
                {
                    fSuma = 0;
                    bSmqtaneSuma = false;
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
                bSmqtaneSuma = false;
            }
            finally
            {
                connKonf.Close();
            }
        }

        // Same as the overload above, but on the caller's open connection, which stays open; only
        // the reader is closed.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0) return;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1 from shablon_pera" +
                " where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader dr = null;
            try
            {
                dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    fSuma = decimal.Parse(dr[0].ToString());
                    int fl = (int)dr[1];
                    bSmqtaneSuma = ((fl & 1) != 0);
                    bOtRabotodatel = ((fl & 2) != 0);
                }
                else
                {
                    fSuma = 0;
                    bSmqtaneSuma = false;
                }
                dr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip55::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
                bSmqtaneSuma = false;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }

        // Describes the single value column exported for this item.
        public override string[] poleta
        {
            get { return new string[] { "Сума за месеца::5" }; }
        }

		// Index 0 returns sumaPero rounded to two places away from zero; any other index returns a
		// boxed int 0, and tip is not used.
		public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0: return decimal.Round(sumaPero,2,MidpointRounding.AwayFromZero);
                }
                return 0;
            }

        }
    }
}
