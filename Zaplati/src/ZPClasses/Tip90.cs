/*
 * Defines an accrual item that caps how much of another accrual, picked by its code, counts as
 * non-taxable. SmetniSuma reads the referenced item's sum in the current accounting record and
 * splits it into a non-taxable part up to the limit and a taxable remainder. It then shifts the
 * record's running totals and places both parts into the record's item list. The dialog methods
 * let the user set the limit and the referenced item, then save them through DobaviDB or ObnoviDB.
 * Limit and code live in the double1 and int1 columns of schet_pera for a record and of
 * shablon_pera for a template, and the loading methods read them back from there.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Tip90 - Perata s ogranichavane na oblagaemata suma
    /// </summary>
    [ImeGrupa("Начисления",
        new string[] { 
            "Сума от код::2:4",
            "Необлагаема сума::5:15",            
            "Пълна сума::5:15",
            "Сума за месеца::5:15"
        },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id " +
        "from pera where pero_tip = 90",
        podGrID = true
        )]

    [Serializable()]
    public class Tip90 : Pero
    {
        /// <summary>
        /// Kod na peroto     
        /// </summary>
        private int iKodP;

        /// <summary>
        /// Neoblagaema suma
        /// </summary>       
        private decimal fNeobl;

        /// <summary>
        /// oblagaema suma
        /// </summary>
        private decimal fObl;

        /// <summary>
        /// palna suma po pero
        /// </summary>
        private decimal fSuma;

        #region konstruktori

        /// <summary>
        /// Suzdava obekt ot klas Tip90 po id na peroto i id na schetovodnata
        /// </summary>
        /// <param name="pero_id"></param>
        /// <param name="schet_id"></param>
        public Tip90(int pero_id, int schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        /// <summary>
        /// Suzdava obekt ot klas Tip90 po id na peroto i schetovodna
        /// </summary>
        /// <param name="pero_id"></param>
        /// <param name="schet"></param>
        public Tip90(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        /// <summary>
        /// Suzdava nov obekt
        /// </summary>
        public Tip90()
            : base()
        {
            // Only this constructor sets the item type and a zero limit; the other two
            // constructors set neither here.
            this.enTipPero = TIP_PERO.t90_VAUCHER_TYPE;
            this.fNeobl = 0;
       }

        #endregion

        #region properties

        /// <summary>
        /// Kod na peroto ot koeto se smqta Neoblagaemata suma
        /// </summary>
        public int kodPeroVaucher
        {
            get { return this.iKodP; }
            set { this.iKodP = value; }
        }

        /// <summary>
        /// Palna suma po pero
        /// </summary>
        public decimal palnaSuma
        {
            get { return this.fSuma; }
        }

        /// <summary>
        /// Neoblagaema suma
        /// </summary>        
        public decimal neoblagaemaDo
        {
            get { return this.fNeobl; }
            set { this.fNeobl = value; }
        }
        #endregion properties
        #region Opredeleni metodi

        // Carrying the item into the next month inserts a schet_pera row with the same limit and
        // code under the current csSchet, using the caller's transaction.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return this.DobaviDB(trans);
        }

        // Code right-aligned in three characters, name left-aligned in 32, then the taxable part
        // fObl to two decimals as last set by SmetniSuma.
        public override string pokajiDanni()
        {
            return string.Format(
                "{0,3}. {1,-32}обл.{2}лв.",
                this.iKodPero,
                this.sImePero,
                this.fObl.ToString("0.00"));
        }

        // Returns the non-taxable part, the smaller of fSuma and fNeobl. Example: referenced sum
        // 150 with limit 100 gives fObl 50, a shift of -100 in the totals and a return of 100. A
        // sum of 80 with the same limit gives fObl 0, a shift of -80 and a return of 80.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();

            // The referenced code is looked up with the flag true. A missing item, or one that
            // does not sum, gives 0 before any total or list entry is touched.
            Pero p = this.csSchet.pera[this.iKodP, true];
            if (p == null || !p.sumira)
                return 0;

            // Totals and list entries are rewritten only for an accrual. Otherwise the final
            // return uses whatever fSuma held from an earlier call.
            if (this.nachislenie)
            {
                p.smetnataSuma = false;

                this.fSuma = p.sumaPero;

                // fObl is 0 when the sum is within the limit.
                if (this.fSuma > this.fNeobl)
                    this.fObl = this.fSuma - this.fNeobl;
                else
                    this.fObl = 0;

                // From here on, the referenced item carries only the taxable part, so later reads
                // of its sum see fObl, not the full amount.
                p.sumaPero = this.fObl;

                // Only the non-taxable part leaves the taxable base; the taxable rest stays in it.
                if (p.oblagaema)
                    this.csSchet.fOblSuma += (this.fObl - this.fSuma);
                this.csSchet.fSumaNach += (this.fObl - this.fSuma);

                // If the summator at index 3 of sumatoriOsd includes the referenced code, the
                // non-taxable part is taken out of fSocSuma. Otherwise only the taxable part fObl
                // is added, e.g. 150 over a limit of 100 adds 50.
                if (this.csSchet.schetovodni.sumatoriOsd[3].SadarjaPero(this.iKodP, true))
                    this.csSchet.fSocSuma += (this.fObl - this.fSuma);
                else
                    this.csSchet.fSocSuma += this.fObl;

                // Mirrors the taxable part into a flag-false entry under the referenced code. When
                // none exists, one is made from Kopirane<Pero>.Kopirai of the referenced item and
                // tied to this record. In both cases it is marked computed.
                if (this.csSchet.pera[this.iKodP, false] == null)
                {
                    Pero bufPero = Kopirane<Pero>.Kopirai(p);

                    bufPero.schetovodna = this.csSchet;
                    bufPero.nachislenie = false;
                    bufPero.smetnataSuma = true;
                    bufPero.sumaPero = this.fObl;
                    this.csSchet.pera.Dobavi(bufPero);
                }
                else
                {
                    this.csSchet.pera[this.iKodP, false].smetnataSuma = true;
                    this.csSchet.pera[this.iKodP, false].sumaPero = this.fObl;
                }
                // A flag-false entry under this item's own code holds the non-taxable part. An
                // existing one is replaced by a fresh copy of this item before the sum is set, so
                // its other data follow the current settings.
                if (this.csSchet.pera[this.iKodPero, false] == null)
                {
                    Pero bufPero = Kopirane<Pero>.Kopirai(this);

                    bufPero.schetovodna = this.csSchet;
                    bufPero.nachislenie = false;
                    bufPero.smetnataSuma = true;
                    bufPero.sumaPero = (this.fSuma > this.fNeobl) ? this.fNeobl : this.fSuma;
                    this.csSchet.pera.Dobavi(bufPero);
                }
                else
                {
                    Pero p2 = Kopirane<Pero>.Kopirai(this);
                    p2.schetovodna = this.csSchet;
                    p2.nachislenie = false;
                    this.csSchet.pera[this.iKodPero, false] = p2;

                    this.csSchet.pera[this.iKodPero, false].smetnataSuma = true;
                    this.csSchet.pera[this.iKodPero, false].sumaPero = (this.fSuma > this.fNeobl) ? this.fNeobl : this.fSuma;
                }
            }

            return (fSuma > fNeobl) ? fNeobl : fSuma;
        }

        // Reuses the generic dialog. textBox1 holds the limit, and comboBox1 takes textBox2's
        // place, listing an empty first entry followed by every item in Pero.nachisleniq.
        protected override void InitDialog()
        {
            base.InitDialog();

            label1.Text = "Необлагаема сума:";
            label1.Show();
            textBox1.Text = this.fNeobl.ToString("0.00");
            textBox1.Show();

            comboBox1.Items.Clear();
            comboBox1.Items.Add("");
            foreach (Pero p in Pero.nachisleniq.Values)
                comboBox1.Items.Add(p);
            // FindString selects the first entry whose text begins with the code right-aligned to
            // three characters, so code 7 searches for two spaces then 7. A code of 0 or below
            // leaves the selection untouched.
            if (this.iKodP > 0)
            {
                comboBox1.SelectedIndex =
                    comboBox1.FindString(string.Format("{0,3}", this.iKodP));
            }
            comboBox1.Location = this.textBox2.Location;
            comboBox1.Show();

            // Without an accounting record there is no computed sum to show, so the sum labels
            // stay hidden.
            if (this.csSchet == null)
                return;

            label5.Text = "Сума на перото:";
            label5.Show();
            label6.Text = "(без корекции и удръжки)";
            label6.Show();
            label9.Text = fSuma.ToString("0.00");
            label9.Show();
        }

        // On bad input it warns, focuses the field and sets DialogResult to None, so the form
        // stays open and no field is changed.
        protected override void ObrabotiDanni()
        {
            decimal neobl;

            // Zero or a negative limit is refused just like unparsable text.
            if
                (
                !decimal.TryParse(this.textBox1.Text, out neobl) ||
                (neobl <= 0)
                )
            {
                MessageBox.Show(
                    this.form,
                    "Въвели сте некоректна стойност за 'Необлагаема сума'!",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.textBox1.Focus();
                form.DialogResult = DialogResult.None;
                return;
            }
            // Index 0 is the empty entry added by InitDialog, so selecting it counts as no choice.
            if (comboBox1.SelectedIndex <= 0)
            {
                MessageBox.Show(
                    this.form,
                    "Не сте избрали перо, от което да се вземе облагаемата сума!",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                this.comboBox1.Focus();
                form.DialogResult = DialogResult.None;
                return;
            }

            this.fNeobl = neobl;
            this.iKodP = ((Pero)(comboBox1.SelectedItem)).kodPero;

            // Without an accounting record the new values stay only in this object. With one, an
            // entry already in the record's list is updated and a new one inserted; a failed write
            // closes the dialog with Cancel.
            if (this.csSchet == null)
                return;

            if (this.schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null))
                {
                    this.form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else if (!this.DobaviDB(null))
            {
                this.form.DialogResult = DialogResult.Cancel;
            }
        }

        // With no transaction it opens and closes its own connection. With one, it uses the
        // transaction's connection, opens it only if closed and leaves it open. Any error is shown
        // and returned as false.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();

            if (trans == null)
            {
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            }
            else
            {
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;
            cmd.CommandText =
                "insert into schet_pera (schet_id, pero_id, double1, int1) " +
                "values(@schet_id, @pero_id, @double1, @int1)";
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@double1", this.fNeobl);
            cmd.Parameters.AddWithValue("@int1", this.iKodP);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "tip90::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }

        // Deletion is delegated to the shared IztriiSchetDB with the same transaction.
        public override bool IztriiDB(SqlTransaction trans)
        {
            return this.IztriiSchetDB(trans);
        }

        // Matches the row by record and item id. A missing row is not an error, since the update
        // then changes nothing and true is still returned.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();

            if (trans == null)
            {
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            }
            else
            {
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;
            cmd.CommandText =
                "update schet_pera set double1 = @double1, int1 = @int1 " +
                "where schet_id = @schet_id and pero_id = @pero_id";
            cmd.Parameters.AddWithValue("@double1", this.fNeobl);
            cmd.Parameters.AddWithValue("@int1", this.iKodP);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "tip90::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }
        // The template row is written only after the base part succeeds. Unlike DobaviDB, the
        // connection is opened only when no transaction is given, so a transaction's connection
        // must already be open.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;

            SqlCommand cmd = new SqlCommand();

            if (trans == null)
            {
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            }
            else
            {
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;
            cmd.CommandText =
                "insert into shablon_pera (sh_id, pero_id, double1, int1) " +
                "values(@sh_id, @pero_id, @double1, @int1)";
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@double1", this.fNeobl);
            cmd.Parameters.AddWithValue("@int1", this.iKodP);
            try
            {
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "tip90::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }

        // If no row exists, limit and code keep their prior values. A read error shows a message
        // and resets both to 0. The computed-sum flag is taken from the record's prikliucheniSumi
        // before the query.
        protected override void ZarediDanniSchet()
        {
            this.bSmetnataSuma = this.csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText =
                "select double1, int1 from schet_pera " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();

                if (rdr.Read())
                {
                    this.iKodP = (int)rdr[1];
                    // double1 goes through its string form to become a decimal.
                    this.fNeobl = decimal.Parse(rdr[0].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip97::ZarediDanniSchet",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.fNeobl = 0;
                this.iKodP = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Same load as above, but it runs on the caller's connection, which must already be open
        // and is left open; only the reader is closed.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            this.bSmetnataSuma = this.csSchet.prikliucheniSumi;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText =
                "select double1, int1 from schet_pera " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            SqlDataReader rdr = null;
            try
            {
                rdr = cmd.ExecuteReader();

                if (rdr.Read())
                {
                    this.iKodP = (int)rdr[1];
                    this.fNeobl = decimal.Parse(rdr[0].ToString());
                }
                rdr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip97::ZarediDanniSchet",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.fNeobl = 0;
                this.iKodP = 0;
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
        }

        // Template id 0 means there is no template row, so only the base loading runs.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText =
                "select double1, int1 from shablon_pera " +
                "where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();

                if (rdr.Read())
                {
                    this.fNeobl = decimal.Parse(rdr[0].ToString());
                    this.iKodP = (int)rdr[1];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip97::ZarediDanniShablon",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.fNeobl = 0;
                this.iKodP = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Connection variant of the template load: it uses the caller's open connection and closes
        // only the reader, with the same reset to 0 on error.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;

            cmd.CommandText =
                "select double1, int1 from shablon_pera " +
                "where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader rdr = null;
            try
            {
                rdr = cmd.ExecuteReader();

                if (rdr.Read())
                {
                    this.iKodP = (int)rdr[1];
                    this.fNeobl = decimal.Parse(rdr[0].ToString());
                }
                rdr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip97::ZarediDanniShablon",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                this.fNeobl = 0;
                this.iKodP = 0;
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
        }
        #endregion

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return this.EqualsPoTip((Pero)obj);
        }

        // Equal only when p is a Tip90 with the same referenced code and limit; items of any other
        // Pero subtype compare unequal.
        public override bool EqualsPoTip(Pero p)
        {
            Tip90 v = p as Tip90;
            if (v == null)
                return false;
            else
                return (v.iKodP == this.iKodP) && (v.fNeobl == this.fNeobl);
        }


        // The four labels line up with indexer positions 0 to 3.
        public override string[] poleta
        {
            get
            {
                string[] ret = new string[4];

                ret[0] = "Сума от код::2";
                ret[1] = "Необлагаема сума::5";
                ret[2] = "Пълна сума::5";
                ret[3] = "Сума за месеца::5";
                return ret;
            }
        }

        // By position this returns the referenced code, the limit, the full sum, and the month sum
        // rounded half away from zero to two places (2.345 gives 2.35). Any other index gives 0,
        // and the tip argument is not used.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return this.iKodP;
                    case 1:
                        return this.fNeobl;
                    case 2:
                        return this.fSuma;
                    case 3:
                        return Math.Round(this.sumaPero, 2, MidpointRounding.AwayFromZero);
                    default:
                        return 0;
                }
            }
        }
    }
}
