/*
 * Builds a monthly attendance sheet for one unit as a fixed-width text file and opens it for
 * viewing. bOK_Click loads the unit's staff for Global.rabMesec and runs Spravka on a progress
 * dialog, passing the staff list, the unit code and an option bit mask. Only when that run was not
 * interrupted does it show the written file in a document window under the owner. Spravka opens
 * one SQL connection and passes it to KadRabDen, ChasoveIT and ChasoveNT for each employee, so
 * their queries run one after another on it. Spravka and the viewer share nothing but the file
 * named by sprFN.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPGlobal;
using Zaplati.ZPClasses;
using System.Data.SqlClient;
using Zaplati.Pechat;

namespace Zaplati.Spravki
{
    public partial class FrmForma76 : Form
    {
        /// <summary>
        /// Relative file name, so it resolves against the current working directory; Spravka
        /// overwrites it in code page 1251, and bOK_Click opens the same name with the same
        /// encoding.
        /// </summary>
        static string sprFN = "Forma76.ref";

        public FrmForma76()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The OK button carries DialogResult.OK, so each early return sets DialogResult to None to
        /// keep the dialog open.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            KadriPoRedCollection zveno = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, false, 0);
            // An empty collection means the code typed in eZveno matched no unit for the working
            // month.
            if (zveno.Count == 0)
            {
                MessageBox.Show("Звено '" + eZveno.Text + "' не съществува в м. " + Global.rabMesec.ToString("MMM, yyyyг."),
                    this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.DialogResult = DialogResult.None;
                eZveno.Focus();
                return;
            }

            // Options reach Spravka as bit flags in an int; bit 1 asks for non-working days to be
            // marked with Н.
            int param = 0;
            if (ckbNerabotni.Checked) param |= 1;

            // The progress dialog calls Spravka with this array, and Spravka unpacks it by
            // position: 0 is the staff list, 1 the unit code, 2 the flags.
            FrmInfoEkran frmInfo = new FrmInfoEkran(this.Text, new SpravkaMetod(Spravka), new object[] { zveno, eZveno.Text, param });
            frmInfo.ShowDialog(this);
            // prekasvane is read after the dialog closes; when it is set, no viewer opens and this
            // form stays open.
            if (frmInfo.prekasvane)
            {
                this.DialogResult = DialogResult.None;
                return;
            }

            // The viewer reads the file Spravka has just finished writing.
            FrmDocument frmPrint = new FrmDocument(sprFN, Encoding.GetEncoding(1251));
            frmPrint.MdiParent = Owner;
            frmPrint.Text = FrmForma76.sprFN;
            frmPrint.Show();
        }

        /// <summary>
        /// Worker body for the progress dialog. It writes a title, the unit name, a legend and a
        /// header row with one column per day of the month, then one row and a rule per employee,
        /// and finally a totals row. Setting e.Cancel marks the run as stopped, both after a failed
        /// connection and on a cancel request.
        /// </summary>
        private void Spravka(System.ComponentModel.BackgroundWorker worker, System.ComponentModel.DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection zveno = (KadriPoRedCollection)param[0];
            string zv = (string)param[1];
            bool nerabotni = ((int)param[2] & 1) > 0;

            // Holds the ИТ hours of the current employee and is reassigned for each row.
            float rab_den_chas;

            using (SqlConnection conn = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    conn.Open();
                }
                catch (Exception exc)
                {
                    // This message box is the only report of a failed open; the file is not
                    // touched in that case.
                    MessageBox.Show(exc.Message, "FrmForma76::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    e.Cancel = true;
                    return;
                }

                // false means overwrite rather than append, so each run starts from an empty
                // sheet.
                using (StreamWriter sw = new StreamWriter(FrmForma76.sprFN, false, Encoding.GetEncoding(1251)))
                {
                    sw.WriteLine("ПРИСЪСТВЕН ЛИСТ ЗА м." + Global.rabMesec.ToString("MMM, yyyy") + " г.");
                    sw.WriteLine("\r\n" + Podelenie.ImePodelenie(zv, Global.rabMesec, true) + "\r\n");

                    sw.WriteLine("Легенда: Н - НЕРАБОТЕН ДЕН; ОП - ПЛАТЕН ОТПУСК;");
                    sw.WriteLine("         ОМ - ОТПУСК ПО МАЙЧИНСТВО; ОБ - ОТПУСК ПО БОЛЕСТ; ОН - НЕПЛАТЕН ОТПУСК");
                    sw.WriteLine("         ОЧ - ОТРАБОТЕНИ ЧАСОВЕ; ИТ - ЧАСОВЕ ИЗВ. ТРУД; НТ - ЧАСОВЕ НОЩЕН ТРУД.\r\n");

                    Grafik g = new Grafik(Global.rabMesec);
                    int rabDni = g.rabDni;
                    sw.WriteLine("Брой работни дни - {0}\r\n", rabDni.ToString("00"));

                    // CenterText is given widths 12 and 35 to match the {1,12} and {2,-35} fields
                    // of each row, so the fixed part of every line is 4+1+12+1+35+1 = 54
                    // characters, and each day then adds 4.
                    string header = string.Format("  № |{0}|{1}|",
                        Zaplati.ZPGlobal.ObstiFunkcii.CenterText("Сл. №", 12), Zaplati.ZPGlobal.ObstiFunkcii.CenterText("Име", 35));
                    
                    int daysInMonth = DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month);
                    for (int i = 1; i <= daysInMonth; i++)
                        header += string.Format(" {0}|", i.ToString("00"));
                    header += "  Пр |  ОП |  ОМ |  ОБ |  ОН |  Н  |   ОЧ   |   ИТ   |   НТ   |";

                    // Sheet-wide totals. Each one is added to from the matching per-employee
                    // counter after that employee's row is written.
                    int otrSum = 0;
                    int nerabSum = 0;
                    int platOtp = 0;
                    int otpMag = 0;
                    int neplOtp = 0;
                    int osOtp = 0;
                    float otrChasSum = 0f;
                    float izvChasSum = 0f;
                    float nocnoChasSum = 0f;

                    sw.WriteLine(header);
                    // The rule under the header is as long as the header string, and that length
                    // is reused under every row and under the totals.
                    for (int i = 0; i < header.Length; i++)
                        sw.Write("_");
                    sw.WriteLine();

                    int nomer = 1;
                    for (int i = 0; i < zveno.Count; i++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Percent done after this employee; for example the 3rd of 4 gives 3/4*100
                        // = 75. The employee itself is passed as the progress user state.
                        worker.ReportProgress((int)(((float)i + 1) / (float)zveno.Count * 100f), zveno[i]);
                        Application.DoEvents();

                        int otrabotenoKadur = 0;
                        int nerabotnoKadur = 0;
                        int platenOtpKad = 0;
                        int otpKadMag = 0;
                        int neplatenOtpKad = 0;
                        int osOtpKad = 0;
                        float otrabotenChasovKad = 0f;
                        // Names longer than 35 characters are cut so the name field keeps its
                        // width.
                        string imeKadur = (zveno[i].ime.Length > 35) ? zveno[i].ime.Remove(35) : zveno[i].ime;
                        string record = string.Format("{0,4}|{1, 12}|{2, -35}|", nomer, zveno[i].kadSlNo, imeKadur);
                        int[] rabDen_pos;
                        // rabDen holds each distinct daily-hours value in the month and rabDen_pos
                        // the day of month it starts on; the two arrays have the same length.
                        float[] rabDen = KadRabDen(zveno[i].kadID, Global.rabMesec, conn, out rabDen_pos);
                        // The split drops empty entries, so the number of day cells written equals
                        // the number of non-empty entries.
                        string[] sDni = KadarCollection.GetOtrDniDB(zveno[i].kadID, Global.rabMesec).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

                        int k = 0;
                        for (int j = 0; j < sDni.Length; j++)
                        {
                            // A bare * or $ is a worked day. Its cell shows the scheduled hours in
                            // effect, and the day counts toward Пр.
                            if (sDni[j] == "*" || sDni[j] == "$")
                            {
                                otrabotenoKadur++;
                                // k keeps its place across days, so each entry applies from the
                                // day in its rabDen_pos until the next entry starts. j is taken
                                // as the zero-based day of the month, hence the -1.
                                if (rabDen.Length == 0)
                                    record += "   |";
                                else if(k == rabDen.Length - 1)
                                {
                                    // Casting to int drops the fraction, so this tests for
                                    // fractional hours: 7.5 is printed as 7.5| and 8.0 as 08| with
                                    // a leading space, both four characters wide.
                                    if ((int)rabDen[k] < rabDen[k])
                                        record += rabDen[k].ToString("0.0|");
                                    else
                                        record += " " + ((int)rabDen[k]).ToString("00|");
                                }
                                else if(j >= rabDen_pos[k + 1] - 1 && rabDen[k] != rabDen[k + 1])
                                {
                                    if ((int)rabDen[++k] < rabDen[k])
                                        record += rabDen[k].ToString("0.0|");
                                    else
                                        record += " " + ((int)rabDen[k]).ToString("00|");
                                }
                                else if((int)rabDen[k] < rabDen[k])
                                    record += rabDen[k].ToString("0.0|");
                                else
                                    record += " " + ((int)rabDen[k]).ToString("00|");
                                
                                // The day's scheduled hours go into the ОЧ figure; with no
                                // schedule rows nothing is added.
                                if (rabDen.Length > 0)
                                    otrabotenChasovKad += rabDen[k];

                            }
                            else if (sDni[j].Contains("-") || sDni[j].Contains("=")|| sDni[j].Contains("x") || sDni[j].Contains("X"))
                            {
                                // Entries containing -, =, x or X are non-working days. They are
                                // counted either way; only the cell text depends on the checkbox.
                                nerabotnoKadur++;
                                if (nerabotni)
                                    record += "  Н|";
                                else
                                    record += "   |";

                            }
                            else
                            {
                                // Any other entry carries a code. The text after the first *, or
                                // after the first $ when there is no *, is parsed as an index into
                                // Pero.nachisleniq. With neither mark, IndexOf returns -1 and the
                                // whole entry is parsed.
                                int pos = -1;
                                if(sDni[j].Contains("*"))
                                    pos = sDni[j].IndexOf('*');
                                else
                                    pos = sDni[j].IndexOf('$');
                                int oznNach;
                                if (!int.TryParse(sDni[j].Substring(pos + 1), out oznNach))
                                {
                                    // When the code does not parse, a warning is shown and the day
                                    // gets no cell and no count.
                                    MessageBox.Show("Некоректни отработени дни за кадър!", "Forma76::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                                else
                                {
                                    // The type of the referenced pay item picks the cell: t11
                                    // gives ОП; t20, t21, t25, t26 and t27 give ОН; t23 and t24
                                    // give ОМ; any other type gives ОБ. Each increments its own
                                    // counter.
                                    if (Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t11_REDOTP_TYPE)
                                    {
                                        platenOtpKad++;
                                        record += " ОП|";
                                    }
                                    else if(Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t20_BOLN_TYPE
                                        || Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t21_TZ_TYPE
                                        || Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t25_BOLNR_TYPE
                                        || Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t26_BOLN26_TYPE
                                        || Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t27_BOLN27_TYPE)
                                    {
                                        neplatenOtpKad++;
                                        record += " ОН|";
                                    }
                                    else if (Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t23_BREMIR_TYPE
                                        || Pero.nachisleniq[oznNach].tipPero == TIP_PERO.t24_GLD2G_TYPE)
                                    {
                                        otpKadMag++;
                                        record += " ОМ|";
                                    }
                                    else
                                    {
                                        osOtpKad++;
                                        record += " ОБ|";
                                    }
                                }
                            }
                        }
                        // ИТ hours come from pay items of type 5 and НТ hours from types 51 to 54.
                        // The НТ call gets the worked-day count, which it multiplies into types 51
                        // and 52.
                        rab_den_chas = ChasoveIT(zveno[i].kadID, Global.rabMesec, conn);
                        float nochniChasove = ChasoveNT(zveno[i].kadID, Global.rabMesec, otrabotenoKadur, conn);
                        // The ОЧ figure is the scheduled hours of the worked days plus the ИТ and
                        // НТ hours.
                        otrabotenChasovKad += rab_den_chas + nochniChasove;
                        // Each count field is three spaces plus two digits and each hours field
                        // two spaces plus six characters, so they fill the 5- and 8-character
                        // header columns.
                        record += string.Format("   {0}|   {1}|   {2}|   {3}|   {4}|   {5}|  {6}|  {7}|  {8}|",
                            otrabotenoKadur.ToString("00"), platenOtpKad.ToString("00"), otpKadMag.ToString("00"),
                            osOtpKad.ToString("00"), neplatenOtpKad.ToString("00"), nerabotnoKadur.ToString("00"),
                            otrabotenChasovKad.ToString("000.00"), rab_den_chas.ToString("000.00"), nochniChasove.ToString("000.00"));
                        sw.WriteLine(record);

                        for (int j = 0; j < header.Length; j++) sw.Write("_");
                        sw.WriteLine();

                        otrSum += otrabotenoKadur;
                        nerabSum += nerabotnoKadur;
                        platOtp += platenOtpKad;
                        otpMag += otpKadMag;
                        osOtp += osOtpKad;
                        neplOtp += neplatenOtpKad;
                        otrChasSum += otrabotenChasovKad;
                        izvChasSum += rab_den_chas;
                        nocnoChasSum += nochniChasove;
                        nomer++;
                    }

                    // Width of the fixed part and the day columns minus the closing |, which the
                    // next format supplies. For 31 days, 31*4 + 53 = 177, and the | makes 178 = 54
                    // + 124, the same offset as in each row.
                    int pos1 = daysInMonth * 4 + 53;
                    string itog = string.Format("{0, -" + pos1 + " }", "Общо:");
                    itog += string.Format("|{0,5}|{1,5}|{2,5}|{3,5}|{4,5}|{5,5}|{6,8}|{7,8}|{8,8}|",
                        otrSum.ToString("00"), platOtp.ToString("00"), otpMag.ToString("00"),
                        osOtp.ToString("00"), neplOtp.ToString("00"), nerabSum.ToString("00"),
                        otrChasSum.ToString("000.00"), izvChasSum.ToString("000.00"), nocnoChasSum.ToString("000.00"));
                    sw.WriteLine(itog);
                    for (int i = 0; i < header.Length; i++) sw.Write("_");
                    sw.WriteLine();
                }
            }
        }

        /// <summary>
        /// Returns daily-hours values from the employee's kadri rows dated in the month, rounded to
        /// one decimal. A row is kept only when its value differs from the last kept one, and dni
        /// gets the day of month for each kept value. Rows on days 1, 10 and 15 with 8.0, 8.0 and
        /// 6.0 give [8.0, 6.0] and [1, 15]; no rows give two empty arrays.
        /// </summary>
        float[] KadRabDen(int kad_id, DateTime mes, SqlConnection conn, out int[] dni)
        {
            List<float> hours = new List<float>();
            List<int> day = new List<int>();
            SqlCommand sComm = new SqlCommand();
            sComm.Connection = conn;

            // The range starts at mes itself, so mes must be the first of the month for the whole
            // month to be searched.
            DateTime lastDay = new DateTime(mes.Year, mes.Month, DateTime.DaysInMonth(mes.Year, mes.Month));
            sComm.CommandText = "select k_data_promqna, k_prabd from kadri where kad_id = @kad_id and k_data_promqna between " +
                "@ot and @do order by k_data_promqna";
            sComm.Parameters.AddWithValue("@kad_id", kad_id);
            sComm.Parameters.AddWithValue("@ot", mes.Date);
            sComm.Parameters.AddWithValue("@do", lastDay);
            SqlDataReader sRead = sComm.ExecuteReader();
            while (sRead.Read())
            {
                // The cast requires k_prabd to come back as a double.
                if (hours.Count == 0 || hours[hours.Count - 1] != (float)Math.Round((double)sRead[1],1))
                {
                    hours.Add((float)Math.Round((double)sRead[1], 1));
                    day.Add(((DateTime)sRead[0]).Day);
                }
            }
            // SqlConnection allows only one open reader at a time unless MARS is enabled, and the
            // caller runs further queries on this connection.
            sRead.Close();
            dni = day.ToArray();
            
            return hours.ToArray();
        }

        /// <summary>
        /// Sums double1 of the employee's pay items for the month in four queries. Types 51 and 52
        /// are multiplied by otrd; types 53 and 54 are added as they stand. For example, a type 51
        /// value of 0.5 with otrd 20 plus a type 53 value of 3 gives 0.5*20 + 3 = 13.
        /// </summary>
        float ChasoveNT(int kad_id, DateTime mes, int otrd, SqlConnection conn)
        {
            float chas = 0, val;
            SqlCommand sComm = new SqlCommand();
            sComm.Connection = conn;
            // The parameters are added once and kept by the command; only CommandText changes
            // between the four queries.
            sComm.Parameters.AddWithValue("@kad_id", kad_id);
            sComm.Parameters.AddWithValue("@mes", mes.Date);

            sComm.CommandText = "select double1 from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = @kad_id and " +
                "rab_mesec = @mes) and pero_id in (select pero_id from pera where pero_tip = 51)";
            SqlDataReader sRead = sComm.ExecuteReader();
            while (sRead.Read())
            {
                // A DBNull becomes an empty string, which fails to parse and is skipped.
                if (float.TryParse(sRead[0].ToString(), out val))
                    chas += otrd * val;
            }
            sRead.Close();

            sComm.CommandText = "select double1 from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = @kad_id and " +
                "rab_mesec = @mes) and pero_id in (select pero_id from pera where pero_tip = 52)";
            sRead = sComm.ExecuteReader();
            while (sRead.Read())
            {
                if (float.TryParse(sRead[0].ToString(), out val))
                    chas += otrd * val;
            }
            sRead.Close();

            sComm.CommandText = "select double1 from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = @kad_id and " +
                "rab_mesec = @mes) and pero_id in (select pero_id from pera where pero_tip = 53)";
            sRead = sComm.ExecuteReader();
            while (sRead.Read())
            {
                if (float.TryParse(sRead[0].ToString(), out val))
                    chas += val;
            }
            sRead.Close();
            
            sComm.CommandText = "select double1 from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = @kad_id and " +
                "rab_mesec = @mes) and pero_id in (select pero_id from pera where pero_tip = 54)";
            sRead = sComm.ExecuteReader();
            while (sRead.Read())
            {
                if (float.TryParse(sRead[0].ToString(), out val))
                    chas += val;
            }
            sRead.Close();
            // Rounded to two decimals with midpoints away from zero, so 2.125 becomes 2.13.
            return (float)Math.Round((double)chas, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Sums double1 of the employee's type 5 pay items for the month, rounded as in ChasoveNT;
        /// an employee with no such items gets 0.
        /// </summary>
        float ChasoveIT(int kad_id, DateTime mes, SqlConnection conn)
        {
            float chas = 0, val;
            SqlCommand sComm = new SqlCommand();
            sComm.Connection = conn;

            sComm.CommandText = "select double1 from schet_pera where schet_id in (select schet_id from schetovodna where kad_id = @kad_id and " +
                "rab_mesec = @mes) and pero_id in (select pero_id from pera where pero_tip = 5)";
            sComm.Parameters.AddWithValue("@kad_id", kad_id);
            sComm.Parameters.AddWithValue("@mes", mes.Date);
            SqlDataReader sRead = sComm.ExecuteReader();
            while (sRead.Read())
            {
                if (float.TryParse(sRead[0].ToString(), out val))
                    chas += val;
            }
            sRead.Close();
            return (float)Math.Round((double)chas, 2, MidpointRounding.AwayFromZero);
        }
    }
}
