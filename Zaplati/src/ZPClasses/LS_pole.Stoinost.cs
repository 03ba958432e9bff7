using System;
using Zaplati.ZPLichenSastav;

namespace Zaplati.ZPClasses
{
    public partial class LS_pole
    {
        /// <summary>
        /// Задава стойност ix на полето (в паметта; записва се със ZapaziDanni). Стойността се
        /// проверява и преобразува по типа на полето; празна стойност изчиства полето. Връща false
        /// при невалидна стойност или индекс.
        /// </summary>
        public bool setStoinost(object stoinost, int ix)
        {
            if (sStoinosti == null || ix < 0 || ix >= sStoinosti.Length)
                return false;
            string s = stoinost == null ? "" : stoinost.ToString();
            if (s != "" && !TipDanniServiz.ParseStoinost(ref s, eTip))
                return false;
            sStoinosti[ix] = s;
            return true;
        }
    }
}
