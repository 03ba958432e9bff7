/*
 * Moves each employee's piece-work earnings and brigade amounts for the working month either into
 * per-period payroll records or into a text file. bOK_Click checks the unit and the chosen item,
 * packs the options into an object array and a bit mask, and hands Prehvarlqne to FrmInfoEkran,
 * which runs it with a BackgroundWorker and receives progress per employee. Prehvarlqne reads
 * through one connection while writing through a second. In per-period mode it upserts one
 * schet_pera row per accounting period, with the amount in double1 and the count of distinct
 * earning days in int1.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;

using Zaplati;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Sdelno
{
    public partial class FrmKamZaplati : Form
    {
        public FrmKamZaplati()
        {
            InitializeComponent();
        }

        private void FrmKamZaplati_Load(object sender, EventArgs e)
        {
            // Only items of type TIP_PERO.t10_ZAR_TYPE are offered. The chosen item's peroId is the key
            // that the per-period amounts are written under.
            new PeroCollection(TipPeroCollection.nachisleniq)
                .PeraPoTip(TIP_PERO.t10_ZAR_TYPE)
                .PopalniSpisak(cbPera.Items);
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // The item is needed only when writing to the database, so in file mode cbPera may
            // stay empty and a null Pero is passed on. Setting DialogResult to None keeps the form
            // open, because bOK carries DialogResult.OK and would otherwise close it.
            if (cbPera.SelectedItem == null && !ckbFile.Checked)
            {
                cbPera.Focus();
                this.DialogResult = DialogResult.None;
                return;
            }
                
            // Loads the employees of the unit typed in eZveno for Global.rabMesec; when none are
            // found the user is told and the form stays open for correction.
            KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, false, 0);
            if (kadri.Count == 0)
            {
                MessageBox.Show(
                    "Звено '" + eZveno.Text + "' не съществува в м. " + Global.rabMesec.ToString("MMM, yyyyг."),
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.None;
                eZveno.Focus();
                return;
            }

            // Bit 1 adds earnings, bit 2 adds brigade amounts and bit 4 switches to file output,
            // so earnings plus file gives 1 | 4 = 5. Prehvarlqne decodes the same bits.
            int param = 0;
            if (ckbZarabotki.Checked) param |= 1;
            if (ckbBrigadi.Checked) param |= 2;
            if (ckbFile.Checked) param |= 4;

            // The array order (employees, item, mask) must match the casts at the start of
            // Prehvarlqne.
            FrmInfoEkran frmInfo = new FrmInfoEkran(this.Text, new SpravkaMetod(Prehvarlqne),
                new object[] { kadri, (Pero)cbPera.SelectedItem, param });
            frmInfo.ShowDialog(this);
            // If the run was interrupted, the form stays open.
            if (frmInfo.prekasvane == true)
                this.DialogResult = DialogResult.None;
        }

        private void Prehvarlqne(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // Unpacks the array built in bOK_Click. pero is null when file output was chosen
            // without an item, and it is dereferenced only in the per-period branch, which
            // bOK_Click allows only with an item selected.
            KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
            Pero pero = (Pero)param[1];
            int paramCK = (int)param[2];

            bool zarabotki = (paramCK & 0x1) > 0;
            bool brigadi = (paramCK & 0x2) > 0;

            // The file is opened with append set to false in every mode, so each run empties
            // sdelnoexp.txt even when it writes only to the database.
            StreamWriter expF = new StreamWriter("sdelnoexp.txt", false);
            
            SqlCommand selectCmd = new SqlCommand();
            SqlCommand updateCmd = new SqlCommand();
            // Two connections are needed because the reader over schetovodna stays open on conn
            // while updates and brigade lookups run, and a connection with an open SqlDataReader
            // cannot execute another command. Every return below still disposes the writer and
            // both connections through these using blocks.
            using (expF)
            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))//за заработките и за броя отраб.дни
            using (SqlConnection cnn2 = new SqlConnection(Global.strPredprConn))//за бригадните коефициенти
            {
                selectCmd.Connection = conn; updateCmd.Connection = cnn2;
                try
                {
                    conn.Open(); cnn2.Open();
                }
                catch (Exception ex)
                { MessageBox.Show(ex.Message, "FrmKamZaplati::Prehvarlqne", MessageBoxButtons.OK, MessageBoxIcon.Error); e.Cancel = true; return; }

                for (int i = 0; i < kadri.Count; ++i)
                {
                    if (worker.CancellationPending)
                    { e.Cancel = true; return; }
                    // Progress is the share of employees done, so the 3rd of 4 reports 75.
                    worker.ReportProgress(
                        (int)((float)(i + 1) / kadri.Count * 100F), kadri[i]);
                    Application.DoEvents();

                    // Bit 4 clear: the amounts are written per accounting period to the database.
                    if ((paramCK & 0x4) == 0)
                    {
                        List<Zarabotka> zarabotkiZaKadar =
                            Zarabotka.ZarabotkiZaKadar(kadri[i].kadID, Global.rabMesec, conn);
                        // Sorting by day lets the inner loop stop at the first earning past the
                        // period's last day.
                        zarabotkiZaKadar.Sort(Zarabotka.SortiranePoDen);
                        NazUvoPeriodCollection uvolneni =
                            new NazUvoPeriodCollection(kadri[i].kadID);

                        // Each schetovodna row is one accounting period ending on do_data.
                        // Ordering by it lets each period start the day after the previous one
                        // ended, with the first starting on day 1.
                        selectCmd.CommandText =
                            "select schet_id, do_data " +
                                "from schetovodna " +
                                "where kad_id = @kad_id and rab_mesec = @rab_mesec " +
                                "order by do_data";
                        selectCmd.Parameters.Clear();
                        selectCmd.Parameters.AddWithValue("@kad_id", kadri[i].kadID);
                        selectCmd.Parameters.AddWithValue("@rab_mesec", Global.rabMesec.Date);
                        SqlDataReader r = selectCmd.ExecuteReader();
                        // den1 and den2 are the first and last day of the current period.
                        int den1 = 1, den2 = -1;
                        // Brigade amounts go to one period per employee, and this flag keeps them
                        // from being added again.
                        bool bAddBrigB = false;
                        while (r.Read())
                        {
                            den2 = ((DateTime)r[1]).Day;
                            int schetId = (int)r[0];
                            decimal smetna = 0;
                            int br = 0;
                            List<int> denove = new List<int>();
                            if (zarabotki)
                            {
                                // Sums the earnings whose start day falls in den1..den2 and
                                // collects their distinct days for br. With periods ending on the
                                // 10th and the 31st and earnings on days 3, 3 and 12, the first
                                // period gets two amounts and br 1, and the second gets one amount
                                // and br 1.
                                for (int j = 0; j < zarabotkiZaKadar.Count && zarabotkiZaKadar[j].dataOt.Day <= den2; ++j)
                                {
                                    if (zarabotkiZaKadar[j].dataOt.Day >= den1)
                                    {
                                        smetna += zarabotkiZaKadar[j].smetnataSuma;
                                        if (!denove.Contains(zarabotkiZaKadar[j].dataOt.Day))
                                            denove.Add(zarabotkiZaKadar[j].dataOt.Day);
                                    }
                                }
                            }
                            br += denove.Count;
                            // Brigade sums, totalled over all dictionary values, go to the first
                            // period whose start day IsUvo does not report as a dismissal day.
                            if (brigadi && !bAddBrigB &&
                                !uvolneni.IsUvo(new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, den1)))
                            {
                                Dictionary<int, decimal> dic =
                                    BrigadaKoef.SumiZaKadar(kadri[i].kadID, Global.rabMesec, cnn2);
                                foreach (KeyValuePair<int, decimal> item in dic)
                                    smetna += item.Value;
                                bAddBrigB = true;
                            } //brigadi

                            // A period with a zero total writes nothing, so any value already
                            // stored for it stays unchanged; the next period still starts after
                            // den2.
                            if (smetna == 0)
                            { den1 = den2 + 1; continue; }

                            // One batch upserts the row keyed by schet_id and pero_id, updating it
                            // if it exists and inserting it otherwise.
                            updateCmd.CommandText =
                                "if(exists(select pero_id from schet_pera " +
                                  "where schet_id = @schet_id and pero_id = @pero_id))";
                            updateCmd.CommandText +=
                                " update schet_pera set double1 = @double1, int1 = @int1 " +
                                    "where pero_id = @pero_id and schet_id = @schet_id";
                            updateCmd.CommandText += " else";
                            updateCmd.CommandText +=
                                " insert into schet_pera (pero_id, schet_id, double1, int1) " +
                                " values (@pero_id, @schet_id, @double1, @int1)";
                            updateCmd.Parameters.Clear();
                            updateCmd.Parameters.AddWithValue("@schet_id", schetId);
                            updateCmd.Parameters.AddWithValue("@pero_id", pero.peroId);
                            updateCmd.Parameters.AddWithValue("@double1", smetna);
                            updateCmd.Parameters.AddWithValue("@int1", br);

                            updateCmd.ExecuteNonQuery();

                            den1 = den2 + 1;
                        } //while
                        r.Close();
                    }//zarabotki po period
                    else //zarabotki obobjta
                    {                        
                        // Whole-month mode has no periods: all earnings and, when chosen, brigade
                        // sums are added without any dismissal check.
                        List<Zarabotka> zarabotkiZaKadar =
                            Zarabotka.ZarabotkiZaKadar(kadri[i].kadID, Global.rabMesec, conn);
                        decimal smetna = 0;
                        int br = 0;
                        List<int> denove = new List<int>();
                        if (zarabotki)
                        {
                            for (int j = 0; j < zarabotkiZaKadar.Count; ++j)
                            {
                                smetna += zarabotkiZaKadar[j].smetnataSuma;
                                if (!denove.Contains(zarabotkiZaKadar[j].dataOt.Day))
                                    denove.Add(zarabotkiZaKadar[j].dataOt.Day);
                            }
                        }
                        br += denove.Count;

                        if (brigadi)
                        {
                            Dictionary<int, decimal> dic =
                                BrigadaKoef.SumiZaKadar(kadri[i].kadID, Global.rabMesec, cnn2);
                            foreach (KeyValuePair<int, decimal> item in dic)
                                smetna += item.Value;
                        }
                        
                        // Writes one line per employee with a positive total: kadSlNo, the total
                        // and the number of distinct earning days.
                        if (smetna > 0)
                            expF.WriteLine("{0},{1},{2}", kadri[i].kadSlNo, smetna, br);

                    } //zarabotki obobshtena suma
                }
                expF.Flush(); expF.Close();
                System.GC.Collect();
            }
        }
    }
}
