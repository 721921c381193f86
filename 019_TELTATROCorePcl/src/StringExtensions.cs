using System.Net.Sockets;
using System.Text;
using System;

namespace TELTATRO.CorePcl
{
    public static class StringExtensions
    {
        /// <summary>
        /// Lower-cases the string and upper-cases the first character and each character
        /// following whitespace. Returns null for null or empty input.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToTitleCase(this string input)
        {
            if (string.IsNullOrEmpty(input)) 
                return null;
            var titleCase = new StringBuilder();
            bool nextIsFirst = true;
            // ToLower uses the current culture, so results can differ between cultures.
            string src = input.ToLower();
            for (var i = 0; i < src.Length; i++)
            {
                var c = src[i];
                if (nextIsFirst)
                {
                    // The first character is upper-cased even when it is whitespace; for " ab" the
                    // 'a' stays lower-case.
                    titleCase.Append(c.ToString().ToUpper());
                    nextIsFirst = false;
                }
                else
                {
                    if (char.IsWhiteSpace(c))
                    {
                        nextIsFirst = true;
                    }
                    titleCase.Append(c);
                }
            }
            return titleCase.ToString();
        }

        /// <summary>
        /// Lower-cases each upper-case character and puts a hyphen before it, except at the start.
        /// Returns null for null or empty input.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string ToHyphenatedCase(this string input)
        {
            if (string.IsNullOrEmpty(input)) 
                return null;

            var hyphenated = new StringBuilder();
            for (var i = 0; i < input.Length; i++)
            {
                var c = input[i];
                if (char.IsUpper(c))
                {
                    if (i > 0)
                    {
                        hyphenated.Append("-");
                    }
                    hyphenated.Append(char.ToLowerInvariant(c));
                }
                else
                {
                    hyphenated.Append(c);
                }
            }
            return hyphenated.ToString();
        }
    }
}
