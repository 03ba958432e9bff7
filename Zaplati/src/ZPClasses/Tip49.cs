/*
 * Handles a deduction item whose amount is the sheet's remaining net pay, and keeps the employee's
 * IBAN, BIC and bank name with it in schet_pera. The dialog flow runs InitDialog, then
 * ObrabotiDanni. ObrabotiDanni saves the three fields at once, through ObnoviDB when the sheet
 * already holds the item or DobaviDB when it does not. ZarediDanniSchet loads them back and splits
 * string2 into BIC and bank. Template rows only record that the item is present, and the indexer
 * exposes the rounded amount from SmetniSuma as the item's single column.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;


namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Deduction that pays the remaining net salary to a bank account. The IBAN, BIC and bank name
    /// are kept with the sheet.
    /// </summary>
    [Serializable]
    [ImeGrupa("Удръжки", new string[] { "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 49",
        podGrID = true
    )]
    public class Tip49 : Pero 
    {
        // All three start as null. The IBAN is written as an empty string when null, while a null
        // BIC or bank becomes an empty part of the joined string2 value.
        private string sIBAN;
        private string sBIC;
        private string sBanka;

        #region Конструктори

        // Builds the item for an existing sheet identified by id, loading that sheet so csSchet is
        // set before any database method runs.
        public Tip49(int pero_id, int schet_id)
            :
            base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip49(int pero_id, Schetovodna schet)
            :
            base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // Parameterless form used where no sheet is attached, so csSchet stays unset and
        // ObrabotiDanni only updates the fields.
        public Tip49()
        {
            this.enTipPero = TIP_PERO.t49_BEZKP_TYPE;
         }

        #endregion


        #region Пропъртита

        public string IBAN
        {
            get { return this.sIBAN; }
            set { this.sIBAN = value; }
        }

        public string BIC
        {
            get { return this.sBIC; }
            set { this.sBIC = value; }
        }

        public string banka
        {
            get { return this.sBanka; }
            set { this.sBanka = value; }
        }

        #endregion


        #region Методи

        // Adds this item's row to the current sheet. It returns false after showing the error, so
        // callers must check the result.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            // Without a transaction a private connection is created and closed in finally. With
            // one, the caller's connection is reused and left open.
            if( trans == null )
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            
            cmd.CommandText = "insert into schet_pera (pero_id, schet_id, string1, string2) values (@pero_id, @schet_id, @string1, @string2)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            // A null IBAN is stored as an empty string. BIC and bank share string2 as "BIC;bank",
            // which the loaders split on ';'.
            cmd.Parameters.AddWithValue("@string1", sIBAN ?? "");
            cmd.Parameters.AddWithValue("@string2", sBIC + ";" + sBanka);
            try
            {
                // The state test lets a caller pass a transaction whose connection is somehow
                // closed without failing here.
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip49::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error); return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        public override bool IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Rewrites the bank columns of the row matching this item and sheet. If no row matches,
        // the update changes nothing and still returns true.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            // The column mapping must match DobaviDB and the loaders: string1 is the IBAN and
            // string2 is the joined BIC and bank.
            cmd.CommandText = "update schet_pera set string1 = @string1, string2 = @string2 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@string1", sIBAN ?? "");
            cmd.Parameters.AddWithValue("@string2", sBIC + ";" + sBanka);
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
                MessageBox.Show(ex.Message, "Tip49::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error); return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        // The base insert runs first. If it fails, the template row here is never written.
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

            // Template rows store no bank details, so an account is entered per sheet.
            cmd.CommandText = "insert into shablon_pera (pero_id, sh_id) values (@pero_id, @sh_id)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                // Opening only when trans is null assumes a given transaction's connection is
                // already open.
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip49::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error); return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        // Inserts a fresh row for the next month carrying the current IBAN, BIC and bank, so
        // csSchet must already refer to the target sheet.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        // The amount is all earnings less all deductions, or 0 when that is not positive. The test
        // uses fSumaNach/fSumaUdr while the result uses sumaNachisleniq/sumaUdrajki.
        protected override decimal SmetniSuma()
        {
            // The base result is discarded. Only the difference below decides the amount. For
            // example, with fSumaNach 1000 and fSumaUdr 1000 the difference is 0, so the item is
            // 0.
            base.SmetniSuma();
            if (csSchet.fSumaNach - csSchet.fSumaUdr > 0)
                return csSchet.sumaNachisleniq - csSchet.sumaUdrajki;
            else
                return 0;
        }

        // Opens and closes its own connection. The closed-sums flag is copied first, so a stored
        // final amount is used only for closed sheets.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select string1, string2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    // ToString turns a database null into an empty string, so an unset IBAN loads
                    // as "".
                    sIBAN = reader[0].ToString();
                    sBanka = reader[1].ToString();
                    // Only exactly two parts are split into BIC and bank. Otherwise the whole
                    // string2 stays as the bank name and sBIC is left unchanged. A bank name
                    // containing ';' therefore gives three or more parts and is not split.
                    string[] tmp = sBanka.Split(new char[] { ';' });
                    if (tmp.Length == 2)
                    {
                        sBIC = tmp[0];
                        sBanka = tmp[1];
                    }
                    // A closed sheet with a saved double4 takes that amount and the int4 day count
                    // instead of recomputing them.
                    if (csSchet.prikliucheniSumi && ( !reader.IsDBNull(2) ) )
                    {
                        fSumaPero = (decimal)reader[2];
                        iDniPero = (int)reader[3];
                    }
                }
            }
            catch (Exception ex)
            {
                // Unlike Tip48, a failure here does not reset the fields, so they keep whatever
                // values they held or had been read before the error.
                MessageBox.Show(ex.Message, "Tip49::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        // Uses the caller's connection without opening or closing it. The reader is closed
        // explicitly so later commands can use the connection.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            // Same read as the parameterless overload, but it runs on the caller's connection so
            // many items can be loaded over one connection.
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select string1, string2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader reader = null;
            try
            {
                reader = cmd.ExecuteReader();
                if (reader.Read())
                {
                    sIBAN = reader[0].ToString();
                    sBanka = reader[1].ToString();
                    string[] tmp = sBanka.Split(new char[] { ';' });
                    if (tmp.Length == 2)
                    {
                        sBIC = tmp[0];
                        sBanka = tmp[1];
                    }
                    if (csSchet.prikliucheniSumi && ( !reader.IsDBNull(2) ) )
                    {
                        fSumaPero = (decimal)reader[2];
                        iDniPero = (int)reader[3];
                    }
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip49::ZarediDanniSchet(conn)", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Closing again in finally covers the exception path. A second Close on an already
                // closed reader is harmless.
                if (reader != null)
                    reader.Close();
            }
        }

        protected override void InitDialog()
        {
            base.InitDialog();
            label1.Text = "IBAN:";
            label1.Show();
            // The limits cap the fields at 22 IBAN characters, 8 BIC characters and 35 for the
            // bank name.
            textBox1.MaxLength = 22;
            // A null sIBAN shows as an empty box, so saving from the dialog always stores a
            // string, never null.
            textBox1.Text = sIBAN;
            textBox1.Show();

            label2.Text = "BIC:";
            label2.Show();
            textBox2.MaxLength = 8;
            textBox2.Text = sBIC;
            textBox2.Show();

            label3.Text = "Банка:";
            label3.Show();
            textBox3.MaxLength = 35;
            textBox3.Text = sBanka;
            textBox3.Show();
        }

        // An invalid IBAN only triggers a warning. The value is still kept and saved.
        protected override void ObrabotiDanni()
        {
            // The IBAN check uses the IBAN class. It runs only on non-empty text, and its result
            // controls nothing but the warning.
            sIBAN = textBox1.Text;
            // An empty IBAN is accepted without validation.
            if (sIBAN != "")
            {
                IBAN iban = new IBAN(sIBAN);
                if (!iban.IsIbanCorrect())
                    MessageBox.Show(form, "Невалиден IBAN!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // BIC and bank are taken as typed, with no format check beyond the length limits set
            // in InitDialog.
            sBIC = textBox2.Text;
            sBanka = textBox3.Text;
            // DialogResult is never set to None here, so unlike Tip48 the dialog closes even after
            // the IBAN warning.
            if (csSchet == null)
                return;
            else
            {
                // The sheet's item list decides update versus insert. A failed save turns the
                // dialog result into Cancel.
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

        #endregion


        #region IPeroInfo members

        public override string[] poleta
        {
            get
            {
                // A single column, matching the one field listed in the class's ImeGrupa
                // attribute.
                return new string[] { "Сума за месеца::5" };
            }
        }

        // The only column is the month sum, so index and tip are ignored.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                    // Rounds to 2 places with midpoint away from zero, for example 12.345 becomes
                    // 12.35.
                    return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
            }
        }

        #endregion
    }
}
