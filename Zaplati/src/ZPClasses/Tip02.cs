/*
 * Display and registration subtype of Tip01 listed under the group "Начисления", whose query lists
 * pera rows with pero_tip = 2.
 */
using System;
using System.Linq;

namespace Zaplati.ZPClasses
{
    [Serializable]
    [ImeGrupa(
        "Начисления",
        new string[]{ 
            "Основна сума::5:15",
            "Изменена сума::5:15",
            "От ден::3:6",
            "Сума за месеца::5:15"
            },
        "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 2",
        podGrID=true
        )]
    public class Tip02 : Zaplati.ZPClasses.Tip01
    {
        public Tip02(int pero_id, int schet_id) : base(pero_id, schet_id) { }
        public Tip02(int pero_id, Schetovodna schet) : base(pero_id, schet) { }
        public Tip02()
        {
            // Only this parameterless constructor sets the type tag here; the other two rely on
            // Tip01.
            this.enTipPero = TIP_PERO.t02_OZ2_TYPE;
        }
        public override string pokajiDanni()
        {
            // Code right-aligned in 3 characters, name padded to 32, then the base amount in
            // currency format; code 7 gives "  7.~".
            return String.Format("{0,3}.~{1,-32}{2}", iKodPero, sImePero, fOsnovnaSuma.ToString("C"));
        }
    }
}
