/*
 * Represents a payroll item of type 70, an accrual paid as a fixed amount per day. The per-day
 * rate is kept in fSumaNaDen and stored in the double1 column, in schet_pera for an account and in
 * shablon_pera for a template. The loaders read that rate back from either table, along with the
 * stored monthly sum and day count once the account's sums are finalized. SmetniSuma multiplies
 * the rate by a day count taken from the employee's schedule or from days worked. The dialog lets
 * the user edit the rate, validates it and then updates or inserts the account row, while the
 * indexer exposes the rate and the monthly sum.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlTypes;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The attribute groups this type with two column headings matching the poleta strings. Its
    /// query lists each item of type 70 as a three-character code, a dot and its name, with its id.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления", 
        new string[] { "Сума на ден::5:15", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 70",
        podGrID = true)]
    public class Tip70 : Pero
    {
        // Persisted as double1 in both schet_pera and shablon_pera, and compared in EqualsPoTip.
        decimal fSumaNaDen;		//сума на ден

        #region Конструктори

        // Passes the item id to the base, then loads the account by its id.
        public Tip70(int pero_id, int schet_id) : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        // Like the other constructor this one chains to base(pero_id), so the pero_id
        // argument is passed to the base class here.
        public Tip70(int pero_id, Schetovodna schet) : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // A new item starts with a rate of 0 and no loaded account.
        public Tip70() 
        {
            enTipPero = TIP_PERO.t70_NOFOOD_TYPE;
            fSumaNaDen = new decimal(0);
        }

        #endregion

        #region Открити Property-та

        public decimal sumaNaDen
	    {
            get { return fSumaNaDen; }
            set { fSumaNaDen = value; }
        }

        // Formats the rate with two decimals and a per-day suffix, so 5.5 becomes 5.50лв/ден.
        public override string danni
	    {
		    get { return fSumaNaDen.ToString("0.00") + "лв/ден";}
	    }
    	
        #endregion

        #region Интерфейс за работа с БД

        // Copying into the next month inserts a new schet_pera row carrying the current rate
        // through DobaviDB.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        #endregion

        #region Имлементирани абстрактни функции

        public override string pokajiDanni()
        {
            // The code is right-aligned in three characters and the name left-aligned and padded
            // to 32, followed by the danni text. For example, code 7 is written as "  7. " before
            // the name.
            return string.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        #endregion

        #region Фунции, дефинирани в останалите класове

        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            // For a full month the day count is the schedule's working days from otDen to the end
            // date's day; otherwise it is the days actually worked in that range. The count is
            // kept in iDniPero, and the amount is rate times days, so 5.50 a day for 20 days gives
            // 110.00. The base result is discarded.
            if (csSchet.palenMesec)
                iDniPero = csSchet.ownerKad.grafik.RabDniPeriod(csSchet.otDen, csSchet.doData.Day);
            else
                iDniPero = csSchet.ownerKad.GetOtrDni(csSchet.otDen, csSchet.doData.Day);
            return fSumaNaDen * iDniPero;
        }

        protected override void InitDialog()
        {
            base.InitDialog();

            // The rate field is filled and shown even when no account is loaded. The worked-days
            // label needs an account and is skipped without one.
            label4.Text = "Сума на ден:";
            label4.Show();
            textBox4.Text = fSumaNaDen.ToString("0.00");
            textBox4.Show();

            if (csSchet == null)
                return;

            label5.Text = "Отработени дни за месеца:";
            label5.Show();
            // The label always shows worked days from GetOtrDni, even for a full month where
            // SmetniSuma uses the schedule's working days instead.
            label9.Text = csSchet.ownerKad.GetOtrDni(csSchet.otDen,
                csSchet.doData.Day).ToString();
            label9.Show();
        }

        protected override void ObrabotiDanni()
        {
            decimal fSuma = 0;
            // Text that does not parse as a decimal, or that is negative such as -3, is rejected,
            // while 0 is accepted. Setting DialogResult.None keeps the dialog open, and focus
            // returns to the field.
            if (!decimal.TryParse(textBox4.Text, out fSuma) || fSuma < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox4.Focus();
                return;
            }
            
            fSumaNaDen = fSuma;

            // Without an account the new rate stays in memory only.
            if (csSchet == null)
                return;

            // If the item is already in the account's set, its double1 is updated; otherwise a row
            // is inserted. Either failure turns the dialog result into Cancel.
            if (schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null))
                {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else if (!DobaviDB(null))
            {
                form.DialogResult = DialogResult.Cancel;
                return;
            }
        }

        protected override void ZarediDanniSchet()
        {
            // The rate in double1 is read whatever the account's state. double4 and int4 are taken
            // only when sums are finalized and double4 is not null. Any error is shown and resets
            // the rate to 0, and a missing row leaves all fields unchanged.
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, double4, int4 from schet_pera " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fSumaNaDen = decimal.Parse(rdr[0].ToString());
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(1))
                    {
                        fSumaPero = (decimal)rdr[1];
                        iDniPero = (int)rdr[2];
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip70::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaNaDen = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Performs the same read on the caller's connection, which must be open and is left open.
        // The reader is closed in finally on every path.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, double4, int4 from schet_pera " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader rdr = null;
            try
            {
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fSumaNaDen = decimal.Parse(rdr[0].ToString());
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(1))
                    {
                        fSumaPero = (decimal)rdr[1];
                        iDniPero = (int)rdr[2];
                    }
                }
                rdr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip70::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaNaDen = 0;
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
        }

        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            // The base template data loads first, and a template id of 0 stops there without a
            // query. ExecuteScalar returns null when no row matches, which keeps the current rate.
            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1 from shablon_pera " +
                "where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                object obj = cmd.ExecuteScalar();
                if (obj != null)
                    fSumaNaDen = decimal.Parse(obj.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip70::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaNaDen = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            // Works like the overload above but uses the caller's open connection, which is
            // neither opened nor closed here. A read error still resets the rate to 0.
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1 from shablon_pera " +
                "where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                object obj = cmd.ExecuteScalar();
                if (obj != null)
                    fSumaNaDen = decimal.Parse(obj.ToString());
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip70::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSumaNaDen = 0;
            }
        }

        public override bool DobaviDB(SqlTransaction trans)
        {
            // Inserts the link row together with the rate. With no transaction a connection is
            // opened here and closed in finally; with a transaction, that transaction's connection
            // is used and left open.
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText = "insert into schet_pera (pero_id, schet_id, " +
                "double1) values (@pero_id, @schet_id, @double1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", fSumaNaDen);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip70::DobaviDB", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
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
            // Deletion is delegated entirely to the base IztriiSchetDB.
            return base.IztriiSchetDB(trans);
        }

        public override bool ObnoviDB(SqlTransaction trans)
        {
            // Only double1 is changed, for the row matching this item and account. An update that
            // matches no row raises no error and still returns true.
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText = "update schet_pera set double1 = @double1 where " +
                "pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", fSumaNaDen);
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip70::ObnoviDB", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // A shablon_pera row with the rate is added only after the base template insert
            // succeeds. The connection is opened only when no transaction is passed, so a
            // transaction's connection must already be open.
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;

            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText = "insert into shablon_pera (pero_id, sh_id, " +
                "double1) values (@pero_id, @sh_id, @double1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", fSumaNaDen);
            try
            {
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip70::DobaviShablonDB", MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;
        }

        public override bool EqualsPoTip(Pero p)
        {
            // Beyond the base comparison, two items match only if their rates are equal, so 5.00
            // and 5.50 differ.
            if (!base.EqualsPoTip(p))
                return false;

            if (this.fSumaNaDen != ((Tip70)p).sumaNaDen)
                return false;

            return true;
        }

        #endregion

        #region Indexer

        public override string[] poleta
        {
            get
            {
                string[] str = new string[2];
                str[0] = "Сума на ден::5";
                str[1] = "Сума за месеца::5";
                return str;
            }
        }

        // Index 0 gives the rate and index 1 the monthly sum, both rounded to two places with
        // midpoints away from zero. Other indexes return 0, and tip is ignored.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case (0): return Math.Round(fSumaNaDen, 2, MidpointRounding.AwayFromZero);
                    case (1): return Math.Round(this.sumaPero, 2, MidpointRounding.AwayFromZero);
                    default: return 0;
                }
            }
        }

        #endregion
    }
}
