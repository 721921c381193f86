// Stand-in for Aspose.Slides (see Aspose.Slides.csproj): text frames, paragraphs and portions.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Aspose.Slides
{
    public class FontData
    {
        public FontData(string fontName)
        {
            FontName = fontName;
        }

        public string FontName { get; }
    }

    public class PortionFormat : IHyperlinkContainer
    {
        public PortionFormat()
        {
            HyperlinkManager = new HyperlinkManager(this);
        }

        public IFillFormat FillFormat { get; } = new FillFormat();
        public ILineFormat LineFormat { get; } = new LineFormat();
        public FontData LatinFont { get; set; }
        public float FontHeight { get; set; } = float.NaN;
        public NullableBool FontBold { get; set; }
        public NullableBool FontItalic { get; set; }
        public TextStrikethroughType StrikethroughType { get; set; }
        public TextUnderlineType FontUnderline { get; set; }
        public float Escapement { get; set; }
        public IColorFormat HighlightColor { get; } = new ColorFormat();
        public Hyperlink HyperlinkClick { get; set; }
        public HyperlinkManager HyperlinkManager { get; }

        /// <summary>
        /// Only the Latin font, height, bold and italic are copied here, so the Paragraph copy
        /// constructor leaves underline, strikethrough, escapement, fill, line, highlight and
        /// hyperlinks of the copied portions at their defaults; the Aspose.Slides copy constructor
        /// copies the whole paragraph.
        /// </summary>
        internal void CopyFrom(PortionFormat other)
        {
            LatinFont = other.LatinFont;
            FontHeight = other.FontHeight;
            FontBold = other.FontBold;
            FontItalic = other.FontItalic;
        }
    }

    public interface IPortion
    {
        string Text { get; set; }
        PortionFormat PortionFormat { get; }
    }

    public class Portion : IPortion
    {
        public Portion()
        {
            Text = string.Empty;
        }

        public Portion(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
        public PortionFormat PortionFormat { get; } = new PortionFormat();
    }

    public class PortionCollection : IEnumerable<IPortion>
    {
        private readonly List<IPortion> _portions = new List<IPortion>();

        public IPortion this[int index] => _portions[index];
        public void Add(IPortion portion) => _portions.Add(portion);
        public void Clear() => _portions.Clear();
        public IEnumerator<IPortion> GetEnumerator() => _portions.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ParagraphFormat
    {
        public float Indent { get; set; }
        public TextAlignment Alignment { get; set; }
    }

    public interface IParagraph
    {
        PortionCollection Portions { get; }
        ParagraphFormat ParagraphFormat { get; }
        string Text { get; }
    }

    public class Paragraph : IParagraph
    {
        public Paragraph()
        {
        }

        /// <summary>
        /// A copy of the paragraph: its format and its portions (with their formats).
        /// </summary>
        public Paragraph(Paragraph paragraph)
        {
            ParagraphFormat.Indent = paragraph.ParagraphFormat.Indent;
            ParagraphFormat.Alignment = paragraph.ParagraphFormat.Alignment;
            foreach (var portion in paragraph.Portions)
            {
                var copy = new Portion(portion.Text);
                copy.PortionFormat.CopyFrom(portion.PortionFormat);
                Portions.Add(copy);
            }
        }

        public PortionCollection Portions { get; } = new PortionCollection();
        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();
        public string Text => string.Concat(Portions.Select(p => p.Text));
    }

    public class ParagraphCollection : IEnumerable<IParagraph>
    {
        private readonly List<IParagraph> _paragraphs = new List<IParagraph>();

        public IParagraph this[int index] => _paragraphs[index];
        public void Add(IParagraph paragraph) => _paragraphs.Add(paragraph);
        public IEnumerator<IParagraph> GetEnumerator() => _paragraphs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class TextFrameFormat
    {
        public TextAnchorType AnchoringType { get; set; }
    }

    public interface ITextFrame
    {
        ParagraphCollection Paragraphs { get; }
        string Text { get; }
        TextFrameFormat TextFrameFormat { get; }
    }

    /// <summary>
    /// A new text frame holds one paragraph with one empty portion.
    /// </summary>
    public class TextFrame : ITextFrame
    {
        public TextFrame()
        {
            var paragraph = new Paragraph();
            paragraph.Portions.Add(new Portion());
            Paragraphs.Add(paragraph);
        }

        public ParagraphCollection Paragraphs { get; } = new ParagraphCollection();
        public string Text => string.Join("\r", Paragraphs.Select(p => p.Text));
        public TextFrameFormat TextFrameFormat { get; } = new TextFrameFormat();
    }
}
