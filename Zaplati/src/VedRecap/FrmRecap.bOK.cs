/*
 * Confirms the recapitulation form by checking the spacing value, passing the chosen options to
 * nstr, and then building one report per selected department. Each report is written to a text
 * file in code page 1251. A department's report is either a recap by paragraphs (PoParagrafi run
 * through the progress dialog FrmInfoEkran, with optional payment orders) or one of four plain
 * recaps: month, differential, period or corrections. The month recap is taken from globalRekap
 * after bDobavi_Click, while the differential and corrections recaps are read from globalRekap
 * after ZaMeseca runs in the dialog. Each department's plain recap is added into obsta, which
 * feeds the optional combined print. Document windows for the written files are opened at the end.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

using Platejni;
using Zaplati.Pechat;
using Microsoft.Office.Interop.Excel;


namespace Zaplati.VedRecap
{
	public partial class FrmRecap : System.Windows.Forms.Form
	{
        /// <summary>
        /// Every validation failure returns at once, usually after setting DialogResult to None so
        /// the form stays open for another try. Files already written for earlier departments in
        /// the loop stay on disk.
        /// </summary>
        void bOK_Click(object sender, EventArgs e)
        {
            // The per-run lists, the combined totals and overpaid sums are emptied because the form
            // can be confirmed again after a validation error without being reopened.
            lstPodeleniq.Clear();
            dicPodParag.Clear();
            dicPodRekapt.Clear();
            nadvzeti.Clear();
            obsta = null;

            // Razredka must parse as an integer from 0 to 6 inclusive, so "7", "-1" and "abc" are
            // all rejected here. The value is later passed to every printing call and to the
            // progress dialogs.
            int Razredka = 0;
            if (!int.TryParse(eRazredka.Text, out Razredka) || Razredka < 0 || Razredka > 6)
            {
                MessageBox.Show(this, "Невалидна стойност за разредка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                eRazredka.Focus();
                DialogResult = DialogResult.None;

                return;
            }

            // All option states are copied into nstr before Zapazvane is called, so that call sees
            // the settings of this run.
            nstr.bKatPersonal = ckbKatPers.Checked;
            nstr.bKorekcii = ckbKor.Checked;
            nstr.bNulevi = ckbNuleviRedove.Checked;
            nstr.bOsigDohodi = ckbOsd.Checked;
            nstr.bOsigNSS19 = ckbNCC19.Checked;
            nstr.bParag = ckbParag.Checked;
            nstr.bParAvans = ckbParAvans.Checked;
            nstr.bParAvSlMesec = ckbSledvastMes.Checked;
            nstr.bRezervaPO = ckbRezervaPO.Checked;
            nstr.iRazredka = Razredka;
            nstr.Zapazvane();

            // The birth-year filter stays bezuslovno unless one of the two birth radio buttons is
            // checked. The same fR goes to every Rekapt and progress dialog below.
            FilterRodeni fR = FilterRodeni.bezuslovno;
            if (rbPredi60.Checked)
                fR = FilterRodeni.predi60;
            else if (rbSled59.Checked)
                fR = FilterRodeni.sled59;

            // otM is the working month. It bounds the position check, names the month in the
            // titles and is passed to the single-month runs.
            DateTime otM = Global.rabMesec;

            // The listed departments are used only when the option is ticked and at least one code
            // is listed; otherwise the single code in eZveno is used.
            string[] Podelenija = ePodeleniq.Text.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            // RemoveEmptyEntries drops empty pieces, so "01;;02;" yields the two codes "01" and
            // "02". If the option is unticked, or the text holds no code, eZveno's code is the
            // only department.
            if (ckbPoPodeleniq.Checked && Podelenija.Length > 0)
                lstPodeleniq.AddRange(Podelenija);
            else
                lstPodeleniq.Add(eZveno.Text);


            // sRecapName keeps the name written for the last department. After the loop, its
            // leading "P" tells whether paragraph or plain files were produced.
            string sRecapName = "";

            // One pass per department. Each pass writes its own file unless the same name is
            // reused, which happens when there is only one department.
            for (int i = 0; i < lstPodeleniq.Count; i++)
            {
                // eZveno shows the department being processed, and the position check below reads
                // the code from it. After the loop it still holds the last department.
                eZveno.Text = lstPodeleniq[i];

                // vsTotalDL is filled through the out parameter of the printing calls and then
                // handed to DlLicaText. In the paragraph loop each call overwrites it, so the
                // value from the last call is the one printed.
                int vsTotalDL = 0;

                // With rbPodOtdelni checked, the overpaid list is emptied for every department.
                // Otherwise it is not cleared between departments.
                if (rbPodOtdelni.Checked)
                    nadvzeti.Clear();


                // The check spans the whole working month from day 1 to its last day, for example
                // 1 to 29 February 2024. Only the month, differential and corrections radio
                // buttons lead to the abort. This holds even when paragraph mode is ticked, while
                // a period selection is never stopped here.
                if (KadarCollection.KadriBezDlyjnost(new DateTime(otM.Year, otM.Month, 1), new DateTime(otM.Year, otM.Month, DateTime.DaysInMonth(otM.Year, otM.Month)), eZveno.Text))
                {
                    if (rbMesec.Checked || rbDif.Checked || rbKor.Checked )
                    {
                        MessageBox.Show("Има служител без въведена длъжност.\nРекапитулацията не може да бъде направена", "Рекапитулация - " + lstPodeleniq[i], MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return;
                    }
                }

                // Paragraph mode takes precedence over the radio buttons and writes a "P" prefixed
                // file.
                if (ckbParag.Checked)
                {
                    // The department code is added to the file name only when several departments
                    // are processed, for example "PRecapT_05.ref". A single department uses
                    // "PRecapT.ref".
                    if (lstPodeleniq.Count > 1)
                        sRecapName = String.Format("PRecapT_{0}.ref", lstPodeleniq[i]);
                    else
                        sRecapName = "PRecapT.ref";

                    // An empty staff list for the department in the working month is reported as a
                    // department that does not exist.
                    KadriPoRedCollection kC = new KadriPoRedCollection(lstPodeleniq[i], otM, true, 0);
                    if (kC.Count == 0)
                    {
                        MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        eZveno.Focus();
                        DialogResult = DialogResult.None;

                        return;
                    }

                    // ParFlag packs the options as bits: 1 for corrections, 2 for advance and 4
                    // for next month. For example, corrections with advance gives 3.
                    int ParFlag = 0;

                    if (ckbKor.Checked)
                        ParFlag |= 1;
                    if (ckbParAvans.Checked)
                        ParFlag |= 2;
                    if (ckbSledvastMes.Checked)
                        ParFlag |= 4;


                    // Both bounds start at the working month, so a run outside period mode has otd
                    // == dod, which the title and the corrections label rely on.
                    dod = otd = otM;

                    // The shared paragraph list is emptied before the dialog so it holds only this
                    // department's paragraphs.
                    obstiParag.Clear();

                    if (rbPeriod.Checked)
                    {
                        // Each bound accepts month and year separated by '-' or '.', such as
                        // "03.2023" or "3-23". It is parsed with the current culture. The range
                        // passes only if it is in order and neither bound is later than
                        // Global.tekMesec.
                        if (!(DateTime.TryParseExact(eOtMes.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" }, null, System.Globalization.DateTimeStyles.None, out otd)
                            && DateTime.TryParseExact(eDoMes.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" }, null, System.Globalization.DateTimeStyles.None, out dod)
                            && otd <= dod
                            && otd <= Global.tekMesec && dod <= Global.tekMesec))
                        {
                            MessageBox.Show(this, "Невалиден период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            DialogResult = DialogResult.None;
                            eOtMes.Focus();

                            return;
                        }

                        FrmInfoEkran fIE = null;

                        // The progress dialog runs PoParagrafi with the department's staff, flags,
                        // filter, month range and names. The three captions label the month,
                        // paragraph and employee counters. If prekasvane is set after the dialog,
                        // nothing is written for this department.
                        fIE = new FrmInfoEkran(Text, new SpravkaMetod(PoParagrafi), 
                            new object[] { kC, ParFlag, fR, otd, dod, Razredka, lstParImena, lstPodeleniq[i], peraRecap }, 
                            new String[] { "Месец:", "Параграф:", "Служител:" });
                        fIE.ShowDialog(this);

                        if (fIE.prekasvane)
                        {
                            DialogResult = DialogResult.None;

                            return;
                        }
                    }
                    else
                    {
                        FrmInfoEkran fIE = null;

                        // Outside period mode both range bounds passed to PoParagrafi are the
                        // working month.
                        fIE = new FrmInfoEkran(Text, new SpravkaMetod(PoParagrafi), 
                            new object[] { kC, ParFlag, fR, otM, otM, Razredka, lstParImena, lstPodeleniq[i], peraRecap }, 
                            new String[] { "Месец:", "Параграф:", "Служител:" });
                        fIE.ShowDialog(this);

                        if (fIE.prekasvane)
                        {
                            DialogResult = DialogResult.None;

                            return;
                        }
                    }

                    // obstiParag is filled by PoParagrafi during the dialog; a copy is stored per
                    // department, as the list is cleared again for the next department.
                    dicPodParag.Add(lstPodeleniq[i], new List<Paragraf>(obstiParag));

                    // The title depends on the advance options. Without advance it names one month
                    // or the otd-dod range. With advance only, it names the advance month or
                    // range. With advance for next month and otM March 2024, it reads "през м."
                    // March "за аванс за м." April.
                    string Recap = "Рекапитуалция по параграфи";

                    if (!ckbParAvans.Checked)
                        Recap += otd == dod ? " за м. " + otM.ToString("MMM, yyyyг.") : " за периода: " + otd.ToString("MMM, yyyyг.") + " - " + dod.ToString("MMM, yyyyг.");
                    else if (!ckbSledvastMes.Checked)
                        Recap += " за аванс" + (rbPeriod.Checked ? " за периода: " + otd.ToString("MMM, yyyyг.") + " - " + dod.ToString("MMM, yyyyг.") : " за м. " + otM.ToString("MMM, yyyyг."));
                    else
                        Recap += " през м. " + otM.ToString("MMM, yyyyг.") + " за аванс за м. " + otM.AddMonths(1).ToString("MMM, yyyyг.");


                    // The department's display name is looked up for the working month and printed
                    // under the header.
                    String Name = ZPClasses.Podelenie.ImePodelenie(lstPodeleniq[i], otM, true);


                    // The file is overwritten (append is false) in code page 1251, the same
                    // encoding the document viewers use to read it back.
                    using (StreamWriter sw = new StreamWriter(sRecapName, false, Encoding.GetEncoding(1251)))
                    {
                        sw.WriteLine(Recap);
                        // An underline of '=' characters as long as the title.
                        for (int r = 0; r < Recap.Length; r++)
                            sw.Write("=");
                        sw.WriteLine();
                        // "With corrections" is printed only when ckbKor is ticked and the range
                        // is a single month. A multi-month period is always labelled without
                        // corrections.
                        sw.WriteLine(((ckbKor.Checked && otd == dod) ? "(С корекции от мин. месеци" : "(Без корекции от мин.месеци") + (rbVsichki.Checked ? ")" : (rbPredi60.Checked ? "; Родени преди 1960г.)" : "; Родени след 1959г.)")));
                        sw.WriteLine("\r\n" + Name);


                        // Each paragraph prints its own block. The fourth argument is true only
                        // for the first paragraph.
                        for (int r = 0; r < obstiParag.Count; r++)
                            sw.Write(obstiParag[r].Izvejdane(ckbParAvans.Checked, ckbOsd.Checked, ckbNuleviRedove.Checked, (r == 0), Razredka, out vsTotalDL));

                        sw.Write(DanniRab.DlLicaText(vsTotalDL));
                    }


                    // Payment orders are built from the paragraph totals of this department and
                    // shown in a separate report window.
                    if (ckbPlatejni.Checked)
                    {
                        // Payer, bank and beneficiary details come from the saved payment settings
                        // in npl. The IBAN, BIC, amount and reason come from each paragraph.
                        FrmZaPlatejno.NastroikiPlatejno npl = new FrmZaPlatejno.NastroikiPlatejno();

                        Bulstat bul = new Bulstat(Global.rabMesec);

                        DanniRab predpriqtie = new DanniRab();
                        predpriqtie.LoadFromDB();

                        List<Platejno> lPl = new List<Platejno>();
                        for (int r = 0; r < obstiParag.Count; r++)
                        {
                            // Only paragraphs with a zero amount in the relevant part are skipped:
                            // the advance part when ckbParAvans is ticked, the remainder
                            // otherwise. Negative amounts still produce an order.
                            if (ckbParAvans.Checked && obstiParag[r].obstoOsigAvans == 0)
                                continue;
                            else if (!ckbParAvans.Checked && obstiParag[r].obstoOsigOstatak == 0)
                                continue;

                            Platejno pl = new Platejno();

                            pl.bankaIme = npl.sBanka;
                            pl.bankaKlon = npl.sKlon;
                            pl.bankaAdres = npl.sAdres;

                            pl.bulstat = npl.sBulstat;
                            pl.EGN = npl.sEgn;
                            pl.LNCH = npl.sLnch;

                            pl.nareditelIBAN = npl.sIban;
                            pl.nareditelBIC = npl.sBic;

                            // The amount is chosen by the same advance test as the filter above,
                            // so no order has a zero sum.
                            pl.suma = ckbParAvans.Checked ? obstiParag[r].obstoOsigAvans : obstiParag[r].obstoOsigOstatak;
                            pl.poluchatelBIC = obstiParag[r].bic;
                            pl.poluchatelIBAN = obstiParag[r].iban;
                            pl.poluchatel = npl.sNapTd;
                            pl.poluchatelBanka = npl.sNapBanka;
                            pl.osnovanie = obstiParag[r].osnovanieBezkasovo;

                            pl.vidPlastane = obstiParag[r].ime;

                            // The document date is today, and the submission date is today plus
                            // iPlusDni days, for example 2 days later.
                            pl.dataDokument = DateTime.Today;
                            pl.dataPredstavqne = DateTime.Today.AddDays(npl.iPlusDni);

                            // The order period always covers the whole working month, such as 1 to
                            // 30 April, even when a period range was chosen.
                            pl.periodOt = Global.rabMesec;
                            pl.periodDo = new DateTime(Global.rabMesec.Year, Global.rabMesec.Month, DateTime.DaysInMonth(Global.rabMesec.Year, Global.rabMesec.Month));

                            pl.zadaljenoLice = npl.sZadaljenoLice;
                            pl.nareditel = npl.sNareditel;
                            pl.platejnaSistema = "БИСЕРА";

                            lPl.Add(pl);
                        }

                        // The last argument allows printing and export only when the payment
                        // orders module bit is set in the registration.
                        FrmPlatejnoReport frep = new FrmPlatejnoReport(lPl, "Платежни по параграфи", ((Global.registraciq.zapModuli & ZaplatiModuli.Платежни_от_параграфи) != 0));
                        // The report is non-modal and an MDI child of the form's owner, so one
                        // report window stays open for each department.
                        frep.MdiParent = base.Owner;
                        frep.Show();
                    }
                }
                else
                {
                    // Plain recaps use "RecapT" names, with the department code added only when
                    // several departments are processed.
                    if (lstPodeleniq.Count > 1)
                        sRecapName = String.Format("RecapT_{0}.ref", lstPodeleniq[i]);
                    else
                        sRecapName = "RecapT.ref";

                    if (rbMesec.Checked)
                    {
                        // globalRekap is read right after this call and stored as this
                        // department's month recap.
                        bDobavi_Click(sender, e);

                        // Dictionary.Add throws when a key repeats, so a department code listed
                        // twice, such as "01;01", fails here.
                        dicPodRekapt.Add(lstPodeleniq[i], globalRekap);
                        using (StreamWriter sw = new StreamWriter(sRecapName, false, Encoding.GetEncoding(1251)))
                        {
                            String Recap = "Рекапитуалция за м. " + otM.ToString("MMM, yyyyг.");
                            // NadvSumi holds the title, an '=' underline as long as the title, and
                            // the option line. It heads both the overpaid page and the recap that
                            // follows it.
                            String NadvSumi = "Рекапитуалция за м. " + otM.ToString("MMM, yyyyг.") + "\r\n";
                            for (int r = 0; r < Recap.Length; r++)
                                NadvSumi += "=";
                            NadvSumi += "\r\n";

                            NadvSumi += (ckbKor.Checked ? "(С корекции от мин. месеци" : "(Без корекции от мин.месеци") + (rbVsichki.Checked ? ")" : (rbPredi60.Checked ? "; Родени преди 1960г.)" : "; Родени след 1959г.)"));


                            String sPodelenie = ZPClasses.Podelenie.ImePodelenie(lstPodeleniq[i], otM, true);


                            // The overpaid page is written only when entries exist and the
                            // differential-by-items option is off.
                            if (nadvzeti.Count > 0 && !ckbIzvPoPera.Checked)
                            {
                                sw.WriteLine(NadvSumi);
                                sw.WriteLine();
                                sw.WriteLine(sPodelenie);
                                sw.WriteLine("\r\n");


                                String NadvT = "Надвзети суми:";
                                sw.WriteLine(NadvT);
                                for (int j = 0; j < NadvT.Length; j++)
                                    sw.Write("=");
                                sw.WriteLine("\r\n");


                                // Column headers are centred in widths of 4, 14, 40 and 15. The
                                // '_' underline below them matches the header's full length.
                                NadvT = ObstiFunkcii.CenterText("№", 4) + " " + ObstiFunkcii.CenterText("Сл. номер", 14) + " " + ObstiFunkcii.CenterText("Име", 40) + " " + ObstiFunkcii.CenterText("Сума", 15);
                                sw.WriteLine(NadvT);

                                for (int j = 0; j < NadvT.Length; j++)
                                    sw.Write("_");
                                sw.WriteLine("\r\n");



                                nadvzeti.Sort(NadvzetiSumi.NadvzetiSumiCompare);

                                decimal dTotal = 0;
                                for (int j = 0; j < nadvzeti.Count; j++)
                                {
                                    // Each row has a right-aligned number, a 14-wide employee
                                    // number, a 40-wide name and a 12-wide amount with two
                                    // decimals. For example, 125.5 prints as "      125.50 лв.".
                                    sw.WriteLine("{0,3}. {1,-14} {2,-40} {3,12:F2} лв.", j + 1, nadvzeti[j].slNo, nadvzeti[j].ime, nadvzeti[j].suma);
                                    dTotal += nadvzeti[j].suma;
                                }

                                for (int j = 0; j < NadvT.Length; j++)
                                    sw.Write("_");
                                // The total is the plain sum of all listed amounts, aligned under
                                // the amount column.
                                sw.WriteLine("\r\n{0,-19} {1,-40} {2,12:F2} лв.", "     Общо:", "", dTotal);

                                // A form feed puts the recap that follows on a new printed page.
                                sw.WriteLine("\x0c");
                            }


                            sw.WriteLine(NadvSumi);
                            if (ckbPoPera.Checked) sw.WriteLine("(За избрани пера" + (ckbIzvPoPera.Checked ? "; Диференциална спрямо избрани пера)" : ")"));

                            sw.WriteLine();
                            sw.WriteLine(sPodelenie);

                            // With differential by items, the stored base recap for the department
                            // and month is loaded. A recID below 1 means none exists.
                            if (ckbIzvPoPera.Checked)
                            {
                                Rekapt globRPera = new Rekapt(lstPodeleniq[i], otM, ckbKor.Checked, fR, 0, true);

                                if (globRPera.recID < 1)
                                {
                                    MessageBox.Show(this, "Няма съответна основна рекапитулация!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                    DialogResult = DialogResult.None;

                                    return;
                                }

                                // The department's entry is replaced by base minus the computed
                                // recap, so both obsta and the file below use the difference.
                                dicPodRekapt[lstPodeleniq[i]] = globRPera - globalRekap;
                            }
                            // The first department's recap starts obsta, and each later
                            // department's is added to it.
                            if (obsta == null)
                                obsta = new Rekapt(dicPodRekapt[lstPodeleniq[i]]);
                            else
                                obsta += dicPodRekapt[lstPodeleniq[i]];
                            sw.Write(dicPodRekapt[lstPodeleniq[i]].RekaptString(ckbKatPers.Checked, ckbOsd.Checked, ckbNuleviRedove.Checked, ckbNCC19.Checked, ckbRezervaPO.Checked, Razredka, out vsTotalDL));
                            sw.Write(DanniRab.DlLicaText(vsTotalDL));
                        }
                    }
                    else if (rbDif.Checked)
                    {
                        // The differential mode compares the stored recap for the month with one
                        // computed now. A recID below 1 means nothing was stored.
                        Rekapt RekT = new Rekapt(lstPodeleniq[i], otM, ckbKor.Checked, fR, 0, true);

                        if (RekT.recID < 1)
                        {
                            MessageBox.Show(this, "Няма съответна основна рекапитулация!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            DialogResult = DialogResult.None;

                            return;
                        }

                        KadriPoRedCollection kC = new KadriPoRedCollection(lstPodeleniq[i], otM, true, 0);
                        if (kC.Count == 0)
                        {
                            MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            eZveno.Focus();
                            DialogResult = DialogResult.None;

                            return;
                        }

                        // fDif packs the options as bits: 1 for corrections, 2 for personnel
                        // categories, 4 for zero rows and 8 for insured income. For example,
                        // corrections with zero rows gives 5.
                        int fDif = 0;

                        if (ckbKor.Checked)
                            fDif |= 1;
                        if (ckbKatPers.Checked)
                            fDif |= 2;
                        if (ckbNuleviRedove.Checked)
                            fDif |= 4;
                        if (ckbOsd.Checked)
                            fDif |= 8;

                        // globalRekap is set to a new Rekapt before the dialog and read again
                        // after it to form the difference.
                        globalRekap = new Rekapt(lstPodeleniq[i], Global.rabMesec, ckbKor.Checked, fR, 0, false);

                        {
                            FrmInfoEkran fIE = null;

                            fIE = new FrmInfoEkran(Text, new SpravkaMetod(ZaMeseca), new object[] { kC, fDif, fR, otM, Razredka, lstPodeleniq[i], null });
                            fIE.ShowDialog(this);

                            if (fIE.prekasvane)
                            {
                                DialogResult = DialogResult.None;

                                return;
                            }
                        }

                        // The difference is the computed recap minus the stored one, added into
                        // obsta like the other modes.
                        Rekapt globDif = globalRekap - RekT;
                        if (obsta == null)
                            obsta = globDif;
                        else
                            obsta += globDif;

                        String Name = ZPClasses.Podelenie.ImePodelenie(lstPodeleniq[i], otM, true);

                        using (StreamWriter sw = new StreamWriter(sRecapName, false, Encoding.GetEncoding(1251)))
                        {
                            String Recap = "Диференциална рекапитуалция за м. " + otM.ToString("MMM, yyyyг.");
                            sw.WriteLine(Recap);
                            for (int r = 0; r < Recap.Length; r++)
                                sw.Write("=");
                            sw.WriteLine();
                            sw.WriteLine((ckbKor.Checked ? "(С корекции от мин. месеци" : "(Без корекции от мин.месеци") + (rbVsichki.Checked ? ")" : (rbPredi60.Checked ? "; Родени преди 1960г.)" : "; Родени след 1959г.)")));
                            sw.WriteLine("\r\n" + Name);


                            // Before printing, the SOC_ZKPO row with key (21, 0) in each category
                            // gets the percentage as its value instead of a difference, since
                            // subtracting two equal percentages would print zero. The percentage
                            // is kept in hundredths, so e.g. 0.4 becomes 40.
                            foreach (int kgp in globDif.kategorii)
                            {
                                RekaptDanni rD = globDif[RekElementi.SOC_ZKPO, kgp, new RekaptDanniKliuch(21, 0)];
                                if (rD != null)
                                    rD.stoinost = (int)Math.Round(new PromBazi(globDif.rabMesec).procentZKPO * 100);
                            }


                            sw.Write(globDif.RekaptString(ckbKatPers.Checked, ckbOsd.Checked, ckbNuleviRedove.Checked, ckbNCC19.Checked, ckbRezervaPO.Checked, Razredka, out vsTotalDL));
                            sw.Write(DanniRab.DlLicaText(vsTotalDL));
                        }
                    }
                    else if (rbPeriod.Checked)
                    {
                        // The period uses the same formats and limits as in paragraph mode.
                        if (!(DateTime.TryParseExact(eOtMes.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" }, null, System.Globalization.DateTimeStyles.None, out otd)
                            && DateTime.TryParseExact(eDoMes.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" }, null, System.Globalization.DateTimeStyles.None, out dod)
                            && otd <= dod
                            && otd <= Global.tekMesec && dod <= Global.tekMesec))
                        {
                            MessageBox.Show(this, "Невалиден период!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            DialogResult = DialogResult.None;
                            eOtMes.Focus();

                            return;
                        }

                        // The first month's stored recap is the starting value. Each later month
                        // is added to it, and a missing month aborts with that month's name. For
                        // example, 01.2024-03.2024 loads January and then adds February and March.
                        Rekapt perRekapt = new Rekapt(lstPodeleniq[i], otd, ckbKor.Checked, fR, 0, true);

                        if (perRekapt.recID < 1)
                        {
                            MessageBox.Show(this, "Няма съответна основна рекапитулация за месец " + otd.ToString("MMM, yyyyг.") + "!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            DialogResult = DialogResult.None;

                            return;
                        }


                        // The loop starts one month after otd because otd is already loaded. When
                        // both bounds are equal, it adds nothing.
                        for (DateTime tmD = otd.AddMonths(1); tmD <= dod; tmD = tmD.AddMonths(1))
                        {
                            Rekapt r = new Rekapt(lstPodeleniq[i], tmD, ckbKor.Checked, fR, 0, true);

                            if (r.recID < 1)
                            {
                                MessageBox.Show(this, "Няма съответна основна рекапитулация за месец " + tmD.ToString("MMM, yyyyг.") + "!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                DialogResult = DialogResult.None;

                                return;
                            }

                            perRekapt += r;
                        }

                        if (obsta == null)
                            obsta = new Rekapt(perRekapt);
                        else
                            obsta += perRekapt;


                        // The department name is looked up for the working month, not for the
                        // period's months.
                        String Name = ZPClasses.Podelenie.ImePodelenie(lstPodeleniq[i], otM, true);

                        using (StreamWriter sw = new StreamWriter(sRecapName, false, Encoding.GetEncoding(1251)))
                        {
                            String Recap = "Рекапитуалция за период: " + otd.ToString("MMM, yyyyг.") + " - " + dod.ToString("MMM, yyyyг.");
                            sw.WriteLine(Recap);
                            for (int r = 0; r < Recap.Length; r++)
                                sw.Write("=");
                            sw.WriteLine();
                            sw.WriteLine((ckbKor.Checked ? "(С корекции от мин. месеци" : "(Без корекции от мин.месеци") + (rbVsichki.Checked ? ")" : (rbPredi60.Checked ? "; Родени преди 1960г.)" : "; Родени след 1959г.)")));
                            sw.WriteLine("\r\n" + Name);

                            sw.Write(perRekapt.RekaptString(ckbKatPers.Checked, ckbOsd.Checked, ckbNuleviRedove.Checked, ckbNCC19.Checked, ckbRezervaPO.Checked, Razredka, out vsTotalDL));
                            sw.Write(DanniRab.DlLicaText(vsTotalDL));
                        }
                    }
                    else if(rbKor.Checked)
                    {
                        // An empty field means no specific source month, so korMesec becomes
                        // NullDate and the title leaves out "от месец". Otherwise the month must
                        // parse and be earlier than otM: with otM May 2024, "04.2024" passes and
                        // "05.2024" is rejected.
                        if (eZaMes.Text == "")
                            korMesec = Konstanti.NullDate;
                        else
                            if (!DateTime.TryParseExact(eZaMes.Text, new string[] { "MM-yy", "MM-yyyy", "MM.yy", "MM.yyyy", "M-y", "M.y", "MM-y", "MM.y", "M-yy", "M.yy", "M-yyyy", "M.yyyy" }, null, System.Globalization.DateTimeStyles.None, out korMesec) || korMesec >= otM)
                        {
                            MessageBox.Show(this, "Невалиден месец!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            DialogResult = DialogResult.None;
                            eZaMes.Focus();

                            return;
                        }

                        KadriPoRedCollection kC = new KadriPoRedCollection(lstPodeleniq[i], otM, true, 0);
                        if (kC.Count == 0)
                        {
                            MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            eZveno.Focus();
                            DialogResult = DialogResult.None;

                            return;
                        }

                        // The first pass leaves out bit 1 (corrections), and the second sets it
                        // and also passes korMesec. The corrections are the second result minus
                        // the first.
                        int fDif = 0;

                        if (ckbKatPers.Checked)
                            fDif |= 2;
                        if (ckbNuleviRedove.Checked)
                            fDif |= 4;
                        if (ckbOsd.Checked)
                            fDif |= 8;

                        globalRekap = new Rekapt(lstPodeleniq[i], Global.rabMesec, ckbKor.Checked, fR, 0, false);


                        {
                            FrmInfoEkran fIE = null;
                            fIE = new FrmInfoEkran(Text + " - без корекции", new SpravkaMetod(ZaMeseca), new object[] { kC, fDif, fR, otM, Razredka, lstPodeleniq[i], null });
                            fIE.ShowDialog(this);
                            if (fIE.prekasvane)
                            {
                                DialogResult = DialogResult.None;
                                return;
                            }
                        }
                        // globKor1 is built from the first pass's globalRekap before globalRekap
                        // is replaced by a new object for the second pass.
                        Rekapt globKor1 = new Rekapt(globalRekap);


                        // fDif restarts at 1 so the corrections bit is always set, whatever ckbKor
                        // is.
                        fDif = 1;
                        if (ckbKatPers.Checked)
                            fDif |= 2;
                        if (ckbNuleviRedove.Checked)
                            fDif |= 4;
                        if (ckbOsd.Checked)
                            fDif |= 8;

                        globalRekap = new Rekapt(lstPodeleniq[i], Global.rabMesec, ckbKor.Checked, fR, 0, false);


                        {
                            FrmInfoEkran fIE = null;
                            fIE = new FrmInfoEkran(Text + " - с корекции", new SpravkaMetod(ZaMeseca), new object[] { kC, fDif, fR, otM, Razredka, lstPodeleniq[i], null, korMesec });
                            fIE.ShowDialog(this);
                            if (fIE.prekasvane)
                            {
                                DialogResult = DialogResult.None;
                                return;
                            }
                        }

                        // globKor2 holds only what the corrections change, and it is added into
                        // obsta.
                        Rekapt globKor2 = globalRekap - globKor1;
                        if (obsta == null)
                            obsta = globKor2;
                        else
                            obsta += globKor2;
                        
                        String Name = ZPClasses.Podelenie.ImePodelenie(lstPodeleniq[i], otM, true);

                        using (StreamWriter sw = new StreamWriter(sRecapName, false, Encoding.GetEncoding(1251)))
                        {
                            String Recap = "Рекапитуалция за корекции в месец " + otM.ToString("MMM, yyyyг.") + (korMesec == Konstanti.NullDate ? "" : " от месец " + korMesec.ToString("MMM, yyyyг."));
                            sw.WriteLine(Recap);
                            for (int r = 0; r < Recap.Length; r++)
                                sw.Write("=");
                            // The header has no corrections label. A birth-year line is added only
                            // when a birth filter is chosen, and it also ends the underline line.
                            sw.WriteLine(rbVsichki.Checked ? "\r\n" : (rbPredi60.Checked ? "\r\nРодени преди 1960г." : "\r\nРодени след 1959г."));
                            sw.WriteLine("\r\n" + Name);


                            sw.Write(globKor2.RekaptString(ckbKatPers.Checked, ckbOsd.Checked, ckbNuleviRedove.Checked, ckbNCC19.Checked, ckbRezervaPO.Checked, Razredka, out vsTotalDL));
                            sw.Write(DanniRab.DlLicaText(vsTotalDL));
                        }
                    }
                }
            }


            // A combined print of obsta is made only in per-department mode with the combined
            // option.
            if (ckbPoPodeleniq.Checked && rbPodObsta.Checked)
                PechatObsta();


            // A single viewer opens when departments are not split, when output is combined, or
            // when only one department was processed. Otherwise, one viewer opens per department
            // file.
            if (!ckbPoPodeleniq.Checked || rbPodObsta.Checked || lstPodeleniq.Count == 1)
            {
                // On the combined path the last department's file name only tells paragraph from
                // plain recap; the viewer then opens the shared name without a department suffix,
                // which PechatObsta is expected to have written when several departments are
                // combined, and which a single department's file has.
                if (sRecapName.StartsWith("P"))
                    sRecapName = "PRecapT.ref";
                else
                    sRecapName = "RecapT.ref";

                // The viewer reads the file with the same code page 1251 used to write it.
                FrmDocument fDoc = new FrmDocument(sRecapName, Encoding.GetEncoding(1251));
                fDoc.MdiParent = base.Owner;
                fDoc.Text = sRecapName;
                fDoc.Show();
            }
            else
            {
                // The name pattern is taken from the last department's file. ckbParag is read the
                // same way for each department, so all of them produced the same kind of file.
                string fName = "";
                if (sRecapName.StartsWith("P"))
                    fName = "PRecapT_{0}.ref";
                else
                    fName = "RecapT_{0}.ref";

                for (int i = 0; i < lstPodeleniq.Count; i++)
                {
                    FrmDocument fDoc = new FrmDocument(String.Format(fName, lstPodeleniq[i]), Encoding.GetEncoding(1251));
                    fDoc.MdiParent = base.Owner;
                    // Every window gets the same caption, sRecapName, which is the last
                    // department's file name.
                    fDoc.Text = sRecapName;
                    fDoc.Show();
                }
            }
        }
	}
}
