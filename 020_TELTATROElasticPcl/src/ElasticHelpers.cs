/*
 * Static helpers for search-service strings: lowercase index names, http URLs for a host and port,
 * a SHA-512 hex id from a path, a fallback URL choice and loopback checks on IP addresses.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using TELTATRO.CorePcl;

namespace TELTATRO.ElasticPcl
{
    public class ElasticHelpers
    {
        /// <summary>
        /// Every character outside ASCII letters and digits becomes an underscore, then the whole
        /// string is lowercased, e.g. My Project-1 gives my_project_1; null or empty gives null.
        /// </summary>
        public static string FormatIndexName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return null;

            return Regex.Replace(name, "[^A-Za-z0-9]", "_").ToLower();
        }

        public static string FormatServerUrl(string server, int port)
        {
            return string.Format("http://{0}:{1}/", server, port);
        }

        public static string ComputeLocalhostUrl(int port)
        {
            return FormatServerUrl(ContentServicesSettings.Localhost, port);
        }


        public static string GetUrlString(string registryUrl, string defaultUrl)
        {
            // We actually have an URL
            if (!string.IsNullOrEmpty(registryUrl))
                return registryUrl;

            // Return the default URL
            return defaultUrl;
        }

        public static string GenerateHashId(string contentPath)
        {
            // The path is hashed as UTF-8 bytes, so the same path always gives the same id.
            byte[] bytes = Encoding.UTF8.GetBytes(contentPath);

            using (var sha = SHA512.Create())
            {
                var hash = sha.ComputeHash(bytes);
                StringBuilder sb = new StringBuilder();

                foreach (var digit in hash)
                    sb.Append($"{digit:X1}");

                return sb.ToString();
            }
        }

        public static bool IsLocalhost(string ipAddress)
        {
            // Only the exact IPv6 and IPv4 loopback strings count; null gives false.
            return ((ipAddress != null && ipAddress == "::1") || (ipAddress == "127.0.0.1"));
        }

        public static string GetIPAddress()
        {
            var ipAddress = NetworkHelpers.GetIPAddress();

            // A null or empty address from NetworkHelpers becomes 0.0.0.0.
            return string.IsNullOrEmpty(ipAddress) ? "0.0.0.0" : ipAddress;
        }
    }
}
