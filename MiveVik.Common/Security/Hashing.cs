/*
 * Computes an unkeyed SHA hash of bytes or of UTF-8 text and returns it as Base64. A candidate is
 * checked by hashing it again and comparing the two strings, so any salt must already be part of
 * the input.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace MiveVik.Common.Security
{
    class Hashing
    {
        /// <summary>
        /// Each value is the Base64 length of that digest. For example, SHA-512's 64 bytes encode
        /// to 4 × ceil(64/3) = 88 characters, and RandomSaltHashing uses these numbers as hash
        /// lengths.
        /// </summary>
        public enum HashType
        {
            // Base 64 encoded output
            SHA1 = 28,
            SHA256 = 44,
            SHA384 = 64,
            SHA512 = 88
        }

        public static string Hash(string saltedInput, HashType type)
        {
            byte[] rawData = Encoding.UTF8.GetBytes(saltedInput);
            return Hash(rawData, type);
        }

        public static string Hash(byte[] saltedInput, HashType type)
        {
            HashAlgorithm algorithm;
            switch (type)
            {
                case HashType.SHA512:
                    algorithm = new SHA512Managed();
                    break;
                case HashType.SHA384:
                    algorithm = new SHA384Managed();
                    break;
                case HashType.SHA1:
                    algorithm = new SHA1Managed();
                    break;
                case HashType.SHA256:
                // Any value outside the enum falls back to SHA-256.
                default:
                    algorithm = new SHA256Managed();
                    break;
            }

            byte[] bytesHashed = algorithm.ComputeHash(saltedInput);
            string hash = Convert.ToBase64String(bytesHashed);
            return hash;
        }

        public static bool MatchHash(string saltedInput, string hashed, HashType type)
        {
            byte[] rawData = Encoding.UTF8.GetBytes(saltedInput);
            return MatchHash(rawData, hashed, type);
        }

        public static bool MatchHash(byte[] saltedInput, string hashed, HashType type)
        {
            string hash = Hash(saltedInput, type);
            // The Base64 strings are compared ordinally and case-sensitively, and a null hashed
            // throws NullReferenceException.
            bool match = hashed.Equals(hash);
            return match;
        }
    }
}
