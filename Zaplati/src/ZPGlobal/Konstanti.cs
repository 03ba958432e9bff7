/*
 * Shared constants: a nesting limit, the TIP_PERO values grouped in tipoveOtsastviq, a tax
 * percentage, sentinel dates, fixed day counts and summator keys.
 */
using System;
using System.Windows.Forms;


namespace Zaplati.ZPGlobal
{
    public class Konstanti
    {

        public const int maxPeroNivo = 5;

        /// <summary>
        /// A public static array, so any caller can replace its elements at run time.
        /// </summary>
        public static ZPClasses.TIP_PERO[] tipoveOtsastviq = new ZPClasses.TIP_PERO[]
                                           {
                                                ZPClasses.TIP_PERO.t11_REDOTP_TYPE
                                               ,ZPClasses.TIP_PERO.t114_NPOL_TYPE
                                               ,ZPClasses.TIP_PERO.t115_NPOLTS_TYPE
                                               ,ZPClasses.TIP_PERO.t116_NPOR_TYPE
                                               ,ZPClasses.TIP_PERO.t117_NPORTS_TYPE
                                               ,ZPClasses.TIP_PERO.t20_BOLN_TYPE
                                               ,ZPClasses.TIP_PERO.t21_TZ_TYPE
                                               ,ZPClasses.TIP_PERO.t22_GLD23G_TYPE
                                               ,ZPClasses.TIP_PERO.t23_BREMIR_TYPE
                                               ,ZPClasses.TIP_PERO.t24_GLD2G_TYPE
                                               ,ZPClasses.TIP_PERO.t25_BOLNR_TYPE
                                               ,ZPClasses.TIP_PERO.t26_BOLN26_TYPE
                                               ,ZPClasses.TIP_PERO.t27_BOLN27_TYPE
                                               ,ZPClasses.TIP_PERO.t28_ABSINFO_TYPE
                                               ,ZPClasses.TIP_PERO.t39_C222A1_TYPE

                                           };
        public static decimal percentT55 = 10;//'размер на опростия данък

        /// <summary>
        /// 1753-01-01 is the minimum of SQL Server's datetime type; FormatData prints any date at
        /// or before it as empty.
        /// </summary>
        public static DateTime NullDate = new DateTime(1753, 1, 1);
        /// <summary>
        /// new DateTime() is DateTime.MinValue, 0001-01-01 00:00, which also falls at or before
        /// NullDate.
        /// </summary>
        public static DateTime NullDateNazUvo = new DateTime();
        /// <summary>
        /// One year short of the 9999 upper bound of both DateTime and SQL Server datetime.
        /// </summary>
        public static DateTime EndDate = new DateTime(9998, 12, 31);

        /// <summary>
        /// Plain day counts; changing one alters every calculation that reads it.
        /// </summary>
        public const int OtrDniPO = 10;
        public const int dniBolnRabotodatel = 15;
        public const int dniNeplatenStaj = 30;
        public const int dniBremennostRajdane = 135;
        public const int dniBremRajdaneGlDete = 410;
        public const int dniBastaRajdaneDete = 15;
        public const int dniSledUvolnenie = 75;

        /// <summary>
        /// Employer summator "Здравно осигуряване": FrmPromBazi numbers the employer summators
        /// -500 - index, and it is the ninth (index 8).
        /// </summary>
        public const int OsZOSumator = -508;
        /// <summary>
        /// Key in SchetovodnaCollection.sumatoriOsd for the ФРЗ + social expenses base: the
        /// system summator ФРЗ (1); social expenses (3) are checked beside it.
        /// </summary>
        public const int FZSocSumator = 1;
    }

}
