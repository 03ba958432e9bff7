/*
 * Encrypts and decrypts strings and byte arrays with Triple DES. Each method builds its own
 * provider and gets key and IV bytes from UTF-8 strings. InitKey and InitIV then repeat or cut
 * those bytes to fixed lengths. String plaintext passes through code page 1251 and travels as
 * Base64, while the byte-array overloads skip both steps. Decoding must get the same key and IV
 * strings used for encoding, since both sides derive the bytes the same way.
 */
namespace SecurityLib
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    public class Encrypt
    {

        public static string EncodeTripleDES(string str, string Key_in, string IV_in)
        {
            // An empty key or IV string gives an empty array here, and the modulo in InitKey or
            // InitIV then divides by zero.
            byte[] bKey = System.Text.Encoding.UTF8.GetBytes(Key_in);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(IV_in);
            
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            byte[] bRgbKeyDES = InitKey(bKey);
            byte[] bRgbIVDES = InitIV(bIV, des);

            using (MemoryStream mStreamDES = new MemoryStream())
            {
                // In write mode, whatever is written to the CryptoStream reaches mStreamDES
                // encrypted.
                CryptoStream cStreamDES = new CryptoStream(mStreamDES, des.CreateEncryptor(bRgbKeyDES, bRgbIVDES), CryptoStreamMode.Write);
                // Plaintext uses code page 1251 rather than UTF-8, so characters it cannot
                // represent are replaced before encryption, and the string DecodeTripleDES reads
                // the bytes back with the same code page.
                byte[] input_str = Encoding.GetEncoding(1251).GetBytes(str);
                cStreamDES.Write(input_str, 0, input_str.Length);
                cStreamDES.Flush();
                // FlushFinalBlock pads and encrypts the last partial block; without it the output
                // would lack its final block.
                cStreamDES.FlushFinalBlock();
                // Base64 turns the binary ciphertext into text, which is the form the string
                // DecodeTripleDES expects.
                string output_str = Convert.ToBase64String(mStreamDES.ToArray());
                cStreamDES.Close();
                mStreamDES.Close();
                return output_str;
            }
        }

        /// <summary>
        /// Same steps as the string overload but without text encoding or Base64, so the result is
        /// raw ciphertext for the byte-array DecodeTripleDES.
        /// </summary>
        public static byte[] EncodeTripleDES(byte[] bytes, string Key_in, string IV_in)
        {
            byte[] bKey = System.Text.Encoding.UTF8.GetBytes(Key_in);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(IV_in);
            
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            byte[] bRgbKeyDES = InitKey(bKey);
            byte[] bRgbIVDES = InitIV(bIV, des);

            using (MemoryStream mStreamDES = new MemoryStream())
            {
                CryptoStream cStreamDES = new CryptoStream(mStreamDES, des.CreateEncryptor(bRgbKeyDES, bRgbIVDES), CryptoStreamMode.Write);
                cStreamDES.Write(bytes, 0, bytes.Length);
                cStreamDES.Flush();
                cStreamDES.FlushFinalBlock();
                byte[] output_bytes = mStreamDES.ToArray();
                cStreamDES.Close();
                mStreamDES.Close();
                return output_bytes;
            }
        }

        public static string DecodeTripleDES(string str, string Key_in, string IV_in)
        {
            byte[] bKey = System.Text.Encoding.UTF8.GetBytes(Key_in);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(IV_in);
            
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            byte[] bRgbKeyDES = InitKey(bKey);
            byte[] bRgbIVDES = InitIV(bIV, des);
            // Throws FormatException if str is not valid Base64.
            byte[] input_bytes = Convert.FromBase64String(str);

            using (MemoryStream mStreamDES = new MemoryStream(input_bytes))
            {
                CryptoStream cStreamDES = new CryptoStream(mStreamDES, des.CreateDecryptor(bRgbKeyDES, bRgbIVDES), CryptoStreamMode.Read);
                // Removing padding only shrinks the data, so a buffer as long as the ciphertext
                // always holds the plaintext. The loop keeps reading because one Read may return
                // fewer bytes than asked, and it stops when Read returns 0.
                byte[] input_bytes_out = new byte[input_bytes.Length];
                int read_count = 0, chunk;
                while ((chunk = cStreamDES.Read(input_bytes_out, read_count, input_bytes_out.Length - read_count)) > 0) read_count += chunk;
                // Only the first read_count bytes are decoded, so the unused tail of the buffer is
                // dropped.
                string output_bytes = Encoding.GetEncoding(1251).GetString(input_bytes_out, 0, read_count);
                cStreamDES.Close();
                mStreamDES.Close();
                return output_bytes;
            }
        }

        public static byte[] DecodeTripleDES(byte[] bytes, string Key_in, string IV_in)
        {
            byte[] bKey = System.Text.Encoding.UTF8.GetBytes(Key_in);
            byte[] bIV = System.Text.Encoding.UTF8.GetBytes(IV_in);

            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            byte[] bRgbKeyDES = InitKey(bKey);
            byte[] bRgbIVDES = InitIV(bIV, des);

            using (MemoryStream mStreamDES = new MemoryStream(bytes))
            {
                CryptoStream cStreamDES = new CryptoStream(mStreamDES, des.CreateDecryptor(bRgbKeyDES, bRgbIVDES), CryptoStreamMode.Read);
                byte[] input_bytes_out = new byte[bytes.Length];
                int read_count = 0, chunk;
                while ((chunk = cStreamDES.Read(input_bytes_out, read_count, input_bytes_out.Length - read_count)) > 0) read_count += chunk;
                // Trims the buffer to the plaintext length, so 16 ciphertext bytes made from a
                // 10-byte input come back as a 10-byte array.
                Array.Resize(ref input_bytes_out, read_count);
                cStreamDES.Close();
                mStreamDES.Close();
                return input_bytes_out;
            }
        }

        /// <summary>
        /// Returns a 16-byte key, the two-key Triple DES size. A 16-byte input comes back
        /// unchanged; any other input is repeated cyclically, so "ABCDE" becomes ABCDEABCDEABCDEA
        /// and a 24-byte key keeps only its first 16 bytes.
        /// </summary>
        private static byte[] InitKey(byte[] rgbKey_in)
        {
            if (rgbKey_in.Length == 16) return rgbKey_in;
            byte[] rgbKeyDES = new byte[16];
            for (int i = 0; i < rgbKeyDES.Length; i++)
            {
                rgbKeyDES[i] = rgbKey_in[i % rgbKey_in.Length];
            }
            return rgbKeyDES;
        }

        /// <summary>
        /// Works like InitKey, but the target length is des.BlockSize read from the provider; input
        /// of exactly that length comes back unchanged and any other input is repeated or cut to
        /// fit.
        /// </summary>
        private static byte[] InitIV(byte[] rgbIV_in, TripleDESCryptoServiceProvider des)
        {
            if (rgbIV_in.Length == des.BlockSize) return rgbIV_in;
            byte[] rgbIVDES = new byte[des.BlockSize];
            for (int i = 0; i < rgbIVDES.Length; i++)
            {
                rgbIVDES[i] = rgbIV_in[i % rgbIV_in.Length];
            }
            return rgbIVDES;
        }
    }
}
