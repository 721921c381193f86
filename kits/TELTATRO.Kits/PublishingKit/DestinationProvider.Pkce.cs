/*
 * Makes the PKCE verifier and challenge; both go through the same padding-free base64url helper,
 * so neither value carries '=', '+' or '/'.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace TELTATRO.PublishingKit
{
    public abstract partial class DestinationProvider
    {
        /// <summary>
        /// A PKCE pair (RFC 7636): a random verifier (43 base64url characters) and its S256
        /// challenge, base64url(SHA-256(verifier)).
        /// </summary>
        protected static (string verifier, string challenge) GeneratePkceCodes()
        {
            var bytes = new byte[32];
            using (var random = RandomNumberGenerator.Create())
                random.GetBytes(bytes);
            string verifier = Base64Url(bytes);
            // The challenge hashes the verifier's ASCII text, not the random bytes; base64url text
            // is plain ASCII, so the encoding loses nothing.
            using (var sha = SHA256.Create())
                return (verifier, Base64Url(sha.ComputeHash(Encoding.ASCII.GetBytes(verifier))));
        }

        private static string Base64Url(byte[] bytes)
        {
            // Example: 32 bytes give 44 base64 characters ending in one '=', so trimming leaves
            // 43; the 32-byte SHA-256 hash also ends as 43.
            return Convert.ToBase64String(bytes).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
