using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Formats dates with .NET format strings made from spreadsheet ones; "MMMMM" (the month's
    /// first letter), which .NET does not know, is handled here.
    /// </summary>
    public class CustomDateFormatter : IFormatProvider, ICustomFormatter
    {
        public object GetFormat(Type formatType)
        {
            // Only ICustomFormatter is served, so string.Format with this provider routes every
            // argument through Format below.
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            // Anything but a DateTime is formatted invariantly with the same format; null gives an
            // empty string.
            if (!(arg is DateTime date))
                return arg is IFormattable formattable ? formattable.ToString(format, CultureInfo.InvariantCulture) : arg?.ToString() ?? string.Empty;
            if (string.IsNullOrEmpty(format))
                return date.ToString(CultureInfo.InvariantCulture);
            // This is the first letter of the invariant month name, quoted so the date format
            // writes it literally. For March, "MMMMM" becomes "'M'" instead of a month specifier.
            string letter = CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(date.Month).Substring(0, 1);
            return date.ToString(format.Replace("MMMMM", "'" + letter + "'"), CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Formats numbers with a spreadsheet fraction format: "# ?/?" (denominators up to 9),
    /// "# ??/??" (up to 99) or a fixed denominator ("# ?/8"); "1.25" with "# ?/?" gives "1 1/4".
    /// </summary>
    public class FractionFormatter : IFormatProvider, ICustomFormatter
    {
        /// <summary>
        /// A denominator made of placeholders sets a maximum, one digit per placeholder; plain
        /// digits set a fixed denominator.
        /// </summary>
        private static readonly Regex FractionPattern = new Regex(@"(?<whole>#\s+)?(?<num>[?#0]+)/(?<den>[?#0]+|[0-9]+)");

        public static bool IsFraction(string format)
        {
            return !string.IsNullOrEmpty(format) && FractionPattern.IsMatch(format);
        }

        public object GetFormat(Type formatType)
        {
            return formatType == typeof(ICustomFormatter) ? this : null;
        }

        public string Format(string format, object arg, IFormatProvider formatProvider)
        {
            double value = Convert.ToDouble(arg, CultureInfo.InvariantCulture);
            var match = FractionPattern.Match(format ?? string.Empty);
            if (!match.Success)
                return value.ToString(format, CultureInfo.InvariantCulture);
            bool hasWhole = match.Groups["whole"].Success;
            string sign = value < 0 ? "-" : string.Empty;
            value = Math.Abs(value);
            // Without "# " there is no whole part, so 1.25 with "?/?" gives "5/4".
            long whole = hasWhole ? (long)Math.Floor(value) : 0;
            double rest = value - whole;
            string den = match.Groups["den"].Value;
            long numerator, denominator;
            if (long.TryParse(den, out long fixedDenominator))
            {
                denominator = fixedDenominator;
                // A fixed denominator is not reduced: 0.25 with "?/8" gives "2/8".
                numerator = (long)Math.Round(rest * denominator);
            }
            else
            {
                long maxDenominator = (long)Math.Pow(10, den.Length) - 1;
                numerator = 0;
                denominator = 1;
                double best = double.MaxValue;
                for (long d = 1; d <= maxDenominator; d++)
                {
                    long n = (long)Math.Round(rest * d);
                    double error = Math.Abs(rest - (double)n / d);
                    // Only a clearly smaller error replaces the best, so ties keep the smallest
                    // denominator: 0.5 gives 1/2, never 2/4.
                    if (error < best - 1e-12)
                    {
                        best = error;
                        numerator = n;
                        denominator = d;
                    }
                }
            }
            // Rounding may fill the fraction: 1.97 with "# ?/8" gives 8/8, which becomes the whole
            // 2.
            if (numerator == denominator && hasWhole)
            {
                whole++;
                numerator = 0;
            }
            if (numerator == 0)
                return sign + (hasWhole ? whole.ToString(CultureInfo.InvariantCulture) : "0");
            string fraction = numerator + "/" + denominator;
            return sign + (hasWhole && whole != 0 ? whole + " " + fraction : fraction);
        }
    }
}
