/*
 * Deep-copies an object by a BinaryFormatter round trip through memory; T and everything it
 * references must be serializable, or Serialize throws.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

namespace Zaplati.ZPGlobal
{
    public class Kopirane<T>
    {
        public static T Kopirai(T obekt)
        {
            MemoryStream ms = new MemoryStream();
            BinaryFormatter b = new BinaryFormatter();
            b.Serialize(ms, obekt);
            ms.Seek(0, SeekOrigin.Begin);
            T obekt2 = (T)b.Deserialize(ms);
            ms.Close();
            return obekt2;

        }
    }
}
