/*
 * Tip96 is a Pero entry that holds a lower and upper amount, a VidOsD variant and a restriction
 * mode for one schet or template, and turns them into an amount. The four values are stored in the
 * double1, double2, int1 and int2 columns of schet_pera, or of shablon_pera for templates. The
 * loaders read the same columns back, and they also read a stored result when the schet has
 * prikliucheniSumi set. SmetniSuma picks a formula by variant and by the month in
 * csSchet.rabMesec. InitDialog fills the dialog from the fields, and ObrabotiDanni validates the
 * input, writes it back and then saves with ObnoviDB or DobaviDB.
 */
using System;
using System.Collections.Generic;
using Zaplati.ZPGlobal;
using System.Windows.Forms;
using System.Resources;
using System.Data.SqlClient;

using Zaplati.Pechat;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Lists the type under the "Начисления" group, with two field descriptors and a query that
    /// returns pera rows with pero_tip = 96 as "code. name" text plus pero_id.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления", 
        new string[] { "Осигурителен доход::5:15", "Вариант::1:30,2:7" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 96",
        podGrID = true)]
    public class Tip96 : Pero
    {
        // Upper amount, persisted in column double1. The column order is the reverse of the field
        // order: max goes to double1 and min to double2.
        private decimal fMinOsd;
        // Lower amount, persisted in double2; only the FRZ variant's dialog sets it to a non-zero
        // value.
        private decimal fMaxOsd;
        // Selected variant, persisted in int1 as its integer value and cast back to VidOsD when
        // loaded.
        private VidOsD enVariant;
        // For FRZ this is the comboBox1 index 0 to 3 (none, max, min, both); for other variants 0
        // means compute the amount, and any other value means use fMaxOsd as a ready amount.
        private int iOgranichenie;

        // Passes pero_id to the base and hands the schet id to ZarediSchetovodna.
        public Tip96(int pero_id, int schet_id) : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip96(int pero_id, Schetovodna schet) : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // Sets the entry type to t96_OsD_TYPE and starts with FRZ, no restriction and zero bounds,
        // which match the fallback values the loaders use on error.
        public Tip96()
        {
            enTipPero = TIP_PERO.t96_OsD_TYPE;
            fMinOsd = fMaxOsd = 0;
            enVariant = VidOsD.FRZ;
            iOgranichenie = 0;
        }

        public decimal minOsd
        {
            get { return fMinOsd; }
            set { fMinOsd = value; }
        }

        public decimal maxOsd
        {
            get { return fMaxOsd; }
            set { fMaxOsd = value; }
        }

        public VidOsD variant
        {
            get { return enVariant; }
            set { enVariant = value; }
        }

        public int ogranichenie
        {
            get { return iOgranichenie; }
            set { iOgranichenie = value; }
        }

        #region Database Methods
        // Inserts this entry's row for csSchet. Errors are shown in a message box and reported as
        // false instead of being thrown, so callers must check the return value.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand command = new SqlCommand();
            // With no transaction, the command gets its own connection; with a transaction, it
            // reuses that transaction's connection so the insert commits or rolls back with it.
            if (trans == null)
                command.Connection = new SqlConnection(Global.strPredprConn);
            else
                command.Connection = trans.Connection;

            command.Transaction = trans;
            command.CommandText =
                "insert into schet_pera (pero_id, schet_id, double1, double2, int1, int2) values (@pero_id, @schet_id, @double1, @double2, @int1, @int2)";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            // double1 receives the maximum and double2 the minimum; the loaders rely on this same
            // mapping.
            command.Parameters.AddWithValue("@double1", fMaxOsd);
            command.Parameters.AddWithValue("@double2", fMinOsd);
            command.Parameters.AddWithValue("@int1", (int)enVariant);
            command.Parameters.AddWithValue("@int2", iOgranichenie);
            try
            {
                // The connection is opened only when closed, so an already open transaction
                // connection is used as is.
                if (command.Connection.State == System.Data.ConnectionState.Closed)
                    command.Connection.Open();
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip96::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection created here is closed; a connection that belongs to a
                // transaction stays open for the caller's later commands.
                if (trans == null)
                    command.Connection.Close();
            }

            return true;
        }

        // Deletion of the schet row is left entirely to the base IztriiSchetDB.
        public override bool IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Updates the four stored values of the row keyed by pero_id and csSchet.schetID. The
        // affected row count is not checked, so a missing row still returns true.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand command = new SqlCommand();
            if (trans == null)
                command.Connection = new SqlConnection(Global.strPredprConn);
            else
                command.Connection = trans.Connection;

            command.Transaction = trans;
            command.CommandText =
                "update schet_pera set double1 = @double1, double2 = @double2, int1 = @int1, int2 = @int2 where pero_id = @pero_id and schet_id = @schet_id";
            command.Parameters.AddWithValue("@double1", fMaxOsd);
            command.Parameters.AddWithValue("@double2", fMinOsd);
            command.Parameters.AddWithValue("@int1", (int)enVariant);
            command.Parameters.AddWithValue("@int2", iOgranichenie);
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                if (command.Connection.State == System.Data.ConnectionState.Closed)
                    command.Connection.Open();
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip96::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    command.Connection.Close();
            }
            return true;
        }

        // The base template insert runs first; if it fails, nothing is written to shablon_pera and
        // false is returned.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;

            SqlCommand command = new SqlCommand();
            if (trans == null)
                command.Connection = new SqlConnection(Global.strPredprConn);
            else
                command.Connection = trans.Connection;

            command.Transaction = trans;

            command.CommandText =
                "insert into shablon_pera (pero_id, sh_id, double1, double2, int1, int2) values (@pero_id, @sh_id, @double1, @double2, @int1, @int2)";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@sh_id", sh_id);
            command.Parameters.AddWithValue("@double1", fMaxOsd);
            command.Parameters.AddWithValue("@double2", fMinOsd);
            command.Parameters.AddWithValue("@int1", (int)enVariant);
            command.Parameters.AddWithValue("@int2", iOgranichenie);
            try
            {
                // Opens only its own connection and assumes a transaction's connection is already
                // open.
                if (trans == null)
                    command.Connection.Open();
                command.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip96::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    command.Connection.Close();
            }
            return true;
        }

        // Carrying the entry into the next month inserts the current values as a new schet_pera
        // row through DobaviDB, for whatever csSchet holds at that moment.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return this.DobaviDB(trans);
        }
        #endregion
        
        // The base SmetniSuma is called but its result is not used. Variants not matched by the
        // switch leave suma at 0, and the result is rounded to 2 places away from zero, so
        // 1234.565 becomes 1234.57.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            decimal suma = 0;

            switch (enVariant)
            {
                // FRZ ignores iOgranichenie and this entry's own bounds and uses csSchet.minOsd
                // and csSchet.maxOsd instead.
                case VidOsD.FRZ:
                    // Before 2003 the difference is taken unclamped. From 2003 it is clamped into
                    // [minOsd, maxOsd]: fFrzSuma 500, prRazhodi 50, minOsd 600, maxOsd 3000 gives
                    // Max(450, 600) = 600, then Min(3000, 600) = 600.
                    if (csSchet.rabMesec.Year < 2003)
                        suma = csSchet.fFrzSuma - csSchet.prRazhodi;    //FRZ не се ограничава по нормативен
                    else
                        suma = Math.Min(csSchet.maxOsd, Math.Max(csSchet.fFrzSuma - csSchet.prRazhodi, csSchet.minOsd));
                    break;
                case VidOsD.Bolnichni:
                    // fSocSuma is added to the first argument only for months from 2005 up to
                    // before November 2010. Outside that window only fFrzSuma is passed, with
                    // fBolSuma as the second argument.
                    if (iOgranichenie == 0)
                        suma = csSchet.OsD(csSchet.fFrzSuma + (csSchet.rabMesec.Year < 2005 || csSchet.rabMesec >= new DateTime(2010, 11, 1) ? 0 : csSchet.fSocSuma), csSchet.fBolSuma);
                    else
                        suma = fMaxOsd;
                    break;
                case VidOsD.SocialniR:
                    if (iOgranichenie == 0)
                    {
                        // fBolSuma is added to the first argument before 2005 or from November
                        // 2010, which is the reverse of the Bolnichni window, and fSocSuma is the
                        // second argument.
                        if (csSchet.rabMesec > new DateTime(2008, 1, 1))
                        {
                            suma = csSchet.OsD(csSchet.fFrzSuma + (csSchet.rabMesec.Year < 2005 || csSchet.rabMesec >= new DateTime(2010, 11, 1) ? csSchet.fBolSuma : 0), csSchet.fSocSuma);
                        }
                        else
                        {
                            suma = csSchet.OsD(csSchet.fFrzSuma + (csSchet.rabMesec.Year < 2005 || csSchet.rabMesec >= new DateTime(2010, 11, 1) ? csSchet.fBolSuma : 0), csSchet.fSocSuma);
                        }
                    }
                    else
                        suma = fMaxOsd;
                    break;
                case VidOsD.chl222:
                    // The first argument is the total of the FRZ, Bol and Soc sums, and f222Suma
                    // is the second.
                    if (iOgranichenie == 0)
                        suma = csSchet.OsD(csSchet.fFrzSuma + csSchet.fBolSuma + csSchet.fSocSuma, csSchet.f222Suma);
                    else
                        suma = fMaxOsd;
                    break; 
                case VidOsD.OblagS:
                    // Before 2003 the value is (fOblSuma - prRazhodi) * koefZO, whatever
                    // iOgranichenie holds. Later it is taken from csSchet.SumaOsD for FRZ unless a
                    // ready amount is set.
                    if (csSchet.rabMesec.Year < 2003)
                        suma = (csSchet.fOblSuma - csSchet.prRazhodi) * csSchet.koefZO;
                    else
                        if (iOgranichenie == 0)
                            suma = csSchet.SumaOsD(VidOsD.FRZ, false);
                        else
                            suma = fMaxOsd;
                    break;
                case VidOsD.Obezsteteniq:
                    // Before 2003 the value is fZOObez * koefZO. Later the first OsD argument adds
                    // the computed ZOSocRazhodi amount from 2005 and the computed Bolnichni amount
                    // from November 2010.
                    if (csSchet.rabMesec.Year < 2003)
                        suma = csSchet.fZOObez * csSchet.koefZO;
                    else
                    {
                        if (iOgranichenie == 0)
                            suma = csSchet.OsD(
                                 csSchet.fFrzSuma + (csSchet.rabMesec.Year < 2005 ? 0 : csSchet.SumaOsD(VidOsD.ZOSocRazhodi, false)) +
                                     (csSchet.rabMesec >= new DateTime(2010, 11, 1) ? csSchet.SumaOsD(VidOsD.Bolnichni, false) : 0),
                                 csSchet.fZOObez);
                        else
                            suma = fMaxOsd;
                    }
                    break;
                case VidOsD.Neplaten:
                    // Before 2003 the value is fSumaNeplaten * koefZO. Later the first argument
                    // totals the FRZ, ZOObez, Soc and NeplatenL sums, plus the Bolnichni amount
                    // from November 2010.
                    if (csSchet.rabMesec.Year < 2003)
                        suma = csSchet.fSumaNeplaten * csSchet.koefZO;
                    else
                    {
                        if (iOgranichenie == 0)
                            suma = csSchet.OsD(csSchet.fFrzSuma + csSchet.fZOObez + csSchet.fSocSuma + csSchet.fSumaNeplatenL +
                                     (csSchet.rabMesec >= new DateTime(2010, 11, 1) ? csSchet.SumaOsD(VidOsD.Bolnichni, false) : 0),
                                 csSchet.fSumaNeplaten);
                        else
                            suma = fMaxOsd;
                    }
                    break;
                case VidOsD.ZOSocRazhodi:
                    // Zero before 2003. fZOObez is added only for months in 2003 and 2004, and the
                    // Bolnichni amount only from November 2010.
                    if (csSchet.rabMesec.Year < 2003)
                        suma = 0;
                    else
                    {
                        if (iOgranichenie == 0)
                            suma = csSchet.OsD(
                                csSchet.fFrzSuma + (csSchet.rabMesec.Year < 2005 ? csSchet.fZOObez : 0) +
                                    (csSchet.rabMesec >= new DateTime(2010, 11, 1) ? csSchet.SumaOsD(VidOsD.Bolnichni, false) : 0),
                                csSchet.fSocSuma);
                        else
                            suma = fMaxOsd;
                    }
                    break;
                case VidOsD.NeplatenLichno:
                    // Zero before 2005; from then on the first argument totals FRZ, ZOObez and
                    // Soc, plus Bolnichni from November 2010.
                    if (csSchet.rabMesec.Year < 2005)
                        suma = 0;
                    else
                    {
                        if (iOgranichenie == 0)
                            suma = csSchet.OsD(csSchet.fFrzSuma + csSchet.fZOObez + csSchet.fSocSuma + 
                                (csSchet.rabMesec >= new DateTime(2010, 11, 1) ? csSchet.SumaOsD(VidOsD.Bolnichni, false) : 0),
                                csSchet.fSumaNeplatenL);
                        else
                            suma = fMaxOsd;
                    }
                    break;
                case VidOsD.FRZ_Soc:
                    // Uses the single-argument OsD with FRZ minus prRazhodi, floored at
                    // csSchet.minOsd, plus fSocSuma. With fFrzSuma 800, prRazhodi 100, minOsd 600
                    // and fSocSuma 50, the argument is 700 + 50 = 750.
                    if (iOgranichenie == 0)
                        suma = csSchet.OsD(Math.Max(csSchet.fFrzSuma - csSchet.prRazhodi, csSchet.minOsd) + csSchet.fSocSuma);
                    else
                        suma = fMaxOsd;
                    break;
                case VidOsD.ZO_Soc:
                    // Passes the same argument as FRZ_Soc.
                    if (iOgranichenie == 0)
                        suma = csSchet.OsD(Math.Max(csSchet.fFrzSuma - csSchet.prRazhodi, csSchet.minOsd) + csSchet.fSocSuma);
                    else
                        suma = fMaxOsd;
                    break;
            }
            return Math.Round(suma, 2, MidpointRounding.AwayFromZero);
        }

        // Reuses the base dialog's generic controls. The combos are moved onto the text boxes'
        // positions so that they take those slots.
        protected override void InitDialog()
        {
            base.InitDialog();

            label1.Text = "Вид осигурителен доход (ОсД):";
            label1.Show();
            comboBox2.Items.Clear();
            comboBox2.Location = textBox1.Location;
            // The variant list comes from Pero.lstOsD through Key/Value pairs, so SelectedValue
            // must be a VidOsD key in that list for the current variant to show as selected.
            comboBox2.DataSource = new BindingSource(Pero.lstOsD, null);
            comboBox2.ValueMember = "Key";
            comboBox2.DisplayMember = "Value";
            comboBox2.SelectedValue = enVariant;
            comboBox2.Show();
            // Without a schet only the variant combo is shown; ObrabotiDanni then saves nothing
            // either.
            if (csSchet == null)
                return;
            if (enVariant == VidOsD.FRZ)
            {
                label2.Text = "Ограничение ОсД:";
                label2.Show();
                comboBox1.Items.Clear();
                comboBox1.Location = textBox2.Location;
                comboBox1.Items.AddRange(new string[] { "Без ограничение", "Максимален", "Минимален", "Мин. и Макс."});
                // iOgranichenie is used directly as the index into four items, so it must be 0 to
                // 3 here; WinForms throws ArgumentOutOfRangeException for other values.
                comboBox1.SelectedIndex = iOgranichenie;
                comboBox1.Show();
                label3.Text = "Максимален ОсД:";
                label3.Show();
                textBox3.Text = fMaxOsd.ToString("0.00");
                textBox3.Show();
                label4.Text = "Минимален ОсД:";
                label4.Show();
                textBox4.Text = fMinOsd.ToString("0.00");
                textBox4.Show();
                label5.Text = "Максимален ОсД:";
                label5.Show();
                // label9 and label10 show csSchet's own bounds read-only, next to the editable
                // bounds in textBox3 and textBox4.
                label9.Text = csSchet.maxOsd.ToString("0.00");
                label9.Show();
                label6.Text = "Минимален ОсД:";
                label6.Show();
                label10.Text = csSchet.minOsd.ToString("0.00");
                label10.Show();
            }
            else
            {
                label2.Text = "Формиране ОсД:";
                label2.Show();
                comboBox1.Items.Clear();
                comboBox1.Location = textBox2.Location;
                comboBox1.Items.AddRange(new string[] { "Изчисляване", "Готова сума" });
                // Any non-zero stored mode maps to "Готова сума", and textBox3 then carries the
                // ready amount kept in fMaxOsd.
                comboBox1.SelectedIndex = (iOgranichenie == 0) ? 0 : 1;
                comboBox1.Show();
                textBox3.Text = fMaxOsd.ToString("0.00");
                textBox3.Show();
            }
        }

        // Each validation failure sets form.DialogResult to None, which keeps the dialog open, and
        // moves focus to the offending control.
        protected override void ObrabotiDanni()
        {
            decimal max = 0, min = 0;

            if (comboBox2.SelectedIndex == -1)
            {
                MessageBox.Show(form,
                    "Не сте избрали тип за осигурителен доход!", form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                comboBox2.Focus();
                return;
            }

            // The bounds and mode are reset before the controls are read, so values left from a
            // previously chosen variant do not survive.
            enVariant = (VidOsD)comboBox2.SelectedValue;
            fMaxOsd = fMinOsd = 0;
            iOgranichenie = 0;
            // With no schet, only the variant changes in memory and no database call is made.
            if (csSchet == null)
                return;

            if (enVariant == VidOsD.FRZ)
            {
                if (comboBox1.SelectedIndex == 0)
                { //без ограничение
                    fMaxOsd = fMinOsd = 0;
                }
                else if (comboBox1.SelectedIndex == 1)
                { //максимален
                    // Unparsable or negative input is rejected; decimal.TryParse uses the current
                    // culture, so the decimal separator follows the user's settings.
                    if (!decimal.TryParse(textBox3.Text, out max) || max < 0)
                    {
                        MessageBox.Show(form,
                            "Въвели сте некоректна сума!", form.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        form.DialogResult = DialogResult.None;
                        textBox3.Focus();
                        return;
                    }
                    fMaxOsd = max;
                    fMinOsd = 0;
                }
                else if (comboBox1.SelectedIndex == 2)
                { //минимален
                    if (!decimal.TryParse(textBox4.Text, out min) || min < 0)
                    {
                        MessageBox.Show(form,
                            "Въвели сте некоректна сума!", form.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        form.DialogResult = DialogResult.None;
                        textBox4.Focus();
                        return;
                    }
                    fMaxOsd = 0;
                    fMinOsd = min;
                }
                else if (comboBox1.SelectedIndex == 3)
                { //мин. и макс.
                    if (!decimal.TryParse(textBox3.Text, out max) || max < 0)
                    {
                        MessageBox.Show(form,
                            "Въвели сте некоректна сума!", form.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        form.DialogResult = DialogResult.None;
                        textBox3.Focus();
                        return;
                    }
                    if (!decimal.TryParse(textBox4.Text, out min) || min < 0)
                    {
                        MessageBox.Show(form,
                            "Въвели сте некоректна сума!", form.Text,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        form.DialogResult = DialogResult.None;
                        textBox4.Focus();
                        return;
                    }
                    fMaxOsd = max;
                    fMinOsd = min;
                }
                // The combo index itself becomes the stored mode, which InitDialog later uses as
                // SelectedIndex.
                iOgranichenie = comboBox1.SelectedIndex;
            }
            else
            {
                // The mode is stored before the amount is validated. textBox3 is parsed even when
                // "Изчисляване" is chosen, so it must still hold a non-negative number; fMinOsd
                // stays 0 for these variants.
                iOgranichenie = comboBox1.SelectedIndex;
                if (!decimal.TryParse(textBox3.Text, out max) || max < 0)
                {
                    MessageBox.Show(form,
                        "Въвели сте некоректна сума!", form.Text,
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    form.DialogResult = DialogResult.None;
                    textBox3.Focus();
                    return;
                }
                fMaxOsd = max;
            }

            // Compares against Global.promBaziRMesec.maxOsd. This is only a warning: the value is
            // kept and saved anyway.
            if (fMaxOsd > Global.promBaziRMesec.maxOsd)
                MessageBox.Show(form, "Въведеният осигурителен доход надхвърля нормативния максимален осигурителен доход!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);

            // If schetovodna.pera already contains this entry, the row is updated, otherwise it is
            // inserted. A failed save sets DialogResult to Cancel.
            if (schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null))
                    form.DialogResult = DialogResult.Cancel;
            }
            else
                if (!DobaviDB(null))
                    form.DialogResult = DialogResult.Cancel;
        }

        // Loads the stored values for csSchet using its own connection. If no row exists the
        // fields keep their current values.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "select double1, double2, int1, int2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    // The numeric columns go through ToString and decimal.Parse, so any numeric
                    // column type is accepted, with parsing in the current culture.
                    fMaxOsd = decimal.Parse(reader[0].ToString());
                    fMinOsd = decimal.Parse(reader[1].ToString());
                    enVariant = (VidOsD)((int)reader[2]);
                    iOgranichenie = (int)reader[3];
                    // The stored result in double4/int4 is taken only when the schet has
                    // prikliucheniSumi set and double4 is not null; otherwise fSumaPero and
                    // iDniPero are left unchanged.
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(4))
                    {
                        fSumaPero = (decimal)reader[4];
                        iDniPero = (int)reader[5];
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip96::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // On any failure the variant settings fall back to the same defaults as the
                // parameterless constructor.
                fMaxOsd = fMinOsd = 0;
                enVariant = VidOsD.FRZ;
                iOgranichenie = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Same load, run on the caller's connection, which must already be open and is not closed
        // here.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "select double1, double2, int1, int2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader reader = null;
            try
            {
                reader = command.ExecuteReader();
                if (reader.Read())
                {
                    fMaxOsd = decimal.Parse(reader[0].ToString());
                    fMinOsd = decimal.Parse(reader[1].ToString());
                    enVariant = (VidOsD)((int)reader[2]);
                    iOgranichenie = (int)reader[3];
                    if (csSchet.prikliucheniSumi && !reader.IsDBNull(4))
                    {
                        fSumaPero = (decimal)reader[4];
                        iDniPero = (int)reader[5];
                    }
                }
                reader.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip96::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fMaxOsd = fMinOsd = 0;
                enVariant = VidOsD.FRZ;
                iOgranichenie = 0;
            }
            finally
            {
                // The reader is always closed so the caller's connection can run its next command,
                // since SqlClient allows one open reader per connection unless MARS is enabled.
                if (reader != null) reader.Close();
            }
        }

        // The base template load runs first. An sh_id of 0 stops after it, leaving the variant
        // fields as they were.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0)
                return;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            // Templates store only the four settings, so no stored result is read for them.
            command.CommandText = "select double1, double2, int1, int2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                SqlDataReader reader = command.ExecuteReader();
                if (reader.Read())
                {
                    fMaxOsd = decimal.Parse(reader[0].ToString());
                    fMinOsd = decimal.Parse(reader[1].ToString());
                    enVariant = (VidOsD)((int)reader[2]);
                    iOgranichenie = (int)reader[3];
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip96::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fMaxOsd = fMinOsd = 0;
                enVariant = VidOsD.FRZ;
                iOgranichenie = 0;
            }
            finally
            {
                conn.Close();
            }
        }

        // Template load on the caller's connection, which must already be open and is left open.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;
            SqlCommand command = new SqlCommand();
            command.Connection = conn;
            command.CommandText = "select double1, double2, int1, int2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            command.Parameters.AddWithValue("@pero_id", iPero_id);
            command.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader reader = null;
            try
            {
                reader = command.ExecuteReader();
                if (reader.Read())
                {
                    fMaxOsd = decimal.Parse(reader[0].ToString());
                    fMinOsd = decimal.Parse(reader[1].ToString());
                    enVariant = (VidOsD)((int)reader[2]);
                    iOgranichenie = (int)reader[3];
                }
                reader.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip96::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fMaxOsd = fMinOsd = 0;
                enVariant = VidOsD.FRZ;
                iOgranichenie = 0;
            }
            finally
            {
                if (reader != null) reader.Close();
            }
        }

        // Describes the two columns served by the indexer: the amount at index 0 and the variant
        // at index 1.
        public override string[] poleta
        {
            get
            {
                List<string> lstPoleta = new List<string>();
                lstPoleta.Add("Осигурителен доход::5");
                lstPoleta.Add("Вариант::1:30,2:2");

                return lstPoleta.ToArray();
            }
        }

        // Index 0 gives sumaPero rounded to 2 places away from zero. Index 1 gives the variant as
        // an int for код or as a label for текст. Any other index, any other tip, or a variant
        // with no label such as FRZ_Soc or ZO_Soc falls through to a boxed 0.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                int i = index;
                switch (i)
                {
                    case 0:  //осигурителен доход
                        return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    case 1:  //варианти
                        if (tip == TipDanni.код) return (int)enVariant;
                        else if (tip == TipDanni.текст)
                        {
                            switch (enVariant)
                            {
                                case VidOsD.FRZ:
                                    return "ФРЗ СО";
                                case VidOsD.Bolnichni:
                                    return "Болнични СО";
                                case VidOsD.SocialniR:
                                    return "Социални разходи СО";
                                case VidOsD.chl222:
                                    return "По чл.222 ал.1 от КТ СО";
                                case VidOsD.OblagS:
                                    return "Облагаема сума (ФРЗ) ЗО";
                                case VidOsD.Obezsteteniq:
                                    return "Обезщетения ЗО";
                                case VidOsD.Neplaten:
                                    return "Неплатен отпуск ЗО";
                                case VidOsD.ZOSocRazhodi:
                                    return "Социални разходи ЗО";
                                case VidOsD.NeplatenLichno:
                                    return "Неплатен отпуск (лично) ЗО";
                                default:
                                    break;
                            }
                        }
                        break;
                }
                return 0;
            }
        }
    }
}
