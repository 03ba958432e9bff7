/*
 * Holds one earnings entry of type 37, paid as a number of days times a daily rate, and moves it
 * between a WinForms edit dialog and the schet_pera and shablon_pera tables. The Pero base
 * supplies the dialog controls, the form and the loading hooks. ObrabotiDanni validates two text
 * boxes, stores days and rate in iDni and fStavka, and then updates or inserts the schet_pera row
 * when an account record is attached. The ZarediDanni methods fill the same two fields from the
 * database, either on their own connection or on one the caller has already opened. SmetniSuma
 * multiplies the two fields into the monthly amount.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the type under the group "Начисления" with three field specs. The query lists
    /// every pera row of pero_tip 37 as its code, a dot and its name, paired with pero_id. The
    /// labels match those returned by poleta, in the same order.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления", new string[] { "Дни::3:5", "Ставка::5:15", "Сума за месеца::5:15" }, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 37", podGrID = true)]
    public class Tip37 : Pero //приработни дни
    {
        // Days entered for the month; stored in the int1 column of schet_pera and shablon_pera.
        int iDni;
        // Daily rate; stored in the double1 column of both tables.
        decimal fStavka;

        public Tip37(int pero_id, int schet_id): base(pero_id)
        {
            this.ZarediSchetovodna(schet_id);
        }

        public Tip37(int pero_id, Schetovodna schet) : base(pero_id)
        {
            this.ZarediSchetovodna(schet);
        }

        // The parameterless form sets the type tag to t37 and starts with zero days and a zero
        // rate. The other two constructors leave these to the base constructor and
        // ZarediSchetovodna.
        public Tip37() : base()
        {
            enTipPero = TIP_PERO.t37_ZARDNI_TYPE;

            iDni = 0;
            fStavka = 0;
        }

        public int dni
        {
            get { return iDni; }
            set { iDni = value; }
        }

        public decimal stavka
        {
            get { return fStavka; }
            set { fStavka = value; }
        }

        public override string danni
        {
            // Shown as the day count followed by the word for days, e.g. 12 gives "12 дни".
            get { return iDni + " дни"; }
        }

        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            // Copying to the next month keeps the rate but resets the days to zero before
            // inserting, so the new month starts with no days entered. This also changes the
            // in-memory entry itself.
            this.iDni = 0; 
            return this.DobaviDB(trans);
        }
        public override string pokajiDanni()
        {
            // Right-aligns the code in three characters and pads the name to 32, so entries line
            // up in a list. For example, code 5 gives "  5. ", then the padded name, then "12
            // дни".
            return string.Format("{0,3}. {1,-32}{2}", this.iKodPero, this.sImePero, this.danni);
        }

        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            this.iDniPero = this.iDniPero;

            // The amount depends only on days and rate, rounded to cents with halves away from
            // zero. For example, 3 days at 12.345 gives 37.035, which becomes 37.04.
            return Math.Round((iDni * fStavka), 2, MidpointRounding.AwayFromZero);
        }

        protected override void InitDialog()
        {
            base.InitDialog();

            // The base dialog's third and fourth label-and-box pairs are reused for days and rate,
            // each filled from the current fields.
            label3.Text = "Заработени дни за месеца:";
            label3.Visible = true;

            textBox3.Text = this.iDni.ToString();
            textBox3.Visible = true;

            label4.Text = "Дневна ставка:";
            label4.Show();

            textBox4.Text = this.fStavka.ToString();
            textBox4.Show();

            // Without an account record there is no schedule to read, so the working-days line
            // stays hidden.
            if (this.csSchet == null) return;

            label5.Text = "Работни дни за месеца:";
            label5.Show();

            // Shows the month's working days from the owner's schedule beside the entered days. It
            // is for display only; SmetniSuma does not use it.
            label9.Text = this.csSchet.ownerKad.grafik.rabDni.ToString();
            label9.Show();
        }

        protected override void ObrabotiDanni()
        {
            int dni = 0;
            decimal stavka = 0;
            // Days must parse as a whole number and be zero or more. On failure, DialogResult.None
            // keeps the dialog open and focus returns to the bad box for correction.
            if (!int.TryParse(textBox3.Text, out dni) || dni < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректен брой дни!", form.Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox3.Focus();
                return;
            }

            // The rate is parsed in the current culture's decimal format and must not be negative;
            // the same keep-open handling applies.
            if (!decimal.TryParse(textBox4.Text, out stavka) || stavka < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума за ставка!", form.Text, 
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox4.Focus();
                return;
            }

            // Fields are set only after both inputs pass, so a rejected dialog leaves the previous
            // days and rate untouched.
            this.iDni = dni;
            this.fStavka = stavka;
            
            // With no account record the values stay in memory only and nothing is written.
            if (this.csSchet == null) return;

            // If the account's collection already holds this entry, its row is updated; otherwise
            // a new row is inserted. A failed write turns the dialog result to Cancel, but the new
            // values remain in the fields.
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
            // bSmetnataSuma follows the account's prikliucheniSumi flag. The same flag decides
            // below whether the stored sum and days are read back.
            bSmetnataSuma = this.csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            // double1 holds the rate and int1 the days; double4 and int4 hold a stored amount and
            // day count.
            comm.CommandText =
                "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);

            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();

                // If no row matches, days and rate keep their current values.
                if (reader.Read())
                {
                    this.iDni = (int)reader[1];
                    // The rate goes through its string form and decimal.Parse, so it converts
                    // whatever numeric type the column returns. A null value makes the parse
                    // throw, which lands in the catch that zeroes days and rate.
                    this.fStavka = decimal.Parse(reader[0].ToString());

                    // The stored amount and days are taken over only when the account's
                    // prikliucheniSumi flag is set and double4 is not null.
                    if (this.csSchet.prikliucheniSumi && !reader.IsDBNull(2))
                    {
                        this.fSumaPero = (decimal)reader[2];
                        this.iDniPero = (int)reader[3];
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure shows the message and resets days and rate to zero. Closing the
                // connection in finally also ends the open reader.
                MessageBox.Show(ex.Message, "Tip37::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.iDni = 0;
                this.fStavka = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Same read as the parameterless overload, but on a connection the caller owns and has
        // opened. Only the reader is closed here, leaving the connection open for further loads.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = this.csSchet.prikliucheniSumi;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            comm.CommandText =
                "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);

            SqlDataReader reader = null;
            try
            {
                reader = comm.ExecuteReader();

                if (reader.Read())
                {
                    this.iDni = (int)reader[1];
                    this.fStavka = decimal.Parse(reader[0].ToString());

                    if (this.csSchet.prikliucheniSumi && !reader.IsDBNull(2))
                    {
                        this.fSumaPero = (decimal)reader[2];
                        this.iDniPero = (int)reader[3];
                    }
                }
                // If an exception is thrown before this line, the finally block closes the
                // reader on the caller's connection.
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip37::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.iDni = 0;
                this.fStavka = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            // The base loads its own template data first. An sh_id of 0 stops here, so days and
            // rate stay as they are.
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0) return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            // Template rows keep only rate and days, so no stored amount is read.
            comm.CommandText =
                "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            try
            {
                conn.Open();

                SqlDataReader reader = comm.ExecuteReader();

                if (reader.Read())
                {
                    this.iDni = (int)reader[1];
                    this.fStavka = decimal.Parse(reader[0].ToString());
                }
            }
            catch (Exception ex)
            {
                // On failure both fields are zeroed, as in the account loaders.
                MessageBox.Show(ex.Message, "Tip37::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.iDni = 0;
                this.fStavka = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Connection-sharing variant: reads the same template row on the caller's open connection
        // and closes only its reader.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0) return;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;

            comm.CommandText =
                "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            SqlDataReader reader = null;
            try
            {
                reader = comm.ExecuteReader();

                if (reader.Read())
                {
                    this.iDni = (int)reader[1];
                    this.fStavka = decimal.Parse(reader[0].ToString());
                }
                reader.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip37::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.iDni = 0;
                this.fStavka = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        // Inserts the account row with rate and days. With no transaction it opens and closes its
        // own connection. With a transaction it runs on that transaction's connection, opens it
        // only if it is closed, and leaves it open for the caller to commit or roll back.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "insert into schet_pera (pero_id, schet_id, double1, int1) "
                + "values (@pero_id, @schet_id, @double1, @int1)";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", this.fStavka);
            comm.Parameters.AddWithValue("@int1", this.iDni);

            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                // A duplicate or failing insert is reported in a message box and returns false
                // instead of throwing.
                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip37::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            // Deletion goes through the base removal of the account row.
            return this.IztriiSchetDB(trans);
        }

        // Update counterpart of DobaviDB, with the same connection and transaction rules. A
        // statement that matches no row still returns true, since ExecuteNonQuery does not throw
        // on a zero count.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "update schet_pera set double1 = @double1, int1 = @int1 " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@double1", this.fStavka);
            comm.Parameters.AddWithValue("@int1", this.iDni);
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
                MessageBox.Show(ex.Message, "Tip37::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            // The base template insert must succeed first; if it fails, no shablon_pera row is
            // written.
            if (!base.DobaviShablonDB(sh_id, trans))  return false;

            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, int1) "
                + "values (@pero_id, @sh_id, @double1, @int1)";
            comm.Parameters.AddWithValue("@pero_id", this.iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            comm.Parameters.AddWithValue("@double1", this.fStavka);
            comm.Parameters.AddWithValue("@int1", this.iDni);

            try
            {
                // Here the connection is opened only when there is no transaction, so a
                // transaction's connection must already be open.
                if (trans == null)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip37::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            // Beyond the base comparison, two entries match only when both rate and days are
            // equal; p is cast to Tip37 for this.
            if (this.fStavka == ((Tip37)p).stavka && this.iDni == ((Tip37)p).dni) return true;

            return false;
        }

        public override string[] poleta
        {
            get
            {
                // Column labels in the same order as the indexer's cases 0, 1 and 2.
                return new string[] { "Дни::3", "Ставка::5", "Сума за месеца::5" };
            }
        }

        public override object this[int index, TipDanni tip]
        {
            get
            {
                // tip is not consulted. The rate and the amount are rounded to two places away
                // from zero, and any other index yields 0.
                switch (index)
                {
                    case 0: return this.iDni;
                    case 1: return Math.Round(this.fStavka, 2, MidpointRounding.AwayFromZero);
                    case 2: return Math.Round(this.sumaPero, 2, MidpointRounding.AwayFromZero);
                    default: return 0;
                }
            }
        }
    }
}
