using System;
using System.Collections.Generic;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.SvgKit
{
    // Svg.Skia does not resolve relative font sizes as CSS does. What to do:
    //   - Pre-compute relative font-size values as absolute lengths.
    //   - Wrap the text of TEXT elements into TSPAN elements, and move a leading
    //     whitespace character that follows other text into a space-preserving TSPAN.
    internal class SvgSkiaPreprocessor
    {
        private XmlDocument SvgDoc { get; set; }
        private CssComputedStylesheet Stylesheet { get; set; }
        private Dictionary<XmlElement, float> FontSizeCache { get; set; }

        //============================================================
        // CONSTRUCTION

        private SvgSkiaPreprocessor(XmlDocument svgDoc)
        {
            SvgDoc = svgDoc;
            Stylesheet = new CssComputedStylesheet(svgDoc, null, null, null, null);
            FontSizeCache = new Dictionary<XmlElement, float>();
        }

        //============================================================
        // INTERFACE

        /// <summary>
        /// Modify the given SVG document to compensate for the unsupported features
        /// in the SKSvg implementation.
        /// </summary>
        /// <param name="svgDoc"></param>
        public static void PreprocessSVG(XmlDocument svgDoc)
        {
            new SvgSkiaPreprocessor(svgDoc).PreprocessSVG();
        }

        //============================================================
        // UTILITY

        private void PreprocessSVG()
        {
            ProcessNode(SvgDoc.DocumentElement);
        }

        /// <summary>
        /// Recursively visit the node and its children to apply conversions.
        /// </summary>
        private void ProcessNode(XmlNode node)
        {
            // Empty text nodes are skipped, so node.Value[0] below always has a character.
            if (node is XmlText && !string.IsNullOrEmpty(node.Value))
            {
                // Text of a TEXT element is left alone if the element has none of
                // x, y, dx or dy, or if the text is its only child.
                if (node.ParentNode is XmlElement parent && parent.Name == "text")
                {
                    var anchored = !string.IsNullOrEmpty(parent.GetAttribute("x"))
                        || !string.IsNullOrEmpty(parent.GetAttribute("y"))
                        || !string.IsNullOrEmpty(parent.GetAttribute("dx"))
                        || !string.IsNullOrEmpty(parent.GetAttribute("dy"));
                    if (!anchored || parent.ChildNodes.Count == 1)
                        return;
                }

                // Move a leading whitespace character into a space-preserving TSPAN.
                if (node.ParentNode.Name == "text" || node.ParentNode.Name == "tspan")
                {
                    // The split only happens when the previous visible text does not already end
                    // in whitespace, which is the case where the leading space would otherwise be
                    // dropped.
                    if (char.IsWhiteSpace(node.Value[0]) && HasPrecedingText(node))
                    {
                        var spaceTSpan = SvgDoc.CreateElement("tspan");
                        spaceTSpan.SetAttribute("xml:space", "preserve");
                        spaceTSpan.InnerText = node.Value[0].ToString();
                        if (node.Value.Length > 1)
                        {
                            node.ParentNode.InsertBefore(spaceTSpan, node);
                            node.Value = node.Value.Substring(1);
                        }
                        else
                        {
                            // The whitespace is the whole node, so it is replaced and nothing is
                            // left to wrap.
                            node.ParentNode.ReplaceChild(spaceTSpan, node);
                            return;
                        }
                    }
                }

                // Wrap text into TSPAN.
                if (node.ParentNode.Name == "text")
                {
                    var tSpan = SvgDoc.CreateElement("tspan");
                    tSpan.InnerText = node.Value;

                    node.ParentNode.ReplaceChild(tSpan, node);
                }
            }
            else if (node is XmlElement element)
            {
                // Only relative sizes are rewritten; their value is written in points, and the
                // element's cached computed value is used for any descendants that need it.
                if (IsRelativeFontSize(GetUninheritedFontSize(element)))
                {
                    var px = ComputeFontSizePoints(element);
                    Stylesheet.SetLocalStyle(element, "font-size", Value.Format(px.ToString(System.Globalization.CultureInfo.InvariantCulture), Unit.pt));
                }

                // Next is taken before recursing because the child may be replaced or have a
                // sibling inserted before it.
                for (var child = node.FirstChild; child != null; )
                {
                    var next = child.NextSibling;
                    ProcessNode(child);
                    child = next;
                }
            }
        }

        /// <summary>
        /// Return the computed font size of the element in points.
        /// </summary>
        private float ComputeFontSizePoints(XmlElement element)
        {
            float parentFontSizePoints() =>
                ComputeFontSizePoints(element.ParentNode as XmlElement);

            // A missing parent, which happens above the root, yields the stylesheet default.
            var computed = Stylesheet.DefaultFontSize;
            // On a cache miss, computed starts from the parent's size, so any unit not handled
            // below inherits it.
            if (element == null || FontSizeCache.TryGetValue(element, out computed))
                return computed;
            computed = parentFontSizePoints();

            var fontSize = GetUninheritedFontSize(element);

            switch (fontSize.Unit)
            {
                case Unit.em:
                case Unit.ex:
                {
                    // em scales the parent's size by its number; ex takes the parent's size as is.
                    computed = parentFontSizePoints() * (fontSize.Unit == Unit.em ? fontSize.NumberValue : 1f);
                    break;
                }

                case Unit.percent:
                case Unit.vw:
                {
                    computed = fontSize.GetPointValue(parentFontSizePoints());
                    break;
                }

                // An unknown keyword leaves computed at its initial value, which is the parent's
                // size.
                case Unit.ident:
                {
                    switch (fontSize.Token)
                    {
                        case "xx-small":
                        {
                            computed = new Value(9, Unit.px).GetPointValue();
                            break;
                        }
                        case "x-small":
                        {
                            computed = new Value(10, Unit.px).GetPointValue();
                            break;
                        }
                        case "small":
                        {
                            computed = new Value(13, Unit.px).GetPointValue();
                            break;
                        }
                        case "medium":
                        {
                            computed = new Value(16, Unit.px).GetPointValue();
                            break;
                        }
                        case "large":
                        {
                            computed = new Value(18, Unit.px).GetPointValue();
                            break;
                        }
                        case "x-large":
                        {
                            computed = new Value(24, Unit.px).GetPointValue();
                            break;
                        }
                        case "xx-large":
                        {
                            computed = new Value(32, Unit.px).GetPointValue();
                            break;
                        }
                        case "xxx-large":
                        {
                            computed = new Value(48, Unit.px).GetPointValue();
                            break;
                        }
                        case "smaller":
                        {
                            // CSS-style step: a 12pt parent gives 10pt for smaller and 14.4pt for
                            // larger.
                            computed = parentFontSizePoints() * 5.0f / 6.0f;
                            break;
                        }
                        case "larger":
                        {
                            computed = parentFontSizePoints() * 6.0f / 5.0f;
                            break;
                        }
                    }
                    break;
                }
                case Unit.rem:
                {
                    // rem is relative to the root element, not the viewport: 2rem with a 12pt root
                    // gives 24pt.
                    computed = (element == SvgDoc.DocumentElement
                        ? parentFontSizePoints()
                        : ComputeFontSizePoints(SvgDoc.DocumentElement)) * fontSize.NumberValue;
                    break;
                }
                case Unit.px:
                case Unit.cm:
                case Unit.mm:
                case Unit.@in:
                case Unit.pt:
                case Unit.pc:
                {
                    computed = fontSize.GetPointValue();
                    break;
                }
                case Unit.number:
                {
                    computed = new Value(fontSize.NumberValue, Unit.px).GetPointValue();
                    break;
                }
            }

            FontSizeCache[element] = computed;

            return computed;
        }

        /// <summary>
        /// Return the non-inherited font-size of the element
        /// </summary>
        private Value GetUninheritedFontSize(XmlElement element)
        {
            // An inline or stylesheet value takes priority over the presentation attribute, and
            // inherited values are not taken into account.
            return Stylesheet.GetStyle(element).FontSize
                ?? new Value(element.GetAttribute("font-size"));
        }

        /// <summary>
        /// Check if the given font size spec. is relative.
        /// </summary>
        private bool IsRelativeFontSize(Value fontSize)
        {
            switch (fontSize.Unit)
            {
                case Unit.percent:  // By definition relative to parent.
                case Unit.vw:       // By definition relative to parent.
                case Unit.rem:      // SKSvg gives viewport-relative; CSS gives root-relative.
                    return true;

                case Unit.ident when fontSize.Token is "smaller" or "larger":
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Check if the node has any preceding text, spanning other elements.
        /// </summary>
        private bool HasPrecedingText(XmlNode node)
        {
            // Walks backward through siblings; the first one with any text decides, based on its
            // last character.
            while (node.PreviousSibling != null)
            {
                node = node.PreviousSibling;
                var text = node.InnerText;
                if (text.Length > 0)
                    return !char.IsWhiteSpace(text[text.Length - 1]);
            }

            // When no sibling has text, the search climbs to the parent but stops at the enclosing
            // text element.
            return
                node.ParentNode != null &&
                node.ParentNode.Name != "text" &&
                HasPrecedingText(node.ParentNode);
        }
    }
}
