/*
 * Represents a deduction entry of pay type 42 that carries two amounts, one for the current month
 * and one for the next. It moves them between an edit dialog, the schet_pera row of an account and
 * the shablon_pera row of a template. InitDialog fills two text boxes. ObrabotiDanni validates
 * them and then either updates or inserts the account row, depending on whether the account's
 * entry list already holds this entry. Loading reads double1 and double2 back into the two fields,
 * plus double4 and int4 when csSchet.prikliucheniSumi is set. Exceptions raised inside the try
 * blocks are shown in a message box and become a false result or zeroed amounts rather than being
 * rethrown.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the type in a list group with two column headers and a query that lists every
    /// entry definition of type 42 as code, dot and name, with its id. The cast to nchar(3) gives
    /// the code a fixed width of three characters.
    /// </summary>
    [ImeGrupa("Удръжки", new string[] { "Сума тек. месец::5:15", "Сума минал месец::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 42",
        podGrID=true)]
    [Serializable()]
    public class Tip42 : Pero
    {
        // Amount for the current month. It is stored in column double1 and is the value shown,
        // summed and returned at indexer position 0.
        private decimal fSumaTekMesec;
        // Amount for the next month. It is stored in double2 and only becomes current when
        // KopiraiSlMesec copies it over.
        private decimal fSumaSledvast;
        // Unlike the parameterless constructor, the two account-binding constructors do not set
        // enTipPero or zero the amounts here.
        public Tip42(int pero_id, int schet_id) : base(pero_id) 
        {
            ZarediSchetovodna(schet_id);
        }
        public Tip42(int pero_id, Schetovodna schet) : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }
        // The parameterless constructor is the only one here that sets the entry type, and it
        // starts both amounts at zero.
        public Tip42() : base()
        {
            enTipPero = TIP_PERO.t42_AVANS_TYPE;
            fSumaTekMesec = fSumaSledvast = 0;
        }
        public decimal sumaTekMesec
        {
            get { return fSumaTekMesec; }
            set { fSumaTekMesec = value; }
        }
        public decimal sumaSledvast
        {
            get { return fSumaSledvast; }
            set { fSumaSledvast = value; }
        }
        public override string danni
        {
            get
            {
                // A trailing plus marks a pending next-month amount. For example, current 150 and
                // next 40 show 150 in the culture's currency format followed by '+', while a next
                // amount of zero shows no marker.
                if (fSumaSledvast > 0)
                {
                    return fSumaTekMesec.ToString("C") + "+";
                }
                return fSumaTekMesec.ToString("C");
            }
        }
        public override bool DobaviDB(SqlTransaction trans)
        {
            // Inserts one schet_pera row for this entry and account. Without a transaction the
            // command gets its own connection, which is opened here and closed in finally. With a
            // transaction it borrows the transaction's connection and leaves it open for the
            // caller to commit or roll back.
            SqlCommand cmd = new SqlCommand();

            // Nastroiki
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1, double2) values (@pero_id, @schet_id, @double1, @double2)";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", this.sumaTekMesec);
            cmd.Parameters.AddWithValue("@double2", this.sumaSledvast);
            try
            {
				// The connection is opened only when it is closed, so a borrowed connection that
				// is already open is used as is.
				if (cmd.Connection.State == ConnectionState.Closed)
					cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception sqlex)
            {
                // Any exception from opening or executing is shown here and reported as false,
                // leaving the caller to decide about its transaction.
                MessageBox.Show(sqlex.Message, "Tip42::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        // Deletion has no extra data to clear for this type, so it is left entirely to the base
        // removal of the account row.
        public override bool IztriiDB(SqlTransaction trans) { return this.IztriiSchetDB(trans); }
        public override bool ObnoviDB(SqlTransaction trans)
        {
            // Rewrites both amounts on the row keyed by pero_id and schet_id. If no row matches,
            // nothing changes and the method still returns true, because the affected-row count is
            // not checked.
            SqlCommand cmd = new SqlCommand();

            // Nastroiki
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "update schet_pera set double1 = @double1, double2 = @double2 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", this.sumaTekMesec);
            cmd.Parameters.AddWithValue("@double2", this.sumaSledvast);
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
				if (cmd.Connection.State == ConnectionState.Closed)
					cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip42::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        // Writes both amounts into shablon_pera for template sh_id, but only after the base call
        // succeeds. A false result from the base skips the insert and is passed on.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // Proverka za nulevo' shablon
            if (!base.DobaviShablonDB(sh_id,trans))
                return false;

            SqlCommand cmd = new SqlCommand();

            // Nastroiki
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, double2) values (@pero_id, @sh_id, @double1, @double2)";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", this.sumaTekMesec);
            cmd.Parameters.AddWithValue("@double2", this.sumaSledvast);
            try
            {
                // There is no state check here, unlike DobaviDB. A borrowed connection belongs to
                // a transaction and is therefore already open, and a connection created here
                // starts closed.
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip42::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            // Carries the entry forward: the next-month amount becomes current and DobaviDB
            // inserts a new row for whatever account csSchet refers to at call time. For example,
            // current 100 and next 40 insert double1 = 40 and double2 = 40, because the next
            // amount is not cleared.
            sumaTekMesec = sumaSledvast;
            return DobaviDB(trans);
        }
        public override string pokajiDanni()
        {
            // Formats the code right-aligned in three characters and the name left-aligned in 32,
            // followed by the danni text. For example, code 7 gives "  7. " followed by the padded
            // name.
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }
        protected override decimal SmetniSuma()
        {
            // The base is still called but its result is discarded, so the entry's sum is always
            // the current-month amount.
            base.SmetniSuma();
            return fSumaTekMesec;
        }
        protected override void InitDialog()
        {
            base.InitDialog();
            label1.Text = "Сума текущ месец:"; label1.Show();
            // Both amounts are shown with two decimals in the current culture, which is the same
            // culture TryParse reads them back with in ObrabotiDanni.
            textBox1.Text = fSumaTekMesec.ToString("0.00"); textBox1.Show();
            label2.Text = "Сума следващ месец:"; label2.Show();
            textBox2.Text = fSumaSledvast.ToString("0.00"); textBox2.Show();
        }
        protected override void ObrabotiDanni()
        {
            // Both boxes are validated before either field is assigned, so a bad second value
            // leaves the stored amounts untouched. Unparsable or negative text shows a warning,
            // sets DialogResult to None so the dialog stays open, and focuses the offending box.
            // Zero is accepted.
            decimal sum_org;
            decimal sum_sled;

            // Vkaraem suma net tekusht mesec
            if (!decimal.TryParse(textBox1.Text, out sum_org) || sum_org < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума за текущ месец!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }

            // Vkaraem suma net sledvasht mesec
            if (!decimal.TryParse(textBox2.Text, out sum_sled) || sum_sled < 0)
            {
                MessageBox.Show(form,"Въвели сте некоректна сума за следващ месец!",form.Text,MessageBoxButtons.OK,MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox2.Focus();
                return;
            }

            fSumaTekMesec = sum_org;
            fSumaSledvast = sum_sled;

            // Without an account only the in-memory fields change and nothing is written. With an
            // account, SadarjaPero decides between updating the existing row and inserting a new
            // one, and a failed write sets DialogResult to Cancel.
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
            // bSmetnataSuma mirrors the account's prikliucheniSumi flag, and the stored double4
            // and int4 values are taken over only when that flag is set.
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            // Columns are read by position: 0 and 1 are the two amounts, and 2 and 3 are double4
            // and int4.
            cmd.CommandText = "select double1, double2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // With no matching row, both fields keep the values they already had.
                if (dr.Read())
                {
                    // Values go through ToString and decimal.Parse. A NULL column therefore gives
                    // an empty string, Parse throws, and the catch zeroes both amounts.
                    fSumaTekMesec = decimal.Parse(dr[0].ToString());
                    fSumaSledvast = decimal.Parse(dr[1].ToString());

                    // Only double4 is tested for NULL. int4 is cast straight to int, so a NULL or
                    // a value of another type there throws into the catch.
                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        this.fSumaPero = (decimal)dr[2];
                        this.iDniPero = (int)dr[3];
                    }
                }
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip42::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaTekMesec = fSumaSledvast = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Same load on a connection that the caller supplies and keeps. It must already be open
        // and is not closed here. The reader is closed in both paths so the connection can run the
        // next command, since a SqlConnection allows one open reader at a time unless MARS is
        // enabled.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText = "select double1, double2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader dr = null;
            try
            { 
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    fSumaTekMesec = decimal.Parse(dr[0].ToString());
                    fSumaSledvast = decimal.Parse(dr[1].ToString());

                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        this.fSumaPero = (decimal)dr[2];
                        this.iDniPero = (int)dr[3];
                    }
                }
                dr.Close();
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip42::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaTekMesec = fSumaSledvast = 0;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            // The base load runs even for sh_id 0. In that case only this type's amounts are
            // skipped, leaving them as they were.
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            // The query filters on the iPero_id field, not on the pero_id argument.
            cmd.CommandText = "select double1, double2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // No row leaves both amounts unchanged, while a NULL amount makes Parse throw and
                // ends in zeroes, as in ZarediDanniSchet.
                if (dr.Read())
                {
                    fSumaTekMesec = decimal.Parse(dr[0].ToString());
                    fSumaSledvast = decimal.Parse(dr[1].ToString());
                }
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip42::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaTekMesec = fSumaSledvast = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Connection-sharing variant: the caller owns conn, which must be open, and the reader is
        // closed before returning so further commands can use the connection.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id,conn);

            if (sh_id == 0)
                return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText = "select double1, double2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader dr = null;
            try
            {
                dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    fSumaTekMesec = decimal.Parse(dr[0].ToString());
                    fSumaSledvast = decimal.Parse(dr[1].ToString());
                }
                dr.Close();
            }
            catch (Exception sqlex)
            {
                MessageBox.Show(sqlex.Message, "Tip42::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaTekMesec = fSumaSledvast = 0;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }
        public override string[] poleta
        {
            get
            { 
                // Two field descriptors in the same order as indexer cases 0 and 1 and as the
                // headers in the class attribute.
                string[] l = {
							"Сума тек. месец::5",
							"Сума минал месец::5"
							};
                return l; 
            }
        }
        public override object this[int index, TipDanni tip]
        {
            get
            {
                // The tip argument is ignored. Rounding is to two decimals with midpoints away
                // from zero, so 12.345 becomes 12.35. Any other index yields a boxed int 0 rather
                // than a decimal.
                switch (index)
                {
                    case 0:
                        return Math.Round(fSumaTekMesec,2, MidpointRounding.AwayFromZero);
                    case 1:
                        return Math.Round(fSumaSledvast,2, MidpointRounding.AwayFromZero);
                    default: 
                        return 0;
                }
            }
        }
    }
}
