using System;

namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Платеният отпуск на служителя за година: полагаем (полето от личния състав с източник
    /// LSPlatenOtpusk, индекс 1, за годината), използван (дните платен отпуск в старите суми за
    /// месеците на годината), натрупан до работния месец (полагаемият по 1/12 на месец, както го
    /// смятат рекапитулацията и справките) и остатък. Полета по индекс (pi_index на източника):
    /// 0 - година, 1 - полагаем, 2 - използван, 3 - натрупан, 4 - неизползван натрупан, 5 -
    /// остатък.
    /// </summary>
    [ImeGrupa("Платен отпуск", new string[] { "Година::3:4", "Полагаем::3:3", "Използван::3:3",
        "Натрупан::3:3", "Неизползван натрупан::3:3", "Остатък::3:3" }, "")]
    public class LSPlatenOtpusk
    {
        private int iGodina;
        private int iPolagast;
        private int iIzpolzvan;
        private int iMeseci;

        public LSPlatenOtpusk(KadarCollection kc, int godina)
        {
            iGodina = godina;
            if (kc == null)
                return;
            iMeseci = godina < kc.rabMesec.Year ? 12 : (godina == kc.rabMesec.Year ? kc.rabMesec.Month : 0);

            // The stored entitlement, not kc.LS: building kc.LS computes this group's other fields
            // through this constructor again.
            iPolagast = LS_pole.PolagaemPO(kc.kadID, godina, kc.rabMesec);

            StariSumiGodina ssg = kc.stariSumi[godina];
            if (ssg != null)
            {
                for (int m = 0; m < 12; m++)
                    iIzpolzvan += ssg[m].plOtpDni;
            }
        }

        public int godina
        {
            get { return iGodina; }
        }

        public int polagast
        {
            get { return iPolagast; }
        }

        public int izpolzvan
        {
            get { return iIzpolzvan; }
        }

        public int ostatak
        {
            get { return iPolagast - iIzpolzvan; }
        }

        public object this[int index, TipDanni tip]
        {
            get
            {
                switch (index)
                {
                    case 0: return iGodina;
                    case 1: return iPolagast;
                    case 2: return iIzpolzvan;
                    case 3: return iPolagast * iMeseci / 12;
                    case 4: return Math.Max(iPolagast * iMeseci / 12 - iIzpolzvan, 0);
                    case 5: return ostatak;
                    default: return 0;
                }
            }
        }
    }
}
