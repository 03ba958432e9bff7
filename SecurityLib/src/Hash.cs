/*
 * Produces an MD5 digest of a string's UTF-8 bytes, written as uppercase hex.
 */
namespace SecurityLib
{
    using System.Text;
    using System.Security.Cryptography;

    public class Hash
    {
        public static string ComputeMD5Hash(string s)
        {
            MD5CryptoServiceProvider md5s = new MD5CryptoServiceProvider();
            byte[] bytes = md5s.ComputeHash(Encoding.UTF8.GetBytes(s));
            string result = "";
            foreach (byte b in bytes)
            {
                // X2 writes two uppercase hex digits per byte, so the 16-byte digest becomes 32
                // characters.
                result += b.ToString("X2");
            }
            return result;
        }
    }
}
