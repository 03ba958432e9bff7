/*
 * Builds and prints payroll recaps for a unit. bDobavi_Click checks the form's options, picks the
 * employees, and runs ZaMeseca through the progress form FrmInfoEkran. It then stores the
 * accumulated globalRekap and the overpaid-sum records, and locks the option controls. ZaMeseca
 * walks each employee's accounting periods and filters them by birth year, unit prefix and
 * selected items. It feeds their sums into a local Rekapt, which it merges into the shared
 * globalRekap under a lock. It also appends overpaid sums to the shared nadvzeti list. PechatObsta
 * writes one of five text layouts in code page 1251, using obsta, dicPodParag, lstPodeleniq and
 * nadvzeti.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.ComponentModel;
using System.Text;

using Zaplati.ZPClasses;
using Zaplati.Pechat;
using Zaplati.ZPGlobal;

namespace Zaplati.VedRecap
{
    public partial class FrmRecap : Form
    {
        /// <summary>
        /// Chooses the layout from the form: the paragraph recap when ckbParag is checked;
        /// otherwise the month, differential, period or corrections recap, by radio button. When
        /// none of those four radio buttons is checked, no file is written.
        /// </summary>
        private void PechatObsta()
        {
            // Starts at 0 so the variable is definitely assigned; every branch refills it through
            // an out parameter before it is printed.
            int   antShirina = 0;
            string podzv;
            // Captured once at entry. It is the month used in headers and for formatting
            // department names in every layout.
            DateTime stMesec = Global.rabMesec;
            // The spacing value is passed unchanged to every body generator below.
            int razredka = Int32.Parse(eRazredka.Text);
            if (ckbParag.Checked)
            {
                // The paragraph layout writes to its own file, PRecapT.ref, not to RecapT.ref,
                // which the other layouts share.
                string fileName = "PRecapT.ref";
                List<Paragraf> lstParag = new List<Paragraf>();

                int s = 0;
                // The first department's paragraph list is taken as the base and every later
                // department's paragraphs are added onto the base entry with the same par_id. A
                // paragraph that appears only in a later department is appended to the list.
                foreach (KeyValuePair<string, List<Paragraf>> kvp in dicPodParag)
                    if (s++ == 0)
                        lstParag.AddRange(kvp.Value);
                    else
                        foreach (Paragraf pg in kvp.Value)
                        {
                            int p;
                            // Linear search by par_id; when nothing matches, p ends equal to
                            // Count. For example, with base ids 10 and 20, a later id 30 leaves p
                            // at 2 and is appended, while a later id 20 stops at p = 1 and is
                            // merged.
                            for (p = 0; p < lstParag.Count; p++)
                                if (pg.par_id == lstParag[p].par_id)
                                    break;
                            if (p < lstParag.Count)
                                lstParag[p] += pg;
                            else
                                lstParag.Add(pg);
                        }

                // The title has three shapes. Without the advance option, otd == dod prints the
                // working month and otherwise the otd–dod period. With the advance option,
                // rbPeriod rather than otd == dod selects the month or period suffix.
                // ckbSledvastMes then picks the advance wording.
                string zaglavie = "Рекапитуалция по параграфи";
                if (!ckbParAvans.Checked)
                    zaglavie += otd == dod
                        ? " за м. " + stMesec.ToString("MMM, yyyyг.")
                        : " за периода: " + otd.ToString("MMM, yyyyг.") + " - " + dod.ToString("MMM, yyyyг.");
                else
                    zaglavie += (!ckbSledvastMes.Checked
                                    ? " за аванс"
                                    : " за аванс следващ месец"
                                    )
                             + (!rbPeriod.Checked                   // mesec ili period
                                    ? " за м. " + stMesec.ToString("MMM, yyyyг.")
                                    : " за периода: " + otd.ToString("MMM, yyyyг.") + " - " + dod.ToString("MMM, yyyyг.")
                                    );

                // One department name per line, each ended by CRLF, formatted for the working
                // month.
                podzv = "";
                for (int p = 0; p < lstPodeleniq.Count; p++)
                    podzv += Podelenie.ImePodelenie(lstPodeleniq[p], stMesec, true) + "\r\n";

                // Code page 1251 writes the Cyrillic text as single bytes. The false argument
                // overwrites any previous file rather than appending.
                using (StreamWriter wr = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                {
                    wr.WriteLine(zaglavie);
                    // The underline has as many '=' as the title has characters, so a 30-character
                    // title gets 30.
                    for (int n = 0; n < zaglavie.Length; n++)
                        wr.Write("=");
                    wr.WriteLine();

                    // The correction note here needs both ckbKor and otd == dod, so a period run
                    // always prints the no-corrections text. rbVsichki closes the bracket with no
                    // birth-year note.
                    wr.WriteLine("(" +
                            (ckbKor.Checked && otd == dod
                              ? "С корекции от мин. месеци"
                              : "Без корекции от мин.месеци")
                            + (rbVsichki.Checked
                               ? ")"
                               : (rbPredi60.Checked
                                  ? "; Родени преди 1960г.)"
                                  : "; Родени след 1959г.)"))
                            + "\r\n\r\n" + podzv);

                    // antShirina is set through out by every paragraph and keeps the last one's
                    // width. Only p == 0 marks the first paragraph, which lets Izvejdane treat the
                    // first block differently.
                    for (int p = 0; p < lstParag.Count; p++)
                        wr.Write(lstParag[p].Izvejdane(
                            ckbParAvans.Checked,
                            ckbOsd.Checked,
                            ckbNuleviRedove.Checked, p == 0,
                            razredka,
                            out antShirina));

                    // antShirina has been filled by the paragraph loop above and is printed once,
                    // after all paragraphs.
                    wr.Write(DanniRab.DlLicaText(antShirina));
                }
            }
            else
            {
                // The month, differential, period and corrections layouts all overwrite the same
                // RecapT.ref.
                string fileName = "RecapT.ref";
                if (rbMesec.Checked)
                {
                    using (StreamWriter wr = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                    {
                        // The overpaid list is printed only when ZaMeseca collected entries and
                        // the per-item differential option is off. It comes before the recap, and
                        // the form feed written at its end puts the recap on a new page.
                        if (nadvzeti.Count > 0 && !ckbIzvPoPera.Checked)
                        {
                            wr.WriteLine("\r\n");
                            string nadveti = "Надвзети суми:";
                            wr.WriteLine(nadveti);
                            for (int n = 0; n < nadveti.Length; n++)
                                wr.Write("=");
                            wr.WriteLine("\r\n");

                            // Column headers for number, service number, name and amount, each
                            // centred in its own width and separated by single spaces.
                            nadveti = ObstiFunkcii.CenterText("№", 4) + " "
                                    + ObstiFunkcii.CenterText("Сл. номер", 14) + " "
                                    + ObstiFunkcii.CenterText("Име", 40) + " "
                                    + ObstiFunkcii.CenterText("Сума", 15);
                            wr.WriteLine(nadveti);
                            for (int n = 0; n < nadveti.Length; n++)
                                wr.Write("_");
                            wr.WriteLine("\r\n");

                            // Sorts nadvzeti in place, so the printed numbers 1..n follow
                            // NadvzetiSumiCompare order, not collection order.
                            nadvzeti.Sort(NadvzetiSumi.NadvzetiSumiCompare);
                            for (int it = 0; it < nadvzeti.Count; it++)
                                wr.WriteLine("{0,3}. {1,-14} {2,-40} {3,12:F2} лв.",
                                    it + 1,
                                    nadvzeti[it].slNo,
                                    nadvzeti[it].ime,
                                    nadvzeti[it].suma
                                    );

                            wr.WriteLine("\r\n\f");
                        }

                        // The monthly title always uses the working month, not otd or dod.
                        string sZaglavie = "Рекапитуалция за м. " + stMesec.ToString("MMM, yyyyг.");
                        wr.WriteLine(sZaglavie);
                        for (int n = 0; n < sZaglavie.Length; n++)
                            wr.Write("=");
                        wr.WriteLine();
                        // Unlike the paragraph layout, this correction note depends only on
                        // ckbKor.
                        wr.WriteLine("(" + (ckbKor.Checked
                              ? "С корекции от мин. месеци"
                              : "Без корекции от мин.месеци")
                            + (rbVsichki.Checked
                               ? ")"
                               : (rbPredi60.Checked
                                  ? "; Родени преди 1960г.)"
                                  : "; Родени след 1959г.)")));
                        // The per-item note is printed only for item-filtered runs, and
                        // ckbIzvPoPera adds the differential suffix.
                        if (ckbPoPera.Checked)
                            wr.WriteLine("(За избрани пера" +
                                         (ckbIzvPoPera.Checked ? "; Диференциална спрямо избрани пера)" : ")")
                                        );
                        wr.WriteLine();

                        podzv = "";
                        for (int p = 0; p < lstPodeleniq.Count; p++)
                            podzv += Podelenie.ImePodelenie(lstPodeleniq[p], stMesec, true) + "\r\n";

                        wr.WriteLine(podzv);

                        // The SOC_ZKPO entry under key (21, 0) holds the rate rather than an
                        // amount, and it is reset here before printing, in hundredths of a
                        // percent. For example, 0.7 becomes 70.
                        for (int i = 0; i < obsta.kategorii.Count; i++)
                        {
                            RekaptDanni zkpo = obsta[RekElementi.SOC_ZKPO, obsta.kategorii[i], new RekaptDanniKliuch(21, 0)];
                            if (zkpo != null)
                                zkpo.stoinost = (int) Math.Round(new PromBazi(obsta.rabMesec).procentZKPO * 100);
                        }

                        // RekaptString returns antShirina through its out parameter, and DlLicaText on
                        // the next line prints it.
                        wr.Write(obsta.RekaptString(ckbKatPers.Checked, ckbOsd.Checked, 
                            ckbNuleviRedove.Checked, ckbNCC19.Checked, ckbRezervaPO.Checked, 
                            razredka, out antShirina));
                        wr.Write(DanniRab.DlLicaText(antShirina));
                    }
                }
                else if (rbDif.Checked)
                {
                    using (StreamWriter wr = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                    {
                        podzv = "";
                        for (int p = 0; p < lstPodeleniq.Count; p++)
                            podzv += Podelenie.ImePodelenie(lstPodeleniq[p], stMesec, true) + "\r\n";

                        // Global.rabMesec gives the same month as stMesec, which was captured from
                        // it at entry.
                        string sZaglavie = "Диференциална рекапитуалция за м. " + Global.rabMesec.ToString("MMM, yyyyг.");
                        wr.WriteLine(sZaglavie);
                        for (int n = 0; n < sZaglavie.Length; n++)
                            wr.Write("=");
                        wr.WriteLine();
                        wr.WriteLine("(" + (ckbKor.Checked
                              ? "С корекции от мин. месеци"
                              : "Без корекции от мин.месеци")
                            + (rbVsichki.Checked
                               ? ")"
                               : (rbPredi60.Checked
                                  ? "; Родени преди 1960г.)"
                                  : "; Родени след 1959г.)")));
                        // The department names follow a blank line. This layout prints no per-item
                        // note.
                        wr.WriteLine("\r\n" + podzv);

                        for (int i = 0; i < obsta.kategorii.Count; i++)
                        {
                            // The same ZKPO rate reset as in the monthly layout, applied before
                            // the differential body is generated.
                            RekaptDanni zkpo = obsta[RekElementi.SOC_ZKPO, obsta.kategorii[i], new RekaptDanniKliuch(21, 0)];
                            if (zkpo != null)
                                zkpo.stoinost = (int) Math.Round(new PromBazi(obsta.rabMesec).procentZKPO * 100);
                        }

                        wr.Write(obsta.RekaptString(ckbKatPers.Checked, ckbOsd.Checked, 
                            ckbNuleviRedove.Checked, ckbNCC19.Checked, ckbRezervaPO.Checked,
                            razredka, out antShirina));
                        wr.Write(DanniRab.DlLicaText(antShirina));
                    }
                }
                else if (rbPeriod.Checked)
                {
                    using (StreamWriter wr = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                    {
                        // The period layout takes its dates from otd and dod, while department
                        // names below are still formatted for the working month. This branch does
                        // no ZKPO reset.
                        string sZaglavie = "Рекапитуалция за период: " + otd.ToString("MMM, yyyyг.") + " - " + dod.ToString("MMM, yyyyг.");
                        wr.WriteLine(sZaglavie);
                        for (int n = 0; n < sZaglavie.Length; n++)
                            wr.Write("=");
                        wr.WriteLine();

                        podzv = "";
                        for (int p = 0; p < lstPodeleniq.Count; p++)
                            podzv += Podelenie.ImePodelenie(lstPodeleniq[p], stMesec, true) + "\r\n";

                        wr.WriteLine("(" + (ckbKor.Checked
                                  ? "С корекции от мин. месеци"
                                  : "Без корекции от мин.месеци")
                                + (rbVsichki.Checked
                                   ? ")"
                                   : (rbPredi60.Checked
                                      ? "; Родени преди 1960г.)"
                                      : "; Родени след 1959г.)"))
                                + "\r\n\r\n" + podzv);

                        antShirina = 0;

                        wr.Write(obsta.RekaptString(ckbKatPers.Checked, ckbOsd.Checked, 
                            ckbNuleviRedove.Checked, ckbNCC19.Checked, ckbRezervaPO.Checked, 
                            razredka, out antShirina));
                        wr.Write(DanniRab.DlLicaText(antShirina));
                    }
                }
                else if (rbKor.Checked)
                {
                    // The corrections layout builds the department names before opening the file.
                    podzv = "";
                    for (int p = 0; p < lstPodeleniq.Count; p++)
                        podzv += Podelenie.ImePodelenie(lstPodeleniq[p], stMesec, true) + "\r\n";
                    using (StreamWriter wr = new StreamWriter(fileName, false, Encoding.GetEncoding(1251)))
                    {
                        // A korMesec equal to Konstanti.NullDate means no source month was chosen,
                        // so the title gets no second part.
                        string sZaglavie = "Рекапитуалция за корекции в месец " + Global.rabMesec.ToString("MMM, yyyyг.") + (korMesec == Konstanti.NullDate ? "" : "от месец " + korMesec.ToString("MMM, yyyyг."));
                        wr.WriteLine(sZaglavie);
                        for (int n = 0; n < sZaglavie.Length; n++)
                            wr.Write("=");
                        // This layout prints the birth-year filter without the correction note.
                        // With rbVsichki only a blank line is written.
                        wr.WriteLine(rbVsichki.Checked
                            ? "\r\n"
                            : (rbPredi60.Checked
                               ? "\r\nРодени преди 1960г."
                               : "\r\nРодени след 1959г.")
                             );

                        wr.WriteLine("\r\n" + podzv);

                        antShirina = 0;

                        wr.Write(obsta.RekaptString(
                            ckbKatPers.Checked, ckbOsd.Checked, ckbNuleviRedove.Checked, 
                            ckbNCC19.Checked, ckbRezervaPO.Checked, 
                            razredka, out antShirina));
                        wr.Write(DanniRab.DlLicaText(antShirina));
                    }
                }
            }
        }

        
        /// <summary>
        /// Adds one unit's monthly data to globalRekap. It runs ZaMeseca in the background, saves
        /// the result, and then freezes the options so later additions use the same settings.
        /// </summary>
        private void bDobavi_Click(object sender, EventArgs e)
        {
            // Only the month mode can add data; in any other mode the click does nothing.
            if (!rbMesec.Checked)
                return;

            // rbVsichki leaves the unconditional filter. Each other radio button replaces it.
            FilterRodeni eFiltur = FilterRodeni.bezuslovno;
            if (rbPredi60.Checked)
                eFiltur = FilterRodeni.predi60;
            if (rbSled59.Checked)
                eFiltur = FilterRodeni.sled59;

            // Bit flags for the options: 1 corrections, 2 ckbKatPers, 4 ckbNuleviRedove, 8 ckbOsd,
            // 16 ckbNCC19. With corrections and ckbOsd checked, opcii is 1 | 8 = 9. ZaMeseca reads
            // only bit 1.
            int opcii = 0;
            if (ckbKor.Checked)
                opcii |= 1;
            if (ckbKatPers.Checked)
                opcii |= 2;
            if (ckbNuleviRedove.Checked)
                opcii |= 4;
            if (ckbOsd.Checked)
                opcii |= 8;
            if (ckbNCC19.Checked)
                opcii |= 16;


            // globalRekap is replaced with a fresh recap for this unit and month before any
            // checks, and ZaMeseca merges into it under a lock.
            globalRekap = new Rekapt(eZveno.Text, Global.rabMesec, ckbKor.Checked, eFiltur, 0, false);

            int razredka = 0;
            // The spacing must parse and lie in 0..6. DialogResult.None keeps the form open so the
            // user can correct the value.
            if (!Int32.TryParse(eRazredka.Text, out razredka) || razredka < 0 || razredka > 6)
            {
                MessageBox.Show(this, "Невалидна стойност за разредка!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                eRazredka.Focus();
                DialogResult = DialogResult.None;
                return;
            }
            KadriPoRedCollection kadri;
            // When item codes are selected, only employees who have those codes in the base are
            // taken; otherwise every employee of the unit is taken. An empty selection in either
            // case stops the run.
            if (peraRecap.Count > 0)
            {
                List<int> listKadIDInBase = Schetovodna.KadriSKod(eZveno.Text, Global.rabMesec, peraRecap, true);
                if (listKadIDInBase.Count == 0)
                {
                    MessageBox.Show("Няма лица с избраните кодове!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eZveno.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
                kadri = new KadriPoRedCollection(listKadIDInBase, Global.rabMesec, 0);
            }
            else
            {
                kadri = new KadriPoRedCollection(eZveno.Text, Global.rabMesec, true, 0);
                if (kadri.Count == 0)
                {
                    MessageBox.Show(this, "Не съществува такова звено!", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    eZveno.Focus();
                    DialogResult = DialogResult.None;
                    return;
                }
            }

            // ZaMeseca adds this unit's overpaid sums after those already listed, e.g. the earlier
            // departments' when departments are printed together.
            int nadvOt = nadvzeti.Count;
            FrmInfoEkran frmInfo = null;
            string txtZaglavie = this.Text;
            // The arguments after metodRecap are in the order ZaMeseca reads them as param[0] to
            // param[6]: employees, options, filter, month, spacing, unit and items.
            SpravkaMetod metodRecap = new SpravkaMetod(ZaMeseca);
            frmInfo = new FrmInfoEkran(txtZaglavie, metodRecap, kadri, opcii, eFiltur, Global.rabMesec, 
                razredka, eZveno.Text, peraRecap);
            // Modal, so the code below runs only after the background work finishes or is
            // interrupted.
            frmInfo.ShowDialog(this);

            // Messages that ZaMeseca added through DobaviSaobstenie are shown in a document window
            // under this form's Owner. This happens even for an interrupted run.
            string txtOtchet = frmInfo.Saobsteniq();
            if (txtOtchet != "")
            {
                FrmDocument frmDoc = new FrmDocument();
                frmDoc.MdiParent = Owner;
                frmDoc.Text = "Съобщения от " + this.Text + " " + eZveno.Text;
                frmDoc.DobaviText(txtOtchet);
                frmDoc.Show();
            }

            // On interruption nothing is saved and the option controls stay enabled.
            if (frmInfo.prekasvane)
            {
                DialogResult = DialogResult.None;
                return;
            }

            int s;
            // Resets the ZKPO entry of every category to the rate in hundredths before the recap
            // is stored.
            for (s = 0; s < globalRekap.kategorii.Count; s++)
            {
                RekaptDanni zkpo = globalRekap[RekElementi.SOC_ZKPO, globalRekap.kategorii[s], new RekaptDanniKliuch(21, 0)];
                if (zkpo != null)
                    zkpo.stoinost = (int) Math.Round(new PromBazi(globalRekap.rabMesec).procentZKPO * 100);
            }
            // Only runs not filtered by items are written to the database.
            if (!ckbPoPera.Checked)
                globalRekap.ObnoviDB(null);

            // Overpaid records are rewritten only for full, unfiltered runs with corrections. The
            // old records are deleted first, so a rerun for the same month does not duplicate
            // them, and only this run's sums are written.
            if (ckbKor.Checked && eFiltur == FilterRodeni.bezuslovno && !ckbPoPera.Checked)
            {
                Minus.IztriiMinusi(eZveno.Text, Global.rabMesec);
                for (s = nadvOt; s < nadvzeti.Count; s++)
                    new Minus(nadvzeti[s], Global.rabMesec).DobaviDB();
            }

            // After a completed run, the option controls are disabled, so the recap and overpaid
            // records are not mixed with other settings.
            ckbKatPers.Enabled = ckbKor.Enabled = ckbNuleviRedove.Enabled = ckbOsd.Enabled = false;
            ckbParag.Enabled = ckbParAvans.Enabled = ckbSledvastMes.Enabled = false;
            rbDif.Enabled = rbKor.Enabled = rbMesec.Enabled = rbPeriod.Enabled = false;
            rbPredi60.Enabled = rbSled59.Enabled = rbVsichki.Enabled = false;
        }

        /// <summary>
        /// Runs on the background worker for one unit. It reads its inputs from param by position,
        /// and param[6] and param[7] are optional.
        /// </summary>
        [RazdelqneSpravka]
        private void ZaMeseca(BackgroundWorkerMasiv worker, DoWorkEventArgs e, params object[] param)
        {
            KadriPoRedCollection kadri = (KadriPoRedCollection) param[0];
            int opcii = (int) param[1];
            bool vkliucheniKorekcii = (opcii & 1) != 0;
            FilterRodeni eFiltur = (FilterRodeni) param[2];
            DateTime stMesec = (DateTime) param[3];
            int razredka = (int) param[4];
            PeroCollection listPera;

            // A missing or null item list becomes an empty collection, which turns off item
            // filtering below.
            if (param.Length > 6 && param[6] != null)
                listPera = (PeroCollection) param[6];
            else
                listPera = new PeroCollection();

            DateTime kMesec;
            // The correction month is taken only when corrections are included and param[7] is
            // supplied; otherwise it is NullDate.
            if (param.Length > 7 && vkliucheniKorekcii)
                kMesec = (DateTime) param[7];
            else
                kMesec = Konstanti.NullDate;

            // The sums go into a local recap and reach globalRekap only at the end, so a cancelled
            // run leaves globalRekap unchanged.
            Rekapt historyRecap = new Rekapt( 
                (string) param[5],      // zveno
                stMesec,
                vkliucheniKorekcii,     // korekcii
                eFiltur,                // filtur
                0,
                false
                );

            int[] izklParagrafi = null, oblParagrafi = null;
            // The year's two paragraph code arrays are loaded once and passed to POSumi for every
            // period.
            LS_pole.KodoveLSPO(stMesec.Year, out izklParagrafi, out oblParagrafi);

            decimal dopSIPP = 0;
            int ik;
            for (ik = 0; ik < kadri.Count; ik++)
            {
                // Checked once per employee. The return skips the final merge into globalRekap.
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // An employee with no birth date is reported and skipped. predi60 keeps birth
                // years up to 1959 and sled59 keeps 1960 onwards, so someone born in 1960 counts
                // only under sled59.
                if (eFiltur != FilterRodeni.bezuslovno)
                {
                    if (kadri[ik].dataRajdane == Konstanti.NullDate)
                    {
                        worker.DobaviSaobstenie(kadri[ik].kadSlNo, kadri[ik].ime,
                            "Невалидна дата на раждане, ЕГН " + kadri[ik].EGN + "!\nСлужителят се пропуска!\n");
                        continue;
                    }
                    if (eFiltur == FilterRodeni.predi60 && kadri[ik].dataRajdane.Year >= 1960)
                        continue;
                    if (eFiltur == FilterRodeni.sled59 && kadri[ik].dataRajdane.Year < 1960)
                        continue;
                }

                // Progress uses ik + 1, so the fifth of ten employees reports (5 / 10) * 100 = 50
                // and the last reports 100. Skipped employees report nothing.
                worker.ReportProgress((int) (1.0 * (ik + 1) / kadri.Count * 100), kadri[ik]);
                Application.DoEvents();

                decimal sumOS = 0;
                // Loads the employee's records for the month. Each accounting period is matched to
                // the record valid on its otData.
                KadarCollection kadarki = new KadarCollection(kadri[ik].kadID, stMesec);
                for (int kadri_schet = 0; kadri_schet < kadarki.schet.Count; kadri_schet++)
                {
                    Zaplati.ZPClasses.Schetovodna schet = kadarki.schet[kadri_schet];
                    // The category number comes from the position in the record valid at the start
                    // of the period.
                    int dlajnost = kadarki[schet.otData].dlajnost.kgp.nom;
                    
                    // A period counts only when the service number starts with the unit code, so
                    // unit "12" matches both "1203" and "125".
                    if (kadarki[schet.otData].slNo.StartsWith(param[5].ToString()))
                    {
                        // With an item list, absences and items not in the list are removed,
                        // except items of the seven listed types. After each RemoveAt, i is
                        // decremented so the element that moved into place is not skipped.
                        if (listPera.Count > 0)
                        {
                            int i;
                            for (i = 0; i < schet.otsastviq.Count; i++)
                                if (!listPera.SadarjaPero(schet.otsastviq[i]))
                                    schet.otsastviq.RemoveAt(i--);
                            for (i = 0; i < schet.pera.Count; i++)
                            {
                                if (!listPera.SadarjaPero(schet.pera[i]) &&
                                    schet.pera[i].tipPero != Zaplati.ZPClasses.TIP_PERO.foniWDPs &&
                                    schet.pera[i].tipPero != Zaplati.ZPClasses.TIP_PERO.saraziPD &&
                                    schet.pera[i].tipPero != Zaplati.ZPClasses.TIP_PERO.plashtane && 
                                    schet.pera[i].tipPero != Zaplati.ZPClasses.TIP_PERO.plashtaneDobr &&
                                    schet.pera[i].tipPero != Zaplati.ZPClasses.TIP_PERO.izplashtane &&
                                    schet.pera[i].tipPero != Zaplati.ZPClasses.TIP_PERO.izplashtaneDobr &&
                                    schet.pera[i].tipPero != Zaplati.ZPClasses.TIP_PERO.danachnaKrPr
                                    )
                                    schet.pera.RemoveAt(i--);
                            }
                            // Tip98 and Tip99 corrections stay only when the item they correct is
                            // selected, while other correction types stay as they are. continue
                            // inside the switch moves on to the next correction.
                            for (i = 0; i < schet.korekcii.Count; i++)
                            {
                                switch (schet.korekcii[i].tipPero)
                                {
                                    case TIP_PERO.t98_CORRECT_TYPE:
                                        Tip98 T98 = (Tip98) schet.korekcii[i];
                                        if (listPera.SadarjaPero(T98.korPero))
                                            continue;
                                        schet.korekcii.RemoveAt(i--);
                                        break;
                                    case TIP_PERO.t99_CORDOP_TYPE:
                                        Tip99 T99 = (Tip99) schet.korekcii[i];
                                        if (listPera.SadarjaPero(T99.korPero))
                                            continue;
                                        schet.korekcii.RemoveAt(i--);
                                        break;
                                }
                            }
                        }// if (listPera.Count > 0)

                        // The owner and correction flag are set on the period before any of its
                        // sums are computed.
                        schet.ownerKad = kadarki;
                        schet.vkliucheniKorekcii = vkliucheniKorekcii;

                        // A position of 0 or less, or one whose category is missing from the
                        // recap, is reported. The period is then skipped, including
                        // DanniSlujiteli.
                        if (!historyRecap.kategorii.Contains(dlajnost))
                        {
                            worker.DobaviSaobstenie(kadarki[schet.otData].slNo, kadarki[schet.otData].ime,
                                (dlajnost < 1
                                    ? " Няма въведена длъжност!"
                                    : " Длъжност с неизвестна категория персонал!") +
                                "\nСлужителят се пропуска!\n");
                            continue;
                        }
                        // Periods left with no items and no absences add no sums; they still reach
                        // the check and DanniSlujiteli below.
                        if (schet.pera.Count > 0 || schet.otsastviq.Count > 0)
                        {
                            schet.SmetniSumi();
                            // sumOS is declared outside the period loop, so it totals the six
                            // income kinds across all of the employee's periods.
                            sumOS += schet.SumaOsD(VidOsD.PenOS, false);
                            sumOS += schet.SumaOsD(VidOsD.DopOS, false);
                            sumOS += schet.SumaOsD(VidOsD.ZdraveOS, false);
                            sumOS += schet.SumaOsD(VidOsD.TrudMs, false);
                            sumOS += schet.SumaOsD(VidOsD.Drugo, false);
                            sumOS += schet.SumaOsD(VidOsD.DrugoG, false);
                            
                            decimal sumSIPP = schet.SumaPoTip(TIP_PERO.zaplashtaneSIPP);
                            // dopSIPP receives this employee's Tip98 part of the SIPP corrections;
                            // it is not used further.
                            decimal korSIPP = schet.KorekciiPoTip(TIP_PERO.zaplashtaneSIPP, out dopSIPP);
                            // The SIPP corrections are added only when corrections are included.
                            if (vkliucheniKorekcii) sumSIPP += korSIPP;
                            
                            // nadvzeti is shared, hence the lock. Accruals below deductions record
                            // the negative difference: 800 against 950 gives -150. Otherwise a
                            // negative SIPP sum is recorded.
                            lock (nadvzeti)
                            {
                                if (schet.sumaNachisleniq < schet.sumaUdrajki)
                                    nadvzeti.Add(new NadvzetiSumi(kadri[ik].kadID, kadri[ik].ime, kadri[ik].kadSlNo,
                                        schet.sumaNachisleniq - schet.sumaUdrajki));
                                else if (sumSIPP < 0)
                                    nadvzeti.Add(new NadvzetiSumi(kadri[ik].kadID, kadri[ik].ime, kadri[ik].kadSlNo, sumSIPP));
                            }

                            // Each collector adds this period's sums into historyRecap under the
                            // employee's category.
                            FrzSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            POSumi(historyRecap, schet, dlajnost, izklParagrafi, oblParagrafi);
                            NCC19Sumi(historyRecap, schet, dlajnost, vkliucheniKorekcii, kMesec);
                            Doo222Sumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            DooSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            SocSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            FrzZo_SocSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            DrugiNachSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            BolSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            ZoSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            UdrajkiSumi(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                            KorekciiBezOsnovnoPero(historyRecap, schet, dlajnost, stMesec, vkliucheniKorekcii, kMesec);
                        }

                        // The running total is compared with the maximum of the current period.
                        // The warning appears from inside the worker run.
                        if (sumOS > schet.schetovodni.promBazi.maxOsd)
                            MessageBox.Show("Общият осигурителен доход на служителя надхвърля максималния, " +
                                "трябва да го ограничите в някой от периодите на счетоводна информация!",
                                kadri[ik].kadSlNo + ", " + kadri[ik].ime,
                                MessageBoxButtons.OK, MessageBoxIcon.Warning);

                        // Runs for every period that passes the unit and category checks, even one
                        // with no items.
                        DanniSlujiteli(historyRecap, schet, dlajnost);
                    }// if (kadarki[schet.otData].slNo.StartsWith(param[5].ToString()))
                }// for (int kadri_schet = 0; kadri_schet < kadarki.schet.Count; kadri_schet++)
            }// for (int ik = 0; ik < kadri.Count; ik++)

            // Merges the unit's sums with Rekapt's + operator under a lock, because globalRekap is
            // shared with the form.
            lock (globalRekap)
                globalRekap += historyRecap;
        }
    }
}
