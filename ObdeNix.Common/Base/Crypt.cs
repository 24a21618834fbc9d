using System;
using System.Security.Cryptography;
using System.Text;

namespace ObdeNix.Common.Base
{
    public static class Crypt
    {
        /// <summary>
        /// AES-256-CBC with PKCS7 padding over Base64 text; the key is the SHA-256 of the key text
        /// and the IV the MD5 of it. Null when the text does not decrypt with that key.
        /// </summary>
        public static string Decrypt(string text, string key)
        {
            try
            {
                var cipher = Convert.FromBase64String(text);
                var keyBytes = Encoding.UTF8.GetBytes(key);

                using (var aes = Aes.Create())
                using (var sha256 = SHA256.Create())
                using (var md5 = MD5.Create())
                {
                    aes.Key = sha256.ComputeHash(keyBytes);
                    aes.IV = md5.ComputeHash(keyBytes);
                    aes.Mode = CipherMode.CBC;
                    aes.Padding = PaddingMode.PKCS7;

                    using (var decryptor = aes.CreateDecryptor())
                    {
                        return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
                    }
                }
            }
            catch (Exception exception) when (exception is FormatException || exception is CryptographicException || exception is ArgumentException)
            {
                return null;
            }
        }
    }
}
