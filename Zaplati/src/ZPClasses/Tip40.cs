/*
 * Represents a payroll item of type 40. It is a deduction whose monthly amount is computed from a
 * tax table and attached to the account record held in csSchet. The constructors load that
 * account. DobaviDB and DobaviShablonDB store only the item/account or item/template link rows,
 * and ObnoviDB writes nothing. SmetniSuma looks up the table for the account's working month and
 * applies it to the account's tax base plus amounts collected from the account's entries. It then
 * writes the result back onto the account. Once the account's sums are finalized, the stored
 * values are read back instead, and the indexer exposes the tax base and the monthly sum for
 * display.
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
    /// The attribute places this type in a group with two column headings matching the poleta
    /// strings. Its query returns each item of type 40 as its code cast to three characters, a dot
    /// and its name, together with its id.
    /// </summary>
    [Serializable]
    [ImeGrupa("Удръжки",
        new string[] { "Данъчна основа::5:15", "Сума за месеца::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 40",
        podGrID = true)]
    public class Tip40 : Pero
    {
        #region Конструктори

        // Both parameterized constructors pass the item id to the base and then load the account,
        // either by id or from an existing Schetovodna object.
        public Tip40(int pero_id, int schet_id)
            : base(pero_id)
        {
            ZarediSchetovodna(schet_id);
        }

        public Tip40(int pero_id, Schetovodna schet)
            : base(pero_id)
        {
            ZarediSchetovodna(schet);
        }

        // The parameterless constructor only sets the item type and loads no account.
        public Tip40() 
        {
            enTipPero = TIP_PERO.t40_DOD_TYPE;
        }

        #endregion

        #region Интерфейс за работа с БД

        public override bool DobaviDB(SqlTransaction trans)
        {
            // Without a loaded account there is no schet_id to link, so false is returned and
            // nothing is written. Only the two ids are inserted, because this type writes no value
            // columns.
            if (csSchet == null)
                return false;

            SqlCommand cmd = new SqlCommand("insert into schet_pera (schet_id, pero_id) values " +
                "(@schet_id, @pero_id)");
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            // With no transaction the command gets its own connection, which is opened here and
            // closed in finally. With a transaction it shares that connection and leaves it open
            // for the caller to commit or roll back.
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            try
            {
                if (cmd.Connection.State == ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                // Any database error is shown to the user and reported as false rather than
                // thrown, so callers must check the return value.
                MessageBox.Show(e.Message, "Tip40::DobaviDB", MessageBoxButtons.OK,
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
            return base.IztriiSchetDB(trans);
        }

         // Nothing is written and true is returned, because this type puts no value into
         // schet_pera for an update to change.
         public override bool ObnoviDB(SqlTransaction trans)
        {
            return true;
        }

        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // The base template insert runs first, and if it fails no shablon_pera row is added.
            // Unlike DobaviDB, the connection is opened only when no transaction is given, so a
            // passed transaction's connection must already be open.
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;

            SqlCommand cmd = new SqlCommand("insert into shablon_pera (pero_id, sh_id)" +
                " values (@pero_id, @sh_id)");
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@sh_id", sh_id);
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;
            try
            {
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip40::DobaviShablonDB", MessageBoxButtons.OK,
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

        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            // Carrying the item into the next month means inserting a fresh link row for the
            // current account through DobaviDB, inside the caller's transaction if one is given.
            return DobaviDB(trans);
        }

        #endregion

        #region Фунции, дефинирани в останалите класове

        protected override decimal SmetniSuma()
        {
            // The base calculation runs first and its return value is discarded. An empty table
            // for the account's working month stops the calculation with a warning and a result of
            // 0.
            base.SmetniSuma();
            TablicaDodCollection TDod = new TablicaDodCollection(csSchet.rabMesec);
            if (TDod.Count == 0)
            {
                MessageBox.Show("Не сте въвели данни за Таблица ДОД", "Данък общ доход",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return 0;
            }
            decimal danPodpor = 0;
            decimal udarjanDod = 0;
            // The loop runs only while csSchet.obsta is false. It covers entries 0 to
            // ixClSchetovodna - 1 and sums their fDanPodpor and fUdarjanDod.
            for (int ix = 0; !csSchet.obsta && ix < csSchet.ixClSchetovodna; ix++)
            {
                danPodpor += csSchet.schetovodni[ix].fDanPodpor;
                udarjanDod += csSchet.schetovodni[ix].fUdarjanDod;
            }
            // The table is applied to the tax base plus the collected fDanPodpor, and the
            // collected fUdarjanDod is subtracted. For example, a base of 1000, entries holding
            // 200 and 300, and 50 and 60 already withheld give Dod(1500) - 110. The result is also
            // stored on the account.
            decimal suma = TDod.Dod(csSchet.danOsnova + danPodpor) - udarjanDod;
            csSchet.fUdarjanDod = suma;
            return suma;
        }

        public override DialogResult PokajiDialog(IWin32Window owner)
        {
            // Without an account the dialog is not shown and OK is returned. Otherwise the form is
            // disposed as soon as ShowDialog returns.
            if (csSchet == null)
                return DialogResult.OK;
            InitDialog();
            DialogResult rez = form.ShowDialog(owner);
            form.Dispose();
            return rez;
        }

        protected override void ObrabotiDanni()
        {
            // Because of short-circuit evaluation, DobaviDB runs only when the account's item set
            // does not yet contain this item. If that insert fails, the dialog result becomes
            // Cancel.
            if (!csSchet.pera.SadarjaPero(this) && !DobaviDB(null))
            {
                form.DialogResult = DialogResult.Cancel;
                return;
            }
        }

        protected override void InitDialog()
        {
            base.InitDialog();
            if (csSchet == null)
                return;

            // The dialog shows the account's tax base as label text, so the user cannot edit it
            // here.
            label5.Text = "Данъчна основа:";
            label5.Show();
            label9.Text = csSchet.danOsnova.ToString();
            label9.Show();
        }


        protected override void ZarediDanniSchet()
        {
            // bSmetnataSuma mirrors whether the account's sums are finalized. Only then are the
            // stored double4 sum and int4 day count read, and a null double4 leaves both fields
            // unchanged.
            bSmetnataSuma = csSchet.prikliucheniSumi;
            if (!csSchet.prikliucheniSumi)
                return;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double4, int4 from schet_pera " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                    {
                        fSumaPero = (decimal)rdr[0];
                        iDniPero = (int)rdr[1];
                    }
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip40::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        // Performs the same read as the parameterless overload, but on the caller's connection.
        // That connection must already be open and is not closed here; only the reader is closed.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            if (!csSchet.prikliucheniSumi)
                return;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select double4, int4 from schet_pera " +
                "where pero_id = @pero_id and schet_id = @schet_id";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@schet_id", csSchet.schetID);
            SqlDataReader rdr = null;
            try
            {
                rdr = cmd.ExecuteReader();
                if (rdr.Read())
                {
                    if (!rdr.IsDBNull(0))
                    {
                        fSumaPero = (decimal)rdr[0];
                        iDniPero = (int)rdr[1];
                    }
                }
                rdr.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip40::ZarediDanniSchet",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (rdr != null) rdr.Close();
            }
        }
     
        #endregion

        #region Indexer

        public override string[] poleta
        {
            get
            {
                string[] str = new string[2];
                str[0] = "Данъчна основа::5";
                str[1] = "Сума за месеца::5";
                return str;
            }
        }

        // Index 0 gives the account's tax base and index 1 the monthly sum. Each is rounded to two
        // places with midpoints away from zero, so 12.345 becomes 12.35. Any other index gives 0,
        // and tip is not used.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case (0): return Math.Round(csSchet.danOsnova, 2, MidpointRounding.AwayFromZero);
                    case (1): return Math.Round(this.sumaPero, 2, MidpointRounding.AwayFromZero);
                    default: return 0;
                }
            }
        }

        #endregion
    }
}
