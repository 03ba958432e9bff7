/*
 * Holds a row as public fields with no behaviour: an integer id, four strings and a decimal
 * amount.
 */
using Zaplati.Spravki;

namespace Zaplati.Spravki
{
    public class SCData
    {
        public int shabID;
        public string shablon;
        public string debit;
        public string kredit;
        public decimal suma;
        public string osnovanie;
    }
}
