/*
 * Turns a password into lowercase hexadecimal and back. Both directions get their AES key and IV
 * from CreateAes, which derives them from the given key with PBKDF2, so the same user name must be
 * passed to both.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace WebPrintClient.Security
{
    /// <summary>
    /// Password encryption keyed by the user name: AES with a key derived from the name, written
    /// as hexadecimal so that it travels in a URL as it is.
    /// </summary>
    public static class Secure
    {
        /// <summary>
        /// The salt is fixed, so a given key always derives the same AES key and IV.
        /// </summary>
        private static readonly byte[] salt = Encoding.UTF8.GetBytes("WebPrintClient.Secure");

        public static string FXCEncrypt(string text, string key)
        {
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(text);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                // Each byte becomes two hex digits. A 5-byte UTF-8 password pads to one 16-byte
                // block and becomes 32 characters.
                StringBuilder hex = new StringBuilder(cipher.Length * 2);
                foreach (byte b in cipher)
                    hex.Append(b.ToString("x2"));
                return hex.ToString();
            }
        }

        public static string FXCDecrypt(string text, string key)
        {
            // Each pair of characters becomes one byte, and a trailing odd character is dropped by
            // the integer division.
            byte[] cipher = new byte[text.Length / 2];
            for (int i = 0; i < cipher.Length; i++)
                cipher[i] = Convert.ToByte(text.Substring(i * 2, 2), 16);
            using (Aes aes = CreateAes(key))
            using (ICryptoTransform decryptor = aes.CreateDecryptor())
                return Encoding.UTF8.GetString(decryptor.TransformFinalBlock(cipher, 0, cipher.Length));
        }

        private static Aes CreateAes(string key)
        {
            // PBKDF2 runs 1000 iterations. The first 32 bytes it yields become the 256-bit key and
            // the next 16 become the IV.
            using (Rfc2898DeriveBytes derive = new Rfc2898DeriveBytes(key ?? string.Empty, salt, 1000))
            {
                Aes aes = Aes.Create();
                aes.Key = derive.GetBytes(32);
                aes.IV = derive.GetBytes(16);
                return aes;
            }
        }
    }
}
