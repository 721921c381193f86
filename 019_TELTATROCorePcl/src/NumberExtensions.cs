using System.Globalization;

namespace TELTATRO.CorePcl
{
    public static class NumberExtensions
    {
        /// <summary>
        /// Converts the number to an abbreviated string, such as 123K for 123,000, or 12.1M for 12,100,000.
        /// </summary>
        /// <param name="number">The number you want to abbreviate.</param>
        /// <param name="cultureInfo">The culture info (provides things like thousands separator and e symbol).</param>
        /// <param name="decimalFormat">The format for the 'point' portion, if any.</param>
        /// <param name="maxLength">The maximum number of characters before attempting to abbreviate. Numbers under this
        /// size will still show all their digits. Example: Set this value to 4 and 1234 will show instead of 1.2K. </param>
        /// <returns></returns>
        public static string ToStringAbbreviated(this long number, CultureInfo cultureInfo, string decimalFormat = ".#", int? maxLength = null)
        {
            string largeNumString = number.ToString();

            // A maxLength check lets short numbers pass through; the length includes a minus sign.
            if (maxLength != null && maxLength.HasValue && largeNumString.Length <= maxLength.Value)
                return largeNumString;

            // Each trailing comma divides by 1000, so 1,234,567,890,123 with ".#" gives "1.2T".
            if (number > 999999999999) // trillion
            {
                return number.ToString("0,,,," + decimalFormat + "T", cultureInfo);
            }
            if (number > 999999999) // billion
            {
                return number.ToString("0,,," + decimalFormat + "B", cultureInfo);
            }
            if (number > 999999) // million
            {
                // For example, 12,100,000 with "0,,.#M" gives "12.1M".
                return number.ToString("0,," + decimalFormat + "M", cultureInfo);
            }
            // Negative numbers never reach a branch here and are returned unabbreviated.
            if (number > 999) // thousand 
            {
                return number.ToString("0," + decimalFormat + "K", cultureInfo);
            }
            return number.ToString(cultureInfo);
        }

        /// <summary>
        /// Converts the number to an abbreviated string, such as 123K for 123,000, or 12.1M for 12,100,000.
        /// </summary>
        /// <param name="number">The number you want to abbreviate.</param>
        /// <param name="decimalFormat">The format for the 'point' portion, if any.</param>
        /// <param name="maxLength">The maximum number of characters before attempting to abbreviate. Numbers under this
        /// size will still show all their digits. Example: Set this value to 4 and 1234 will show instead of 1.2K. </param>
        /// <returns></returns>
        public static string ToStringAbbreviated(this long number, string decimalFormat = ".#", int? maxLength = null)
        {
            return ToStringAbbreviated(number, CultureInfo.CurrentCulture, decimalFormat, maxLength);
        }
    }
}
