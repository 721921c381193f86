using System.Text.RegularExpressions;

namespace TELTATRO.CoreKit
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// Each run of white space (tabs, line ends, spaces) as one space.
        /// </summary>
        public static string NormalizeWhiteSpace(string text)
        {
            return text == null ? null : Regex.Replace(text, @"\s+", " ");
        }
    }
}
