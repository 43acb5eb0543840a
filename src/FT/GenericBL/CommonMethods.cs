/*
 * Decrypts Base64 text that was TripleDES-encrypted under a passphrase and returns the UTF-8
 * plaintext; the trades page uses it to read its type 2 encrypted query string.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace FT.GenericBL
{
    public static class CommonMethods
    {
        // Base64 of TripleDES (ECB, PKCS7) whose key is the MD5 of the key string's UTF-8 bytes.
        public static string DecryptTDES(string cipherText, string key)
        {
            byte[] data = Convert.FromBase64String(cipherText);
            using (MD5 md5 = MD5.Create())
            using (TripleDES tdes = TripleDES.Create())
            {
                // MD5 yields 16 bytes, which TripleDES accepts as a two-part key.
                tdes.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;
                using (ICryptoTransform decryptor = tdes.CreateDecryptor())
                {
                    return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(data, 0, data.Length));
                }
            }
        }
    }
}
