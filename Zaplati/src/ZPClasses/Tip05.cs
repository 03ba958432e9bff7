/*
 * Holds an item with three inputs (hours, a percent and a variant index from 0 to 2) and turns
 * them into an amount. The variant picks a base amount, the base is divided by a divisor, and the
 * result is scaled by percent / 100 and by the hours. The inputs come either from the edit dialog,
 * where InitDialog fills the controls and ObrabotiDanni validates and saves them, or from the
 * database through the ZarediDanniSchet and ZarediDanniShablon overloads. DobaviDB, ObnoviDB and
 * DobaviShablonDB write the same three values to schet_pera or shablon_pera. They use the caller's
 * transaction and its connection when one is given, and a private connection otherwise.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the type under a group caption with four column captions. Its query lists the code
    /// and name of each pera row whose pero_tip is 5, together with its pero_id.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления", new string[] { "Часове::4:6", "Процент::8:7", "Вариант::1:20", "Сума за месеца::5:15" },
   "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 5", podGrID = true)]
    public class Tip05 : Pero
    {
        // Hours entered in the dialog, stored as double1. SmetniSuma also rounds them into
        // iDniPero, and KopiraiSlMesec resets them to 0.
        private decimal fChasove;
        // Percent applied to the per-unit amount in SmetniSuma, stored as double2.
        private decimal fProcent;
        // Selects the base used by SmetniSuma: 0, 1 or 2, the same positions as the three combo
        // box items. Stored as int1.
        private int iVariant;

        public Tip05(int pero_id, int schet_id) : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip05(int pero_id, Schetovodna schet) : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // The only constructor that sets enTipPero and zeroes the three inputs itself; the other
        // two constructors do neither here.
        public Tip05() : base()
        {
            enTipPero = TIP_PERO.t05_IZVTRUD_TYPE;
            fChasove = fProcent = 0.0m;
            iVariant = 0;
        }

        public decimal chasove
        {
            get { return fChasove; }
            set { fChasove = value; }
        }

        public decimal procent
        {
            get { return fProcent; }
            set { fProcent = value; }
        }

        public int variant
        {
            get { return iVariant; }
            set { iVariant = value; }
        }

        // Short summary of percent and hours: fProcent 50 and fChasove 4 give "50%,4ч.". Decimal
        // ToString keeps the stored scale and uses the current culture, so 4.50 shows as "4.50" or
        // "4,50".
        public override string danni
        {
            get
            {
                return String.Format("{0}%,{1}ч.", fProcent.ToString(), fChasove.ToString());
            }
        }

        public override string pokajiDanni()
        {
            // Fixed-width line: the code is right-aligned in 3 characters, the name is
            // left-aligned and padded to 32, and danni follows.
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        // Computes base / divisor * percent / 100 * hours, where the base depends on iVariant.
        // Example: base 1760 and divisor 176 give 10; with percent 50 and hours 4 the result is 10
        // * 50 / 100 * 4 = 20.
        protected override decimal SmetniSuma()
        {
            // The result of the base implementation is discarded; only the value computed below is
            // returned.
            base.SmetniSuma();

            // A grafik.rs of 6 picks srMesKoef6; every other value picks srMesKoef5.
            decimal rsKoef = (csSchet.grafik.rs == 6) ? csSchet.schetovodni.promBazi.srMesKoef6 : csSchet.schetovodni.promBazi.srMesKoef5;
            decimal baza = 0;
            decimal srDnevenko = 0;
            decimal fSumaZaMes = 0;

            // A variant outside 0 to 2 leaves baza at 0, so the amount is 0.
            if (iVariant == 0)
            {
                baza = csSchet.fSumaOZ;
            }
            else if (iVariant == 1)
            {
                try
                {
                    // clStariSumi is indexed by year and then by a zero-based month, so the month
                    // before rabMesec sits at Month - 2. For March (Month 3) that is index 1,
                    // February; in January it is index 11 of the previous year.
                    if (csSchet.rabMesec.Month == 1)
                        baza = csSchet.clStariSumi[csSchet.rabMesec.Year - 1][11][StariSumiPole.bazaPO_PMSuma];
                    else
                        baza = csSchet.clStariSumi[csSchet.rabMesec.Year][csSchet.rabMesec.Month - 2][StariSumiPole.bazaPO_PMSuma];
                }
                catch (NullReferenceException)
                {
                    // A missing year or month that surfaces as NullReferenceException gives a base
                    // of 0. Other exception types are not caught here.
                    baza = 0.0m;
                }
            }
            else if (iVariant == 2)
            {
                baza = csSchet.fBazaIT;
            }
            // The divisor is the coefficient times prodRabDen of the staff record valid at doData.
            srDnevenko = rsKoef * (decimal)csSchet.ownerKad[csSchet.doData].prodRabDen;

            // A divisor below 1, including 0, yields 0 instead of dividing, which also avoids
            // DivideByZeroException.
            fSumaZaMes = (srDnevenko < 1) ? 0 : baza / srDnevenko;
            // Math.Round on a decimal rounds halves to even, so 2.5 hours give 2 days and 3.5 give
            // 4.
            iDniPero = (int)Math.Round(fChasove);

            return fSumaZaMes * fProcent / 100 * fChasove;
        }

        // Carries the item into the next month with hours reset to 0 while percent and variant are
        // kept. The reset also changes this instance, and the insert result is returned.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            fChasove = 0.0m;
            return DobaviDB(trans);
        }

        // Reuses generic controls of the base dialog: textBox3 for hours, textBox4 for percent and
        // comboBox1 for the variant.
        protected override void InitDialog()
        {
            base.InitDialog();

            label3.Text = "Отработени часове:";
            label3.Visible = true;
            textBox3.Text = fChasove.ToString("0.00");
            textBox3.Visible = true;

            label4.Text = "Процент:";
            label4.Visible = true;
            textBox4.Text = fProcent.ToString("0.00");
            textBox4.Visible = true;

            label5.Text = "Вариант:";
            label5.Visible = true;
            // The list is cleared before adding so the items sit at positions 0, 1 and 2, the same
            // numbers SmetniSuma and the indexer use for iVariant.
            comboBox1.Items.Clear();
            comboBox1.Items.AddRange(new string[] { "Осн. заплата", "БПО пълен месец", "База извънреден труд" });
            // SelectedIndex throws ArgumentOutOfRangeException for a value outside -1 to 2, so
            // iVariant must be in range when the dialog opens.
            comboBox1.SelectedIndex = iVariant;
            comboBox1.Visible = true;
        }

        // Parses both boxes with the current culture and rejects negatives before touching any
        // field, so a rejected entry leaves the old values intact. Zero is accepted.
        protected override void ObrabotiDanni()
        {
            decimal nChasovi = 0;
            decimal nProcent = 0;

            if (!Decimal.TryParse(textBox3.Text, out nChasovi) || nChasovi < 0)
            {
                MessageBox.Show(form, "Некоректно въведени часове!", form.Text, 
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox3.Focus();
                // DialogResult None keeps the modal form open so the user can correct the value.
                form.DialogResult = DialogResult.None;
                return;
            }
            if (!Decimal.TryParse(textBox4.Text, out nProcent) || nProcent < 0)
            {
                MessageBox.Show(form, "Некоректно въведен процент!", form.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBox4.Focus();
                form.DialogResult = DialogResult.None;
                return;
            }

            fChasove = nChasovi;
            fProcent = nProcent;
            iVariant = comboBox1.SelectedIndex;

            // Without an account the new values stay in memory only.
            if (csSchet == null)
                return;

            // If the account's item list already holds this item its row is updated, otherwise a
            // row is inserted. A failed write closes the dialog with Cancel.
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

        // Loads the three inputs from this item's schet_pera row over a private connection; with
        // no row the fields keep their values. Hours and percent pass through ToString and
        // Decimal.Parse, so a NULL there throws FormatException, which the catch turns into a
        // message and three zeroed inputs.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, double2, int1, double4, int4 from schet_pera " +
                               "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            
            try
            {
                conn.Open();
                SqlDataReader rdr = comm.ExecuteReader();
                if (rdr.Read())
                {
                    fChasove = Decimal.Parse(rdr[0].ToString());
                    fProcent = Decimal.Parse(rdr[1].ToString());
                    iVariant = (int)rdr[2];

                    // The stored amount and days are taken only when the account's
                    // prikliucheniSumi is set and double4 is not NULL; otherwise fSumaPero and
                    // iDniPero are left as they are.
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(3))
                    {
                        fSumaPero = (decimal)rdr[3];
                        iDniPero = (int)rdr[4];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip05::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The catch resets only the three inputs, not fSumaPero or iDniPero.
                fChasove = 0;
                fProcent = 0;
                iVariant = 0;
            }
            finally
            {
                conn.Close();
            }

        }

        // This variant uses a connection the caller opened and owns, so it never opens or closes
        // it. The reader is closed explicitly so the connection can run the next command. On an
        // exception the reader is closed in the finally block.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, double2, int1, double4, int4 from schet_pera " +
                               "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            SqlDataReader rdr = null;
            try
            {
                rdr = comm.ExecuteReader();
                if (rdr.Read())
                {
                    fChasove = Decimal.Parse(rdr[0].ToString());
                    fProcent = Decimal.Parse(rdr[1].ToString());
                    iVariant = (int)rdr[2];

                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(3))
                    {
                        fSumaPero = (decimal)rdr[3];
                        iDniPero = (int)rdr[4];
                    }
                }
                rdr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip05::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = 0;
                fProcent = 0;
                iVariant = 0;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
        }

        // Lets the base load its template data first. An sh_id of 0 stops after that, so no
        // shablon_pera row is read. Only the three inputs are read here, with no stored amount.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, double2, int1 from shablon_pera " +
                               "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            try
            {
                conn.Open();
                SqlDataReader rdr = comm.ExecuteReader();
                if (rdr.Read())
                {
                    fChasove = Decimal.Parse(rdr[0].ToString());
                    fProcent = Decimal.Parse(rdr[1].ToString());
                    iVariant = (int)rdr[2];
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip05::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = 0;
                fProcent = 0;
                iVariant = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Same reading as the two-argument overload, but on the caller's connection, which is
        // passed on to the base and left open. The reader is closed on both the success and the
        // error path.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);

            if (sh_id == 0)
                return;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, double2, int1 from shablon_pera " +
                               "where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);

            SqlDataReader rdr = null;
            try
            {
                rdr = comm.ExecuteReader();
                if (rdr.Read())
                {
                    fChasove = Decimal.Parse(rdr[0].ToString());
                    fProcent = Decimal.Parse(rdr[1].ToString());
                    iVariant = (int)rdr[2];
                }
                rdr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip05::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = 0;
                fProcent = 0;
                iVariant = 0;
            }
            finally
            {
                if (rdr != null)
                    rdr.Close();
            }
        }

        // Inserts the three inputs for this item and account; double4 and int4 are not written.
        // With a transaction the command enlists in it and uses its connection, which stays open.
        // Without one, a new connection is opened and closed in finally. Errors are shown and
        // reported as false.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            comm.CommandText = "insert into schet_pera (pero_id, schet_id, double1, double2, int1) " +
                               "values (@pero_id, @schet_id, @double1, @double2, @int1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", fChasove);
            comm.Parameters.AddWithValue("@double2", fProcent);
            comm.Parameters.AddWithValue("@int1", iVariant);

            try
            {
                if (comm.Connection.State == System.Data.ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip05::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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

        // Updates the three inputs in the existing row. The affected row count is not checked, so
        // an update that matches no row still returns true.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();
            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;
            comm.Transaction = trans;
            comm.CommandText = "update schet_pera set double1 = @double1, double2 = @double2, int1 = @int1 " +
                               "where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@double1", fChasove);
            comm.Parameters.AddWithValue("@double2", fProcent);
            comm.Parameters.AddWithValue("@int1", iVariant);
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
                MessageBox.Show(ex.Message, "Tip05::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        // The base template row is written first, and a failure there returns false before
        // shablon_pera is touched. Unlike DobaviDB, the connection is opened without a state
        // check, only when no transaction is given.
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
            comm.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, double2, int1) " +
                               "values (@pero_id, @sh_id, @double1, @double2, @int1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            comm.Parameters.AddWithValue("@double1", fChasove);
            comm.Parameters.AddWithValue("@double2", fProcent);
            comm.Parameters.AddWithValue("@int1", iVariant);

            try
            {
                if (trans == null)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip05::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }
            return true;
        }

        // Compares percent and variant after the base check. Hours are not compared, so items that
        // differ only in hours count as equal.
        public override bool EqualsPoTip(Pero p)
        {
            if (!base.EqualsPoTip(p))
                return false;

            if (fProcent == ((Tip05)p).procent && iVariant == ((Tip05)p).variant)
                return true;
            else
                return false;
        }

        // Captions are listed in the indexer's order: 0 hours, 1 percent, 2 variant text, 3
        // amount.
        public override string[] poleta
        {
            get 
            { 
                string[] poleta = { "Часове::4", "Процент::8", "Вариант::1", "Сума за месеца::5" }; 
                return poleta;
            }
        }

        // The tip argument is not used. An unknown index or variant returns the boxed int 0
        // instead of a decimal or a string.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0: // chasove
                        return fChasove;
                    case 1: // procent
                        return fProcent;
                    case 2: // variant txt
                        switch (iVariant)
                        {
                            case 0:
                                return "В/у основна заплата";
                            case 1:
                                return "В/у БРОПМ";
                            case 2:
                                return "В/у БИТ";
                            default:
                                break;
                        }
                        break;
                    case 3: // suma
                        // Rounds halves away from zero to two places, so 12.345 becomes 12.35.
                        return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    default:
                        break;
                }
                return 0;
            }
        }
    }
}
