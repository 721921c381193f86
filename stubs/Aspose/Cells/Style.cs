// Stand-in for Aspose.Cells' Style, Font, Border and their enums: a snapshot of a ClosedXML cell
// style (or of a table style's differential format) that can be put back on a cell.
using System.Collections.Generic;
using System.Drawing;
using ClosedXML.Excel;

namespace Aspose.Cells
{
    public enum BackgroundType
    {
        None = 0,
        Solid = 1,
        Gray50 = 2,
        Gray75 = 3,
        Gray25 = 4
    }

    public enum CellBorderType
    {
        None = 0,
        Thin = 1,
        Medium = 2,
        Dashed = 3,
        Dotted = 4,
        Thick = 5,
        Double = 6,
        Hair = 7,
        MediumDashed = 8,
        DashDot = 9,
        MediumDashDot = 10,
        DashDotDot = 11,
        MediumDashDotDot = 12,
        SlantedDashDot = 13
    }

    public enum BorderType
    {
        LeftBorder,
        RightBorder,
        TopBorder,
        BottomBorder,
        DiagonalDown,
        DiagonalUp,
        Horizontal,
        Vertical
    }

    public enum FontUnderlineType
    {
        None,
        Single,
        Double
    }

    public class Font
    {
        public string Name { get; set; } = "Calibri";
        public double Size { get; set; } = 11;
        public Color Color { get; set; } = Color.Black;
        public bool IsBold { get; set; }
        public bool IsItalic { get; set; }
        public bool IsStrikeout { get; set; }
        public FontUnderlineType Underline { get; set; }
        public bool IsSubscript { get; set; }
        public bool IsSuperscript { get; set; }
    }

    public class Border
    {
        public Color Color { get; set; } = Color.Transparent;
        public CellBorderType LineStyle { get; set; }
    }

    public class BorderCollection
    {
        private readonly Dictionary<BorderType, Border> mBorders = new Dictionary<BorderType, Border>();

        public Border this[BorderType type]
        {
            get
            {
                if (!mBorders.TryGetValue(type, out var border))
                    mBorders[type] = border = new Border();
                return border;
            }
        }
    }

    public class Style
    {
        /// <summary>
        /// The built-in number format's id (0 is General).
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// The custom number format, or empty for a built-in one.
        /// </summary>
        public string Custom { get; set; } = string.Empty;

        public Color ForegroundColor { get; set; } = Color.Transparent;
        public Color BackgroundColor { get; set; } = Color.Transparent;
        public BackgroundType Pattern { get; set; }
        public Font Font { get; } = new Font();
        public BorderCollection Borders { get; } = new BorderCollection();

        internal static Style Of(IXLStyle xl)
        {
            var style = new Style
            {
                Number = xl.NumberFormat.NumberFormatId < 0 ? 0 : xl.NumberFormat.NumberFormatId,
                Custom = xl.NumberFormat.Format ?? string.Empty,
                Pattern = xl.Fill.PatternType == XLFillPatternValues.None ? BackgroundType.None : BackgroundType.Solid,
            };
            // Every fill pattern other than none is reported as Solid here, unlike Aspose.Cells,
            // which reports the cell's actual pattern.
            if (style.Pattern != BackgroundType.None)
                style.ForegroundColor = style.BackgroundColor = ColorOf(xl.Fill.BackgroundColor);
            style.Font.Name = xl.Font.FontName;
            style.Font.Size = xl.Font.FontSize;
            style.Font.Color = ColorOf(xl.Font.FontColor);
            style.Font.IsBold = xl.Font.Bold;
            style.Font.IsItalic = xl.Font.Italic;
            style.Font.IsStrikeout = xl.Font.Strikethrough;
            style.Font.Underline = xl.Font.Underline == XLFontUnderlineValues.None ? FontUnderlineType.None : xl.Font.Underline == XLFontUnderlineValues.Double ? FontUnderlineType.Double : FontUnderlineType.Single;
            style.Font.IsSubscript = xl.Font.VerticalAlignment == XLFontVerticalTextAlignmentValues.Subscript;
            style.Font.IsSuperscript = xl.Font.VerticalAlignment == XLFontVerticalTextAlignmentValues.Superscript;
            return style;
        }

        /// <summary>
        /// Only the number format, fill colour and the font's name, size, colour, bold, italic and
        /// strikeout are written back to the cell. Borders, underline and sub- or superscript are
        /// left as they were, whereas Aspose.Cells' Cell.SetStyle applies the whole style.
        /// </summary>
        internal void ApplyTo(IXLStyle xl)
        {
            if (!string.IsNullOrEmpty(Custom))
                xl.NumberFormat.Format = Custom;
            else
                xl.NumberFormat.NumberFormatId = Number;
            if (Pattern != BackgroundType.None && BackgroundColor.A != 0)
                xl.Fill.BackgroundColor = XLColor.FromColor(BackgroundColor);
            xl.Font.FontName = Font.Name;
            xl.Font.FontSize = Font.Size;
            xl.Font.FontColor = XLColor.FromColor(Font.Color);
            xl.Font.Bold = Font.IsBold;
            xl.Font.Italic = Font.IsItalic;
            xl.Font.Strikethrough = Font.IsStrikeout;
        }

        internal static Color ColorOf(XLColor color)
        {
            try
            {
                return color.ColorType == XLColorType.Color || color.ColorType == XLColorType.Indexed ? color.Color : Color.Black;
            }
            catch (System.Exception)
            {
                return Color.Black;
            }
        }
    }
}
