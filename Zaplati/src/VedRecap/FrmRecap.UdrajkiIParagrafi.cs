/*
 * Builds recap figures for one form: helper methods add an accounting record's deductions,
 * corrections without a base pero, staff counts, day fractions and paid-leave balances into a
 * Rekapt store addressed by element, kgp_nom and a RekaptDanniKliuch, each time either creating
 * the entry or adding to it. PoParagrafi runs under a BackgroundWorker and unpacks its settings
 * from a positional array. For every month, paragraph and employee it slices the first accounting
 * record into the periods from Kadar.KadKSO and computes the paragraph over each slice. It then
 * merges the result by name into the shared obstiParag list under a lock. Dispose releases the
 * designer components.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;
using System.ComponentModel;
using SqlServerLib;
using Platejni;
using Pechat;
using Sdelno;

namespace Zaplati.VedRecap
{
    public partial class FrmRecap : Form
    {
        /// <summary>
        /// Adds one accounting record's summing entries and TIP_55 entries to the recap. When a
        /// TIP_55 entry is from the employer, its rounded amount plus its correction share goes to
        /// T55_RAB and the key-35 UDRRAB_Vsichko total. Any other entry goes to UDR and the key-25
        /// UDR_Vsichko total. Entries are keyed (peroId, 0), so the same pero from several records
        /// or employees builds up in one row.
        /// </summary>
        private void UdrajkiSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, bool bKorekcii, DateTime korMesec)
        {
            // Running total of what went into UDR during the loop; it is written to UDR_Vsichko
            // once, after the loop.
            decimal udrRabsum=0;
            PeroCollection cUdr = schet.pera.NachUdr(false);
            RekaptDanniKliuch rdKey;
            RekaptDanni rdVal;
            decimal norm=0, korNorm = 0;
            foreach (Pero p in cUdr)
            {
                // Entries that neither sum nor are TIP_55 add nothing, not even to the totals.
                if (p.sumira || p.tipPero == TIP_PERO.t55_PZ_TYPE)
                {
                    rdKey = new RekaptDanniKliuch(p.peroId, 0);
                    // The amount is rounded to two places, half away from zero, before the
                    // correction is added, e.g. 12.345 becomes 12.35.
                    rdVal = new RekaptDanni(Math.Round(p.sumaPero, 2, MidpointRounding.AwayFromZero), p.dniPero);
                    norm = 0;
                    korNorm = 0;
                    // Without a correction month the overload without a date is used; with
                    // korMesec set, the month overload compares against it with
                    // SravnenieData.ravno.
                    if (korMesec == Konstanti.NullDate)
                    {
                        korNorm = schet.KorekciiPoKod(p.kodPero, p.nachislenie, out norm);
                    }
                    else
                    {
                        korNorm = schet.KorekciiPoKod(p.kodPero, p.nachislenie, korMesec, SravnenieData.ravno, out norm);
                    }
                    // KorekciiPoKod returns one amount and sets norm through out. bKorekcii
                    // decides which of the two is added.
                    rdVal.suma += bKorekcii ? korNorm : norm;

                    // The cast to Tip55 is reached only for TIP_55 entries, because && stops first
                    // on any other type.
                    if (p.tipPero == TIP_PERO.t55_PZ_TYPE && ((Tip55)p).otRabotodatel)
                    {
                        if (!rekap[RekElementi.T55_RAB, kgp_nom].ContainsKey(rdKey))
                        {
                            rekap[RekElementi.T55_RAB, kgp_nom].Add(rdKey, rdVal);
                        }
                        else
                        {
                            rekap[RekElementi.T55_RAB, kgp_nom, rdKey] += rdVal;
                        }
                        // UDRRAB_Vsichko holds a single key-35 total: the first employer TIP_55
                        // amount creates it, and later ones add to its suma.
                        if (rekap[RekElementi.UDRRAB_Vsichko, kgp_nom].Count == 0)
                        {
                            rekap[RekElementi.UDRRAB_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(35, 0), new RekaptDanni(rdVal.suma, 0));
                        }
                        else
                        {
                            rekap[RekElementi.UDRRAB_Vsichko, kgp_nom, new RekaptDanniKliuch(35, 0)].suma+=rdVal.suma;
                        }
                    }
                    else
                    {
                        if (!rekap[RekElementi.UDR, kgp_nom].ContainsKey(rdKey))
                        {
                            rekap[RekElementi.UDR, kgp_nom].Add(rdKey, rdVal);
                        }
                        else
                        {
                            rekap[RekElementi.UDR, kgp_nom, rdKey] += rdVal;
                        }
                        // Only amounts placed in UDR count toward the key-25 total; employer
                        // TIP_55 amounts stay out of it.
                        udrRabsum +=  rdVal.suma;

                    }
                   
                }               
            }
            // The key-25 total is written even when no entry qualified, so after every call a row
            // exists, possibly with zero.
            if (rekap[RekElementi.UDR_Vsichko, kgp_nom].Count == 0)
            {
                rekap[RekElementi.UDR_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(25, 0), new RekaptDanni(udrRabsum, 0));
            }
            else
            {
                rekap[RekElementi.UDR_Vsichko, kgp_nom, new RekaptDanniKliuch(25, 0)].suma += udrRabsum;
            }
        }
        /// <summary>
        /// Adds correction entries from schet.korekcii to the recap. Summing TIP_99 and TIP_98
        /// corrections go to UDR under the base pero's id and into the key-25 UDR_Vsichko total.
        /// Non-summing TIP_99 corrections of a TIP_97 base with a positive percent go to one of
        /// three OsVn elements, keyed by (peroId, percent).
        /// </summary>
        private void KorekciiBezOsnovnoPero(Rekapt rekap, Schetovodna schet, int kgp_nom, DateTime mesec, bool bKorekcii, DateTime korMesec)
        {
            decimal stojnost = 0;
            RekaptDanniKliuch rdKey;
            RekaptDanni rdVal;
            PeroCollection c = schet.korekcii.NachUdr(false);
            foreach (Pero p in c)
            {
                // With bKorekcii false every item is skipped, so the call only adds zero to the
                // key-25 total.
                if (bKorekcii == false)
                    continue;

                // Corrections whose base pero code is found in schet.pera are skipped. This keeps
                // the method to corrections whose base pero is not in the record.
                if (p.tipPero==TIP_PERO.t99_CORDOP_TYPE && schet.pera[((Tip99)p).korPero.kodPero, false] != null)
                    continue;
                if (p.tipPero == TIP_PERO.t98_CORRECT_TYPE && schet.pera[((Tip98)p).korPero.kodPero, false] != null)
                    continue;
                // With korMesec set, a TIP_99 correction for another month is skipped, as in
                // KorekciiPoKod.
                if (p.tipPero == TIP_PERO.t99_CORDOP_TYPE && korMesec != Konstanti.NullDate && ((Tip99)p).mesec != korMesec)
                    continue;

                // Any item that is not TIP_99 falls to the else branch and is cast to Tip98.
                if (p.tipPero==TIP_PERO.t99_CORDOP_TYPE)
                {
                    Tip99 p99;
                    p99 = (Tip99)p;
                    // Uses the already rounded zakraglenaSumaPero, unlike UdrajkiSumi, which
                    // rounds sumaPero itself.
                    rdVal = new RekaptDanni(p99.zakraglenaSumaPero, p99.dniPero);

                    if (p.sumira)
                    {
                        rdKey = new RekaptDanniKliuch(p99.korPero.peroId, 0);
                        if (!rekap[RekElementi.UDR, kgp_nom].ContainsKey(rdKey))
                        {
                            rekap[RekElementi.UDR, kgp_nom].Add(rdKey, rdVal);
                        }
                        else
                        {
                            rekap[RekElementi.UDR, kgp_nom, rdKey] += rdVal;
                        }
                        stojnost += rdVal.suma;
                    }
                    else
                    {
                        // Non-summing TIP_99 corrections count only when their base is a TIP_97
                        // entry with a positive percent, and they never enter the key-25 total.
                        if (p99.korPero.tipPero == TIP_PERO.t97_OsVn_TYPE && p99.pero97Procent>0)
                        {
                            // The percent is part of the key, so one base pero at 10 and at 20
                            // percent gives two separate rows.
                            rdKey = new RekaptDanniKliuch(p99.korPero.peroId, (decimal)p99.pero97Procent);
                            // pero97OsD picks the target element; any value other than FRZ,
                            // SocialniR or chl222 leaves the correction out.
                            switch (p99.pero97OsD)
                            {
                                case VidOsD.FRZ:
                                    if (!rekap[RekElementi.FRZ_OsVn, kgp_nom].ContainsKey(rdKey))
                                    {
                                        rekap[RekElementi.FRZ_OsVn, kgp_nom].Add(rdKey, rdVal);
                                    }
                                    else
                                    {
                                        rekap[RekElementi.FRZ_OsVn, kgp_nom, rdKey] += rdVal;
                                    }
                                    break;
                                case VidOsD.SocialniR:
                                    if (!rekap[RekElementi.SOC_OsVn, kgp_nom].ContainsKey(rdKey))
                                    {
                                        rekap[RekElementi.SOC_OsVn, kgp_nom].Add(rdKey, rdVal);
                                    }
                                    else
                                    {
                                        rekap[RekElementi.SOC_OsVn, kgp_nom, rdKey] += rdVal;
                                    }
                                    break;
                                case VidOsD.chl222:
                                    if (!rekap[RekElementi.KT222_OsVn, kgp_nom].ContainsKey(rdKey))
                                    {
                                        rekap[RekElementi.KT222_OsVn, kgp_nom].Add(rdKey, rdVal);
                                    }
                                    else
                                    {
                                        rekap[RekElementi.KT222_OsVn, kgp_nom, rdKey] += rdVal;
                                    }
                                    break;
                            }
                        }
                       
                    }

                }
                else
                {
                    Tip98 p98;
                    p98 = (Tip98)p;

                    // Non-summing TIP_98 corrections are ignored.
                    if (p.sumira)
                    {
                        rdKey = new RekaptDanniKliuch(p98.korPero.peroId, 0);
                        rdVal = new RekaptDanni(p98.zakraglenaSumaPero, p98.dniPero);
                        if (!rekap[RekElementi.UDR, kgp_nom].ContainsKey(rdKey))
                        {
                            rekap[RekElementi.UDR, kgp_nom].Add(rdKey, rdVal);
                        }
                        else
                        {
                            rekap[RekElementi.UDR, kgp_nom, rdKey] += rdVal;
                        }
                        stojnost += rdVal.suma;
                    }
                }
            }
            // The key-25 entry is shared with UdrajkiSumi, so for the same rekap and kgp_nom both
            // methods add into one total.
            if (rekap[RekElementi.UDR_Vsichko, kgp_nom].Count == 0)
            {
                rekap[RekElementi.UDR_Vsichko, kgp_nom].Add(new RekaptDanniKliuch(25, 0), new RekaptDanni(stojnost, 0));
            }
            else
            {
                rekap[RekElementi.UDR_Vsichko, kgp_nom, new RekaptDanniKliuch(25, 0)].suma += stojnost;
            }
        }
        /// <summary>
        /// Adds one accounting record's staff figures: nominal days (key 27), headcounts (keys 28
        /// and 29) and two fractions of the month (keys 30 and 31). For IsUvo employees the day
        /// figures are zero and no headcount is added, but the key-31 share is still added.
        /// </summary>
        private void DanniSlujiteli(Rekapt rekap, Schetovodna schet, int kgp_nom)
        {
            decimal otrabD;
            bool bUVO = schet.ownerKad.IsUvo();
            decimal nominD = 0;
            // nominD stays 0 for IsUvo employees; otherwise GetOtrDni counts from otDen to the day
            // of doData.
            if (!bUVO)
            {
                nominD = schet.ownerKad.GetOtrDni(schet.otDen, schet.doData.Day);
            }

            // Below five working days (prodRabDen) on otData, the day count is halved, e.g. 20
            // becomes 10.
            if (schet.ownerKad[schet.otData].prodRabDen < 5)
                nominD /= 2;
            if (!rekap[RekElementi.OtrDni, kgp_nom].ContainsKey(new RekaptDanniKliuch(27, 0)))
            {
                rekap[RekElementi.OtrDni, kgp_nom].Add(new RekaptDanniKliuch(27, 0), new RekaptDanni(nominD, 0));
            }
            else
            {
                rekap[RekElementi.OtrDni, kgp_nom, new RekaptDanniKliuch(27, 0)].suma += nominD;
            }
            // Headcounts are added only for the record with index 0, so an employee with several
            // records is counted once.
            if (schet.ixClSchetovodna == 0)
            {
                if (!bUVO)
                {
                    if (!rekap[RekElementi.BroiKad, kgp_nom].ContainsKey(new RekaptDanniKliuch(28, 0)))
                    {
                        rekap[RekElementi.BroiKad, kgp_nom].Add(new RekaptDanniKliuch(28, 0), new RekaptDanni(0, 1));
                    }
                    else
                    {
                        rekap[RekElementi.BroiKad, kgp_nom, new RekaptDanniKliuch(28, 0)].stoinost += 1;
                    }
                }
                // An employee whose pol equals 2 is also counted under key 29.
                if (schet.ownerKad[0].pol == 2 && !schet.ownerKad.IsUvo())
                {
                    if (!rekap[RekElementi.BroiKad_jeni, kgp_nom].ContainsKey(new RekaptDanniKliuch(29, 0)))
                    {
                        rekap[RekElementi.BroiKad_jeni, kgp_nom].Add(new RekaptDanniKliuch(29, 0), new RekaptDanni(0, 1));
                    }
                    else
                    {
                        rekap[RekElementi.BroiKad_jeni, kgp_nom, new RekaptDanniKliuch(29, 0)].stoinost += 1;
                    }
                }
            }


            int DneviVMesec = DateTime.DaysInMonth(schet.rabMesec.Year, schet.rabMesec.Month);
            int NarRedBezTS, MatDen;
            decimal sredS;
            // MatDen sums the absence days of the three Mat_ types. It is subtracted from worked
            // days and also reported on its own under key 31.
            MatDen = schet.DniOtsastvaPoTipKal(TIP_PERO.Mat_30dni, false) + schet.DniOtsastvaPoTipKal(TIP_PERO.Mat_45dni, false) + schet.DniOtsastvaPoTipKal(TIP_PERO.Mat_395dni, false);
            // Calendar days of the period with both ends included, e.g. the 1st to the 30th gives
            // 30.
            otrabD = (schet.doData - schet.otData).Days + 1;
            NarRedBezTS = schet.ownerKad.GetDniBezTrSt(schet.otDen, schet.doData.Day, true);
            if (!bUVO)
            {
                // Example: 30 calendar days, 0 NarRedBezTS, 3 Otsastvie days, 0 second-employer
                // days and 5 Mat days leave 22.
                otrabD = otrabD - NarRedBezTS - schet.DniOtsastvaPoTipKal(TIP_PERO.Otsastvie, false) - schet.DniOtsastvaPoTipKal(TIP_PERO.Otsastvie_vtoriZaeti, false)-MatDen;                
                
            }
            else
            {
                otrabD = 0;
            }
            sredS = 0;
            // Fraction of the month worked, e.g. 22 / 30 = 0.7333. Below five working days the
            // count is halved first: 11 / 30 = 0.3667.
            if (schet.ownerKad[schet.otData].prodRabDen < 5)
            {
                sredS = (otrabD/2) / DneviVMesec;
            }
            else
            {
                sredS = otrabD / DneviVMesec;
            }
            if (!rekap[RekElementi.SSS, kgp_nom].ContainsKey(new RekaptDanniKliuch(30, 0)))
            {
                rekap[RekElementi.SSS, kgp_nom].Add(new RekaptDanniKliuch(30, 0), new RekaptDanni(sredS, 0));                
            }
            else
            {
                rekap[RekElementi.SSS, kgp_nom, new RekaptDanniKliuch(30, 0)].suma += sredS;
            }
            if (!rekap[RekElementi.SSS_maiki, kgp_nom].ContainsKey(new RekaptDanniKliuch(31, 0)))
            {
                // The cast to decimal keeps the fraction: 5 Mat days in a 30-day month add 0.1667,
                // not the 0 an int division would give.
                rekap[RekElementi.SSS_maiki, kgp_nom].Add(new RekaptDanniKliuch(31, 0), new RekaptDanni((decimal)MatDen / DneviVMesec, 0));
            }
            else
            {
                rekap[RekElementi.SSS_maiki, kgp_nom, new RekaptDanniKliuch(31, 0)].suma += (decimal)MatDen / DneviVMesec;
            }
        }
        /// <summary>
        /// Пресмятане на остатъка и резерва от платен отпуск
        /// </summary>
        private void POSumi(Rekapt rekap, Schetovodna schet, int kgp_nom, int[] kodPolagaemPO, int[] kodOstatakPO)
        {
            // IsUvo employees get no paid-leave figures at all.
            bool bUVO = schet.ownerKad.IsUvo();
            if (bUVO)
                return;
            // This one day rate from Tip11SumaDen prices every day count below, for the current
            // and earlier years alike. Each product is rounded to two places, half away from zero.
            decimal dSumaEdinNote = Otsastvie.Tip11SumaDen(schet,schet.rabMesec,true,10,true);
            // Only the employee's last accounting record adds leave figures, so they are counted
            // once per employee.
            if (schet.ixClSchetovodna != schet.schetovodni.Count - 1)
                return;
            
            LSPlatenOtpusk lsPO = new LSPlatenOtpusk(schet.ownerKad, schet.rabMesec.Year);
            // Leave accrued to date is the yearly polagast spread over 12 months times the month
            // number, e.g. 20 / 12 * 6 = 10 days in the sixth month. Used days (izpolzvan) are
            // then taken off, and a negative result becomes 0.
            double polaganeMes = lsPO.polagast / 12.0;
            double polaganPoMesec = polaganeMes * schet.rabMesec.Month;
            int rezerv = lsPO.ostatak;
            double ostatakPO = polaganPoMesec - lsPO.izpolzvan;
            if (ostatakPO < 0)
                ostatakPO = 0;

            RekaptDanniKliuch rdKey;
            rdKey = new RekaptDanniKliuch(37, 0);
            if (!rekap[RekElementi.PO_Ostatak, kgp_nom].ContainsKey(rdKey))
            {
                // The int cast truncates the day count, but the amount uses the full fraction. In
                // the fifth month with none used, 20 / 12 * 5 = 8.33 days gives stoinost 8 but
                // suma 8.33 times the rate.
                rekap[RekElementi.PO_Ostatak, kgp_nom].Add(rdKey, new RekaptDanni(Math.Round((decimal)ostatakPO * dSumaEdinNote, 2, MidpointRounding.AwayFromZero), (int)ostatakPO));
            }
            else
            {
                rekap[RekElementi.PO_Ostatak, kgp_nom, rdKey].suma += Math.Round((decimal)ostatakPO * dSumaEdinNote, 2, MidpointRounding.AwayFromZero);
                rekap[RekElementi.PO_Ostatak, kgp_nom, rdKey].stoinost += (int)ostatakPO;
            }

            // Key (36, 0) holds the current year's ostatak; keys (36, 1) to (36, 3) below hold the
            // three years before it.
            rdKey = new RekaptDanniKliuch(36, 0);
            if (!rekap[RekElementi.PO_Rezerva, kgp_nom].ContainsKey(rdKey))
            {
                rekap[RekElementi.PO_Rezerva, kgp_nom].Add(rdKey, new RekaptDanni(Math.Round((decimal)rezerv * dSumaEdinNote, 2, MidpointRounding.AwayFromZero), rezerv));
            }
            else
            {
                rekap[RekElementi.PO_Rezerva, kgp_nom, rdKey].suma += Math.Round((decimal)rezerv * dSumaEdinNote, 2, MidpointRounding.AwayFromZero);
                rekap[RekElementi.PO_Rezerva, kgp_nom, rdKey].stoinost += rezerv;
            }

            // Each earlier year gets its own LSPlatenOtpusk, and its entry is written even when
            // ostatak is zero.
            for (int i = 1; i <= 3; i++)
            {
                lsPO = new LSPlatenOtpusk(schet.ownerKad, schet.rabMesec.Year - i);
                rdKey = new RekaptDanniKliuch(36, i);
                rezerv = lsPO.ostatak;
                if (!rekap[RekElementi.PO_Rezerva, kgp_nom].ContainsKey(rdKey))
                {
                    rekap[RekElementi.PO_Rezerva, kgp_nom].Add(rdKey, new RekaptDanni(Math.Round((decimal)rezerv * dSumaEdinNote, 2, MidpointRounding.AwayFromZero), rezerv));
                }
                else
                {
                    rekap[RekElementi.PO_Rezerva, kgp_nom, rdKey].suma += Math.Round((decimal)rezerv * dSumaEdinNote, 2, MidpointRounding.AwayFromZero);
                    rekap[RekElementi.PO_Rezerva, kgp_nom, rdKey].stoinost += rezerv;
                }
            }

            // Year 2009 is added under (36, 9) only from 2013 on, where the loop above reaches
            // back no further than 2010, so that year is never counted twice. A zero ostatak adds
            // nothing.
            lsPO = new LSPlatenOtpusk(schet.ownerKad, 2009);
            if (schet.rabMesec.Year >= 2013 && lsPO.ostatak > 0)
            {
                rezerv = lsPO.ostatak;
                rdKey = new RekaptDanniKliuch(36, 9);
                if (!rekap[RekElementi.PO_Rezerva, kgp_nom].ContainsKey(rdKey))
                {
                    rekap[RekElementi.PO_Rezerva, kgp_nom].Add(rdKey, new RekaptDanni(Math.Round((decimal)rezerv * dSumaEdinNote, 2, MidpointRounding.AwayFromZero), rezerv));
                }
                else
                {
                    rekap[RekElementi.PO_Rezerva, kgp_nom, rdKey].suma += Math.Round((decimal)rezerv * dSumaEdinNote, 2, MidpointRounding.AwayFromZero);
                    rekap[RekElementi.PO_Rezerva, kgp_nom, rdKey].stoinost += rezerv;
                }
            }
        }

        /// <summary>
        /// метод за реализиране на множествена рекапитулация по параграфи
        /// </summary>
        /// <param name="worker">обект използван за комуникация между нишката, в която се изпълнява метода и основната нишка на програмата(Препратка към BackgroundWorker на метода)</param>
        [RazdelqneSpravka]
        private void PoParagrafi(BackgroundWorker worker, DoWorkEventArgs e, object[] param)
        {
            // param is positional: 0 holds the employees, 1 the flag bits, 2 the birth filter, 3
            // and 4 the first and last month, 6 the paragraph names, 7 the user name and the
            // optional 8 a set of base pera.
            KadriPoRedCollection listKad = (KadriPoRedCollection)param[0];
            // Bit 0x01 turns on corrections, 0x02 bPropDni and 0x04 bSamoNalog; e.g. 5 sets
            // corrections and bSamoNalog and leaves bPropDni false.
            bool bKorekcii = ((int)param[1] & 0x01) != 0 ? true : false;
            bool bPropDni = ((int)param[1] & 0x02) != 0 ? true : false;
            bool bSamoNalog = ((int)param[1] & 0x04) != 0 ? true : false;
            FilterRodeni rodeni = (FilterRodeni)param[2];
            DateTime mesecOt = (DateTime)param[3];
            DateTime mesecDo = (DateTime)param[4];
            List<string> parList = (List<string>)param[6];
            PeroCollection peraOsnovni;

            // With no ninth element, or null in it, the empty collection turns off the pera
            // filtering further down.
            if (param.Length > 8 && param[8] != null)
            {
                peraOsnovni = (PeroCollection)param[8];
            }
            else
            {
                peraOsnovni = new PeroCollection();
            }


            string username = (string)param[7];

            // Corrections are used only when a single month is recapped; any longer range clears
            // the flag.
            if (mesecDo > mesecOt)
            {
                bKorekcii = false;
            }
            int i;
            // sExc is the caption of every warning this method shows, and its text follows the two
            // checkboxes.
            string sExc = "Рекапитуалция по параграфи";
            if (!ckbParAvans.Checked)
            {
                sExc += mesecOt == mesecDo ? " за м. " + mesecOt.ToString("MMM, yyyyг.") : " за периода: " + mesecOt.ToString("MMM, yyyyг.") + " - " + mesecDo.ToString("MMM, yyyyг.");
            }
            else if (!ckbSledvastMes.Checked)
            {
                sExc += " за аванс" + (mesecOt == mesecDo ? " за м. " + mesecOt.ToString("MMM, yyyyг.") : " за периода: " + mesecOt.ToString("MMM, yyyyг.") + " - " + mesecDo.ToString("MMM, yyyyг."));
            }
            else
            {
                 sExc += " за аванс следващ месец" + (mesecOt == mesecDo ? " за м. " + mesecOt.ToString("MMM, yyyyг.") : " за периода: " + mesecOt.ToString("MMM, yyyyг.") + " - " + mesecDo.ToString("MMM, yyyyг."));
            }
           
            // Months run from mesecOt through mesecDo inclusive, one AddMonths(1) step at a time.
            for (DateTime mesec = mesecOt; mesec <= mesecDo; mesec = mesec.AddMonths(1))
            {
                for (i = 0; i < parList.Count; i++)
                {
                    Paragraf par = new Paragraf(parList[i], mesec);

                    // A par_id below 1 shows a warning and skips that paragraph for that month
                    // only.
                    if (par.par_id < 1)
                    {                        
                        MessageBox.Show("В месец " + mesec.ToString("MMM, yyyyг.") + " няма параграф " + parList[i] + "!", sExc, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (!bPropDni || (par.SadarjaTip97() && par.SadarjaAvans()))
                    {
                        // Employees are processed only when bPropDni is off, or when both
                        // SadarjaTip97 and SadarjaAvans are true for the paragraph.
                        for (int j = 0; j < listKad.Count; j++)
                        {
                            // Cancellation is checked once per employee; paragraphs already merged
                            // into obstiParag stay there after the return.
                            if (worker.CancellationPending)
                            {
                                e.Cancel = true;
                                return;
                            }
                            // The birth filters apply when either the user's filter or the
                            // paragraph's own filter is not bezuslovno. An employee with a null
                            // birth date is then warned about and skipped.
                            if (rodeni != FilterRodeni.bezuslovno || par.rodeni != FilterRodeni.bezuslovno)
                            {
                                if (listKad[j].dataRajdane == Konstanti.NullDate)
                                {
                                    MessageBox.Show("Невалидна дата на раждане, служителят " + listKad[j] + ", сл.№ " + listKad[j].kadSlNo + ", ЕГН " + listKad[j].EGN + " се пропуска!", sExc, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    continue;
                                }
                                // With predi60 chosen, only employees born before 1960 and only
                                // predi60 paragraphs pass; sled59 works the other way round.
                                if (rodeni == FilterRodeni.predi60 && (listKad[j].dataRajdane.Year >= 1960 || par.rodeni != FilterRodeni.predi60))
                                {
                                    continue;
                                }
                                if (rodeni == FilterRodeni.sled59 && (listKad[j].dataRajdane.Year < 1960 || par.rodeni != FilterRodeni.sled59))
                                {
                                    continue;
                                }
                                // The paragraph's own filter holds whatever the user chose: an
                                // employee born in 1965 never enters a predi60 paragraph, even
                                // under bezuslovno.
                                if (listKad[j].dataRajdane.Year >= 1960 && par.rodeni == FilterRodeni.predi60)
                                {
                                    continue;
                                }
                                if (listKad[j].dataRajdane.Year < 1960 && par.rodeni == FilterRodeni.sled59)
                                {
                                    continue;
                                }
                            }
                            int[] otMesec = null, doMesec = null;
                            // KadKSO fills otMesec and doMesec, and one pass of the k loop runs
                            // for each otMesec entry.
                            Kadar.KadKSO(listKad[j].kadID, mesec, out otMesec, out doMesec);

                            for (int k = 0; k < otMesec.Length; k++)
                            {
                                // Nothing is computed for a period whose otMesec value makes ImaVO
                                // return false.
                                if (par.ImaVO(otMesec[k]))
                                {
                                    List<string> progres = new List<string>();
                                    progres.Add(mesec.ToString("MMM, yyyyг."));
                                    progres.Add(par.ime);
                                    progres.Add(listKad[j].kadSlNo + ", " + listKad[j].ime);
                                    // Progress is the employee's position as a percentage, e.g.
                                    // the 3rd of 8 gives (int)37.5 = 37. The list carries the
                                    // month, paragraph and employee for display.
                                    worker.ReportProgress((int)((float)(j + 1) / (float)listKad.Count * 100), progres);
                                    Application.DoEvents();
                                    SchetovodnaCollection schetovodni;
                                    // Records are loaded by kadID in slujitel mode, and otherwise
                                    // by kadSlNo together with the user name.
                                    if (Global.usrSettings.rejimSpravki == RejimSpravki.slujitel)
                                    {
                                        schetovodni = new SchetovodnaCollection(listKad[j].kadID, mesec, false);
                                    }
                                    else
                                    {                                        
                                        schetovodni = new SchetovodnaCollection(listKad[j].kadSlNo, mesec, username);
                                    }

                                    // With base pera given, every record's otsastviq is cleared
                                    // and each pero not in peraOsnovni is removed, except for the
                                    // seven types listed.
                                    if (peraOsnovni.Count > 0)
                                    {
                                        for(int sh=0;sh<schetovodni.Count;sh++){
                                        schetovodni[sh].otsastviq.Clear();
                                            for (int h = 0; h < schetovodni[sh].pera.Count; h++)
                                            {
                                                if (!peraOsnovni.SadarjaPero(schetovodni[sh].pera[h]) && schetovodni[sh].pera[h].tipPero != TIP_PERO.TIP_MaternitetBezOsiguriavanePoSt6 && schetovodni[sh].pera[h].tipPero != TIP_PERO.t97_OsVn_TYPE && schetovodni[sh].pera[h].tipPero != TIP_PERO.t40_DOD_TYPE && schetovodni[sh].pera[h].tipPero != TIP_PERO.t47_ZO_TYPE && schetovodni[sh].pera[h].tipPero != TIP_PERO.t41_DODI_TYPE && schetovodni[sh].pera[h].tipPero != TIP_PERO.t43_AVANSDOM_TYPE && schetovodni[sh].pera[h].tipPero != TIP_PERO.t96_OsD_TYPE)
                                                {
                                                    // RemoveAt(h--) steps the index back, so the element
                                                    // that moves into position h is checked next instead
                                                    // of skipped.
                                                    schetovodni[sh].pera.RemoveAt(h--);
                                                }
                                            }
                                        }
                                    }

                                    // Only the first record gets the corrections flag, and only it
                                    // is sliced below; the other records are just filtered above.
                                    schetovodni[0].vkliucheniKorekcii = bKorekcii;
                                    Schetovodna schet;
                                    // A single period covers the whole month, from day 1 to
                                    // DaysInMonth.
                                    if (otMesec.Length == 1)//kad e v KSO, koito pokrivat celiq mesec
                                    {
                                        schet = schetovodni[0].SazdaiPeriod(1, DateTime.DaysInMonth(mesec.Year, mesec.Month));
                                    }
                                    else
                                    {
                                        // With several periods the slices use doMesec values as
                                        // start days and doMesec[0] is not read. For example, {x,
                                        // 11, 21} in a 30-day month gives 1-10 for k 0, 11-20 for
                                        // k 1 and 21-30 for k 2.
                                        if (k == 0)//1вия period v meseca
                                        {
                                            schet = schetovodni[0].SazdaiPeriod(1, doMesec[k + 1] - 1);
                                        }
                                        else if (k == otMesec.Length - 1)//poslednii period v meseca
                                        {
                                            schet = schetovodni[0].SazdaiPeriod(doMesec[doMesec.Length - 1], DateTime.DaysInMonth(mesec.Year, mesec.Month));
                                        }
                                        else
                                        {
                                            schet = schetovodni[0].SazdaiPeriod(doMesec[k], doMesec[k + 1] - 1);
                                        }
                                    }

                                    // With bPropDni off every slice is computed; otherwise only
                                    // slices for which PokajiPriAvans returns true.
                                    if ((par.PokajiPriAvans(schet) || !bPropDni))
                                    {
                                        par.SmetniParagraf(schet, bSamoNalog, bKorekcii, mesecOt);
                                        // obstiParag keeps one entry per paragraph name across all
                                        // months and employees. A match is added to with +=, and
                                        // otherwise a new Paragraf built from par is appended. The
                                        // lock keeps other code that locks the same list from
                                        // seeing it mid-update.
                                        lock (obstiParag)
                                        {
                                            int ob;
                                            for (ob = 0; ob < obstiParag.Count; ob++)
                                            {
                                                if (obstiParag[ob].ime == par.ime)
                                                {
                                                    obstiParag[ob] += par;
                                                    break;
                                                }
                                            }
                                            // ob equals Count only when the loop ended without a
                                            // break, meaning no entry with this name exists yet.
                                            if (ob == obstiParag.Count)
                                            {
                                                obstiParag.Add(new Paragraf(par));
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                    
                }
            }
        }

        /// <summary>
        /// Disposes the designer's components container only on an explicit dispose, then lets Form
        /// release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
