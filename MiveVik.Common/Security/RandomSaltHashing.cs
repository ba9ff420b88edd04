using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace MiveVik.Common.Security
{
    /// <summary>
    /// Produces one string in which the Base64 salt and hash are interleaved. Its length is the
    /// hash length from HashType plus the salt's Base64 length.
    /// </summary>
    internal class RandomSaltHashing
    {
        private const int MIN_SALT_SIZE = 16;
        private const int MAX_SALT_SIZE = 32;

        private static readonly Random random;
        private static readonly int minSaltStringLength;
        private static readonly int maxSaltStringLength;

        static RandomSaltHashing()
        {
            random = new Random();

            // Determine the base 64 encoded length of the minimum and maximum salt values.  We need
            // this to get hash + salt into a properly encoded string
            minSaltStringLength = Convert.ToBase64String(new byte[MIN_SALT_SIZE]).Length;
            maxSaltStringLength = Convert.ToBase64String(new byte[MAX_SALT_SIZE]).Length;
        }

        /// <summary>
        /// Gets a random salt value
        /// </summary>
        public static byte[] GetRandomSalt()
        {
            int saltSize;
            lock (random)
                saltSize = random.Next(MIN_SALT_SIZE, MAX_SALT_SIZE);
            byte[] salt = new byte[saltSize];

            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
                rng.GetNonZeroBytes(salt);

            return salt;
        }

        /// <summary>
        /// Hashes the input with a random salt and a specified hash type
        /// </summary>
        public static string Hash(string input, Hashing.HashType type)
        {
            byte[] rawData = Encoding.UTF8.GetBytes(input);
            return Hash(rawData, GetRandomSalt(), type);
        }

        /// <summary>
        /// Hashes the given raw data with a specified salt a specified hash type
        /// </summary>
        public static string Hash(byte[] input, byte[] salt, Hashing.HashType type)
        {
            // The salt is appended after the input before hashing, so matching must use the same
            // order.
            byte[] data = new byte[input.Length + salt.Length];

            Buffer.BlockCopy(input, 0, data, 0, input.Length);
            Buffer.BlockCopy(salt, 0, data, input.Length, salt.Length);

            string hash = Security.Hashing.Hash(data, type);
            string base64salt = Convert.ToBase64String(salt);

            string hashWithSalt = AddSaltToHash(hash, base64salt);

            return hashWithSalt;
        }

        /// <summary>
        /// Returns true if the given hash was hashed with the given raw data, false
        /// otherwise.
        /// </summary>
        public static bool MatchHash(string input, string hashedWithSalt, Hashing.HashType type)
        {
            byte[] rawData = Encoding.UTF8.GetBytes(input);
            return MatchHash(rawData, hashedWithSalt, type);
        }

        /// <summary>
        /// Returns true if the given hash was hashed with the given raw data and hash type,
        /// false otherwise.  The salt is extracted from the hashWithSalt and used to rehash
        /// the provided input to compare the two hashes.
        /// </summary>
        public static bool MatchHash(byte[] input, string hashWithSalt, Hashing.HashType type)
        {
            ValidateHashWithSalt(hashWithSalt, type);

            byte[] salt = Convert.FromBase64String(GetSalt(hashWithSalt, type));
            // Rehashing with the extracted salt rebuilds the whole combined string. Comparing full
            // strings therefore checks both salt and hash.
            string rehashedHashWithSalt = Hash(input, salt, type);

            return hashWithSalt == rehashedHashWithSalt;
        }

        /// <summary>
        /// Validates the length of a hash with salt against a specific hash type.
        /// </summary>
        private static void ValidateHashWithSalt(string hashWithSalt, Hashing.HashType type)
        {
            // With SHA512 (88 characters), valid lengths run from 88+24 = 112 to 88+44 = 132
            // characters.
            if (hashWithSalt.Length < Convert.ToInt32(type) + minSaltStringLength)
                throw new Exception("HashedWithSalt is not long enough to contain a hash of type " + type + " also containing its salt");

            if (hashWithSalt.Length > Convert.ToInt32(type) + maxSaltStringLength)
                throw new Exception("HashedWithSalt is too long to contain a hash of type " + type + " also containing its salt");
        }

        /// <summary>
        /// Adds a base 64 encoded salt value to a raw hash value.
        /// </summary>
        private static string AddSaltToHash(string hash, string salt)
        {
            // Layout is salt head, hash tail, salt tail, hash head, with heads of 24 characters.
            // Example: SHA512 with a 31-byte salt (44 characters) gives 24 + 64 + 20 + 24 = 132
            // characters.
            return salt.Substring(0, minSaltStringLength) + hash.Substring(minSaltStringLength) + salt.Substring(minSaltStringLength) + hash.Substring(0, minSaltStringLength);
        }

        /// <summary>
        /// Extracts the base 64 encoded salt value from a hash with a salt.
        /// </summary>
        private static string GetSalt(string hashWithSalt, Hashing.HashType type)
        {
            ValidateHashWithSalt(hashWithSalt, type);

            int hashLength = Convert.ToInt32(type);
            // Undoes AddSaltToHash. The salt tail starts at 24 + (hashLength - 24) = hashLength,
            // and its length is the total minus both 24-character heads and the hash tail.
            string salt = hashWithSalt.Substring(0, minSaltStringLength) + hashWithSalt.Substring(hashLength, hashWithSalt.Length - minSaltStringLength - hashLength);

            return salt;
        }
    }
}
