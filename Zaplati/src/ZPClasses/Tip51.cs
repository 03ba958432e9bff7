/*
 * Models a pay item that charges a number of night hours per day times an hourly rate over the
 * days counted for the pay period. SmetniSuma computes the amount from the two stored values and a
 * day count. The day count comes from the work schedule or from staff attendance. The two values
 * are loaded from a pay-sheet row (schet_pera) or a template row (shablon_pera), edited through
 * the inherited dialog (InitDialog, then ObrabotiDanni) and written back with insert or update
 * commands. Every database method shows its error in a message box instead of throwing; the
 * loaders reset both values to 0 on failure, and the writers return false.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The attribute's query lists every item of pero_tip 51 as a label and id pair; the label is
    /// the code cast to three characters, followed by ". " and the name.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления",
        new string[] { "Часове::4:6", "Сума за 1 час::5:15", 
                       "Сума за месеца::5:15" },
"select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 51",
        podGrID = true)]
    public class Tip51 : Pero
    {
        // Hours entered per day; stored in column double1.
        protected decimal fChasove;
        // Amount paid for one hour; stored in column double2.
        protected decimal fSuma;

        // Runs the base setup for the item id and then binds it to the pay sheet with that id
        // through ZarediSchetovodna.
        public Tip51(int pero_id, int schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        // Same as the id overload, but binds to an already loaded pay sheet object.
        public Tip51(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // Sets the type to t51_NT51_TYPE and zeroes both values; the two other constructors do not
        // set these here.
        public Tip51()
        {
            enTipPero = TIP_PERO.t51_NT51_TYPE;
            fChasove = fSuma = 0;
        }

        public decimal chasove
        {
            get { return fChasove; }
            set { fChasove = value; }
        }
        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }

        // Column headers for indexer slots 0, 1 and 2, in that order.
        public override string[] poleta
        {
            get
            {
                return new string[] { "Часове::4", "Сума за 1 час::5", 
                                      "Сума за месеца::5" };
            }
        }

        public override string danni
        {
            get
            {
                // For 2 hours this yields "2н.ч./ден", so the text shows the hours per day, not
                // the amount.
                return fChasove.ToString() + "н.ч./ден";
            }
        }

        // The tip argument is ignored. Slot 1 rounds the rate to two places away from zero, so
        // 1.005 becomes 1.01. Slot 2 rounds the computed total the same way. Any other index
        // returns a boxed int 0, not a decimal.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return fChasove;
                    case 1:
                        return Math.Round(fSuma, 2, MidpointRounding.AwayFromZero);
                    case 2:
                        return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    default:
                        return 0;
                }
            }
        }

        // Carries the item into the next month with the rate kept and hours reset to 0. The reset
        // must happen before DobaviDB, because DobaviDB inserts the current field values under the
        // caller's transaction.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            fChasove = 0;
            return DobaviDB(trans);
        }

        public override string pokajiDanni()
        {
            // The code is right-aligned in 3 characters and the name is left-padded to 32, so the
            // danni text starts in the same column on every line.
            return string.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        // Amount = hours × rate × days. For example, 2 hours at 1.50 over 20 days gives 60.00. The
        // base call runs first, but its return value is discarded.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();

            int iDniRab;
            int iRabDni;

            // The end of the counting range is the day-of-month of the pay sheet's end date; the
            // start is otDen.
            iRabDni = csSchet.doData.Day;

            // Takes the day count from the schedule's working days when palenMesec is set, and
            // otherwise from the days the staff member actually worked in the pay month.
            if (csSchet.palenMesec)
            {
                iDniRab = csSchet.grafik.RabDniPeriod(csSchet.otDen, iRabDni);
            }
            else
            {
                iDniRab = KadarCollection.GetOtrDni(csSchet.schetovodni.kadID, 
                    csSchet.otDen, iRabDni, csSchet.rabMesec);
            }

            // Stores hours × days rounded with the default banker's rounding, not the day count
            // alone. For example, 0.5 × 5 = 2.5 rounds to 2, and 2 × 20 gives 40.
            iDniPero = (int)Math.Round(fChasove * iDniRab, 0);
            return fChasove * fSuma * iDniRab;
        }

        protected override void InitDialog()
        {
            // The base call runs first so that these label and textbox settings override whatever
            // the base dialog set up.
            base.InitDialog();

            // Types 51 and 52 ask for hours per day; any other type that reaches this code asks
            // for hours for the whole month.
            if (enTipPero == TIP_PERO.t51_NT51_TYPE ||
                enTipPero == TIP_PERO.t52_NT52_TYPE)
            {
                label3.Text = "Отраб. нощни часове за 1 ден:";
            }
            else
            {
                label3.Text = "Отраб. нощни часове за месеца:";
            }
            
            label3.Show();
            textBox3.Text = fChasove.ToString();
            textBox3.Show();

            label4.Text = "Сума за 1 нощен час:";
            label4.Show();
            textBox4.Text = fSuma.ToString();
            textBox4.Show();

            // The worked-days hint is shown only when the item is bound to a pay sheet. It covers
            // day 1 through the last day of the pay month, for example GetOtrDni(1, 30) in a
            // 30-day month.
            if (csSchet != null)
            {
                label5.Text = "Отработени дни за месеца:";
                label5.Show();
                label9.Text = csSchet.ownerKad.GetOtrDni(1, 
                    DateTime.DaysInMonth(csSchet.rabMesec.Year, 
                        csSchet.rabMesec.Month)).ToString(); 
                label9.Show();
            }
        }

        // Runs when the dialog is confirmed. Both inputs must parse and be non-negative; anything
        // else is rejected, including an empty box.
        protected override void ObrabotiDanni()
        {
            decimal dChasove = 0;
            decimal dSuma = 0;

            // Валидация на въведените данни:
            if (!decimal.TryParse(textBox3.Text, out dChasove) || dChasove < 0)
            {
                 MessageBox.Show(form, "Въвели сте некоректен брой часове!", 
                                 form.Text, MessageBoxButtons.OK,
                                 MessageBoxIcon.Warning);
                // DialogResult.None keeps the form open, so the user can correct the focused box.
                form.DialogResult = DialogResult.None;
                textBox3.Focus();
                return;
            }

            if (!decimal.TryParse(textBox4.Text, out dSuma) || dSuma < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!",
                                form.Text, MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox4.Focus();
                return;
            }

            // The fields change only after both inputs pass, so a rejected entry leaves the
            // previous values in place.
            fChasove = dChasove;
            fSuma = dSuma;

            if (csSchet != null)
            {
                // Updates the existing row if the pay sheet already holds this item, and inserts a
                // new one otherwise. A failed write turns the dialog result into Cancel.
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

        // Opens its own connection. Columns are read in order: double1 is hours, double2 is rate,
        // double4 is the stored total and int4 is the stored count.
        protected override void ZarediDanniSchet()
        {
            // Records whether the pay sheet's sums are closed; only then are the stored total and
            // count taken instead of being computed.
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = 
                new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText =
                @"select double1, double2, double4, int4 from schet_pera 
                  where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try
            {
                conn.Open();
                SqlDataReader r = cmd.ExecuteReader();

                // Дали има запис:
                if (r.Read())
                {
                    // The value is converted to text and then parsed. A NULL column becomes an
                    // empty string, Parse throws, and the catch resets both values to 0.
                    fChasove = decimal.Parse(r[0].ToString());
                    fSuma = decimal.Parse(r[1].ToString());

                    // The stored total and count are used only when the sums are closed and
                    // double4 is not NULL. Otherwise fSumaPero and iDniPero keep their earlier
                    // values.
                    if (csSchet.prikliucheniSumi && !r.IsDBNull(2))
                    {
                        fSumaPero = (decimal)r[2];
                        iDniPero = (int)r[3];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip51::ZarediDanniSchet",
                                 MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = 0;
                fSuma = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Same read as the other overload, but it runs on the caller's open connection. It closes
        // only the reader and leaves the connection open for the caller.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText =
                @"select double1, double2, double4, int4 from schet_pera 
                  where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            SqlDataReader r = null;
            try
            {
                r = cmd.ExecuteReader();

                // Дали има запис:
                if (r.Read())
                {
                    fChasove = decimal.Parse(r[0].ToString());
                    fSuma = decimal.Parse(r[1].ToString());

                    if (csSchet.prikliucheniSumi && !r.IsDBNull(2))
                    {
                        fSumaPero = (decimal)r[2];
                        iDniPero = (int)r[3];
                    }
                }

                r.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip51::ZarediDanniSchet",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = 0;
                fSuma = 0;
            }
            finally
            {
                if (r != null) r.Close();
            }
        }

        // Loads the two values from a template. The base loader always runs first; sh_id 0 stops
        // after it, so no template row is read.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);

            if (sh_id == 0) return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText =
                @"select double1, double2 from shablon_pera 
                  where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);

            try
            {
                conn.Open();
                SqlDataReader r = cmd.ExecuteReader();

                // Дали има запис:
                if (r.Read())
                {
                    // Only hours and rate are kept in templates; no total or day count is read.
                    fChasove = decimal.Parse(r[0].ToString());
                    fSuma = decimal.Parse(r[1].ToString());
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip51::ZarediDanniShablon",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = 0;
                fSuma = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Same as the overload above, but uses the caller's connection, which stays open
        // afterwards.
        public override void ZarediDanniShablon(int pero_id, int sh_id, 
                                                SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);

            if (sh_id == 0) return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText =
                @"select double1, double2 from shablon_pera 
                  where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);

            SqlDataReader r = null;
            try
            {
                r = cmd.ExecuteReader();

                // Дали има запис:
                if (r.Read())
                {
                    fChasove = decimal.Parse(r[0].ToString());
                    fSuma = decimal.Parse(r[1].ToString());
                }

                r.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip51::ZarediDanniShablon",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                fChasove = 0;
                fSuma = 0;
            }
            finally
            {
                if (r != null) r.Close();
            }
        }

        // With no transaction it opens and closes its own connection. With a transaction it reuses
        // that transaction's connection, opens it only if closed, and leaves it open. Only hours
        // and rate are inserted; double4 and int4 are not set here.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText =
                @"insert into schet_pera (pero_id, schet_id, double1, double2)
                  values (@pero_id, @schet_id, @double1, @double2)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", fChasove);
            cmd.Parameters.AddWithValue("@double2", fSuma);

            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip51::DobaviDB",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }

        // Deletion is entirely delegated to the base pay-sheet delete.
        public override bool IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Rewrites hours and rate on the row keyed by item and pay sheet, with the same connection
        // handling as DobaviDB. The count of affected rows is not checked, so the method still
        // returns true when no row matches.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText =
                @"update schet_pera set double1 = @double1, double2 = @double2 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", fChasove);
            cmd.Parameters.AddWithValue("@double2", fSuma);
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);

            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip51::ObnoviDB",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }

        // The base template insert must succeed first; if it fails, nothing is written here.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans)) return false;

            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            cmd.CommandText =
                @"insert into shablon_pera (pero_id, sh_id, double1, double2)
                  values (@pero_id, @sh_id, @double1, @double2)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", fChasove);
            cmd.Parameters.AddWithValue("@double2", fSuma);

            try
            {
                // The connection is opened only when there is no transaction; with one, the
                // caller's connection is used as it is.
                if (trans == null)
                    cmd.Connection.Open();

                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip51::DobaviShablonDB",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }

        // Two items match only if the base comparison passes and both rate and hours are equal. p
        // is cast to Tip51, so any other type throws InvalidCastException unless the base
        // comparison has already returned false.
        public override bool EqualsPoTip(Pero p)
        {
            if (!base.EqualsPoTip(p)) return false;

            if (fSuma == ((Tip51)p).suma && fChasove == ((Tip51)p).chasove) 
                return true;
            else return false;
        }

    } // class Tip51
}
