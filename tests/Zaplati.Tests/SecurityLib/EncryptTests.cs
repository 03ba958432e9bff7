/*
 * Checks that the TripleDES string and byte helpers decode what they encoded, with Cyrillic text,
 * keys and vectors so multi-byte UTF-8 is covered, and that the MD5 helper returns upper-case hex.
 */
using System.Text;
using SecurityLib;
using Xunit;

namespace Zaplati.Tests.SecurityLibTests
{
    public class EncryptTests
    {
        [Fact]
        public void TripleDesStringRoundTripKeepsCyrillicText()
        {
            string coded = Encrypt.EncodeTripleDES("парола 123", "PROXY_PASSWORD_KEY", "proxy.local:8080");
            Assert.NotEqual("парола 123", coded);
            Assert.Equal("парола 123", Encrypt.DecodeTripleDES(coded, "PROXY_PASSWORD_KEY", "proxy.local:8080"));
        }

        [Fact]
        public void TripleDesBytesRoundTripAndWrongKeyDoesNotGiveTextBack()
        {
            byte[] data = Encoding.UTF8.GetBytes("ЕГН 7501010000; сума 1234.56");
            byte[] coded = Encrypt.EncodeTripleDES(data, "ключ за данни", "вектор");
            Assert.NotEqual(data, coded);
            Assert.Equal(data, Encrypt.DecodeTripleDES(coded, "ключ за данни", "вектор"));
            byte[] wrong = null;
            // A wrong key either throws CryptographicException or returns other bytes. Both cases
            // pass, because wrong then stays null or differs from data.
            try { wrong = Encrypt.DecodeTripleDES(coded, "друг ключ за данни", "вектор"); }
            catch (System.Security.Cryptography.CryptographicException) { }
            Assert.NotEqual(data, wrong);
        }

        [Fact]
        public void Md5HashIsUpperCaseHexOfUtf8Bytes()
        {
            // These are the MD5 digests of "abc" and of the empty string, written as upper-case
            // hex.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Hash.ComputeMD5Hash("abc"));
            Assert.Equal("D41D8CD98F00B204E9800998ECF8427E", Hash.ComputeMD5Hash(""));
        }
    }
}
