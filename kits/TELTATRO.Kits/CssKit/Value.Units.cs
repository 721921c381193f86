/*
 * Writes numbers with their unit names, converts lengths between units, and decides whether a text
 * is a number in a known unit. The string constructor uses that check to choose between reading a
 * number and keeping a keyword.
 */
using System.Text.RegularExpressions;

namespace TELTATRO.CssKit
{
    public partial class Value
    {
        /// <summary>
        /// The empty alternative accepts unitless numbers; "12deg" fails, so the text stays a
        /// keyword.
        /// </summary>
        private static readonly Regex UnitNames = new Regex(@"^(px|pt|pc|in|cm|mm|em|ex|ch|vw|rem|%|)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// The declaration text of a number in a unit ("12" and Unit.pt give "12pt").
        /// </summary>
        public static string Format(string number, Unit unit)
        {
            return number + UnitName(unit);
        }

        /// <summary>
        /// The length in another unit (12pt in Unit.Pixel is 16px); relative lengths as
        /// GetPointValue takes them.
        /// </summary>
        public Value ToUnit(Unit unit)
        {
            // Every conversion goes through points; e.g. 1in is 72pt, which becomes 72 / 0.75 =
            // 96px. A target not listed below, such as Em, gives points, so 2em becomes 24pt.
            float points = GetPointValue();
            switch (unit)
            {
                case Unit.Px: return new Value(points / 0.75f, unit);
                case Unit.Pc: return new Value(points / 12, unit);
                case Unit.In: return new Value(points / 72, unit);
                case Unit.Cm: return new Value(points * 2.54f / 72, unit);
                case Unit.Mm: return new Value(points * 25.4f / 72, unit);
                default: return new Value(points, Unit.Pt);
            }
        }

        private static bool IsNumberText(string text)
        {
            var match = NumberPattern.Match(text?.Trim() ?? string.Empty);
            return match.Success && UnitNames.IsMatch(match.Groups[2].Value);
        }

        private static string UnitName(Unit unit)
        {
            switch (unit)
            {
                case Unit.None: return string.Empty;
                case Unit.Percentage: return "%";
                case Unit.Px: return "px";
                case Unit.Pt: return "pt";
                case Unit.Pc: return "pc";
                case Unit.In: return "in";
                case Unit.Cm: return "cm";
                case Unit.Mm: return "mm";
                case Unit.Em: return "em";
                case Unit.Ex: return "ex";
                case Unit.Ch: return "ch";
                case Unit.Vw: return "vw";
                case Unit.Rem: return "rem";
                // Units without a CSS spelling, such as Token or FontSizeUnit, are written as
                // their lowercased enum name.
                default: return unit.ToString().ToLowerInvariant();
            }
        }
    }
}
