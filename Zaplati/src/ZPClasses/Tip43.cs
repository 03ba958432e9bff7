/*
 * Represents a deduction entry of pay type 43 with a single amount, stored in double1 of
 * schet_pera for an account or of shablon_pera for a template. Inserting or updating the account
 * row is followed by FrmBezkSumi.OpresniSumaPlatejni with the same transaction, and deleting first
 * zeroes the matching bezk_sumi amount for the account owner and working month. The indexer splits
 * the full amount into the part that fits in the account's net pay and the remainder, using
 * csSchet's sumaNachisleniq and sumaUdrajki. When an account is present, the dialog also shows a
 * button that opens FrmBezkSumi for this entry. Exceptions inside the try blocks are shown in a
 * message box and become false or a zero amount.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Group registration with three column headers, matching poleta and indexer cases 0 to 2, and
    /// a query that lists the entry definitions of type 43.
    /// </summary>
    [ImeGrupa("Удръжки", new string[] { "Пълна сума::5:15", "Сума за месеца::5:15", "Оставаща сума::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 43",
        podGrID = true)]
    [Serializable()]
    public class Tip43 : Pero
    {
        // The full amount. It is shown, summed and saved as double1, and the indexer splits it
        // against the account's net pay.
        protected decimal fSuma;
        // The account-binding constructors do not set enTipPero here, which matters for the
        // negative-amount check in ObrabotiDanni.
        public Tip43(int pero_id, int schet_id) : base(pero_id) 
        {
            ZarediSchetovodna(schet_id);
        }
        public Tip43(int pero_id, Schetovodna schet) : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }
        public Tip43() : base()
        {
            // Sets the type value that ObrabotiDanni tests before rejecting negative amounts.
            enTipPero = TIP_PERO.t43_AVANSDOM_TYPE;
            fSuma = 0;
        }
        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }
        public override string danni
        {
            get
            {
                return fSuma.ToString("C");
            }
        }
        public override bool DobaviDB(SqlTransaction trans)
        {
            // Inserts the account row, then calls OpresniSumaPlatejni with the same transaction,
            // entry id and amount. Both steps run in one try, so a failure of either returns
            // false. Without a transaction, the insert is already stored by the time the second
            // call runs.
            SqlCommand cmd = new SqlCommand();

            // Nastroiki
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1) values (@pero_id, @schet_id, @double1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", fSuma);
            try
            {
				// The connection is opened only if it is closed, so a transaction's open
				// connection is reused as is.
				if (cmd.Connection.State == ConnectionState.Closed)
					cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                FrmBezkSumi.OpresniSumaPlatejni(trans, this.iPero_id, this.fSuma);
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection created here is closed, while a borrowed one stays open for
                // the transaction owner.
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        // Deletes in two steps. It first sets bs_suma to zero in bezk_sumi for the account owner's
        // kadID, this entry and the working month, then removes the account row through
        // IztriiSchetDB. If the update fails, false is returned and the row is not removed.
        public override bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();

            // Nastroiki
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "UPDATE bezk_sumi SET bs_suma=0 WHERE kad_id=@kad_id AND pero_id=@pero_id AND bs_rab_mesec=@rab_mesec";
            cmd.Parameters.AddWithValue("@kad_id", csSchet.ownerKad.kadID);
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            // The working month is passed with its time part cleared.
            cmd.Parameters.AddWithValue("@rab_mesec", csSchet.rabMesec.Date);
            try
            {
				if (cmd.Connection.State == ConnectionState.Closed)
					cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            // Without a transaction, the connection created here is already closed at this point,
            // and the base removal runs as a separate operation from the update.
            return base.IztriiSchetDB(trans);
        }
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();

            // Nastroiki
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            // Only double1 changes. An unmatched key updates nothing but still counts as success,
            // and OpresniSumaPlatejni then runs with the new amount.
            cmd.CommandText = "update schet_pera set double1 = @double1 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", fSuma);
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
				if (cmd.Connection.State == ConnectionState.Closed)
					cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                FrmBezkSumi.OpresniSumaPlatejni(trans, this.iPero_id, this.fSuma);
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        // Stores the amount for template sh_id after the base call succeeds. Unlike the account
        // writes, OpresniSumaPlatejni is not called here.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // Proverka za nulevo' shablon
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;

            SqlCommand cmd = new SqlCommand();

            // Nastroiki
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "insert into shablon_pera (pero_id, sh_id, double1) values (@pero_id, @sh_id, @double1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", fSuma);
            try
            {
                // A borrowed connection is not opened again, since it belongs to an active
                // transaction and is therefore already open.
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        // Carrying forward copies nothing for this type: no row is written for the new account,
        // and true is returned.
        public override bool KopiraiSlMesec(SqlTransaction trans) { return true; }
        public override string pokajiDanni()
        {
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }
        protected override decimal SmetniSuma()
        {
            // The base is called but its result is discarded. The sum is the full amount, not the
            // split part from indexer case 1.
            base.SmetniSuma();
            return fSuma;
        }
        protected override void InitDialog()
        {
            base.InitDialog();
            label1.Text = "Сума за месеца:"; label1.Show();
            // Shown with default decimal formatting, so the number of decimals follows the stored
            // value rather than a fixed two as in other entry types.
            textBox1.Text = fSuma.ToString(); textBox1.Show();

            // Without an account, the button for FrmBezkSumi stays hidden and no click handler is
            // attached.
            if (null == csSchet)
                return;

            button2.Show();
            button2.Click += new EventHandler(button2_Click);
        }
        protected void button2_Click(object sender, EventArgs e)
        {
            // Opens FrmBezkSumi modally for this entry id and the base's sumaPero. The window
            // state is set only after ShowDialog has returned.
            FrmBezkSumi frmBezkSumi = new FrmBezkSumi(this.iPero_id, this.sumaPero);
            frmBezkSumi.ShowDialog();
            frmBezkSumi.WindowState = FormWindowState.Normal;
        }
        protected override void ObrabotiDanni()
        {
            // Negative amounts are refused only while enTipPero is t43_AVANSDOM_TYPE, so with any
            // other type a negative value is accepted. A rejected value keeps the dialog open with
            // DialogResult None and focuses the text box.
            decimal sum_org;

            // Vkaraem suma
            if (!decimal.TryParse(textBox1.Text, out sum_org) || (enTipPero == TIP_PERO.t43_AVANSDOM_TYPE && sum_org < 0))
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }

            fSuma = sum_org;

            // With an account, SadarjaPero chooses between update and insert, and a failed write
            // cancels the dialog. Without an account, only fSuma changes.
            if (null != csSchet)
            {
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
        }
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            // Columns are read by position: 0 is the amount, and 1 and 2 are double4 and int4, so
            // the indexes are one lower than in the two-amount query of type 42.
            cmd.CommandText = "select double1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    // A NULL amount becomes an empty string, so Parse throws into the catch, which
                    // zeroes fSuma. No row leaves fSuma as it was.
                    fSuma = decimal.Parse(dr[0].ToString());

                    // double4 and int4 are taken only when prikliucheniSumi is set and double4 is
                    // not NULL. int4 is cast directly, so a NULL there throws into the catch.
                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(1))
                    {
                        this.fSumaPero = (decimal)dr[1];
                        this.iDniPero = (int)dr[2];
                    }
                }
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Runs on the caller's open connection, which it does not close. The reader is closed in
        // both paths so the connection is free for the next command.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText = "select double1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    fSuma = decimal.Parse(dr[0].ToString());

                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(1))
                    {
                        this.fSumaPero = (decimal)dr[1];
                        this.iDniPero = (int)dr[2];
                    }
                }
                dr.Close();
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            // For sh_id 0 only the base load runs, and fSuma is left unchanged.
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText = "select double1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                // ExecuteScalar returns null when no row matches, which leaves fSuma unchanged. A
                // NULL column comes back as DBNull, whose empty text makes Parse throw and the
                // catch set fSuma to 0.
                object scalar = cmd.ExecuteScalar();
                if (scalar != null)
                {
                    fSuma = decimal.Parse(scalar.ToString());
                }
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Shared-connection variant: the caller's conn must be open and stays open. ExecuteScalar
        // leaves no reader open afterwards, so there is nothing to clean up.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);

            if (sh_id == 0)
                return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText = "select double1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                object scalar = cmd.ExecuteScalar();
                if (scalar != null)
                {
                    fSuma = decimal.Parse(scalar.ToString());
                }
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip43::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
        }
        public override string[] poleta
        {
            get
            {
                // Three descriptors matching indexer cases 0, 1 and 2 and the attribute's headers.
                string[] l = {
							"Пълна сума::5",
							"Сума за месеца::5",
                            "Оставаща сума::5"
							};
                return l;
            }
        }
        public override object this[int index, TipDanni tip]
        {
            get
            {
                // The tip argument is ignored. Case 0 rounds the full amount to two decimals with
                // midpoints away from zero. Cases 1 and 2 read csSchet, so they need an account.
                // Math.Round without a digit count rounds midpoints to even, so a net of 200.5
                // gives 200 and 201.5 gives 202.
                switch (index)
                {
                    case 0:
                        return Math.Round(fSuma,2, MidpointRounding.AwayFromZero);
                    case 1:
                        // The net pay left is accruals minus deductions. If the full amount
                        // fits in it, the whole amount is returned; otherwise only the net is,
                        // rounded to whole units, e.g. full 300 and net 200 give 200.
                        if ((fSuma - (csSchet.sumaNachisleniq - csSchet.sumaUdrajki)) <= 0)
                        {
                            return Math.Round(fSuma,2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            return Math.Round(csSchet.sumaNachisleniq - csSchet.sumaUdrajki);
                        }
                    case 2:
                        // Same comparison as above: 0 when the full amount fits in the net,
                        // otherwise full minus net rounded to a whole number, e.g. full 300 and
                        // net 200 give 100.
                        if ((fSuma - (csSchet.sumaNachisleniq - csSchet.sumaUdrajki)) <= 0)
                        {
                            // This branch returns a boxed double zero, while the other branches of
                            // cases 0 to 2 return decimals and the default returns an int.
                            return Math.Round(0.0, 2);
                        }
                        else
                        {
                            return Math.Round(fSuma - (csSchet.sumaNachisleniq - csSchet.sumaUdrajki));
                        }
                    default:
                        return 0;
                }
            }
        }
    }
}
