/*
 * Builds a recap (Rekapt), per category and group index kgp_nom, from the payroll lines of one
 * Schetovodna. Each method walks one set of lines and skips correction lines. It looks each
 * remaining line up first in schet.pera and then in schet.otsastviq, then adds the corrections for
 * that line's code. The result is either added as a new keyed RekaptDanni or added onto the one
 * already stored, so repeated calls for many Schetovodna objects accumulate. The FRZ, KT222, BOL
 * and NCC19 methods also record an OsD base and an OsVn amount per (peroId, procent) key from
 * Tip97 or Tip93 lines.
 */
namespace Zaplati.VedRecap
{
    using System;
    using System.Windows.Forms;
    using Zaplati;
    using Zaplati.ZPClasses;
    using Zaplati.ZPGlobal;

    public partial class FrmRecap : Form
    {
        /// <summary>
        /// Records the FRZ lines of sumatoriOsd[1] into FRZ and adds their total to FRZ_Vsichko,
        /// NACH_Vsichko and FRZ_VOkod, and to FRZ_Vsichko_jeni when ownerKad[0].pol is 2. It then
        /// records FRZ_OsD and FRZ_OsVn. The OsD part reads frzVsichko, so the first loop must
        /// finish before the Tip97 region runs.
        /// </summary>
        private void FrzSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, bool bKorekcii, DateTime korMesec)
        {
            // ВЗ + корекции ако са от текущия месец (или в случая с ф257 - ако са от поискания месец)
            Sumator sumFrz = schet.schetovodni.sumatoriOsd[1];

            // Running total of the lines that have sumira set; it feeds the totals below and caps
            // part of the OsD base.
            decimal frzVsichko = 0.0M;

            // Correction lines are skipped; corrections are instead fetched by code through
            // KorekciiPoKod for each remaining line.
            for (int i = 0; i < sumFrz.pera.Count; i++)
                if (!sumFrz.pera[i].IsKorekciq())
                {
                    // The per-line key always uses 0 as its second part, so the same peroId from
                    // repeated calls lands on one entry.
                    RekaptDanniKliuch rck = new RekaptDanniKliuch(sumFrz.pera[i].peroId, 0);
                    RekaptDanni rd = null;

                    // Looked up by code and nachislenie. A line missing from both collections
                    // still gets an entry made of its corrections alone.
                    Pero p = schet.pera[sumFrz.pera[i].kodPero, sumFrz.pera[i].nachislenie];
                    if (p == null) //ако го няма в заплатата -> търси в отсъствията
                        p = schet.otsastviq[sumFrz.pera[i].kodPero, sumFrz.pera[i].nachislenie];
                    // Rounds the amount to two decimals away from zero: 12.345 becomes 12.35 and
                    // -12.345 becomes -12.35.
                    if (p != null)
                        rd = new RekaptDanni(Math.Round(p.sumaPero, 2, MidpointRounding.AwayFromZero), p.dniPero);

                    decimal korFrz = 0.0M;
                    decimal korPl = 0;

                    // With korMesec equal to Konstanti.NullDate, corrections are fetched with no
                    // month filter; otherwise only those matching korMesec under
                    // SravnenieData.ravno count. The return value is used when bKorekcii is true
                    // and the out value otherwise. For example, a return of 5 and an out of 3 add
                    // 5 or 3.
                    if (korMesec == Konstanti.NullDate)
                        korPl = schet.KorekciiPoKod(sumFrz.pera[i].kodPero, sumFrz.pera[i].nachislenie, out korFrz);
                    else
                        korPl = schet.KorekciiPoKod(sumFrz.pera[i].kodPero, sumFrz.pera[i].nachislenie, korMesec,
                            SravnenieData.ravno, out korFrz);

                    // When the line had no amount of its own, the chosen correction alone forms
                    // the entry, with zero days.
                    if (rd == null)
                        rd = new RekaptDanni(bKorekcii ? korPl : korFrz, 0);
                    else
                        rd.suma += bKorekcii ? korPl : korFrz;

                    if (rd != null)
                    {
                        // An existing entry is combined with rd through the RekaptDanni + operator
                        // instead of by adding suma alone.
                        if (rekap[RekElementi.FRZ, kgp_nom].ContainsKey(rck))
                            rekap[RekElementi.FRZ, kgp_nom, rck] += rd;
                        else
                            rekap[RekElementi.FRZ, kgp_nom].Add(rck, rd);

                        // Every line is stored in FRZ, but it counts towards the total only when
                        // its sumator entry or the matching Pero has sumira set.
                        if (sumFrz.pera[i].sumira || (p != null && p.sumira))
                            frzVsichko += rd.suma;
                    }
                }

            // The total sits under the fixed key (1, 0). It is added when the dictionary is empty
            // and increased otherwise, so calls with the same kgp_nom accumulate.
            if (rekap[RekElementi.FRZ_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.FRZ_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(1, 0), new RekaptDanni(frzVsichko, 0));
            else
                rekap[RekElementi.FRZ_Vsichko, kgp_nom, new RekaptDanniKliuch(1, 0)].suma += frzVsichko;
            // Only ownerKad[0] is checked here, while FRZ_VOkod below reads
            // ownerKad[schet.doData].
            if (schet.ownerKad[0].pol == 2)
            {
                if (rekap[RekElementi.FRZ_Vsichko_jeni, kgp_nom].Count == 0)
                    rekap[RekElementi.FRZ_Vsichko_jeni, kgp_nom].Add(new RekaptDanniKliuch(2, 0), new RekaptDanni(frzVsichko, 0));
                else
                    rekap[RekElementi.FRZ_Vsichko_jeni, kgp_nom, new RekaptDanniKliuch(2, 0)].suma += frzVsichko;
            }

            // Doo222Sumi and DooSumi also add to key (23, 0) of NACH_Vsichko, so it holds their
            // combined totals for this kgp_nom.
            if (rekap[RekElementi.NACH_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.NACH_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(23, 0), new RekaptDanni(frzVsichko, 0));
            else
                rekap[RekElementi.NACH_Vsichko, kgp_nom, new RekaptDanniKliuch(23, 0)].suma += frzVsichko;

            // The key is the VO id of ownerKad at schet.doData, so Schetovodna objects that share
            // a VO id add into one entry.
            RekaptDanniKliuch rck222 = new RekaptDanniKliuch(schet.ownerKad[schet.doData].VO.id, 0);
            if (!rekap[RekElementi.FRZ_VOkod, kgp_nom].ContainsKey(rck222))
                rekap[RekElementi.FRZ_VOkod, kgp_nom].Add(rck222, new RekaptDanni(frzVsichko, 0));
            else
                rekap[RekElementi.FRZ_VOkod, kgp_nom, rck222].suma += frzVsichko;

            #region FRZ_OsD + FRZ_OsVn

            // Holds every Tip97 line; only those whose variant is VidOsD.FRZ are used below.
            PeroCollection tip97Col = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);

            decimal frzOsD = 0.0M;

            // Follows the same month rule as the per-line corrections, but the month-bound call
            // does not pass bKorekcii.
            if (korMesec == Konstanti.NullDate)
                frzOsD = schet.SumaOsD(VidOsD.FRZ, bKorekcii);
            else
                frzOsD = schet.SumaOsD(VidOsD.FRZ, korMesec, SravnenieData.ravno);

            // korPlOsD is declared outside the loop; every KorekciiPoKod call sets it through out
            // to that item's Tip98 correction part.
            decimal korPlOsD = 0.0M;

            // Each matching Tip97 line receives the whole OsD base, so two FRZ lines with
            // different keys each get frzOsD (or its capped value).
            for (int i = 0; i < tip97Col.Count; i++)
            {
                Tip97 p = (Tip97)tip97Col[i];
                if (p.variant == VidOsD.FRZ)
                {
                    // Keyed by peroId and procent, so one code at two percentages gives two
                    // separate entries.
                    RekaptDanniKliuch rckOsD = new RekaptDanniKliuch(p.peroId, p.procent);

                    // For lines contained in sumatoriOsd[-513], the base is the smaller of
                    // frzVsichko and frzOsD. With frzVsichko 800 and frzOsD 1000, 800 is recorded;
                    // with 1200 and 1000, 1000 is recorded.
                    if (schet.schetovodni.sumatoriOsd[-513].pera.SadarjaPero(p))
                    {
                        decimal frzOsDm = frzVsichko < frzOsD ? frzVsichko : frzOsD;

                        // Records FRZ_OsD and FRZ_OsVn
                        if (!rekap[RekElementi.FRZ_OsD, kgp_nom].ContainsKey(rckOsD))
                            rekap[RekElementi.FRZ_OsD, kgp_nom].Add(rckOsD, new RekaptDanni(frzOsDm, 0));
                        else
                            rekap[RekElementi.FRZ_OsD, kgp_nom, rckOsD].suma += frzOsDm;
                    }
                    else
                    {
                        // Lines not in that sumator get the full frzOsD with no cap.
                        if (!rekap[RekElementi.FRZ_OsD, kgp_nom].ContainsKey(rckOsD))
                            rekap[RekElementi.FRZ_OsD, kgp_nom].Add(rckOsD, new RekaptDanni(frzOsD, 0));
                        else
                            rekap[RekElementi.FRZ_OsD, kgp_nom, rckOsD].suma += frzOsD;
                    }

                    decimal korFrz = 0.0M;

                    // This call passes false in place of nachislenie. Unlike the first loop, the
                    // returned value lands in korFrz, which is again the one chosen when bKorekcii
                    // is true.
                    if (korMesec == Konstanti.NullDate)
                        korFrz = schet.KorekciiPoKod(p.kodPero, false, out korPlOsD);
                    else
                        korFrz = schet.KorekciiPoKod(p.kodPero, false, korMesec, SravnenieData.ravno, out korPlOsD);

                    // OsVn is the line's rounded amount plus the chosen correction: 150.00 with a
                    // correction of -10.00 adds 140.00.
                    if (!rekap[RekElementi.FRZ_OsVn, kgp_nom].ContainsKey(rckOsD))
                        rekap[RekElementi.FRZ_OsVn, kgp_nom].Add(rckOsD, new RekaptDanni(p.zakraglenaSumaPero + (bKorekcii ? korFrz : korPlOsD), 0));
                    else
                        rekap[RekElementi.FRZ_OsVn, kgp_nom, rckOsD].suma += p.zakraglenaSumaPero + (bKorekcii ? korFrz : korPlOsD);
                }
            }
            #endregion
        }

        /// <summary>
        /// Records NCC19_OsD and NCC19_OsVn for each Tip93 line in schet.osigNCC19. It builds no
        /// per-line or overall totals and has no mesec parameter.
        /// </summary>
        private void NCC19Sumi(Rekapt rekap, Schetovodna schet, int kgp_nom, bool bKorekcii, DateTime korMesec)
        {
            #region NCC19_OsD + NCC19_OsVn

            PeroCollection colNCC19 = schet.osigNCC19;
            // KorekciiPoKod sets this through out on every pass, so it always holds the current
            // line's value when read.
            decimal korPl = 0.0M;
            for (int i = 0; i < colNCC19.Count; i++)
            {
                Tip93 p = (Tip93)colNCC19[i];
                // The key combines the linked pero12 line's peroId with the Tip93 line's own
                // procent.
                RekaptDanniKliuch rckOsD = new RekaptDanniKliuch(p.pero12.peroId, p.procent);

                // OsD takes pero12's rounded amount, while OsVn below takes the Tip93 line's own
                // rounded amount plus corrections.
                if (!rekap[RekElementi.NCC19_OsD, kgp_nom].ContainsKey(rckOsD))
                    rekap[RekElementi.NCC19_OsD, kgp_nom].Add(rckOsD, new RekaptDanni(p.pero12.zakraglenaSumaPero, 0));
                else
                    rekap[RekElementi.NCC19_OsD, kgp_nom, rckOsD].suma += p.pero12.zakraglenaSumaPero;

                decimal korFrz = 0.0M;

                // Uses the same month rule as the other methods; the return value applies when
                // bKorekcii is true and korPl otherwise.
                if (korMesec == Konstanti.NullDate)
                    korFrz = schet.KorekciiPoKod(p.kodPero, false, out korPl);
                else
                    korFrz = schet.KorekciiPoKod(p.kodPero, false, korMesec, SravnenieData.ravno, out korPl);

                if (!rekap[RekElementi.NCC19_OsVn, kgp_nom].ContainsKey(rckOsD))
                    rekap[RekElementi.NCC19_OsVn, kgp_nom].Add(rckOsD, new RekaptDanni(p.zakraglenaSumaPero + (bKorekcii ? korFrz : korPl), 0));
                else
                    rekap[RekElementi.NCC19_OsVn, kgp_nom, rckOsD].suma += p.zakraglenaSumaPero + (bKorekcii ? korFrz : korPl);
            }
            #endregion
        }

        /// <summary>
        /// Records the lines of a Sumator built here with -1000 and mesec into KT222, and their
        /// total into KT222_Vsichko and NACH_Vsichko. It then records KT222_OsD and KT222_OsVn.
        /// Unlike FrzSumi, it does not read its lines from schet.schetovodni.
        /// </summary>
        private void Doo222Sumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, bool bKorekcii, DateTime korMesec)
        {
            // ДОО чл. 222 + корекции ако са от текущия месец (или в случая с ф257 - ако са от поискания месец)
            Sumator sum222 = new Sumator(-1000, true, mesec);
            decimal kt222Vsichko = 0.0M;

            for (int i = 0; i < sum222.pera.Count; i++)
                if (!sum222.pera[i].IsKorekciq())
                {
                    RekaptDanniKliuch rck = new RekaptDanniKliuch(sum222.pera[i].peroId, 0);
                    RekaptDanni rd = null;
                    // Uses zakraglenaSumaPero as stored, without the extra Math.Round that FrzSumi
                    // and DooSumi apply.
                    if (schet.pera[sum222.pera[i].kodPero, sum222.pera[i].nachislenie] != null)
                        rd = new RekaptDanni(schet.pera[sum222.pera[i].kodPero, sum222.pera[i].nachislenie].zakraglenaSumaPero,
                            schet.pera[sum222.pera[i].kodPero, sum222.pera[i].nachislenie].dniPero);
                    else if (schet.otsastviq[sum222.pera[i].kodPero, sum222.pera[i].nachislenie] != null)
                        rd = new RekaptDanni(schet.otsastviq[sum222.pera[i].kodPero, sum222.pera[i].nachislenie].zakraglenaSumaPero,
                            schet.otsastviq[sum222.pera[i].kodPero, sum222.pera[i].nachislenie].dniPero);

                    decimal korKT222 = 0.0M;
                    decimal korPl = 0;

                    // The return value is used when bKorekcii is true and korKT222 otherwise, as
                    // in FrzSumi.
                    if (korMesec == Konstanti.NullDate)
                        korPl = schet.KorekciiPoKod(sum222.pera[i].kodPero, sum222.pera[i].nachislenie, out korKT222);
                    else
                        korPl = schet.KorekciiPoKod(sum222.pera[i].kodPero, sum222.pera[i].nachislenie, korMesec,
                            SravnenieData.ravno, out korKT222);

                    if (rd == null)
                        rd = new RekaptDanni(bKorekcii ? korPl : korKT222, 0);
                    else
                        rd.suma += bKorekcii ? korPl : korKT222;

                    // Unlike FrzSumi, a line without sumira is left out of KT222 altogether, not
                    // just out of the total.
                    if (rd != null && sum222.pera[i].sumira)
                    {
                        if (!rekap[RekElementi.KT222, kgp_nom].ContainsKey(rck))
                            rekap[RekElementi.KT222, kgp_nom].Add(rck, rd);
                        else
                            rekap[RekElementi.KT222, kgp_nom, rck] += rd;

                        kt222Vsichko += rd.suma;
                    }
                }

            // Uses the fixed key (7, 0), with the same add-or-increase rule as the other totals.
            if (rekap[RekElementi.KT222_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.KT222_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(7, 0), new RekaptDanni(kt222Vsichko, 0));
            else
                rekap[RekElementi.KT222_Vsichko, kgp_nom, new RekaptDanniKliuch(7, 0)].suma += kt222Vsichko;

            if (rekap[RekElementi.NACH_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.NACH_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(23, 0), new RekaptDanni(kt222Vsichko, 0));
            else
                rekap[RekElementi.NACH_Vsichko, kgp_nom, new RekaptDanniKliuch(23, 0)].suma += kt222Vsichko;

            #region KT222_OsD + KT222_OsVn
            PeroCollection tip97Col = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);

            decimal kt222OsD = 0.0M;

            // kt222OsD is added in full to every matching Tip97 entry; no cap by kt222Vsichko
            // applies, unlike the FRZ case.
            if (korMesec == Konstanti.NullDate)
                kt222OsD = schet.SumaOsD(VidOsD.chl222, bKorekcii);
            else
                kt222OsD = schet.SumaOsD(VidOsD.chl222, korMesec, SravnenieData.ravno);

            decimal korPlOsD = 0.0M;

            for (int i = 0; i < tip97Col.Count; i++)
            {
                Tip97 t97 = (Tip97)tip97Col[i];
                if (t97.variant == VidOsD.chl222)
                {
                    RekaptDanniKliuch rckOsD = new RekaptDanniKliuch(t97.peroId, t97.procent);

                    // Records KT222_OsD and KT222_OsVn
                    if (!rekap[RekElementi.KT222_OsD, kgp_nom].ContainsKey(rckOsD))
                        rekap[RekElementi.KT222_OsD, kgp_nom].Add(rckOsD, new RekaptDanni(kt222OsD, 0));
                    else
                        rekap[RekElementi.KT222_OsD, kgp_nom, rckOsD].suma += kt222OsD;

                    decimal korKT222 = 0.0M;

                    // The returned value is chosen when bKorekcii is true, and korPlOsD otherwise.
                    if (korMesec == Konstanti.NullDate)
                        korKT222 = schet.KorekciiPoKod(t97.kodPero, false, out korPlOsD);
                    else
                        korKT222 = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out korPlOsD);

                    // OsVn is the Tip97 line's rounded amount plus the chosen correction.
                    if (!rekap[RekElementi.KT222_OsVn, kgp_nom].ContainsKey(rckOsD))
                        rekap[RekElementi.KT222_OsVn, kgp_nom].Add(rckOsD, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korKT222 : korPlOsD), 0));
                    else
                        rekap[RekElementi.KT222_OsVn, kgp_nom, rckOsD].suma += t97.zakraglenaSumaPero + (bKorekcii ? korKT222 : korPlOsD);
                }
            }
            #endregion
        }

        /// <summary>
        /// Records the lines of a Sumator built with -1001 and mesec into DOO, and their total into
        /// DOO_Vsichko under key (11, 0) and into NACH_Vsichko. It has no OsD or OsVn part.
        /// </summary>
        private void DooSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, bool bKorekcii, DateTime korMesec)
        {
            // ДОО корекции ако са от текущия месец (или в случая с ф257 - ако са от поискания месец)
            Sumator sumDOO = new Sumator(-1001, true, mesec);
            decimal doo = 0.0M;

            for (int i = 0; i < sumDOO.pera.Count; i++)
                if (!sumDOO.pera[i].IsKorekciq())
                {
                    RekaptDanniKliuch rck = new RekaptDanniKliuch(sumDOO.pera[i].peroId, 0);
                    RekaptDanni rd = null;
                    // Rounds to two decimals away from zero, as FrzSumi does, before corrections
                    // are added.
                    if (schet.pera[sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie] != null)
                        rd = new RekaptDanni(Math.Round(schet.pera[sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie].sumaPero, 2, MidpointRounding.AwayFromZero),
                            schet.pera[sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie].dniPero);
                    else if (schet.otsastviq[sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie] != null)
                        rd = new RekaptDanni(Math.Round(schet.otsastviq[sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie].sumaPero, 2, MidpointRounding.AwayFromZero),
                            schet.otsastviq[sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie].dniPero);

                    decimal korKT222 = 0.0M;
                    decimal korPl = 0;

                    if (korMesec == Konstanti.NullDate)
                        korPl = schet.KorekciiPoKod(sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie,
                            out korKT222);
                    else
                        korPl = schet.KorekciiPoKod(sumDOO.pera[i].kodPero, sumDOO.pera[i].nachislenie, korMesec,
                            SravnenieData.ravno, out korKT222);

                    if (rd == null)
                        rd = new RekaptDanni(bKorekcii ? korPl : korKT222, 0);
                    else
                        rd.suma += bKorekcii ? korPl : korKT222;

                    // Only lines with sumira set are stored and summed.
                    if (rd != null && sumDOO.pera[i].sumira)
                    {
                        if (!rekap[RekElementi.DOO, kgp_nom].ContainsKey(rck))
                            rekap[RekElementi.DOO, kgp_nom].Add(rck, rd);
                        else
                            rekap[RekElementi.DOO, kgp_nom, rck] += rd;

                        doo += rd.suma;
                    }
                }

            if (rekap[RekElementi.DOO_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.DOO_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(11, 0), new RekaptDanni(doo, 0));
            else
                rekap[RekElementi.DOO_Vsichko, kgp_nom, new RekaptDanniKliuch(11, 0)].suma += doo;

            if (rekap[RekElementi.NACH_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.NACH_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(23, 0), new RekaptDanni(doo, 0));
            else
                rekap[RekElementi.NACH_Vsichko, kgp_nom, new RekaptDanniKliuch(23, 0)].suma += doo;
        }

        /// <summary>
        /// Totals the BOL lines of sumatoriOsd[2] into BOL_Vsichko under key (12, 0), then records
        /// BOL_OsD and BOL_OsVn. It stores no per-line entries and does not add to NACH_Vsichko.
        /// </summary>
        private void BolSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, bool bKorekcii, DateTime korMesec)
        {
            // БОЛ + корекции ако са от текущия месец (или в случая с ф257 - ако са от поискания месец)
            Sumator sum = schet.schetovodni.sumatoriOsd[2];
            decimal bolVsichko = 0.0M;

            for (int i = 0; i < sum.pera.Count; i++)
                if (!sum.pera[i].IsKorekciq())
                {
                    RekaptDanniKliuch rck = new RekaptDanniKliuch(sum.pera[i].peroId, 0);
                    RekaptDanni rd = null;
                    // Uses zakraglenaSumaPero from schet.pera first and from schet.otsastviq only
                    // when schet.pera has no such line.
                    if (schet.pera[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                        rd = new RekaptDanni(schet.pera[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero,
                            schet.pera[sum.pera[i].kodPero, sum.pera[i].nachislenie].dniPero);
                    else if (schet.otsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie] != null)
                        rd = new RekaptDanni(schet.otsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie].zakraglenaSumaPero,
                            schet.otsastviq[sum.pera[i].kodPero, sum.pera[i].nachislenie].dniPero);

                    decimal korBOL = 0.0M;
                    decimal korPl = 0;

                    if (korMesec == Konstanti.NullDate)
                        korPl = schet.KorekciiPoKod(sum.pera[i].kodPero, sum.pera[i].nachislenie, out korBOL);
                    else
                        korPl = schet.KorekciiPoKod(sum.pera[i].kodPero, sum.pera[i].nachislenie, korMesec,
                            SravnenieData.ravno, out korBOL);

                    if (rd == null)
                        rd = new RekaptDanni(bKorekcii ? korPl : korBOL, 0);
                    else
                        rd.suma += bKorekcii ? korPl : korBOL;

                    // A line with sumira set only raises bolVsichko; no BOL entry is written for
                    // it.
                    if (rd != null && sum.pera[i].sumira)
                        bolVsichko += rd.suma;
                }

            if (rekap[RekElementi.BOL_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.BOL_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(12, 0), new RekaptDanni(bolVsichko, 0));
            else
                rekap[RekElementi.BOL_Vsichko, kgp_nom, new RekaptDanniKliuch(12, 0)].suma += bolVsichko;

            #region BOL_OsD + BOL_OsVn
            PeroCollection tip97Col = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);

            decimal bolOsD = 0.0M;

            // The full bolOsD is added to each matching Tip97 entry, with no cap.
            if (korMesec == Konstanti.NullDate)
                bolOsD = schet.SumaOsD(VidOsD.Bolnichni, bKorekcii);
            else
                bolOsD = schet.SumaOsD(VidOsD.Bolnichni, korMesec, SravnenieData.ravno);

            decimal korPlOsD = 0.0M;

            for (int i = 0; i < tip97Col.Count; i++)
            {
                Tip97 t97 = (Tip97)tip97Col[i];

                if (t97.variant == VidOsD.Bolnichni)
                {
                    RekaptDanniKliuch rckOsD = new RekaptDanniKliuch(t97.peroId, t97.procent);

                    // Records BOL_OsD and BOL_OsVn
                    if (!rekap[RekElementi.BOL_OsD, kgp_nom].ContainsKey(rckOsD))
                        rekap[RekElementi.BOL_OsD, kgp_nom].Add(rckOsD, new RekaptDanni(bolOsD, 0));
                    else
                        rekap[RekElementi.BOL_OsD, kgp_nom, rckOsD].suma += bolOsD;

                    decimal korBOL = 0.0M;

                    // The returned value is used when bKorekcii is true and korPlOsD otherwise, as
                    // in the FRZ and KT222 regions.
                    if (korMesec == Konstanti.NullDate)
                        korBOL = schet.KorekciiPoKod(t97.kodPero, false, out korPlOsD);
                    else
                        korBOL = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out korPlOsD);

                    if (!rekap[RekElementi.BOL_OsVn, kgp_nom].ContainsKey(rckOsD))
                        rekap[RekElementi.BOL_OsVn, kgp_nom].Add(rckOsD, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korBOL : korPlOsD), 0));
                    else
                        rekap[RekElementi.BOL_OsVn, kgp_nom, rckOsD].suma += t97.zakraglenaSumaPero + (bKorekcii ? korBOL : korPlOsD);
                }
            }
            #endregion
        }
    }
}
