/*
 * Models a percentage deduction computed on an insurance income base. The amount is the base that
 * the owning Schetovodna reports for the selected VidOsD variant, multiplied by a stored
 * percentage. Values are kept per accounting record in schet_pera and per template in
 * shablon_pera, with double1 holding the percentage and int1 the variant as an integer. Every
 * loader, writer and the dialog handler reads or writes those same two fields. The edit dialog
 * runs InitDialog and then ObrabotiDanni, which validates the input, updates the fields, and then
 * inserts or updates the row for the current record. The indexer exposes percentage, base, variant
 * and month sum as the four columns declared both in poleta and in the ImeGrupa attribute.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the class under the deductions group with four column descriptors that match
    /// poleta. It also supplies a query that lists items whose pero_tip is 97, showing the code
    /// cast to three characters, a dot and the name, with pero_id as the value.
    /// </summary>
    [Serializable()]
    [ImeGrupa("Удръжки", new string[] { "Процент::8:7", "Осигурителен доход::5:15", "Вариант::1:30,2:7", "Сума за месеца::5:15" }, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 97", podGrID = true)]
    public class Tip97 : Pero
    {
        #region Константи

        #endregion

        #region Полета

        // Chooses which income base SmetniSuma and the indexer ask csSchet.SumaOsD for; it is
        // persisted in int1 as its integer value.
        VidOsD enVariant;
        // Percentage applied to the base, e.g. 2.2 means 2.2%; persisted in double1 and read back
        // through decimal.Parse.
        decimal fProcent;
        // Holds the base from the last SmetniSuma run, capped or not; column 1 of the indexer
        // recomputes the base instead of reading this.
        decimal fOsD;

        #endregion

        #region Конструктори / Destruktori
        // Binds the item to the accounting record with this id through ZarediSchetovodna.
        public Tip97(int pero_id, Int32 schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }
        public Tip97(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }
        // Defaults for a new item: FRZ base and zero percent, so its amount is zero until edited.
        public Tip97()
            : base()
        {
            this.enTipPero = TIP_PERO.t97_OsVn_TYPE;
            this.enVariant = VidOsD.FRZ;
            this.fProcent = 0;
        }
        #endregion

        #region Публични параметри

        public VidOsD variant
        {
            get { return this.enVariant; }
            set { this.enVariant = value; }
        }

        public decimal procent
        {
            get { return this.fProcent; }
            set { this.fProcent = value; }
        }

        public decimal osigDohod
        { 
            get { return this.fOsD; }
            set { fOsD = value; }
        }

        // List summary with the current culture's number format, e.g. procent 2.2 shows as "2.2%".
        public override string danni
        {
            get { return this.fProcent + "%"; }
        }
        #endregion

        #region Публични методи

        // Inserts this item's row for the current accounting record. With no transaction it opens
        // and closes its own connection; with one it runs on the transaction's connection and
        // leaves it open for the caller. Errors are shown in a message box and reported as false,
        // never rethrown.
        override public bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            // Only double1 and int1 carry this item's settings; the other schet_pera columns are
            // not written here.
            cmd.CommandText = "insert into schet_pera (pero_id, schet_id, double1, int1) values (@pero_id, @schet_id, @double1, @int1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            cmd.Parameters.AddWithValue("@double1", fProcent);
            cmd.Parameters.AddWithValue("@int1", (int)enVariant);
            try
            {
                // A transaction's connection is normally open already, so Open is called only when
                // it is closed.
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip97::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection created in this method is closed; a transaction's connection
                // stays with its owner.
                if (trans == null) cmd.Connection.Close();
            }
            return true;
        }

        // No columns beyond the key are involved, so the base class's per-record delete is used as
        // is.
        override public bool IztriiDB(SqlTransaction trans)
        {
            return base.IztriiSchetDB(trans);
        }

        // Overwrites percentage and variant on the row keyed by item and record, with the same
        // connection handling and error reporting as DobaviDB. If no row matches, nothing changes
        // and true is still returned.
        override public bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;

            cmd.Transaction = trans;
            cmd.CommandText = "update schet_pera set double1 = @double1, int1 = @int1 where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@double1", fProcent);
            cmd.Parameters.AddWithValue("@int1", (int)enVariant);
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip97::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) cmd.Connection.Close();
            }
            return true;
        }

        // Saves the item into template sh_id. The base part goes first, and if it fails no
        // shablon_pera row is written.
        public override bool DobaviShablonDB(Int32 sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans)) return false;

            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;

            cmd.Transaction = trans;

            cmd.CommandText = "insert into shablon_pera (pero_id, sh_id, double1, int1) values (@pero_id, @sh_id, @double1, @int1)";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            cmd.Parameters.AddWithValue("@double1", fProcent);
            cmd.Parameters.AddWithValue("@int1", (int)enVariant);
            try
            {
                // The connection is opened whenever trans is null, because in that case it was
                // just created and is still closed.
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip97::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) cmd.Connection.Close();
            }
            return true;
        }

        // Carrying the item forward is an insert of the same percentage and variant under whatever
        // record csSchet refers to at the time of the call.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return DobaviDB(trans);
        }

        public override string pokajiDanni()
        {
            // Right-aligns the code in 3 characters, then writes ".~", the name padded to 32
            // characters and danni. Code 7 at 2.2% gives "  7.~", the padded name and "2.2%".
            return String.Format("{0,3}.~{1,-32}{2}", iKodPero, sImePero, danni);
        }

        #endregion

        #region Защитени методи
        // Computes base × percentage / 100. When Sumator -513 for the working month contains this
        // item's code, the base is capped by the record's fFrzSuma and rounded to cents away from
        // zero; otherwise the uncapped base is used unrounded. Example at 13.8%: a base of 2000
        // capped by 1800 gives 248.40, while without the Sumator match it gives 276.00.
        protected override Decimal SmetniSuma()
        {
            // The base result is discarded; only the formula below determines the returned amount.
            base.SmetniSuma();
            Sumator s = new Sumator(-513, true, this.csSchet.rabMesec);
            if (s.SadarjaPero(iKodPero, false))
                fOsD = Math.Round(Math.Min(csSchet.fFrzSuma, csSchet.SumaOsD(enVariant, false)), 2, MidpointRounding.AwayFromZero);
            else
                fOsD = csSchet.SumaOsD(enVariant, false);
            return fOsD * fProcent / 100;
        }

        // Reuses the shared dialog: comboBox2 is placed where textBox1 would be and selects the
        // base, and textBox2 holds the percentage.
        protected override void InitDialog()
        {
            base.InitDialog();
            label1.Text = "Вид ОсД:";
            label1.Show();
            comboBox2.Items.Clear();
            comboBox2.Location = textBox1.Location;
            Dictionary<VidOsD, string> vid = Kopirane<Dictionary<VidOsD, string>>.Kopirai(Pero.lstOsD);
            // The personal unpaid-leave base is not offered as a choice for this item.
            vid.Remove(VidOsD.NeplatenLichno);
            // BindingSource exposes the dictionary's KeyValuePair entries, so Key and Value can
            // serve as the value and display members.
            comboBox2.DataSource = new BindingSource(vid, null);
            comboBox2.ValueMember = "Key";
            comboBox2.DisplayMember = "Value";
            // Set after ValueMember so that the stored variant is matched against Key.
            comboBox2.SelectedValue = enVariant;
            comboBox2.Show();
            label2.Text = "Процент върху ОсД:";
            label2.Show();
            textBox2.Text = fProcent.ToString();
            textBox2.Show();
        }

        // Copies the inputs into the fields and saves only when both the base choice and the
        // percentage pass validation. DialogResult.None keeps the form open on a rejected value,
        // and a failed save sets Cancel.
        protected override void ObrabotiDanni()
        {
            decimal fProc = 0;
            if (comboBox2.SelectedIndex == -1)
            {
                MessageBox.Show(form, "Не сте избрали тип на осигурителен доход!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                comboBox2.Focus();
                return;
            }

            // Any non-negative decimal is accepted with no upper limit, e.g. 150 is stored as
            // 150%.
            if (!decimal.TryParse(textBox2.Text, out fProc) || fProc < 0)
            {
                MessageBox.Show(form, "Wyweli ste nekorekten procent!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox2.Focus();
                return;
            }
            enVariant = (VidOsD)comboBox2.SelectedValue;
            fProcent = fProc;

            // Without an accounting record only the fields change and nothing is written.
            if (csSchet == null)
                return;

            // If the record's list already holds this item its row exists and is updated;
            // otherwise a new row is inserted.
            if (schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null)) form.DialogResult = DialogResult.Cancel;
            }
            else
            {
                if (!DobaviDB(null)) form.DialogResult = DialogResult.Cancel;
            }
        }

        // Loads percentage and variant for the current record on its own connection. If no row is
        // found, the current values are kept. A failure shows a message and resets the item to 0%
        // and FRZ.
        override protected void ZarediDanniSchet()
        {
            // Mirrors the record's closed-sums state, the flag that lets pokajiSuma in Tip98 skip
            // recomputing the amount.
            this.bSmetnataSuma = this.csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    // Converting through ToString and decimal.Parse accepts whatever numeric type
                    // double1 is returned as.
                    fProcent = decimal.Parse(rdr[0].ToString());
                    enVariant = (VidOsD)(Int32)rdr[1];
                    // The stored amount and days are taken only for closed sums with a non-null
                    // double4; otherwise the amount is left to SmetniSuma.
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(2))
                    {
                        fSumaPero = (decimal)rdr[2];
                        iDniPero = (int)rdr[3];
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip97::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
            finally
            {
                conn.Close();
            }
        }

        // Performs the same load on a connection that the caller owns and has already opened. The
        // connection is neither opened nor closed here, but the reader is closed so the connection
        // can run the next command.
        override protected void ZarediDanniSchet(SqlConnection conn)
        {
            this.bSmetnataSuma = this.csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1, double4, int4 from schet_pera where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", this.csSchet.schetID);
            try
            {
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fProcent = decimal.Parse(rdr[0].ToString());
                    enVariant = (VidOsD)(Int32)rdr[1];
                    if (csSchet.prikliucheniSumi && !rdr.IsDBNull(2))
                    {
                        fSumaPero = (decimal)rdr[2];
                        iDniPero = (int)rdr[3];
                    }
                }
                rdr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip97::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
        }

        // Loads the template values after the base part. An sh_id of 0 stops after the base call
        // and leaves percentage and variant untouched.
        override public void ZarediDanniShablon(Int32 pero_id, Int32 sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0) return;

            SqlConnection conn = new SqlConnection(Zaplati.ZPGlobal.Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fProcent = decimal.Parse(rdr[0].ToString());
                    enVariant = (VidOsD)(Int32)rdr[1];
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip97::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
            finally
            {
                conn.Close();
            }
        }

        // Template load on the caller's open connection, with the same sh_id 0 rule and the same
        // fallback to 0% and FRZ.
        override public void ZarediDanniShablon(Int32 pero_id, Int32 sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0) return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double1, int1 from shablon_pera where pero_id = @pero_id and sh_id = @sh_id";
            cmd.Parameters.AddWithValue("@pero_id", this.iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            try
            {
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    fProcent = decimal.Parse(rdr[0].ToString());
                    enVariant = (VidOsD)(Int32)rdr[1];
                }
                rdr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip97::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                fProcent = 0;
                enVariant = VidOsD.FRZ;
            }
        }
        #endregion

        #region Публични елементи на интерфейса
        // Column descriptors in the same order as indexes 0 to 3 of the indexer.
        public override string[] poleta
        {
            get
            {
                string[] prm = new string[4];
                prm[0] = "Процент::8";
                prm[1] = "Осигурителен доход::5";
                prm[2] = "Вариант::1,2";
                prm[3] = "Сума за месеца::5";
                return prm;
            }
        }

        // Returns the column values: 0 is the percentage, 1 is the base recomputed from csSchet
        // without the cap SmetniSuma may apply, 2 is the variant as a code or a Bulgarian label,
        // and 3 is the month sum rounded to cents. Any other index yields 0, as does column 2 for
        // any other TipDanni or an unlisted variant.
        public override object this[Int32 index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return fProcent;
                    case 1:
                        return this.csSchet.SumaOsD(enVariant, false);
                    case 2:
                        if (tip == TipDanni.код) return enVariant;
                        if (tip == TipDanni.текст)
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
                            }
                        }
                        break;
                    case 3:
                        return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                }
                return 0;
            }
        }
        #endregion
    }
}
