/*
 * Indexes the elements of a payroll recapitulation, in groups for wage fund, account 222, DOO,
 * sick leave, health, social, accruals, deductions, headcounts and others. The values run
 * contiguously from 0 to 41, so MAX equals the number of elements and can size arrays indexed by
 * this enum.
 */
namespace Zaplati.VedRecap
{
    // rekapitulaci na edin ili poveche fondove
	public enum RekElementi
	{
        FRZ                     = 0,
        FRZ_Vsichko             = 01,
        FRZ_Vsichko_jeni        = 02,
        FRZ_VOkod               = 03,
        FRZ_OsD                 = 04,
        FRZ_OsVn                = 05,

		/// <summary>
		/// C# has no octal literals, so a leading zero is plain decimal; 08 and 09 are valid and
		/// equal 8 and 9.
		/// </summary>
		KT222                   = 06,
        KT222_Vsichko           = 07,
        KT222_OsD               = 08,
		KT222_OsVn              = 09,
		
		DOO                     = 10,
		DOO_Vsichko             = 11,

		BOL_Vsichko             = 12,
        BOL_OsD                 = 13,
		BOL_OsVn                = 14,

		ZO_OsD                  = 15,
        ZO_OsVn                 = 16,

		SOC                     = 17,
		SOC_Vsichko             = 18,
		SOC_OsD                 = 19,
		SOC_OsVn                = 20,
		SOC_ZKPO                = 21,

		NACH_Drugi              = 22,
		NACH_Vsichko            = 23,

		UDR                     = 24,
		UDR_Vsichko             = 25,

        Chisto                  = 26,

		OtrDni                  = 27,

        BroiKad                 = 28,
        BroiKad_jeni            = 29,

        SSS                     = 30,
        SSS_maiki               = 31,

        NCC19_OsD               = 32,
        NCC19_OsVn              = 33,

        T55_RAB                 = 34,
        UDRRAB_Vsichko          = 35,

		PO_Rezerva              = 36,
		PO_Ostatak              = 37,
		
		FRZ_Soc_OsD				= 38,	// razbivane na firmi
		FRZ_Soc_OsVn			= 39,	// razbivane na firmi

		ZO_Soc_OsD				= 40, 	// razbivane na firmi
		ZO_Soc_OsVn				= 41, 	// razbivane na firmi

		/// <summary>
		/// Any new element must go before MAX, and MAX must be raised to keep it equal to the
		/// element count.
		/// </summary>
		MAX						= 42
	};

}
