namespace Zaplati.ZPClasses
{
    /// <summary>
    /// Кодове (td_tip в dn_tipdok) на документите за майчинство и бащинство, по които се избират
    /// кодовете на приложенията (FrmBolnPril).
    /// </summary>
    public static class TIP_DOK
    {
        public const int DISK_35 = 0;
        public const int BREM_410 = 1;
        public const int BTA_15 = 6;
        public const int BTA_410 = 7;
    }
}
