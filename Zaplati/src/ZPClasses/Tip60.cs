/*
 * Computes a payroll deduction as a percentage of an income base for one account held in csSchet.
 * SmetniSuma picks the base, subtracts other lines and applies fProcent. The base is either the
 * account's taxable sum or a chosen sumator's total. Three settings travel together: fProcent,
 * iVariant and iKodSumator. They are stored in the columns double1, int1 and int2, either in
 * schet_pera for an account or in shablon_pera for a template, and the ZarediDanni overloads load
 * them back. InitDialog shows these values in reused form controls, and ObrabotiDanni validates
 * the edits and writes them back; when an account is attached, it also saves the row right away.
 */
using System;
using System.Collections.Generic;


namespace Zaplati.ZPClasses
{
    /// <summary>
    /// The attribute's query lists every line definition whose pero_tip is 60. It shows the code as
    /// a three-character prefix followed by a dot and the name, with pero_id as the second column.
    /// </summary>
    [Serializable]
    [ImeGrupa("Удръжки", new string[]{"Процент::8:7", "Осигурителен доход::5:15",
            "Вариант::1:30,2:7", "Сума за месеца::5:15"},
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 60",
        podGrID = true)]
    public class Tip60 : Pero
    {
        // Zero means no sumator, so SmetniSuma uses the account's taxable sum; any other value is
        // the code of a Sumator whose total becomes the base. It is stored in int2.
        private int iKodSumator;
        // Index of the variant combo item, where 1 makes SmetniSuma also subtract types 64, 47 and
        // 55. It is stored in int1 and used directly as comboBox2.SelectedIndex, so it must be 0
        // or 1.
        private int iVariant;
        // Percentage applied to the base, so 2.5 means 2.5 percent. It is stored in double1, and
        // the dialog accepts only non-negative values.
        protected decimal fProcent;

        // These two constructors set no fields themselves and leave loading to ZarediSchetovodna.
        public Tip60(int pero_id, int schet_id)
            : base(pero_id)
        {
            this.ZarediSchetovodna(schet_id);
        }

        public Tip60(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            this.ZarediSchetovodna(schet);
        }

        // iKodSumator keeps its default of 0, so a new line starts with no sumator and variant 0.
        public Tip60()
        {
            this.enTipPero = TIP_PERO.t60_PROFS_TYPE;
            this.fProcent = 0;
            this.iVariant = 0;
        }

        #region Properties

        public decimal procent
        {
            get { return this.fProcent; }
            set { this.fProcent = value; }
        }
        public int variant
        {
            get { return this.iVariant; }
            set { this.iVariant = value; }
        }

        public override string danni
        {
            get { return this.fProcent + "%"; }
        }

        #endregion Properties

        // Worked example: oblagaemaSuma 1000, plus avansovaOblS 200 in December gives 1200.
        // Subtracting type 40 and 41 lines of 100 and 50 leaves 1050. With variant 0 and 2
        // percent, the result is 21.
        protected override decimal SmetniSuma()
        {
            // The base result is discarded; only its side effects matter here.
            base.SmetniSuma();
            decimal m_fSumaPero = 0;

            if (this.iKodSumator == 0)
            {
                m_fSumaPero = this.csSchet.oblagaemaSuma;
                // The advance taxable sum is added only when the rzSlMesec flag is set and the
                // working month is 12.
                if (this.csSchet.schetovodni.promBazi.rzSlMesec)
                {
                    if (this.csSchet.rabMesec.Month == 12)
                    {
                        m_fSumaPero += this.csSchet.avansovaOblS;
                    }
                }
            }
            else
            {
                m_fSumaPero = this.csSchet.SumaSumator(null, this.iKodSumator, false);
            }

            // Types 40 and 41 are subtracted from either base. A missing line counts as zero, so
            // accounts without those lines do not throw here.
            m_fSumaPero -=
                (this.csSchet.pera[TIP_PERO.t40_DOD_TYPE] == null ? 0 : this.csSchet.pera[TIP_PERO.t40_DOD_TYPE].sumaPero)+
                (this.csSchet.pera[TIP_PERO.t41_DODI_TYPE] == null ? 0 : this.csSchet.pera[TIP_PERO.t41_DODI_TYPE].sumaPero);
            // Variant 1 is the second combo item set up in InitDialog.
            if (this.iVariant == 1)
            {
                // Да приспаднем ОЛО, ДЗО и ПЗ
                m_fSumaPero -= this.csSchet.SumaPoTip(TIP_PERO.t64_LO_TYPE);
                m_fSumaPero -= this.csSchet.SumaPoTip(TIP_PERO.t47_ZO_TYPE);
                m_fSumaPero -= this.csSchet.SumaPoTip(TIP_PERO.t55_PZ_TYPE);
            }

            // Nothing clamps the result, so a base that ends below zero gives a negative amount.
            return m_fSumaPero * this.fProcent / 100;
        }

