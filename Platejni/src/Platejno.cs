/*
 * Holds the data for one payment order in private fields, each behind a plain get/set property,
 * and derives printable text from them on every read. Properties ending in Intervali space out
 * IBANs and the payment-type code through VmakniIntervali. The date Text properties turn unset
 * dates into blanks. sumaSlovom spells the amount in Bulgarian words through SumaSlovom, which
 * calls the recursive Cifri for the millions, thousands and units groups. Two static dictionaries,
 * filled once by the static constructor, map numeric document-kind and fee codes to Bulgarian
 * labels.
 */
namespace Platejni
{
    using System;
    using System.Collections.Generic;

    public class Platejno
    {
        /// <summary>
        /// Runs once before first use of the class. Both tables map code 0 to an empty label. The
        /// document-kind table has no keys 7 or 8, so indexing it with those codes throws
        /// KeyNotFoundException.
        /// </summary>
        static Platejno()
        {
            dicVidDokument = new Dictionary<int, string>();

            dicVidDokument.Add(0, "");
            dicVidDokument.Add(1, "декларация");
            dicVidDokument.Add(2, "ревизионен акт");
            dicVidDokument.Add(3, "наказ. постановление");
            dicVidDokument.Add(4, "авансова вноска");
            dicVidDokument.Add(5, "парт. номер на имот");
            dicVidDokument.Add(6, "постановление за принудително събиране");
            dicVidDokument.Add(9, "други");

            dicTaksi = new Dictionary<int, string>();
            dicTaksi.Add(0, "");
            dicTaksi.Add(1, "за сметка на наредителя");
            dicTaksi.Add(2, "споделени (стандарт за местни преводи)");
            dicTaksi.Add(3, "за сметка на получателя");
        }

        /// <summary>
        /// The only constructor, so every instance starts with currency BGN, fee code 2 (the
        /// shared-fees label in dicTaksi) and document code 9 (the "други" label in
        /// dicVidDokument).
        /// </summary>
        public Platejno()
        {
            sValuta = "BGN";

            iTaksi = 2;

            iVidDokument = 9;
        }

        /// <summary>
        /// Public and static, so every instance shares it and any caller can change it; it holds
        /// the labels for the codes stored in vidDokument.
        /// </summary>
        public static Dictionary<int, string> dicVidDokument;

        /// <summary>
        /// Holds the labels for the codes stored in taksiKod, shared the same way as
        /// dicVidDokument.
        /// </summary>
        public static Dictionary<int, string> dicTaksi;

        #region Банка

        private string sBankaIme;

        public string bankaIme
        {
            get { return sBankaIme; }
            set { sBankaIme = value; }
        }

        private string sBankaKlon;

        public string bankaKlon
        {
            get { return sBankaKlon; }
            set { sBankaKlon = value; }
        }

        private string sBankaAdres;

        public string bankaAdres
        {
            get { return sBankaAdres; }
            set { sBankaAdres = value; }
        }

        #endregion

        #region Получател

        private string sPoluchatel;

        public string poluchatel
        {
            get { return sPoluchatel; }
            set { sPoluchatel = value; }
        }

        private string sPoluchatelIBAN;

        public string poluchatelIBAN
        {
            get { return sPoluchatelIBAN; }
            set { sPoluchatelIBAN = value; }

        }

        /// <summary>
        /// Read-only and rebuilt on each read from the stored IBAN; it is empty when the IBAN is
        /// null or empty.
        /// </summary>
        public string poluchatelIBANIntervali
        {
            get { return VmakniIntervali(sPoluchatelIBAN); }

        }

        private string sPoluchatelBIC;

        public string poluchatelBIC
        {
            get { return sPoluchatelBIC; }
            set { sPoluchatelBIC = value; }
        }

        private string sPoluchatelBanka;

        public string poluchatelBanka
        {
            get { return sPoluchatelBanka; }
            set { sPoluchatelBanka = value; }
        }

        #endregion

        #region Таксономия

        private string sVidPlastane;

        public string vidPlastane
        {
            get { return sVidPlastane; }
            set { sVidPlastane = value; }
        }

        public string vidPlastaneIntervali
        {
            get { return VmakniIntervali(sVidPlastane); }

        }

