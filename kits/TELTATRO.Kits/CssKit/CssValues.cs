using System;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// The unit of a CSS value; Token is a keyword ("medium", "bold"), FontSizeUnit a size on the
    /// keyword scale, CH a character height.
    /// </summary>
    public enum Unit
    {
        None,
        Px,
        Pt,
        Pc,
        In,
        Cm,
        Mm,
        Em,
        Ex,
        Ch,
        CH,
        Vw,
        Percentage,
        Token,
        FontSizeUnit,
        FlexibleUnit,
        NoUnit = None,
        Rem = 100,
        // The spellings of the SVG kit (CSS's own unit names) and of the PowerPoint kit.
        px = Px, pt = Pt, pc = Pc, @in = In, cm = Cm, mm = Mm, em = Em, ex = Ex, vw = Vw, rem = Rem,
        percent = Percentage, ident = Token, number = None, Point = Pt, Pixel = Px
    }

    /// <summary>
    /// A CSS value: a number with its unit, or a keyword.
    /// </summary>
    public partial class Value
    {
        private static readonly Regex NumberPattern = new Regex(@"^(-?[0-9]*\.?[0-9]+)\s*([a-zA-Z%]*)$");

        public Value(float number, Unit unit)
        {
            NumberValue = number;
            Unit = unit;
        }

        public Value(string token)
        {
            // A number with a unit ("150%", "2rem") is read as such; anything else is a keyword.
            var parsed = IsNumberText(token) ? Parse(token) : null;
            Token = parsed != null ? parsed.Token : token;
            Unit = parsed != null ? parsed.Unit : Unit.Token;
            NumberValue = parsed != null ? parsed.NumberValue : 0;
        }

        public float NumberValue { get; }
        public Unit Unit { get; }
        public string Token { get; }

        public bool IsLength => Unit != Unit.Token && Unit != Unit.Percentage && Unit != Unit.None;

        /// <summary>
        /// The value of a declaration ("12pt", "1.5em", "50%", "bold"); null for none.
        /// </summary>
        public static Value Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return null;
            var match = NumberPattern.Match(text.Trim());
            if (!match.Success)
                return new Value(text.Trim());
            float number = float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture);
            string unit = match.Groups[2].Value.ToLowerInvariant();
            switch (unit)
            {
                case "": return new Value(number, Unit.None);
                case "%": return new Value(number, Unit.Percentage);
                case "px": return new Value(number, Unit.Px);
                case "pt": return new Value(number, Unit.Pt);
                case "pc": return new Value(number, Unit.Pc);
                case "in": return new Value(number, Unit.In);
                case "cm": return new Value(number, Unit.Cm);
                case "mm": return new Value(number, Unit.Mm);
                case "em": return new Value(number, Unit.Em);
                case "ex": return new Value(number, Unit.Ex);
                case "ch": return new Value(number, Unit.Ch);
                case "vw": return new Value(number, Unit.Vw);
                case "rem": return new Value(number, Unit.Rem);
                default: return new Value(text.Trim());
            }
        }

        /// <summary>
        /// The length in points (1in = 72pt = 96px); relative units are taken from a 12pt font
        /// (ex and ch as half of it) and vw from the given width.
        /// </summary>
        public float GetPointValue(float reference = 0)
        {
            switch (Unit)
            {
                case Unit.Pt: return NumberValue;
                case Unit.Px: return NumberValue * 0.75f;
                case Unit.Pc: return NumberValue * 12;
                case Unit.In: return NumberValue * 72;
                case Unit.Cm: return NumberValue * 72 / 2.54f;
                case Unit.Mm: return NumberValue * 72 / 25.4f;
                case Unit.Em: return NumberValue * 12;
                case Unit.Ex:
                case Unit.Ch:
                case Unit.CH: return NumberValue * 6;
                case Unit.FontSizeUnit: return NumberValue * 0.75f;
                case Unit.Vw: return NumberValue * reference / 100;
                case Unit.Percentage: return NumberValue * (reference > 0 ? reference : 12) / 100;
                case Unit.None: return NumberValue;
                default: return 0;
            }
        }

        public static int GetIntValue(Value value, int defaultValue = 0)
        {
            return value == null || value.Unit == Unit.Token ? defaultValue : (int)Math.Round(value.GetPointValue());
        }

        public static float GetFloatValue(Value value)
        {
            return value == null || value.Unit == Unit.Token ? 0 : value.GetPointValue();
        }

        public override string ToString()
        {
            return Unit == Unit.Token ? Token : NumberValue.ToString(CultureInfo.InvariantCulture) + UnitName(Unit);
        }
    }

    /// <summary>
    /// A property whose value differs between the things it was collected from.
    /// </summary>
    public class MultiplePropertyValue
    {
    }

    /// <summary>
    /// How a preview aligns its text.
    /// </summary>
    public enum TextAlignment
    {
        Left,
        Center,
        Right,
        Justify
    }

    public enum CssTextAlign
    {
        None,
        Left,
        Center,
        Right,
        Justify
    }

    /// <summary>
    /// A CSS colour; Empty when none is given.
    /// </summary>
    public partial struct CssColor
    {
        private readonly Color _color;

        public CssColor(Color color)
        {
            _color = color;
        }

        public bool IsEmpty => _color.IsEmpty;

        /// <summary>
        /// "#rgb", "#rrggbb", "rgb(r, g, b)" or a colour name; Empty when the text is none of
        /// these.
        /// </summary>
        public static CssColor FromCssString(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                return new CssColor();
            text = text.Trim();
            try
            {
                if (text.StartsWith("#"))
                {
                    string hex = text.Substring(1);
                    if (hex.Length == 3)
                        hex = new string(new[] { hex[0], hex[0], hex[1], hex[1], hex[2], hex[2] });
                    return new CssColor(Color.FromArgb(int.Parse("FF" + hex, NumberStyles.HexNumber)));
                }
                var rgb = Regex.Match(text, @"^rgba?\(\s*(\d+)\s*,\s*(\d+)\s*,\s*(\d+)");
                if (rgb.Success)
                    return new CssColor(Color.FromArgb(int.Parse(rgb.Groups[1].Value), int.Parse(rgb.Groups[2].Value), int.Parse(rgb.Groups[3].Value)));
                var named = Color.FromName(text);
                return named.IsKnownColor ? new CssColor(named) : new CssColor();
            }
            catch (Exception)
            {
                return new CssColor();
            }
        }

        public static implicit operator Color(CssColor color) => color._color;
    }
}
