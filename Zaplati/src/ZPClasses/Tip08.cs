/*
 * Declares item type 8, which keeps Tip06 behaviour, lists its choices from pera rows where
 * pero_tip is 8, and skips the copying step.
 */
using System;

using System.Windows.Forms;
using System.Data.SqlClient;


namespace Zaplati.ZPClasses
{
  [Serializable]
  [ImeGrupa("Начисления",
            new String[] {"Сума::5:15"},
            "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 8", podGrID = true)]
  public class Tip08 : Tip06
  {
    public Tip08(int pero_id, int schet_id) : base(pero_id, schet_id)
    { }

    public Tip08(int pero_id, Schetovodna schet) : base(pero_id, schet)
    { }

    // Only this constructor sets enTipPero here; the other two pass their arguments to Tip06
    // unchanged.
    public Tip08()
    {
      this.enTipPero = TIP_PERO.t08_DMC_TYPE;
    }

    // Returns true without using trans, so callers see success but nothing is copied.
    public override bool KopiraiSlMesec(SqlTransaction trans)
    {
      return true;
    }
  }
}
