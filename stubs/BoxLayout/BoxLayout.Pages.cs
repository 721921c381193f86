// Plain stand-in for the product's layout engine (a renderer, not rebuilt here): it lays a
// topic's blocks (headings, paragraphs, list items, table cells, pictures, rules, videos) one
// under the other on Letter pages, with their text, links and bookmarks, and makes the
// draw-context calls a page makes. Text is measured roughly (half the font size per character).
// It is compiled into TELTATRO.Kits (see TELTATRO.Kits.csproj), beside the rest of BoxLayout.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlPageKit;

namespace TELTATRO.XmlTextKit
{
    public partial class BoxLayout
    {
        private const float PageWidth = 612, PageHeight = 792, Margin = 54;
        private static readonly HashSet<string> TextBlocks = new HashSet<string> { "h1", "h2", "h3", "h4", "h5", "h6", "p", "li", "pre", "blockquote", "caption", "dt", "dd" };
        private static readonly HashSet<string> Media = new HashSet<string> { "video", "object", "iframe", "embed" };

        private List<PageXmlPageObject> _pages;
        private List<List<LaidOutItem>> _items;
        private CssComputedStylesheet _stylesheet;
        private float _y;

        public IList<PageXmlPageObject> Pages
        {
            get
            {
                LayoutPages();
                return _pages;
            }
        }

        public int PageCount => Pages.Count;

        /// <summary>
        /// The bookmarks (ids and anchor names) of the document and the pages they are on.
        /// </summary>
        public IDictionary<string, BookmarkInfo> SharedBookmarkInfoMap { get; } = new BookmarkInfoMap();

        /// <summary>
        /// Draws a page's boxes on the context.
        /// </summary>
        public void DrawPage(int pageIndex, BoxDrawContext context)
        {
            LayoutPages();
            var draw = context.DrawContext;
            if (context.DrawBackground)
            {
                using (var white = new SolidBrush(Color.White))
                    draw.FillRectangle(white, Rectangle.Round(_pages[pageIndex].AnchoredRectangleF));
            }
            foreach (var item in _items[pageIndex])
                item.Draw(draw);
        }

        private void LayoutPages()
        {
            if (_pages != null)
                return;
            _pages = new List<PageXmlPageObject>();
            _items = new List<List<LaidOutItem>>();
            NewPage();
            var document = BoxDocument?.Document;
            if (document?.DocumentElement == null)
                return;
            _stylesheet = new CssComputedStylesheet(document, null, null, null, null);
            var body = document.GetElementsByTagName("body").OfType<XmlElement>().FirstOrDefault() ?? document.DocumentElement;
            LayoutChildren(body);
        }

        private void NewPage()
        {
            _pages.Add(new PageXmlPageObject(new RectangleF(0, 0, Width > 0 ? Width : PageWidth, Height > 0 ? Height : PageHeight)));
            _items.Add(new List<LaidOutItem>());
            _y = Margin;
        }

        private float ContentWidth => (Width > 0 ? Width : PageWidth) - 2 * Margin;
        private float ContentBottom => (Height > 0 ? Height : PageHeight) - Margin;

        private void LayoutChildren(XmlElement parent)
        {
            foreach (XmlElement element in parent.ChildNodes.OfType<XmlElement>())
            {
                string name = element.LocalName.ToLowerInvariant();
                if (_stylesheet.GetStyle(element)["page-break-before"] == "always" && _items[_items.Count - 1].Count > 0)
                    NewPage();
                Bookmark(element);
                if (TextBlocks.Contains(name))
                    LayoutText(element);
                else if (name == "table")
                    LayoutTable(element);
                else if (name == "img")
                    LayoutImage(element, null);
                else if (name == "hr")
                    Place(new LaidOutItem(element, new RectangleF(Margin, 0, ContentWidth, 12), null) { Line = true });
                else if (Media.Contains(name))
                    Place(new LaidOutItem(element, new RectangleF(Margin, 0, Size(element, "width", 320), Size(element, "height", 180)), Style(element)) { Video = true, Link = VideoOf(element) });
                else
                    LayoutChildren(element);
            }
        }

        private void LayoutText(XmlElement element)
        {
            var style = Style(element);
            var runs = new List<TextRun>();
            CollectRuns(element, style, null, runs);
            if (element.LocalName == "li")
                runs.Insert(0, new TextRun("\u2022 ", runs.FirstOrDefault()?.Font ?? FontOf(element), null, style));
            var item = new LaidOutItem(element, new RectangleF(Margin, 0, ContentWidth, TextHeight(runs, ContentWidth) + Padding(style)), style) { Runs = runs };
            Place(item);
            foreach (var image in element.SelectNodes(".//*[local-name()='img']").OfType<XmlElement>())
                LayoutImage(image, LinkOf(image));
        }

