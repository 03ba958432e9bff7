/*
 * Keeps an absence record whose columns are labeled as days of unpaid leave and a monthly amount.
 * Each entry is reached through the indexer, and its day count is set by SmetniDni. Entries with a
 * positive day count are listed as short text and as grid rows. The amount is forced to zero for
 * every entry. Both dialog overloads return OK without opening any window.
 */
namespace Zaplati.ZPClasses
{
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;

  /// <summary>
  /// Puts the type in the "Отсъствия" group with two column definitions, and adds a query that
  /// lists code-and-name text with the id for pera rows of type 114. The subclasses repeat this
  /// attribute with only their own type number changed.
  /// </summary>
  [Serializable]
  [ImeGrupa("Отсъствия"
    , new[] {
               "Дни в неплатен отпуск::3:10" 
              , "Сума за месеца::5:15"
            }
    , "select cast(pero_kod as nchar(3)) + '. ' + pero_ime, pero_id from pera where pero_tip = 114"
    , podGrID = true
    )]
  public class Tip114 : Otsastvie
  {
    public Tip114(int pero_id, int schet_id)
      : base(pero_id, schet_id)
    {
    }

    public Tip114(int pero_id, Schetovodna schet)
      : base(pero_id, schet)
    {
    }

    // Only this constructor sets enTipPero in this class; the other two constructors pass their
    // arguments straight to the base.
    public Tip114()
    {
      enTipPero = TIP_PERO.t114_NPOL_TYPE;
    }

    public override string[] danni
    {
      get
      {
        List<string> result = new List<string>();
        for (byte i = 0; i < broi; i++)
        {
          // Entries with zero days are skipped. For example, an entry starting 05 March with 3
          // days gives "н.05.03,3д".
          if (this[i].dniSchet > 0)
            result.Add("н." + this[i].otData.ToString("dd.MM") + "," + this[i].dniSchet + "д");
        }
        return result.ToArray();
      }
    }

    public override string[] pokajiDanni()
    {
      System.Collections.ArrayList result = new System.Collections.ArrayList();

      for (byte i = 0; i < arrOts.Count; i++)
      {
        // The row pads the code to 3 characters on the right and the name to 32 on the left, then
        // adds the same date and day text as danni.
        if (this[i].dniSchet > 0)
          result.Add(string.Format("{0,3}. {1, -32}н.{2},{3}д", iKodPero, sImePero, this[i].otData.ToString("dd.MM"), this[i].dniSchet));
      }
      return (string[])result.ToArray(typeof(string));
    }

    /// <summary>
    /// Метод изчислява показваните в грид-а допълнителни колонки
    /// </summary>
    public override string[] pokajiSuma()
    {
      System.Collections.ArrayList result = new System.Collections.ArrayList();

      for (byte i = 0; i < arrOts.Count; i++)
      {
        // The amount column shows "0.00" right-aligned in 8 characters, matching the zeros that
        // SmetniSuma stores.
        if (this[i].dniSchet > 0)
          result.Add(string.Format("{0,3}. {1,-32}{2,8}", iKodPero, sImePero, 0.ToString("0.00")));
      }
      return (string[])result.ToArray(typeof(string));
    }

    /// <summary>
    /// Извиква се ЗАДЪЛЖИТЕЛНО във всички клонове след като са сметнати всички елементи и само след това на клона се обновяват стойностите за визуализиране
    /// </summary>
    protected override decimal SmetniSuma()
    {
      // The base runs first, then the day counts are computed, and only after that is each entry's
      // sum cleared. The method returns 0, so this type adds no amount.
      base.SmetniSuma();
      SmetniDni();

      for (byte i = 0; i < arrOts.Count; i++)
      {
        this[i].suma = 0;
      }

      return 0;
    }

    public override DialogResult PokajiDialog(System.Windows.Forms.IWin32Window owner)
    {
      // No dialog is shown; returning OK lets callers go on as if the user had confirmed.
      return DialogResult.OK;
    }

    public override DialogResult PokajiDialog(DanniOtsastvie danni, System.Windows.Forms.IWin32Window owner)
    {
      return DialogResult.OK;
    }

    public override string[] poleta
    {
      get
      {
        // These are the attribute's column labels without their last field.
        return new string[] { "Дни в неплатен отпуск::3", "Сума за месеца::5" };
      }
    }

  }
}
