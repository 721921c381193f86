using System.Text.RegularExpressions;

namespace TELTATRO.CoreKit
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// The wildcard pattern ('*', '?') as a regular expression matching whole text, ignoring
        /// case unless caseSensitive.
        /// </summary>
        public static Regex GetRegexFromWildcard(this string wildcard, bool caseSensitive)
        {
            string pattern = "^" + Regex.Escape(wildcard ?? string.Empty).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
            return new Regex(pattern, caseSensitive ? RegexOptions.None : RegexOptions.IgnoreCase);
        }
    }
}
