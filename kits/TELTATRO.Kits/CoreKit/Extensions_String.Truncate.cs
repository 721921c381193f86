namespace TELTATRO.CoreKit
{
    public static class Extensions_StringTruncate
    {
        /// <summary>
        /// The text cut to at most maxLength characters.
        /// </summary>
        public static string Truncate(this string s, int maxLength)
        {
            return s == null || s.Length <= maxLength ? s : s.Substring(0, maxLength);
        }
    }
}
