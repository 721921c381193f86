using System.Text.RegularExpressions;

namespace TELTATRO.CoreKit
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// A regex for a wildcard pattern matched against a whole string, ignoring case: '*' is any
        /// run of characters, '?' one character, e.g. "Default*.htm".
        /// </summary>
        public static Regex GetRegexFromWildcard(string wildcard)
        {
            return GetRegexFromWildcard(wildcard?.Trim(), false);
        }
    }
}