        /// <summary>
        /// Each cell a box of its row, the columns sharing the width.
        /// </summary>
        private void LayoutTable(XmlElement table)
        {
            foreach (var row in table.SelectNodes(".//*[local-name()='tr']").OfType<XmlElement>())
            {
                var cells = row.ChildNodes.OfType<XmlElement>().Where(c => c.LocalName == "td" || c.LocalName == "th").ToList();
                if (cells.Count == 0)
                    continue;
                float width = ContentWidth / cells.Count;
                var items = cells.Select((cell, i) =>
                {
                    var style = Style(cell);
                    var runs = new List<TextRun>();
                    CollectRuns(cell, style, null, runs);
                    return new LaidOutItem(cell, new RectangleF(Margin + i * width, 0, width, TextHeight(runs, width) + Padding(style)), style) { Runs = runs };
                }).ToList();
                float height = items.Max(i => i.Bounds.Height);
                if (_y + height > ContentBottom && _items[_items.Count - 1].Count > 0)
                    NewPage();
                foreach (var item in items)
                {
                    item.Bounds = new RectangleF(item.Bounds.X, _y, item.Bounds.Width, height);
                    _items[_items.Count - 1].Add(item);
                }
                _y += height;
            }
            _y += 6;
        }

        private void LayoutImage(XmlElement element, IUrl link)
        {
            var image = new CustomImage(Resolve(element.GetAttribute("src")), false).Image;
            if (image == null)
                return;
            float width = Size(element, "width", image.Width * 0.75f), height = Size(element, "height", image.Height * 0.75f);
            if (width > ContentWidth)
            {
                height *= ContentWidth / width;
                width = ContentWidth;
            }
            Place(new LaidOutItem(element, new RectangleF(Margin, 0, width, height), null) { Image = image, Link = link, AltText = element.GetAttribute("alt") });
        }

        private void Place(LaidOutItem item)
        {
            if (_y + item.Bounds.Height > ContentBottom && _items[_items.Count - 1].Count > 0)
                NewPage();
            item.Bounds = new RectangleF(item.Bounds.X, _y, item.Bounds.Width, item.Bounds.Height);
            _items[_items.Count - 1].Add(item);
            _y += item.Bounds.Height + 6;
        }

