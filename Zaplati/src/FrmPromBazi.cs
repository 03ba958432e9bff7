/*
 * Edits the working month's company identity and variable bases, and which payroll items feed
 * three groups of summators: employee, employer and recapitulation. On load the form fills the
 * fields from Bulstat, Oid, PromBazi and Sumator objects, then clears the nine change flags that
 * the programmatic fills have just set. Each edit handler compares against the loaded values or
 * sets its flag, and Promqna ORs all flags and marks the title with '~'. bZapazi_Click writes only
 * the dirty areas, in a fixed order, and stops at the first failed validation. Closing the form,
 * switching tabs or picking another summator offers to save first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;

namespace Zaplati
{
    public partial class FrmPromBazi : Form
    {
        #region ПОЛЕТА

        /// <summary>
        /// One dirty flag per editable area. Promqna ORs them; the save sections and prompt
        /// handlers clear them.
        /// </summary>
        private bool bPromqnaOid;
        private bool bPromqnaBuls;
        private bool bPromqnaMes;
        private bool bPromqnaIme;
        private bool bPromqnaDohodi;
        private bool bPromqnaSluj;
        private bool bPromqnaRab;
        private bool bPromqnaRekapt;
        private bool bPromqnaPrZKPO;
        /// <summary>
        /// Bulstat and OID as loaded for the chosen change day. The name, bulstat and OID text
        /// handlers compare against these to decide whether their flag is set.
        /// </summary>
        private Bulstat buls;
        private Oid oid;
        /// <summary>
        /// Summators currently shown on each tab. They are replaced whenever the summator list
        /// selection changes, and stay null until then, which the save sections check.
        /// </summary>
        private Sumator sumSluj;
        private Sumator sumRab;
        private Sumator sumRekapt;
        #endregion

        #region ШАБЛОННИ МЕТОДИ

        public FrmPromBazi()
        {
            InitializeComponent();
        }

        private void FrmPromBazi_Load(object sender, EventArgs e)
        {
            // Same "MM-yyyyг." format that eRabMesec_TextChanged parses, so this assignment leaves
            // the month flag false when Global.rabMesec is the first of a month at midnight.
            eRabMesec.Text = Global.rabMesec.ToString("MM-yyyyг.");
            // Fills the company fields. Their TextChanged handlers compare against the freshly
            // loaded buls and oid, so they see no change.
            ZarediPredpriqtie();

            PromBazi pb = new PromBazi(Global.rabMesec);

            // A 1753-01-01 month from PromBazi is treated as "no saved bases for this month". Only
            // the numeric fields are then reset to 0.00, and the checkboxes keep their current
            // state.
            if (pb.rabMesec == new DateTime(1753, 1, 1))
            {
                // Each of these assignments fires DanniDohodiChanged or ePrZKPO_TextChanged and
                // sets a flag. The flag reset further down undoes that.
                eMinZap.Text = eMaxOsd.Text = eMinOsd.Text = eDete2.Text = eDete23.Text = eDetski.Text = eSrMes5.Text = eSrMes6.Text = eOblekchenieDete.Text = ePrZKPO.Text = "0.00";

            }
            else
            {
                eMinZap.Text = pb.minZap.ToString("0.00");
                eMaxOsd.Text = pb.maxOsd.ToString("0.00");
                eMinOsd.Text = pb.minOsd.ToString("0.00");
                eDete2.Text = pb.deteDo2.ToString("0.00");
                eDete23.Text = pb.dete2do3.ToString("0.00");
                eDetski.Text = pb.detski.ToString("0.00");
                eSrMes5.Text = pb.srMesKoef5.ToString("0.00");
                eSrMes6.Text = pb.srMesKoef6.ToString("0.00");
                eOblekchenieDete.Text = pb.oblekchenieDeca.ToString("0.00");

                ckbIzvKorekcii.Checked = pb.izvajdaneKorekcii;
                // The option can only be used for working years 2007 and 2008. A stored true is
                // dropped when the box is disabled.
                ckbDodTip25.Enabled = pb.rabMesec.Year > 2006 && pb.rabMesec.Year < 2009;
                ckbDodTip25.Checked = pb.dodTip25 && ckbDodTip25.Enabled;
                // Paying RZ in the following month is offered only in December.
                ckbRzSlMesec.Enabled = Global.rabMesec.Month == 12;
                ckbRzSlMesec.Checked = pb.rzSlMesec;
                // Set after ckbRzSlMesec.Checked, whose CheckedChanged handler also touches this
                // Enabled. This line decides the final state: it needs RZ enabled and checked and
                // a year of 2007 or later.
                ckbDodNachisleni.Enabled = ckbRzSlMesec.Enabled && ckbRzSlMesec.Checked && pb.rabMesec.Year >= 2007;
                ckbDodNachisleni.Checked = pb.dodNachisleni;

                ePrZKPO.Text = pb.procentZKPO.ToString("0.00");
            }

            // The employee summators -103 to -108 and -116 hold the personal contribution items
            // (types 64 and 47) that Schetovodna.ProcentSumator, Doplastane and the declarations
            // read from them.
            PeroCollection sluj = new PeroCollection();
            // The employee tab's accrual and deduction dropdowns offer only items of these types.
            sluj.DobaviPoTipPero(TIP_PERO.t64_LO_TYPE,
                                                TIP_PERO.t47_ZO_TYPE,
                                                TIP_PERO.t16_COMPRO_TYPE,
                                                TIP_PERO.t09_TIP9_TYPE,
                                                TIP_PERO.t08_DMC_TYPE,
                                                TIP_PERO.t19_TIP19_TYPE,
                                                TIP_PERO.t90_VAUCHER_TYPE,
                                                TIP_PERO.t25_BOLNR_TYPE,
                                                TIP_PERO.t06_TIP6_TYPE);

            cbNachSluj.Items.Clear();
            sluj.PopalniSpisakNach(cbNachSluj.Items);
            cbUdrSluj.Items.Clear();
            sluj.PopalniSpisakUdr(cbUdrSluj.Items);

            // The employer summators from -500 hold the employer contribution items (type 97).
            PeroCollection rab = new PeroCollection();
            rab.DobaviPoTipPero(TIP_PERO.t97_OsVn_TYPE,
                TIP_PERO.t06_TIP6_TYPE,
                TIP_PERO.t20_BOLN_TYPE);

            cbNachRab.Items.Clear();
            rab.PopalniSpisakNach(cbNachRab.Items);
            cbUdrRab.Items.Clear();
            rab.PopalniSpisakUdr(cbUdrRab.Items);

            // Recapitulation summators may take items of any type.
            PeroCollection rekapt = new PeroCollection(TipPeroCollection.vsichki);

            cbNachRekapt.Items.Clear();
            cbUdrRekapt.Items.Clear();
            rekapt.PopalniSpisakNach(cbNachRekapt.Items);
            rekapt.PopalniSpisakUdr(cbUdrRekapt.Items);

            // Selecting the first summator on each tab runs its SelectedIndexChanged handler,
            // which loads that Sumator and fills its item list.
            lstSumSluj.SelectedIndex = 0;
            lstSumRab.SelectedIndex = 0;
            lstSumRekapt.SelectedIndex = 0;

            // Must come after every programmatic field fill above, since each fill fires a change
            // handler. Clearing earlier would leave the form marked as changed right after
            // opening.
            bPromqnaBuls = bPromqnaMes = bPromqnaOid = bPromqnaDohodi = bPromqnaIme = bPromqnaRab = bPromqnaSluj = bPromqnaRekapt = bPromqnaPrZKPO = false;
            Promqna();
        }

        private void ZarediPredpriqtie()
        {
            // Last day of the working month, so Bulstat and Oid reflect every change made within
            // the month.
            DateTime poslPromqna = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));
            buls = new Bulstat(poslPromqna);
            oid = new Oid(poslPromqna);

            cbPromPredpr.Items.Clear();
            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Connection = conn;
                // UNION merges the bulstat and OID change dates inside the month and drops
                // duplicates, so a day with both changes appears once.
                cmd.CommandText = "select oid_data_promqna from oid where oid_data_promqna between @ot and @do " +
                                  "union " +
                                  "select buls_data_promqna from bulstat where buls_data_promqna between @ot and @do";
                cmd.Parameters.AddWithValue("@ot", new DateTime(poslPromqna.Year, poslPromqna.Month, 1));
                cmd.Parameters.AddWithValue("@do", poslPromqna);
                try
                {
                    conn.Open();
                    SqlDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // Stored as a two-digit day. cbPromPredpr_SelectedIndexChanged turns it
                        // back into a date in the working month.
                        cbPromPredpr.Items.Add(reader.GetDateTime(0).ToString("dd"));
                    }
                    // With no changes in the month the day picker stays empty and disabled, and
                    // buls and oid keep their month-end values.
                    cbPromPredpr.Enabled = cbPromPredpr.Items.Count > 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message, "FrmPromBazi_Load", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally
                {
                    conn.Close();
                }
            }

            // Проверка и създаване на 01 за датите на промените за избора.
            if (cbPromPredpr.Items.Count >= 1)
            {
                // The combo is sorted, so item 0 is the earliest change day. Adding "01" when it
                // is missing lets the user view the state before the first change; the sort places
                // it first.
                if (cbPromPredpr.Items[0].ToString() != "01")
                {
                    cbPromPredpr.Items.Add("01");
                }
                // Selects the latest day. Example: changes on 10 and 20 give "01", "10", "20", and
                // "20" is chosen. The selection handler then reloads buls and oid for the 20th
                // before the fields below are filled.
                cbPromPredpr.SelectedIndex = cbPromPredpr.Items.Count - 1;
            }

            ePredpriqtie.Text = buls.predpriqtie;
            eBulstat.Text = buls.bulstat;
            eOid.Text = oid.kod.ToString();
        }

        private void ePredpriqtie_TextChanged(object sender, EventArgs e)
        {
            // The flag clears again when the user restores the loaded text, so typing and undoing
            // leaves the form clean.
            if (ePredpriqtie.Text != buls.predpriqtie)
            {
                bPromqnaIme = true;
            }
            else
            {
                bPromqnaIme = false;
            }

            Promqna();
        }

        private void eBulstat_TextChanged(object sender, EventArgs e)
        {
            if (eBulstat.Text != buls.bulstat)
            {
                bPromqnaBuls = true;
            }
            else
            {
                bPromqnaBuls = false;
            }

            Promqna();
        }

        private void eOid_TextChanged(object sender, EventArgs e)
        {
            if (eOid.Text != oid.kod.ToString())
            {
                bPromqnaOid = true;
            }
            else
            {
                bPromqnaOid = false;
            }

            Promqna();
        }

        private void eRabMesec_TextChanged(object sender, EventArgs e)
        {
            DateTime parseDate;
            // The field is read-only, so this normally only runs when the form sets the month
            // text. A parse failure also counts as a change.
            if (!DateTime.TryParseExact(eRabMesec.Text, "MM-yyyyг.", DateTimeFormatInfo.CurrentInfo, DateTimeStyles.NoCurrentDateDefault, out parseDate))
            {
                bPromqnaMes = true;
            }
            else if (parseDate != Global.rabMesec)
            {
                bPromqnaMes = true;
            }
            else
            {
                bPromqnaMes = false;
            }

            Promqna();
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            // Esc also lands here, because the button is the form's CancelButton. Yes saves and
            // then closes, No closes without saving, and Cancel keeps the form open.
            if (Promqna())
            {
                DialogResult dr = MessageBox.Show(this, "Данните са променени! Искате ли да запазите промените?", this.Text,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (dr == DialogResult.Yes)
                {
                    bZapazi_Click(sender, e);
                }
                else if (dr == DialogResult.Cancel)
                {
                    return;
                }
            }

            this.Close();
        }

        /// <summary>
        /// Запаметява данните и ги записва в базата за текущия работен месец.
        /// </summary>
        private void bZapazi_Click(object sender, EventArgs e)
        {
            // Първо почистваме съществуващите суми!
            Schetovodna.ResetSmqtaneSchet(-1, Global.rabMesec);

            #region promqna bulstat
            // Carries the typed name and bulstat into FrmPromqnaOidBuls. The OID section below
            // passes it on too.
            Bulstat bulstatTemp = new Bulstat();
            bulstatTemp.predpriqtie = ePredpriqtie.Text;
            bulstatTemp.bulstat = eBulstat.Text;
            if (bPromqnaIme || bPromqnaBuls)
            {
                // Only bulstats of 9, 10 or 13 characters are accepted; the field's MaxLength is
                // 13. Returning here skips every later save section, so their flags stay set.
                if (eBulstat.Text.Length != 13 && eBulstat.Text.Length != 9 && eBulstat.Text.Length != 10)
                {
                    MessageBox.Show(this, "Въвели сте некоректен булстат!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eBulstat.Focus();
                    return;
                }
                if (ePredpriqtie.Text == "")
                {
                    MessageBox.Show(this, "Трябва да въведете име на предприятието!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    ePredpriqtie.Focus();
                    return;
                }
                // Mode 0 asks the user for the day the bulstat or name change applies. Cancel
                // restores the loaded texts, whose handlers then clear the flags.
                FrmPromqnaOidBuls f = new FrmPromqnaOidBuls(0, bulstatTemp, null, buls.predpriqtie);
                if (f.ShowDialog() == DialogResult.Cancel)
                {
                    eBulstat.Text = buls.bulstat;
                    ePredpriqtie.Text = buls.predpriqtie;
                    return;
                }
                buls.bulstat = eBulstat.Text;
                buls.predpriqtie = ePredpriqtie.Text;
                // The change day comes from the dialog's cbDen. The ZarediPredpriqtie call right
                // after reloads buls from the database as of month end, replacing this object.
                buls.data_promqna = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(f.cbDen.Text));
                ZarediPredpriqtie();
                bPromqnaBuls = bPromqnaIme = false;
            }
            #endregion

            #region promqna oid
            if (bPromqnaOid)
            {
                int newOidKod = 0;
                if (!int.TryParse(eOid.Text, out newOidKod))
                {
                    MessageBox.Show(this, "Въвели сте некоректен код за ОИД!", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    eOid.Focus();
                    return;
                }
                // Only the new code matters here. The 1753 date and empty text are filler for the
                // dialog's mode 1.
                Oid oidTemp = new Oid(newOidKod, new DateTime(1753, 1, 1), "");
                FrmPromqnaOidBuls f = new FrmPromqnaOidBuls(1, bulstatTemp, oidTemp, "");
                if (f.ShowDialog() == DialogResult.Cancel)
                {
                    eOid.Text = oid.kod.ToString();
                    return;
                }
                int den = int.Parse(f.cbDen.Text);
                // Reloads the OID as of the chosen day in the working month.
                oid = new Oid(new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, den));
                KadriPoRedCollection krPoRed = new KadriPoRedCollection("", Global.rabMesec, true, 0);

                // Ако няма кадри причината може да е заради проблем с ОИД и затова ще е добре да се приложи промяната.
                if (krPoRed.Count == 0)
                {
                    ZarediPredpriqtie();
                    bPromqnaOid = false;
                }
                else if (den > 1)
                {
                    // Recalculation for each employee runs only when the change starts after the
                    // 1st. It runs in a progress window that calls PromqnaSchetovodni_OID with
                    // krPoRed and den as its two parameters.
                    new FrmInfoEkran("Промяна на ОИД", new SpravkaMetod(PromqnaSchetovodni_OID), krPoRed, den).ShowDialog(this);
                }
                ZarediPredpriqtie();
                bPromqnaOid = false;
            }
            #endregion

            #region promqna dohodi
            if (bPromqnaDohodi)
            {
                // Holds the control whose text is being parsed, so a FormatException can move
                // focus to the offending field.
                Control temp = null;
                PromBazi newPromBazi = new PromBazi();
                newPromBazi.rabMesec = Global.rabMesec;
                try
                {
                    temp = eMinZap;
                    // decimal.Parse uses the current culture, matching the ToString("0.00") used
                    // on load, so loaded values parse back unchanged.
                    newPromBazi.minZap = decimal.Parse(eMinZap.Text);

                    temp = eMaxOsd;
                    newPromBazi.maxOsd = decimal.Parse(eMaxOsd.Text);

                    temp = eMinOsd;
                    newPromBazi.minOsd = decimal.Parse(eMinOsd.Text);

                    temp = eDetski;
                    newPromBazi.detski = decimal.Parse(eDetski.Text);

                    temp = eDete23;
                    newPromBazi.dete2do3 = decimal.Parse(eDete23.Text);

                    temp = eDete2;
                    newPromBazi.deteDo2 = decimal.Parse(eDete2.Text);

                    temp = eSrMes5;
                    newPromBazi.srMesKoef5 = decimal.Parse(eSrMes5.Text);

                    temp = eSrMes6;
                    newPromBazi.srMesKoef6 = decimal.Parse(eSrMes6.Text);

                    temp = eOblekchenieDete;
                    newPromBazi.oblekchenieDeca = decimal.Parse(eOblekchenieDete.Text);

                    // rzSlMesec and dodNachisleni are stored only while their boxes are enabled. A
                    // checked but disabled box is saved as false.
                    newPromBazi.rzSlMesec = ckbRzSlMesec.Enabled && ckbRzSlMesec.Checked;
                    newPromBazi.izvajdaneKorekcii = ckbIzvKorekcii.Checked;
                    newPromBazi.dodTip25 = ckbDodTip25.Checked;
                    newPromBazi.dodNachisleni = ckbDodNachisleni.Enabled && ckbDodNachisleni.Checked;
                    temp = ePrZKPO;
                    newPromBazi.procentZKPO = float.Parse(ePrZKPO.Text);

                    // Reached only after every field has parsed, so a syntax error never stores
                    // part of the bases.
                    newPromBazi.ObnoviDB((SqlTransaction)null);
                }
                catch (FormatException)
                {
                    MessageBox.Show(this, "Синтактична грешка", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    temp.Focus();
                    // Reloading discards every edit on the form, clears all flags, and puts the
                    // stored values back in the fields.
                    FrmPromBazi_Load(this, e);
                }

                bPromqnaDohodi = false;
            }
            #endregion

            #region promqna sluj
            // Writes the item set built on the employee tab through the Dobavi and
            // IztriiPoStoinost calls below.
            if (bPromqnaSluj)
            {
                if (sumSluj != null)
                {
                    sumSluj.DobaviDB((SqlTransaction)null);
                }
                bPromqnaSluj = false;
            }
            #endregion

            #region promqna rab
            if (bPromqnaRab)
            {
                if (sumRab != null)
                {
                    sumRab.DobaviDB((SqlTransaction)null);
                }
                bPromqnaRab = false;
            }
            #endregion

            #region promqna rekapt
            if (bPromqnaRekapt)
            {
                if (sumRekapt != null)
                {
                    sumRekapt.DobaviDB((SqlTransaction)null);
                }
                bPromqnaRekapt = false;
            }
            #endregion

            #region promqna pr zkpo
            if (bPromqnaPrZKPO)
            {
                try
                {
                    // Starts from the stored bases for the month, so only the percentage changes
                    // when the other income fields were not edited.
                    PromBazi pbnew = new PromBazi(Global.rabMesec);
                    pbnew.procentZKPO = float.Parse(ePrZKPO.Text);
                    pbnew.ObnoviDB((SqlTransaction)null);
                }
                catch (FormatException)
                {
                    MessageBox.Show(this, "Синтактична грешка", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ePrZKPO.Focus();
                    FrmPromBazi_Load(this, e);
                }

                bPromqnaPrZKPO = false;
            }
            #endregion

            // Refreshes the globally cached bases so other code uses what was just saved.
            Global.promBaziRMesec = new PromBazi(Global.rabMesec);
            Promqna();
        }

        /// <summary>
        /// Калкулира сумите в зависимост от ОИД, който е определен
        /// </summary>
        private void PromqnaSchetovodni_OID(BackgroundWorker worker, DoWorkEventArgs e, params object[] param)
        {
            // param[0] and param[1] are the collection and day passed by the bZapazi_Click OID
            // section. That caller only gets here with a non-empty collection, so the progress
            // division below never divides by zero.
            KadriPoRedCollection krPoRed = (KadriPoRedCollection)param[0];
            int den = (int)param[1];

            using (SqlConnection connPredpr = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    connPredpr.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "PromqnaSchetovodni_OID", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // One transaction covers all employees. A cancellation or any single failure rolls
                // back everyone's recalculation.
                SqlTransaction tr = connPredpr.BeginTransaction("promqnaOID");
                for (int kadriCount = 0; kadriCount < krPoRed.Count; kadriCount++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        tr.Rollback();
                        return;
                    }
                    // Percent of employees done. Example: the 3rd of 8 gives (3/8)*100 = 37.5,
                    // which is truncated to 37.
                    worker.ReportProgress(((int)((float)(kadriCount + 1) / (float)krPoRed.Count * 100)), krPoRed[kadriCount]);
                    KadarCollection krSchet = new KadarCollection((long)krPoRed[kadriCount].kadID, Global.rabMesec);
                    // Recalculates the employee's entry keyed by the change date in the working
                    // month. A false result aborts the whole run.
                    if (!krSchet.schet[new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, den)].Promqna(den, tr))
                    {
                        tr.Rollback();
                        return;
                    }
                }
                tr.Commit();
                connPredpr.Close();
            }
        }

        /// <summary>
        /// Проверява дали някоя от променливите бази в текущия екран е променена, обновява заголовока и я връща като резултат.
        /// </summary>
        private bool Promqna()
        {
            if (bPromqnaBuls || bPromqnaIme || bPromqnaMes || bPromqnaOid ||
                bPromqnaDohodi || bPromqnaSluj || bPromqnaRab || bPromqnaRekapt || bPromqnaPrZKPO)
            {
                // Needs a non-empty title; the designer sets it. The '~' is added once and removed
                // once, so repeated calls never stack markers.
                if (this.Text[this.Text.Length - 1] != '~')
                {
                    this.Text += '~';
                }
                return true;
            }
            else
            {
                if (this.Text[this.Text.Length - 1] == '~')
                {
                    this.Text = this.Text.Remove(this.Text.Length - 1);
                }
                return false;
            }
        }

        private void DanniDohodiChanged(object sender, EventArgs e)
        {
            // Wired to every income textbox and to the option checkboxes except the RZ box, whose
            // own handler forwards here.
            bPromqnaDohodi = true;
            Promqna();
        }

        private void tcPromBazi_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The offer to save appears only when the pending changes are limited to the data
            // areas. With a company, bulstat, OID or month change pending, no prompt is shown.
            if (Promqna() && !bPromqnaBuls && !bPromqnaIme && !bPromqnaOid && !bPromqnaMes)
            {
                if (MessageBox.Show(this, "Данните са променени! Искате ли да запазите промените?", this.Text,
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bZapazi_Click(sender, e);
                }
            }
            // Unsaved data-area edits are dropped on a tab switch whether or not the user saved.
            // Company field flags survive.
            this.bPromqnaDohodi = this.bPromqnaRab = this.bPromqnaSluj = this.bPromqnaRekapt = false;
            Promqna();
        }
        #endregion

        #region ТАБ СЛУЖИТЕЛ

        private void lstSumSluj_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A lost selection is forced back to the first summator. That assignment re-enters
            // this handler, which then does the load.
            if (lstSumSluj.SelectedIndex == -1)
            {
                lstSumSluj.SelectedIndex = 0;
                return;
            }

            // The previous summator's edits must be saved or dropped before sumSluj is replaced
            // below.
            if (bPromqnaSluj)
            {
                if (MessageBox.Show(this, "Данните са променени! Искате ли да запазите промените?", this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bZapazi_Click(sender, e);
                }
                bPromqnaSluj = false;
                Promqna();
            }

            lstPeraSluj.Items.Clear();
            // The list position picks the summator code, so reordering lstSumSluj items in the
            // designer changes which summator each entry edits.
            sumSluj = new Sumator(KodSumPoIxSluj(lstSumSluj.SelectedIndex), true, Global.rabMesec);
            // An id of -1 is treated as not yet stored, so the summator is named after the list
            // text.
            if (sumSluj.sum_id == -1)
            {
                sumSluj.ime = lstSumSluj.SelectedItem.ToString();
            }
            sumSluj.pera.PopalniSpisakNach(lstPeraSluj.Items);
            if (lstPeraSluj.Items.Count > 0)
            {
                lstPeraSluj.Items.Insert(0, "Начисления:");
            }
            // Position where the deductions start: accruals plus their header. Example: 2 accruals
            // give header + 2 = 3, and "Удръжки:" is inserted at 3. With no accruals it is 0 and
            // the header goes first.
            int udrKraj = lstPeraSluj.Items.Count;
            sumSluj.pera.PopalniSpisakUdr(lstPeraSluj.Items);
            if (udrKraj == 0 && lstPeraSluj.Items.Count > 0)
            {
                lstPeraSluj.Items.Insert(0, "Удръжки:");
            }
            else
            {
                if (lstPeraSluj.Items.Count > udrKraj)
                {
                    lstPeraSluj.Items.Insert(udrKraj, "Удръжки:");
                }
            }
            lPeraZaSluj.Text = "Пера за '" + lstSumSluj.SelectedItem.ToString() + "':";
        }

        private int KodSumPoIxSluj(int ix)
        {
            // Employee summator codes count down from -100. Example: index 0 gives -100, and index
            // 4 gives -104.
            return ix * -1 + (-100);
        }

        private void cbNachSluj_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbNachSluj.SelectedIndex == -1 || lstSumSluj.SelectedIndex == -1)
            {
                return;
            }

            // An item already listed is ignored, so repeating a dropdown pick adds no duplicate.
            if (lstPeraSluj.FindStringExact(cbNachSluj.Text) >= 0)
            {
                return;
            }

            if (lstPeraSluj.FindStringExact("Начисления:") < 0)
            {
                lstPeraSluj.Items.Insert(0, "Начисления:");
                lstPeraSluj.Items.Insert(1, cbNachSluj.Text);
            }
            else
            {
                int i = 1;
                // Scans from past the header to the first item not less than the new text. Item
                // texts start with their numeric code, so they sort below the Cyrillic "Удръжки:"
                // header and the scan stops before the deductions.
                for (; i < lstPeraSluj.Items.Count && cbNachSluj.Text.CompareTo(lstPeraSluj.Items[i].ToString()) > 0; i++)
                {
                }

                lstPeraSluj.Items.Insert(i, cbNachSluj.Text);
            }

            // The first three characters hold the item code. Example: "12 Заплата" gives "12 ",
            // which trims to 12. true marks an accrual.
            sumSluj.pera.Dobavi(new Pero(int.Parse(cbNachSluj.Text.Remove(3).Trim()), true));
            bPromqnaSluj = true;
            Promqna();
        }

        private void cbUdrSluj_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbUdrSluj.SelectedIndex == -1 || lstSumSluj.SelectedIndex == -1)
            {
                return;
            }

            if (lstPeraSluj.FindStringExact(cbUdrSluj.Text) >= 0)
            {
                return;
            }

            // Index of the deductions header. The loop then steps past it and onward while the new
            // text sorts after the existing items.
            int nachKraj = lstPeraSluj.FindStringExact("Удръжки:");
            if (nachKraj < 0)
            {
                lstPeraSluj.Items.Add("Удръжки:");
                // Without a deductions header, the header and the first deduction go at the end,
                // after any accruals.
                lstPeraSluj.Items.Add(cbUdrSluj.Text);
            }
            else
            {
                do
                {
                    nachKraj++;
                } while (nachKraj < lstPeraSluj.Items.Count && cbUdrSluj.Text.CompareTo(lstPeraSluj.Items[nachKraj].ToString()) > 0);

                lstPeraSluj.Items.Insert(nachKraj, cbUdrSluj.Text);
            }

            sumSluj.pera.Dobavi(new Pero(int.Parse(cbUdrSluj.Text.Remove(3).Trim()), false));
            bPromqnaSluj = true;
            Promqna();
        }

        private void bIztriiSluj_Click(object sender, EventArgs e)
        {
            // Headers cannot be deleted, and nothing happens without a selection. Double-clicking
            // the list and the Delete key both lead here.
            if (lstPeraSluj.SelectedIndex == -1 || lstPeraSluj.SelectedItem.ToString() == "Начисления:" || lstPeraSluj.SelectedItem.ToString() == "Удръжки:")
            {
                return;
            }

            int udrKraj = lstPeraSluj.FindStringExact("Удръжки:");
            // Without a deductions header every listed item is an accrual. Otherwise an item above
            // the header is an accrual and one below it is a deduction.
            if (udrKraj < 0)
            {
                sumSluj.pera.IztriiPoStoinost(new Pero(int.Parse(lstPeraSluj.SelectedItem.ToString().Remove(3).Trim()), true));
            }
            else
            {
                sumSluj.pera.IztriiPoStoinost(new Pero(int.Parse(lstPeraSluj.SelectedItem.ToString().Remove(3).Trim()), lstPeraSluj.SelectedIndex < udrKraj));
            }

            lstPeraSluj.Items.RemoveAt(lstPeraSluj.SelectedIndex);
            bPromqnaSluj = true;
            Promqna();
        }

        private void lstPeraSluj_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                bIztriiSluj_Click(sender, e);
            }
        }
        #endregion

        #region ТАБ РАБОТОДАТЕЛ

        /// <summary>
        /// Връща кода на сумиращия за работодателя по индекса му в списъка.
        /// </summary>
        private int KodSumPoIxRab(int ix)
        {
            // Employer summator codes count down from -500. Example: index 2 gives -502.
            return ix * -1 + (-500);
        }

        private void lstSumRab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstSumRab.SelectedIndex == -1)
            {
                lstSumRab.SelectedIndex = 0;
                return;
            }

            if (bPromqnaRab)
            {
                if (MessageBox.Show(this, "Данните са променени! Искате ли да запазите промените?", this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bZapazi_Click(sender, e);
                }
                bPromqnaRab = false;
                Promqna();
            }

            lstPeraRab.Items.Clear();
            // The list position picks the code, so the order of lstSumRab items decides which
            // summator each entry edits.
            sumRab = new Sumator(KodSumPoIxRab(lstSumRab.SelectedIndex), true, Global.rabMesec);
            if (sumRab.sum_id == -1)
            {
                sumRab.ime = lstSumRab.SelectedItem.ToString();
            }
            sumRab.pera.PopalniSpisakNach(lstPeraRab.Items);
            if (lstPeraRab.Items.Count > 0)
            {
                lstPeraRab.Items.Insert(0, "Начисления:");
            }
            // Deductions start after the accruals and their header. With no accruals this is 0 and
            // the deductions header is inserted first.
            int udrKraj = lstPeraRab.Items.Count;
            sumRab.pera.PopalniSpisakUdr(lstPeraRab.Items);
            if (udrKraj == 0 && lstPeraRab.Items.Count > 0)
            {
                lstPeraRab.Items.Insert(0, "Удръжки:");
            }
            else
            {
                if (lstPeraRab.Items.Count > udrKraj)
                {
                    lstPeraRab.Items.Insert(udrKraj, "Удръжки:");
                }
            }
            lPeraZaRab.Text = "Пера за '" + lstSumRab.SelectedItem.ToString() + "':";
        }

        private void cbNachRab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbNachRab.SelectedIndex == -1 || lstSumRab.SelectedIndex == -1)
            {
                return;
            }

            if (lstPeraRab.FindStringExact(cbNachRab.Text) >= 0)
            {
                return;
            }

            if (lstPeraRab.FindStringExact("Начисления:") < 0)
            {
                lstPeraRab.Items.Insert(0, "Начисления:");
                lstPeraRab.Items.Insert(1, cbNachRab.Text);
            }
            else
            {
                int i = 1;
                // Sorted insert among the accruals. Item texts begin with a numeric code, so the
                // scan stops before the deductions header.
                for (; i < lstPeraRab.Items.Count && cbNachRab.Text.CompareTo(lstPeraRab.Items[i].ToString()) > 0; i++)
                {
                }

                lstPeraRab.Items.Insert(i, cbNachRab.Text);
            }

            // The code is read from the first three characters of the dropdown text. true marks an
            // accrual.
            sumRab.pera.Dobavi(new Pero(int.Parse(cbNachRab.Text.Remove(3).Trim()), true));
            bPromqnaRab = true;
            Promqna();
        }

        private void cbUdrRab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbUdrRab.SelectedIndex == -1 || lstSumRab.SelectedIndex == -1)
            {
                return;
            }

            if (lstPeraRab.FindStringExact(cbUdrRab.Text) >= 0)
            {
                return;
            }

            int nachKraj = lstPeraRab.FindStringExact("Удръжки:");
            if (nachKraj < 0)
            {
                lstPeraRab.Items.Add("Удръжки:");
                lstPeraRab.Items.Add(cbUdrRab.Text);
            }
            else
            {
                do
                {
                    nachKraj++;
                } while (nachKraj < lstPeraRab.Items.Count && cbUdrRab.Text.CompareTo(lstPeraRab.Items[nachKraj].ToString()) > 0);

                lstPeraRab.Items.Insert(nachKraj, cbUdrRab.Text);
            }

            sumRab.pera.Dobavi(new Pero(int.Parse(cbUdrRab.Text.Remove(3).Trim()), false));
            bPromqnaRab = true;
            Promqna();
        }

        private void bIztriiRab_Click(object sender, EventArgs e)
        {
            if (lstPeraRab.SelectedIndex == -1 || lstPeraRab.SelectedItem.ToString() == "Начисления:" || lstPeraRab.SelectedItem.ToString() == "Удръжки:")
            {
                return;
            }

            // The position relative to the deductions header decides whether the removed item was
            // an accrual. With no header, all items are accruals.
            int udrKraj = lstPeraRab.FindStringExact("Удръжки:");
            if (udrKraj < 0)
            {
                sumRab.pera.IztriiPoStoinost(new Pero(int.Parse(lstPeraRab.SelectedItem.ToString().Remove(3).Trim()), true));
            }
            else
            {
                sumRab.pera.IztriiPoStoinost(new Pero(int.Parse(lstPeraRab.SelectedItem.ToString().Remove(3).Trim()), lstPeraRab.SelectedIndex < udrKraj));
            }

            lstPeraRab.Items.RemoveAt(lstPeraRab.SelectedIndex);
            bPromqnaRab = true;
            Promqna();
        }

        private void lstPeraRab_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                bIztriiRab_Click(sender, e);
            }
        }
        #endregion

        #region РЕКАПИТУЛАЦИЯ

        private int KodSumPoIxRekapt(int ix)
        {
            // Recapitulation summator codes count down from -1000. Example: index 5 gives -1005.
            return ix * -1 + (-1000);
        }

        private void ePrZKPO_TextChanged(object sender, EventArgs e)
        {
            // Any edit marks the percentage dirty, even one that restores the original text.
            bPromqnaPrZKPO = true;
            Promqna();
        }

        private void lstSumRekapt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstSumRekapt.SelectedIndex == -1)
            {
                lstSumRekapt.SelectedIndex = 0;
                return;
            }

            if (bPromqnaRekapt)
            {
                if (MessageBox.Show(this, "Данните са променени! Искате ли да запазите промените?", this.Text,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    bZapazi_Click(sender, e);
                }
                bPromqnaRekapt = false;
                Promqna();
            }

            lstPeraRekapt.Items.Clear();
            // The order of lstSumRekapt items decides which summator code each entry edits.
            sumRekapt = new Sumator(KodSumPoIxRekapt(lstSumRekapt.SelectedIndex), true, Global.rabMesec);
            if (sumRekapt.sum_id == -1)
            {
                sumRekapt.ime = lstSumRekapt.SelectedItem.ToString();
            }
            sumRekapt.pera.PopalniSpisakNach(lstPeraRekapt.Items);
            if (lstPeraRekapt.Items.Count > 0)
            {
                lstPeraRekapt.Items.Insert(0, "Начисления:");
            }
            // Index where the deductions section starts. It is 0 when no accruals were listed.
            int udrKraj = lstPeraRekapt.Items.Count;
            sumRekapt.pera.PopalniSpisakUdr(lstPeraRekapt.Items);
            if (udrKraj == 0 && lstPeraRekapt.Items.Count > 0)
            {
                lstPeraRekapt.Items.Insert(0, "Удръжки:");
            }
            else
            {
                if (lstPeraRekapt.Items.Count > udrKraj)
                {
                    lstPeraRekapt.Items.Insert(udrKraj, "Удръжки:");
                }
            }

            lPeraZaRekapt.Text = "Пера за '" + lstSumRekapt.SelectedItem.ToString() + "':";
        }

        private void cbNachRekapt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbNachRekapt.SelectedIndex == -1 || lstSumRekapt.SelectedIndex == -1)
            {
                return;
            }

            if (lstPeraRekapt.FindStringExact(cbNachRekapt.Text) >= 0)
            {
                return;
            }

            if (lstPeraRekapt.FindStringExact("Начисления:") < 0)
            {
                lstPeraRekapt.Items.Insert(0, "Начисления:");
                lstPeraRekapt.Items.Insert(1, cbNachRekapt.Text);
            }
            else
            {
                int i = 1;
                // Sorted insert among the accruals. The scan stops before "Удръжки:" because item
                // texts start with digits.
                for (; i < lstPeraRekapt.Items.Count && cbNachRekapt.Text.CompareTo(lstPeraRekapt.Items[i].ToString()) > 0; i++)
                {
                }

                lstPeraRekapt.Items.Insert(i, cbNachRekapt.Text);
            }

            // The item code is parsed from the first three characters. true marks an accrual for
            // the summator.
            sumRekapt.pera.Dobavi(new Pero(int.Parse(cbNachRekapt.Text.Remove(3).Trim()), true));
            bPromqnaRekapt = true;
            Promqna();
        }

        private void cbUdrRekapt_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbUdrRekapt.SelectedIndex == -1 || lstSumRekapt.SelectedIndex == -1)
            {
                return;
            }

            if (lstPeraRekapt.FindStringExact(cbUdrRekapt.Text) >= 0)
            {
                return;
            }

            int nachKraj = lstPeraRekapt.FindStringExact("Удръжки:");
            if (nachKraj < 0)
            {
                lstPeraRekapt.Items.Add("Удръжки:");
                lstPeraRekapt.Items.Add(cbUdrRekapt.Text);
            }
            else
            {
                do
                {
                    nachKraj++;
                } while (nachKraj < lstPeraRekapt.Items.Count && cbUdrRekapt.Text.CompareTo(lstPeraRekapt.Items[nachKraj].ToString()) > 0);

                lstPeraRekapt.Items.Insert(nachKraj, cbUdrRekapt.Text);
            }

            sumRekapt.pera.Dobavi(new Pero(int.Parse(cbUdrRekapt.Text.Remove(3).Trim()), false));
            bPromqnaRekapt = true;
            Promqna();
        }

        private void bIztriiRekapt_Click(object sender, EventArgs e)
        {
            if (lstPeraRekapt.SelectedIndex == -1 || lstPeraRekapt.SelectedItem.ToString() == "Начисления:" || lstPeraRekapt.SelectedItem.ToString() == "Удръжки:")
            {
                return;
            }

            // Items above the deductions header are accruals. When there is no header, every item
            // is an accrual.
            int udrKraj = lstPeraRekapt.FindStringExact("Удръжки:");
            if (udrKraj < 0)
            {
                sumRekapt.pera.IztriiPoStoinost(new Pero(int.Parse(lstPeraRekapt.SelectedItem.ToString().Remove(3).Trim()), true));
            }
            else
            {
                sumRekapt.pera.IztriiPoStoinost(new Pero(int.Parse(lstPeraRekapt.SelectedItem.ToString().Remove(3).Trim()), lstPeraRekapt.SelectedIndex < udrKraj));
            }

            lstPeraRekapt.Items.RemoveAt(lstPeraRekapt.SelectedIndex);
            bPromqnaRekapt = true;
            Promqna();
        }

        private void lstPeraRekapt_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                bIztriiRekapt_Click(sender, e);
            }
        }
        #endregion

        #region другите функции идват в този регион

        /// <summary>
        /// Инициализира формата отново и всички данни от полетата се губят. Това се извиква когато това трябва
        /// да се случи от някоя друга форма.
        /// </summary>
        public override void Refresh()
        {
            // Only when the global flag asks for it does the form reload and lose unsaved edits.
            // Otherwise this is a plain repaint.
            if (Global.bOpresniFormi)
            {
                FrmPromBazi_Load(this, new EventArgs());
            }
            base.Refresh();
        }

        private void cbPromPredpr_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbPromPredpr.SelectedIndex == -1)
            {
                return;
            }

            // Rebuilds the date from the two-digit day. Example: "10" in a working month of
            // 03-2009 gives 10 March 2009.
            DateTime poslPromqna = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, int.Parse(cbPromPredpr.SelectedItem.ToString()));
            buls = new Bulstat(poslPromqna);
            oid = new Oid(poslPromqna);

            // Assigning these texts fires their handlers, which compare against the buls and oid
            // just loaded, so viewing another day marks nothing as changed.
            ePredpriqtie.Text = buls.predpriqtie;
            eBulstat.Text = buls.bulstat;
            eOid.Text = oid.kod.ToString();
        }

        private void ckbRzSlMesec_CheckedChanged(object sender, EventArgs e)
        {
            // от 2007 ако е отметнато да не се приспада РЗ в месец за който се отнася
            // трябва да се провери дали е отметнато и прилагането на новата норма
            if (Global.rabMesec.Year >= 2007)
            {
                // Before 2007 the dependent box's enabled state is left as it is.
                ckbDodNachisleni.Enabled = ckbRzSlMesec.Checked; 
            }

            // Counts as an income change, so the RZ option is written by the income section of
            // bZapazi_Click.
            DanniDohodiChanged(sender, e);
        }

        private void bHelp_Click(object sender, EventArgs e)
        {
            // Opens the same help topic id that the designer assigns to the form for F1.
            Help.ShowHelp(this, hlpPromBazi.HelpNamespace, HelpNavigator.TopicId, "904");
        }
        #endregion
    }
}
