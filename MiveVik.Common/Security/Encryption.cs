/*
 * Encrypts and decrypts text with AES, carrying the ciphertext as Base64. The constructor stores
 * the PBKDF2 iteration count and key size, then derives one key and IV from a password and salt,
 * and the overloads without a password use that pair. The password overloads derive a fresh pair
 * with the same iteration count and key size. The generic overloads run values through Serializer
 * before encryption and after decryption, so a value encrypted as T must be decrypted as the same
 * T.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using MiveVik.Common.Serialization;

namespace MiveVik.Common.Security
{
    class Encryption
    {
        private readonly int RFC2898_ITERATIONS;
        private readonly int AES_KEY_SIZE;

        private readonly byte[] _IV;
        private readonly byte[] _key;

        public string EncryptAESToBase64<T>(T input)
        {
            ValidateInstance();
            return EncryptAESToBase64(Serializer.Serialize<T>(input), _key, _IV);
        }

        public Encryption(string password, byte[] salt, int iterations, int keySize)
        {
            // Key size is in bytes, so this range runs from AES-128 (16) to AES-256 (32).
            if (keySize < 16 || keySize > 32)
                throw new Exception("Key size out of range");

            // These must be set before GetAESKeyAndIV runs, because it reads both to set the
            // iteration count and the key length.
            RFC2898_ITERATIONS = iterations;
            AES_KEY_SIZE = keySize;

            GetAESKeyAndIV(password, salt, out _key, out _IV);
        }

        public string EncryptAESToBase64(string input)
        {
            ValidateInstance();
            return EncryptAESToBase64(input, _key, _IV);
        }

        public string EncryptAESToBase64(string input, string password, byte[] rfc2898Salt)
        {
            byte[] key = null;
            byte[] iv = null;

            GetAESKeyAndIV(password, rfc2898Salt, out key, out iv);
            
            return EncryptAESToBase64(input, key, iv);
        }

        private static string EncryptAESToBase64(string input, byte[] key, byte[] IV)
        {
            AesManaged aes = new AesManaged
            {
                Key = key,
                IV = IV
            };

            MemoryStream ms;
            CryptoStream cs;
            using (aes)
            using (ms = new MemoryStream())
            {
                using (cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    // The text is UTF-8 without a byte order mark, to match the decoder in
                    // DecryptAESFromBase64. FlushFinalBlock writes the padded last block, and
                    // ToArray still reads the buffer after Close has also closed the memory
                    // stream.
                    byte[] inputBytes = new UTF8Encoding(false).GetBytes(input);
                    cs.Write(inputBytes, 0, inputBytes.Length);
                    cs.FlushFinalBlock();
                    cs.Close();

                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }

        public T DecryptAESFromBase64<T>(string input)
        {
            ValidateInstance();
            return Serializer.Deserialize<T>(DecryptAESFromBase64(input));
        }
        
        public string DecryptAESFromBase64(string input)
        {
            ValidateInstance();
            return DecryptAESFromBase64(input, _key, _IV);
        }
        
        public string DecryptAESFromBase64(string input, string password, byte[] rfc2898Salt)
        {
            byte[] key = null;
            byte[] iv = null;

            GetAESKeyAndIV(password, rfc2898Salt, out key, out iv);

            return DecryptAESFromBase64(input, key, iv);
        }

        private string DecryptAESFromBase64(string input, byte[] key, byte[] IV)
        {
            AesManaged aes = new AesManaged
            {
                Key = key,
                IV = IV
            };

            MemoryStream ms;
            CryptoStream cs;
            using (aes)
            using (ms = new MemoryStream())
            {
                using (cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                {
                    // Invalid Base64 throws FormatException here, and a wrong key or altered data
                    // can make FlushFinalBlock throw while it removes padding.
                    byte[] inputBytes = Convert.FromBase64String(input);
                    cs.Write(inputBytes, 0, inputBytes.Length);
                    cs.FlushFinalBlock();
                    cs.Close();

                    return new UTF8Encoding(false).GetString(ms.ToArray());
                }
            }
        }

        private void GetAESKeyAndIV(string password, byte[] salt, out byte[] key, out byte[] IV)
        {
            // Key and IV come from one derivation stream: the first AES_KEY_SIZE bytes become the
            // key and the next 16 become the IV, so a 32-byte key takes 48 bytes in all. Swapping
            // these calls changes both values, and existing ciphertext would no longer decrypt.
            Rfc2898DeriveBytes derivedBytes = new Rfc2898DeriveBytes(password, salt, RFC2898_ITERATIONS);
            key = derivedBytes.GetBytes(AES_KEY_SIZE);
            IV = derivedBytes.GetBytes(16);
        }

        private void ValidateInstance()
        {
            if (_key == null)
                throw new Exception("Key not initialized.  You cannot use the default constructor for instances of this class.  Use one of the paramaterized constructors.");
            if (_IV == null)
                throw new Exception("IV not initialized.  You cannot use the default constructor for instances of this class.  Use one of the paramaterized constructors.");
        }
    }
}
