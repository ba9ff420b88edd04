/*
 * Gives the program a single password for reversible encryption and a single hash type for one-way
 * hashing. The password comes from Registry.GetStrongEncryptionPassword, encryption runs through
 * EncryptionWithSalt, and hashing uses RandomSaltHashing with SHA-512. An authentication token is
 * taken from an authorization header by decrypting the header's second word.
 */
using System;
using System.Security.Cryptography;
using MiveVik.Data.Entities.Input.System;
using MiveVik.Common.Serialization;

namespace MiveVik.Common.Security
{
    public static class Utilities
    {
        public static AuthenticationToken ExtractAuthenticationToken(string authorizationHeader)
        {
            if (authorizationHeader == null)
                throw new InvalidOperationException("Authorization header is incomplete");

            // The header must be exactly two words separated by one space, a scheme then the
            // token; a double space or an extra word gives more parts and is rejected.
            var parts = authorizationHeader.Split(" ".ToCharArray());

            if (parts.Length != 2)
                throw new InvalidOperationException("Unable to parse the authentication token");

            return Decrypt<AuthenticationToken>(parts[1]);
        }

        public static string Encrypt<T>(T value)
        {
            return EncryptionWithSalt.Encrypt<T>(GetEncryptionPassword(), value);
        }

        public static string Encrypt(string plainTextValue)
        {
            // A null value comes back as null without being encrypted.
            if (plainTextValue == null)
            {
                return null;
            }

            return EncryptionWithSalt.Encrypt(GetEncryptionPassword(), plainTextValue);
        }

        public static T Decrypt<T>(string encryptedValue)
        {
            var plainText = Decrypt(encryptedValue);
            return Serializer.Deserialize<T>(plainText);
        }

        public static string Decrypt(string encryptedValue)
        {
            if (encryptedValue == null)
            {
                return null;
            }

            // Any failure, such as a wrong password or malformed text, returns null instead of
            // throwing, so in that case Decrypt<T> and ExtractAuthenticationToken go on with null.
            try
            {
                return EncryptionWithSalt.Decrypt(GetEncryptionPassword(), encryptedValue);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static string Hash(string plainTextValue)
        {
            // Each call uses a new random salt, so two hashes of the same text differ. Check a
            // value with MatchHash, which recovers the salt, and not with string equality.
            return RandomSaltHashing.Hash(plainTextValue, Hashing.HashType.SHA512);
        }

        public static bool MatchHash(string plainTextValue, string saltedHashedValue)
        {
            return RandomSaltHashing.MatchHash(plainTextValue, saltedHashedValue, Hashing.HashType.SHA512);
        }

        private static string GetEncryptionPassword()
        {
            var encryptionPassword = Common.Registry.GetStrongEncryptionPassword();
            if (string.IsNullOrEmpty(encryptionPassword))
            {
                throw new Exception("Unable to retrieve encryption password");
            }

            return encryptionPassword;
        }
    }
}
