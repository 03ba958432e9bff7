/*
 * Keeps one pero entry made of a child count, an extra sum and a paid flag, stored per schet in
 * the schet_pera columns int1, double1 and int2 and per template in shablon_pera. In the dialog,
 * InitDialog fills the controls and ObrabotiDanni then validates them and writes the row, using
 * ObnoviDB if the schet already holds this pero and DobaviDB if not. The load methods read the
 * same three fields back, and SmetniSuma turns them into an amount. A DB method that gets no
 * transaction opens and closes its own connection; given one, it runs on the transaction's
 * connection and leaves it open.
 */
using System;
using Zaplati.ZPGlobal;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Marked [Serializable] so the count, sum and paid flag below go along when the object is
    /// serialized.
    /// </summary>
    [Serializable]
    public class Tip34 : Pero
    {
        /// <summary>
        /// The base constructor loads the pero by id, then the schet with that id is attached. The
        /// parameterless constructor below does not run here, so the fields start at their type
        /// defaults (0, 0, false) until they are loaded.
        /// </summary>
        public Tip34(int pero_id, int schet_id) :
            base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }
        /// <summary>
        /// Same as the constructor above, but it attaches a Schetovodna object that is already
        /// loaded instead of looking it up by id.
        /// </summary>
        public Tip34(int pero_id, Schetovodna schet) :
            base(pero_id)
        {
            ZarediSchetovodna(schet);
        }
        /// <summary>
        /// Sets the type tag to the t34 value and clears the count and sum; bIzplatena keeps its
        /// default of false.
        /// </summary>
        public Tip34()
        {
            enTipPero = TIP_PERO.t34_DETNADB_TYPE;
            iBroiDeca = 0;
            fSuma = 0.0M;
        }
        /// <summary>
        /// Child count, stored in int1 and multiplied by the per-child base in SmetniSuma;
        /// ObrabotiDanni accepts only zero or more.
        /// </summary>
        private int iBroiDeca;
        public int broiDeca
        {                       // Parametur za broja deca
            get { return iBroiDeca; }
            set { iBroiDeca = value; }
        }
        /// <summary>
        /// Extra amount added on top of the per-child part, stored in double1; ObrabotiDanni
        /// refuses a negative value.
        /// </summary>
        private decimal fSuma;
        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }
        /// <summary>
        /// Paid flag, written to int2 as 1 or 0 and read back as true only when int2 is exactly 1.
        /// </summary>
        private bool bIzplatena;
        public bool izplatena
        {                       // True ako e izplatena sumata
            get { return bIzplatena; }
            set { bIzplatena = value; }
        }
        /// <summary>
        /// Short list text; for example, 3 children give "3 деца".
        /// </summary>
        public override string danni
        {
            get { return iBroiDeca + " деца"; }
        }
        /// <summary>
        /// Inserts this entry's row into schet_pera for the attached schet, so csSchet must be set.
        /// An error is shown in a message box and returned as false; it is not rethrown, so callers
        /// must check the result.
        /// </summary>
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            // With a transaction pending on the connection, SqlCommand will only execute if the
            // command is enlisted in it. With trans null this assignment is harmless.
            comm.Transaction = trans;
            comm.CommandText = "insert into schet_pera(pero_id, schet_id, double1, " +
                    "int1, int2) values (@pero_id, @schet_id, @double1, @int1, @int2)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", fSuma);
            comm.Parameters.AddWithValue("@int1", iBroiDeca);
            comm.Parameters.AddWithValue("@int2", bIzplatena ? 1 : 0);
            try
            {
                // The connection is opened only if it is closed, so one path works both for a
                // fresh connection and for a transaction's connection that is already open.
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip34::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection made here is closed; a transaction's connection stays open for
                // the caller to commit or roll back.
                if (trans == null)
                    comm.Connection.Close();
            }                   // finally				
        }       // DobaviDB
        /// <summary>
        /// Delegates to the base IztriiSchetDB with the same transaction; no Tip34-specific columns
        /// are handled here.
        /// </summary>
        public override bool IztriiDB(SqlTransaction trans)
        {
            return IztriiSchetDB(trans);
        }       // IztriiDB
        /// <summary>
        /// Rewrites double1, int1 and int2 of the row matched by pero_id and schet_id. If no row
        /// matches, nothing changes and the method still returns true, because the affected-row
        /// count is not checked.
        /// </summary>
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            comm.CommandText = "update schet_pera set double1 = @double1, int1 = @int1, int2 = @int2 " +
                               "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@double1", fSuma);
            comm.Parameters.AddWithValue("@int1", iBroiDeca);
            comm.Parameters.AddWithValue("@int2", bIzplatena ? 1 : 0);
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip34::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }                   // finally				
        }       // ObnoviDB
        /// <summary>
        /// Writes the base template part first; if that fails, no shablon_pera row is added. Unlike
        /// DobaviDB, it opens the connection only when it created it, so a passed transaction's
        /// connection must already be open.
        /// </summary>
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
            comm.CommandText = "insert into shablon_pera(pero_id, sh_id, double1, " +
                    "int1, int2) values (@pero_id, @sh_id, @double1, @int1, @int2)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            comm.Parameters.AddWithValue("@double1", fSuma);
            comm.Parameters.AddWithValue("@int1", iBroiDeca);
            comm.Parameters.AddWithValue("@int2", bIzplatena ? 1 : 0);
            try
            {
                if (trans == null)
                    comm.Connection.Open();
                comm.ExecuteNonQuery();

                return true;
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip34::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }                   // finally				
        }       // DobaviShablonDB
        /// <summary>
        /// Inserts the current values under whatever schet csSchet points to at the time of the
        /// call.
        /// </summary>
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }       // KopiraiSlMesec
        /// <summary>
        /// The code is right-aligned in 3 characters and the name left-aligned in 32. For example,
        /// code 7 gives "  7. " followed by the padded name and then danni.
        /// </summary>
        public override string pokajiDanni()
        {
            return string.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }       // pokajiDanni
        /// <summary>
        /// Amount = per-child base from the schet's promBazi × child count + fSuma. For example, a
        /// base of 50.00, 2 children and fSuma 10.00 give 110.00. The base result is discarded. A
        /// NotImplementedException from the chain is shown and turns the result into 0.
        /// </summary>
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            try
            { return this.csSchet.schetovodni.promBazi.detski * iBroiDeca + fSuma; }
            catch (System.NotImplementedException Ex)
            { MessageBox.Show(Ex.Message, "Tip34::SmetniSuma", MessageBoxButtons.OK, MessageBoxIcon.Error); }
            return 0.0M;
        }
        /// <summary>
        /// Fills the shared dialog controls: checkBox2 holds the paid flag, textBox3 the count and
        /// textBox4 the sum. The working-days line appears only when a schet is attached, because
        /// it is read through csSchet.ownerKad.grafik.
        /// </summary>
        protected override void InitDialog()
        {
            base.InitDialog();
            this.checkBox2.Text = "Изплатена сума";
            this.checkBox2.Show();
            this.label3.Text = "Брой деца:";
            this.label3.Show();
            this.textBox3.Text = this.iBroiDeca.ToString();
            this.textBox3.Show();
            this.label4.Text = "Обща сума за децата:";
            this.label4.Show();
            this.textBox4.Text = this.fSuma.ToString();
            this.textBox4.Show();
            if (this.csSchet != null)
            {
                this.label5.Text = "Работни дни за месеца:";
                this.label5.Show();
                this.label9.Text = this.csSchet.ownerKad.grafik.rabDni.ToString();
                this.label9.Show();
                this.label6.Text = "Дни без детски надбавки:";
                this.label6.Show();
            }
        }       // InitDialog
        /// <summary>
        /// Runs when the dialog is confirmed and, if a schet is attached, saves at once. Invalid
        /// input sets DialogResult to None, so the form stays open with focus on the bad box, and
        /// the fields are left unchanged.
        /// </summary>
        protected override void ObrabotiDanni()
        {
            decimal clFloat;
            int iBrDeca;
            // The sum is checked before the count, so if both are bad only the sum warning
            // appears. For example, "-5" and "abc" are refused, while "0" is accepted.
            if (!decimal.TryParse(textBox4.Text, out clFloat) || clFloat < 0.0M)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!",
                        form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox4.Focus();
                return;
            }
            if (!int.TryParse(textBox3.Text, out iBrDeca) || iBrDeca < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректен брой деца!",
                        form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox3.Focus();
                return;
            }
			// The fields are assigned only after both checks pass, so a refused entry never leaves
			// them partly updated.
			bIzplatena = this.checkBox2.Checked;
            fSuma = clFloat;
            iBroiDeca = iBrDeca;
            if (this.csSchet != null)
            {
                // If the schet's list already holds this pero, the row is updated; otherwise it is
                // inserted. Either failure sets DialogResult to Cancel.
                if (schetovodna.pera.SadarjaPero(this))
                {
                    if (!ObnoviDB(null))
                    { form.DialogResult = DialogResult.Cancel; return; }
                }
                else if (!DobaviDB(null))
                { 
					form.DialogResult = DialogResult.Cancel; 
				}
            }               // if csSchet
        }       // ObrabotiDanni

        /// <summary>
        /// Reads this entry from schet_pera on a connection of its own. A missing row leaves the
        /// fields as they were, and any error resets them to 0, 0 and false. double4 and int4 go
        /// into fSumaPero and iDniPero only when csSchet.prikliucheniSumi is true and double4 is
        /// not null.
        /// </summary>
        protected override void ZarediDanniSchet()
        {
            // Set before the query, so bSmetnataSuma follows the schet's flag even when the read
            // fails.
            bSmetnataSuma = this.csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, int2, double4, int4 from schet_pera "
                             + "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    // Parsed from the value's text rather than cast, so double1 does not have to
                    // arrive as a decimal.
                    fSuma = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];
                    bIzplatena = ((int)reader[2] == 1) ? true : false;
                    if(csSchet.prikliucheniSumi && !reader.IsDBNull(3))
                    {
                        fSumaPero = (decimal)reader[3];
                        iDniPero = (int)reader[4];
                    }
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip34::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fSuma = 0.0M;
                this.iBroiDeca = 0;
                this.bIzplatena = false;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Same read, on a connection the caller supplies already open; only the reader is closed
        /// here, so the caller can keep using the connection.
        /// </summary>
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = this.csSchet.prikliucheniSumi;
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, int2, double4, int4 from schet_pera "
                             + "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            SqlDataReader reader = null;
            try
            {
                reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    fSuma = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];
                    bIzplatena = ((int)reader[2] == 1) ? true : false;
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(3))
                    {
                        fSumaPero = (decimal)reader[3];
                        iDniPero = (int)reader[4];
                    }
                }
                // Closing the reader inside try frees the connection for the caller's next
                // command; the finally covers the error path.
                reader.Close();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip34::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fSuma = 0.0M;
                this.iBroiDeca = 0;
                this.bIzplatena = false;
            }
            finally
            {
                if (reader != null)
                    reader.Close();
            }
        }

        /// <summary>
        /// Loads the template values after the base part. When sh_id is 0, it stops after the base
        /// call and leaves the three fields untouched. Errors reset them to 0, 0 and false, and a
        /// missing row leaves them as they were.
        /// </summary>
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0)
                return;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, int2 from shablon_pera "
                             + "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    fSuma = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];
                    bIzplatena = ((int)reader[2] == 1) ? true : false;
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip34::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fSuma = 0.0M;
                this.iBroiDeca = 0;
                this.bIzplatena = false;
            }
            finally
            {
                conn.Close();
            }                   // try - catch - finally
        }       // ZarediDanniShablon
        /// <summary>
        /// Same template read, on a caller-owned open connection; only the reader is closed here.
        /// </summary>
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, int2 from shablon_pera "
                             + "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader reader = null;
            try
            {
                reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    fSuma = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];
                    bIzplatena = ((int)reader[2] == 1) ? true : false;
                }
                reader.Close();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip34::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fSuma = 0.0M;
                this.iBroiDeca = 0;
                this.bIzplatena = false;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }       // ZarediDanniShablon
    }           // Tip34 class DETNADB-Детски надбавки
}
