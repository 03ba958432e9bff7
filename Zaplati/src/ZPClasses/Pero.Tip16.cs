/*
 * Handles an item holding a number of days that can be partly charged to up to three previous
 * years. The item loads its values from schet_pera for one schet or from shablon_pera for a
 * template, edits them through the inherited dialog controls, and writes them back with or without
 * a caller's transaction. SmetniSuma sets the amount to the daily sum from Otsastvie.Tip11SumaDen
 * times the days. Along the way it calls RazpredeliDniMG, which fills iDniMG from the yearly
 * balances in csSchet.clStariSumi. Those balances are reduced by what Tip11 entries and
 * lower-coded Tip16 entries of the same schet already took. The save methods build string1 from
 * iDniMG as it stands, and csSchet must be loaded before the split or the amount can be computed.
 */
using System;
using System.Data.SqlClient;
using System.Windows.Forms;

using Zaplati.ZPGlobal;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Спрямо НК - неплатен отпуск
    /// </summary>
    [Serializable()]
    [ImeGrupa("Начисления",
        new string[] {"Дни::3:5", "От минала година::3:2", "ПОМГ1::3:2", "ПОМГ2::3:2", "ПОМГ3::3:2", "Сума за месеца::5:15"},
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 16", podGrID = true)]
    public class Tip16: Pero
    {
        // Total days entered for the item; the part not charged to earlier years is iDni minus the
        // three iDniMG slots.
        private int iDni;
        private bool bDniMinGodini;
        private int iMinGodina;
        // Slot 0 holds days charged to the year before the working month's year, slot 1 two years
        // back, slot 2 three years back, matching the dialog labels.
        private int[] iDniMG;

        // These two constructors do not set bDniMinGodini, so it stays false until data is loaded
        // or the dialog sets it.
        public Tip16(int pero_id, int schet_id): base(pero_id)
        {
            ZarediSchetovodna(schet_id);
            iDniMG = new int[3];
        }

        public Tip16(int pero_id, Schetovodna schet): base(pero_id)
        {
            ZarediSchetovodna(schet);
            iDniMG = new int[3];
        }

        // Sets the type and starts with zero days and charging to previous years switched on.
        public Tip16()
        {
            enTipPero = TIP_PERO.t16_COMPRO_TYPE;
            iDni = 0;

            bDniMinGodini = true;
            iDniMG = new int[3];
        }

        public int dni
        {
            get { return iDni; }
            set { iDni = value; }
        }

        public int minGodina
        {
            get { return iMinGodina; }
            set { iMinGodina = value; }
        }

        public bool izpolzvaDniMG
        {
            get { return bDniMinGodini; }
            set { bDniMinGodini = value; }
        }

        // Returns the live array, which RazpredeliDniMG of other Tip16 items reads to subtract
        // what this item already took.
        public int[] dniMG
        {
            get { return iDniMG; }
        }

        public override string danni
        {
            // For example 5 days display as "5 дни".
            get { return this.iDni.ToString() + " дни"; }
        }


        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand cmdDB = new SqlCommand();
            if (trans == null)
                cmdDB.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmdDB.Connection = trans.Connection;
            cmdDB.Transaction = trans;

            string strOld;
            // When the earliest year is 2009 and that is more than three years before the working
            // year (working year after 2012), only the total is stored. Otherwise the text is
            // "current;y1;y2;y3": with 10 days and iDniMG {3,2,0} it becomes "5;3;2;0".
            if (iMinGodina == 2009 && iMinGodina < Global.rabMesec.Year - 3)
                strOld = iDni.ToString();
            else
                strOld = (iDni - iDniMG[0] - iDniMG[1] - iDniMG[2]).ToString() + ";" + iDniMG[0] + ";" + iDniMG[1] + ";" + iDniMG[2];

            cmdDB.CommandText = string.Format (
                "insert into schet_pera (pero_id, schet_id, int1, int2, int3, string1) values({0}, {1}, {2}, {3}, {4}, '{5}')", iPero_id, csSchet.schetID, iDni, iMinGodina, bDniMinGodini ? 1 : 0, strOld);
            try
            {
                // A transaction's connection is already open and is reused; a private one is
                // opened here and, in finally, closed only when no transaction was passed, leaving
                // the caller's connection open.
                if (cmdDB.Connection.State == System.Data.ConnectionState.Closed)
                    cmdDB.Connection.Open();
                cmdDB.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show (ex.Message, "Tip16::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmdDB.Connection.Close();
            }

            return true;
        }

        public override bool IztriiDB(SqlTransaction trans)
        {
            // Removal is left entirely to the base class's schet-row delete.
            return base.IztriiSchetDB(trans);
        }

        public override bool ObnoviDB(SqlTransaction trans)
        {
            SqlCommand cmdDB = new SqlCommand();
            if (trans == null)
                cmdDB.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmdDB.Connection = trans.Connection;
            cmdDB.Transaction = trans;

            string strOld;
            // Same string1 rule as in DobaviDB, so inserted and updated rows store the split in
            // one format.
            if (iMinGodina == 2009 && iMinGodina < Global.rabMesec.Year - 3)
                strOld = iDni.ToString();
            else
                strOld = (iDni - iDniMG[0] - iDniMG[1] - iDniMG[2]).ToString() + ";" + iDniMG[0] + ";" + iDniMG[1] + ";" + iDniMG[2];

            cmdDB.CommandText = string.Format(
                "update schet_pera set int1 = {0}, int2 = {1}, int3 = {2}, string1 = '{3}' where pero_id = {4} and schet_id = {5}",
                iDni, iMinGodina, bDniMinGodini ? 1 : 0, strOld, iPero_id, csSchet.schetID);
            try
            {
                if (cmdDB.Connection.State == System.Data.ConnectionState.Closed)
                    cmdDB.Connection.Open();
                cmdDB.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show (ex.Message, "Tip16::ObnoviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null)
                    cmdDB.Connection.Close();
            }
            return true;
        }

        public override bool DobaviShablonDB(int sh_id, SqlTransaction trans)
        {
            // The base template row is written first; if that fails, no shablon_pera row is added.
            if (!base.DobaviShablonDB(sh_id, trans)) return false;

            SqlCommand cmdDB = new SqlCommand();
            if (trans == null)
                cmdDB.Connection = new SqlConnection(Global.strPredprConn);
            else
                cmdDB.Connection = trans.Connection;
            cmdDB.Transaction = trans;

            // Template rows keep only days, earliest year and flag, not a per-year split, since
            // the split depends on a schet's balances.
            cmdDB.CommandText = string.Format("insert into shablon_pera (pero_id, sh_id, int1, int2, int3) values({0}, {1}, {2}, {3}, {4})", iPero_id, sh_id, iDni, iMinGodina, bDniMinGodini ? 1 : 0);
            try
            {
                // Unlike the other save methods, this one opens only its own connection and
                // expects a transaction's connection to be open already.
                if (trans == null)
                    cmdDB.Connection.Open();
                cmdDB.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip16::DobaviShablonDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                if (trans == null) cmdDB.Connection.Close();
            }
            return true;
        }

        public override string pokajiDanni()
        {
            // The code is right-aligned in three characters and the name is left-aligned and
            // padded to 32, so code 7 named "X" prints as "  7. X" followed by padding and the day
            // text.
            return string.Format("{0,3}. {1,-32}{2}", iKodPero, sImePero, danni);
        }

        protected override decimal SmetniSuma()
        {
            // The base result is discarded; only its side effects are kept before the days and
            // split are set here.
            base.SmetniSuma();

            iDniPero = iDni;

            // The remainder returned by RazpredeliDniMG is ignored, so the amount uses all iDni
            // days. It is rounded to cents away from zero, for example a daily sum of 30.125 times
            // 1 day gives 30.13.
            RazpredeliDniMG (iDni, iDniMG);
            return Math.Round(Otsastvie.Tip11SumaDen(csSchet, csSchet.rabMesec, false, 10, false) * iDni, 2, MidpointRounding.AwayFromZero);
        }


        // Splits dni across the previous-year slots of the passed array and returns the days that
        // no allowed year could cover. Each year's available balance is its December value minus
        // uses already recorded in the yearly data, by Tip11 entries and by Tip16 entries with
        // lower codes.
        public int RazpredeliDniMG (int dni, int[] dniMG)
        {
            // The early exit happens when previous years are switched off, or when the earliest
            // year is 2009 and the working year is after 2012. The slots are then zeroed and every
            // day is returned as uncovered.
            if ( (bDniMinGodini && iMinGodina == 2009 && csSchet.rabMesec.Year - 3 > 2009) || !bDniMinGodini)
            {
                dniMG[0] = dniMG[1] = dniMG[2] = 0;
                return dni;
            }

            DateTime tekMesec = csSchet.rabMesec.AddDays(0);
            int[] iNalNeizpDni = new int[3];
            // Starting balance for u years back is that year's month-12 plOtpDni; a year missing
            // from clStariSumi leaves its slot at 0.
            for (int u = 1; u <= 3; u++)
            {
                if (csSchet.clStariSumi[tekMesec.Year - u] != null)
                    iNalNeizpDni[u - 1] = csSchet.clStariSumi[tekMesec.Year - u][12].plOtpDni;
            }

            // t ends as the index of the oldest slot allowed. With a working year of 2024, an
            // earliest year of 0 or before 2021 gives t = 2, and 2022 gives t = 1. An earliest
            // year of 2024 or later gives a negative t, so no days are charged.
            int t = csSchet.rabMesec.Year - 1;

            if (iMinGodina < csSchet.rabMesec.Year - 3 || iMinGodina == 0)
                t -= (csSchet.rabMesec.Year - 3);
            else
                t -= iMinGodina;

            // Uses already recorded this year before the working month reduce each slot.
            if (csSchet.clStariSumi[tekMesec.Year] != null)
            {
                iNalNeizpDni[0] -= (int) csSchet.clStariSumi[tekMesec.Year].Obsto(StariSumiPole.pomg1Dni, tekMesec.Month - 1);
                iNalNeizpDni[1] -= (int) csSchet.clStariSumi[tekMesec.Year].Obsto(StariSumiPole.pomg2Dni, tekMesec.Month - 1);
                iNalNeizpDni[2] -= (int) csSchet.clStariSumi[tekMesec.Year].Obsto(StariSumiPole.pomg3Dni, tekMesec.Month - 1);
            }
            // Last year's records count one slot further back: its pomg1 days belong to two years
            // back now, and its pomg2 days to three years back.
            if (csSchet.clStariSumi[tekMesec.Year - 1] != null)
            {
                iNalNeizpDni[1] -= (int) csSchet.clStariSumi[tekMesec.Year - 1].Obsto(StariSumiPole.pomg1Dni, 12);
                iNalNeizpDni[2] -= (int) csSchet.clStariSumi[tekMesec.Year - 1].Obsto(StariSumiPole.pomg2Dni, 12);
            }
            // Two years ago, pomg1 already meant what is now three years back, so it reduces slot
            // 2.
            if (csSchet.clStariSumi[tekMesec.Year - 2] != null)
                iNalNeizpDni[2] -= (int) csSchet.clStariSumi[tekMesec.Year - 2].Obsto(StariSumiPole.pomg1Dni, 12);

            if (csSchet.clStariSumi[tekMesec.Year - 1] != null)
            {
                // A nonzero pomg1 or pomg2 in last year's December record replaces the balance
                // computed above. Only this year's earlier pomg2 or pomg3 uses are then taken off
                // it.
                if (csSchet.clStariSumi[tekMesec.Year - 1][12].pomg1 != 0)
                    iNalNeizpDni[1] = csSchet.clStariSumi[tekMesec.Year - 1][12].pomg1 -
                                      (csSchet.clStariSumi[tekMesec.Year] != null ? (int) csSchet.clStariSumi[tekMesec.Year].Obsto(StariSumiPole.pomg2Dni, tekMesec.Month - 1) : 0);
                if (csSchet.clStariSumi[tekMesec.Year - 1][12].pomg2 != 0)
                    iNalNeizpDni[2] = csSchet.clStariSumi[tekMesec.Year - 1][12].pomg2 -
                                      (csSchet.clStariSumi[tekMesec.Year] != null ? (int) csSchet.clStariSumi[tekMesec.Year].Obsto(StariSumiPole.pomg3Dni, tekMesec.Month - 1) : 0);
            }

            PeroCollection peri = csSchet.otsastviq.PeraPoTip (TIP_PERO.t11_REDOTP_TYPE);
            // Every Tip11 entry with previous-year charging on has already claimed days, and these
            // come off each slot.
            foreach (Tip11 tip11 in peri)
            {
                for (byte i = 0; i < tip11.broi; i++)
                    if (tip11[i].izpolzvaDniMG)
                    {
                        for (int k = 0; k < tip11[i].dniMG.Length; k++)
                            iNalNeizpDni[k] -= tip11[i].dniMG[k];
                    }
            }

            PeroCollection pera = csSchet.pera.PeraPoTip(TIP_PERO.t16_COMPRO_TYPE);
            foreach (Tip16 tip16 in pera)
            {
                // Only Tip16 items with a smaller code are subtracted, so lower codes claim
                // earlier-year days first and this item never subtracts itself.
                if (tip16.kodPero < kodPero)
                    for (int k = 0; k < tip16.dniMG.Length; k++)
                        iNalNeizpDni[k] -= tip16.dniMG[k];
            }

            // Takes from the oldest allowed year first, moving toward last year. Years newer than
            // the start point are skipped if days run out. An overdrawn year gives no days.
            dniMG[0] = dniMG[1] = dniMG[2] = 0;
            for (; t >= 0; t--)
            {
                // Example with balances {4, 0, 6}, t = 2 and 8 days: slot 2 takes 6 leaving 2,
                // slot 1 takes 0, slot 0 takes 2, the loop stops and the result is {2, 0, 6}.
                dniMG[t] = Math.Max(0, Math.Min(dni, iNalNeizpDni[t]));
                dni -= dniMG[t];
                if (dni == 0) break;
            }

            // Zero when the allowed years covered all days; otherwise the excess that stays in the
            // current year.
            return dni;
        }


        protected override void InitDialog()
        {
            base.InitDialog();
            checkBox1.Text = "Дни от минали години";
            checkBox1.Checked = bDniMinGodini;
            checkBox1.Visible = true;

            label1.Text = "Брой дни:";
            label1.Show();
            textBox1.Text = iDni.ToString();
            textBox1.Show();

            label2.Text = "От предходна година (ГГГГ):";
            label2.Visible = true;
            textBox2.Text = iMinGodina.ToString();
            textBox2.Visible = true;

            // Without a loaded schet only the input fields are shown, not the per-year breakdown.
            if (csSchet == null) return;

            // Mirrors the early exit in RazpredeliDniMG: one row labelled 2009 shows the whole
            // total instead of the per-year split.
            if (bDniMinGodini && iMinGodina == 2009 && csSchet.rabMesec.Year - 3 > 2009)
            {
                label5.Text = "2009г.:";
                label5.Show();
                label9.Text = iDni.ToString();
                label9.Show();
            }
            else
            {
                label5.Text = csSchet.rabMesec.Year + "г.:";
                label5.Show();
                // The current-year row shows what was left after the three previous-year slots.
                label9.Text = (iDni - iDniMG[0] - iDniMG[1] - iDniMG[2]).ToString();
                label9.Show();

                label6.Text = (csSchet.rabMesec.Year - 1) + "г.:";
                label6.Show();
                label10.Text = iDniMG[0].ToString();
                label10.Show();

                label7.Text = (csSchet.rabMesec.Year - 2) + "г.:";
                label7.Show();
                label11.Text = iDniMG[1].ToString();
                label11.Show();

                label8.Text = (csSchet.rabMesec.Year - 3) + "г.:";
                label8.Show();
                label12.Text = iDniMG[2].ToString();
                label12.Show();
            }
        }

        protected override void ObrabotiDanni() 
        {
            int iDniNew;
            // Setting DialogResult to None keeps the form open so the user can correct the entry.
            if ( !Int32.TryParse(textBox1.Text, out iDniNew) || iDniNew < 0)
            {
                MessageBox.Show(form, "Въвели сте некоректно въведен брой дни!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                form.DialogResult = DialogResult.None;
                textBox1.Focus();
                return;
            }

            bDniMinGodini = checkBox1.Checked;
            int iMinGodinaNew = 0;

            if (bDniMinGodini)
            {
                // The year is rejected when it is unparsable or older than three years before the
                // working year, unless it is 2009. An unparsable entry leaves 0, which becomes the
                // oldest allowed year, so with a 2024 working year an empty box gives 2021 while
                // "2019" shows the warning.
                if (!Int32.TryParse(textBox2.Text, out iMinGodinaNew) || (iMinGodinaNew < Global.rabMesec.Year - 3 && iMinGodinaNew != 2009))
                {
                    if (iMinGodinaNew == 0)
                        iMinGodinaNew = Global.rabMesec.Year - 3;
                    else
                    {
                        MessageBox.Show( form, "Невалидна минала година!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        form.DialogResult = DialogResult.None;
                        textBox2.Focus();
                        return;
                    }
                }
            }

            // Days and year are stored only after every check passed; with the box unchecked the
            // year is stored as 0.
            iDni = iDniNew;
            iMinGodina = iMinGodinaNew;

            // With no schet loaded, the values stay in memory and nothing is saved.
            if (csSchet == null) return;

            // Дали вече не е бил добавен - добавяме или обновяваме
            if (schetovodna.pera.SadarjaPero (this))
            {
                // A failed update or insert sets Cancel, so the caller can tell nothing was saved.
                if (!ObnoviDB (null))
                {
                    form.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
            else
            {
                if (!DobaviDB (null))
                    form.DialogResult = DialogResult.Cancel;
            }
        }

        protected override void ZarediDanniSchet()
        {
            // When the schet's sums are closed, the stored amount and days in double4 and int4 are
            // taken as they are rather than recomputed; a NULL double4 leaves the current values.
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select int1, int2, int3, double4, int4 from schet_pera where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                // A missing row leaves the fields unchanged; a read error resets days, year and
                // flag to zero and false.
                if (dr.Read())
                {
                    iDni = (int)dr[0];
                    iMinGodina = (int)dr[1];
                    bDniMinGodini = (int)dr[2] == 1;
                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(3))
                    {
                        fSumaPero = (decimal)dr[3];
                        iDniPero = (int)dr[4];
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip16::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = 0;
                iMinGodina = 0;
                bDniMinGodini = false;
            }
            finally
            {
                conn.Close();
            }
        }
        
        // Runs on the caller's open connection. The reader is closed so that connection can run
        // the next command, and the connection itself is left open.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;

            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select int1, int2, int3, double4, int4 from schet_pera where pero_id = {0} and schet_id = {1}", iPero_id, csSchet.schetID);
            try
            {
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    iDni = (int)dr[0];
                    iMinGodina = (int)dr[1];
                    bDniMinGodini = (int)dr[2] == 1;
                    if (csSchet.prikliucheniSumi && !dr.IsDBNull(3))
                    {
                        fSumaPero = (decimal)dr[3];
                        iDniPero = (int)dr[4];
                    }
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip16::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = iMinGodina = 0;
                bDniMinGodini = false;
            }
        }


        // The base template load runs first; sh_id 0 means there is no template row to read.
        public override void ZarediDanniShablon (int pero_id, int sh_id)
        {
            base.ZarediDanniShablon(pero_id, sh_id);
            if (sh_id == 0) return;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select int1, int2, int3 from shablon_pera where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            try
            {
                conn.Open();
                SqlDataReader dr = cmd.ExecuteReader();

                if (dr.Read())
                {
                    iDni = (int)dr[0];
                    iMinGodina = (int)dr[1];
                    bDniMinGodini = (int)dr[2] == 1;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip16::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = iMinGodina = 0;
                bDniMinGodini = false;
            }
            finally
            {
                conn.Close();
            }
        }


        // Same read as the overload above, on the caller's open connection, which is left open.
        public override void ZarediDanniShablon (int pero_id, int sh_id, SqlConnection conn)
        {
            base.ZarediDanniShablon(pero_id, sh_id, conn);
            if (sh_id == 0) return;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = string.Format("select int1, int2, int3 from shablon_pera where pero_id = {0} and sh_id = {1}", iPero_id, sh_id);
            try
            {
                SqlDataReader dr = cmd.ExecuteReader();
                if (dr.Read())
                {
                    iDni = (int)dr[0];
                    iMinGodina = (int)dr[1];
                    bDniMinGodini = (int)dr[2] == 1;
                }
                dr.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Tip16::ZarediDanniShablon", MessageBoxButtons.OK, MessageBoxIcon.Error);
                iDni = iMinGodina = 0;
                bDniMinGodini = false;
            }
        }

        public override string[] poleta
        {
            // Six fields in the same order as the indexer's slots 0 to 5.
            get { return new string[] { "Дни::3", "От минала година::3", "ПОМГ1::3", "ПОМГ2::3", "ПОМГ3::3", "Сума за месеца::5" }; }
        }

        // The tip argument is not used. Any index outside 0 to 5 yields 0, and slot 5 rounds the
        // amount to cents away from zero.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case (0): return iDni;
                    case (1): return iMinGodina;
                    case (2): return iDniMG[0];
                    case (3): return iDniMG[1];
                    case (4): return iDniMG[2];
                    case (5): return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    default: return 0;
                }
            }
        }
    }
}
