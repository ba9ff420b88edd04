/*
 * Wraps Encryption so that each call draws a new random salt from RandomSaltHashing and derives an
 * AES-256 key and IV from the password with 7 PBKDF2 iterations. The output is the Base64 salt,
 * then a bar, then the Base64 ciphertext. Decryption splits that text, rebuilds the same key and
 * IV from the password and salt, and decrypts. It succeeds only with the same password and the
 * same two constants used to encrypt.
 */
using System;

namespace MiveVik.Common.Security
{
    class EncryptionWithSalt
    {
        private const int RFC2898_ITERATIONS = 7;
        private const int AES_KEY_SIZE = 32;

        public static string Encrypt<T>(string password, T input)
        {
            byte[] salt = RandomSaltHashing.GetRandomSalt();
            Encryption encryption = new Encryption(password, salt, RFC2898_ITERATIONS, AES_KEY_SIZE);
            string encrypted = encryption.EncryptAESToBase64<T>(input);

            return insertSaltWithEncrypted(encrypted, salt);
        }

        public static string Encrypt(string password, string input)
        {
            byte[] salt = RandomSaltHashing.GetRandomSalt();
            Encryption encryption = new Encryption(password, salt, RFC2898_ITERATIONS, AES_KEY_SIZE);
            string encrypted = encryption.EncryptAESToBase64(input);

            return insertSaltWithEncrypted(encrypted, salt);
        }

        public static T Decrypt<T>(string password, string encryptedWithSalt)
        {
            byte[] salt = null;
            string encrypted = null;
            getSaltFromEncrypted(encryptedWithSalt, out encrypted, out salt);

            Encryption encryption = new Encryption(password, salt, RFC2898_ITERATIONS, AES_KEY_SIZE);
            return encryption.DecryptAESFromBase64<T>(encrypted);
        }

        public static string Decrypt(string password, string encryptedWithSalt)
        {
            byte[] salt = null;
            string encrypted = null;
            getSaltFromEncrypted(encryptedWithSalt, out encrypted, out salt);

            Encryption encryption = new Encryption(password, salt, RFC2898_ITERATIONS, AES_KEY_SIZE);
            return encryption.DecryptAESFromBase64(encrypted);
        }

        private static string insertSaltWithEncrypted(string encrpyted, byte[] salt)
        {
            string base64Salt = Convert.ToBase64String(salt);
            return insertSaltWithEncrypted(encrpyted, base64Salt);
        }

        private static string insertSaltWithEncrypted(string encrpyted, string salt)
        {
            // A bar never occurs in Base64, so the first bar always marks where the salt ends and
            // the ciphertext begins.
            return string.Format("{0}|{1}", salt, encrpyted);
        }

        private static void getSaltFromEncrypted(string encrpytedWithSalt, out string value, out byte[] salt)
        {
            if (!string.IsNullOrEmpty(encrpytedWithSalt))
            {
                // Spaces never occur in Base64, so each space is read back as a plus sign that was
                // turned into a space on the way.
                encrpytedWithSalt = encrpytedWithSalt.Replace(" ", "+");
                // A count of 2 splits on the first bar only. Text with no bar yields a single
                // part, and then parts[1] throws IndexOutOfRangeException.
                var parts = encrpytedWithSalt.Split(new char[] { '|' }, 2);
                salt = Convert.FromBase64String(parts[0]);
                value = parts[1];
            }
            else
            {
                // For null or empty input, salt and text both come back null, and the public
                // callers pass them on to Encryption unchanged.
                salt = null;
                value = null;
            }
        }
    }
}