        #region ZapishiDB

        // Inserts this line's settings for the current account. With a null transaction it uses
        // its own connection and closes it afterwards. With a transaction it uses that
        // transaction's connection and leaves it open. Errors are shown in a message box and
        // reported as false rather than thrown.
        public override bool DobaviDB(System.Data.SqlClient.SqlTransaction trans)
        {
            System.Data.SqlClient.SqlCommand m_dbCommand = new System.Data.SqlClient.SqlCommand();
            if (trans == null)
                m_dbCommand.Connection = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
                m_dbCommand.Connection = trans.Connection;

            m_dbCommand.Transaction = trans;

            // The column mapping is double1 for percent, int1 for variant and int2 for sumator
            // code, and every load and update must use the same mapping.
            m_dbCommand.CommandText =
                "insert into schet_pera (pero_id, schet_id, double1, int1, int2) values (@pero_id, @schet_id, @double1, @int1, @int2)";
            m_dbCommand.Parameters.AddWithValue("@pero_id", this.iPero_id);
            m_dbCommand.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            m_dbCommand.Parameters.AddWithValue("@double1", this.fProcent);
            m_dbCommand.Parameters.AddWithValue("@int1", this.iVariant);
            m_dbCommand.Parameters.AddWithValue("@int2", this.iKodSumator);

            try
            {
                // The connection is opened only if it is closed, so a transaction's connection,
                // which is already open, is reused as it is.
                if (m_dbCommand.Connection.State == System.Data.ConnectionState.Closed)
                    m_dbCommand.Connection.Open();
                m_dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Tip60::DobaviDB",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only the connection created here is closed; a caller's transaction connection
                // stays usable.
                if (trans == null)
                    m_dbCommand.Connection.Close();
            }

            return true;
        }

        // Deletion needs nothing specific to this type, so it uses the shared account-row removal.
        public override bool IztriiDB(System.Data.SqlClient.SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Updates the existing row keyed by pero_id and schet_id. If no row matches, nothing
        // changes and the method still returns true.
        public override bool ObnoviDB(System.Data.SqlClient.SqlTransaction trans)
        {
            System.Data.SqlClient.SqlCommand m_dbCommand = new System.Data.SqlClient.SqlCommand();
            if (trans == null)
                m_dbCommand.Connection = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
                m_dbCommand.Connection = trans.Connection;

            m_dbCommand.Transaction = trans;

            m_dbCommand.CommandText =
                "update schet_pera set double1 = @double1, int1 = @int1, int2 = @int2 where pero_id = @pero_id and schet_id = @schet_id";
            m_dbCommand.Parameters.AddWithValue("@double1", this.fProcent);
            m_dbCommand.Parameters.AddWithValue("@int1", this.iVariant);
            m_dbCommand.Parameters.AddWithValue("@int2", this.iKodSumator);
            m_dbCommand.Parameters.AddWithValue("@pero_id", this.iPero_id);
            m_dbCommand.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);

            try
            {
                if (m_dbCommand.Connection.State == System.Data.ConnectionState.Closed)
                    m_dbCommand.Connection.Open();
                m_dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Tip60::ObnoviDB",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    m_dbCommand.Connection.Close();
            }
            return true;
        }

        // The base template insert runs first, and a failure there stops this method before the
        // shablon_pera row is written.
        public override bool DobaviShablonDB(int sh_id, System.Data.SqlClient.SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans)) return false;

            System.Data.SqlClient.SqlCommand m_dbCommand = new System.Data.SqlClient.SqlCommand();
            if (trans == null)
                m_dbCommand.Connection = new System.Data.SqlClient.SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            else
                m_dbCommand.Connection = trans.Connection;

