/*
 * Declares item type 9 on top of Tip07, with two fields in its attribute, choices drawn from pera
 * rows where pero_tip is 9, and no copying work.
 */
using System;

using System.Windows.Forms;
using System.Data.SqlClient;


namespace Zaplati.ZPClasses
{
  [Serializable]
  [ImeGrupa("Начисления",
            new String[] {"Процент::8:7", "Сума за месеца::5:15"},
            "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 9", podGrID = true)]
  public class Tip09 :  Tip07
  {
    public Tip09(int pero_id, int schet_id) : base(pero_id, schet_id)
    { }

    public Tip09(int pero_id, Schetovodna schet) : base(pero_id, schet)
    { }

    // Sets the type tag to t09_TIP9_TYPE; the other constructors leave it to Tip07.
    public Tip09()
    {
      this.enTipPero = TIP_PERO.t09_TIP9_TYPE;
    }

    // Reports success at once and ignores trans.
    public override bool KopiraiSlMesec(SqlTransaction trans)
    {
      return true;
    }
  }
}
