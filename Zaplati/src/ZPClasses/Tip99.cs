/*
 * Models a correction that adds an amount to the current accounting record for another item, an
 * accrual or a deduction, in an earlier month. The dialog checks code, kind, amount and month,
 * deletes the previous row and inserts a new one. Rows are matched by item id, record, month,
 * corrected code and kind, the same fields EqualsPoTip compares apart from the record. SmetniSuma
 * returns the stored amount unchanged, and both record-loading overrides are empty, so the fields
 * come from the constructors, the properties or the dialog.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Tip99 e peroto - korekciq za drug predhoden mesec.
    /// Suzdadeno na 18.06.2007
    /// </summary>
    [Serializable()]
    public class Tip99 : Pero
    {
        private Pero csKorPero;
        private decimal fSuma;
        private DateTime dMesec;
        private bool bKorNach;

        private VidOsD enPero97Osd;
        private float fPero97Procent;

        /// <summary>
        /// enPero97Osd and fPero97Procent start as VidOsD.MAX and -1 in all three constructors.
        /// Apart from their properties nothing here changes them, and DobaviDB writes them to int3
        /// and double2.
        /// </summary>
        public Tip99(int pero_id, int schet_id)
            :
            base(pero_id)
        {
            this.enPero97Osd = VidOsD.MAX;
            this.fPero97Procent = -1;
            ZarediSchetovodna(schet_id);
        }

        public Tip99(int pero_id, Schetovodna schet)
            :
            base(pero_id)
        {
            this.enPero97Osd = VidOsD.MAX;
            this.fPero97Procent = -1;
            ZarediSchetovodna(schet);
        }

        /// <summary>
        /// A new correction starts with an empty Pero placeholder, zero amount, the null date and
        /// the deduction flag.
        /// </summary>
        public Tip99()
        {
            this.enTipPero = TIP_PERO.t99_CORDOP_TYPE;
            this.csKorPero = new Pero();
            this.fSuma = 0;
            this.dMesec = Konstanti.NullDate;
            this.bKorNach = false;
            this.enPero97Osd = VidOsD.MAX;
            this.fPero97Procent = -1;
        }

        public int peroId
        {
            get { return this.iPero_id; }
            set { this.iPero_id = value; }
        }

        public Pero korPero
        {
            get { return this.csKorPero; }
            set { this.csKorPero = value; }
        }

        public decimal suma
        {
            get { return this.fSuma; }
            set { this.fSuma = value; }
        }

        public bool korNach
        {
            get { return this.bKorNach; }
            set { this.bKorNach = value; }
        }

        public DateTime mesec
        {
            get { return this.dMesec; }
            set { this.dMesec = value; }
        }

        public override string danni
        {
            get
            {
                // "допл.09.07г."
                return "допл." + this.dMesec.ToString("MM.yyг.");
            }
        }

        /// <summary>
        /// The displayed name is the corrected item's; the setter writes the base name, which this
        /// getter never returns.
        /// </summary>
        public override string imePero
        {
            get
            {
                return this.korPero.imePero;
            }
            set
            {
                base.imePero = value;
            }
        }

        public VidOsD pero97OsD
        {
            get { return this.enPero97Osd; }
            set { this.enPero97Osd = value; }
        }

        public float pero97Procent
        {
            get { return this.fPero97Procent; }
            set { this.fPero97Procent = value; }
        }

        /// <summary>
        /// A tilde in place of the space after the code marks an item that does not sum.
        /// </summary>
        public override string pokajiDanni()
        {
            return string.Format(
                "{0,3}.{1}{2,-32}{3}",
                iKodPero,
                (bSumira ? " " : "~"),
                this.csKorPero.imePero,
                danni);
        }

        /// <summary>
        /// Recomputes only when the sum is not marked computed, then shows it to two decimals under
        /// the corrected item's name.
        /// </summary>
        public override string pokajiSuma()
        {
            if (!bSmetnataSuma)
            {
                fSumaPero = this.SmetniSuma();
            }
            return string.Format(
                "{0,3}.{1}{2,-32}{3,8}",
                iKodPero,
                (bSumira ? " " : "~"),
                this.csKorPero.imePero,
                fSumaPero.ToString("0.00"));
        }

        /// <summary>
        /// The base call runs first, then the entered amount is returned as is.
        /// </summary>
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();

            return this.fSuma;
        }

        protected override void InitDialog()
        {
            base.InitDialog();

            label1.Text = "Код:";
            label1.Show();
            textBox1.Text = this.csKorPero.kodPero.ToString();
            textBox1.Show();

            label2.Text = "Сума на корекцията:";
            label2.Show();
            textBox2.Text = this.fSuma.ToString("0.00");
            textBox2.Show();

            label3.Text = "Корекция за месец:";
            label3.Show();
            if (this.dMesec != Konstanti.NullDate)
            {
                textBox3.Text = this.dMesec.ToString("MM-yy") + "г.";
            }
            textBox3.Show();

            label4.Text = "Коригира:";
            label4.Show();
            // A correction with no corrected item yet defaults to the accrual choice.
            if (this.bKorNach || this.csKorPero.peroId < 1)
                radioButton1.Checked = true;
            else
                radioButton2.Checked = true;
            radioButton1.Show();
            radioButton2.Show();
        }

        /// <summary>
        /// Checks run in order: kind choice, numeric code, existence of that code for the chosen
        /// kind, amount, then month. Each failure warns, focuses the field and keeps the form open
        /// with DialogResult None.
        /// </summary>
        protected override void ObrabotiDanni()
        {
            int kodPero = 0;
            decimal suma = 0;
            bool bKorNach = true;
            DateTime mesec = DateTime.Now;

            // Prefixing day 1 turns a month-year entry into the first of that month, so input
            // 03-24 is parsed as 1-03-24. Months after the record's working month are refused.
            string mesecStr = "1-" + textBox3.Text;

            if (radioButton1.Checked)
                bKorNach = true;
            else if (radioButton2.Checked)
                bKorNach = false;
            else
            {
                MessageBox.Show(
                    form,
                    "Не сте избрали дали корекцията е за начисление или удръжка!",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                this.radioButton1.Focus();
                return;
            }
            if (!int.TryParse(textBox1.Text, out kodPero))
            {
                MessageBox.Show(
                   form,
                    "Въвели сте некоректен код на перо!",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                this.textBox1.Focus();
                return;
            }
            // A Pero built from code and kind whose peroId is below 1 means no such item exists.
            if (new Pero(kodPero, bKorNach).peroId < 1)
            {
                MessageBox.Show(
                    form,
                    "Не съществува " + (bKorNach ? "начисление" : "удръжка") + " с код " + kodPero + "!",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                this.textBox1.Focus();
                return;
            }
            if (!decimal.TryParse(textBox2.Text, out suma))
            {
                MessageBox.Show(
                    form,
                    "Въвели сте некоректна сума!",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                this.textBox2.Focus();
                return;
            }
            if (!DateTime.TryParse(mesecStr, out mesec) || mesec > this.csSchet.rabMesec)
            {
                MessageBox.Show(
                    form,
                    "Въвели сте некоректен месец!",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                this.textBox3.Focus();
                return;
            }

            // Iztrivame starata korekciq i dobavqme novata
            this.IztriiDB(null);

            // 08.05.2009 - perata 997 da se doba4va v purvata schetovodna, zashtoto sedi v purvata tablica pera
            if (csSchet.ixClSchetovodna > 0)
            {
                // In any record but the first of the month the correction moves to the first one.
                // The old row was already deleted from the original record just before this.
                this.csSchet = this.csSchet.schetovodni[0];
                MessageBox.Show(form,
                    "Корекциите са в първата счетоводна замесеца, перото е преместено в нея.",
                    form.Text,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);

            }

            // These assignments must follow the delete above, because that delete matches the old
            // row by the previous code, month and kind. The delete's result is not checked and the
            // insert runs anyway.
            this.csKorPero = new Pero(kodPero, bKorNach);
            this.fSuma = suma;
            this.bKorNach = bKorNach;
            this.dMesec = mesec;
            if (!this.DobaviDB(null))
            {
                form.DialogResult = DialogResult.Cancel;
            }
        }


        /// <summary>
        /// Both loading overrides do nothing, so loading a record leaves the correction fields
        /// untouched.
        /// </summary>
        protected override void ZarediDanniSchet()
        {
        }
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
        }

        /// <summary>
        /// Stores the amount, the month without its time, the corrected code, 1 for an accrual or 0
        /// for a deduction, enPero97Osd as an int and fPero97Procent. Without a transaction it uses
        /// its own connection; with one it uses the transaction's, opened only if closed.
        /// </summary>
        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();

            if (trans == null)
            {
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            }
            else
            {
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;
            cmd.CommandText =
                "insert into schet_pera (pero_id, schet_id, double1, date1, int1, int2, int3, double2) " +
                "values (@pero_id, @schet_id, @double1, @date1, @int1, @int2, @int3, @double2)";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", this.fSuma);
            cmd.Parameters.AddWithValue("@date1", this.dMesec.Date);
            cmd.Parameters.AddWithValue("@int1", this.csKorPero.kodPero);
            cmd.Parameters.AddWithValue("@int2", (this.bKorNach ? 1 : 0));
            cmd.Parameters.AddWithValue("@int3", (int)this.enPero97Osd);
            cmd.Parameters.AddWithValue("@double2", this.fPero97Procent);
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
           }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip99::DobaviDB", 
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

        /// <summary>
        /// Deletes every row matching item, record, month, corrected code and kind, which may be
        /// none. Amount and the other stored columns are not part of the match.
        /// </summary>
        public override bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();

            if (trans == null)
            {
                cmd.Connection = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            }
            else
            {
                cmd.Connection = trans.Connection;
            }
            cmd.Transaction = trans;
            cmd.CommandText =
                "delete from schet_pera where pero_id = @pero_id and schet_id = @schet_id and " +
                "date1 = @date1 and int1 = @int1 and int2 = @int2";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            cmd.Parameters.AddWithValue("@date1", this.dMesec.Date);
            cmd.Parameters.AddWithValue("@int1", this.csKorPero.kodPero);
            cmd.Parameters.AddWithValue("@int2", (this.bKorNach ? 1 : 0));
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip99::IztriiDB",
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

        /// <summary>
        /// The update is a delete followed by an insert on the same transaction. If the delete
        /// fails the insert is skipped and false is returned.
        /// </summary>
        public override bool ObnoviDB(SqlTransaction trans)
        {
            return IztriiDB(trans) && DobaviDB(trans);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return this.EqualsPoTip((Pero)obj);
        }

        /// <summary>
        /// Equal only when p is a Tip99 with the same corrected code, kind and month. The amount
        /// does not count, which matches the delete key.
        /// </summary>
        public override bool EqualsPoTip(Pero p)
        {
            Tip99 v = p as Tip99;
            if (v == null)
                return false;
            else
                return
                    (v.korPero.kodPero == this.csKorPero.kodPero) &&
                    (v.korNach == this.korNach) &&
                    (v.mesec == this.mesec);
        }
    }
}