        private int iVidDokument;

        public int vidDokument
        {
            get { return iVidDokument; }
            set { iVidDokument = value; }
        }

        #endregion

        #region Парични стойности

        private string sValuta;

        public string valuta
        {
            get { return sValuta; }
            set { sValuta = value; }
        }

        private Decimal fSuma;

        public Decimal suma
        {
            get { return fSuma; }
            set { fSuma = value; }
        }

        /// <summary>
        /// Recomputed from the amount on every read; nothing is cached, so it always follows the
        /// current suma.
        /// </summary>
        public string sumaSlovom
        {
            get { return SumaSlovom(fSuma); }
        }

        private int iTaksi;

        public int taksiKod
        {
            get { return iTaksi; }
            set { iTaksi = value; }
        }

        #endregion

        #region Дати

        private DateTime dDataPredstavqne;

        public DateTime dataPredstavqne
        {
            get { return dDataPredstavqne; }
            set { dDataPredstavqne = value; }
        }

        /// <summary>
        /// DateTime.MinValue, the value of a field never set, and the fixed sentinel date in the
        /// condition both count as "no date" and give an empty string. Any other date prints as
        /// dd.MM.yyyy with literal dots, so the fifth of March gives "05.03." followed by the
        /// four-digit year. The other date Text properties follow the same rule.
        /// </summary>
        public string dataPredText
        {
            get
            {
                if ((dDataPredstavqne == DateTime.MinValue) ||
                    (dDataPredstavqne == new DateTime(1753, 1, 1)))
                {
                    return "";
                }

                return dDataPredstavqne.ToString("dd.MM.yyyy");
            }
        }

        private DateTime dDataIzpalnenie;

        public DateTime dataIzpalnenie
        {
            get { return dDataIzpalnenie; }
            set { dDataIzpalnenie = value; }
        }

        public string dataIzpText
        {
            get
            {
                if ((dDataIzpalnenie == DateTime.MinValue) ||
                    (dDataIzpalnenie == new DateTime(1753, 1, 1)))
                {
                    return "";
                }

                return dDataIzpalnenie.ToString("dd.MM.yyyy");
            }
        }

        #endregion

        #region Задължено лице

        private string sZadaljenoLice;

        public string zadaljenoLice
        {
            get { return sZadaljenoLice; }
            set { sZadaljenoLice = value; }
        }

        private string sBulstat;

        public string bulstat
        {
            get { return sBulstat; }
            set { sBulstat = value; }
        }

        private string sEGN;

        public string EGN
        {
            get { return sEGN; }
            set { sEGN = value; }
        }

        private string sLNCH;

        public string LNCH
        {
            get { return sLNCH; }
            set { sLNCH = value; }
        }

        #endregion

        #region Документ

        private DateTime dDataDokument;

        public DateTime dataDokument
        {
            get { return dDataDokument; }
            set { dDataDokument = value; }
        }

        public string dataDokText
        {
            get
            {
                if ((dDataDokument == DateTime.MinValue) ||
                    (dDataDokument == new DateTime(1753, 1, 1)))
                {
                    return "";
                }

                return dDataDokument.ToString("dd.MM.yyyy");
            }
        }

        private string sNomerDokument;

        public string nomerDokument
        {
            get { return sNomerDokument; }
            set { sNomerDokument = value; }
        }

        private string sOsnovanie;

        public string osnovanie
        {
            get { return sOsnovanie; }
            set { sOsnovanie = value; }
        }

        private string sPoqsneniq;

        public string poqsneniq
        {
            get { return sPoqsneniq; }
            set { sPoqsneniq = value; }
        }

        private DateTime dPeriodOt;

        public DateTime periodOt
        {
            get { return dPeriodOt; }
            set { dPeriodOt = value; }
        }

        public string peroidOtText
        {
            get
            {
                if ((dPeriodOt == DateTime.MinValue) ||
                    (dPeriodOt == new DateTime(1753, 1, 1)))
                {
                    return "";
                }

                return dPeriodOt.ToString("dd.MM.yyyy");
            }
        }

        private DateTime dPeriodDo;

        public DateTime periodDo
        {
            get { return dPeriodDo; }
            set { dPeriodDo = value; }
        }

