/*
 * Pairs an old integer id with a new one; the constructor sets both public fields.
 */
namespace Zaplati.ZPClasses
{
    public class OldNewGrafik
    {
        public int oldID = 0;
        public int newID = 0;
        public OldNewGrafik(int aOldID, int aNewID)
        {
            oldID = aOldID;
            newID = aNewID;
        }
    }
}
