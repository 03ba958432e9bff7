/*
 * Collects a unit code, a data kind (Actual, Budget or Reforecast), a version number and a choice
 * of personnel-card fields. It validates them, saves the choices through NastroikiTracciato and
 * then runs one of two workers through FrmInfoEkran, which call back with a BackgroundWorker and a
 * positional object array. SpravkaAct writes one CSV file for the working month, which then opens
 * in a document window. SpravkaBRF writes one file per month of a chosen range and returns their
 * names so the click handler can copy them to a folder. The field settings in nastr are loaded
 * before Load preselects the combo boxes and are written back only after validation passes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Zaplati.Pechat;
using zsql = System.Data.SqlClient;
using System.ComponentModel;

namespace Zaplati.Spravki
{
    /// <summary>
    /// Summary description for FrmSolbetixTracciato.
    /// </summary>
    public partial class FrmSolbetixTracciato : Form
    {
        /// <summary>
        /// File name pattern: {0} is the two-digit month, {1} the year, {2} the data kind and {3}
        /// the version. The click handler fills {2} with the combo text, for example
        /// "Solbetix03-&lt;year&gt;Actual_v2.csv". SpravkaBRF fills it with the period code
        /// instead, giving "...BDG_v2.csv" or "...REF_v2.csv".
        /// </summary>
        private const string sprFmt = "Solbetix{0}-{1}{2}_v{3}.csv";

        /// <summary>
        /// Holds the names of the last-used card fields and bonus summator, so each combo box can
        /// be preselected by its text on Load.
        /// </summary>
        private NastroikiTracciato nastr;

        public FrmSolbetixTracciato()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            nastr = new NastroikiTracciato();
        }

        /// <summary>
        /// Fills every field combo box from one shared field list, so all six offer the same
        /// choices, and then restores the saved selections.
        /// </summary>
        private void FrmSolbetixTracciato_Load(object sender, EventArgs e)
        {
            // Starts on "Actual", so the data-kind switch in the click handler always finds one of
            // its three cases.
            cbVidDanni.SelectedIndex = 0;
            LS_poleCollection polaKadri = new LS_poleCollection(true);
            LS_poleCollection polaOstanali = new LS_poleCollection(false);
            // Card fields with bit 4 of flags set are left out of the list offered to the user.
            foreach (LS_pole pole in polaKadri.KartonKadri())
            {
                if ((pole.flags & 4) == 0) polaOstanali.Dobavi(pole);
            }
            polaKadri.KartonPlatenOtpusk();
            polaOstanali.PopalniSpisak(cbImeLat.Items);
            polaOstanali.PopalniSpisak(cbObrazovanie.Items);
            polaOstanali.PopalniSpisak(cbLocalCC.Items);
            polaOstanali.PopalniSpisak(cbCategoryCode.Items);
            polaOstanali.PopalniSpisak(cbOffice.Items);
            polaOstanali.PopalniSpisak(cbPoleZap.Items);

            // Bonus summators are taken for the global working month, so the list can change when
            // that month changes.
            List<Sumator> sumatori = Sumator.SumatoriVMesec(Global.rabMesec, false, null);
            cbSmrBonus.Items.AddRange(sumatori.ToArray());
            // FindStringExact returns -1 when a saved name is empty or no longer in the list. That
            // leaves the box unselected, so validation flags it if the chosen data kind requires
            // it.
            cbImeLat.SelectedIndex = cbImeLat.FindStringExact(nastr.poleImeLat);
            cbObrazovanie.SelectedIndex = cbObrazovanie.FindStringExact(nastr.poleObrazovanie);
            cbLocalCC.SelectedIndex = cbLocalCC.FindStringExact(nastr.poleLCC);
            cbCategoryCode.SelectedIndex = cbCategoryCode.FindStringExact(nastr.poleKategoriq);
            cbOffice.SelectedIndex = cbOffice.FindStringExact(nastr.poleMestorabota);
            cbPoleZap.SelectedIndex = cbPoleZap.FindStringExact(nastr.poleZap);
            cbSmrBonus.SelectedIndex = cbSmrBonus.FindStringExact(nastr.sumatorBonus);

            // The default range runs from the working month to December of the same year, which
            // passes the same-year check made for Budget and Reforecast.
            dtpOtMes.Value = Global.rabMesec;
            dtpDoMes.Value = new DateTime(Global.rabMesec.Year, 12, 1);
        }

        /// <summary>
        /// bSpravka has DialogResult.OK, so every early exit resets DialogResult to None to keep
        /// the form open.
        /// </summary>
        private void bSpravka_Click(object sender, EventArgs e)
        {
            errProv.Clear();
            // Loads the employees of the typed unit for the working month; with none, the user is
            // told and returned to the unit box.
            KadriPoRedCollection kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, false, 0);
            if (kadri.Count == 0)
            {
                MessageBox.Show("Звено '" + eZveno.Text + "' не съществува в м. " + Global.rabMesec.ToString("MMM, yyyyг.")
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.None;
                eZveno.Focus();
                return;
            }
            string imeF = String.Format(sprFmt,
                Global.rabMesec.ToString("MM"), Global.rabMesec.Year, cbVidDanni.Text, udVersiq.Value);
            // Maps the combo text to the period code written into every row and used to pick the
            // worker.
            string intDataPeriod = "";
            switch (cbVidDanni.Text)
            {
                case "Actual":
                    intDataPeriod = "ACT";
                    break;
                case "Budget":
                    intDataPeriod = "BDG";
                    break;
                case "Reforecast":
                    intDataPeriod = "REF";
                    break;
            }
            // Every check runs before returning, so all missing fields get an error mark at once.
            // Category and cost center are always required. Latin name, education and workplace
            // are required only for Actual, and the salary field only for Budget and Reforecast.
            // The bonus summator is never required.
            bool valid = true;
            if (cbCategoryCode.SelectedItem == null)
            {
                errProv.SetError(cbCategoryCode, "Не сте избрали поле от ЛК!");
                valid = false;
            }
            if (cbLocalCC.SelectedItem == null)
            {
                errProv.SetError(cbLocalCC, "Не сте избрали поле от ЛК!");
                valid = false;
            }
            if (cbImeLat.SelectedItem == null && intDataPeriod == "ACT")
            {
                errProv.SetError(cbImeLat, "Не сте избрали поле от ЛК!");
                valid = false;
            }
            if (cbObrazovanie.SelectedItem == null && intDataPeriod == "ACT")
            {
                errProv.SetError(cbObrazovanie, "Не сте избрали поле от ЛК!");
                valid = false;
            }
            if (cbOffice.SelectedItem == null && intDataPeriod == "ACT")
            {
                errProv.SetError(cbOffice, "Не сте избрали поле от ЛК!");
                valid = false;
            }
            if (cbPoleZap.SelectedItem == null && (intDataPeriod == "BDG" || intDataPeriod == "REF"))
            {
                errProv.SetError(cbPoleZap, "Не сте избрали поле от ЛК!");
                valid = false;
            }
            if (intDataPeriod == "BDG" || intDataPeriod == "REF")
            {
                // A range must not run backwards and must stay inside one year, because SpravkaBRF
                // reads one card field per month from January onwards.
                if ((dtpOtMes.Value > dtpDoMes.Value) || (dtpOtMes.Value.Year != dtpDoMes.Value.Year))
                {
                    errProv.SetError(dtpOtMes, "Невалиден начален или краен месец!");
                    valid = false;
                }
            }
            // Each picker value keeps its own day and time, so both ends are moved to the first
            // day of their month. The monthly loops then compare like with like. If the start kept
            // day 15 and the end were the first of the same month, that month would be skipped.
            DateTime hotMes = new DateTime(dtpOtMes.Value.Year, dtpOtMes.Value.Month, 1);
            DateTime hdoMes = new DateTime(dtpDoMes.Value.Year, dtpDoMes.Value.Month, 1);

            if (!valid)
            {
                MessageBox.Show(this, "Не сте попълнили всички необходими полета!"
                    , this.Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                DialogResult = DialogResult.None;
                return;
            }

            // Settings are saved only after validation, so a rejected attempt does not overwrite
            // the stored choices.
            nastr.sumatorBonus = cbSmrBonus.Text;
            nastr.poleImeLat = cbImeLat.Text;
            nastr.poleKategoriq = cbCategoryCode.Text;
            nastr.poleLCC = cbLocalCC.Text;
            nastr.poleMestorabota = cbOffice.Text;
            nastr.poleObrazovanie = cbObrazovanie.Text;
            nastr.poleZap = cbPoleZap.Text;
            nastr.Zapazvane();

            // The array positions here must match the casts at the top of SpravkaAct and
            // SpravkaBRF. The Actual run receives a finished file name, while the other run
            // receives the sprFmt pattern so it can build one name per month.
            FrmInfoEkran frmInfoE;
            if (intDataPeriod == "ACT")
            {
                frmInfoE = new FrmInfoEkran(
                    this.Text, new SpravkaMetod(this.SpravkaAct),
                    new object[] { kadri, eZveno.Text, imeF, intDataPeriod, (int)udVersiq.Value,
                        cbObrazovanie.SelectedItem, cbLocalCC.SelectedItem, cbCategoryCode.SelectedItem, cbOffice.SelectedItem,
                        cbSmrBonus.SelectedItem, cbImeLat.SelectedItem });
            }
            else
            {
                // SpravkaMetodRes carries a return value, which the click handler later reads back
                // from resultat.
                frmInfoE = new FrmInfoEkran(
                    this.Text, new SpravkaMetodRes(this.SpravkaBRF),
                    new object[] { kadri, eZveno.Text, sprFmt, intDataPeriod, (int)udVersiq.Value,
                        cbLocalCC.SelectedItem, cbCategoryCode.SelectedItem, cbPoleZap.SelectedItem,
                        cbSmrBonus.SelectedItem, hotMes, hdoMes});
            }
            frmInfoE.ShowDialog(this);
            // An interrupted or cancelled run keeps the dialog open and skips opening or copying
            // files.
            if (frmInfoE.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }
            if (intDataPeriod == "ACT")
            {
                // Opens the written file in a child window of the owner form, using the same code
                // page 1251 it was written with.
                FrmDocument frmDoc = new FrmDocument(imeF, Encoding.GetEncoding(1251));
                frmDoc.MdiParent = Owner;
                frmDoc.Text = imeF;
                frmDoc.Show();
            }
            else
            {
                // The monthly files are written to the current directory and then copied,
                // overwriting, to the chosen folder unless that is where they already are. If the
                // folder dialog is cancelled, they stay only where they were written.
                FolderBrowserDialog fbDlg = new FolderBrowserDialog();
                fbDlg.ShowNewFolderButton = true;
                fbDlg.SelectedPath = Directory.GetCurrentDirectory();
                if (fbDlg.ShowDialog(this) == DialogResult.OK)
                {
                    // The worker adds a name once per employee per month, so the same file name
                    // repeats. Each repeat copies again, overwriting the earlier copy.
                    string[] fileNames = (string[])frmInfoE.resultat;
                    for (int i = 0; i < fileNames.Length; i++)
                    {
                        string cel = Path.Combine(fbDlg.SelectedPath, Path.GetFileName(fileNames[i]));
                        // Full paths are compared ignoring case so a file is never copied onto
                        // itself when the chosen folder is the current directory.
                        if (!string.Equals(Path.GetFullPath(fileNames[i]), Path.GetFullPath(cel), StringComparison.OrdinalIgnoreCase))
                            File.Copy(fileNames[i], cel, true);
                    }
                }
            }
        }

        /// <summary>
        /// Worker for the Actual data. It writes one semicolon-separated row per employee to the
        /// file named in param[2], overwriting any previous file. Cancelling, or failing to
        /// connect, sets e.Cancel.
        /// </summary>
        private void SpravkaAct(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
            string zveno = (string)param[1];
            LS_pole poleObrazovanie = (LS_pole)param[5];
            LS_pole poleLCC = (LS_pole)param[6];
            LS_pole poleKategoriq = (LS_pole)param[7];
            LS_pole poleMestorabota = (LS_pole)param[8];
            Sumator smrBonus = param[9] != null ? (Sumator)param[9] : null;
            LS_pole poleImeLat = (LS_pole)param[10];
            // A failed connection stops the report before the output file is created.
            using (zsql.SqlConnection cnD = new zsql.SqlConnection(Global.strPredprConn))
            {
                try
                {
                    cnD.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "FrmSolbetixTracciato::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return;
                }
                #region Spravka

                using (StreamWriter swFile = new StreamWriter((string)param[2], false, Encoding.GetEncoding(1251)))
                {
                    // Taken once, so every row of this file carries the same date and time.
                    DateTime tekSaat = DateTime.Now;

                    // The division list is filled once and matched against each employee below.
                    List<Podelenie> podelenia = new List<Podelenie>();
                    Podelenie.PopalniSpisak(podelenia, false);
                    Sumator smrRabDni = new Sumator(-100, true, Global.rabMesec);
                    Sumator smrStojDen = new Sumator(-101, true, Global.rabMesec);
                    Sumator smrStojChas = new Sumator(-102, true, Global.rabMesec);
                    for (int i = 0; i < kadri.Count; i++)
                    {
                        // Checked before each employee, so a cancel leaves the rows of earlier
                        // employees in the file.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Percent done counts the current employee: the 3rd of 8 gives 3/8*100 =
                        // 37.5, truncated to 37.
                        worker.ReportProgress((int)((float)(i + 1) / (float)kadri.Count * 100), kadri[i]);
                        Application.DoEvents();
                        KadarCollection kad = new KadarCollection(kadri[i].kadID, Global.rabMesec);
                        // Uses the last accounting entry of the working month and computes its
                        // sums before any amount is read from it.
                        Schetovodna schet = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                        schet.SmetniSumi();

                        Podelenie podelenie = null;
                        // Takes the first division whose code is a prefix of the service number,
                        // so list order decides between nested codes. With "1" listed before "12",
                        // number "123" matches "1".
                        for (int p = 0; p < podelenia.Count; p++)
                        {
                            if (kadri[i].kadSlNo.StartsWith(podelenia[p].shifar))
                            {
                                podelenie = podelenia[p];
                                break;
                            }
                        }
                        // Without a match, the row is still written with empty division code and
                        // name after a warning.
                        if (podelenie == null)
                        {
                            podelenie = new Podelenie("", "");
                            MessageBox.Show("Поделението на служителят не може да бъде определено!"
                                + "\nПолетата за поделението ще бъдат оставени празни."
                                , kadri[i].ime + ", сл. № " + kadri[i].kadSlNo
                                , MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        // Common header columns: run date, run time, a fixed company code, working
                        // month as yyyyMM, period code and version.
                        swFile.Write("{0};{1};{2};{3};{4};{5};",
                            tekSaat.ToString("yyyyMMdd"), tekSaat.ToString("HH:mm:ss"), "BUL01",
                            Global.rabMesec.ToString("yyyyMM"), (string)param[3], (int)param[4]
                        );
                        // First and last name are both split from the value of the Latin-name
                        // field. A leave date equal to the null-date constant becomes empty. pol 2
                        // writes F and anything else M. Education writes "04" only when the text
                        // contains "висше" all lower or all upper case, so mixed case such as
                        // "Висше" gives "03".
                        swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};",
                            kadri[i].kadSlNo, kadri[i].EGN,
                            Kadar.MalkoIme(kad.LS[poleImeLat.kod, poleImeLat.karton].stoinosti[0]),
                            Kadar.Familia(kad.LS[poleImeLat.kod, poleImeLat.karton].stoinosti[0]),
                            kadri[i].dataRajdane.ToString("yyyyMMdd"),
                            kad[0].naz.ToString("yyyyMMdd"),
                            kad[0].uvo == Konstanti.NullDateNazUvo ? "" : kad[0].uvo.ToString("yyyyMMdd"),
                            kad[0].pol == 2 ? "F" : "M",
                            (kad[0].obrazovanie.Contains("висше") || kad[0].obrazovanie.Contains("ВИСШЕ")) ? "04" : "03",
                            kad.LS[poleObrazovanie.kod, poleObrazovanie.karton].stoinosti[0]
                        );
                        swFile.Write("{0};{1};{2};{3};{4};{5};{6};",
                            podelenie.shifar, podelenie.ime, kad.LS[poleLCC.kod, poleLCC.karton].stoinosti[0],
                            "EST99", kad.LS[poleKategoriq.kod, poleKategoriq.karton].stoinosti[0], "",
                            kad[0].osnovanieDogovor.osn == 1 ? "D" : "I"
                        );
                        // Remaining leave is the sum of the three values from Tip11 plus this
                        // year's leave accrued but not yet used. With 20 days a year in month 3,
                        // 20/12*3 = 5 are accrued. With 2 used, 3 days are added. Using more than
                        // accrued adds 0, not a negative number.
                        int imaOstatakDni = 0;
                        int[] ostavastiDniMG = new int[3];
                        Tip11.OstavastiDniMG(ostavastiDniMG, schet, 3);
                        imaOstatakDni = ostavastiDniMG.Sum();
                        LSPlatenOtpusk plaOtp = new LSPlatenOtpusk(kad, Global.rabMesec.Year);
                        double polPoPoln = plaOtp.polagast / 12d;
                        double natrupanDoMesec = polPoPoln * Global.rabMesec.Month;
                        imaOstatakDni += (int)Math.Round(Math.Max(natrupanDoMesec - plaOtp.izpolzvan, 0d), 0, MidpointRounding.AwayFromZero);
                        // Workday length ratio as a percentage; the cast to int drops any
                        // fraction.
                        swFile.Write("{0};{1};{2};{3};{4};{5};{6};",
                            "", (int)(kad[0].prodRabDen / kad.palenRabDen * 100)
                        , "D", kad.LS[poleMestorabota.kod, poleMestorabota.karton].stoinosti[0], imaOstatakDni, "", ""
                        );
                        // Without a selected bonus summator the bonus is 0, so the full amount
                        // stays in the base column.
                        decimal sumaSumator;
                        if (smrBonus != null)
                        {
                            sumaSumator = schet.SumaSumator(smrBonus, smrBonus.kod, false, true);
                        }
                        else
                            sumaSumator = 0;
                        // The base pay column excludes the selected bonus, which is reported
                        // separately near the end of the row.
                        swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};{8};",
                            schet.fFrzSuma - sumaSumator, "", "", "", "", "", "", "", ""
                        );
                        // Only percentages of Tip97 entries with variant FRZ or FRZ_Soc are used
                        // for the contribution totals.
                        List<decimal> procPostoqnni = new List<decimal>();
                        PeroCollection perPos = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);
                        foreach (Tip97 poz in perPos)
                        {
                            if (poz.variant == VidOsD.FRZ || poz.variant == VidOsD.FRZ_Soc)
                                procPostoqnni.Add(poz.procent);
                        }
                        // Each percentage is applied to the base and rounded to cents on its own
                        // before summing. For a base of 1000.25 with 8 and 4.3, that gives 80.02 +
                        // 43.01 = 123.03.
                        decimal osD = schet.OsD(schet.fFrzSuma - sumaSumator);
                        decimal sumOsD = 0;
                        for (int p = 0; p < procPostoqnni.Count; p++)
                        {
                            sumOsD += decimal.Round(osD * procPostoqnni[p] / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};",
                            sumOsD, "", "", "", "", "", "", ""
                        );

                        // The three summators built above are totalled and passed to OsD
                        // separately from the base, which excludes both them and the selected
                        // bonus.
                        decimal sumaBon = schet.SumaSumator(smrRabDni, smrRabDni.kod, false) + schet.SumaSumator(smrStojDen, smrStojDen.kod, false) + schet.SumaSumator(smrStojChas, smrStojChas.kod, false);
                        osD = schet.OsD(schet.fFrzSuma - sumaSumator - sumaBon, sumaBon);
                        sumOsD = 0;
                        for (int p = 0; p < procPostoqnni.Count; p++)
                        {
                            sumOsD += decimal.Round(osD * procPostoqnni[p] / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        // Annualised figure from bpoPM times 12, followed by the totals just
                        // computed and their contributions.
                        swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};",
                            schet.bpoPM * 12, sumaBon, sumOsD, "", "", "", "", ""
                        );

                        // The third block takes the selected bonus as the separate amount, and its
                        // contributions are written next to it.
                        osD = schet.OsD(schet.fFrzSuma - sumaSumator, sumaSumator);
                        sumOsD = 0;
                        for (int p = 0; p < procPostoqnni.Count; p++)
                        {
                            sumOsD += decimal.Round(osD * procPostoqnni[p] / 100, 2, MidpointRounding.AwayFromZero);
                        }
                        swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};",
                            "", "", "", "", "", "", sumaSumator, sumOsD
                        );
                        // Four zero columns end every row.
                        swFile.Write("0;0;0;0");
                        swFile.WriteLine();
                    }
                }
                #endregion
            }
        }

        /// <summary>
        /// Worker for Budget and Reforecast. Each month in the range gets its own file, and each
        /// employee gets one row in each file. It returns every file name written, one entry per
        /// employee per month, or an empty array on failure or cancel.
        /// </summary>
        private string[] SpravkaBRF(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            KadriPoRedCollection kadri = (KadriPoRedCollection)param[0];
            string zveno = (string)param[1];
            LS_pole poleLCC = (LS_pole)param[5];
            LS_pole poleKategoriq = (LS_pole)param[6];
            LS_pole poleZap = (LS_pole)param[7];
            Sumator smrBonus = param[8] != null ? (Sumator)param[8] : null;
            DateTime hotMes = (DateTime)param[9];
            DateTime hdoMes = (DateTime)param[10];

            List<string> failove = new List<string>();
            using (zsql.SqlConnection cnD = new zsql.SqlConnection(Global.strPredprConn))
            {
                try
                {
                    cnD.Open();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "FrmSolbetixTracciato::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Cancel = true;
                    return new string[0];
                }
                #region Spravka

                // The monthly files are opened for appending below, so existing files for the
                // range are deleted first. Without this, a rerun would add rows to old results.
                for (DateTime tekMes = hotMes; tekMes <= hdoMes; tekMes = tekMes.AddMonths(1))
                {
                    string imeF = string.Format((string)param[2],
                        tekMes.ToString("MM"), tekMes.Year, param[3], param[4]);
                    if (File.Exists(imeF)) File.Delete(imeF);
                }

                for (int i = 0; i < kadri.Count; i++)
                {
                    if (worker.CancellationPending)
                    {
                        e.Cancel = true;
                        return new string[0];
                    }
                    // Progress is reported once per employee, not per month written.
                    worker.ReportProgress((int)((float)(i + 1) / (float)kadri.Count * 100), kadri[i]);
                    Application.DoEvents();
                    KadarCollection kad = new KadarCollection(kadri[i].kadID, Global.rabMesec);
                    Schetovodna schet = kad.schet[kad.schet.Count - 1].SazdaiObsta();
                    schet.SmetniSumi();

                    LSPlatenOtpusk plaOtp = new LSPlatenOtpusk(kad, Global.rabMesec.Year);
                    // One twelfth of the yearly leave entitlement, used below to scale the daily
                    // rate.
                    decimal polPoPoln = (decimal)plaOtp.polagast / 12m;
                    // Inclusive month loop: a range from month 3 to month 5 writes three rows for
                    // this employee, one into each of three files.
                    for (DateTime tekMesFrz = hotMes; tekMesFrz <= hdoMes; tekMesFrz = tekMesFrz.AddMonths(1))
                    {
                        string imeF = string.Format((string)param[2],
                            tekMesFrz.ToString("MM"), tekMesFrz.Year, param[3], param[4]);
                        // Opened in append mode and closed in finally, so each month file holds a
                        // complete row even if a later step throws.
                        StreamWriter swFile = new StreamWriter(imeF, true, Encoding.GetEncoding(1251));
                        try
                        {
                            // Taken per row here, so rows in these files can differ in time.
                            DateTime tekSaat = DateTime.Now;
                            swFile.Write("{0};{1};{2};{3};{4};{5};",
                                tekSaat.ToString("yyyyMMdd"), tekSaat.ToString("HH:mm:ss"), "BUL01",
                                Global.rabMesec.ToString("yyyyMM"), (string)param[3], (int)param[4]
                            );
                            // The ten personal-data columns of the Actual layout are left empty
                            // here.
                            swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};",
                                kadri[i].kadSlNo, kadri[i].EGN,
                                "", "", "", "", "", "", "", "", "", ""
                            );
                            swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};{8};{9};{10};{11};",
                                kad.LS[poleLCC.kod, poleLCC.karton].stoinosti[0],
                                "",
                                kad.LS[poleKategoriq.kod, poleKategoriq.karton].stoinosti[0],
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                "",
                                ""
                            );
                            // The January amount is in the selected field and each later month in
                            // the next field code. With code 50, month 3 reads code 52.
                            LS_pole poleOsnZap = kad.LS[poleZap.kod + tekMesFrz.Month - 1, poleZap.karton];
                            decimal osnZaplata;
                            // A value that does not parse as a decimal in the current culture
                            // triggers a warning, and the month is computed with 0.
                            if (!decimal.TryParse(poleOsnZap.stoinosti[0], out osnZaplata))
                            {
                                MessageBox.Show("Невалидна стойност за сума на основната заплата в поле '" + poleOsnZap.ime + "' от ЛК!"
                                , "FrmSolbetixTracciato::Spravka", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                osnZaplata = 0;
                            }
                            // Seniority is advanced by the month's working days and written back
                            // to kad. Each later month in the loop therefore starts from the
                            // updated values, and the class percentage can rise within the range.
                            int rabDni = FrmKalendar.GetRabDniMesec(tekMesFrz);
                            int staDni = kad.trStajDni;
                            int staMes = kad.trStajMes;
                            int staGod = kad.trStajGod;
                            KadarCollection.AddStaj(tekMesFrz, rabDni, ref staDni, ref staMes, ref staGod);
                            kad.trStajDni = staDni;
                            kad.trStajMes = staMes;
                            kad.trStajGod = staGod;
                            // Without a Tip03 entry no seniority bonus is added. The percentage is
                            // looked up for the working month, not the month being written.
                            Tip03 tStaj = (Tip03)schet.pera[TIP_PERO.t03_CLAS_TYPE];
                            decimal PercStaj;
                            if (tStaj != null)
                                PercStaj = KlasStaj.ProcentZaKlas(kad.trStajGod, tStaj.kategoriq, Global.rabMesec);
                            else
                                PercStaj = 0;

                            // Salary plus seniority bonus, then a daily rate scaled by the monthly
                            // leave share. With 1000 and 5 %, the salary is 1050.00. With 21
                            // working days the daily rate is 50.00. With 20 days a year (20/12),
                            // the second figure is 83.33.
                            decimal zapStahProc = osnZaplata + Math.Round(osnZaplata * PercStaj / 100, 2, MidpointRounding.AwayFromZero);
                            decimal dneven1 = Math.Round(zapStahProc / rabDni, 2, MidpointRounding.AwayFromZero);
                            decimal dneven2 = Math.Round(polPoPoln * dneven1, 2, MidpointRounding.AwayFromZero);

                            swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};{8};",
                                zapStahProc,
                                "", "", "", "", dneven2, "", "", ""
                            );
                            List<decimal> procPostoqnni = new List<decimal>();
                            PeroCollection perPos = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);
                            foreach (Tip97 poz in perPos)
                            {
                                if (poz.variant == VidOsD.FRZ || poz.variant == VidOsD.FRZ_Soc)
                                    procPostoqnni.Add(poz.procent);
                            }
                            // The first contribution sum applies the percentages to OsD of the
                            // salary. The second applies them directly to the scaled daily rate,
                            // without OsD.
                            decimal osD1 = schet.OsD(zapStahProc);
                            decimal sumOsD1 = 0;
                            decimal sumOsD2 = 0;
                            for (int p = 0; p < procPostoqnni.Count; p++)
                            {
                                sumOsD1 += decimal.Round(osD1 * procPostoqnni[p] / 100, 2, MidpointRounding.AwayFromZero);
                                sumOsD2 += decimal.Round(dneven2 * procPostoqnni[p] / 100, 2, MidpointRounding.AwayFromZero);
                            }
                            swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};",
                                 sumOsD1, "", "", "", "", sumOsD2, "", ""
                            );
                            // Sixteen empty columns complete the row layout.
                            swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};",
                                "", "", "", "", "", "", "", ""
                            );
                            swFile.Write("{0};{1};{2};{3};{4};{5};{6};{7};",
                                "", "", "", "", "", "", "", ""
                            );
                            swFile.WriteLine();
                        }
                        finally
                        {
                            if (swFile != null) swFile.Dispose();
                        }
                        // Added only after the file has been written and closed, so the caller
                        // copies finished files.
                        failove.Add(imeF);
                    }
                }
                #endregion
            }
            return failove.ToArray();
        }

        /// <summary>
        /// Stores the seven selections for this form under its own settings section, using the same
        /// key names as the fields.
        /// </summary>
        private class NastroikiTracciato : Nastroiki
        {
            public string sumatorBonus;
            public string poleImeLat;
            public string poleObrazovanie;
            public string poleLCC;
            public string poleKategoriq;
            public string poleMestorabota;
            public string poleZap;
            internal NastroikiTracciato() { }

            protected override void ZarediNastroiki()
            {
                // When no configuration is present, the fields keep whatever values they had. A
                // missing key loads as an empty string, which selects nothing on Load.
                if (config != null)
                {
                    if (config.Stoinosti["sumatorBonus"] != null)
                        sumatorBonus = config.Stoinosti["sumatorBonus"].Value;
                    else
                        sumatorBonus = "";
                    if (config.Stoinosti["poleImeLat"] != null)
                        poleImeLat = config.Stoinosti["poleImeLat"].Value;
                    else
                        poleImeLat = "";
                    if (config.Stoinosti["poleObrazovanie"] != null)
                        poleObrazovanie = config.Stoinosti["poleObrazovanie"].Value;
                    else
                        poleObrazovanie = "";
                    if (config.Stoinosti["poleLCC"] != null)
                        poleLCC = config.Stoinosti["poleLCC"].Value;
                    else
                        poleLCC = "";
                    if (config.Stoinosti["poleKategoriq"] != null)
                        poleKategoriq = config.Stoinosti["poleKategoriq"].Value;
                    else
                        poleKategoriq = "";
                    if (config.Stoinosti["poleMestorabota"] != null)
                        poleMestorabota = config.Stoinosti["poleMestorabota"].Value;
                    else
                        poleMestorabota = "";
                    if (config.Stoinosti["poleZap"] != null)
                        poleZap = config.Stoinosti["poleZap"].Value;
                    else
                        poleZap = "";
                }
            }

            /// <summary>
            /// Each key is added on first save and updated afterwards, so every setting ends up
            /// present in the section.
            /// </summary>
            protected override void ZapazvaneNastroiki()
            {
                if (config.Stoinosti["sumatorBonus"] == null)
                    config.Stoinosti.Add("sumatorBonus", sumatorBonus);
                else
                    config.Stoinosti["sumatorBonus"].Value = sumatorBonus;
                if (config.Stoinosti["poleImeLat"] == null)
                    config.Stoinosti.Add("poleImeLat", poleImeLat);
                else
                    config.Stoinosti["poleImeLat"].Value = poleImeLat;
                if (config.Stoinosti["poleObrazovanie"] == null)
                    config.Stoinosti.Add("poleObrazovanie", poleObrazovanie);
                else
                    config.Stoinosti["poleObrazovanie"].Value = poleObrazovanie;
                if (config.Stoinosti["poleLCC"] == null)
                    config.Stoinosti.Add("poleLCC", poleLCC);
                else
                    config.Stoinosti["poleLCC"].Value = poleLCC;
                if (config.Stoinosti["poleKategoriq"] == null)
                    config.Stoinosti.Add("poleKategoriq", poleKategoriq);
                else
                    config.Stoinosti["poleKategoriq"].Value = poleKategoriq;
                if (config.Stoinosti["poleMestorabota"] == null)
                    config.Stoinosti.Add("poleMestorabota", poleMestorabota);
                else
                    config.Stoinosti["poleMestorabota"].Value = poleMestorabota;
                if (config.Stoinosti["poleZap"] == null)
                    config.Stoinosti.Add("poleZap", poleZap);
                else
                    config.Stoinosti["poleZap"].Value = poleZap;
            }

            /// <summary>
            /// All keys above are kept under the "Tracciato" section name.
            /// </summary>
            protected override void SetSectionName()
            {
                sectionName = "Tracciato";
            }
        }
    }
}
