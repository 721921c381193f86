using System;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// String helpers the parts call as extension methods.
    /// </summary>
    public static class Extensions_String
    {
        public static bool EqualsIgnoreCase(this string s, string other)
        {
            return string.Equals(s, other, StringComparison.OrdinalIgnoreCase);
        }

        public static bool StartsWithIgnoreCase(this string s, string prefix)
        {
            return s != null && prefix != null && s.StartsWith(prefix, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Splits at any of the given separator strings, keeping empty entries ("a,,b" gives "a",
        /// "", "b").
        /// </summary>
        public static string[] Split(this string s, params string[] separators)
        {
            return s.Split(separators, StringSplitOptions.None);
        }
    }
}
