using System;
using System.Drawing;
using TELTATRO.CoreKit;

namespace TELTATRO.CssKit
{
    public enum CssDecoration
    {
        None,
        Inherit,
        Underline,
        Overline,
        LineThrough
    }

    public enum CssVerticalAlignKeyword
    {
        None,
        Inherit,
        Baseline,
        Sub,
        Super,
        Top,
        TextTop,
        Middle,
        Bottom,
        TextBottom
    }

    public enum CssBorderStyle
    {
        None,
        Hidden,
        Dotted,
        Dashed,
        Solid,
        Double,
        Groove,
        Ridge,
        Inset,
        Outset
    }

    /// <summary>
    /// background-repeat; Stretch draws one picture over the whole box.
    /// </summary>
    public enum CssBackgroundRepeat
    {
        Repeat,
        RepeatX,
        RepeatY,
        NoRepeat,
        Stretch
    }

    public class CssVerticalAlign
    {
        public CssVerticalAlign(CssVerticalAlignKeyword keyword)
        {
            Keyword = keyword;
        }

        public CssVerticalAlignKeyword Keyword { get; }
    }

    /// <summary>
    /// The style a box is drawn with: its own properties (Style) and those it takes from its
    /// parents.
    /// </summary>
    public interface IInheritedStyle
    {
        CssStyle Style { get; }
        CssColor BackgroundColor { get; }
        CssTextAlign TextAlign { get; }
    }

    /// <summary>
    /// The declared properties of an element, read as the drawing needs them.
    /// </summary>
    public class CssStyle
    {
        private readonly CssComputedStyle _style;
        private readonly IUrl _baseUrl;

        public CssStyle(CssComputedStyle style, IUrl baseUrl)
        {
            _style = style;
            _baseUrl = baseUrl;
        }

        public string this[string property] => _style[property];

        /// <summary>
        /// "redacted" for text that is shown blacked out.
        /// </summary>
        public string Redacted => _style["redacted"];

        public Value TextIndent => _style.TextIndent;

        /// <summary>
        /// The picture of background-image: url(...), relative to the document.
        /// </summary>
        public IUrl BackgroundImage
        {
            get
            {
                string value = _style["background-image"];
                int start = value?.IndexOf("url(", StringComparison.OrdinalIgnoreCase) ?? -1;
                if (start < 0 || _baseUrl == null)
                    return null;
                string path = value.Substring(start + 4).TrimEnd(')', ' ').Trim('"', '\'');
                return new Url(new Uri(new Uri(_baseUrl.ToFileSystemPath()), path).LocalPath);
            }
        }

        public CssBackgroundRepeat BackgroundRepeat
        {
            get
            {
                Enum.TryParse((_style["background-repeat"] ?? "repeat").Replace("-", ""), true, out CssBackgroundRepeat repeat);
                return repeat;
            }
        }

        public Value BackgroundSizeX => Part(_style["background-size"], 0);
        public Value BackgroundSizeY => Part(_style["background-size"], 1);
        public Value BackgroundPositionX => Part(_style["background-position"], 0);
        public Value BackgroundPositionY => Part(_style["background-position"], 1);

        public CssVerticalAlign VerticalAlign
        {
            get
            {
                Enum.TryParse((_style["vertical-align"] ?? "none").Replace("-", ""), true, out CssVerticalAlignKeyword keyword);
                return new CssVerticalAlign(keyword);
            }
        }

        public CssDecoration TextDecorationUnderline => _style.TextDecorationUnderline ? CssDecoration.Underline : CssDecoration.None;
        public CssDecoration TextDecorationLineThrough => _style.TextDecorationLineThrough ? CssDecoration.LineThrough : CssDecoration.None;

        private static Value Part(string value, int index)
        {
            var parts = (value ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            return parts.Length == 0 ? null : Value.Parse(parts[Math.Min(index, parts.Length - 1)]);
        }
    }

    /// <summary>
    /// One side of a border: whether it shows, its style, width (points) and colour.
    /// </summary>
    public class BorderEdge
    {
        public BorderEdge(CssBorderStyle style, float width, CssColor color)
        {
            Style = style;
            Width = width;
            Color = color;
        }

        public CssBorderStyle Style { get; }
        public float Width { get; }
        public CssColor Color { get; }
        public bool Visible => Style != CssBorderStyle.None && Style != CssBorderStyle.Hidden && Width > 0;
    }

    /// <summary>
    /// Paints a box's border: the box's bounds and its four edges.
    /// </summary>
    public class CssBorderPainter
    {
        public CssBorderPainter(RectangleF bounds, AppKit.Border border)
        {
            Bounds = bounds;
            Border = border;
        }

        public RectangleF Bounds { get; }
        public AppKit.Border Border { get; }
    }
}
