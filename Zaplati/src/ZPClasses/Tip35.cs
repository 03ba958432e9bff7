/*
 * Keeps one pero entry made of a child count and a decimal value held in fProcent, stored per
 * schet in the schet_pera columns int1 and double1 and per template in shablon_pera. There is no
 * paid flag, and int2 is never written or read. In the dialog, InitDialog fills textBox3 and
 * textBox4 and ObrabotiDanni then validates them and inserts or updates the row. The load methods
 * read the same two columns back, plus double4 and int4 when the schet's prikliucheniSumi flag is
 * set. A DB method owns a connection only when no transaction is passed; otherwise it uses the
 * transaction's connection and leaves it open.
 */
using System;
using System.Windows.Forms;

using Zaplati.ZPGlobal;
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Marked [Serializable] so the count and value below go along when the object is serialized.
    /// </summary>
    [Serializable]
    public class Tip35 : Pero
    {
        /// <summary>
        /// The base constructor loads the pero, then the schet with that id is attached. The
        /// parameterless constructor does not run here, so the fields start at 0 until they are
        /// loaded.
        /// </summary>
        public Tip35(int pero_id, int schet_id) :
            base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }
        /// <summary>
        /// Same as the constructor above, but it attaches a Schetovodna object that is already
        /// loaded.
        /// </summary>
        public Tip35(int pero_id, Schetovodna schet) :
            base(pero_id)
        {
            ZarediSchetovodna(schet);
        }
		/// <summary>
		/// Sets the type tag to the t35 value and clears the count and value.
		/// </summary>
		public Tip35()
		{
			enTipPero = TIP_PERO.t35_DECAINV_TYPE;
			iBroiDeca = 0;
			fProcent = 0.0M;
		}					// Tip35 konstruktor
		/// <summary>
		/// Child count, stored in int1; ObrabotiDanni accepts only zero or more.
		/// </summary>
		private int iBroiDeca;
		public int broiDeca
		{						// Parametur za broja deca
			get { return iBroiDeca; }
			set { iBroiDeca = value; }
		}
		/// <summary>
		/// Value stored in double1 and edited through textBox4; ObrabotiDanni refuses a negative
		/// value.
		/// </summary>
		private decimal fProcent;
		public decimal procent
		{
			get { return fProcent; }
			set { fProcent = value; }
		}
		/// <summary>
		/// Short list text; for example, 2 children give "2 деца".
		/// </summary>
		public override string danni
		{
			get { return iBroiDeca+" деца"; }
		}
		/// <summary>
		/// Inserts pero_id, schet_id, double1 and int1 for the attached schet, so csSchet must be
		/// set. An error is shown and returned as false, not rethrown.
		/// </summary>
		public override bool DobaviDB(SqlTransaction trans)
		{
			SqlCommand comm = new SqlCommand();
			if (trans == null)
				comm.Connection = new SqlConnection(Global.strPredprConn);
			else
				comm.Connection = trans.Connection;
			// A command must be enlisted in the connection's pending transaction or it will not
			// execute; with trans null this has no effect.
			comm.Transaction = trans;
			comm.CommandText = "insert into schet_pera(pero_id, schet_id, double1, " +
					"int1) values (@pero_id, @schet_id, @double1, @int1)";
			comm.Parameters.AddWithValue("@pero_id", iPero_id);
			comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
			comm.Parameters.AddWithValue("@double1", fProcent);
			comm.Parameters.AddWithValue("@int1", iBroiDeca);
			try
			{
				// The connection is opened only if it is closed, so the same code serves a fresh
				// connection and a transaction's open one.
				if (comm.Connection.State == System.Data.ConnectionState.Closed)
					comm.Connection.Open();
				comm.ExecuteNonQuery();

				return true;
			}
			catch (System.Exception Ex)
			{
				MessageBox.Show(Ex.Message, "Tip35::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				// Only a connection created here is closed; the caller keeps a transaction's
				// connection.
				if (trans == null)
					comm.Connection.Close();
			}					// finally				
		}			// DobaviDB
		/// <summary>
		/// Delegates to the base IztriiSchetDB with the same transaction.
		/// </summary>
		public override bool IztriiDB(SqlTransaction trans)
		{
			return IztriiSchetDB(trans);
		}		//IztriiDB
		/// <summary>
		/// Rewrites double1 and int1 of the row matched by pero_id and schet_id. If no row matches,
		/// nothing changes and true is still returned.
		/// </summary>
		public override bool ObnoviDB(SqlTransaction trans)
		{
			SqlCommand comm = new SqlCommand();
			if (trans == null)
				comm.Connection = new SqlConnection(Global.strPredprConn);
			else
				comm.Connection = trans.Connection;
			comm.Transaction = trans;
			comm.CommandText = "update schet_pera set double1 = @double1, " +
							   "int1 = @int1 where pero_id = @pero_id and schet_id = @schet_id";
			comm.Parameters.AddWithValue("@double1", fProcent);
			comm.Parameters.AddWithValue("@int1", iBroiDeca);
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
				MessageBox.Show(Ex.Message, "Tip35::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
					comm.Connection.Close();
			}					// finally				
		}			// ObnoviDB
		/// <summary>
		/// Writes the base template part first and stops with false if it fails.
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
					"int1) values (@pero_id, @sh_id, @double1, @int1)";
			comm.Parameters.AddWithValue("@pero_id", iPero_id);
			comm.Parameters.AddWithValue("@sh_id", sh_id);
			comm.Parameters.AddWithValue("@double1", fProcent);
			comm.Parameters.AddWithValue("@int1", iBroiDeca);
			try
			{
				// The connection is opened only when it was created here, so a passed
				// transaction's connection must already be open.
				if (trans == null)
					comm.Connection.Open();
				comm.ExecuteNonQuery();

				return true;
			}
			catch (System.Exception Ex)
			{
				MessageBox.Show(Ex.Message, "Tip35::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			finally
			{
				if (trans == null)
					comm.Connection.Close();
			}					// finally				
		}			// DobaviShablonDB
		/// <summary>
		/// Inserts the current values under whatever schet csSchet points to at the time of the
		/// call.
		/// </summary>
		public override bool KopiraiSlMesec(SqlTransaction trans)
		{
			return DobaviDB(trans);
		}
		/// <summary>
		/// The code is right-aligned in 3 characters and the name left-aligned in 32, followed by
		/// danni.
		/// </summary>
		public override string pokajiDanni()
		{
			return string.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
		}							// pokajiDanni

		protected override decimal SmetniSuma()
		{
			base.SmetniSuma();
			throw new System.NotImplementedException("Tip35::SmetniSuma ne e implementiran!");
		}
		/// <summary>
		/// checkBox2 is not shown, because this entry has no paid flag. The working-days line
		/// appears only when a schet is attached, because it is read through
		/// csSchet.ownerKad.grafik.
		/// </summary>
		protected override void InitDialog()
		{
			base.InitDialog();
			this.label3.Text = "Брой деца:";
			this.label3.Show();
			this.textBox3.Text = this.iBroiDeca.ToString();
			this.textBox3.Show();
			this.label4.Text = "Обща сума за децата:";
			this.label4.Show();
			this.textBox4.Text = this.fProcent.ToString();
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
		}					// InitDialog
		/// <summary>
		/// Validates textBox4 and then textBox3. On bad input, DialogResult is set to None so the
		/// form stays open with focus on that box, and the fields are left unchanged.
		/// </summary>
		protected override void ObrabotiDanni()
		{
			decimal clFloat;
			int iBrDeca;
			// For example, "-1" or an empty box is refused, while "0" is accepted.
			if (!decimal.TryParse(textBox4.Text, out clFloat) || clFloat < 0.0M)
			{
				MessageBox.Show(form, "Въвели сте некоректен процент!",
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
			// The fields are assigned only after both checks pass.
			fProcent = clFloat;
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
				{ form.DialogResult = DialogResult.Cancel; }
			}				// if csSchet
		}					// ObrabotiDanni
        /// <summary>
        /// Reads this entry from schet_pera on a connection of its own. A missing row leaves the
        /// fields as they were, and any error resets them to 0. bSmetnataSuma is set before the
        /// query, so it follows the schet's flag even when the read fails.
        /// </summary>
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = this.csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera "
                             + "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    // Parsed from the value's text, so double1 does not have to arrive as a
                    // decimal.
                    fProcent = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];
                    // double4 is at index 2 and int4 at index 3 because this select has no int2
                    // column.
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(2))
                    {
                        fSumaPero = (decimal)reader[2];
                        iDniPero = (int)reader[3];
                    }
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip35::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fProcent = 0.0M;
                this.iBroiDeca = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Same read, on a connection the caller supplies already open; only the reader is closed
        /// here.
        /// </summary>
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = this.csSchet.prikliucheniSumi;
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera "
                             + "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            SqlDataReader reader = null;
            try
            {
                reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    fProcent = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];

                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(2))
                    {
                        fSumaPero = (decimal)reader[2];
                        iDniPero = (int)reader[3];
                    }
                }
                // Closing the reader inside try frees the connection for the caller's next
                // command; the finally covers the error path.
                reader.Close();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip35::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fProcent = 0.0M;
                this.iBroiDeca = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }
        /// <summary>
        /// Loads the template values after the base part. When sh_id is 0, it stops after the base
        /// call and leaves the count and value untouched. Errors reset both to 0.
        /// </summary>
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0)
                return;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1 from shablon_pera "
                             + "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                SqlDataReader reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    fProcent = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];
                }
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip35::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fProcent = 0.0M;
                this.iBroiDeca = 0;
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
            comm.CommandText = "select double1, int1 from shablon_pera "
                             + "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader reader = null;
            try
            {
                reader = comm.ExecuteReader();
                if (reader.Read())
                {
                    fProcent = decimal.Parse(reader[0].ToString());
                    iBroiDeca = (int)reader[1];
                }
                reader.Close();
            }
            catch (System.Exception Ex)
            {
                MessageBox.Show(Ex.Message, "Tip35::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.fProcent = 0.0M;
                this.iBroiDeca = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }       // ZarediDanniShablon
    }           // Tip35 class DECAINV-Деца инвалиди
}
