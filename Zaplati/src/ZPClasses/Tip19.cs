/*
 * Declares item type 19 on top of Tip06, lists pera rows where pero_tip is 19, skips copying, and
 * tightens equality with one extra field.
 */
using System;

using System.Windows.Forms;
using System.Data.SqlClient;


namespace Zaplati.ZPClasses
{
  [Serializable]
  [ImeGrupa("Начисления",
            new String[] {"Сума::5:15"},
            "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 19", podGrID = true)]
  public class Tip19 : Tip06
  {
    public Tip19(int pero_id, int schet_id) : base(pero_id, schet_id)
    { }

    public Tip19(int pero_id, Schetovodna schet) : base(pero_id, schet)
    { }

    public Tip19()
    {
      this.enTipPero = TIP_PERO.t19_TIP19_TYPE;
    }

    // Returns true without touching trans.
    public override bool KopiraiSlMesec(SqlTransaction trans)
    {
      return true;
    }

    // Equal only when base.Equals holds and bNach matches the other object's nachislenie, so this
    // test is stricter than Tip06's.
    public override bool Equals(object obj)
    {
      if (base.Equals(obj) && bNach == ((Pero)obj).nachislenie)
        return true;
      else
        return false;
    }

    // Reuses the base hash: objects equal here already pass base.Equals, so they hash alike when
    // the base pair agrees.
    public override int GetHashCode()
    {
      return base.GetHashCode();
    }
  }
}
