// partial class FrmRecap

using System;
using System.Windows.Forms;
using System.Data.SqlClient;


using SqlServerLib;
using Microsoft.Office.Interop.Excel;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using Platejni;
using Zaplati.Pechat;

namespace Zaplati.VedRecap
{
    public partial class FrmRecap : Form
    {
        #region Помощни функции за получаване на различни суми

        /// <summary>
        /// Изчислява ОД и ОВ и ги записва в subResults
        /// </summary>
        private void ZoSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, Boolean bKorekcii, DateTime korMesec)
        {
            PeroCollection peraZo = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);
            decimal oz;
            // Only Tip97 records are collected. Every loop below casts each element to Tip97. The
            // same collection is walked once for each of eight VidOsD variants, and each pass
            // keeps only the records of its own variant.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.Zdp_oz, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.Zdp_oz, korMesec, SravnenieData.ravno);

            // Each matching record writes two entries under one key: the shared base into ZO_OsD
            // and the record's own amount into ZO_OsVn.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.Zdp_oz)
                {
                    // The key pairs the record id with its percent. Records that share both merge
                    // into one entry. Equal percents under different ids stay apart.
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    // The base is added once per matching record, not once per variant. For
                    // example, if oz is 1500 and two Zdp_oz records share a key, that entry holds
                    // 3000. An existing entry is increased, not replaced, so repeated calls with
                    // the same rekap and kgp_nom add up.
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    // The correction for the record's code is looked up whatever bKorekcii is. The
                    // out value is discarded, and the result is only used below when bKorekcii is
                    // true.
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);
                    
