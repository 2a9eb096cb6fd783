/*
 * Hashes passwords with PBKDF2 using HMAC-SHA512, 20000 iterations and a random 16-byte salt.
 * Verify re-derives the hash with the stored salt and compares the result. Hash and Verify share
 * one layout: 16 salt bytes followed by 64 hash bytes, 80 bytes in all, Base64-encoded.
 */
using System;
using System.Security.Cryptography;

namespace Tallarel.SecurityDashboard.Dashboard.Helpers
{
    public class PasswordService : IPasswordService
    {
        private const int HashSize = 64;
        private const int Iterations = 20000;
        private const int SaltSize = 16;

        public string Hash(string password)
        {
            byte[] salt;
            new RNGCryptoServiceProvider().GetBytes(salt = new byte[SaltSize]);
            byte[] hash = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA512).GetBytes(HashSize);
            // 80 is SaltSize plus HashSize, so the salt fills bytes 0–15 and the hash fills bytes
            // 16–79.
            byte[] hashBytes = new byte[80];
            Array.Copy(salt, 0, hashBytes, 0, SaltSize);
            Array.Copy(hash, 0, hashBytes, SaltSize, HashSize);
            return Convert.ToBase64String(hashBytes);
        }

        public bool Verify(string password, string hashedPassword)
        {
            // Invalid Base64 throws here, and a decoded value shorter than 80 bytes makes the copy
            // or the comparison below throw.
            byte[] hashBytes = Convert.FromBase64String(hashedPassword);
            var salt = new byte[SaltSize];
            Array.Copy(hashBytes, 0, salt, 0, SaltSize);
            byte[] hash = new Rfc2898DeriveBytes(password, salt, Iterations, HashAlgorithmName.SHA512).GetBytes(HashSize);

            var passwordCorrect = true;
            // The loop checks all 64 bytes rather than stopping at the first mismatch.
            for (int i = 0; i < HashSize; i++)
            {
                if (hashBytes[i + SaltSize] != hash[i])
                {
                    passwordCorrect = false;
                }
            }

            return passwordCorrect;
        }
    }
}
