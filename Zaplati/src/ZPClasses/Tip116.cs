/*
 * Works exactly like Tip114 and inherits all of its listing and zero-sum behaviour. It differs in
 * two places: its attribute queries pera rows of type 116, and its parameterless constructor sets
 * t116_NPOR_TYPE.
 */
using System;

namespace Zaplati.ZPClasses
{
  [Serializable]
  [ImeGrupa("Отсъствия"
    , new[] {
               "Дни в неплатен отпуск::3:10" 
              , "Сума за месеца::5:15"
            }
    , "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 116"
    , podGrID = true
    )]
  public class Tip116 : Tip114
  {
    public Tip116(int pero_id, int schet_id)
      : base(pero_id, schet_id)
    {
    }

    public Tip116(int pero_id, Schetovodna schet)
      : base(pero_id, schet)
    {
    }


    public Tip116()
    {
      enTipPero = TIP_PERO.t116_NPOR_TYPE;
    }
  }
}
