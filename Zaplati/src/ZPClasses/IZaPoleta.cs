/*
 * Declares a group name, its field names, and typed field lookup by index or by name.
 */
using Zaplati;

namespace Zaplati.ZPClasses
{
    interface IZaPoleta
    {
        
        string grupaIme { get; }

        string[] poleta { get; }

        object this[int index, TipDanni tip] { get;  }
        object this[string pole, TipDanni tip] { get; }
    }
}
