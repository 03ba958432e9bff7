/*
 * Represents one kind of deduction line, pero type 48, that holds two percentages: fDodProcent and
 * fPriznatiRazhodi. They are stored in double1/double2 of schet_pera per sheet, or of shablon_pera
 * per template. Loading, inserting and updating each run one parameterised SQL command, either on
 * a connection the method opens and closes itself or on one the caller supplies. SmetniSuma turns
 * the percentages into the month's amount, and the indexer exposes the four columns named in
 * poleta. ObrabotiDanni takes edits from the shared dialog's text boxes and then updates the row
 * if the sheet already lists this pero, or inserts it if not.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;


namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The four field strings are those of poleta, each with one more trailing number. The query
    /// lists every pero whose pero_tip is 48, as its code cast to three characters, a dot and the
    /// name, together with its id.
    /// </summary>
    [Serializable]
    [ImeGrupa("Удръжки", new string[] { "Данъчна основа::5:16", "Процент за ДОД::8:7", "Признати разходи::8:10", 
        "Сума за месеца::5:15" }, 
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 48",
        podGrID = true
    )]
    public class Tip48 : Pero 
	{
        // Percentage of the tax base taken as this line's sum; kept in column double1.
        private decimal fDodProcent;
        // Percentage of oblagaemaSuma counted as allowed expenses; kept in column double2.
        private decimal fPriznatiRazhodi;

        #region Конструктори

        // Runs the base constructor with pero_id and then loads the sheet by id; both percentages
        // start at the zero default unless that load sets them.
        public Tip48(int pero_id,int schet_id)
            :
            base( pero_id )
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip48(int pero_id, Schetovodna schet)
            :
            base(pero_id)
        {
            ZarediSchetovodna(schet);
        }
        
        // Sets the type tag, which the other constructors leave to the base; the explicit zeroing
        // matches the field defaults.
        public Tip48()
        {
            this.enTipPero = TIP_PERO.t48_ADOD_TYPE;
            this.fDodProcent = this.fPriznatiRazhodi = 0;
        }

        #endregion


        #region Пропъртита

        public decimal dodProcent
        {
            get { return this.fDodProcent; }
            set { this.fDodProcent = value; }
        }

        public decimal priznatiRazhodi
        {
            get { return this.fPriznatiRazhodi; }
            set { this.fPriznatiRazhodi = value; }
        }

        // The numbers print in decimal's own text form, e.g. 12.5 and 10 give "12.5% / 10%".
        public override string danni
        {
            get { return fDodProcent + "% / " + fPriznatiRazhodi + "%"; }
        }

        #endregion


        #region Методи

        // Inserts the row keyed by iPero_id and csSchet.schetID. With a null trans it makes its
        // own connection and closes it in finally; with a trans it runs on that connection and
        // leaves it open. Errors are shown in a message box and reported as false, not thrown, so
        // the caller must act on the result.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            // A null Transaction is accepted and just means no transaction.
            cmd.Transaction = trans;

            cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1, double2) values (@pero_id, @schet_id, @double1, @double2)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", fDodProcent);
            cmd.Parameters.AddWithValue("@double2", fPriznatiRazhodi);
            try
            {
                // A connection taken from a transaction is already open, so only the method's own
                // new connection gets opened here.
                if( cmd.Connection.State == ConnectionState.Closed )
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip48::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error); return false;
            }
            finally {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        // Has no SQL of its own; removal of the sheet row is left to the base IztriiSchetDB.
        public override bool IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Rewrites both percentages on the existing row. If no row matches, zero rows change and
        // the method still returns true, so the caller must know the row exists, as ObrabotiDanni
        // checks.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = "update schet_pera set double1 = @double1, double2 = @double2 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", fDodProcent);
            cmd.Parameters.AddWithValue("@double2", fPriznatiRazhodi);
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip48::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error); return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        // The base template insert runs first; if it fails, nothing is written to shablon_pera.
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

            cmd.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, double2) values (@pero_id, @sh_id, @double1, @double2)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", fDodProcent);
            cmd.Parameters.AddWithValue("@double2", fPriznatiRazhodi);
            try
            {
                // Here the test is on trans rather than connection state: only the self-made
                // connection needs opening.
                if ( trans == null )
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip48::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error); return false;
            }
            finally {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        // Copying is a plain insert of the current percentages under whatever sheet csSchet refers
        // to when called.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        public override string pokajiDanni()
        {
            // Code right-aligned in 3 places, name left-aligned and padded to 32, then danni; code
            // 7 named "X" gives "  7. X", 31 spaces, then "12% / 10%".
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        // Before 2001 the tax base is the taxable sum less allowed expenses. From 2001 on it is
        // csSchet.danOsnova. Example with a taxable sum of 1000, expenses 10% and tax 10%:
        // sumaRazhodi = 100, tax = (1000 - 100) * 10 / 100 = 90.00.
        protected override decimal SmetniSuma()
        {
            // The base result is discarded; only the value returned below counts. Rounding is away
            // from zero, so 123.45 at 10% gives 12.345, which becomes 12.35.
            base.SmetniSuma();

            // Not rounded, so 333.33 at 10% yields 33.333 here.
            decimal sumaRazhodi = csSchet.oblagaemaSuma * fPriznatiRazhodi / 100;
            // Adds rather than assigns, so each call of SmetniSuma adds the expense amount to
            // fNamalqvaneOblS once more.
            csSchet.fNamalqvaneOblS += sumaRazhodi;

            // Months before 2001-01-01 use the older base. Later months ignore sumaRazhodi in
            // the result, though it is still added to the sheet above.
            if (csSchet.rabMesec < new DateTime(2001, 1, 1))
                return Math.Round((csSchet.oblagaemaSuma - sumaRazhodi) * fDodProcent / 100, 2, MidpointRounding.AwayFromZero);
            else
                return Math.Round((csSchet.danOsnova) * fDodProcent / 100, 2, MidpointRounding.AwayFromZero);
        }

        // Reuses the shared label1/textBox1 and label2/textBox2 pair for the two percentages,
        // filled with their current values; ObrabotiDanni reads them back from the same boxes.
        protected override void InitDialog()
        {
            base.InitDialog();

            label1.Text = "Авансов ДОД [%]:";
            label1.Show();
            textBox1.Text = fDodProcent.ToString();
            textBox1.Show();

            label2.Text = "Признати разходи [%]";
            label2.Show();
            textBox2.Text = fPriznatiRazhodi.ToString();
            textBox2.Show();
        }

        // Any unparsable or negative entry shows a warning, keeps the form open through
        // DialogResult.None and focuses the bad box. There is no upper bound, so 150 is accepted.
        protected override void ObrabotiDanni()
        {
            decimal x = 0, y = 0;

            if (!decimal.TryParse(textBox1.Text, out x) || x < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректен процент!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }
            if (!decimal.TryParse(textBox2.Text, out y) || y < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректен процент!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox2.Focus();
                return;
            }
            // Assigned only after both boxes pass, so a bad second box leaves the first value
            // unchanged as well.
            fDodProcent = x;
            fPriznatiRazhodi = y;
            // With no sheet loaded, the new values stay in memory only and nothing is written.
            if (csSchet == null)
                return;
            else
            {
                // Chooses update or insert by whether the sheet's list already holds this pero; a
                // failed write turns the dialog result into Cancel.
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

        // bSmetnataSuma is set before the query, so it holds even if reading fails. If no row is
        // found, the fields keep their prior values.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // A NULL column turns into an empty string, which decimal.Parse rejects, so
                    // the catch resets both percentages to 0.
                    fDodProcent = decimal.Parse(reader[0].ToString());
                    fPriznatiRazhodi = decimal.Parse(reader[1].ToString());
                    // Stored sum and days are read only for sheets with prikliucheniSumi and a
                    // non-null double4. The casts need decimal and int columns; any other type
                    // throws into the catch.
                    if (csSchet.prikliucheniSumi && (!reader.IsDBNull(2)))
                    {
                        fSumaPero = (decimal)reader[2];
                        iDniPero = (int)reader[3];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip48::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fDodProcent = fPriznatiRazhodi = 0;
            }
            finally {
                // Closing the connection also closes the reader opened on it.
                conn.Close();
            }
        }

        // Runs on the caller's connection, which must already be open and is neither opened nor
        // closed here.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    fDodProcent = decimal.Parse(reader[0].ToString());
                    fPriznatiRazhodi = decimal.Parse(reader[1].ToString());
                    if ( csSchet.prikliucheniSumi && ( !reader.IsDBNull(2) ) )
                    {
                        fSumaPero = (decimal)reader[2];
                        iDniPero = (int)reader[3];
                    }
                }
                // The reader is closed before returning, since the shared connection can hold only
                // one open reader; the second Close in finally has no effect on a closed reader.
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip48::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fDodProcent = fPriznatiRazhodi = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        // The base loads its part first; sh_id 0 stops there and leaves the percentages as they
        // were. The query filters on the field iPero_id, while the pero_id argument reaches only
        // the base call.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0)
                return;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    fDodProcent = decimal.Parse(reader[0].ToString());
                    fPriznatiRazhodi = decimal.Parse(reader[1].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip48::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fDodProcent = fPriznatiRazhodi = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Same as the overload above, but on the caller's already open connection, which is left
        // open.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);

            if (sh_id == 0)
                return;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, double2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    fDodProcent = decimal.Parse(reader[0].ToString());
                    fPriznatiRazhodi = decimal.Parse(reader[1].ToString());
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip48::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fDodProcent = fPriznatiRazhodi = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        #endregion
        

        #region IPeroInfo members

        // Four captions, in the same order as indexer indexes 0 to 3.
        public override string[] poleta
        {
            get
            {
                return new string[] { "Данъчна основа::5", "Процент за ДОД::8", "Признати разходи::8", "Сума за месеца::5" };
            }
        }

        // The tip argument is not used. Index 0 repeats SmetniSuma's base, e.g. before 2001 a
        // taxable sum of 1000 with 10% expenses gives 900.00. Index 3 is sumaPero rounded to
        // cents, and any other index returns a boxed int 0, not a decimal.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                decimal sumaRazhodi = csSchet.oblagaemaSuma * fPriznatiRazhodi / 100;
                switch (index)
                {
                    case 0: if (csSchet.rabMesec < new DateTime(2001, 1, 1))
                                return Math.Round((csSchet.oblagaemaSuma ) - sumaRazhodi, 2, MidpointRounding.AwayFromZero);
                            else
                                return Math.Round(csSchet.danOsnova, 2, MidpointRounding.AwayFromZero);
                    case 1: return fDodProcent;
                    case 2: return fPriznatiRazhodi;
                    case 3: return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);

                    default: return 0;
                }
            }
        }

        #endregion
    }
}
