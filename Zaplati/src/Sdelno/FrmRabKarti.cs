/*
 * Builds a monthly work-card report for the staff of one entered zveno and opens it as a text
 * document. bOK_Click loads the staff list for Global.rabMesec, hands it to FrmInfoEkran together
 * with Spravka, and, unless that run is interrupted, opens the file in an MDI child of the owner
 * form. Spravka writes one section per employee from individual earnings and brigade shares, then
 * a total line. The report file name in sprFN is the only state shared between the two methods.
 */
using System;
using System.Collections.Generic;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Data.SqlClient;

namespace Sdelno
{
    public partial class FrmRabKarti : Form
    {
        /// <summary>
        /// Relative file name, so the report lands in the process's current directory; Spravka
        /// overwrites it and bOK_Click opens the same name afterwards.
        /// </summary>
        string sprFN = "rabkarti.ref"; 

        public FrmRabKarti()
        {
            InitializeComponent();
        }

        // събмит на формата
        private void bOK_Click(object sender, EventArgs e)
        {
            // An empty collection is the only signal that the zveno has no staff in the working
            // month.
            KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, false,0);

            if (kadri.Count == 0)
            {
                MessageBox.Show("Звено '" + eZveno.Text + "' не съществува в м. "+ Global.rabMesec.ToString("MMM, yyyyг."), this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // bOK carries DialogResult.OK, so without resetting it here the dialog would close
                // after the warning.
                DialogResult = DialogResult.None;
                eZveno.Focus();
                return;
            }

            // Spravka expects param[0] to be this collection and param[1] the zveno text, so the
            // argument order matters.
            FrmInfoEkran ie = new FrmInfoEkran(this.Text, new SpravkaMetod(Spravka), kadri, eZveno.Text);
            ie.ShowDialog(this);

            // An interrupted run leaves the form open and skips opening the report.
            if (ie.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }

            // Отвори документ
            FrmDocument frmChild = new FrmDocument(sprFN, Encoding.GetEncoding(1251));
            // The owner must be an MDI container for the report window to attach to it.
            frmChild.MdiParent = this.Owner;
            frmChild.Text = sprFN;
            frmChild.Show();
        }

