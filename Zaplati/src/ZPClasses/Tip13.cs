/*
 * Represents a type-13 payroll entry that holds a number of days, a starting year, an indexing
 * flag and a working-days coefficient flag, and turns them into an amount. Values are loaded from
 * schet_pera for an account or from shablon_pera for a template. They are edited through the
 * inherited dialog, where InitDialog fills the controls and ObrabotiDanni validates and saves
 * them, and are written back with insert or update commands. SmetniSuma multiplies a daily amount
 * from Otsastvie.Tip11SumaDen by the day count. Every query uses the same column mapping: int1
 * days, int2 index flag, int3 year, double1 coefficient flag, with the booleans stored as 1 or 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses 
{
    /// <summary>
    /// Registers the entry under its group with three display column specs; the query lists each
    /// pera row with pero_tip 13, labelled by its code cast to three characters plus its name, with
    /// pero_id as the value.
    /// </summary>
    [Serializable]
    [ImeGrupa("Начисления",
        new string[] { "От година::2:5", "Дни::3:5", "Сума::5:15" },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 13",
        podGrID=true)]
    public class Tip13 : Pero
    {
        // Number of days the amount is computed for; ObrabotiDanni only accepts zero or more.
        private int iDni;
        // Starting year; zero means unset, and the dialog and the account loaders replace it with
        // the year of the working month.
        private int iGodina;
        // Both flags start as true in every constructor; they are saved as 1 or 0 and read back as
        // int2 == 1 and double1 > 0.
        private bool bIndex;
        private bool bKoefIzpPO;

        // The flags are set before ZarediSchetovodna runs, so they stay true unless loading
        // replaces them.
        public Tip13(int pero_id, int schet_id) : base(pero_id) 
        {
            bKoefIzpPO = bIndex = true;
            ZarediSchetovodna(schet_id);

        }
        public Tip13(int pero_id, Schetovodna schet) : base(pero_id) 
        {
            bKoefIzpPO = bIndex = true;
            ZarediSchetovodna(schet);
        }
        // Creates a blank entry with no account and zero days, setting the entry type here.
        public Tip13() 
        { 
            enTipPero = TIP_PERO.t13_NIPO_TYPE;
            iDni = 0;
            bKoefIzpPO = bIndex = true;
        }

        public int dni 
        {  get { return iDni;} set { iDni = value; } }
        public int godina 
        { get { return iGodina; } set { iGodina = value; } }
        public bool index 
        { get { return bIndex; } set { bIndex = value; } }
        public bool koefIzpPO
        { get { return bKoefIzpPO; } set { bKoefIzpPO = value; } }

        // Short summary of days then year: 5 days and year G give "5 дни,G".
        public override string danni
        {
            get { return iDni.ToString() +" дни," + iGodina.ToString(); }
        }
        // Inserts the entry's values as a new schet_pera row for the current account. Without a
        // transaction it opens and closes its own connection; with one it runs on the
        // transaction's connection, opens it only if it is closed and leaves it open. Any error is
        // shown in a message box and reported as false.
        public override bool DobaviDB(SqlTransaction trans)
        {
 	        SqlCommand cmd = new SqlCommand();

            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = String.Format("insert into schet_pera (pero_id, " +
                "schet_id, int1, int2, int3, double1) values ({0}, {1}, {2}, {3}, {4}, {5})",
                this.iPero_id, csSchet.schetID, iDni, bIndex ? 1 : 0, iGodina, bKoefIzpPO ? 1 : 0);

            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip13::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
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
            return IztriiSchetDB(trans);
        }
        // Uses the same connection handling as DobaviDB but updates the row matched by pero_id and
        // schet_id; the affected row count is not checked, so a match of zero rows still returns
        // true.
        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmd = new SqlCommand();

            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = String.Format("update schet_pera set int1 = {0}, " +
                "int2 = {1}, int3 = {2}, double1 = {3} where pero_id = {4} and schet_id = {5}",
                iDni, bIndex ? 1 : 0, iGodina, bKoefIzpPO ? 1 : 0, iPero_id, csSchet.schetID);

            try
            {
                if (cmd.Connection.State == System.Data.ConnectionState.Closed)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip13::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
               return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }

            return true;
        }
        // Runs the base template insert first and returns false if it fails, so the shablon_pera
        // row is only added after the base one succeeds.
        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            if (!base.DobaviShablonDB(sh_id, trans))
                return false;
            SqlCommand cmd = new SqlCommand();
            if (trans == null)
                cmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmd.Connection = trans.Connection;
            cmd.Transaction = trans;

            cmd.CommandText = String.Format("insert into shablon_pera " +
                "(pero_id, sh_id, int1, int2, int3, double1) " +
                "values ({0}, {1}, {2}, {3}, {4}, {5})",
                iPero_id, sh_id , iDni, bIndex ? 1 : 0, iGodina, bKoefIzpPO ? 1 : 0);
            try
            {
                // With a transaction, the connection is used as it is and not opened here.
                if (trans == null)
                    cmd.Connection.Open();
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip13::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
               return false;
            }
            finally
            {
                if (trans == null)
                    cmd.Connection.Close();
            }
            return true;            
        }

        public override string pokajiDanni()
        {
            // Right-aligns the code in three characters, adds a tilde, pads the name to 31
            // characters, then appends danni; code 7 starts as "  7. ~".
            return String.Format("{0,3}. ~{1,-31}{2}", iKodPero, sImePero, danni);
        }
        // Calls the base first, records the day count in iDniPero, then multiplies the daily
        // amount by the days: a daily amount of 40.50 over 3 days gives 121.50, and zero days give
        // zero.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            iDniPero = iDni;
            decimal fZTDnevno = Otsastvie.Tip11SumaDen (csSchet, csSchet.rabMesec, bIndex, 10, bKoefIzpPO);
            return fZTDnevno * iDni;
        }
        protected override void InitDialog()
        {
            base.InitDialog();
            label4.Text = "Брой дни:";
            label4.Show();
            textBox4.Text = iDni.ToString();
            textBox4.Show();
            label5.Text = "Индексиране:";
            label5.Show();
            comboBox1.Items.Clear();
            comboBox1.Items.AddRange(new string[] { "Да", "Не" });
            comboBox1.SelectedIndex = bIndex ? 0 : 1;
            comboBox1.Show();
            label3.Text = "От година:";
            label3.Show();
            // An unset year shows the working month's year, taken from the account when there is
            // one and otherwise from the global working month.
            if (iGodina == 0)
                textBox3.Text = (csSchet != null ? csSchet.rabMesec : Global.rabMesec).Year.ToString();
            else
                textBox3.Text = iGodina.ToString();
            textBox3.Show();
            checkBox1.Text = "Вкл. коеф. раб. дни базов м. / раб. дни тек. м.";
            // The checkbox is moved to label6's position in the dialog layout.
            checkBox1.Location = label6.Location;
            checkBox1.Checked = bKoefIzpPO;
            checkBox1.Show();
        }
        // Validates the dialog on OK. Setting DialogResult to None keeps the form open, and focus
        // moves to the bad field. Days must parse as a non-negative integer. With an account, the
        // year must be the working month's year or one of the three years before it, so for year Y
        // the values Y-3 to Y pass.
        protected override void ObrabotiDanni()
        {
            if (!int.TryParse(textBox4.Text, out iDni) || iDni < 0)
            {
                MessageBox.Show(form, "Некоректно въведен брой дни!", form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                form.DialogResult = DialogResult.None;
                textBox4.Focus();
                return;
            }
            if (!int.TryParse(textBox3.Text, out iGodina) || (csSchet != null && (iGodina > csSchet.rabMesec.Year
                || iGodina < csSchet.rabMesec.Year - 3)))
            {

                MessageBox.Show(form, "Некоректно въведена година!", form.Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                form.DialogResult = DialogResult.None;
                textBox3.Focus();
                return;
            }
            // Index 0 is "Да", the first item added in InitDialog.
            bIndex = comboBox1.SelectedIndex == 0;
            bKoefIzpPO = checkBox1.Checked;

            // Without an account only the fields are updated and nothing is written to the
            // database.
            if (csSchet == null)
                return;

            // An entry already in the account's list is updated, otherwise it is inserted; a
            // failed write sets the dialog result to Cancel.
            if (schetovodna.pera.SadarjaPero(this))
            {
                if (!ObnoviDB(null))
                    form.DialogResult = DialogResult.Cancel;
            }
            else
                if (!DobaviDB(null))
                    form.DialogResult = DialogResult.Cancel;
        }

        // Loads the account row into the fields over its own connection. bSmetnataSuma follows
        // whether the account's sums are closed. When they are and double4 is not null, double4
        // and int4 become the entry's sum and days.
        protected override void ZarediDanniSchet()
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = String.Format("select int1, int2, int3, double1, double4, int4 from schet_pera " +
                "where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader tabl = cmd.ExecuteReader();
                if (tabl.Read())
                {
                    iDni = (int)tabl[0];
                    bIndex = (int)tabl[1] == 1;
                    // A null double1 counts as the coefficient being on.
                    if (tabl.IsDBNull(3))
                        bKoefIzpPO = true;
                    else
                        bKoefIzpPO = (decimal)tabl[3] > 0;
                    // A null or zero year falls back to the working month's year.
                    if (!tabl[2].Equals(DBNull.Value))
                        iGodina = (int)tabl[2];
                    else
                        iGodina = csSchet.rabMesec.Year;
                    if (iGodina == 0)
                        iGodina = csSchet.rabMesec.Year;

                    if (csSchet.prikliucheniSumi && !tabl.IsDBNull(4))
                    {
                        fSumaPero = (decimal)tabl[4];
                        iDniPero = (int)tabl[5];
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error, days, index and year are reset, while the coefficient flag keeps
                // its value.
                MessageBox.Show(ex.Message, "Tip13::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = 0;
                bIndex = false;
                iGodina = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Loads the same way as the overload above but on the caller's connection, which is
        // neither opened nor closed here; the reader is closed so the connection can run further
        // commands.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = String.Format("select int1, int2, int3, double1, double4, int4 from schet_pera " +
                "where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            SqlDataReader tabl = null;
            try
            {
                tabl = cmd.ExecuteReader();
                if (tabl.Read())
                {
                    iDni = (int)tabl[0];
                    bIndex = (int)tabl[1] == 1;
                    if (tabl.IsDBNull(3))
                        bKoefIzpPO = true;
                    else
                        bKoefIzpPO = (decimal)tabl[3] > 0;
                    if (!tabl[2].Equals(DBNull.Value))
                        iGodina = (int)tabl[2];
                    else
                        iGodina = csSchet.rabMesec.Year;
                    if (iGodina == 0)
                        iGodina = csSchet.rabMesec.Year;

                    if (csSchet.prikliucheniSumi && !tabl.IsDBNull(4))
                    {
                        fSumaPero = (decimal)tabl[4];
                        iDniPero = (int)tabl[5];
                    }
                }
                tabl.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip13::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = 0;
                bIndex = false;
                iGodina = 0;
            }
            finally
            {
                if (tabl != null) tabl.Close();
            }
        }

        // Loads template values after the base load; sh_id 0 stops after the base load and leaves
        // the current values in place.
        public override void ZarediDanniShablon(int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0)
                return;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = String.Format("select int1, int2, int3, double1 from shablon_pera " +
                "where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            try
            {
                conn.Open();
                SqlDataReader tabl = cmd.ExecuteReader();
                if (tabl.Read())
                {
                    iDni = (int)tabl[0];
                    bIndex = (int)tabl[1] == 1;
                    // Unlike the account loaders, the year is taken exactly as stored, with no
                    // fallback.
                    iGodina = (int)tabl[2];
                    if (tabl.IsDBNull(3))
                        bKoefIzpPO = true;
                    else
                        bKoefIzpPO = (decimal)tabl[3] > 0;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip13::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = 0;
                bIndex = false;
                iGodina = 0;
            }
            finally
            {
                conn.Close();
            }
        }
        // Loads the template on the caller's connection, following the same open and close rule as
        // the connection overload of ZarediDanniSchet.
        public override void ZarediDanniShablon(int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0)
                return;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = String.Format("select int1, int2, int3, double1 from shablon_pera " +
                "where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            SqlDataReader tabl = null;
            try
            {
                tabl = cmd.ExecuteReader();
                if (tabl.Read())
                {
                    iDni = (int)tabl[0];
                    bIndex = (int)tabl[1] == 1;
                    iGodina = (int)tabl[2];
                    if (tabl.IsDBNull(3))
                        bKoefIzpPO = true;
                    else
                        bKoefIzpPO = (decimal)tabl[3] > 0;
                }
                tabl.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip13::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = 0;
                bIndex = false;
                iGodina = 0;
            }
            finally
            {
                if (tabl != null) tabl.Close();
            }
        }

        // Column specs for the list view, in the same order as the indexer below.
        public override string[] poleta
        {
            get { return new string[]{ "От година::3:5", "Дни::3:5", "Сума::5:15"}; }
        }

        // Returns year, days and rounded sum for columns 0 to 2 and 0 for any other index; tip is
        // not used.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0:
                        return iGodina;
                    case 1:
                        return iDni;
                    case 2:
                        return zakraglenaSumaPero;
                    default: return 0;
                }
            }
        }
    }
}
