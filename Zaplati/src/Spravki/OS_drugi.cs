/*
 * Defines five named options, valued zero through four.
 */
namespace Zaplati.Spravki
{
    public enum OS_drugi
    {
        Няма=0,
        Начисления=1,
        Удръжки=2,
        /// <summary>
        /// Numerically, 3 equals Начисления (1) plus Удръжки (2).
        /// </summary>
        Начисления_Удръжки=3,
        Хоризонтални_суми=4
    }
}
