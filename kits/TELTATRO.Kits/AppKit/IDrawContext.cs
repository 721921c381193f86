using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The kind of a structure element a drawing opens: a block box (Div, Table, TD, ...), a
    /// paragraph of text in the box (P), a video or a Re(ference) that holds no shape.
    /// </summary>
    public enum StructureType
    {
        Div,
        P,
        H,
        Table,
        TR,
        TD,
        Figure,
        Link,
        Re,
        Video
    }

    /// <summary>
    /// Where a bookmark (a named anchor) ended up: the index of its page, when known.
    /// </summary>
    public class BookmarkInfo
    {
        public string Name { get; set; }
        public int? PageIndex { get; set; }
    }

    /// <summary>
    /// The bookmarks of a layout by name; a link with no fragment (a null name) finds none.
    /// </summary>
    public class BookmarkInfoMap : Dictionary<string, BookmarkInfo>, IDictionary<string, BookmarkInfo>
    {
        bool IDictionary<string, BookmarkInfo>.TryGetValue(string key, out BookmarkInfo value)
        {
            value = null;
            return key != null && TryGetValue(key, out value);
        }
    }

    /// <summary>
    /// The clip and transform a context saved (Save), to bring back with Restore.
    /// </summary>
    public interface IDrawContextState
    {
    }

    /// <summary>
    /// An output device that draws a page: the calls a laid-out page makes.
    /// </summary>
    public interface IDrawContext
    {
        Stack<IUrl> HyperlinkStack { get; set; }
        DrawContext OuterContext { get; set; }

        void BeginStructure(object source, StructureType structureType, string title, string altText, string lang, string scope, string rowSpan, string colSpan, bool isAbsolutePosition, RectangleF bounds, IInheritedStyle style);
        void EndStructure();
        void DrawGlyphs(string text, Font font, Brush brush, float x, float y, float[] widths, IInheritedStyle style);
        void DrawImage(Image image, Rectangle destRect, Rectangle srcRect, GraphicsUnit srcUnit, ImageAttributes imageAttr, string altText = null);
        void DrawVideo(IUrl url, Rectangle destRect, XmlNode srcNode);
        void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
        void DrawBorders(CssBorderPainter painter);
        void FillRectangle(Brush b, Rectangle r);
        void AddHyperlink(float x, float y, float w, float h, IUrl hyperlink);
        void TranslateTransform(float x, float y);
        IDrawContextState Save();
        void Restore(IDrawContextState state);
        void Commit();
    }

    /// <summary>
    /// Base of the output devices a DrawContext wraps: the links open around what is drawn, the
    /// wrapping context and the job's log.
    /// </summary>
    public abstract class DrawInnerContext
    {
        public Stack<IUrl> HyperlinkStack { get; set; } = new Stack<IUrl>();
        public DrawContext OuterContext { get; set; }
        public ExecContext ExecContext { get; set; } = new ExecContext();
    }
}
