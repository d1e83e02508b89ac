/*
 * Encrypts text with AES under a key and IV that PBKDF2 (Rfc2898DeriveBytes) derives from the key
 * phrase and a fresh random salt, and turns the result back into text. Encrypt puts the salt ahead
 * of the cipher text and URL-token encodes both together. Decrypt reads those leading bytes back
 * as the salt, so CreateAlgorithm rebuilds the same key and IV on both sides and no salt has to be
 * stored apart from the token.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace Common
{
    /// <summary>
    /// Salted symmetric encryption keyed by a phrase: each call draws a new salt, derives the key
    /// and IV from the phrase and the salt, and returns the salt with the cipher text as
    /// cookie-safe text.
    /// </summary>
    public class Saltcryption
    {
        /// <summary>
        /// Encrypt writes exactly this many leading salt bytes and Decrypt strips the same number,
        /// so changing it breaks every token made before the change.
        /// </summary>
        private const int SaltSize = 16;
        private readonly string keyPhrase;

        public Saltcryption(string keyPhrase)
        {
            this.keyPhrase = keyPhrase;
        }

        public string Encrypt(string clearText)
        {
            byte[] salt = new byte[SaltSize];
            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
                rng.GetBytes(salt);
            using (SymmetricAlgorithm aes = CreateAlgorithm(salt))
            using (MemoryStream ms = new MemoryStream())
            {
                ms.Write(salt, 0, salt.Length);
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    byte[] clearBytes = Encoding.UTF8.GetBytes(clearText);
                    cs.Write(clearBytes, 0, clearBytes.Length);
                }
                // The token is read only after the CryptoStream's using block has ended, because
                // disposing the stream flushes the last padded block into ms.
                return HttpServerUtility.UrlTokenEncode(ms.ToArray());
            }
        }

        public string Decrypt(string encryptedText)
        {
            byte[] data = HttpServerUtility.UrlTokenDecode(encryptedText);
            byte[] salt = new byte[SaltSize];
            // Input shorter than SaltSize bytes makes this copy throw.
            Array.Copy(data, salt, SaltSize);
            using (SymmetricAlgorithm aes = CreateAlgorithm(salt))
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write))
                    cs.Write(data, SaltSize, data.Length - SaltSize);
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private SymmetricAlgorithm CreateAlgorithm(byte[] salt)
        {
            Rfc2898DeriveBytes derived = new Rfc2898DeriveBytes(keyPhrase, salt, 1000);
            SymmetricAlgorithm aes = Aes.Create();
            // The key and the IV come from one derived byte stream, in that order, so swapping the
            // two calls changes what a given salt decrypts to.
            aes.Key = derived.GetBytes(32);
            aes.IV = derived.GetBytes(16);
            return aes;
        }
    }
}
