/*
 * Holds an item whose amount is a single entered sum, stored as is and returned unchanged by
 * SmetniSuma. The sum comes from the dialog, where ObrabotiDanni validates and saves it, or from
 * the database through the ZarediDanniSchet and ZarediDanniShablon overloads. DobaviDB, ObnoviDB
 * and DobaviShablonDB write it back to schet_pera or shablon_pera. They use the caller's
 * transaction and connection when given, and a private connection otherwise. RazdeliPero splits
 * the sum between this item and a base item by a ratio of days, so the two parts add up to the old
 * amount before rounding.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the type under a group caption with one column caption. Its query lists the code
    /// and name of each pera row whose pero_tip is 6.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления", new string[] { "Сума::5:15" }, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 6", podGrID = true)]
    public class Tip06 : Pero
    {
        // The entered amount, stored as double1 in both schet_pera and shablon_pera.
        protected decimal fSuma;

        public Tip06(int pero_id, int schet_id) : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip06(int pero_id, Schetovodna schet) : base(pero_id) 
        {
            ZarediSchetovodna(schet);
        }

        // Sets the type and zeroes the sum; the two id-based constructors do neither here.
        public Tip06() : base()
        {
            enTipPero = TIP_PERO.t06_TIP6_TYPE;
            fSuma = 0.0m;
        }

        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }

        public override string danni
        {
            get
            {
                // Uses the current culture's currency format, so the symbol and separators depend
                // on the machine.
                return fSuma.ToString("C");
            }
        }

        public override string pokajiDanni()
        {
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        // The amount is the entered sum itself; the result of the base call is discarded.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            return fSuma;
        }

        // Copies the item into the next month with its sum unchanged, unlike Tip05, which resets
        // its hours first.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        protected override void InitDialog()
        {
            base.InitDialog();

            label1.Text = "Сума:";
            label1.Visible = true;

            // Shown with plain ToString rather than the currency format of danni, because
            // Decimal.TryParse in ObrabotiDanni would reject a currency symbol.
            textBox1.Text = fSuma.ToString();
            textBox1.Visible = true;
        }

        // Rejects text that does not parse or is negative, keeping the dialog open; zero is
        // accepted. The sum is saved only when the item belongs to an account: updated if the
        // account's list holds it, inserted otherwise, with Cancel on a failed write.
        protected override void ObrabotiDanni()
        {
            decimal nSuma = 0;

            if (!Decimal.TryParse(textBox1.Text, out nSuma) || nSuma < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }

            fSuma = nSuma;

            if (csSchet == null)
                return;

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

        // Reads the sum and, when prikliucheniSumi is set and double4 is not NULL, the stored
        // amount and days. With no row, fSuma keeps its value. A NULL double1 makes Decimal.Parse
        // throw, and the catch sets fSuma to 0.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, double4, int4 from schet_pera " +
                               "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try
            {
                conn.Open();
                SqlDataReader rdr = comm.ExecuteReader();
                if (rdr.Read())
                {
                    fSuma = Decimal.Parse(rdr[0].ToString());
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(1))
                    {
                        fSumaPero = (decimal)rdr[1];
                        iDniPero = (int)rdr[2];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip06::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
            finally
            {
                conn.Close();
            }

        }

        // Works on the caller's connection without closing it. The reader is closed on success and
        // in the catch so the connection can run later commands.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, double4, int4 from schet_pera " +
                               "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            SqlDataReader rdr = null;
            try
            {
                rdr = comm.ExecuteReader();
                if (rdr.Read())
                {
                    fSuma = Decimal.Parse(rdr[0].ToString());
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(1))
                    {
                        fSumaPero = (decimal)rdr[1];
                        iDniPero = (int)rdr[2];
                    }
                }
                rdr.Close();
            }
            catch (Exception ex)
            {
                if (rdr != null)
                    rdr.Close();
                MessageBox.Show(ex.Message, "Tip06::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
        }

        // Runs the base loading first and stops for sh_id 0. ExecuteScalar returns null when there
        // is no row, which keeps fSuma. A NULL value becomes an empty string that Decimal.Parse
        // rejects, so fSuma becomes 0.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1 from shablon_pera " +
                               "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            try
            {
                conn.Open();
                object scalar = comm.ExecuteScalar();
                if (scalar != null)
                {
                    fSuma = Decimal.Parse(scalar.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip06::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Runs the query on the caller's connection and leaves it open. The two-argument base
        // overload is the one called here.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0)
                return;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1 from shablon_pera " +
                               "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            try
            {
                object scalar = comm.ExecuteScalar();
                if (scalar != null)
                {
                    fSuma = Decimal.Parse(scalar.ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip06::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fSuma = 0;
            }
        }

        // Inserts only double1 for this item and account. A given transaction supplies the
        // connection, which stays open. Otherwise a private connection is opened and closed in
        // finally. Failures are shown and return false.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            comm.CommandText = "insert into schet_pera (pero_id, schet_id, double1) " +
                               "values (@pero_id, @schet_id, @double1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", fSuma);
            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip06::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        // Deletion is delegated to IztriiSchetDB of the base.
        public override bool IztriiDB(SqlTransaction trans)
        {
            return IztriiSchetDB(trans);
        }

        // Only double1 is updated. The affected row count is ignored, so a missing row still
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
            comm.Parameters.AddWithValue("@double1", fSuma);
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip06::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        // Writes the base template row first and returns false if that fails. The connection is
        // opened only when no transaction is given.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (base.DobaviShablonDB(sh_id, trans) == false)
                return false;

            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            comm.CommandText = "insert into shablon_pera (pero_id, sh_id, double1) values (@pero_id, @sh_id, @double1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            comm.Parameters.AddWithValue("@double1", fSuma);
            try
            {
                if (trans == null)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip06::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        // Equal by type when the base check passes and the sums match. Decimal equality ignores
        // scale, so 5.0 equals 5.00.
        public override bool EqualsPoTip(Pero p)
        {
            if (!base.EqualsPoTip(p))
                return false;

            if (fSuma == ((Tip06)p).suma)
                return true;
            else
                return false;
        }

        // One caption, matching the single value the indexer returns.
        public override string[] poleta
        {
            get 
            { 
                string[] poleta = { "Сума::5" };
                return poleta;
            }
        }

        public override object this[int index, TipDanni tip]
        {
            get 
            {
                // The same rounded amount is returned for every index and tip, rounded half away
                // from zero to two places.
                return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
            }
        }

        // Gives this item the share dniNova / dniObsto of its current sum, rounded to cents, and
        // lowers the base item's sum by that share. Example: 300 over 30 days, split at 10 days,
        // gives 100.00 here, and a base holding 300 keeps 200. A dniObsto of 0 throws
        // DivideByZeroException.
        internal override void RazdeliPero(int dniObsto, int dniNova, Pero bazovoPero, SqlTransaction trans)
        {
            fSuma = Math.Round(fSuma / dniObsto * dniNova, 2, MidpointRounding.AwayFromZero);
            // The cast throws InvalidCastException if the base item is not a Tip06.
            Tip06 baza = (Tip06)bazovoPero;
            baza.fSuma = baza.fSuma - fSuma;

            // Without a transaction both amounts change only in memory. The base row is updated
            // before this item is inserted, and a failure of either call throws.
            if (trans != null)
            {
                if (!baza.ObnoviDB(trans) || !this.DobaviDB(trans))
                    throw new InvalidOperationException("Tip06::RazdeliPero");
            }
        }
    }
}
