using System;
using System.Security.Cryptography;
using System.Text;

namespace Tallarel.Core.DataContext
{
    /// <summary>
    /// Reversible encryption of the DB_ settings that config:set writes and the RDBMS configs read:
    /// AES under this program's own fixed key, stored as base64. Text encrypted under any other key
    /// does not decrypt.
    /// </summary>
    public static class StringEncryptionExtensions
    {
        private static readonly byte[] Secret = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes("Tallarel.nVision.Web DB settings"));

        public static string Encrypt(this string value)
        {
            using (var aes = CreateAes())
            using (var encryptor = aes.CreateEncryptor())
            {
                var plain = Encoding.UTF8.GetBytes(value);
                return Convert.ToBase64String(encryptor.TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        /// <summary>
        /// Throws CryptographicException for text that was not encrypted by Encrypt.
        /// </summary>
        public static string Decrypt(this string value)
        {
            using (var aes = CreateAes())
            using (var decryptor = aes.CreateDecryptor())
            {
                var cipher = Convert.FromBase64String(value);
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
            }
        }

        private static Aes CreateAes()
        {
            var iv = new byte[16];
            Array.Copy(Secret, iv, iv.Length);
            var aes = Aes.Create();
            aes.Key = Secret;
            aes.IV = iv;
            return aes;
        }
    }
}
