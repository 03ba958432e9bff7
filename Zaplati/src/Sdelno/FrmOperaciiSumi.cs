/*
 * A small dialog takes a unit code and builds a text report of piecework earnings sums for the
 * working month, grouped by order, then by operation type, then by operation. bOK_Click runs
 * Spravka through FrmInfoEkran, which hands Spravka the unit code and a BackgroundWorker. Spravka
 * reads the earnings rows and adds them up in DanniSpravka objects, one per order. It then writes
 * fixed-width tables to the file named by sprFN, and bOK_Click opens that file in a FrmDocument
 * under the owner MDI form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using System.IO;
using System.Data.SqlClient;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;

namespace Sdelno
{
    public partial class FrmOperaciiSumi : Form
    {
        /// <summary>
        /// Relative file name, so the report lands in the process's current directory; Spravka
        /// writes it and bOK_Click opens it, both as code page 1251.
        /// </summary>
        string sprFN = "sumiop.ref";

        public FrmOperaciiSumi()
        {
            InitializeComponent();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // The unit code typed in eZveno becomes param[0] of Spravka.
            FrmInfoEkran f = new FrmInfoEkran(this.Text, new SpravkaMetod(Spravka), new object[] { eZveno.Text }, new string[] { "Операция:", "Служител:" });
            f.progressBar.Visible = false;
            f.ShowDialog(this);
            // bOK carries DialogResult.OK, so without resetting to None an interrupted run would
            // still close this dialog.
            if (f.prekasvane)
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            FrmDocument fd = new FrmDocument(sprFN, Encoding.GetEncoding(1251));
            fd.MdiParent = this.Owner;
            fd.Text = sprFN;
            fd.Show();
        }

        /// <summary>
        /// On a failed connection or a worker cancellation it sets e.Cancel and returns; in the
        /// cancel case the using blocks close the file with only what was written so far.
        /// </summary>
        private void Spravka(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            string zveno = (string)param[0];
            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "FrmOperaciiSumi::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }

                using (StreamWriter sw = new StreamWriter(sprFN, false, Encoding.GetEncoding(1251)))
                {
                    sw.WriteLine("Суми по операции за м." + Global.rabMesec.ToString("MMM, yyyy") + " г.");

                    sw.WriteLine("\r\n" + Podelenie.ImePodelenie(zveno, Global.rabMesec, true) + "\r\n");

                    decimal obshtoSuma = 0;

                    SqlCommand cmd = new SqlCommand();
                    cmd.Connection = conn;

                    // Selects earnings for the working month of employees whose k_slno starts with
                    // the unit code. Each row is joined to the employee record with the latest
                    // k_data_promqna not after zar_data_ot, and to the price (razcenka) with the
                    // latest data_ot not after the month. Rows come ordered by op_kod.
                    cmd.CommandText = string.Format("select k.kad_id, tbl.op_id, op_operaciq, op_kod, razcenka, " +
                        " op_mqrka, porachka_id, vop_id, zar_broi, zar_suma, zar_flagove from kadri k " +
                        " inner join sdelno_zarabotki sz on k.kad_id = sz.kad_id " +
                        " inner join (select so.op_id, op_kod, op_operaciq, razcenka, op_norma, op_mqrka, vop_id, sr.data_ot from sdelno_operacii so " +
                        " inner join sdelno_razcenki sr on sr.op_id = so.op_id where sr.data_ot in (select  max(data_ot) from sdelno_razcenki where op_id = so.op_id and " +
                        " data_ot <= '{2}')) as tbl on sz.op_id = tbl.op_id where k_data_promqna in (select max(k_data_promqna) from kadri where k_data_promqna <= sz.zar_data_ot and kad_id = k.kad_id) " +
                        " and left(k_slno, {0}) = @kod and zar_rab_mesec = '{2}'" +
                        " order by tbl.op_kod", zveno.Length, zveno, Global.rabMesec.ToString("MM-dd-yyyy"));
                    // The unit code itself is passed as a parameter; only its length is formatted
                    // into the text, so code "12" compares left(k_slno, 2).
                    cmd.Parameters.AddWithValue("@kod", zveno);

                    SqlDataReader r = cmd.ExecuteReader();
                    // Reused for every progress report: slot 0 holds the operation name and slot 1
                    // the employee name, while slot 2 stays empty.
                    List<string> labels = new List<string>();
                    labels.Add("");
                    labels.Add("");
                    labels.Add("");

                    Dictionary<int, DanniSpravka> porachki = new Dictionary<int, DanniSpravka>();

                    while (r.Read())
                    {
                        int kadid = (int)r["kad_id"];
                        KadarPoRed k = Global.kadList[Global.kadList.IndexOf(kadid)];

                        // Checked once per row, so cancelling stops within one row of reading.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }

                        labels[0] = r["op_operaciq"].ToString();
                        labels[1] = k.ime;

                        worker.ReportProgress(0, labels);
                        Application.DoEvents();

                        DanniSpravka ds;
                        // Rows with no order are gathered under key -1, which the writing loop
                        // treats as having no order heading.
                        if (r.IsDBNull(r.GetOrdinal("porachka_id")))
                        {
                            if (!porachki.ContainsKey(-1))
                            {
                                porachki.Add(-1, new DanniSpravka());
                                ds = porachki[-1];
                            }
                            else
                            {
                                ds = porachki[-1];
                            }
                        }
                        else
                        {
                            int pid = (int)r["porachka_id"];
                            if (!porachki.ContainsKey(pid))
                            {
                                porachki.Add(pid, new DanniSpravka());
                                ds = porachki[pid];
                            }
                            else
                            {
                                ds = porachki[pid];
                            }
                        }

                        decimal suma = 0;

                        decimal broi = (decimal)r["zar_broi"];

                        // Bit 1 of zar_flagove marks a fixed amount taken from zar_suma; otherwise
                        // the amount is quantity times price. Each row is rounded to 2 places away
                        // from zero before being summed, so 3 × 0.835 = 2.505 gives 2.51, not
                        // 2.50.
                        if ((((short)r["zar_flagove"]) & 1) > 0)
                        {
                            suma = Math.Round((decimal)r["zar_suma"], 2, MidpointRounding.AwayFromZero);
                        }
                        else
                        {
                            suma = Math.Round(broi * (decimal)r["razcenka"], 2, MidpointRounding.AwayFromZero);
                        }

                        int oid = (int)r["op_id"];
                        // The first row of an operation within an order stores its label, unit and
                        // starting amounts; later rows only add to quantity and sum. The label
                        // right-aligns op_kod in 3 characters, so code 7 gives "  7. " followed by
                        // the name.
                        if (!ds.operacii.ContainsKey(oid))
                        {
                            ds.operacii.Add(oid, string.Format("{0, 3}. {1}", r["op_kod"], r["op_operaciq"]));
                            ds.opSumi.Add(oid, suma);
                            ds.opMqrka.Add(oid, r["op_mqrka"].ToString());
                            ds.opBroi.Add(oid, broi);
                        }
                        else
                        {
                            ds.opSumi[oid] += suma;
                            ds.opBroi[oid] += broi;
                        }

                        // Operation ids are listed under their operation type, with null types
                        // under -1; the Contains checks keep each id once per type.
                        if (r.IsDBNull(r.GetOrdinal("vop_id")))
                        {
                            if (!ds.vidoveOp.ContainsKey(-1))
                            {
                                ds.vidoveOp.Add(-1, new List<int>());
                            }
                            if (!ds.vidoveOp[-1].Contains(oid))
                            {
                                ds.vidoveOp[-1].Add(oid);
                            }
                        }
                        else
                        {
                            int vid = (int)r["vop_id"];
                            if (!ds.vidoveOp.ContainsKey(vid))
                            {
                                ds.vidoveOp.Add(vid, new List<int>());
                            }
                            if (!ds.vidoveOp[vid].Contains(oid))
                            {
                                ds.vidoveOp[vid].Add(oid);
                            }
                        }

                        // The grand total adds the same rounded row sums, so it equals the sum of
                        // all order totals.
                        obshtoSuma += suma;
                    }

                    //Пишем
                    foreach (KeyValuePair<int, DanniSpravka> ds_item in porachki)
                    {
                        decimal porachkaSuma = 0;

                        DanniSpravka dss = ds_item.Value;

                        // Only positive keys get an order heading, so the -1 group starts straight
                        // with its type tables.
                        if (ds_item.Key > 0)
                        {
                            sw.WriteLine("--------------------------------------------------------------------------------");
                            sw.WriteLine("|Порачка: {0}", new Porachka(ds_item.Key).nomer);
                        }

                        foreach (KeyValuePair<int, List<int>> vid in dss.vidoveOp)
                        {
                            sw.WriteLine("--------------------------------------------------------------------------------");
                            // Type ids of 0 or below, including the -1 for no type, print an empty
                            // type name.
                            sw.WriteLine("|Вид операция: {0}", vid.Key > 0 ? new VidOperaciq(vid.Key).vid : "");
                            sw.WriteLine("--------------------------------------------------------------------------------");
                            // The four columns are 30+15+15+15 wide plus 5 bars, which gives the
                            // 80-character rule lines.
                            sw.WriteLine("|{0, -30}|{1, 15}|{2, 15}|{3, 15}|", "Операция", "Количество", "Сума", "Мярка");
                            sw.WriteLine("--------------------------------------------------------------------------------");
                            decimal vidOpSuma = 0;
                            // Goes through every operation of the order and prints only those
                            // listed under this type, in the order dss.operacii lists them.
                            foreach (KeyValuePair<int, string> op in dss.operacii)
                            {
                                if (vid.Value.Contains(op.Key))
                                {
                                    sw.WriteLine("|{0, -30}|{1, 15:F3}|{2, 15:F2}|{3, 15}|", op.Value, dss.opBroi[op.Key], dss.opSumi[op.Key], dss.opMqrka[op.Key]);
                                    vidOpSuma += dss.opSumi[op.Key];
                                }
                            }
                            sw.WriteLine("--------------------------------------------------------------------------------");
                            // The label column is 46 wide, the 30 + 1 + 15 of the name and
                            // quantity columns with the bar between them, so the total lines up
                            // under the Sum column.
                            sw.WriteLine("|{0, -46}|{1, 15:F2}|{2, 15}|", "Общо за вида операция:", vidOpSuma, "");
                            sw.WriteLine("--------------------------------------------------------------------------------");
                            porachkaSuma += vidOpSuma;
                        }

                        sw.WriteLine("--------------------------------------------------------------------------------");
                        // The order total is the sum of its type totals.
                        sw.WriteLine("|{0, -46}|{1, 15:F2}|{2, 15}|", "Общо за поръчка:", porachkaSuma, "");
                        sw.WriteLine("--------------------------------------------------------------------------------");
                        sw.WriteLine("\r\n\r\n");
                    }

                    sw.WriteLine("--------------------------------------------------------------------------------");
                    sw.WriteLine("|{0, -46}|{1, 15:F2}|{2, 15}|", "Всичко общо:", obshtoSuma, "");
                    sw.WriteLine("--------------------------------------------------------------------------------");
                }
            }
        }

        /// <summary>
        /// Holds the running totals for one order. Every dictionary except vidoveOp is keyed by
        /// op_id: label, summed amount, unit and summed quantity. vidoveOp maps an operation type
        /// id to the op_ids seen with it.
        /// </summary>
        class DanniSpravka
        {
            public Dictionary<int, decimal> opSumi;
            public Dictionary<int, string> operacii;
            public Dictionary<int, string> opMqrka;
            public Dictionary<int, decimal> opBroi;
            public Dictionary<int, List<int>> vidoveOp;

            public DanniSpravka()
            {
                opSumi = new Dictionary<int, decimal>();
                operacii = new Dictionary<int, string>();
                opMqrka = new Dictionary<int, string>();
                opBroi = new Dictionary<int, decimal>();
                vidoveOp = new Dictionary<int, List<int>>();
            }
        }
    }
}
