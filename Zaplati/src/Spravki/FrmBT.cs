/*
 * Builds a report for one employee over a chosen period and writes it to a text file in
 * Windows-1251 encoding. The file is shaped by a template, and the result is opened in a document
 * window. The dialog's sign-off fields are loaded from the saved section "SprBT" and saved back
 * there through the nested settings class. On OK, the dates are checked, two application settings
 * are forced to a single-threaded mode, and Zapis runs in the background under a progress screen.
 * The original settings are then restored in a finally block. Zapis writes header lines, one row
 * per month with working days, insured days and an income figure, then totals and signature lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using Zaplati.Pechat;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.Spravki
{
    public partial class FrmBT : Form
    {
        /// <summary>
        /// Keeps the four sign-off texts (prepared by, phone, chief accountant, manager) in the
        /// configuration section named by SetSectionName, by overriding the base class's load, save
        /// and section-name hooks.
        /// </summary>
        private class NastroikiBT : Nastroiki
        {
            public string sIzgotvil;
            public string sTelefon;
            public string sGlSchet;
            public string sRykovoditel;

            internal NastroikiBT()
            {

            }

            /// <summary>
            /// Fills the four fields from config. Any key that is missing, or a config that is
            /// null, gives an empty string, so the form never receives null text.
            /// </summary>
            protected override void ZarediNastroiki()
            {
                if (config == null)
                {
                    sIzgotvil = "";
                    sTelefon = "";
                    sGlSchet = "";
                    sRykovoditel = "";
                    return;
                }

                // Each key is checked before reading its Value, because the indexer returns null
                // for a key that is absent.
                if (config.Stoinosti["sIzgotvil"] != null)
                {
                    sIzgotvil = config.Stoinosti["sIzgotvil"].Value;
                }
                else
                {
                    sIzgotvil = "";
                }

                if (config.Stoinosti["sTelefon"] != null)
                {
                    sTelefon = config.Stoinosti["sTelefon"].Value;
                }
                else
                {
                    sTelefon = "";
                }

                if (config.Stoinosti["sGlSchet"] != null)
                {
                    sGlSchet = config.Stoinosti["sGlSchet"].Value;
                }
                else
                {
                    sGlSchet = "";
                }

                if (config.Stoinosti["sRykovoditel"] != null)
                {
                    sRykovoditel = config.Stoinosti["sRykovoditel"].Value;
                }
                else
                {
                    sRykovoditel = "";
                }
            }

            /// <summary>
            /// Writes each field back, adding the key on first save and updating it afterwards.
            /// Unlike loading, this does not guard against a null config.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                if (config.Stoinosti["sIzgotvil"] == null)
                {
                    config.Stoinosti.Add("sIzgotvil", sIzgotvil);
                }
                else
                {
                    config.Stoinosti["sIzgotvil"].Value = sIzgotvil;
                }

                if (config.Stoinosti["sTelefon"] == null)
                {
                    config.Stoinosti.Add("sTelefon", sTelefon);
                }
                else
                {
                    config.Stoinosti["sTelefon"].Value = sTelefon;
                }

                if (config.Stoinosti["sGlSchet"] == null)
                {
                    config.Stoinosti.Add("sGlSchet", sGlSchet);
                }
                else
                {
                    config.Stoinosti["sGlSchet"].Value = sGlSchet;
                }

                if (config.Stoinosti["sRykovoditel"] == null)
                {
                    config.Stoinosti.Add("sRykovoditel", sRykovoditel);
                }
                else
                {
                    config.Stoinosti["sRykovoditel"].Value = sRykovoditel;
                }
            }

            /// <summary>
            /// All four keys are stored under this section name.
            /// </summary>
            protected override void SetSectionName()
            {
                sectionName = "SprBT";
            }
        }
        
        /// <summary>
        /// Both names are relative paths, so the output file and the template are resolved against
        /// the process's current directory.
        /// </summary>
        private string sOutput = "BT.ref";
        private string sTpl = "BT.tpl";
        
        /// <summary>
        /// Set by parsing the two date boxes in bOK_Click, then passed on to Zapis through the
        /// parameter array.
        /// </summary>
        private DateTime dtFrom;
        private DateTime dtTo;

        /// <summary>
        /// Static, yet replaced by every new FrmBT. Zapis reads the sign-off texts from it when it
        /// writes the footer lines.
        /// </summary>
        private static NastroikiBT nastr;

        public FrmBT()
        {
            InitializeComponent();

            nastr = new NastroikiBT();
        }

        private void FrmBT_Load(object sender, EventArgs e)
        {
            // The service number defaults to the last entry of the global staff list, so that list
            // must not be empty when the form loads.
            eSlNo.Text = Global.kad[Global.kad.Count - 1].slNo;
            // The start defaults to eight months before the working month, keeping its day. For
            // example, a working month in March gives a start in July of the previous year.
            eOtData.Text = new DateTime(Global.rabMesec.AddMonths(-8).Ticks).ToString("dd-MM-yyyy");
            // The end defaults to the last day of the working month, for example 31-03 for March
            // or 29-02 in a leap-year February.
            eDoData.Text = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month)).ToString("dd-MM-yyyy");

            eIzgotvil.Text = nastr.sIzgotvil;
            eTelefon.Text = nastr.sTelefon;
            eGlSchet.Text = nastr.sGlSchet;
            eRykovoditel.Text = nastr.sRykovoditel;
        }

        private void bZatvori_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Dates are parsed with the current culture. Each failure shows a message and returns
            // before anything is saved or written.
            if (!DateTime.TryParse(eOtData.Text, out dtFrom))
            {
                MessageBox.Show("Некоректна начална дата.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            if (!DateTime.TryParse(eDoData.Text, out dtTo))
            {
                MessageBox.Show("Некоректна крайна дата.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // An equal start and end pass this check. Only a start after the end is rejected.
            if (dtFrom > dtTo)
            {
                MessageBox.Show("Некоректен период на справката.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The sign-off texts are saved before the report runs, so they persist even if the
            // report is cancelled or fails.
            nastr.sIzgotvil = eIzgotvil.Text;
            nastr.sTelefon = eTelefon.Text;
            nastr.sGlSchet = eGlSchet.Text;
            nastr.sRykovoditel = eRykovoditel.Text;
            nastr.Zapazvane();

            // A report from an earlier run is removed first.
            if (File.Exists(sOutput))
            {
                File.Delete(sOutput);
            }

            // The current values are captured before the try block so that the finally block can
            // put them back.
            string paralelnoText = Global.appSettings.configuration.AppSettings.Settings["ParalelnoIzch"].Value;
            string broiNishkiText = Global.appSettings.configuration.AppSettings.Settings["BroiNishki"].Value;

            try
            {

                // Parallel processing is switched off and the thread count set to 1 for the
                // duration of the report. The configuration is saved, so the change takes effect
                // for the code that reads it.
                Global.appSettings.configuration.AppSettings.Settings["ParalelnoIzch"].Value = "False";
                Global.appSettings.configuration.AppSettings.Settings["BroiNishki"].Value = "1";

                Global.appSettings.configuration.Save();

                // The progress screen calls Zapis with the service number text, start and end.
                // Each progress report fills its single "Месец" column.
                FrmInfoEkran frm = new FrmInfoEkran(Text, new SpravkaMetod(Zapis), new object[] { eSlNo.Text, dtFrom, dtTo }, new string[] { "Месец" });
                frm.ShowDialog(this);
                if (frm.prekasvane)
                {
                    // On interruption, the form is kept open and no document is shown. The finally
                    // block still restores the two settings.
                    DialogResult = DialogResult.None;
                    return;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FrmUP3::bOK_Click", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every path, including the cancel return and an exception, so the saved
                // configuration ends up as it was.
                Global.appSettings.configuration.AppSettings.Settings["ParalelnoIzch"].Value = paralelnoText;
                Global.appSettings.configuration.AppSettings.Settings["BroiNishki"].Value = broiNishkiText;

                Global.appSettings.configuration.Save();
            }
            // The report is read back with the same code page it was written in, and shown as a
            // child of this form's owner.
            FrmDocument frmDoc = new FrmDocument(sOutput, Encoding.GetEncoding(1251));
            frmDoc.MdiParent = Owner;
            frmDoc.Text = sOutput;
            frmDoc.Show();


            Close();
        }

        private void Zapis(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // A template that is at its end immediately is treated as not found, and the report
            // stops there.
            TplFile tpl = new TplFile(sTpl);
            if (tpl.KraiNaFile)
            {
                MessageBox.Show("Файлът '" + sTpl + "' не беше намерен!", "Грешка при отваряне на файл", MessageBoxButtons.OK, MessageBoxIcon.Error);
                tpl.Close();
                return;
            }

            // Receives a date from the lookup by reference, and it is used to build the staff
            // collection below.
            DateTime dtNotWorking = new DateTime(0);
            int kadid = Kadar.KadIDFromSlNo(param[0].ToString(), (DateTime)param[1], (DateTime)param[2], ref dtNotWorking);
            if (kadid < 0)
            {
                MessageBox.Show("Несъществуващ служебен номер.", "Справка декларация за бюро по труда", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // This first collection serves the header lines and the first dismissal check in the
            // month loop.
            KadarCollection kad = new KadarCollection(kadid, dtNotWorking);

            // The second argument, false, overwrites any existing file.
            using (StreamWriter writer = new StreamWriter(sOutput, false, Encoding.GetEncoding(1251)))
            {
                // Each SledvastFormat call returns the next format string of the template. The
                // order of calls must match the order of placeholders in the template, or values
                // land in the wrong places.
                string str = tpl.SledvastFormat(writer);
                writer.WriteLine(str, Global.predpriqtie);
                
                str = tpl.SledvastFormat(writer);
                Bulstat bs = new Bulstat(Global.tekMesec);
                writer.WriteLine(str, bs.bulstat);

                str = tpl.SledvastFormat(writer);
                writer.WriteLine(str, kad[kad.Count - 1].ime);

                str = tpl.SledvastFormat(writer);
                // The gender field selects the suffix: 1 gives a space, and any other value gives
                // "а ".
                writer.WriteLine(str, kad[kad.Count - 1].egn, kad[kad.Count - 1].pol == 1 ? " " : "а ", kad[kad.Count - 1].prodRabDen);

                str = tpl.SledvastFormat(writer);
                writer.WriteLine(str, kad.palenRabDen, kad[kad.Count - 1].dlajnost.ime);

                str = tpl.SledvastFormat(writer);
                // If no dismissal is found by the end date, the placeholder value is returned and
                // dots are printed instead of a date.
                DateTime dtUvolnen = kad.nuCollection.GetDateUvo((DateTime)param[2]);
                writer.WriteLine(str, kad[kad.Count - 1].nkid.kod, kad[kad.Count - 1].nkpd.kod, kad[kad.Count - 1].pol == 1 ? " " : "а ", dtUvolnen == Konstanti.NullDateNazUvo ? ".........." : dtUvolnen.ToString("dd.MM.yyyy"));

                // This one format string is reused for every monthly row below.
                str = tpl.SledvastFormat(writer);
                int totalRabDni = 0;
                int totalZamDni = 0;
                int totalBezozDni = 0;
                decimal totalOsnBol = 0;

                // Counts steps of one month from the start while still before the end. For 15 July
                // to 31 March this gives 9.
                float broiMenseci = 0;
                for (DateTime dtC = (DateTime)param[1]; dtC < (DateTime)param[2]; dtC = dtC.AddMonths(1))
                {
                    broiMenseci++;
                }
                float gotovoo = 0f;
                // Walks from the first of the start month up to the end date, one row per month.
                // For 15 July to 31 March that is July through March, 9 iterations.
                for (DateTime dt = new DateTime(((DateTime)param[1]).Year, ((DateTime)param[1]).Month, 1); dt <= (DateTime)param[2]; dt = dt.AddMonths(1))
                {
                    gotovoo += 100f;
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return;
                    }
                    List<string> l = new List<string>();
                    l.Add(dt.ToString("dd.MM.yyyy"));
                    // Progress is 100 × iteration / month count. The month loop can run one more
                    // time than the count (1 July to 1 March gives 9 iterations against 8), which
                    // would reach 112, so the value is capped at 100.
                    int bn = (int)Math.Round(gotovoo / broiMenseci);
                    if (bn > 100)
                    {
                        bn = 100;
                    }
                    worker.ReportProgress(bn, l);
                    
                    int rabDni = 0;
                    int zamDni = 0;
                    int bezozDni = 0;
                    decimal totalMesec = 0;
                    // A month gets a row only when there is no dismissal within it and a record
                    // exists for that month. Other months add zeros to the totals.
                    if (!kad.nuCollection.IsUvo(dt, dt.AddMonths(1).AddDays(-1)) && KadarCollection.IfKadExists(kadid, dt))
                    {
                        // The collection is reloaded for this month, and all day counts and sums
                        // below read from it.
                        kad = new KadarCollection(kadid, dt);

                        // By default a row covers the whole month. The start month begins on the
                        // start day, and the end month stops on the end day.
                        int dateFrom = 1;
                        int dateTo = DateTime.DaysInMonth(dt.Year, dt.Month);
                        // When start and end fall in the same month, this first branch wins and
                        // the row runs to the end date.
                        if (dt.Month == ((DateTime)param[1]).Month && dt.Year == ((DateTime)param[1]).Year)
                        {
                            dateFrom = ((DateTime)param[1]).Day;
                            dateTo = DateTime.DaysInMonth(((DateTime)param[1]).Year, ((DateTime)param[1]).Month);
                            if (dt.Month == ((DateTime)param[2]).Month && dt.Year == ((DateTime)param[2]).Year)
                            {
                                dateTo = ((DateTime)param[2]).Day;
                            }
                        }
                        else if (dt.Month == ((DateTime)param[2]).Month)
                        {
                            if (dt.Year == ((DateTime)param[2]).Year)
                            {
                                dateFrom = 1;
                                dateTo = ((DateTime)param[2]).Day;
                                // This cap guards against an end day beyond the month's length.
                                // For 15 July to 31 March, the March row runs from 1 to 31.
                                if (dateTo > DateTime.DaysInMonth(dt.Year, dt.Month))
                                {
                                    dateTo = DateTime.DaysInMonth(dt.Year, dt.Month);
                                }
                            }
                        }

                        // Insured days are working days minus days without insurance. For example,
                        // 21 working days and 3 without give 18.
                        rabDni = kad.GetRabDni(dateFrom, dateTo);
                        bezozDni = kad.GetDniBezTrSt(dateFrom, dateTo, false);
                        zamDni = rabDni - bezozDni;

                        // With no working days, both other counts are cleared, even if there were
                        // days without insurance.
                        if (rabDni <= 0)
                        {
                            zamDni = 0;
                            bezozDni = 0;
                        }

                        // A negative difference is clamped to 0, and the mismatch is reported in a
                        // message box.
                        if (zamDni < 0)
                        {
                            zamDni = 0;
                            MessageBox.Show("Разминаване между броя на работните дни за месеца и броя на дните със и без осигуряване!", "FrmBT::Zapis()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        decimal tekOsnBol = 0;
                        // For years before 2005, a share of six absence-type amounts is added.
                        // Each share is the type's days within the row's range divided by its days
                        // from day 1 to the length of the start month.
                        if (dt.Year < 2005)
                        {
                            decimal bp20 = 0;
                            decimal bp21 = 0;
                            decimal bp23 = 0;
                            decimal bp25 = 0;
                            decimal bp26 = 0;
                            decimal bp27 = 0;

                            int count = kad.GetDniOtsastvie(dateFrom, dateTo, (int)TIP_PERO.t20_BOLN_TYPE);
                            // When either count is 0, that share stays 0, which also avoids
                            // dividing by zero. For example, 4 days in range out of 8 gives 0.5.
                            int cd = kad.GetDniOtsastvie(1, DateTime.DaysInMonth(((DateTime)param[1]).Year, ((DateTime)param[1]).Month), (int)TIP_PERO.t20_BOLN_TYPE);
                            
                            if (count > 0 && cd > 0)
                            {
                                bp20 = (decimal)count / cd;
                            }

                            count = kad.GetDniOtsastvie(dateFrom, dateTo, (int)TIP_PERO.t21_TZ_TYPE);
                            cd = kad.GetDniOtsastvie(1, DateTime.DaysInMonth(((DateTime)param[1]).Year, ((DateTime)param[1]).Month), (int)TIP_PERO.t21_TZ_TYPE);
                            
                            if (count > 0 && cd > 0)
                            {
                                bp21 = (decimal)count / cd;
                            }

                            count = kad.GetDniOtsastvie(dateFrom, dateTo, (int)TIP_PERO.t23_BREMIR_TYPE);
                            cd = kad.GetDniOtsastvie(1, DateTime.DaysInMonth(((DateTime)param[1]).Year, ((DateTime)param[1]).Month), (int)TIP_PERO.t23_BREMIR_TYPE);
                            
                            if (count > 0 && cd > 0)
                            {
                                bp23 = (decimal)count / cd;
                            }

                            count = kad.GetDniOtsastvie(dateFrom, dateTo, (int)TIP_PERO.t25_BOLNR_TYPE);
                            cd = kad.GetDniOtsastvie(1, DateTime.DaysInMonth(((DateTime)param[1]).Year, ((DateTime)param[1]).Month), (int)TIP_PERO.t25_BOLNR_TYPE);
                            
                            if (count > 0 && cd > 0)
                            {
                                bp25 = (decimal)count / cd;
                            }

                            count = kad.GetDniOtsastvie(dateFrom, dateTo, (int)TIP_PERO.t26_BOLN26_TYPE);
                            cd = kad.GetDniOtsastvie(1, DateTime.DaysInMonth(((DateTime)param[1]).Year, ((DateTime)param[1]).Month), (int)TIP_PERO.t26_BOLN26_TYPE);
                            
                            if (count > 0 && cd > 0)
                            {
                                bp26 = (decimal)count / cd;
                            }

                            count = kad.GetDniOtsastvie(dateFrom, dateTo, (int)TIP_PERO.t27_BOLN27_TYPE);
                            cd = kad.GetDniOtsastvie(1, DateTime.DaysInMonth(((DateTime)param[1]).Year, ((DateTime)param[1]).Month), (int)TIP_PERO.t27_BOLN27_TYPE);
                            
                            if (count > 0 && cd > 0)
                            {
                                bp27 = (decimal)count / cd;
                            }

                            // The amounts come from the aggregate built from the last accounting
                            // entry after its sums are computed. Each amount is scaled by its
                            // share.
                            Schetovodna sch = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                            sch.SmetniSumi();

                            decimal sum = bp20 * sch.SumaPoTip(TIP_PERO.t20_BOLN_TYPE);
                            decimal sum1 = bp21 * sch.SumaPoTip(TIP_PERO.t21_TZ_TYPE);
                            decimal sum2 = bp23 * sch.SumaPoTip(TIP_PERO.t23_BREMIR_TYPE);
                            decimal sum3 = bp25 * sch.SumaPoTip(TIP_PERO.t25_BOLNR_TYPE);
                            decimal sum4 = bp26 * sch.SumaPoTip(TIP_PERO.t26_BOLN26_TYPE);
                            decimal sum5 = bp27 * sch.SumaPoTip(TIP_PERO.t27_BOLN27_TYPE);

                            tekOsnBol = sum + sum1 + sum2 + sum3 + sum4 + sum5;
                        }

                        int brojPoRaboteni = 0;
                        int brojPoRaboteniVPerioda = 0;
                        // The worked-days string is split on ';'. Index i stands for day i+1.
                        // Empty entries and those containing "x", "114" or "116" are not counted
                        // as worked.
                        string[] masiv = kad.otraboteniDni.Split(';');
                        for (int i = 0; i < masiv.Length; i++)
                        {
                            if (masiv[i].Length != 0 && !masiv[i].Contains("x") && !masiv[i].Contains("114") && !masiv[i].Contains("116"))
                            {
                                brojPoRaboteni++;
                                if (i + 1 >= dateFrom && i + 1 <= dateTo)
                                {
                                    brojPoRaboteniVPerioda++;
                                }
                            }
                        }

                        // For the current month, the stored sums are rebuilt from freshly computed
                        // figures. This must happen before the next lines read this month's stored
                        // income.
                        if (dt.Month == Global.tekMesec.Month && dt.Year == Global.tekMesec.Year)
                        {
                            Schetovodna sch = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                            sch.SmetniSumi();
                            StariSumiRed.InitSumatoriObnovqvane(dt);
                            kad.stariSumi.ObnovqvaneSS(sch, 0);
                        }

                        // The share of worked days inside the row's range. For example, 10 of 20
                        // gives 0.5, and no worked days gives 0.
                        decimal koe = brojPoRaboteni > 0 ? (decimal)brojPoRaboteniVPerioda / (decimal)brojPoRaboteni : 0;
                        totalMesec += tekOsnBol;
                        totalMesec += kad.stariSumi[dt.Year][dt.Month - 1].osd * koe;
                        // The month's figure is capped at the maximum base taken from the first
                        // accounting entry.
                        if (totalMesec > kad.schet[0].schetovodni.promBazi.maxOsd)
                        {
                            totalMesec = kad.schet[0].schetovodni.promBazi.maxOsd;
                        }

                        // The days are padded to two digits and joined to the month and year, so
                        // day 5 of July prints as "05.07.yyyy".
                        writer.WriteLine(str, dateFrom.ToString("00") + dt.ToString(".MM.yyyy"), dateTo.ToString("00") + dt.ToString(".MM.yyyy"), rabDni, zamDni, bezozDni, totalMesec);
                    }
                    // These accumulate outside the condition. Skipped months add only their zero
                    // initial values.
                    totalRabDni += rabDni;
                    totalZamDni += zamDni;
                    totalBezozDni += bezozDni;
                    totalOsnBol += totalMesec;
                }

                // Totals row for the three day counts and the summed income.
                str = tpl.SledvastFormat(writer);
                writer.WriteLine(str, totalRabDni, totalZamDni, totalBezozDni, totalOsnBol);

                str = tpl.SledvastFormat(writer);
                // The two footer lines take the sign-off texts saved from the form.
                writer.WriteLine(str, nastr.sIzgotvil, nastr.sTelefon);
                str = tpl.SledvastFormat(writer);
                writer.WriteLine(str, nastr.sGlSchet, nastr.sRykovoditel);
                // The template's last section is fetched here, but its returned string is not
                // used.
                str = tpl.SledvastFormat(writer);

                writer.Close();
            }

            tpl.Close();
        }

        private void eSlNo_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
