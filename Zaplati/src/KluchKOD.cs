/*
 * Declares the LKartoni and RejimSpravki enums; their members take default values counting up from
 * zero.
 */
namespace Zaplati
{
    public enum LKartoni { Kadri,
                            Schetovodna,
                            StariSumi,
                            PlatenOtpusk,
                            Vsichki
    }

    public enum RejimSpravki
    {
        slujitel,
        zveno
    }
}
