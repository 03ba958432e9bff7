/*
 * Stores this deduction as a single percentage in double1 of schet_pera for a pay sheet or
 * shablon_pera for a template, and works out the month's amount from the pay sheet's taxable base.
 * The dialog path runs InitDialog, which fills textBox1, and then ObrabotiDanni, which validates
 * the entry and writes it with ObnoviDB or DobaviDB depending on whether the sheet already holds
 * this deduction. Each loader comes in two forms: one opens and closes its own connection, the
 * other uses a connection the caller has already opened. Errors show a message box and then return
 * false or reset the percentage to zero; no exception reaches the caller.
 */
using System;
using System.Data.SqlClient;
using System.Globalization;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Percentage deduction applied to the taxable amount of the pay sheet. Only the percentage is
    /// stored; the monthly amount is computed.
    /// </summary>
    [Serializable]
    [ImeGrupa("Удръжки", new string[] { "Процент::8:7", "Осигурителен доход::5:15", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 47", podGrID = true)]
    public class Tip47 : Pero
    {
        // The percentage as entered, so 2.5 means 2.5 percent; it is the only value this class
        // writes to the database.
        private decimal fProcent;

        // Attaches the pay sheet by its id; the next constructor takes the sheet object itself.
        public Tip47(int pero_id, int schet_id) : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip47(int pero_id, Schetovodna schet): base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // A new deduction of this kind starts at 0 percent.
        public Tip47()
        {
            enTipPero = TIP_PERO.t47_ZO_TYPE;
            fProcent = 0;
        }

        public decimal procent
        {
            get { return fProcent; }
            set { fProcent = value; }
        }

        #region inherited
        public override string danni
        {
            // The percentage is shown as stored, in the current culture and without rounding, e.g.
            // "2.5%".
            get { return fProcent + "%"; }
        }

        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            // With a transaction the command joins that transaction's connection; without one it
            // gets a new connection that the finally block closes.
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            // The percentage goes into double1 as text in the invariant culture, so a decimal comma
            // cannot split it into an extra VALUES item.
            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "insert into schet_pera (pero_id, schet_id, double1) values ({0}, {1}, {2})", 
                iPero_id, csSchet.schetID, fProcent);
            // A connection that is already open, such as a transaction's, is used as it is.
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
                MessageBox.Show(er.Message, "Tip47::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only the connection created in this method is closed, so a transaction's
                // connection stays open for the caller's next commands.
                if (trans == null)         //if isolated connection
                    cmd.Connection.Close();
            }
            return true;
        }

        public override bool IztriiDB(SqlTransaction trans)
        {
            // Only the pay-sheet row has to be removed; unlike the instalment kind, there is no
            // bank-payment amount to clear.
            return base.IztriiSchetDB(trans);
        }

        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            // The row is found by pero_id and schet_id. If no row matches, nothing changes and the
            // method still returns true, because the affected-row count is not checked.
            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "update schet_pera set double1 = {0} where pero_id = {1} and schet_id = {2}",
                fProcent, iPero_id, csSchet.schetID);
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
                MessageBox.Show(er.Message, "Tip47::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)         //if isolated connection
                    cmd.Connection.Close();
            }
            return true;
        }

        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // The base template row is written first; if that fails, the percentage row is never
            // inserted.
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText = String.Format(CultureInfo.InvariantCulture, "insert into shablon_pera (pero_id, sh_id, double1) values ({0}, {1}, {2})", iPero_id, sh_id, fProcent);
            // Unlike the pay-sheet writes, this block opens the connection only when no
            // transaction is given; with a transaction it expects the connection to be open
            // already.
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
                MessageBox.Show(er.Message, "Tip47::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)         //if isolated connection
                    cmd.Connection.Close();
            }
            return true;
        }

        // The percentage carries over to the next month unchanged.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        public override string pokajiDanni()
        {
            // Example: code 7 and name X give "  7. " (code right-aligned in three places), then X
            // padded to 32 characters, then the percentage text.
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }
        #endregion

        #region Helper Functions
        // Example: a taxable amount of 1200.00 at 2.5% gives 30.00. The result is not rounded
        // here.
        protected override decimal SmetniSuma()
        {
            // The base computation still runs, but its result is not used.
            base.SmetniSuma();
            decimal suma = csSchet.SumaOsD(VidOsD.OblagS, false);
            // Dividing by 100 turns the percentage into a factor, so 2.5 becomes 0.025.
            suma *= (fProcent / 100);
            return suma;
        }

        protected override void InitDialog()
        {
            //initDialog
            base.InitDialog();
            label1.Text = "Процент от облагаемата сума:";
            label1.Show();
            // Uses the current culture, as the TryParse in ObrabotiDanni does, so the text shown
            // here parses back to the same value.
            textBox1.Text = fProcent.ToString();
            textBox1.Show();
        }

        protected override void ObrabotiDanni()
        {
            decimal dProcent = 0;
            // Zero is accepted. No upper limit is checked, so values above 100 pass.
            if (!decimal.TryParse(textBox1.Text, out dProcent) || dProcent < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректен процент!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }

            // The field changes only after the entry has parsed and is not negative.
            fProcent = dProcent;

            // Template edits stop here; only pay-sheet edits write to the database directly.
            if (csSchet == null)
                return;

            // SadarjaPero chooses the write: a deduction already on the sheet is updated, a new
            // one is inserted. A failed write sets the dialog result to Cancel.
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

        protected override void ZarediDanniSchet()
        {
            // The stored sum is used only when the pay sheet's sums are closed.
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlConnection myConnection = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = myConnection;
            // Reads the percentage together with the stored computed sum and days.
            cmd.CommandText = string.Format("select double1, double4, int4 from schet_pera where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            try
            {
                myConnection.Open();
                //run query
                SqlDataReader rdr = cmd.ExecuteReader();
                // If no row is found, the percentage keeps its current value.
                if (rdr.Read())
                {
                    // The column's text is parsed in the current culture. A null double1 becomes
                    // an empty string, which fails to parse and is handled in the catch.
                    fProcent = decimal.Parse(rdr[0].ToString());
                    // The stored sum and days replace the computed ones only on a closed sheet,
                    // and only when double4 is not null.
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(1))
                    {
                        fSumaPero = (decimal)rdr[1];
                        iDniPero = (int)rdr[2];
                    }
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip47::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any load error leaves the deduction at 0 percent after the message is shown.
                this.fProcent = 0;
            }
            finally
            {
                myConnection.Close();
            }
        }

        // Runs on the caller's connection, which must already be open; this method never opens or
        // closes it.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select double1, double4, int4 from schet_pera where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            SqlDataReader rdr = null;
            try
            {
                //run query
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fProcent = decimal.Parse(rdr[0].ToString());
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(1))
                    {
                        fSumaPero = (decimal)rdr[1];
                        iDniPero = (int)rdr[2];
                    }
                }
                // Closing the reader here frees the caller's connection for its next command. The
                // second Close in finally does no harm, because a data reader may be closed more
                // than once.
                rdr.Close();
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip47::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fProcent = 0;
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
        }

        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            // The base class loads its own template data first, and it does so even when sh_id is
            // 0.
            base.ZarediDanniShablon(pero_id, sh_id);
            // When sh_id is 0 there is no template row, so the percentage keeps its current value.
            if (sh_id == 0)
                return;
            SqlConnection myConnection = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = myConnection;
            cmd.CommandText = string.Format("select double1 from shablon_pera where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            try
            {
                myConnection.Open();
                //run query
                object ret = cmd.ExecuteScalar();
                // ExecuteScalar returns null when no row matches, which keeps the current
                // percentage. A DBNull value would parse as empty and land in the catch, which
                // resets it to 0.
                if (ret != null)
                    fProcent = decimal.Parse(ret.ToString());
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message, "Tip47::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
            }
            finally
            {
                myConnection.Close();
            }
        }

        // The same as the form above, but it runs on the caller's open connection and leaves it
        // open.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;
            // ExecuteScalar leaves no reader open, so the caller's connection can take the next
            // command right away.
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select double1 from shablon_pera where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            try
            {
                //run query
                object ret = cmd.ExecuteScalar();
                if (ret != null)
                    fProcent = decimal.Parse(ret.ToString());
            }
            catch (Exception er)
            {
                // A failed read resets the percentage to 0, as the form above does.
                MessageBox.Show(er.Message, "Tip47::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
            }
        }
        #endregion

        #region grid functions
        public override string[] poleta
        {
            get
            {
                // These specs omit the trailing widths that the attribute's list gives.
                string[] bufPoleta = new string[3];
                bufPoleta[0] = "Процент::8";
                bufPoleta[1] = "Осигурителен доход::5";
                bufPoleta[2] = "Сума за месеца::5";

                return bufPoleta;
            }
        }

        // index picks a column in the order of poleta; the tip argument is not used.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    // The percentage is returned as stored, without rounding.
                    case 0: return fProcent;
                    // The base amount is computed fresh from the pay sheet each time, so it needs
                    // csSchet to be set.
                    case 1: return csSchet.SumaOsD(VidOsD.OblagS, false);
                    // Shows the computed deduction held in sumaPero, rounded to two places half
                    // away from zero.
                    case 2: return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    // An index out of range yields 0 instead of throwing.
                    default: return 0;
                }
            }
        }
        #endregion

    }
}
