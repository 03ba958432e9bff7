using System;
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    /// <summary>Възнаграждения (начисления) за ЗО</summary>
    [Serializable]
    [ImeGrupa("Начисления", new string[] { "Сума::5:15" }, "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 71", podGrID = true)]
    public class Tip71 : Tip19
    {

        /// <summary>Вади от БД начисление за ЗО по ID и ID на счетоводен ден</summary>
        /// <param name="pero_id">ID</param>
        /// <param name="schet_id">ID на счетоводен ден</param>
        public Tip71(int pero_id, int schet_id) : base(pero_id, schet_id) { }

        /// <summary>Вади от БД начисление за ЗО по ID и обект счетоводен ден</summary>
        /// <param name="pero_id">ID</param>
        /// <param name="schet">Обект счетоводен ден</param>
        public Tip71(int pero_id, Schetovodna schet) : base(pero_id, schet) { }

        public Tip71()
        {

            // Only this constructor sets the item type here.
            enTipPero = TIP_PERO.t71_TIP71_TYPE;
        }

        /// <summary>Копира записа за следващия месец само ако има ваучер, който сочи към това перо</summary>
        /// <returns>true/false</returns>
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            PeroCollection vauC = csSchet.pera.PeraPoTip(TIP_PERO.t90_VAUCHER_TYPE);
            foreach (Tip90 vauch in vauC)
            {
                // The first matching voucher decides, so the item is copied once even if several
                // vouchers refer to its code.
                if (vauch.kodPeroVaucher == iKodPero)
                    return DobaviDB(trans);
            }
            // No voucher refers to this code, so nothing is copied, yet true is still returned and
            // the carry-forward goes on.
            return true;
        }



    }
}
