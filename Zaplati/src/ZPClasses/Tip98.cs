/*
 * Represents a correction: a hand-entered amount attached to another accrual or deduction,
 * identified by that item's code, plus a flag telling which of the two kinds it targets. Its
 * schet_pera row stores the amount in double1, the target code in int1 and the flag in int2.
 * Together with pero_id and schet_id, these three values form the match IztriiDB deletes by. The
 * dialog path validates the target, deletes the old row, moves the entry to the first accounting
 * record when needed, and inserts the new row. The amount is the stored value, and lists show the
 * target's name.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    [Serializable()]
    public class Tip98 : Pero
    {
        #region Константи

        #endregion

        #region Полета

        /// <summary>
        /// The corrected item, looked up by code and kind; only its code is written to the
        /// database.
        /// </summary>
        Pero csKorPero;
        Decimal fSuma;
        /// <summary>
        /// True when the correction targets an accrual, false for a deduction; stored as 1 or 0 in
        /// int2.
        /// </summary>
        bool bKorNach;

        #endregion

        #region Конструктори / Destruktori
        public Tip98(int pero_id, Int32 schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }
        public Tip98(int pero_id, Schetovodna schet)
            : base()
        {
            ZarediSchetovodna(schet);
        }
        /// <summary>
        /// A new correction starts with an empty target and a zero amount.
        /// </summary>
        public Tip98()
            : base()
        {
            this.enTipPero = TIP_PERO.t98_CORRECT_TYPE;
            csKorPero = new Pero();
            fSuma = 0;
        }
        #endregion

        #region Публични параметри

        public Pero korPero
        {
            get { return csKorPero; }
            set { csKorPero = value; }
        }

        public decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }

        public bool korNach
        {
            get { return bKorNach; }
            set { bKorNach = value; }
        }

        public int peroId
        {
            get { return iPero_id; }
            set { iPero_id = value; }
        }

        public override string danni
        {
            get { return "(корекция)"; }
        }

        /// <summary>
        /// Lists show the target's name; the setter writes the base name, which this getter never
        /// returns.
        /// </summary>
        public override string imePero
        {
            get { return korPero.imePero; }
            set { base.imePero = value; }
        }
        #endregion

        #region Публични методи

        public override string pokajiDanni()
        {
            // bSumira selects the separator, a space when set and "~" otherwise, followed by the
            // target's name padded to 32 characters.
            return String.Format("{0,3}.{1}{2,-32}(корекция)", this.iKodPero, this.bSumira ? " " : "~", this.csKorPero.imePero);
        }

        public override string pokajiSuma()
        {
            // Recomputes the amount only when it is not already marked as computed.
            if (!this.bSmetnataSuma) fSumaPero = SmetniSuma();

            return String.Format("{0,3}.{1}{2,-32}{3, 8}", iKodPero, bSumira ? " " : "~", csKorPero.imePero, fSumaPero.ToString("0.00"));
        }

        #endregion

        #region Защитени методи
        /// <summary>
        /// The amount is entered by hand, so it is returned unchanged whatever the base call does.
        /// </summary>
        protected override Decimal SmetniSuma()
        {
            base.SmetniSuma();
            return fSuma;
        }

        protected override void InitDialog()
        {
            base.InitDialog();
            label1.Text = "Код:";
            label1.Show();
            textBox1.Text = csKorPero.kodPero.ToString();
            textBox1.Show();

            label2.Text = "Сума на корекцията:";
            label2.Show();
            textBox2.Text = fSuma.ToString("0.00");
            textBox2.Show();

            label4.Text = "Коригира:";
            label4.Show();
            // A new correction, which has no target id yet, defaults to the accrual option.
            if (this.bKorNach || csKorPero.peroId < 1) radioButton1.Checked = true;
            else radioButton2.Checked = true;
            radioButton1.Show();
            radioButton2.Show();
        }

        /// <summary>
        /// Checks in turn the kind, that the code is numeric, that such an item exists and is not
        /// itself a correction, and then the amount. Any rejection keeps the form open. Negative
        /// amounts are accepted.
        /// </summary>
        protected override void ObrabotiDanni()
        {
            int i = 0;
            decimal f = 0;
            bool b = true;
            if (radioButton1.Checked)
                b = true;
            else if (radioButton2.Checked)
                b = false;
            else
            {
                MessageBox.Show(form, "Не сте избрали дали корекцията е за начисление или удръжка!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                radioButton1.Focus();
                return;
            }
            if (!int.TryParse(textBox1.Text, out i))
            {
                MessageBox.Show(form, "Въвели сте некоректен код на перо!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }
            Pero novPero = new Pero(i, b);
            if (novPero.peroId < 1)
            {
                MessageBox.Show(form, "Не съществува " + (b ? "начисление" : "удръжка") + " с код " + i.ToString() + "!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }
            if (novPero.IsKorekciq())
            {
                MessageBox.Show(form, "Не може да се коригира корекция!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }
            if (!decimal.TryParse(textBox2.Text, out f))
            {
                MessageBox.Show(form, "Въвели сте некоректна сума!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox2.Focus();
                return;
            }
            // The old row is deleted while the fields still hold the previous code and kind, since
            // IztriiDB matches on them; the new values are assigned only after the delete.
            this.IztriiDB(null);
            // Corrections are kept in the first accounting record, so an entry edited in a later
            // record is reinserted into record 0.
            if (this.csSchet.ixClSchetovodna > 0)
            {
                this.csSchet = this.csSchet.schetovodni[0];
                MessageBox.Show(form, "Корекциите са в първата счетоводна замесеца, перото е преместено в нея.", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Looks the target up again with the same code and kind that novPero was built from.
            this.csKorPero = new Pero(i, b);
            this.fSuma = f;
            this.bKorNach = b;
            if (!DobaviDB(null)) form.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Nothing is loaded per record; the fields keep whatever the caller set through the
        /// properties.
        /// </summary>
        override protected void ZarediDanniSchet()
        {

        }

        override protected void ZarediDanniSchet(SqlConnection conn)
        {

        }

        #endregion

        #region Публични методи

        /// <summary>
        /// Inserts the correction row. When trans is null it uses its own connection, opened and
        /// closed here; otherwise it runs on the transaction's connection and leaves it open.
        /// Errors are shown and returned as false.
        /// </summary>
        override public bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1, int1, int2) values (@pero_id, @schet_id, @double1, @int1, @int2)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", fSuma);
            cmd.Parameters.AddWithValue("@int1", csKorPero.kodPero);
            cmd.Parameters.AddWithValue("@int2", bKorNach ? 1 : 0);
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip98::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) cmd.Connection.Close();
            }
            return true;
        }

        override public bool IztriiDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            // Matching on code and kind as well lets several corrections share one pero_id within
            // a record; only the one matching the current target is removed.
            cmd.CommandText = "delete from schet_pera where pero_id = @pero_id and schet_id = @schet_id and int1 = @int1 and int2 = @int2";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            cmd.Parameters.AddWithValue("@int1", this.csKorPero.kodPero);
            cmd.Parameters.AddWithValue("@int2", (this.bKorNach ? 1 : 0));
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip98::IztriiDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) cmd.Connection.Close();
            }
            return true;
        }

        /// <summary>
        /// An update is a delete followed by an insert, and &amp;&amp; skips the insert when the
        /// delete fails.
        /// </summary>
        override public bool ObnoviDB(SqlTransaction trans)
        {
            return (IztriiDB(trans) && DobaviDB(trans));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return EqualsPoTip((Pero)obj);
        }

        /// <summary>
        /// Two corrections are equal only when both are Tip98 with the same target code, kind and
        /// amount; pero_id and the record are not compared.
        /// </summary>
        public override bool EqualsPoTip(Pero p)
        {
            Tip98 t = p as Tip98;
            if (t != null && (t.korPero.kodPero == this.korPero.kodPero)
                && (t.korNach == this.korNach) && (t.suma == this.suma))
                return true;
            return false;
        }

        #endregion
    }
}
