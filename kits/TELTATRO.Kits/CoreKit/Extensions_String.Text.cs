/*
 * Extension methods that replace the first or last match of a substring, test for null or
 * whitespace in a form callable on a null reference, and split a camel-cased word into spaced
 * words.
 */
using System;
using System.Text;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Text replacements and casing that the importers call as extension methods.
    /// </summary>
    public static class Extensions_StringText
    {
        public static string ReplaceFirstOccurrence(this string s, string find, string replace)
        {
            // The search is ordinal, so culture and case never affect the match, and no match
            // returns s unchanged: "a-b-c" with "-" to "+" gives "a+b-c".
            int index = s.IndexOf(find, StringComparison.Ordinal);
            return index < 0 ? s : s.Substring(0, index) + replace + s.Substring(index + find.Length);
        }

        public static string ReplaceLastOccurrence(this string s, string find, string replace)
        {
            // This mirrors ReplaceFirstOccurrence but searches from the end, so "a-b-c" gives
            // "a-b+c".
            int index = s.LastIndexOf(find, StringComparison.Ordinal);
            return index < 0 ? s : s.Substring(0, index) + replace + s.Substring(index + find.Length);
        }

        public static bool IsNullOrWhiteSpace(this string s)
        {
            return string.IsNullOrWhiteSpace(s);
        }

        /// <summary>
        /// "DefinitionListTerm" gives "Definition List Term".
        /// </summary>
        public static string ToSplitCasing(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            var text = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                // A space goes only where an upper-case letter follows a non-upper one, so runs of
                // capitals stay whole: "myURL" gives "my URL" and "HTMLFile" stays as it is.
                if (i > 0 && char.IsUpper(s[i]) && !char.IsUpper(s[i - 1]))
                    text.Append(' ');
                text.Append(s[i]);
            }
            return text.ToString();
        }
    }
}
