/*
 * Plain data holders for a report: ZaPeriod gathers decimal totals, named sums, start and end
 * dates, a job title and a length in days, months and years for one period, while OtsNoi holds a
 * day count for a month and sorts by that month.
 */
namespace Zaplati.Spravki {
    using System;
    using System.Collections.Generic;
    using Zaplati.ZPClasses;

    class ZaPeriod {
        internal decimal sFrz, sSoc, sBol, sNepl, s222, sAll,
            frzprk, frzprl, bolprl, socprk, socprl,
            prk222, prl222;
        internal List<string> frzPera, socPera, bolPera, pera222;
        internal List<decimal> frzSumi, socSumi, bolSumi, sumi222;

        internal bool bPrem;

        internal decimal sPrem;

        internal DateTime nachalo, krai;

        internal int stajDni, stajMes, stajGod;

        internal string dlajnost;

        /// <summary>
        /// Every list starts empty, so callers can add to it without null checks.
        /// </summary>
        internal ZaPeriod() {
            frzPera = new List<string>();
            frzSumi = new List<decimal>();
            socPera = new List<string>();
            socSumi = new List<decimal>();
            bolPera = new List<string>();
            bolSumi = new List<decimal>();
            pera222 = new List<string>();
            sumi222 = new List<decimal>();
        }
    }

    class OtsNoi {
        internal DateTime dMesec;
        internal int iDniZaMes;
        internal string sImePero;
        /// <summary>
        /// Compares by dMesec alone, so entries in the same month count as equal; the signature
        /// fits Comparison&lt;OtsNoi&gt; for List.Sort.
        /// </summary>
        static internal int Sravni(OtsNoi a, OtsNoi b) { return a.dMesec.CompareTo(b.dMesec); }
    }
}
