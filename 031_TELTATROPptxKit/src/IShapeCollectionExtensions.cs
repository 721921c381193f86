/*
 * Adds shapes to a slide. One is a one-cell table that acts as an invisible, margin-free text box;
 * the other is a picture frame sized from a destination rectangle with a chosen fill mode.
 */
using System.Drawing;

using Aspose.Slides;

using TELTATRO.AppKit;
using TELTATRO.CoreKit;
using TELTATRO.CssKit;
using TELTATRO.XmlKit;

namespace TELTATRO.PptxKit
{
    public static class IShapeCollectionExtensions
    {
        public static ITable AddEmptyTable(this IShapeCollection shapes, RectangleF bounds)
        {
            // One column and one row match the bounds, so cell [0,0] covers the whole area, and
            // that is the cell IShapeExtensions.IsEmpty inspects.
            var table = shapes.AddTable(bounds.X, bounds.Y, new double[] { bounds.Width }, new double[] { bounds.Height });
            var cell = table[0, 0];

            // Mak the cell transparent
            cell.FillFormat.FillType = FillType.NoFill;
            // Borders are hidden through their fill type. ILineFormatExtensions.IsTransparent
            // accepts this, so an untouched table still counts as empty.
            cell.BorderTop.FillFormat.FillType = FillType.NoFill;
            cell.BorderRight.FillFormat.FillType = FillType.NoFill;
            cell.BorderBottom.FillFormat.FillType = FillType.NoFill;
            cell.BorderLeft.FillFormat.FillType = FillType.NoFill;

            // Set the margins to zero
            cell.MarginTop = 0;
            cell.MarginRight = 0;
            cell.MarginBottom = 0;
            cell.MarginLeft = 0;

            // Set the text size to a value that works
            cell.TextFrame.TextFrameFormat.AnchoringType = TextAnchorType.Top;
            cell.TextFrame.Paragraphs[0].Portions[0].PortionFormat.FontHeight = 1;

            return table;
        }

        public static IPictureFrame AddPictureFrame(this IShapeCollection shapes, IPPImage image, Rectangle destRect, float x, float y, PictureFillMode pictureFillMode, string altText = null)
        {
            // Only the width and height of destRect are used; the frame's position comes from x
            // and y.
            var picture = shapes.AddPictureFrame(ShapeType.Rectangle, x, y, destRect.Width, destRect.Height, image);
            picture.PictureFormat.PictureFillMode = pictureFillMode;
            picture.AlternativeText = altText;

            return picture;
        }
    }
}
