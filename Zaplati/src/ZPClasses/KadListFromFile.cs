/*
 * Reads a text file line by line into a string collection, adding each distinct line once in file
 * order; a null or missing path leaves the collection empty.
 */
using System.IO;
using System.Collections.Specialized;

namespace Zaplati.ZPClasses
{
    public class KadListFromFile : StringCollection
    {
        public KadListFromFile(string filename)
        {
            if (filename == null || !File.Exists(filename))
            {
                this.Clear();
                return;
            }
            string aLine = "";
            StreamReader innerReader = new StreamReader(filename);
            while ((aLine = innerReader.ReadLine()) != null)
            {
                // Matches whole lines exactly, case and spaces included.
                if (!Contains(aLine))
                { 
                    Add(aLine);
                }
            }
            innerReader.Close();
        }
    }
}