            m_dbCommand.Transaction = trans;

            m_dbCommand.CommandText =
                "insert into shablon_pera (pero_id, sh_id, double1, int1, int2) values (@pero_id, @sh_id, @double1, @int1, @int2)";
            m_dbCommand.Parameters.AddWithValue("@pero_id", this.iPero_id);
            m_dbCommand.Parameters.AddWithValue("@sh_id", sh_id);
            m_dbCommand.Parameters.AddWithValue("@double1", this.fProcent);
            m_dbCommand.Parameters.AddWithValue("@int1", this.iVariant);
            m_dbCommand.Parameters.AddWithValue("@int2", this.iKodSumator);

            try
            {
                // Unlike DobaviDB, this opens the connection without checking its state. This
                // works because, without a transaction, the connection is always newly created.
                if (trans == null)
                    m_dbCommand.Connection.Open();
                m_dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message, "Tip60::DobaviShablonDB",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    m_dbCommand.Connection.Close();
            }
            return true;
        }

        // The copy is a plain insert of the current values under csSchet.schetID. The row
        // therefore lands in whatever account csSchet refers to when this is called.
        public override bool KopiraiSlMesec(System.Data.SqlClient.SqlTransaction trans)
        {
            return DobaviDB(trans);
        }
        #endregion ZapishiDB

        #region Dialog

        // Right-aligns the code to 3 characters and pads the name to 32, so code 5 named X with 2
        // percent shows as "  5. X" followed by padding and then "2%".
        public override string pokajiDanni()
        {
            return String.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        // Reuses the generic dialog controls. comboBox2 moves onto textBox1's spot to hold the
        // variant, textBox2 holds the percent, and comboBox1 lists the sumators for the working
        // month.
        protected override void InitDialog()
        {
            base.InitDialog();
            this.label1.Text = "Вариант: ";
            this.label1.Show();
            this.comboBox2.Location = this.textBox1.Location;
            this.comboBox2.Items.Clear();
            this.comboBox2.Items.Add("Без ЛО");
            this.comboBox2.Items.Add("Със ЛО");
            this.comboBox2.Show();
            this.comboBox2.SelectedIndex = this.iVariant;

            this.label2.Text = "Процент от сумата на 'Вариант':";
            this.label2.Show();
            this.textBox2.Text = this.fProcent.ToString();
            this.textBox2.Show();

            this.label5.Text = "Суматор: ";
            this.label5.Show();
            this.comboBox1.Items.Clear();
            Sumator.PopalniSpisak(this.comboBox1.Items, Zaplati.ZPGlobal.Global.rabMesec);
            // A blank entry is placed at index 0, so that index means no sumator, matching the
            // check in ObrabotiDanni.
            this.comboBox1.Items.Insert(0, "");
            if (this.iKodSumator > 0)
            {
                // Searches for the code right-aligned to three characters, so code 7 becomes "
                // 7". If no item matches, FindString returns -1 and nothing stays selected.
                this.comboBox1.SelectedIndex = this.comboBox1.FindString(String.Format("{0,3}", this.iKodSumator));
            }
            this.comboBox1.Show();
        }

        // Each check that fails shows a warning, sets DialogResult to None to keep the form open,
        // focuses the faulty control and returns. No field changes until every check passes.
        protected override void ObrabotiDanni()
        {
            decimal m_fProcent = 0;
            if (this.comboBox2.SelectedIndex == -1)
            {
                System.Windows.Forms.MessageBox.Show(this.form, "Не сте избрали вариант на осигурителен доход!",
                    this.form.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                this.form.DialogResult = System.Windows.Forms.DialogResult.None;
                this.comboBox2.Focus();
                return;
            }
            // TryParse follows the current culture. Zero is accepted, while negative or unparsable
            // text is rejected.
            if (!decimal.TryParse(this.textBox2.Text, out m_fProcent) || m_fProcent < 0)
            {
                System.Windows.Forms.MessageBox.Show(this.form, "Въвели сте некоректен процент!", this.form.Text,
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                this.form.DialogResult = System.Windows.Forms.DialogResult.None;
                this.textBox2.Focus();
                return;
            }

            if (this.comboBox1.SelectedIndex == -1 || this.comboBox1.SelectedIndex == 0)
            {
                this.iKodSumator = 0;
            }
            else
            {
                // The first three characters of the item text are its code, so "  7. Name" gives
                // 7. The working month comes from the account if one is attached, otherwise from
                // the global setting.
                Sumator m_csSumat = new Sumator(int.Parse(this.comboBox1.Text.Remove(3).Trim()),
                    true, this.csSchet == null ? Zaplati.ZPGlobal.Global.rabMesec : this.csSchet.rabMesec);
                // A sumator containing any deduction is refused, as is one containing a type 60
                // line, so that the base cannot include deduction amounts.
                if (m_csSumat.SadarjaUdrajki())
                {
                    System.Windows.Forms.MessageBox.Show(this.form,
                        "Суматорът за тип 60 не може да съдържа удръжки!",
                        this.form.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.form.DialogResult = System.Windows.Forms.DialogResult.None;
                    this.comboBox1.Focus();
                    return;
                }
                if (m_csSumat.SadarjaTipPero(TIP_PERO.t60_PROFS_TYPE))
                {
                    System.Windows.Forms.MessageBox.Show(this.form,
                        "Суматорът за тип 60 не може да съдържа перо от същия тип!",
                        this.form.Text, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.form.DialogResult = System.Windows.Forms.DialogResult.None;
                    this.comboBox1.Focus();
                    return;
                }

                // The stored code comes from the loaded Sumator, not from the parsed text.
                this.iKodSumator = m_csSumat.kod;
            }

            this.fProcent = m_fProcent;
            this.iVariant = this.comboBox2.SelectedIndex;

            // Saving happens only when an account is attached; a template is not saved here.
            // SadarjaPero decides between update and insert. A failed save sets DialogResult to
            // Cancel, but the fields have already been changed.
            if (this.csSchet != null)
            {
                if (this.schetovodna.pera.SadarjaPero(this))
                {
                    if (!this.ObnoviDB(null))
                    {
                        this.form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        return;
                    }
                }
                else
                {
                    if (!this.DobaviDB(null))
                    {
                        this.form.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        return;
                    }
                }
            }
        }

        #endregion Dialog

        #region Zarejdane

        // Opens its own connection. bSmetnataSuma follows prikliucheniSumi, so for an account
        // whose sums are closed the stored amount is used instead of being recomputed.
        protected override void ZarediDanniSchet()
        {
            this.bSmetnataSuma = csSchet.prikliucheniSumi;
            System.Data.SqlClient.SqlConnection m_dbConn =
                new System.Data.SqlClient.SqlConnection(
                    Zaplati.ZPGlobal.Global.strPredprConn);
            System.Data.SqlClient.SqlCommand m_dbCommand = new System.Data.SqlClient.SqlCommand();
            m_dbCommand.Connection = m_dbConn;
            m_dbCommand.CommandText =
                "select double1, int1, int2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            m_dbCommand.Parameters.AddWithValue("@pero_id", iPero_id);
            m_dbCommand.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                m_dbConn.Open();
                System.Data.SqlClient.SqlDataReader m_dbReader = m_dbCommand.ExecuteReader();
                // When no row exists, all fields keep their current values.
                if (m_dbReader.Read())
                {
                    // Reads double1 by parsing its text with the current culture rather than
                    // casting it.
                    this.fProcent = decimal.Parse(m_dbReader[0].ToString());
                    this.iVariant = (int)m_dbReader[1];
                    this.iKodSumator = (int)m_dbReader[2];
                    // The stored amount (double4) and days (int4) are taken only for closed
                    // accounts, and only when double4 is not null.
                    if (this.csSchet.prikliucheniSumi && !m_dbReader.IsDBNull(3))
                    {
                        this.fSumaPero = (decimal)m_dbReader[3];
                        this.iDniPero = (int)m_dbReader[4];
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message,
                    "Tip60::ZarediDanniSchet",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                // On any error, percent and variant are reset to zero; iKodSumator keeps whatever
                // value it held before.
                this.fProcent = 0;
                this.iVariant = 0;
            }
            finally
            {
                m_dbConn.Close();
            }

        }

        // Same load over a connection the caller supplies, which must already be open because this
        // method never opens or closes it. The reader is closed in the try block and again in
        // finally, which covers the path where an exception is thrown.
        protected override void ZarediDanniSchet(System.Data.SqlClient.SqlConnection conn)
        {
            this.bSmetnataSuma = csSchet.prikliucheniSumi;
            System.Data.SqlClient.SqlCommand m_dbCommand = new System.Data.SqlClient.SqlCommand();
            m_dbCommand.Connection = conn;
            m_dbCommand.CommandText =
                "select double1, int1, int2, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            m_dbCommand.Parameters.AddWithValue("@pero_id", iPero_id);
            m_dbCommand.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            System.Data.SqlClient.SqlDataReader m_dbReader = null;
            try
            {
                m_dbReader = m_dbCommand.ExecuteReader();
                if (m_dbReader.Read())
                {
                    this.fProcent = decimal.Parse(m_dbReader[0].ToString());
                    this.iVariant = (int)m_dbReader[1];
                    this.iKodSumator = (int)m_dbReader[2];
                    if (this.csSchet.prikliucheniSumi && !m_dbReader.IsDBNull(3))
                    {
                        this.fSumaPero = (decimal)m_dbReader[3];
                        this.iDniPero = (int)m_dbReader[4];
                    }
                }
                m_dbReader.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message,
                    "Tip60::ZarediDanniSchet",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.fProcent = 0;
                this.iVariant = 0;
            }
            finally
            {
                if (m_dbReader != null) m_dbReader.Close();
            }
        }

        // The base load runs first. A template id of 0 returns right after it, so no shablon_pera
        // row is read in that case.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0) return;

            System.Data.SqlClient.SqlConnection m_dbConn =
                new System.Data.SqlClient.SqlConnection(
                    Zaplati.ZPGlobal.Global.strPredprConn);
            System.Data.SqlClient.SqlCommand m_dbCommand = new System.Data.SqlClient.SqlCommand();
            m_dbCommand.Connection = m_dbConn;
            m_dbCommand.CommandText =
                "select double1, int1, int2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            m_dbCommand.Parameters.AddWithValue("@pero_id", iPero_id);
            m_dbCommand.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                m_dbConn.Open();
                System.Data.SqlClient.SqlDataReader m_dbReader = m_dbCommand.ExecuteReader();
                if (m_dbReader.Read())
                {
                    this.fProcent = decimal.Parse(m_dbReader[0].ToString());
                    this.iVariant = (int)m_dbReader[1];
                    this.iKodSumator = (int)m_dbReader[2];
                }
            }
            catch (Exception ex)
            {
                // As with the account load, errors reset percent and variant but not iKodSumator.
                System.Windows.Forms.MessageBox.Show(ex.Message,
                    "Tip60::ZarediDanniShablon",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.fProcent = 0;
                this.iVariant = 0;
            }
            finally
            {
                m_dbConn.Close();
            }
        }

        // Same as the overload above but over the caller's open connection, which stays open
        // afterwards.
        public override void ZarediDanniShablon(int pero_id, int sh_id, System.Data.SqlClient.SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0) return;

            System.Data.SqlClient.SqlCommand m_dbCommand = new System.Data.SqlClient.SqlCommand();
            m_dbCommand.Connection = conn;
            m_dbCommand.CommandText =
                "select double1, int1, int2 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            m_dbCommand.Parameters.AddWithValue("@pero_id", iPero_id);
            m_dbCommand.Parameters.AddWithValue("@sh_id", sh_id);
            System.Data.SqlClient.SqlDataReader m_dbReader = null;
            try
            {
                m_dbReader = m_dbCommand.ExecuteReader();
                if (m_dbReader.Read())
                {
                    this.fProcent = decimal.Parse(m_dbReader[0].ToString());
                    this.iVariant = (int)m_dbReader[1];
                    this.iKodSumator = (int)m_dbReader[2];
                }
                m_dbReader.Close();
            }
            catch (Exception ex)
            {
                System.Windows.Forms.MessageBox.Show(ex.Message,
                    "Tip60::ZarediDanniShablon",
                    System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                this.fProcent = 0;
                this.iVariant = 0;
            }
            finally
            {
                if (m_dbReader != null) m_dbReader.Close();
            }
        }

        #endregion Zarejdane

    }
}
