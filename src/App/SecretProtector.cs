/*
 * Turns the password typed at login into the hex text that is sent and remembered in its place,
 * so the plain password is never kept.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace App
{
    internal static class SecretProtector
    {
        /// <summary>
        /// The SHA-256 hash of the UTF-8 text, as lower-case hex. An empty text stays empty, so an
        /// empty password still reads as none.
        /// </summary>
        public static string HashToHex(string text)
        {
            if (string.IsNullOrEmpty(text))
                return string.Empty;
            return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(text ?? string.Empty)));
        }
    }
}
