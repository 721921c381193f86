namespace TELTATRO.CoreKit
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// The text cut to at most the given length (a length of zero or less leaves it whole).
        /// </summary>
        public static string TruncateToLength(string s, int length)
        {
            if (s == null || length <= 0 || s.Length <= length)
                return s;
            return s.Substring(0, length);
        }

        /// <summary>
        /// The name followed by the lowest number ("Name2", "Name3", ...) that is not in the list
        /// (any case); a trailing number of the name is counted on from.
        /// </summary>
        public static string GenerateUniqueName(string name, StringList names)
        {
            string stem = name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            int.TryParse(name.Substring(stem.Length), out int number);
            string candidate;
            do
            {
                number = number < 1 ? 2 : number + 1;
                candidate = stem + number;
            }
            while (names.Contains(candidate, System.StringComparison.OrdinalIgnoreCase));
            return candidate;
        }
    }
}
