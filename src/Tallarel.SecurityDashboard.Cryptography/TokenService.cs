/*
 * Encrypts and decrypts token strings with AES in CBC mode with PKCS7 padding, using a Base64 key
 * read from the injected ServiceProvider's ServiceDescription. Encrypt makes a random IV per call
 * and returns it, with the ciphertext, as Base64. Decrypt needs that same IV and key to recover
 * the UTF-8 text.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using Tallarel.SecurityDashboard.Utils;

namespace Tallarel.SecurityDashboard.Cryptography
{
    public class TokenService : ITokenService
    {
        /// <summary>
        /// ServiceDescription is read on every call, so changing it stops earlier tokens from
        /// decrypting.
        /// </summary>
        private readonly ServiceProvider _serviceProvider;

        public TokenService(ServiceProvider serviceProvider)
        {
            _serviceProvider = serviceProvider;
        }

        public string Decrypt(string vectorIV, string encryptedToken)
        {
            using (var aesAlg = Aes.Create())
            {
                aesAlg.BlockSize = 128;
                aesAlg.KeySize = 128;
                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;
                aesAlg.Key = Convert.FromBase64String(_serviceProvider.ServiceDescription);
                // A wrong IV corrupts only the first decrypted block, since CBC uses it for that
                // block alone.
                aesAlg.IV = Convert.FromBase64String(vectorIV);

                using (var decryptor = aesAlg.CreateDecryptor())
                {
                    byte[] cipherText = Convert.FromBase64String(encryptedToken);
                    // Invalid PKCS7 padding, usual with a wrong key or altered data, throws
                    // CryptographicException.
                    byte[] plaintext = decryptor.TransformFinalBlock(cipherText, 0, cipherText.Length);
                    return Encoding.UTF8.GetString(plaintext);
                }
            }
        }

        public string Encrypt(out string vectorIV, string token)
        {
            using (var aesAlg = Aes.Create())
            {
                aesAlg.BlockSize = 128;
                aesAlg.KeySize = 128;
                aesAlg.Mode = CipherMode.CBC;
                aesAlg.Padding = PaddingMode.PKCS7;
                aesAlg.Key = Convert.FromBase64String(_serviceProvider.ServiceDescription);
                // A fresh IV each call makes equal tokens encrypt differently.
                aesAlg.GenerateIV();
                vectorIV = Convert.ToBase64String(aesAlg.IV);

                using (var encryptor = aesAlg.CreateEncryptor())
                {
                    byte[] plainText = Encoding.UTF8.GetBytes(token);
                    // Padding rounds up to 16-byte blocks: a 5-byte token gives 16 bytes, a
                    // 16-byte one gives 32.
                    byte[] cipherText = encryptor.TransformFinalBlock(plainText, 0, plainText.Length);
                    return Convert.ToBase64String(cipherText);
                }
            }
        }
    }
}
