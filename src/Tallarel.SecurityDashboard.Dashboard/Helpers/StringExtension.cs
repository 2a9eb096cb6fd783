/*
 * Builds random strings of letters and digits, drawing each character from one static
 * cryptographic random generator that every call shares.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Tallarel.SecurityDashboard.Dashboard.Helpers
{
    public static class StringExtension
    {
        private static readonly RandomNumberGenerator Random;

        static StringExtension()
        {
            Random = RandomNumberGenerator.Create();
        }

        /// <summary>
        /// Characters in excludedChars are removed from the alphanumeric set before picking; if
        /// all 62 are removed, NextIndex returns 0 and indexing the empty list throws.
        /// </summary>
        public static string GenerateRandomString(char[] excludedChars, int maxLength)
        {
            var chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789".ToList();
            var allowedChars = chars.Except(excludedChars).ToList();
            // The result is always exactly maxLength characters long: zero gives an empty string,
            // and a negative value throws.
            var stringChars = new char[maxLength];

            for (var i = 0; i < stringChars.Length; i++)
            {
                stringChars[i] = allowedChars[NextIndex(allowedChars.Count)];
            }

            return new string(stringChars);
        }

        private static int NextIndex(int maxValue)
        {
            if (maxValue <= 0)
            {
                return 0;
            }

            var buffer = new byte[4];
            var range = (uint)maxValue;
            // limit is the largest multiple of range that fits in a uint, and draws at or above it
            // are redrawn so that each index is equally likely. For a range of 62, uint.MaxValue %
            // 62 is 3, so limit is 4294967292 and only the top four values are rejected.
            var limit = uint.MaxValue - uint.MaxValue % range;
            uint value;
            do
            {
                Random.GetBytes(buffer);
                value = BitConverter.ToUInt32(buffer, 0);
            }
            while (value >= limit);

            return (int)(value % range);
        }
    }
}