                    // The record's rounded amount plus its correction goes into ZO_OsVn. For
                    // example, zakraglenaSumaPero 120.50 and korIOst -4.20 give 116.30 when
                    // bKorekcii is true, and 120.50 when it is false.
                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }

            // The NeZdp_oz pass uses the same pattern. oz is overwritten here, so each pass
            // carries only its own variant's base.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.NeZdp_oz, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.NeZdp_oz, korMesec, SravnenieData.ravno);

            // Only NeZdp_oz records count in this pass. Records of other variants are left for
            // their own passes.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.NeZdp_oz)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);
                    
                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }
          
            // The Oz_Ogn_Ppf base is taken the same way, with the same choice between whole-period
            // and single-month sums.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.Oz_Ogn_Ppf, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.Oz_Ogn_Ppf, korMesec, SravnenieData.ravno);

            // Oz_Ogn_Ppf records feed the same ZO_OsD and ZO_OsVn collections as the passes
            // before. Different variants only merge when a record id and percent coincide.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.Oz_Ogn_Ppf)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }
           
            // The Dzpb base follows the same rule on korMesec.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.Dzpb, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.Dzpb, korMesec, SravnenieData.ravno);

            // Dzpb records: each one gets the Dzpb base in ZO_OsD and its own corrected amount in
            // ZO_OsVn.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.Dzpb)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }
            
            // The Dzpb2 base is computed separately from Dzpb, so each variant's records get their
            // own base.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.Dzpb2, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.Dzpb2, korMesec, SravnenieData.ravno);

            // Dzpb2 records use the same keying and accumulation as the other passes.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.Dzpb2)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }
            // Dzpb3 base.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.Dzpb3, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.Dzpb3, korMesec, SravnenieData.ravno);

            // Dzpb3 records: same two entries per record, same key of id and percent.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.Dzpb3)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }

            // Zpbb base.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.Zpbb, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.Zpbb, korMesec, SravnenieData.ravno);

            // Zpbb records.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.Zpbb)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }

            // Zpr base. This is the last variant this method handles. A Tip97 with any variant
            // outside these eight is not written by this method.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.Zpr, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.Zpr, korMesec, SravnenieData.ravno);

            // Zpr records: after this pass, ZO_OsD and ZO_OsVn hold the contributions of this
            // schet for kgp_nom.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.Zpr)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.ZO_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_OsD, kgp_nom, RDK].suma += oz;
                    
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    if (!rekap[RekElementi.ZO_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }
        }
        /// <summary>
        /// Изчислява СОД и СОВ и ги записва в subResults
        /// </summary>
        private void SocSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, Boolean bKorekcii, DateTime korMesec)
        {
            // The sumator at index 3 of sumatoriOsd lists the codes walked here. DrugiNachSumi
            // excludes the same index from NACH_Drugi, because this method already puts their
            // total into NACH_Vsichko.
            Sumator sumSoc = schet.schetovodni.sumatoriOsd[3];
            // This Sumator, built for mesec, is only used as a membership test. It decides which
            // summed amounts also go into the SOC_ZKPO total.
            Sumator sumZKPO = new Sumator(-1002, true, mesec);

            // These are two running totals: dSocOsTotal for every amount summed into SOC, and
            // dSocOsZKPO for the part of it whose code is also in sumZKPO.
            decimal dSocOsZKPO = 0, dSocOsTotal=0;
            for (int i = 0; i < sumSoc.pera.Count; i++)
            {
                // Correction records in the sumator's list are skipped. Corrections reach the sum
                // through KorekciiPoKod below instead.
                if (!sumSoc.pera[i].IsKorekciq())
                {
                    // The percent part of the key is 0, so SOC entries are told apart by record id
                    // alone.
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(sumSoc.pera[i].peroId, 0);
                    RekaptDanni rDanni = null;

                    #region Смята СОО
                    // The amount is looked up first among the records and then among the absences,
                    // by code and accrual flag. It is rounded to two places away from zero, so
                    // 10.125 becomes 10.13 where banker's rounding would give 10.12. The days are
                    // carried with it.
                    if (schet.pera[sumSoc.pera[i].kodPero, sumSoc.pera[i].nachislenie] != null)
                        rDanni = new RekaptDanni(Math.Round(schet.pera[sumSoc.pera[i].kodPero, sumSoc.pera[i].nachislenie].sumaPero, 
                            2, MidpointRounding.AwayFromZero), schet.pera[sumSoc.pera[i].kodPero, sumSoc.pera[i].nachislenie].dniPero);
                    else
                        if (schet.otsastviq[sumSoc.pera[i].kodPero, sumSoc.pera[i].nachislenie] != null)
                        rDanni = new RekaptDanni(Math.Round(schet.otsastviq[sumSoc.pera[i].kodPero,
                            sumSoc.pera[i].nachislenie].sumaPero, 2, MidpointRounding.AwayFromZero), schet.otsastviq[sumSoc.pera[i].kodPero, sumSoc.pera[i].nachislenie].dniPero);
                   
                    // KorekciiPoKod returns the correction total and fills doShowKor through its
                    // out parameter. bKorekcii picks which of the two is added.
                    decimal doShowKor = 0, korSocOs = 0;
                    if (korMesec == Konstanti.NullDate)
                        korSocOs = schet.KorekciiPoKod(sumSoc.pera[i].kodPero, sumSoc.pera[i].nachislenie, out doShowKor);
                    else
                        korSocOs = schet.KorekciiPoKod(sumSoc.pera[i].kodPero, sumSoc.pera[i].nachislenie, korMesec, SravnenieData.ravno, out doShowKor);

                    // A code with neither a record nor an absence still gets an entry, built from
                    // the correction alone with zero days. After this step rDanni is never null,
                    // so only sumira decides below.
                    if (rDanni == null)
                        rDanni = new RekaptDanni(bKorekcii?korSocOs:doShowKor, 0);
                    else
                        rDanni.suma += bKorekcii ? korSocOs : doShowKor;
                    
                    if (rDanni!=null && sumSoc.pera[i].sumira)
                    {
                        // An existing entry is replaced by the result of RekaptDanni's + operator,
                        // so amounts from repeated calls with the same kgp_nom add up.
                        if (!rekap[RekElementi.SOC, kgp_nom].ContainsKey(RDK))
                            rekap[RekElementi.SOC, kgp_nom].Add(RDK, rDanni);
                        else
                            rekap[RekElementi.SOC, kgp_nom, RDK] = 
                                rekap[RekElementi.SOC, kgp_nom, RDK] + rDanni;
                        // Only summed codes reach the totals, so a non-summed code can have a
                        // correction without changing SOC_Vsichko, SOC_ZKPO or NACH_Vsichko.
                        dSocOsTotal += rDanni.suma;
                        // SadarjaPero is given the whole record here, while the other sumator
                        // checks in this code pass a code and an accrual flag.
                        if (sumZKPO.pera.SadarjaPero(sumSoc.pera[i]))
                            dSocOsZKPO += rDanni.suma;
                    }
                    #endregion
                }
            }
            // ако няма нищо в БД, ще трябва да добавим
            // ZKPO с нулеви стойности
            if (rekap[RekElementi.SOC_ZKPO, kgp_nom].Count == 0)
                rekap[RekElementi.SOC_ZKPO, kgp_nom].Add(
                    new RekaptDanniKliuch(21, 0),
                    new RekaptDanni(dSocOsZKPO, 0));
            else
                rekap[RekElementi.SOC_ZKPO, kgp_nom, 
                    new RekaptDanniKliuch(21, 0)].suma += dSocOsZKPO;

            // ако няма нищо в БД, ще трябва да добавим
            // SOC_Vsichko с нулеви стойности
            if (rekap[RekElementi.SOC_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.SOC_Vsichko, kgp_nom].Add(
                    new RekaptDanniKliuch(18, 0),
                    new RekaptDanni(dSocOsTotal, 0));
            else
                rekap[RekElementi.SOC_Vsichko, kgp_nom,
                    new RekaptDanniKliuch(18, 0)].suma += dSocOsTotal;


            // ако няма нищо в БД, ще трябва да добавим
            // NACH_Vsichko с нулеви стойности
            if (rekap[RekElementi.NACH_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.NACH_Vsichko, kgp_nom].Add(
                    new RekaptDanniKliuch(23, 0),
                    new RekaptDanni(dSocOsTotal, 0));
            else
                rekap[RekElementi.NACH_Vsichko, kgp_nom,
                    new RekaptDanniKliuch(23, 0)].suma += dSocOsTotal;


            // The SocialniR variant of Tip97 feeds SOC_OsD and SOC_OsVn in the same way ZoSumi
            // fills the ZO collections.
            PeroCollection peraOsd = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);
            decimal sov;
            // With korMesec set, only that month's SocialniR base is taken, with
            // SravnenieData.ravno, and bKorekcii does not affect it.
            if (korMesec == Konstanti.NullDate)
                sov = schet.SumaOsD(VidOsD.SocialniR, bKorekcii);
            else
                sov = schet.SumaOsD(VidOsD.SocialniR, korMesec, SravnenieData.ravno);
            // Each SocialniR record adds the same base sov to its key in SOC_OsD. Two records with
            // equal id and percent would add it twice.
            for (int i = 0; i < peraOsd.Count; i++)
            {
                Tip97 t97 = (Tip97)peraOsd[i];
                if (t97.variant == VidOsD.SocialniR)
                {
                    // The key is record id plus percent, unlike the SOC entries above, which use
                    // percent 0.
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.SOC_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.SOC_OsD, kgp_nom].Add(RDK, new RekaptDanni(sov, 0));
                    else
                        rekap[RekElementi.SOC_OsD, kgp_nom, RDK].suma += sov;

                    // The out value is discarded. The correction only counts when bKorekcii is
                    // true.
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst = schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    // For example, a rounded amount of 45.00 with a correction of 1.50 gives 46.50
                    // when bKorekcii is true and 45.00 when it is false.
                    if (!rekap[RekElementi.SOC_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.SOC_OsVn, kgp_nom].Add(RDK, 
                            new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.SOC_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero +
                            (bKorekcii ? korIOst : 0);
                }
            }
        }
  /// <summary>
        /// Изчислява съдържанието на фонд Заплат с Соца и фонд ЗО със Соца
        /// </summary>
        private void FrzZo_SocSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, Boolean bKorekcii, DateTime korMesec)
        {
            // Two Tip97 variants, FRZ_Soc and ZO_Soc, are handled here. Each has its own pair of
            // collections, OsD for the base and OsVn for the record amount.
            PeroCollection peraZo = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);
            decimal frzSocSum;
            // The FRZ_Soc base follows the same korMesec rule as the other bases: the whole-period
            // sum under bKorekcii, or a single month filtered with SravnenieData.ravno.
            if (korMesec == Konstanti.NullDate)
                frzSocSum = schet.SumaOsD(VidOsD.FRZ_Soc, bKorekcii);
            else
                frzSocSum = schet.SumaOsD(VidOsD.FRZ_Soc, korMesec, SravnenieData.ravno);

            // Only FRZ_Soc records are taken in this loop. The ZO_Soc records are taken by the
            // second loop.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.FRZ_Soc)
                {
                    // Equal id and percent merge. The base frzSocSum is added once for every
                    // matching record.
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    if (!rekap[RekElementi.FRZ_Soc_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.FRZ_Soc_OsD, kgp_nom].Add(RDK, new RekaptDanni(frzSocSum, 0));
                    else
                        rekap[RekElementi.FRZ_Soc_OsD, kgp_nom, RDK].suma += frzSocSum;

                    // The correction for the record's code, with accrual flag false, is discarded
                    // unless bKorekcii is true.
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);
                                            
                    // The rounded record amount plus any correction is added to the FRZ_Soc_OsVn
                    // entry for this key.
                    if (!rekap[RekElementi.FRZ_Soc_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.FRZ_Soc_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.FRZ_Soc_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }

            // The same type is fetched again, so this loop walks the same kind of records as the
            // first one, now filtered to ZO_Soc.
            peraZo = schet.pera.PeraPoTip(TIP_PERO.t97_OsVn_TYPE);
            decimal oz;
            // The ZO_Soc base is computed apart from FRZ_Soc, so the two variants never share a
            // base.
            if (korMesec == Konstanti.NullDate)
                oz = schet.SumaOsD(VidOsD.ZO_Soc, bKorekcii);
            else
                oz = schet.SumaOsD(VidOsD.ZO_Soc, korMesec, SravnenieData.ravno);

            // ZO_Soc records feed ZO_Soc_OsD and ZO_Soc_OsVn. These collections are separate from
            // the ZO_OsD and ZO_OsVn written by ZoSumi.
            for (int i = 0; i < peraZo.Count; i++)
            {
                Tip97 t97 = (Tip97)peraZo[i];
                if (t97.variant == VidOsD.ZO_Soc)
                {
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(t97.peroId, t97.procent);
                    // As in the other passes, an existing entry is increased rather than replaced,
                    // so calls for several schet objects with one kgp_nom add up.
                    if (!rekap[RekElementi.ZO_Soc_OsD, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_Soc_OsD, kgp_nom].Add(RDK, new RekaptDanni(oz, 0));
                    else
                        rekap[RekElementi.ZO_Soc_OsD, kgp_nom, RDK].suma += oz;
                    
                    // The correction is looked up whatever bKorekcii is, but only added when it is
                    // true.
                    decimal korIOst = 0;
                    if (korMesec == Konstanti.NullDate)
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, out _);
                    else
                        korIOst=schet.KorekciiPoKod(t97.kodPero, false, korMesec, SravnenieData.ravno, out _);

                    // For example, a rounded amount of 200.00 with a correction of -10.00 adds
                    // 190.00 when bKorekcii is true and 200.00 when it is false.
                    if (!rekap[RekElementi.ZO_Soc_OsVn, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.ZO_Soc_OsVn, kgp_nom].Add(RDK, new RekaptDanni(t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0), 0));
                    else
                        rekap[RekElementi.ZO_Soc_OsVn, kgp_nom, RDK].suma += t97.zakraglenaSumaPero + (bKorekcii ? korIOst : 0);
                }
            }
        }
        /// <summary>
        /// Изчислява NACH_Drugi и NACH_Vsichko
        /// </summary>
        private void DrugiNachSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, Boolean bKorekcii, DateTime korMesec)
        {
            // nachThis is this method's share of NACH_Vsichko. SocSumi adds its own summed SOC
            // total to the same entry, with key 23.
            decimal nachThis = 0;

            // The accrual-flagged records and the absences are merged into one collection, so both
            // kinds can reach NACH_Drugi.
            PeroCollection peraNach = schet.pera.NachUdr(true);
            peraNach.Dobavi(schet.otsastviq);

            // Any code listed in one of these four sumators is left out of NACH_Drugi. The sumator
            // at index 3 is the one SocSumi already sums into NACH_Vsichko, so excluding it keeps
            // those amounts from being counted twice there.
            Sumator sumOsd = schet.schetovodni.sumatoriOsd[1];
            Sumator sumZO = new Sumator(Konstanti.OsZOSumator, true, mesec);
            Sumator sumFZSoc = schet.schetovodni.sumatoriOsd[Konstanti.FZSocSumator];
            Sumator sumSoc = schet.schetovodni.sumatoriOsd[3];
            
            for (int i = 0; i < peraNach.Count; i++)
            {
                // A record counts as another accrual only when it is summed and its code and flag
                // are found in none of the four sumators.
                if (peraNach[i].sumira && !(sumOsd.SadarjaPero(peraNach[i].kodPero, peraNach[i].nachislenie) ||
                    sumZO.SadarjaPero(peraNach[i].kodPero, peraNach[i].nachislenie) ||
                    sumFZSoc.SadarjaPero(peraNach[i].kodPero, peraNach[i].nachislenie) ||
                    sumSoc.SadarjaPero(peraNach[i].kodPero, peraNach[i].nachislenie)))
                {
                    // The percent part of the key is 0, so NACH_Drugi entries are keyed by record
                    // id alone.
                    RekaptDanniKliuch RDK = new RekaptDanniKliuch(peraNach[i].peroId, 0);
                    // Rounded to two places away from zero: 7.005 becomes 7.01.
                    RekaptDanni rDanni = new RekaptDanni(Math.Round(peraNach[i].sumaPero,
                        2, MidpointRounding.AwayFromZero), peraNach[i].dniPero);
                    // KorekciiPoKod returns the correction total and gives doShowKor through its
                    // out parameter. bKorekcii decides which of the two is added.
                    decimal doShowKor = 0, korDrugNach = 0;
                    if (korMesec == Konstanti.NullDate)
                        korDrugNach=schet.KorekciiPoKod(peraNach[i].kodPero, peraNach[i].nachislenie, out doShowKor);
                    else
                        korDrugNach = schet.KorekciiPoKod(peraNach[i].kodPero, peraNach[i].nachislenie, korMesec, SravnenieData.ravno, out doShowKor);
                    
                    // For example, a sum of 300.00 with a correction of 12.00 gives 312.00 when
                    // bKorekcii is true. When it is false, doShowKor is added instead.
                    rDanni.suma += bKorekcii ? korDrugNach:doShowKor;
                    
                    // An existing entry is combined through RekaptDanni's + operator, so repeated
                    // calls with one kgp_nom add up.
                    if (!rekap[RekElementi.NACH_Drugi, kgp_nom].ContainsKey(RDK))
                        rekap[RekElementi.NACH_Drugi, kgp_nom].Add(RDK, rDanni);
                    else
                        rekap[RekElementi.NACH_Drugi, kgp_nom, RDK] =
                            rekap[RekElementi.NACH_Drugi, kgp_nom, RDK] + rDanni;

                    // The total grows by the amount including the chosen correction, the same
                    // value stored in NACH_Drugi.
                    nachThis += rDanni.suma;
                }
            }
             // peraNach is reused for the correction records, and the earlier merged collection is
             // not used again.
             peraNach = schet.korekcii.NachUdr(true);
             // This loop runs only when bKorekcii is true. It brings in corrections to accruals
             // that have no current-month record of their own. With korMesec set, a Tip99 record
             // counts only when it is for that month, as in KorekciiPoKod.
             for (int i = 0; i < peraNach.Count && bKorekcii != false; i++)
             {
                 // Any record that is not t99_CORDOP_TYPE is cast to Tip98. A record of a third
                 // type would throw InvalidCastException.
                 if (peraNach[i].tipPero == TIP_PERO.t99_CORDOP_TYPE)
                 {
                     Tip99 t99 = (Tip99)peraNach[i];
                     // The null checks on records and absences leave out codes the first loop
                     // already reached, whose corrections KorekciiPoKod added there. This keeps
                     // those corrections from being counted a second time. The same four sumators
                     // are excluded as above.
                     if (t99.korPero.sumira && (korMesec == Konstanti.NullDate || t99.mesec == korMesec) && (schet.pera[t99.korPero.kodPero, true] == null &&
                     schet.otsastviq[t99.korPero.kodPero, true] == null) &&
                     !(sumOsd.SadarjaPero(t99.korPero.kodPero, true) ||
                     sumZO.SadarjaPero(t99.korPero.kodPero, true) ||
                     sumFZSoc.SadarjaPero(t99.korPero.kodPero, true) ||
                     sumSoc.SadarjaPero(t99.korPero.kodPero, true)))
                     {
                         // The key uses the corrected record's id, so the correction merges into
                         // the same NACH_Drugi entry the accrual would have used.
                         RekaptDanniKliuch RDK = new RekaptDanniKliuch(t99.korPero.peroId, 0);
                         // The amount is taken from the correction record itself, rounded away
                         // from zero, not through KorekciiPoKod.
                         RekaptDanni rDanni = new RekaptDanni(Math.Round(t99.sumaPero,
                         2, MidpointRounding.AwayFromZero), t99.dniPero);
                         if (!rekap[RekElementi.NACH_Drugi, kgp_nom].ContainsKey(RDK))
                             rekap[RekElementi.NACH_Drugi, kgp_nom].Add(RDK, rDanni);
                         else
                             rekap[RekElementi.NACH_Drugi, kgp_nom, RDK] =
                                 rekap[RekElementi.NACH_Drugi, kgp_nom, RDK] + rDanni;

                         // Corrections taken here raise the NACH_Vsichko share just as the
                         // accruals of the first loop do.
                         nachThis += rDanni.suma;
                     }
                 }
                 else
                 {
                     // Tip98 records are not filtered by korMesec. With a correction month set,
                     // every Tip98 that passes the remaining checks is still counted.
                     Tip98 t98 = (Tip98)peraNach[i];
                     if (t98.korPero.sumira && (schet.pera[t98.korPero.kodPero, true] == null &&
                     schet.otsastviq[t98.korPero.kodPero, true] == null) &&
                     !(sumOsd.SadarjaPero(t98.korPero.kodPero, true) ||
                     sumZO.SadarjaPero(t98.korPero.kodPero, true) ||
                     sumFZSoc.SadarjaPero(t98.korPero.kodPero, true) ||
                     sumSoc.SadarjaPero(t98.korPero.kodPero, true)))
                     {
                         // The key follows the same rule as for Tip99: the corrected record's id,
                         // with percent 0.
                         RekaptDanniKliuch RDK = new RekaptDanniKliuch(t98.korPero.peroId, 0);
                         // The amount and days come from the Tip98 record, rounded to two places
                         // away from zero.
                         RekaptDanni rDanni = new RekaptDanni(Math.Round(t98.sumaPero,
                         2, MidpointRounding.AwayFromZero), t98.dniPero);
                         if (!rekap[RekElementi.NACH_Drugi, kgp_nom].ContainsKey(RDK))
                             rekap[RekElementi.NACH_Drugi, kgp_nom].Add(RDK, rDanni);
                         else
                             rekap[RekElementi.NACH_Drugi, kgp_nom, RDK] =
                                 rekap[RekElementi.NACH_Drugi, kgp_nom, RDK] + rDanni;

                         // Like the other additions, this feeds the NACH_Vsichko entry that the
                         // final step creates or increases.
                         nachThis += rDanni.suma;
                     }
                 }
             }
            // ако няма нищо в БД, ще трябва да добавим
            // NACH_Vsichko с нулеви стойности
            if (rekap[RekElementi.NACH_Vsichko, kgp_nom].Count == 0)
                rekap[RekElementi.NACH_Vsichko, kgp_nom].Add(
                    new RekaptDanniKliuch(23, 0),
                    new RekaptDanni(nachThis, 0));
            else
                rekap[RekElementi.NACH_Vsichko, kgp_nom,
                    new RekaptDanniKliuch(23, 0)].suma += nachThis;
        }

        #endregion
    }
}