        public string periodDoText
        {
            get
            {
                if ((dPeriodDo == DateTime.MinValue) ||
                    (dPeriodDo == new DateTime(1753, 1, 1)))
                {
                    return "";
                }

                return dPeriodDo.ToString("dd.MM.yyyy");
            }
        }

        #endregion

        #region Нареждащо лице

        private string sNareditel;

        public string nareditel
        {
            get { return sNareditel; }
            set { sNareditel = value; }
        }

        private string sNareditelIBAN;

        public string nareditelIBAN
        {
            get { return sNareditelIBAN; }
            set { sNareditelIBAN = value; }
        }

        public string nareditelIBANIntervali
        {
            get { return VmakniIntervali(sNareditelIBAN); }

        }

        private string sNareditelBIC;

        public string nareditelBIC
        {
            get { return sNareditelBIC; }
            set { sNareditelBIC = value; }
        }

        #endregion

        private string sPlatejnaSistema;

        public string platejnaSistema
        {
            get { return sPlatejnaSistema; }
            set { sPlatejnaSistema = value; }
        }

        #region Словесно обозначаване на сумата

        /// <summary>
        /// Spells 0 to 999 in Bulgarian words and returns an empty string for 1000 and above. big
        /// marks a group that ends a larger number, so its last part gets the conjunction "и".
        /// hilqdi switches one and two to the feminine forms "една" and "две". Hundreds recurse on
        /// the remainder with big set, so 324 gives "триста двадесет и четири" and 305 gives
        /// "триста и пет".
        /// </summary>
        private static string Cifri(long num, bool big, bool hilqdi)
        {
            string br = "";
            string[] chisla = { "", "един", "два", "три", "четири", "пет", "шест", "седем", "осем", "девет", "десет", "единадесет" };

            // Below twelve each number has its own word. With big unset the word gets a leading
            // space instead of "и", so 5 gives " пет". Zero gives an empty string, so a round
            // group adds nothing.
            if (num < 12)
            {
                if (num != 0)
                {
                    string duma = (hilqdi && num == 1) ? "една" : (hilqdi && num == 2) ? "две" : chisla[num];
                    if (big)
                    {
                        br = "и " + duma;
                    }
                    else
                    {
                        br = " " + duma;
                    }
                    return br;
                }
                else return chisla[num];
            }
            else if (num < 100)
            {
                // 12 to 19 join the unit word and "надесет": 13 gives "три" plus "надесет".
                if (num < 20)
                {
                    if (big)
                        br = "и ";
                    br += chisla[num % 10];
                    br += "надесет";
                    return br;
                }
                else
                {
                    int des = (int)(num / 10);
                    // For 20 to 99 this equals num % 10, the units digit: 47 gives des 4, osm 7
                    // and "четиридесет и седем". With osm zero, "и" goes in front only when big is
                    // set, and chisla[0] adds nothing, so 20 ends with a trailing space.
                    int osm = (int)(num % (des * 10));
                    if (big && osm == 0)
                        br += "и ";
                    br += chisla[des];
                    br += "десет ";
                    if (osm != 0)
                        br += "и ";
                    if (osm == 1)
                    {
                        if (hilqdi)
                            br += "една";
                        else
                            br += "един";
                    }
                    else if (osm == 2)
                    {
                        if (hilqdi)
                            br += "две";
                        else
                            br += "два";
                    }
                    else
                    {
                        br += chisla[osm];
                    }
                    return br;
                }
            }
            else if (num < 1000)
            {
                // sot is the hundreds digit. One to three have their own words, while the others
                // use the digit word plus "стотин", so 5 gives "петстотин". A leading "и" appears
                // only for an exact hundred that ends a larger number.
                int sot = (int)(num / 100);
                switch (sot)
                {
                    case 1:
                        {
                            if (num % 100 == 0)
                            {
                                if (big)
                                    br += "и ";
                            }
                            br += "сто ";
                            break;
                        }
                    case 2:
                        {
                            if (num % 100 == 0)
                            {
                                if (big)
                                    br += "и ";
                            }
                            br += "двеста ";
                            break;
                        }
                    case 3:
                        {
                            if (num % 100 == 0)
                            {
                                if (big)
                                    br += "и ";
                            }
                            br += "триста ";
                            break;
                        }
                    default:
                        {
                            if (num % 100 == 0)
                            {
                                if (big)
                                    br += "и ";
                            }
                            br += chisla[sot];
                            br += "стотин ";
                            break;
                        }
                }
                // The remainder below 100 is always spelled with big true, which puts "и" before
                // its final part. A zero remainder adds nothing, so 300 stays "триста " with a
                // trailing space.
                br += Cifri(num % 100, true, hilqdi);
                return br;
            }
            else
                return "";

        }

