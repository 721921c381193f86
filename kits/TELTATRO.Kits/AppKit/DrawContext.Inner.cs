using System.Drawing;
using System.Drawing.Imaging;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A drawing context over an output device (PowerPoint, ...): each call goes to the device.
    /// </summary>
    public partial class DrawContext
    {
        public DrawContext(IDrawContext inner, bool ownsInner)
        {
            Inner = inner;
            inner.OuterContext = this;
        }

        public IDrawContext Inner { get; }

        public void BeginStructure(object source, StructureType structureType, string altText, RectangleF bounds, IInheritedStyle style)
            => Inner.BeginStructure(source, structureType, null, altText, null, null, null, null, false, bounds, style);
        public void EndStructure() => Inner.EndStructure();
        public void DrawGlyphs(string text, Font font, Brush brush, float x, float y, float[] widths, IInheritedStyle style) => Inner.DrawGlyphs(text, font, brush, x, y, widths, style);
        public void DrawImage(Image image, Rectangle destRect, string altText) => Inner.DrawImage(image, destRect, new Rectangle(Point.Empty, image.Size), GraphicsUnit.Pixel, null, altText);
        public void DrawVideo(IUrl url, Rectangle destRect, XmlNode srcNode) => Inner.DrawVideo(url, destRect, srcNode);
        public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) => Inner.DrawLine(pen, x1, y1, x2, y2);
        public void DrawBorders(CssBorderPainter painter) => Inner.DrawBorders(painter);
        public void FillRectangle(Brush brush, Rectangle rect) => Inner.FillRectangle(brush, rect);
        public void AddHyperlink(float x, float y, float w, float h, IUrl hyperlink) => Inner.AddHyperlink(x, y, w, h, hyperlink);
        public void PushHyperlink(IUrl hyperlink) => Inner.HyperlinkStack.Push(hyperlink);
        public void PopHyperlink() => Inner.HyperlinkStack.Pop();
        public void TranslateTransform(float x, float y) => Inner.TranslateTransform(x, y);
        public IDrawContextState Save() => Inner.Save();
        public void Restore(IDrawContextState state) => Inner.Restore(state);

        /// <summary>
        /// Finishes the page on the device.
        /// </summary>
        public void Commit() => Inner?.Commit();
    }
}
