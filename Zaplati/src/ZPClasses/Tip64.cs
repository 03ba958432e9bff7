/*
 * Represents a deduction item whose monthly amount is a percentage of an insurable-income base
 * picked by a variant. The percent and variant live in memory and are written to or read from the
 * double1 and int1 columns of schet_pera rows for a pay record, or of shablon_pera rows for a
 * template. The dialog shows both in InitDialog, and ObrabotiDanni validates them and, when a pay
 * record is attached, updates or inserts the row. SmetniSuma turns the pair into an amount through
 * csSchet.SumaOsD, and the indexer feeds the report columns named by poleta. Writers with a null
 * transaction, and loaders without a connection argument, open and close their own connection; the
 * others use the caller's and leave it open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the type under the deductions group with four report columns: percent, insurable
    /// income, variant and monthly amount.
    /// </summary>
    [ImeGrupa("Удръжки", new string[] { "Процент::8:7", "Осигурителен доход::5:15", "Вариант::1:30,2:7",
        "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 64",
        podGrID = true)]
    [Serializable]
    public class Tip64 : Pero
    {
        // Percent applied to the insurable-income base chosen by enVariant. Both are stored in
        // double1 and int1, the variant as its integer value.
        protected decimal fProcent;
        protected VidOsD enVariant;

        // Builds the item for an existing pay record given by its id: the base constructor runs
        // first with the item id, then the record id goes to ZarediSchetovodna.
        public Tip64(int pero_id, int schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        // Same as the id form, but takes a pay record object that is already loaded and passes it
        // to ZarediSchetovodna.
        public Tip64(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // A new item starts at zero percent on the FRZ base.
        public Tip64()
        {
            enTipPero = TIP_PERO.t64_LO_TYPE;
            fProcent = 0;
            enVariant = VidOsD.FRZ;
        }

        public decimal procent
        {
            get { return fProcent; }
            set { fProcent = value; }
        }

        public VidOsD variant
        {
            get { return enVariant; }
            set { enVariant = value; }
        }

        // Shows the percent in the current culture's number format followed by a percent sign, so
        // 2.5 is listed as 2.5%.
        public override string danni
        {
            get
            {
                return fProcent.ToString() + "%";
            }
        }

        // Inserts this item's row for csSchet's pay record. Unlike Tip55, no related amounts table
        // is touched, so the insert is the only write.
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "insert into schet_pera (pero_id, schet_id, double1, int1)" +
                 " values (@pero_id, @schet_id, @double1, @int1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            comm.Parameters.AddWithValue("@double1", fProcent);
            // The variant is stored as its integer value, and every loader casts that integer
            // straight back, so the numbering of VidOsD must stay stable for saved rows to read
            // back.
            comm.Parameters.AddWithValue("@int1", (int)enVariant);
            try
            {
                // The connection is opened only when closed, so a transaction's already open
                // connection is reused as it is.
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip64::DobaviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only the connection created here is closed; a transaction's connection stays
                // open for the caller's later commands.
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // No related table rows are touched here; only the item's own row is deleted.
        public override bool IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Updates the row matched by item and pay record ids. The affected row count is not
        // checked, so when no row exists nothing is written and true is still returned.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand comm = new SqlCommand();

            if (trans == null)
                comm.Connection = new SqlConnection(Global.strPredprConn);
            else
                comm.Connection = trans.Connection;

            comm.Transaction = trans;

            comm.CommandText = "update schet_pera set double1 = @double1, int1 = @int1" +
                " where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@double1", fProcent);
            comm.Parameters.AddWithValue("@int1", (int)enVariant);
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                if (comm.Connection.State == ConnectionState.Closed)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip64::ObnoviDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // The base class writes its template part first; if that fails, the percent and variant
        // row is not inserted.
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

            comm.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, int1)" +
                " values (@pero_id, @sh_id, @double1, @int1)";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            comm.Parameters.AddWithValue("@double1", fProcent);
            comm.Parameters.AddWithValue("@int1", (int)enVariant);
            try
            {
                // Here the connection is opened only when no transaction is given, instead of
                // testing its state, because a transaction's connection is already open.
                if (trans == null)
                    comm.Connection.Open();

                comm.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip64::DobaviShablonDB",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    comm.Connection.Close();
            }

            return true;
        }

        // The new row goes to csSchet.schetID as it stands when this is called, carrying the same
        // percent and variant.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        public override string pokajiDanni()
        {
            // The code is right-aligned in three places and the name padded to 32 places, so the
            // percent text lines up in a column; for example code 7 gives two spaces, 7 and a dot.
            // Unlike Tip55 there is no employer marker.
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        // The amount is the chosen base times the percent over 100, with no rounding here. For
        // example, a base of 1234.56 at 2 percent gives 24.6912. Rounding to cents is done by the
        // indexer.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            decimal suma = csSchet.SumaOsD(enVariant, false) * fProcent / 100;
            return suma;
        }

        protected override void InitDialog()
        {
            base.InitDialog();

            // The percent is edited in textBox2, and the variant combo takes over textBox1's slot
            // below label1.
            label2.Text = "Процент от сумата на 'Вариант':";
            label2.Show();
            textBox2.Text = fProcent.ToString();
            textBox2.Show();

            label1.Text = "Вид ОсД:";
            label1.Show();
            // Clearing first drops any entries left in the shared combo box before the new data
            // source is bound.
            comboBox2.Items.Clear();
            // The combo box is placed where textBox1 sits; textBox1 itself is not shown by this
            // method.
            comboBox2.Location = textBox1.Location;

            // A copy of the shared list is edited so that removing entries leaves Pero.lstOsD
            // unchanged.
            Dictionary<VidOsD, string> osds = Kopirane<Dictionary<VidOsD, string>>.Kopirai(Pero.lstOsD);           
            // These three variants cannot be picked in this dialog, although the indexer still has
            // labels for them when they come from stored data.
            osds.Remove(VidOsD.Neplaten);
            osds.Remove(VidOsD.Obezsteteniq);
            osds.Remove(VidOsD.OblagS);
            // The extra removals apply only when the type code is t60, which the constructors
            // never set on this class; a subclass could set it.
            if (enTipPero == TIP_PERO.t60_PROFS_TYPE)
            {
                osds.Remove(VidOsD.NeplatenLichno);
                osds.Remove(VidOsD.chl222);
                osds.Remove(VidOsD.SocialniR);
            }

            // Binding a dictionary exposes its key and value pairs, so the Key member is the
            // VidOsD value and SelectedValue returns the enum that ObrabotiDanni casts back.
            comboBox2.DataSource = new BindingSource(osds, null);
            comboBox2.ValueMember = "Key";
            comboBox2.DisplayMember = "Value";
            // If enVariant is among the removed entries, nothing is selected and saving is refused
            // until a choice is made.
            comboBox2.SelectedValue = enVariant;
            comboBox2.Show();
        }

        // The variant is checked before the percent. Either failure keeps the dialog open and
        // moves focus to the bad control.
        protected override void ObrabotiDanni()
        {
            decimal base_parsed = 0;
            if (comboBox2.SelectedIndex == -1)
            {
                MessageBox.Show(form, "Не сте избрали вариант на осигурителен доход!",
                    this.form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.form.DialogResult = DialogResult.None;
                comboBox2.Focus();
                return;
            }

            // The percent is parsed in the current culture. Zero is accepted and there is no upper
            // limit, so 150 passes while -1 or text is refused.
            if (!decimal.TryParse(textBox2.Text, out base_parsed)
                || base_parsed < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректен процент!",
                    this.form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.form.DialogResult = DialogResult.None;
                textBox2.Focus();
                return;
            }

            // Both fields are assigned only after both checks pass, so a refused dialog leaves the
            // item's percent and variant unchanged.
            this.enVariant = (VidOsD)comboBox2.SelectedValue;
            this.fProcent = base_parsed;

            // Without a pay record, as when editing a template, the new values stay in memory and
            // nothing is written here.
            if (this.csSchet == null) return;
            // An item already in the pay record's list is updated, otherwise it is inserted. A
            // failed save turns the dialog result into Cancel.
            if (this.schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null))
                    this.form.DialogResult = DialogResult.Cancel;
            }
            else
            {
                if (!DobaviDB(null))
                    this.form.DialogResult = DialogResult.Cancel;
            }
        }

        // Unlike Tip55, a missing row leaves the current percent and variant unchanged. Only an
        // error resets them to 0 and FRZ.
        protected override void ZarediDanniSchet()
        {
            // This flag is set before the query runs, so it reflects the pay record's closed state
            // even if the load then fails.
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection connKonf = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = connKonf;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera" +
                " where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                connKonf.Open();
                // The reader is not closed on its own; closing the connection in finally also ends
                // it.
                SqlDataReader dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    // The column is turned into text and parsed back in the current culture rather
                    // than read as a decimal directly.
                    fProcent = decimal.Parse(dr[0].ToString());
                    // The stored integer is cast straight to the enum, so the number must match a
                    // VidOsD value.
                    enVariant = (VidOsD)((int)dr[1]);

                    // Stored result columns replace the computed ones only when the record's
                    // amounts are closed and double4 holds a value.
                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        fSumaPero = (decimal)dr[2];
                        iDniPero = (int)dr[3];
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip64::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
            finally
            {
                connKonf.Close();
            }

        }

        // Uses the caller's connection and leaves it open; the reader is not closed if an
        // exception is thrown.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1, double4, int4 from schet_pera" +
                " where pero_id = @pero_id and schet_id = @schet_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader dr = null;
            try
            {
                dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    fProcent = decimal.Parse(dr[0].ToString());
                    enVariant = (VidOsD)((int)dr[1]);

                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(2))
                    {
                        fSumaPero = (decimal)dr[2];
                        iDniPero = (int)dr[3];
                    }
                }
                dr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip64::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
            finally
            {
                // Finally closes the reader whenever ExecuteReader returned one; after the Close
                // in the try block this second call has no effect.
                if (dr != null) dr.Close();
            }
        }

        // A template id of zero skips the template query; a missing template row keeps the current
        // values.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            // The base class loads its own template data first, and a zero template id stops after
            // that.
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0) return;

            SqlConnection connKonf = new SqlConnection(Global.strPredprConn);
            SqlCommand comm = new SqlCommand();
            comm.Connection = connKonf;
            comm.CommandText = "select double1, int1 from shablon_pera" +
                " where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                connKonf.Open();
                SqlDataReader dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    // Reads back the same two columns that DobaviShablonDB writes, with the
                    // percent in double1 and the variant number in int1.
                    fProcent = decimal.Parse(dr[0].ToString());
                    enVariant = (VidOsD)((int)dr[1]);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip64::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
            finally
            {
                connKonf.Close();
            }
        }

        // Same template load on the caller's connection, which is left open; the reader is closed
        // in finally whenever one was opened.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0) return;

            SqlCommand comm = new SqlCommand();
            comm.Connection = conn;
            comm.CommandText = "select double1, int1 from shablon_pera" +
                " where pero_id = @pero_id and sh_id = @sh_id";
            comm.Parameters.AddWithValue("@pero_id", iPero_id);
            comm.Parameters.AddWithValue("@sh_id", sh_id);
            SqlDataReader dr = null;
            try
            {
                dr = comm.ExecuteReader();
                if (dr.Read())
                {
                    fProcent = decimal.Parse(dr[0].ToString());
                    enVariant = (VidOsD)((int)dr[1]);
                }
                dr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip64::ZarediDanniShablon",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
            finally
            {
                if (dr != null) dr.Close();
            }
        }

        // Four entries, in the same order as the ImeGrupa column list and as indexer columns 0 to
        // 3.
        public override string[] poleta
        {
            get { return new string[] { "Процент::8", "Осигурителен доход::5", "Вариант::1,2",
                "Сума за месеца::5" }; }
        }

        // Columns: 0 percent, 1 the current base, 2 the variant as a code or a label, 3 the
        // rounded amount. Any other index or kind returns 0.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    // The percent is returned as stored, without rounding.
                    case 0: return fProcent;
                    // The base is computed again on each read with the same SumaOsD call that
                    // SmetniSuma multiplies, so it follows the pay record's current values.
                    case 1: return csSchet.SumaOsD(enVariant, false);
                    case 2:
                        // The code kind returns the VidOsD value itself, boxed, while the text
                        // kind returns a fixed label for the variant.
                        if (tip == TipDanni.код)
                            return enVariant;
                        else if (tip == TipDanni.текст)
                        {
                            switch (enVariant)
                            {
                                case VidOsD.FRZ: return "ФРЗ СО";
                                case VidOsD.Bolnichni: return "Болнични СО";
                                case VidOsD.SocialniR: return "Социални разходи СО";
                                case VidOsD.chl222: return "По чл.222 ал.1 от КТ СО";
                                case VidOsD.OblagS: return "Облагаема сума (ФРЗ) ЗО";
                                case VidOsD.Obezsteteniq: return "Обезщетения ЗО";
                                case VidOsD.Neplaten: return "Неплатен отпуск ЗО";
                                case VidOsD.ZOSocRazhodi: return "Социални разходи ЗО";
                                case VidOsD.NeplatenLichno: return "Неплатен отпуск (лично) ЗО";
                            }
                        }
                        // A variant without a label, or a data kind other than code or text, falls
                        // through to return 0.
                        break;
                    // Rounding to cents sends halves away from zero, so 24.685 becomes 24.69 and
                    // -24.685 becomes -24.69.
                    case 3: return decimal.Round(sumaPero,2,MidpointRounding.AwayFromZero);
                }
                return 0;
            }

        }
    }
}
