/*
 * Gives each item type an explicit integer, so the numbers, not the order of the members, carry
 * meaning. Members up to 99 are not sorted and leave some numbers unused, and a gapless block from
 * 1001 to 1024 follows. No two members share a number, so each value maps back to exactly one name
 * through ToString or Enum.GetName.
 */
namespace Zaplati.ZPClasses
{
    public enum TIP_PERO
    {
        /// <summary>
        /// Zero is also the default of any unassigned TIP_PERO field, so an item whose type was
        /// never set reads as this member.
        /// </summary>
        NESASTESTVUVAST_TIP                        =0,
	    t01_OZ1_TYPE                               =1,
	    t02_OZ2_TYPE                               =2,
	    t03_CLAS_TYPE                              =3,
	    t04_OBLOTR_TYPE                            =4,
	    t05_IZVTRUD_TYPE                           =5,
	    t06_TIP6_TYPE                              =6,
	    t07_TIP7_TYPE                              =7,
	    t08_DMC_TYPE                               =8,
	    t09_TIP9_TYPE                              =9,
	    t10_ZAR_TYPE                               =10,
	    t11_REDOTP_TYPE                            =11,
	    t12_CC19_TYPE                              =12,
	    t13_NIPO_TYPE                              =13,
	    /// <summary>
	    /// No member has 14 or 15; a cast such as (TIP_PERO)14 still succeeds, but its ToString
	    /// gives the digits and Enum.IsDefined returns false.
	    /// </summary>
	    t16_COMPRO_TYPE                            =16,
	    /// <summary>
	    /// 114 to 117 are declared between 16 and 18, but comparisons use the numbers, so
	    /// t114_NPOL_TYPE is greater than t18_PREMIA_TYPE even though it is declared first.
	    /// </summary>
	    t114_NPOL_TYPE                             =114,
	    t115_NPOLTS_TYPE                           =115,
	    t116_NPOR_TYPE                             =116,
	    t117_NPORTS_TYPE                           =117,
	    t18_PREMIA_TYPE                            =18,
	    /// <summary>
	    /// 81 and 82 sit between 18 and 19 here, while Enum.GetValues returns members sorted by
	    /// value, not in declared order.
	    /// </summary>
	    t81_PREM81_TYPE                            =81,
	    t82_PREM82_TYPE                            =82,
	    t19_TIP19_TYPE                             =19,
        /// <summary>
        /// 20 to 28 form an unbroken run; 29 has no member, so the next value jumps to 30.
        /// </summary>
        t20_BOLN_TYPE                              =20,
	    t21_TZ_TYPE                                =21,
	    t22_GLD23G_TYPE                            =22,
	    t23_BREMIR_TYPE                            =23,
	    t24_GLD2G_TYPE                             =24,
	    t25_BOLNR_TYPE                             =25,
	    t26_BOLN26_TYPE                            =26,
	    t27_BOLN27_TYPE                            =27,
	    t28_ABSINFO_TYPE                           =28,
	    t30_TIP30_TYPE                             =30,
	    t31_TIP31_TYPE                             =31,
	    t32_TIP32_TYPE                             =32,
	    t33_TIP33_TYPE                             =33,
	    t34_DETNADB_TYPE                           =34,
	    t35_DECAINV_TYPE                           =35,
	    t36_ZARCHAS_TYPE                           =36,
	    t37_ZARDNI_TYPE                            =37,
	    t38_KOROZ_TYPE                             =38,
	    t39_C222A1_TYPE                            =39,
	    t40_DOD_TYPE                               =40,
	    t41_DODI_TYPE                              =41,
	    /// <summary>
	    /// 48 is declared before 42 although it is numerically larger.
	    /// </summary>
	    t48_ADOD_TYPE                              =48,
	    t42_AVANS_TYPE                             =42,
	    t43_AVANSDOM_TYPE                          =43,
	    t44_NUDR_TYPE                              =44,
	    t45_UDRIBAN_TYPE 	                       =45,
        t46_TIP46_TYPE	                           =46,
        /// <summary>
        /// 46, 49 and 47 appear in that order; 48 is declared above.
        /// </summary>
        t49_BEZKP_TYPE	                           =49,
        t47_ZO_TYPE	                               =47,
        /// <summary>
        /// 55 and 64 are declared ahead of the run from 51 to 54.
        /// </summary>
        t55_PZ_TYPE	                               =55,
	    t64_LO_TYPE	                               =64,	
        t93_OsVn_NCC19                             =93,	
	    t97_OsVn_TYPE                              =97,	
	    t51_NT51_TYPE                              =51,
	    t52_NT52_TYPE                              =52,
	    t53_NT53_TYPE                              =53,
	    t54_NT54_TYPE                              =54,
	    t60_PROFS_TYPE                             =60,
	    t70_NOFOOD_TYPE                            =70,
	    t71_TIP71_TYPE                             =71,
        t72_CBKO_TYPE                              =72,
	    /// <summary>
	    /// 73 and 90 follow 72; 74 to 89 have no member.
	    /// </summary>
	    t73_VAUCHER_DEN                            =73,
	    t90_VAUCHER_TYPE                           =90,
	    /// <summary>
	    /// 96 lies between 93 and 97 in value but is declared after 90.
	    /// </summary>
	    t96_OsD_TYPE                               =96,
        /// <summary>
        /// 98 and 99 are the highest type numbers stored in pera.pero_tip.
        /// </summary>
        t98_CORRECT_TYPE	                       =98,
        /// <summary>
        /// 99 is the last value before the 1001 block; 100 to 1000 have no member.
        /// </summary>
        t99_CORDOP_TYPE	                           =99,
        /// <summary>
        /// Types named by the payroll and recapitulation code (Zaplati.VedRecap) with no stored type number:
        /// 1001 and up lie outside every pero_tip in use, so no stored item has these types.
        /// </summary>
        Glavnici                                   =1001,
        /// <summary>
        /// Every member from here on gets its number explicitly, giving 24 members from 1001 to
        /// 1024 with no gaps, so an added member needs its own unused number.
        /// </summary>
        SocZadyljitelno                            =1002,
        VnesiNaNoviKrediti                         =1003,
        VyvediOtNoviKrediti                        =1004,
        OstavqsteSumiPoAnalitichniPerosalneSumi    =1005,
        Bolnichen                                  =1006,
        ReversivnoBezNPR                           =1007,
        ReversivnoSNPR                             =1008,
        PERO_UDRAGENO_VZEMANE                      =1009,
        KorekciaOsD                                =1010,
        foniWDPs                                   =1011,
        saraziPD                                   =1012,
        plashtane                                  =1013,
        plashtaneDobr                              =1014,
        izplashtane                                =1015,
        izplashtaneDobr                            =1016,
        danachnaKrPr                               =1017,
        zaplashtaneSIPP                            =1018,
        Mat_30dni                                  =1019,
        Mat_45dni                                  =1020,
        Mat_395dni                                 =1021,
        Otsastvie                                  =1022,
        Otsastvie_vtoriZaeti                       =1023,
        TIP_MaternitetBezOsiguriavanePoSt6         =1024
    }
}
