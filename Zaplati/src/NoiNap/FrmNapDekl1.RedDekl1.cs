using System;
using System.IO;
using Zaplati.ZPClasses;
using Zaplati.ZPGlobal;

namespace Zaplati.NoiNap
{
    public partial class FrmNapDekl1
    {
        /// <summary>
        /// Записва един запис на декларация №1 за периода на schet (от schet.otDen до деня на
        /// schet.doData) във файла за НОИ (spravka) и ред в справката nois.ref (spravka1), и
        /// натрупва броя на записите и сумите в danniSpr.
        /// rejim е кодът корекция на записа: 0 - редовни данни, 1 - коригиращи, 8 - заличаващи
        /// (заличаващият запис носи само данните на лицето и месеца, без суми).
        /// Редът във файла е със запетаи между полетата, текстовете са в кавички:
        /// булстат, ЕГН, вид ЕГН (0 ЕГН, 1 ЛНЧ), фамилия, инициали, месец, година, код корекция,
        /// вид осигурен, работно време (часове), код НКПД, длъжност, квалификационна група,
        /// код НКИД, дни в осигуряване, в т.ч. дни без осигурителни вноски, до NOI_ZPOMAX периода
        /// в осигуряване (от ден, до ден), показатели 17, 17.1, 19, 21, 27, вноски за ДОО, ДЗПО,
        /// ППФ, ЗО и ДОД.
        /// bBezZapis и bBezSpravka пропускат съответно реда във файла и реда в справката.
        /// </summary>
        private void RedDekl1(Schetovodna schet, int rejim, StreamWriter spravka, StreamWriter spravka1,
            bool bBezZapis, bool bBezSpravka, BackgroundWorkerMasiv worker)
        {
            KadarCollection kad = schet.ownerKad;
            if (kad == null)
                kad = new KadarCollection(schet.schetovodni.kadID, schet.rabMesec);
            int otDen = schet.otDen < 1 ? 1 : schet.otDen;
            int doDen = schet.doData.Day;
            Kadar k = kad[new DateTime(schet.rabMesec.Year, schet.rabMesec.Month, otDen)];
            if (k == null)
                k = kad[0];

            // Дни, зачетени за трудов стаж, и в т.ч. дните на обезщетения от ДОО (без вноски).
            int dni = kad.GetRabDni(otDen, doDen) - kad.GetDniBezTrSt(otDen, doDen, true);
            int dniBezVnoski = schet.DniOtsastvaPoTip(TIP_PERO.t20_BOLN_TYPE, false) +
                schet.DniOtsastvaPoTip(TIP_PERO.t21_TZ_TYPE, false) +
                schet.DniOtsastvaPoTip(TIP_PERO.t23_BREMIR_TYPE, false) +
                schet.DniOtsastvaPoTip(TIP_PERO.t24_GLD2G_TYPE, false);

            byte[,] zpo = new byte[NOI_ZPOMAX, 2];
            string otrDni = kad.otraboteniDni ?? "";
            if (otrDni.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Length > 0)
                DniZPOsig(ref zpo, otrDni, otDen, doDen, k.naz, k.VO.id == 27, k.VO.id == 85, k.bezSO);

            decimal pok17 = 0, pok17_1 = 0, pok19 = 0, pok21 = 0, pok27 = 0;
            decimal doo = 0, upf = 0, dzpo = 0, ppf = 0, zo = 0, dod = 0;
            if (rejim != 8)
            {
                // Служебните суматори на осигурителния доход: 1 - от начисления, 2 - болнични,
                // 3 - социални разходи, -1003 - ЗО за обезщетения.
                pok21 = schet.OsD(schet.SumaSumator(schet.schetovodni.sumatoriOsd[1], 1));
                pok17 = schet.SumaSumator(schet.schetovodni.sumatoriOsd[2], 2);
                pok19 = schet.SumaSumator(schet.schetovodni.sumatoriOsd[3], 3);
                pok27 = schet.SumaSumator(schet.schetovodni.sumatoriOsd[-1003], -1003);
                pok17_1 = schet.SumaPoTip(TIP_PERO.t24_GLD2G_TYPE);

                // Вноските - по суматорите на работника (-1xx) и работодателя (-5xx).
                doo = schet.SumaSumator(null, -103) + schet.SumaSumator(null, -104) + schet.SumaSumator(null, -108) +
                    schet.SumaSumator(null, -500) + schet.SumaSumator(null, -502) + schet.SumaSumator(null, -507) +
                    schet.SumaSumator(null, -512);
                upf = schet.SumaSumator(null, -501);
                dzpo = schet.SumaSumator(null, -106) + schet.SumaSumator(null, -107) +
                    schet.SumaSumator(null, -504) + schet.SumaSumator(null, -505);
                ppf = schet.SumaSumator(null, -503);
                // ЗО както в декларация №6: без суматор -116 - перата тип 47 и -105, -511.
                Sumator sum116 = new Sumator(-116, true, schet.rabMesec);
                if (sum116.pera.Count == 0)
                    zo = schet.SumaPoTip(TIP_PERO.t47_ZO_TYPE) + schet.SumaSumator(null, -105) + schet.SumaSumator(null, -511);
                else
                    zo = schet.SumaSumator(sum116, -116);
                zo += schet.SumaSumator(null, Konstanti.OsZOSumator) + schet.SumaSumator(null, -509) + schet.SumaSumator(null, -510);
                dod = schet.SumaPoTip(TIP_PERO.t40_DOD_TYPE) + schet.SumaPoTip(TIP_PERO.t41_DODI_TYPE);
            }

            if (!bBezZapis)
            {
                string inicali = (k.malkoIme.Length > 0 ? k.malkoIme.Substring(0, 1) : "") +
                    (k.prezime.Length > 0 ? k.prezime.Substring(0, 1) : "");
                spravka.Write("\"" + rab.bulstat + "\",");
                spravka.Write("\"" + k.egn + "\",");
                spravka.Write(k.lnch ? "1," : "0,");
                spravka.Write("\"" + k.familia.ToUpper() + "\",");
                spravka.Write("\"" + inicali.ToUpper() + "\",");
                spravka.Write(schet.rabMesec.ToString("MM") + ",");
                spravka.Write(schet.rabMesec.ToString("yyyy") + ",");
                spravka.Write(rejim + ",");
                spravka.Write(k.VO.id + ",");
                spravka.Write(((int)Math.Round(k.prodRabDen)) + ",");
                spravka.Write("\"" + (k.nkpd == null ? "" : k.nkpd.kod) + "\",");
                spravka.Write("\"" + (k.dlajnost == null ? "" : k.dlajnost.ime).ToUpper() + "\",");
                spravka.Write((k.kvGrupa == null ? 0 : k.kvGrupa.nom) + ",");
                spravka.Write("\"" + (k.nkid == null ? "" : k.nkid.kod) + "\",");
                spravka.Write(dni + ",");
                spravka.Write(dniBezVnoski + ",");
                for (int i = 0; i < NOI_ZPOMAX; i++)
                {
                    spravka.Write(zpo[i, 0] > 0 || zpo[i, 1] > 0 ? zpo[i, 0] + "," + zpo[i, 1] + "," : ",,");
                }
                spravka.Write(pok17.ToString("0.00") + ",");
                spravka.Write(pok17_1.ToString("0.00") + ",");
                spravka.Write(pok19.ToString("0.00") + ",");
                spravka.Write(pok21.ToString("0.00") + ",");
                spravka.Write(pok27.ToString("0.00") + ",");
                spravka.Write(doo.ToString("0.00") + ",");
                spravka.Write(dzpo.ToString("0.00") + ",");
                spravka.Write(ppf.ToString("0.00") + ",");
                spravka.Write(zo.ToString("0.00") + ",");
                spravka.WriteLine(dod.ToString("0.00"));
            }

            if (!bBezSpravka)
            {
                // *-изпратени в НОИ; К-коригиращи данни; З-заличаващи данни
                spravka1.WriteLine("{0} {1,-10} {2,-10} {3}", rejim == 1 ? "К" : (rejim == 8 ? "З" : "*"), k.slNo, k.egn, k.ime);
                spravka1.WriteLine("|{0,7}|{1,7}|{2,8}|{3,13:F2}|{4,13:F2}|{5,13:F2}|{6,13:F2}|{7,13:F2}|{8,8}|{9,9}|{10,10}|",
                    schet.rabMesec.ToString("MM.yyyy"), dni, dniBezVnoski, pok17, pok17_1, pok19, pok21, pok27,
                    k.VO.id, k.kvGrupa == null ? 0 : k.kvGrupa.nom, k.nkid == null ? "" : k.nkid.kod);
            }

            broiZapisi++;
            if (rejim == 1)
            {
                broiZapisiKor++;
                danniSpr.pok17allk += pok17;
                danniSpr.pok17_1allk += pok17_1;
                danniSpr.pok19allk += pok19;
                danniSpr.pok21allk += pok21;
                danniSpr.pok27allk += pok27;
                danniSpr.osigDooKor += doo;
                danniSpr.osigUchpfKor += upf;
                danniSpr.osigDzpoKor += dzpo;
                danniSpr.osigPpfKor += ppf;
                danniSpr.osigZoKor += zo;
                danniSpr.dodKor += dod;
            }
            else if (rejim == 8)
            {
                broiZapisiIztr++;
            }
            else
            {
                danniSpr.pok17all += pok17;
                danniSpr.pok17_1all += pok17_1;
                danniSpr.pok19all += pok19;
                danniSpr.pok21all += pok21;
                danniSpr.pok27all += pok27;
                danniSpr.osigDoo += doo;
                danniSpr.osigUchpf += upf;
                danniSpr.osigDzpo += dzpo;
                danniSpr.osigPpf += ppf;
                danniSpr.osigZo += zo;
                danniSpr.dod += dod;
            }
        }
    }
}
