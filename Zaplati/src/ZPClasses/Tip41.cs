/*
 * Defines a pay item that inherits all of Tip40's behaviour; its attribute supplies a group
 * caption, two column specs and a query listing pera rows whose pero_tip is 41.
 */
using System;
using System.Windows.Forms;

namespace Zaplati.ZPClasses
{
    [Serializable]
    [ImeGrupa("Удръжки", new string[] { "Данъчна основа::5:15", "Сума за месеца::5:15" },
                "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 41", podGrID = true
        )]
    public class Tip41 : Tip40
    {
        public Tip41(int pero_id, int schet_id): base(pero_id, schet_id) { }

        public Tip41(int pero_id, Schetovodna schet) : base(pero_id, schet) {}

        public Tip41()
            : base()
        {
            // Only this constructor sets the type tag here, overriding whatever base() assigned.
            enTipPero = TIP_PERO.t41_DODI_TYPE;
        }


        protected override decimal SmetniSuma()
        {
            // The base calculation is returned unchanged.
            decimal suma = base.SmetniSuma();

            return suma;
        }

    }
}
