/*
 * Holds one earnings entry of type 38, defined by a single coefficient, and moves it between a
 * WinForms edit dialog and the schet_pera and shablon_pera tables; the coefficient lives in
 * double1. ObrabotiDanni validates the dialog's first text box, stores the value in fKoeficient,
 * and then updates or inserts the account row. The ZarediDanni methods load the value back, either
 * on their own connection or on one the caller holds. SmetniSuma turns the coefficient into a
 * monthly amount above or below one of two account totals, chosen by the owner's group code.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the type under the group "Начисления" with two field specs. The query lists every
    /// pera row of pero_tip 38 as its code, a dot and its name, with its pero_id. The labels match
    /// poleta, in the same order.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления", new string[] { "Коефициент::4:5", "Сума за месеца::5:15" }, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 38", podGrID = true)]
    public class Tip38 : Pero //коефициент за трудово участие
    {
        // The coefficient. A value of 1 adds nothing to the amount; values above 1 add and values
        // below 1 subtract.
        decimal fKoeficient;

        public Tip38(int pero_id, int schet_id) : base(pero_id)
        {
            this.ZarediSchetovodna(schet_id);
        }

        public Tip38(int pero_id, Schetovodna schet) : base(pero_id)
        {
            this.ZarediSchetovodna(schet);
        }

        // The parameterless form sets the t38 type tag and a zero coefficient. The other
        // constructors rely on the base constructor and ZarediSchetovodna.
        public Tip38() : base()
        {
            enTipPero = TIP_PERO.t38_KOROZ_TYPE;
            fKoeficient = 0;
        }

        public decimal koeficient
        {
            get { return fKoeficient; }
            set { fKoeficient = value; }
        }

        public override string danni
        {
            // Displayed as "k = " followed by the coefficient in the current culture's format,
            // e.g. "k = 1.2" with the culture's decimal separator.
            get { return "k = " + fKoeficient.ToString(); }
        }

        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            // The coefficient is copied to the next month unchanged, whereas Tip37 resets its days
            // before inserting.
            return this.DobaviDB(trans);
        }

        public override string pokajiDanni()
        {
            // Same layout as Tip37: the code right-aligned in three characters, the name padded to
            // 32, then the k text.
            return string.Format("{0,3}. {1,-32}{2}", this.iKodPero, this.sImePero, this.danni);
        }

        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            // Needs an attached account record whose owner, category and group are all set, since
            // each is dereferenced. When the group code is "А" the base is fSumaT10, otherwise
            // fSumaT1. The amount is the base times the coefficient minus one, rounded to cents
            // away from zero: a base of 1000 with k 1.25 gives 250.00, k 0.8 gives -200.00, and k
            // 0 gives -1000.00.
            if (this.csSchet.ownerKad.kat.grupa.grKod == "А")
                return Math.Round((this.csSchet.fSumaT10 * (this.fKoeficient - 1)), 2, MidpointRounding.AwayFromZero);

            return Math.Round((this.csSchet.fSumaT1 * (this.fKoeficient - 1)), 2, MidpointRounding.AwayFromZero);
        }

        protected override void InitDialog()
        {
            base.InitDialog();

            // The base dialog's first label and box are reused for the coefficient.
            label1.Text = "Коефициент на тр. участие:";
            label1.Show();

            textBox1.Text = this.fKoeficient.ToString();
            textBox1.Show();
        }

        protected override void ObrabotiDanni()
        {
            decimal koef = 0;
            // The coefficient must parse as a decimal in the current culture and be zero or more;
            // zero is accepted. On failure the dialog stays open and focus returns to the box.
            if (!decimal.TryParse(textBox1.Text, out koef) || koef < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректен коефициент!", form.Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }

            // Set only after validation; without an account record nothing is written.
            this.fKoeficient = koef;
            
            if (this.csSchet == null) return;

            // An existing entry in the account's collection means update, otherwise insert. A
            // failed write sets Cancel, but fKoeficient keeps the new value.
            if (this.schetovodna.pera.SadarjaPero(this))
            {
                if (!this.ObnoviDB(null))
                    this.form.DialogResult = DialogResult.Cancel;
            }
            else
            {
                if (!this.DobaviDB(null))
                    this.form.DialogResult = DialogResult.Cancel;
            }
        }

        protected override void ZarediDanniSchet()
        {
            // Mirrors the account's prikliucheniSumi flag, which also decides whether the stored
            // amount and days are read.
            bSmetnataSuma = this.csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            // double1 holds the coefficient, while double4 and int4 hold a stored amount and day
            // count. With no days column, these indexes are one lower than in Tip37's query.
            comm.CommandText =
                "select double1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);

            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();

                if (reader.Read())
                {
                    // The value is parsed from its string form, so a null coefficient throws and
                    // the catch zeroes it. If no row matches, the current value is kept.
                    this.fKoeficient = decimal.Parse(reader[0].ToString());

                    // The stored amount and days are taken only when prikliucheniSumi is set and
                    // double4 is not null.
                    if (this.csSchet.prikliucheniSumi && !reader.IsDBNull(1))
                    {
                        this.fSumaPero = (decimal)reader[1];
                        this.iDniPero = (int)reader[2];
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are shown and reset the coefficient to zero; finally closes the
                // connection, and with it the reader.
                MessageBox.Show(ex.Message, "Tip38::ZarediDaniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fKoeficient = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Runs on the caller's open connection and closes only its reader, so the connection stays
        // available for other entries.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = this.csSchet.prikliucheniSumi;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            comm.CommandText =
                "select double1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);

            SqlDataReader reader = null;
            try
            {
                reader = comm.ExecuteReader();

                if (reader.Read())
                {
                    this.fKoeficient = decimal.Parse(reader[0].ToString());

                    if (this.csSchet.prikliucheniSumi && !reader.IsDBNull(1))
                    {
                        this.fSumaPero = (decimal)reader[1];
                        this.iDniPero = (int)reader[2];
                    }
                }
                // If an exception occurs before this line, the reader is closed in finally
                // instead.
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip38::ZarediDaniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fKoeficient = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            // Base template data loads first; an sh_id of 0 leaves the coefficient as it is.
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0) return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            comm.CommandText =
                "select double1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            try
            {
                conn.Open();
                // ExecuteScalar returns the first column of the first row, or null when no row
                // matches; in that case the coefficient is kept.
                object koef = comm.ExecuteScalar();
                if (koef != null)
                    this.fKoeficient = decimal.Parse(koef.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip38::ZarediDaniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fKoeficient = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Same scalar read on the caller's open connection. There is no reader to close, and the
        // connection is left open.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0) return;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            comm.CommandText =
                "select double1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            try
            {
                object koef = comm.ExecuteScalar();
                if (koef != null)
                    this.fKoeficient = decimal.Parse(koef.ToString());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip38::ZarediDaniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fKoeficient = 0;
            }
        }

        // Inserts the coefficient for this account. Without a transaction it uses and closes its
        // own connection. With one it uses the transaction's connection, opens it only if it is
        // closed, and leaves it open.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "insert into schet_pera (pero_id, schet_id, double1) "
                + "values (@pero_id, @schet_id, @double1)";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", this.fKoeficient);

            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // Errors are shown and reported as false rather than thrown.
                MessageBox.Show(ex.Message, "Tip38::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) comm.Connection.Close();
            }

            return true;
        }

        public override bool IztriiDB(SqlTransaction trans)
        {
            // Removal goes through the base account-row delete.
            return this.IztriiSchetDB(trans);
        }

        // Update counterpart of DobaviDB, with the same connection rules. A zero row count still
        // returns true.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "update schet_pera set double1 = @double1 " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@double1", this.fKoeficient);
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);

            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip38::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) comm.Connection.Close();
            }

            return true;
        }

        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // The base template insert must succeed before the coefficient row is added.
            if (!base.DobaviShablonDB(sh_id, trans)) return false;

            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "insert into shablon_pera (pero_id, sh_id, double1) "
                + "values (@pero_id, @sh_id, @double1)";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            comm.Parameters.AddWithValue("@double1", this.fKoeficient);

            try
            {
                // The connection is opened only when there is no transaction, so a passed
                // transaction's connection must already be open.
                if (trans == null)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip38::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) comm.Connection.Close();
            }

            return true;
        }

        public override bool EqualsPoTip(Pero p)
        {
            if (!base.EqualsPoTip(p)) return false;
            // After the base comparison, entries match only if the coefficients are exactly equal;
            // p is cast to Tip38.
            if (this.fKoeficient == ((Tip38)p).koeficient) return true;

            return false;
        }

        public override string[] poleta
        {
            get
            {
                // Labels in the order of the indexer's cases 0 and 1.
                return new string[] { "Коефициент::4", "Сума за месеца::5" };
            }
        }

        public override object this[int index, TipDanni tip]
        {
            get
            {
                // tip is not used. The coefficient is returned unrounded while the amount is
                // rounded to two places away from zero; other indexes give 0.
                switch (index)
                {
                    case 0: return this.fKoeficient;
                    case 1: return Math.Round(this.sumaPero, 2, MidpointRounding.AwayFromZero);
                    default: return 0;
                }
            }
        }
    }
}