        void Spravka(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadri = param[0] as KadriPoRedCollection;
            string zveno = param[1] as string;

            using (SqlConnection connection = new SqlConnection(Global.strPredprConn))
            {
                try
                {
                    connection.Open();
                }
                catch (Exception ex)
                {
                    // On a failed connection no file is written at all, because the writer is
                    // created only after this point.
                    MessageBox.Show(ex.Message, "FrmRabKarti::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }

                // append is false, so each run replaces the previous report; text is written in
                // code page 1251, the same encoding FrmDocument is given.
                using (StreamWriter rabKarti = new StreamWriter(sprFN, false, Encoding.GetEncoding(1251)))
                {
                    rabKarti.WriteLine("Работни карти за м." + Global.rabMesec.ToString("MMM, yyyy") + " г.");
                    rabKarti.WriteLine("\r\n" + Podelenie.ImePodelenie(zveno, Global.rabMesec, true) + "\r\n");

                    // Last calendar day of the working month, e.g. February 2024 gives the 29th;
                    // its Day is the upper bound for GetOtrDni.
                    DateTime monthEnd = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));

                    List<Brigada> brigSpisak = new List<Brigada>();
                    Brigada.PopalniSpisak(brigSpisak, Global.rabMesec);

                    // вземи списък на бригадите с нормативните коефициенти
                    List<BrigadaKoef> brigKoefs = BrigadaKoef.KoeficientiBrigadi(brigSpisak);

                    decimal sumaTotal = 0;
                    int brojDniTotal = 0;

                    for (int i = 0; i < kadri.Count; i++)
                    {
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            // Returning here disposes the writer and connection, leaving only the
                            // sections written so far.
                            return;
                        }

                        // The float cast avoids integer division: employee 3 of 4 reports
                        // (3/4)*100 = 75, and the last one reports 100.
                        worker.ReportProgress((int)(((float)i + 1) / kadri.Count * 100), kadri[i]);
                        Application.DoEvents();

                        decimal suma = 0;
                        int brojDni = 0;

                        // транзакции
                        List<Zarabotka> transList = Zarabotka.ZarabotkiZaKadar(kadri[i].kadID, Global.rabMesec, connection);
                        transList.Sort(Zarabotka.SortiranePoDen);
                        List<int> razlDni = new List<int>();

                        // Lines are buffered so that an employee with no positive sum leaves
                        // nothing in the file.
                        List<string> sekcia = new List<string>();
                        sekcia.Add("\r\n-------------------------------------------------------------------------------------------------");
                        sekcia.Add(string.Format("Служител: {0, -35} Сл. №: {1, -12}", kadri[i].ime, kadri[i].kadSlNo));

                        int otrDni = KadarCollection.GetOtrDni(kadri[i].kadID, 1, monthEnd.Day, Global.rabMesec);
                        // The doubled braces survive this Format as a literal {0:D2} placeholder,
                        // filled later with brojDni when index 2 is written.
                        sekcia.Add(string.Format("Длъжност: {0, -35} Отр. дни: {{0:D2}}", KadarCollection.GetDlajnostDB(kadri[i].kadID, Global.rabMesec), otrDni));
                        sekcia.Add("-------------------------------------------------------------------------------------------------");

                        // от транзакции
                        if (transList.Count > 0)
                        {
                            sekcia.Add("\r\nОт индивидуални заработки:");
                            sekcia.Add("-------------------------------------------------------------------------------------------------");
                            sekcia.Add("|  Дата  |        Операция         |Количество|Разценка|  Мярка   |      Сума      |  Поръчка   |");
                            sekcia.Add("-------------------------------------------------------------------------------------------------");

                            foreach (var item in transList)
                            {
                                suma += item.smetnataSuma;
                                // Only the day of month is compared, so several transactions on
                                // one date count as one working day.
                                if (!razlDni.Contains(item.dataOt.Day)) razlDni.Add(item.dataOt.Day);

                                sekcia.Add(string.Format("|{0}|{1, -25}|{2,10:F2}|{3,8:F2}|{4,10}|{5, 12:F2} лв.|{6, 12}|",
                                    item.dataOt.ToString("dd-MM-yy"), item.operaciq.operaciq, item.broi, item.operaciq.razcenka, item.operaciq.mqrka, item.smetnataSuma, item.porachka.nomer));

                            }

                            brojDni += razlDni.Count;

                            sekcia.Add("-------------------------------------------------------------------------------------------------");
                        }

                        // от бригади
                        List<BrigSumaDanni> brigSumi = BrigadaKoef.SumiZaKadar(kadri[i].kadID, brigKoefs);

                        if (brigSumi.Count > 0)
                        {
                            int razlDniBrig = 0;

                            sekcia.Add("\r\nОт работа в бригади:");
                            sekcia.Add("-------------------------------------------------------------------------------------------------");
                            sekcia.Add("|                        Бригада                       |Коефициент|      Сума      |  Поръчка   |");
                            sekcia.Add("-------------------------------------------------------------------------------------------------");

                            // Starting at zero makes the first brigade row always count as a new
                            // brigade.
                            int lastBrigID = 0;
                            foreach (var brig in brigSumi)
                            {
                                // A row keeps its amount when it starts a new brigade run or lacks
                                // the NjamaAgeDate flag; a flagged row repeating the previous
                                // brigade is shown with dashes and adds nothing to suma.
                                if (lastBrigID == 0 || brig.brigID != lastBrigID || (brig.flagove & (int)BrigSumaDanni.Flagove.NjamaAgeDate) == 0)
                                {
                                    sekcia.Add(string.Format("|{0, -54}|{1, 10:F2}|{2, 12:F2} лв.|{3, 12}|", brig.brigada, brig.koef, brig.suma, brig.porachka));
                                    suma += brig.suma;
                                }
                                else
                                {
                                    sekcia.Add(string.Format("|{0, -54}|{1, 10}|{2, 12}    |{3, 12}|", brig.brigada, "-", "-", brig.porachka));
                                }

                                // Days are counted per change of brigID between consecutive rows,
                                // e.g. IDs 5, 5, 7 give 2 days, so an ID recurring after another
                                // one counts again.
                                if (brig.brigID != lastBrigID) razlDniBrig++;

                                lastBrigID = brig.brigID;
                            }

                            brojDni += razlDniBrig;
                            
                            sekcia.Add("-------------------------------------------------------------------------------------------------");
                        }


                        // Employees whose combined earnings are zero or negative are omitted from
                        // the report and from both totals.
                        if (suma > 0)
                        {
                            for (int j = 0; j < sekcia.Count; j++)
                            {
                                // Index 2 is the Длъжност line; inserting lines before it would
                                // move the placeholder out of reach of brojDni.
                                if (j == 2)
                                    rabKarti.WriteLine(sekcia[j], brojDni);
                                else
                                    rabKarti.WriteLine(sekcia[j]);
                            }

                            // Column widths add up so the total aligns with the sum column of the
                            // tables above.
                            rabKarti.WriteLine("|{0, -65}|{1, 12:F2} лв.|{2, 12}|", "Общо:", suma, "");
                            rabKarti.WriteLine("-------------------------------------------------------------------------------------------------");
                            
                            sumaTotal += suma;
                            brojDniTotal += brojDni;

                            // The warning is shown once for each written employee whose counted
                            // working days differ from the calendar days returned by GetOtrDni.
                            if (brojDni != otrDni)
                                MessageBox.Show("Дните от заработки на служителя се различават от дните по календар!", kadri[i].kadSlNo + ": " + kadri[i].ime, MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        }

                    }
                }    
            }
        }
    }
}
