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
        MAX,
        /// <summary>
        /// Groups that FrmVedLS leaves out of FrmIzborPole; they lie past MAX, so FrmIzborPole
        /// (groups 0 to 9) never shows them and no field belongs to them.
        /// </summary>
        LS_Osig = MAX + 1,
        LS_Ud,
        Reg,
        Lichen,
        Drugi,
        Var,
        DrZap,
        DrUd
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
        /// 5 to 8 are the kinds that Paragraf keeps apart: income, health insurance, unpaid and
        /// other. Avans (Aq) is 9, the members after it run from 10 to 15 and MAX is 16.
        /// </summary>
        Doxod = 5,
        ZO,
        Neopl,
        Drug,
        Avans = 9,
        Aq = Avans,
        OblagS,
        Obezsteteniq,
        Neplaten,
        ZOSocRazhodi,
        NeplatenLichno,
        ZO_Soc,
        /// <summary>
        /// MAX is one past the last stored value; Tip99 uses it for "no variant".
        /// </summary>
        MAX,
        /// <summary>
        /// Variants named by the recapitulation and ОсД 'Аванс' code (Zaplati.VedRecap) that no item can be
        /// given (Pero.lstOsD offers none of them): past MAX, so no stored Tip96/Tip97 variant
        /// matches them and Tip96 yields 0 for them.
        /// </summary>
        Zdp_oz = MAX + 1,
        NeZdp_oz,
        Oz_Ogn_Ppf,
        Dzpb,
        Dzpb2,
        Dzpb3,
        Zpbb,
        Zpr,
        PenOS,
        DopOS,
        ZdraveOS,
        TrudMs,
        Drugo,
        DrugoG,
        Vsichko,
        F
    }

    /// <summary>
    /// Кодове на служебните суматори в SchetovodnaCollection.sumatoriOsd.
    /// </summary>
    public enum sumKod
    {
        s_netoSuma = -513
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
