/*
 * Computes the padding, border, colour and alignment of an element from its computed CSS style for
 * drawing. The computed style comes from the stylesheet passed to the constructor. When the
 * element-only constructor is used, the style is built lazily from the document alone on first
 * access and then reused. Padding and Border build new objects on each access, reading a side's
 * own property before the shorthand.
 */
using System;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// The four sides of a box's padding, in points.
    /// </summary>
    public class BoxSides
    {
        public float Top { get; set; }
        public float Right { get; set; }
        public float Bottom { get; set; }
        public float Left { get; set; }
    }

    /// <summary>
    /// A box's style as a drawing takes it: the element's properties under a stylesheet
    /// (with its style attribute), its padding and border.
    /// </summary>
    public partial class BoxStyle : IInheritedStyle
    {
        private CssComputedStyle _computed;
        private IUrl _baseUrl;

        public BoxStyle(XmlElement element, CssComputedStylesheet stylesheet, IUrl baseUrl) : this(element)
        {
            // A null stylesheet is replaced by one built from the element's document with nothing
            // else supplied.
            _computed = (stylesheet ?? new CssComputedStylesheet(element.OwnerDocument, null, null, null, null)).GetStyle(element);
            _baseUrl = baseUrl;
        }

        /// <summary>
        /// With the element-only constructor, _computed starts null; the first access fills and
        /// keeps it.
        /// </summary>
        private CssComputedStyle Computed => _computed ?? (_computed = new CssComputedStylesheet(_element.OwnerDocument, null, null, null, null).GetStyle(_element));

        public CssStyle Style => new CssStyle(Computed, _baseUrl);

        public CssColor BackgroundColor => Computed.BackgroundColor;

        public CssTextAlign TextAlign => Computed.TextAlign;

        public BoxSides Padding => new BoxSides
        {
            Top = Side("padding", "top", 0),
            Right = Side("padding", "right", 1),
            Bottom = Side("padding", "bottom", 2),
            Left = Side("padding", "left", 3)
        };

        public Border Border => new Border { Top = Edge("top"), Right = Edge("right"), Bottom = Edge("bottom"), Left = Edge("left") };

        private float Side(string property, string side, int index)
        {
            // The side's own property wins; the shorthand is read only when it is absent.
            string value = Computed[property + "-" + side];
            if (value == null)
            {
                var parts = (Computed[property] ?? string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length > 0)
                    value = parts[parts.Length == 1 ? 0 : parts.Length == 2 ? index % 2 : parts.Length == 3 ? (index == 3 ? 1 : index) : index];
            }
            return Value.GetFloatValue(Value.Parse(value));
        }

        /// <summary>
        /// An edge from border-SIDE or border ("1px solid red": width, style and colour in any
        /// order); a style with no width is 1 point wide.
        /// </summary>
        private BorderEdge Edge(string side)
        {
            // The side's own border property wins over the border shorthand; a null edge means
            // neither is set.
            string text = Computed["border-" + side] ?? Computed["border"];
            if (text == null)
                return null;
            var style = CssBorderStyle.None;
            float width = -1;
            var color = new CssColor();
            foreach (string part in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
            {
                var value = Value.Parse(part);
                // The digit check keeps a numeric part such as "2" from parsing as a style,
                // because Enum.TryParse accepts numeric strings.
                if (Enum.TryParse(part, true, out CssBorderStyle parsed) && !char.IsDigit(part[0]))
                    style = parsed;
                else if (value.IsLength || value.Unit == Unit.None)
                    width = value.GetPointValue();
                else
                    color = CssColor.FromCssString(part);
            }
            // Width -1 marks "no width given", so "solid red" gives a 1-point edge.
            return new BorderEdge(style, width < 0 ? 1 : width, color);
        }
    }
}
