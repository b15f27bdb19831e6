using System;
using System.Linq;
using System.Security.Cryptography;

namespace GarbeRel.AppHelper
{
    /// <summary>
    /// The form in which udv_Users.Password is stored: a salted PBKDF2 (RFC 2898, HMAC-SHA1) hash,
    /// as Base64 of the 16-byte salt followed by the 32-byte key.
    /// </summary>
    public static class PasswordHash
    {
        const int SaltSize = 16, KeySize = 32, Iterations = 10000;

        public static string Hash(string password)
        {
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, SaltSize, Iterations))
                return Convert.ToBase64String(pbkdf2.Salt.Concat(pbkdf2.GetBytes(KeySize)).ToArray());
        }

        /// <summary>Whether the password gives the stored hash; a value that is no such hash never matches.</summary>
        public static bool Verify(string password, string hash)
        {
            byte[] stored;
            try { stored = Convert.FromBase64String(hash ?? ""); }
            catch (FormatException) { return false; }
            if (stored.Length != SaltSize + KeySize)
                return false;
            using (var pbkdf2 = new Rfc2898DeriveBytes(password, stored.Take(SaltSize).ToArray(), Iterations))
            {
                byte[] key = pbkdf2.GetBytes(KeySize);
                int diff = 0;
                for (int i = 0; i < KeySize; i++)
                    diff |= key[i] ^ stored[SaltSize + i];
                return diff == 0;
            }
        }
    }
}
