using System;

namespace Zaplati
{
    public enum FilterRodeni
    {
        predi60 = 0,
        sled59 = 1,
        bezuslovno = 2
    }

    public enum SravnenieData
    {
        predi = 0,
        sled = 1,
        ravno = 2
    }

    public enum GrupiDanni
    {
        Кадрова_информация = 0,
        Счетоводна_информация,
        Начисления,
        Удръжки,
        Отсъствия,
        Суматори,
        Стари_суми,
        Личен_състав,
        Платен_отпуск,
        Номенклатури,
        /// <summary>
        /// MAX equals the count of groups, 10, and can size arrays indexed by this enum.
        /// </summary>
        MAX
    }

    public enum TipPeroCollection
    {
        schetovodna = 0,
        sumator,
        paragraf,
        shablon,
        nachisleniq,
        udrajki,
        otsastviq,
        vedomosti,
        rekapitulacii,
        vsichki
    }

    public enum VidOsD
    {
        FRZ = 0,
        Bolnichni,
        SocialniR,
        chl222,
        FRZ_Soc,
        /// <summary>
        /// Avans jumps to 9, leaving 5 to 8 unused, so the members after it run from 10 to 15 and
        /// MAX is 16, not a count.
        /// </summary>
        Avans = 9,
        OblagS,
        Obezsteteniq,
        Neplaten,
        ZOSocRazhodi,
        NeplatenLichno,
        ZO_Soc,
        /// <summary>
        /// MAX is one past the last value, so an array sized by it has unused slots 5 to 8.
        /// </summary>
        MAX
    }

    public enum VidBremennost
    {
        do135dni=0,
        do410dni,
        basta15dni,
        basta410dni

    }

    public enum StariSumiPole
    {
        rabotniDni = 0,
        otraboteniDni,
        platenOtpDni,
        platenOtpSuma,
        pomg1Dni,
        pomg2Dni,
        pomg3Dni,
        bazaPOSuma,
        bazaPO_PMSuma,
        bazaBolnichniDni,
        bazaBolnichniSuma,
        bolnichniRablDni,
        brutnaZaplata,
        osiguritelenDohod,
        otrabotenaZaplata,
        osnovnaZaplata,
        minimalnaZaplata,
        maximalenOsd,
        lichnoOsigurqvane,
        zdravnoOsigurqvane,
        socialniRazhOsig,
        DDPBO,
        DDZOZJ,
        DZPO,
        oblagaemaSuma,
        danachnaOsnova,
        dod,
        klasove,
        izvanredenTrudChasove,
        osigStajDni,
        netnaSuma,
        neplatenDni,
        /// <summary>
        /// MAX is 32, the number of stored old-sum fields before it.
        /// </summary>
        MAX
    }

    public enum TipDanni
    {
        маска=0,
        текст,
        код,
        целочислен,
        десетичен,
        сума,
        дата,
        стаж,
        процент,
        /// <summary>
        /// MAX is 9, one past the last data type.
        /// </summary>
        MAX
    }

    /// <summary>
    /// Each module is one bit, so a licence is a sum of these values and is tested with bitwise
    /// AND.
    /// </summary>
    [Flags]
    public enum ZaplatiModuli : long // Modulite na produkta
    {
        Заплати = 1,
        Личен_състав = 2,
        Щатно_разписание = 4,
        Сделно = 8,
        Параграфи = 16,
        Счетоводни_схеми = 32,
        AsWin99 = 64,
        SUN = 128,
        Ажур = 256,
        AC2007 = 512,
        Конто = 1024,
        Астра_Стандарт = 2048,
        УП2_УП3_БТ = 4096,
        Статистика = 8192,
        Форма_76 = 16384,
        Данъчни_справки = 32768,
        НОИ_ПОП = 65536,
        ПОП_Приложение_15 = 131072,
        НАП_Декларации = 262144,
        НАП_уведомления = 524288,
        Експорт_фишове = 1048576,
        Външни_данни = 2097152,
        Безкасово_Райфайзен = 4194304,
        Безкасово_ДСК = 8388608,
        Безкасово_ДСК_външни = 16777216,
        Безкасово_Алианц = 33554432,
        Безкасово_ОББ = 67108864,
        Безкасово_Креди_Агрикол = 134217728, //0x8000000
        Безкасово_Инвестбанк = 268435456, //0x10000000
        Безкасово_КТБ = 536870912, //0x20000000
        Безкасово_СИБанк = 1073741824, //0x40000000
        /// <summary>
        /// 2147483648 is 2 to the 31st and does not fit in an int, one reason the enum needs long.
        /// </summary>
        Безкасово_Токуда = 2147483648, //0x80000000
        Безкасово_ЦКБ = 4294967296,
        Безкасово_Пощенска = 8589934592,
        Безкасово_Булбанк = 17179869184,
        е_Райфайзен = 34359738368,
        е_ОББ = 68719476736, //0x1000000000
        е_ДСК = 137438953472, //0x2000000000
        е_ПроКредит = 274877906944,
        Безкасово_Общинска_Банка = 549755813888,
        Безкасово_Експрес_Банк = 1099511627776,
        Безкасово_ПИ_Банка = 2199023255552, //0x20000000000
        е_Креди_Агрикол = 4398046511104, //0x40000000000
        е_Булбанк = 8796093022208,
        Дневник_Надвзети_суми = 17592186044416,
        Платежни_от_параграфи = 35184372088832,
        /// <summary>
        /// This is bit 46; a new module must take the next unused power of two, 2 to the 47th.
        /// </summary>
        Безкасово_Д_Банк = 70368744177664
    }
}
