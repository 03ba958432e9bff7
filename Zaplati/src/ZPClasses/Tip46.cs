/*
 * Defines a deduction item type built on Tip43, registered by its attribute under "Удръжки" with
 * three amount columns and a lookup query for items whose pero_tip is 46.
 */
using System;
using System.Data.SqlClient;

namespace Zaplati.ZPClasses
{
    [Serializable()]
    [ImeGrupa("Удръжки", new string[] { "Пълна сума::5:15", "Сума за месеца::5:15", "Оставаща сума::5:15" },
                          "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 46",
                          podGrID=true)]
    public class Tip46 : Tip43
    {
        public Tip46(Int32 pero_id, Int32 schet_id):base(pero_id, schet_id)
        {}

        public Tip46(Int32 pero_id, Schetovodna schet) : base(pero_id, schet) { }

        public Tip46()
        {
            enTipPero = TIP_PERO.t46_TIP46_TYPE;
            fSuma = 0;
        }

        // Reports success without using the transaction, so this override does no work for this
        // type.
        public override bool KopiraiSlMesec(SqlTransaction trans)
        {
            return true;
        }

    }
}
