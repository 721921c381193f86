using System.Globalization;

namespace TELTATRO.CoreKit
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// string.Format with the invariant culture (numbers with '.').
        /// </summary>
        public static string FormatInvariant(string format, params object[] args)
        {
            return string.Format(CultureInfo.InvariantCulture, format, args);
        }
    }
}