        private void CollectRuns(XmlNode node, BoxStyle style, IUrl link, List<TextRun> runs)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child is XmlText || child is XmlWhitespace || child is XmlSignificantWhitespace)
                {
                    if (child.Value.Trim().Length > 0 || runs.Count > 0)
                        runs.Add(new TextRun(child.Value, FontOf(node as XmlElement), link, style));
                }
                else if (child is XmlElement element && element.LocalName != "img")
                {
                    Bookmark(element);
                    if (element.LocalName == "br")
                        runs.Add(new TextRun("\v", FontOf(element), link, style));
                    else
                        CollectRuns(element, Style(element), LinkOf(element) ?? link, runs);
                }
            }
        }

        private IUrl LinkOf(XmlElement element)
        {
            for (var e = element; e != null; e = e.ParentNode as XmlElement)
            {
                if (e.LocalName == "a" && e.HasAttribute("href"))
                {
                    string href = e.GetAttribute("href");
                    return href.StartsWith("#") ? new Url(BoxDocument.SourceUrl.ToString() + href) : href.Contains(":") ? new Url(href) : Resolve(href);
                }
            }
            return null;
        }

        /// <summary>
        /// A local video file of the element (online videos the device takes from the element).
        /// </summary>
        private IUrl VideoOf(XmlElement element)
        {
            string src = XmlKit.XmlObjectTagWrapper.LookupMediaUrl(element);
            return string.IsNullOrEmpty(src) || src.Contains("://") ? null : Resolve(src);
        }

        private void Bookmark(XmlElement element)
        {
            string name = element.GetAttribute("id");
            if (name.Length == 0 && element.LocalName == "a")
                name = element.GetAttribute("name");
            if (name.Length > 0 && !SharedBookmarkInfoMap.ContainsKey(name))
                SharedBookmarkInfoMap[name] = new BookmarkInfo { Name = name, PageIndex = _pages.Count - 1 };
        }

        private Font FontOf(XmlElement element)
        {
            var computed = _stylesheet.GetStyle(element);
            float size = computed.FontSize?.GetPointValue() ?? 0;
            var style = FontStyle.Regular;
            string family = computed.FontFamily1 ?? "Arial";
            for (var e = element; e != null; e = e.ParentNode as XmlElement)
            {
                string name = e.LocalName.ToLowerInvariant();
                if (size <= 0 && name.Length == 2 && name[0] == 'h' && char.IsDigit(name[1]))
                    size = new[] { 24f, 18f, 14f, 12f, 10f, 9f }[Math.Min(5, name[1] - '1')];
                if (name[0] == 'h' && name.Length == 2 && char.IsDigit(name[1]) || name == "b" || name == "strong" || name == "th")
                    style |= FontStyle.Bold;
                if (name == "i" || name == "em")
                    style |= FontStyle.Italic;
                if (name == "u" || name == "a" && e.HasAttribute("href"))
                    style |= FontStyle.Underline;
                if (name == "code" || name == "pre")
                    family = "Courier New";
            }
            if (computed.FontWeight == "bold")
                style |= FontStyle.Bold;
            if (computed.FontStyle == "italic")
                style |= FontStyle.Italic;
            return new Font(family, size > 0 ? size : 12, style, GraphicsUnit.Point);
        }

        private BoxStyle Style(XmlElement element) => new BoxStyle(element, _stylesheet, BoxDocument.SourceUrl);

        private IUrl Resolve(string href) => new Url(new Uri(new Uri(BoxDocument.SourceUrl.ToFileSystemPath()), Uri.UnescapeDataString(href)).LocalPath);

        private static float Padding(BoxStyle style) => style.Padding.Top + style.Padding.Bottom;

        private static float Size(XmlElement element, string name, float defaultValue)
        {
            return float.TryParse(element.GetAttribute(name).Replace("px", ""), out float size) ? size * 0.75f : defaultValue;
        }

        /// <summary>
        /// The height of the runs wrapped at the width: each character half its font size wide,
        /// each line 1.2 font sizes high.
        /// </summary>
        private static float TextHeight(List<TextRun> runs, float width)
        {
            if (runs.Count == 0)
                return 14;
            float size = runs.Max(r => r.Font.SizeInPoints);
            float line = 0, height = size * 1.2f;
            foreach (var run in runs)
            {
                foreach (string word in run.Text.Split(' '))
                {
                    float w = (word.Length + 1) * run.Font.SizeInPoints / 2;
                    if (line + w > width || word.StartsWith("\v"))
                    {
                        height += size * 1.2f;
                        line = 0;
                    }
                    line += w;
                }
            }
            return height;
        }

        private class TextRun
        {
            public TextRun(string text, Font font, IUrl link, BoxStyle style)
            {
                Text = text;
                Font = font;
                Link = link;
                Style = style;
            }

            public string Text { get; }
            public Font Font { get; }
            public IUrl Link { get; }
            public BoxStyle Style { get; }
        }

        /// <summary>
        /// A box placed on a page: a text block (its runs), a picture, a rule or a video.
        /// </summary>
        private class LaidOutItem
        {
            public LaidOutItem(XmlElement element, RectangleF bounds, BoxStyle style)
            {
                Element = element;
                Bounds = bounds;
                Style = style;
            }

            public XmlElement Element { get; }
            public RectangleF Bounds { get; set; }
            public BoxStyle Style { get; }
            public List<TextRun> Runs { get; set; }
            public Image Image { get; set; }
            public IUrl Link { get; set; }
            public string AltText { get; set; }
            public bool Line { get; set; }
            public bool Video { get; set; }

            public void Draw(DrawContext draw)
            {
                if (Image != null)
                {
                    if (Link != null)
                        draw.PushHyperlink(Link);
                    draw.DrawImage(Image, Rectangle.Round(Bounds), AltText);
                    if (Link != null)
                        draw.PopHyperlink();
                }
                else if (Line)
                {
                    using (var pen = new Pen(Color.Gray, 1))
                        draw.DrawLine(pen, Bounds.Left, Bounds.Top + Bounds.Height / 2, Bounds.Right, Bounds.Top + Bounds.Height / 2);
                }
                else if (Video)
                {
                    draw.BeginStructure(Element, StructureType.Video, null, Bounds, Style);
                    if (Link != null)
                        draw.DrawVideo(Link, Rectangle.Round(Bounds), Element);
                    draw.EndStructure();
                }
                else
                {
                    draw.BeginStructure(Element, Element.LocalName == "td" || Element.LocalName == "th" ? StructureType.TD : StructureType.Div, null, Bounds, Style);
                    draw.BeginStructure(Element, StructureType.P, null, Bounds, Style);
                    float x = Bounds.X;
                    foreach (var run in Runs)
                    {
                        if (run.Link != null)
                            draw.PushHyperlink(run.Link);
                        using (var brush = new SolidBrush(run.Style.Style["color"] == null ? Color.Black : (Color)CssColor.FromCssString(run.Style.Style["color"])))
                            draw.DrawGlyphs(run.Text, run.Font, brush, x, Bounds.Y, null, run.Style);
                        if (run.Link != null)
                            draw.PopHyperlink();
                        x += run.Text.Length * run.Font.SizeInPoints / 2;
                    }
                    draw.EndStructure();
                }
            }
        }
    }

    /// <summary>
    /// The drawing context a layout draws its pages on, and whether it draws the page's
    /// background.
    /// </summary>
    public class BoxDrawContext
    {
        public BoxDrawContext(DrawContext drawContext)
        {
            DrawContext = drawContext;
        }

        public DrawContext DrawContext { get; }

        public bool DrawBackground { get; set; } = true;
    }
}

namespace TELTATRO.XmlPageKit
{
    /// <summary>
    /// A page of a layout: where it lies (its size, in points).
    /// </summary>
    public class PageXmlPageObject
    {
        public PageXmlPageObject(RectangleF anchoredRectangle)
        {
            AnchoredRectangleF = anchoredRectangle;
        }

        public RectangleF AnchoredRectangleF { get; }
    }
}
