/*
 * Handles type 11 absence items of one accounting record: their periods are loaded from and
 * inserted into schet_pera, edited in a dialog, and priced per period from a day rate. A period
 * may draw days from balances of up to three previous years. RazpredeliDniMG derives those
 * balances from the per-year clStariSumi entries, removes what lower-coded items and earlier
 * periods already took, and fills the oldest allowed year first. SmetniSuma runs that split for
 * each period overlapping the accounting period, so dniMG, per-period sums and the indexer columns
 * depend on it. OstavastiDniMG repeats the balance arithmetic for a whole record, also counting
 * type 16 items.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data.SqlClient;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Microsoft.VisualBasic;
using Pechat;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Registers the class under the absences group with its report columns. The query lists every
    /// pera row with pero_tip 11 as its code cast to a three-character field, a dot and its name,
    /// together with its id.
    /// </summary>
    [ImeGrupa
    (
        "Отсъствия",
        new string[]
        {
            "Дни в платен отпуск::3:10",
            "Дни от текуща година::3:10",
            "ПОМГ1::3:5",
            "ПОМГ2::3:5",
            "ПОМГ3::3:5",
            "Сума за месеца::5:15"
        },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 11",
        podGrID = true
    )]
    [Serializable]
    public class Tip11 : Otsastvie
    {
        #region konst

        public Tip11(int pero_id, int schet_id)
            : base(pero_id, schet_id) { }
        public Tip11(int pero_id, Schetovodna schet)
            : base(pero_id, schet) { }
        // Only this parameterless constructor assigns enTipPero in this class.
        public Tip11()
            : base()
        {
            enTipPero = TIP_PERO.t11_REDOTP_TYPE;
        }
        #endregion konst

        #region pub

        // One entry per period up to broi, as start date and counted days; for example, a period
        // starting 3 March with 5 counted days gives "н.03.03,5д".
        public override string[] danni
        {
            get
            {
                List<string> str = new List<string>();
                for (byte i = 0; i < broi; i++)
                    str.Add("н." + this[i].otData.ToString("dd.MM") + "," + this[i].dniSchet + "д");
                return str.ToArray();
            }
        }

        public override bool DobaviDB(SqlTransaction trans)
        {
            SqlCommand sqlCmd = new SqlCommand();
            // With no transaction the command gets a connection of its own from the company
            // connection string; with one, it must run on the transaction's connection.
            if (trans == null)
                sqlCmd.Connection = new SqlConnection(Global.strPredprConn);
            else
                sqlCmd.Connection = trans.Connection;

            sqlCmd.Transaction = trans;
            byte i;
            try
            {
                // A caller's connection may already be open, so it is opened only when closed.
                if (sqlCmd.Connection.State == System.Data.ConnectionState.Closed)
                    sqlCmd.Connection.Open();

                for (i = 0; i < arrOts.Count; i++)
                {
                    // The insert and select scope_identity() run as one batch, so ExecuteScalar
                    // returns the id of the row just inserted, which becomes the period's otsID.
                    sqlCmd.CommandText = "insert into schet_pera (pero_id, schet_id, date2, date3, int1, int2, int3) values " +
                        "(@pero_id, @schet_id, @date2, @date3, @int1, @int2, @int3) select scope_identity()";
                    sqlCmd.Parameters.Clear();
                    sqlCmd.Parameters.AddWithValue("@pero_id", iPero_id);
                    sqlCmd.Parameters.AddWithValue("@schet_id", schetovodna.schetID);
                    sqlCmd.Parameters.AddWithValue("@date2", this[i].otData.Date);
                    sqlCmd.Parameters.AddWithValue("@date3", this[i].doData.Date);
                    // The flags are stored as 1 or 0 in int columns; ZarediDanniSchet turns them
                    // back into booleans by comparing with 1.
                    sqlCmd.Parameters.AddWithValue("@int1", this[i].indexirane ? 1 : 0);
                    sqlCmd.Parameters.AddWithValue("@int2", this[i].izpolzvaDniMG ? 1 : 0);
                    sqlCmd.Parameters.AddWithValue("@int3", this[i].minGodina);
                    // scope_identity comes back as numeric, so it is unboxed to decimal before the
                    // conversion to long.
                    arrOts[i].otsID = (long)(decimal)sqlCmd.ExecuteScalar();
                }
            }
            catch (Exception e)
            {
                // Any failure is shown to the user and reported as false; periods already inserted
                // by this loop are not removed here.
                MessageBox.Show(e.Message, "Tip11::DobaviDB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            finally
            {
                // Only a connection this method created is closed; the connection of a caller's
                // transaction stays open for its other commands.
                if (trans == null)
                    sqlCmd.Connection.Close();
            }
            return true;
        }

        // Periods with no counted days are left out. Each line has the code right-aligned in 3
        // characters, the name left-aligned in 32, then the start date and the days.
        public override string[] pokajiDanni()
        {
            ArrayList str = new ArrayList();
            for (byte i = 0; i < arrOts.Count; i++)
                if (this[i].dniSchet > 0)
                    str.Add(string.Format("{0,3}. {1, -32}н.{2},{3}д", iKodPero, sImePero, this[i].otData.ToString("dd.MM"), this[i].dniSchet));
            return (string[])str.ToArray(typeof(string));
        }

        public override string[] pokajiSuma()
        {
            // Sums are computed only when bSmetnataSuma is false; after loading closed sums it is
            // true, so the stored values are shown as they are.
            if (!bSmetnataSuma)
                SmetniSuma();
            ArrayList str = new ArrayList();
            for (byte i = 0; i < broi; i++)
                if (this[i].dniSchet > 0)
                    str.Add(string.Format("{0,3}. {1,-32}{2, 8}", iKodPero, sImePero, this[i].suma.ToString("0.00")));
            return (string[])str.ToArray(typeof(string));
        }

        // Splits dni days of period index among the previous years, writes the split into dniMG
        // (slot 0 is last year, 1 two years back, 2 three years back) and returns the days left
        // for the current year. A period that does not use prior-year days gets all zeros and
        // keeps every day. dniMG needs at least three slots.
        public int RazpredeliDniMG(int dni, int[] dniMG, int index)
        {
            if (!arrOts[index].izpolzvaDniMG)
            {
                dniMG[0] = dniMG[1] = dniMG[2] = 0;
                return dni;
            }
            DateTime date = csSchet.rabMesec.AddDays(0);

            // The starting balance of each previous year is plOtpDni of that year's entry 12; a
            // year with no data leaves its slot at 0.
            int[] predniDni = new int[3];
            for (int i = 1; i <= 3; i++)
                if (csSchet.clStariSumi[date.Year - i] != null)
                    predniDni[i - 1] = csSchet.clStariSumi[date.Year - i][12].plOtpDni;

            // j is the slot of the oldest year this period may draw from. With a 2020 working
            // month, minGodina 2018 gives j = 2019 - 2018 = 1, so only 2019 and 2018 are used;
            // minGodina 0 or 2015 gives j = 2; minGodina 2020 gives j = -1, and nothing is split.
            int j = date.Year - 1;
            if (arrOts[index].minGodina < csSchet.rabMesec.Year - 3 || arrOts[index].minGodina == 0)
                j -= csSchet.rabMesec.Year - 3;
            else
                j -= arrOts[index].minGodina;

            // This year's draws before the working month reduce each slot: pomg1Dni counts against
            // last year, pomg2Dni against two years back, pomg3Dni against three years back.
            if (csSchet.clStariSumi[date.Year] != null)
            {
                predniDni[0] -= (int)csSchet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg1Dni, date.Month - 1);
                predniDni[1] -= (int)csSchet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg2Dni, date.Month - 1);
                predniDni[2] -= (int)csSchet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg3Dni, date.Month - 1);
            }
            // Last year's full-year draws move one slot further back, since one year back then is
            // two years back now; from two years ago, pomg1Dni counts against three years back.
            if (csSchet.clStariSumi[date.Year - 1] != null)
            {
                predniDni[1] -= (int)csSchet.clStariSumi[date.Year - 1].Obsto(StariSumiPole.pomg1Dni, 12);
                predniDni[2] -= (int)csSchet.clStariSumi[date.Year - 1].Obsto(StariSumiPole.pomg2Dni, 12);
            }
            if (csSchet.clStariSumi[date.Year - 2] != null)
                predniDni[2] -= (int)csSchet.clStariSumi[date.Year - 2].Obsto(StariSumiPole.pomg1Dni, 12);
            // A nonzero pomg1 or pomg2 in last year's entry 12 replaces the computed balance of
            // slot 1 or 2. Only this year's draws before the working month are subtracted from it.
            if (csSchet.clStariSumi[date.Year - 1] != null)
            {
                if (csSchet.clStariSumi[date.Year - 1][12].pomg1 != 0)
                    predniDni[1] = csSchet.clStariSumi[date.Year - 1][12].pomg1 - (csSchet.clStariSumi[date.Year] != null ? (int)csSchet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg2Dni, date.Month - 1) : 0);
                if (csSchet.clStariSumi[date.Year - 1][12].pomg2 != 0)
                    predniDni[2] = csSchet.clStariSumi[date.Year - 1][12].pomg2 - (csSchet.clStariSumi[date.Year] != null ? (int)csSchet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg3Dni, date.Month - 1) : 0);
            }

            // Days already split by type 11 items with a lower kodPero, and by earlier periods of
            // the item with this code, are taken off. Items are served in code order and periods
            // in list order, so later ones do not change this result.
            PeroCollection peraT11 = csSchet.otsastviq.PeraPoTip(TIP_PERO.t11_REDOTP_TYPE);
            foreach (Tip11 otsG in peraT11)
            {
                if (otsG.kodPero < kodPero)
                {
                    for (int cur = 0; cur < otsG.broi; cur++)
                        if (otsG.arrOts[cur].izpolzvaDniMG)
                            for (int p = 0; p < otsG.arrOts[cur].dniMG.Length; p++)
                                predniDni[p] -= otsG.arrOts[cur].dniMG[p];
                }
                else if (otsG.kodPero == kodPero)
                {
                    for (int cur = 0; cur < index; cur++)
                        if (otsG.arrOts[cur].izpolzvaDniMG)
                            for (int p = 0; p < otsG.arrOts[cur].dniMG.Length; p++)
                                predniDni[p] -= otsG.arrOts[cur].dniMG[p];
                }
            }

            dniMG[0] = dniMG[1] = dniMG[2] = 0;
            // Days come from the oldest allowed year first. With dni 10, j 2 and balances {5, 3,
            // 4}, dniMG becomes {3, 3, 4} and 0 is returned; with balances {2, 1, 1}, dniMG
            // becomes {2, 1, 1} and 6 is returned.
            for (; j >= 0; j--)
            {
                dniMG[j] = Math.Min(dni, predniDni[j]);
                dni -= dniMG[j];
                if (dni == 0)
                    break;
            }
            return dni;
        }

        // Works out, for slots 0 to predni-1, how many prior-year days remain after every draw of
        // the record's working month. Slots whose year has no data keep the value the caller put
        // in the array, since nothing here zeroes it.
        public static void OstavastiDniMG(int[] ostDniMG, Schetovodna schet, int predni)
        {
            DateTime date = schet.rabMesec;

            // An empty clStariSumi is first filled from ownerKad.stariSumi, so the year lookups
            // below find data.
            if (schet.clStariSumi.Count == 0)
                schet.clStariSumi = schet.ownerKad.stariSumi;
            for (int i = 1; i <= predni; i++)
                if (schet.clStariSumi[date.Year - i] != null)
                    ostDniMG[i - 1] = schet.clStariSumi[date.Year - i][12].plOtpDni;
            if (schet.clStariSumi[date.Year] != null)
                ostDniMG[0] -= (int)schet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg1Dni, date.Month - 1);
            // The older balances are reduced here only when last year's data exists.
            if (schet.clStariSumi[date.Year - 1] != null && predni > 1)
                ostDniMG[1] -= (schet.clStariSumi[date.Year] != null ? (int)schet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg2Dni, date.Month - 1) : 0) +
                    (int)schet.clStariSumi[date.Year - 1].Obsto(StariSumiPole.pomg1Dni, 12);
            // Slot 2 also needs data from two years ago, and it subtracts this year's pomg3Dni,
            // last year's pomg2Dni and pomg1Dni from two years back.
            if (schet.clStariSumi[date.Year - 1] != null && schet.clStariSumi[date.Year - 2] != null && predni > 2)
                ostDniMG[2] -= (schet.clStariSumi[date.Year] != null ? (int)schet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg3Dni, date.Month - 1) : 0) +
                    (int)schet.clStariSumi[date.Year - 1].Obsto(StariSumiPole.pomg2Dni, 12) +
                    (int)schet.clStariSumi[date.Year - 2].Obsto(StariSumiPole.pomg1Dni, 12);
            // As in RazpredeliDniMG, a nonzero carried pomg1 or pomg2 replaces the balance, but
            // only for slots within predni.
            if (schet.clStariSumi[date.Year - 1] != null)
            {
                if (schet.clStariSumi[date.Year - 1][12].pomg1 != 0 && predni > 1)
                    ostDniMG[1] = schet.clStariSumi[date.Year - 1][12].pomg1 - (schet.clStariSumi[date.Year] != null ? (int)schet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg2Dni, date.Month - 1) : 0);
                if (schet.clStariSumi[date.Year - 1][12].pomg2 != 0 && predni > 2)
                    ostDniMG[2] = schet.clStariSumi[date.Year - 1][12].pomg2 - (schet.clStariSumi[date.Year] != null ? (int)schet.clStariSumi[date.Year].Obsto(StariSumiPole.pomg3Dni, date.Month - 1) : 0);
            }
            // Unlike RazpredeliDniMG, every period of every type 11 item is subtracted, so the
            // result is what remains after the whole month.
            PeroCollection peraT11 = schet.otsastviq.PeraPoTip(TIP_PERO.t11_REDOTP_TYPE);
            for (int i = 0; i < peraT11.Count; i++)
                for (byte j = 0; j < ((Tip11)peraT11[i]).broi; j++)
                    if (((Tip11)peraT11[i])[j].izpolzvaDniMG)
                        for (int k = 0; k < predni; k++)
                            ostDniMG[k] -= ((Tip11)peraT11[i])[j].dniMG[k];

            // Type 16 items come from schet.pera rather than the absences collection, each with a
            // single dniMG array.
            PeroCollection peraT16 = schet.pera.PeraPoTip(TIP_PERO.t16_COMPRO_TYPE);
            for (int i = 0; i < peraT16.Count; i++)
                if (((Tip16)peraT16[i]).izpolzvaDniMG)
                    for (int k = 0; k < predni; k++)
                        ostDniMG[k] -= ((Tip16)peraT16[i]).dniMG[k];
        }
        #endregion
        #region prot

        // For a palenMesec record the base calculation still runs, but 0 is returned and this
        // method changes no period.
        protected override decimal SmetniSuma()
        {
            base.SmetniSuma();
            if (csSchet.palenMesec)
                return 0;

            decimal suma = 0;

            // SmetniDni runs before the loop, which reads dniMes and dniSchet for every period.
            SmetniDni();

            for (byte i = 0; i < arrOts.Count; i++)
            {
                // Periods that end before or start after the accounting period are skipped and
                // keep their earlier sum and split.
                if (csSchet.otData > this[i].doData || this[i].otData > csSchet.doData)
                    continue;

                // The returned current-year remainder is not used here; the split stays in dniMG
                // for the dialog and the indexer columns.
                RazpredeliDniMG(arrOts[i].dniMes, arrOts[i].dniMG, i);
                decimal dnevnina = Tip11SumaDen(arrOts[i].otData, arrOts[i].indexirane, 10, true);
                // Without obsta the sum uses the counted days dniSchet, with it the month's days
                // dniMes; for example, 4 days at a day rate of 25.50 gives 102.00.
                if (!csSchet.obsta)
                    suma += this[i].suma = (decimal)this[i].dniSchet * dnevnina;
                else
                    suma += this[i].suma = (decimal)this[i].dniMes * dnevnina;
            }
            return suma;
        }

        protected override void InitDialog(IWin32Window owner)
        {
            base.InitDialog(owner);

            // These controls carry the period's indexing flag, its use of prior-year days and its
            // earliest prior year, which ObrabotiDanni reads back.
            checkBox1.Text = "Индексиране";
            checkBox1.Checked = danniOts.indexirane;
            checkBox1.Visible = true;

            checkBox2.Text = "Дни от минали години";
            checkBox2.Checked = danniOts.izpolzvaDniMG;
            checkBox2.Visible = true;

            label2.Text = "От предходна година (ГГГГ):";
            label2.Visible = true;

            textBox2.Text = danniOts.minGodina.ToString();
            textBox2.Visible = true;

            // Without an accounting record there is no working year, so the per-year breakdown
            // stays hidden.
            if (csSchet == null)
                return;
            label5.Text = csSchet.rabMesec.Year + "г.:"; label5.Show();
            // The working year's days are the month's days minus all three prior-year slots; for
            // example, dniMes 10 with dniMG {3, 3, 4} shows 0.
            label9.Text = (danniOts.dniMes - danniOts.dniMG[0] - danniOts.dniMG[1] - danniOts.dniMG[2]).ToString(); label9.Show();

            label6.Text = (csSchet.rabMesec.Year - 1) + "г.:"; label6.Show();
            label10.Text = danniOts.dniMG[0].ToString(); label10.Show();

            label7.Text = (csSchet.rabMesec.Year - 2) + "г.:"; label7.Show();
            label11.Text = danniOts.dniMG[1].ToString(); label11.Show();

            label8.Text = (csSchet.rabMesec.Year - 3) + "г.:"; label8.Show();
            label12.Text = danniOts.dniMG[2].ToString(); label12.Show();
        }

        protected override void ObrabotiDanni()
        {
            base.ObrabotiDanni();

            danniOts.indexirane = checkBox1.Checked;
            danniOts.izpolzvaDniMG = checkBox2.Checked;
            int minGod = 0;
            // An empty year box stores 0, which the check below turns into three years back when
            // prior-year days are on.
            if (textBox2.Text == "")
                danniOts.minGodina = 0;
            else
            {
                // The year is parsed only when prior-year days are on; otherwise minGod stays 0
                // and minGodina is stored as 0, whatever the box holds.
                if (danniOts.izpolzvaDniMG)
                {
                    // A nonzero year earlier than three years before Global.rabMesec gets a
                    // warning, and DialogResult.None keeps the dialog open. The checkbox values
                    // are already stored at that point. Text that does not parse, or 0, passes
                    // through as 0.
                    if (!int.TryParse(textBox2.Text, out minGod) ||
                        minGod < Global.rabMesec.Year - 3)
                    {
                        if (minGod == 0)
                        {
                            danniOts.minGodina = Global.rabMesec.Year - 3;
                        }
                        else
                        {
                            MessageBox.Show(form, "Невалидна минала година!", form.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            form.DialogResult = DialogResult.None;
                            textBox2.Focus();
                            return;
                        }
                    }
                }
                danniOts.minGodina = minGod;
            }
            // For example, with working year 2020, prior-year days on and 0 or unparsable text,
            // 2017 is stored, which RazpredeliDniMG treats as slot 2.
            if (danniOts.minGodina == 0 && danniOts.izpolzvaDniMG)
                danniOts.minGodina = Global.rabMesec.Year - 3;

            if (csSchet == null)
                return;

            // The change is written back only for an item already in the record's absences; a
            // failed update cancels the dialog.
            if (csSchet.otsastviq.SadarjaPero(this) && !ObnoviDB(null))
                form.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region overrides

        // Loads this item's periods from accounting records with the same kad_id and working
        // month. It picks correction records (flag bit 2 set) only while izvajdaneKorekcii is on.
        protected override void ZarediDanniSchet()
        {
            // When the record's sums are closed, the stored sums count as already computed, so
            // pokajiSuma shows them without recomputing.
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlConnection conn = new SqlConnection(Global.strPredprConn);
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            // Ordering by date2 yields periods in start-date order, which is the order
            // RazpredeliDniMG serves them in.
            cmd.CommandText = "select id, date2, date3, int1, int2, int3, double4, int4 from schet_pera where pero_id = @pero_id " +
                "and schet_id in (select schet_id from schetovodna where kad_id = @kad_id and rab_mesec = @rab_mesec and flag & 2 = @flag) order by date2";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@kad_id", csSchet.schetovodni.kadID);
            cmd.Parameters.AddWithValue("@rab_mesec", csSchet.rabMesec.Date);
            cmd.Parameters.AddWithValue("@flag", csSchet.schetovodni.promBazi.izvajdaneKorekcii ? 2 : 0);
            try
            {
                conn.Open();
                SqlDataReader dataReader = cmd.ExecuteReader();
                iDniPero = 0;
                fSumaPero = 0;
                while (dataReader.Read())
                {
                    DanniOtsastvie danniOts = new DanniOtsastvie(Konstanti.NullDate, (DateTime)dataReader[1], (DateTime)dataReader[2]);
                    danniOts.otsID = (long)dataReader[0];

                    danniOts.indexirane = ((int)dataReader[3] == 1 ? true : false);
                    danniOts.izpolzvaDniMG = ((int)dataReader[4] == 1 ? true : false);
                    danniOts.minGodina = (int)dataReader[5];
                    // The stored sum and days are used only for closed sums with a non-null sum.
                    // Otherwise iDniPero and fSumaPero stay 0, and the values come from
                    // SmetniSuma.
                    if (csSchet.prikliucheniSumi && !dataReader.IsDBNull(6))
                    {
                        danniOts.suma = (decimal)dataReader[6];
                        danniOts.dniMes = (int)dataReader[7];
                        fSumaPero += danniOts.suma;
                        iDniPero += danniOts.dniMes;
                    }
                    arrOts.Add(danniOts);
                }
            }
            catch (Exception e)
            {
                // On error the message is shown, and the periods read so far stay in arrOts.
                MessageBox.Show(e.Message, "Tip11::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                conn.Close();
            }
        }

        // Runs the same load on a connection the caller opened and keeps. Only the reader is
        // closed, so the connection can run further commands.
        protected override void ZarediDanniSchet(SqlConnection conn)
        {
            bSmetnataSuma = csSchet.prikliucheniSumi;
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = conn;
            cmd.CommandText = "select id, date2, date3, int1, int2, int3, double4, int4 from schet_pera where pero_id = @pero_id " +
                "and schet_id in (select schet_id from schetovodna where kad_id = @kad_id and rab_mesec = @rab_mesec and flag & 2 = @flag) order by date2";
            cmd.Parameters.AddWithValue("@pero_id", iPero_id);
            cmd.Parameters.AddWithValue("@kad_id", csSchet.schetovodni.kadID);
            cmd.Parameters.AddWithValue("@rab_mesec", csSchet.rabMesec.Date);
            cmd.Parameters.AddWithValue("@flag", csSchet.schetovodni.promBazi.izvajdaneKorekcii ? 2 : 0);

            SqlDataReader dataReader = null;
            try
            {
                dataReader = cmd.ExecuteReader();
                iDniPero = 0;
                fSumaPero = 0;
                while (dataReader.Read())
                {
                    DanniOtsastvie danniOts = new DanniOtsastvie(Konstanti.NullDate, (DateTime)dataReader[1], (DateTime)dataReader[2]);
                    danniOts.otsID = (long)dataReader[0];

                    danniOts.indexirane = ((int)dataReader[3] == 1 ? true : false);
                    danniOts.izpolzvaDniMG = ((int)dataReader[4] == 1 ? true : false);
                    danniOts.minGodina = (int)dataReader[5];
                    if (csSchet.prikliucheniSumi && !dataReader.IsDBNull(6))
                    {
                        danniOts.suma = (decimal)dataReader[6];
                        danniOts.dniMes = (int)dataReader[7];
                        fSumaPero += danniOts.suma;
                        iDniPero += danniOts.dniMes;
                    }
                    arrOts.Add(danniOts);
                }
                dataReader.Close();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "Tip11::ZarediDanniSchet", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (dataReader != null) dataReader.Close();
            }
        }


        // Uses the same column names as the ImeGrupa attribute, each with only its first number.
        public override string[] poleta
        {
            get { return new string[] { "Дни в платен отпуск::3", "Дни от текуща година::3", 
                                        "ПОМГ1::3", "ПОМГ2::3", "ПОМГ3::3", "Сума за месеца::5" }; }
        }
        // Returns the report columns in poleta order; the tip argument is not used.
        public override object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    // Column 0 comes from ownerKad for this code, from otDen to the period's last
                    // day, not from the periods held here.
                    case 0: return csSchet.ownerKad.GetDniOtsastvie(csSchet.otDen, csSchet.doData.Day, iKodPero);
                    // Column 1 adds up the counted days of all periods.
                    case 1:
                        {
                            int suma = 0;
                            for (int i = 0; i < arrOts.Count; i++)
                                suma += arrOts[i].dniSchet;
                            return suma;
                        }
                    // Columns 2 to 4 each add up one prior-year slot over all periods, as last
                    // split by SmetniSuma.
                    case 2:
                        {
                            int suma = 0;
                            for (int i = 0; i < arrOts.Count; i++)
                                suma += arrOts[i].dniMG[0];
                            return suma;
                        }
                    case 3:
                        {
                            int suma = 0;
                            for (int i = 0; i < arrOts.Count; i++)
                                suma += arrOts[i].dniMG[1];
                            return suma;
                        }
                    case 4:
                        {
                            int suma = 0;
                            for (int i = 0; i < arrOts.Count; i++)
                                suma += arrOts[i].dniMG[2];
                            return suma;
                        }
                    case 5:
                        // Rounds half away from zero, so 12.345 gives 12.35 instead of the
                        // banker's rounding result 12.34.
                        return Math.Round(sumaPero, 2, MidpointRounding.AwayFromZero);
                    // Any other index gives 0.
                    default: return 0;
                }
            }
        }
        #endregion
    }
}