        /// <summary>
        /// Fills the template with the millions, thousands, leva and stotinki parts. Empty parts
        /// still leave their template spaces, so 324.65 gives two leading spaces before "триста
        /// двадесет и четири лв. 65 ст.". The words come from Cifri; the stotinki stay as two
        /// digits.
        /// </summary>
        public static string SumaSlovom(decimal suma)
        {
            string shablon = "{0} {1} {2} лв. {3} ст.";
            // The cast truncates toward zero, keeping whole leva only; the fraction is read
            // separately from the formatted text.
            long chastLeva = (long)suma;
            string chastStotinki;

            // The F format gives two decimals with the current culture's separator, which may be a
            // point or a comma, so both are searched. The two characters after it are the
            // stotinki, so "324.65" or "324,65" gives "65".
            string s = String.Format("{0:F}", suma);
            if (s.IndexOf('.') == -1)
            {
                if (s.IndexOf(',') == -1)
                {
                    chastStotinki = "00";
                }
                else
                {
                    chastStotinki = s.Substring(s.IndexOf(',') + 1, 2);
                }
            }
            else
            {
                chastStotinki = s.Substring(s.IndexOf(".") + 1, 2);
            }

            string rezultat = "";
            string milioni = "";
            string hiliadi = "";
            string leva = "";

            // The millions count is spelled without "и" or feminine forms. Exactly one takes the
            // singular "милион"; for example 2 500 000 starts " два милиона ". The remainder keeps
            // only the lower six digits.
            if (suma >= 1000000)
            {
                milioni += Cifri((long)suma / 1000000, false, false);
                if (chastLeva / 1000000 == 1)
                {
                    milioni += " милион ";
                }
                else
                {
                    milioni += " милиона ";
                }
                //остатъкът са хиляди и е по-малко от милион
                chastLeva = chastLeva % 1000000;
            }

            if (chastLeva < 1000)
            {
                //няма хиляди
                hiliadi = "";
            }
            else
            {
                // One and two thousand use fixed words: the singular "хиляда" and the feminine
                // "две хиляди". For example, 2005 gives "две хиляди" followed by "и пет".
                if (chastLeva / 1000 == 1)
                {
                    hiliadi += "хиляда";
                }
                else if (chastLeva / 1000 == 2)
                {
                    hiliadi += "две хиляди";
                }
                else
                {
                    // Other thousand counts use feminine forms, so 21 000 gives "двадесет и една
                    // хиляди". big is set only when millions precede, which makes 1 005 000 read
                    // "... милион и пет хиляди".
                    hiliadi += Cifri(chastLeva / 1000, suma >= 1000000, true);
                    hiliadi += " хиляди";
                }

                chastLeva = chastLeva % 1000;
            }

            // The last three digits get big whenever the whole amount exceeds 1000, so 2005 ends
            // in "и пет", while 5 alone gives " пет".
            leva = Cifri(chastLeva, suma > 1000, false);

            rezultat = String.Format(shablon, milioni, hiliadi, leva, chastStotinki);

            return rezultat;
        }

        #endregion

        /// <summary>
        /// Puts one space between each pair of characters and none at either end: "ABC" becomes "A
        /// B C". Null or empty input gives an empty string, and a single character comes back
        /// unchanged.
        /// </summary>
        public static string VmakniIntervali(string niz)
        {
            if (String.IsNullOrEmpty(niz))
            {
                return "";
            }

            string rezultat = "";

            // The loop stops before the last character so that no trailing space is added; that
            // character is appended alone afterwards.
            for (int i = 0; i < niz.Length - 1; i++)
            {
                rezultat += niz[i] + " ";
            }
            rezultat += niz[niz.Length - 1];

            return rezultat;
        }
    }
}
