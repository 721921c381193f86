/*
 * Copies a resolved CSS-style background colour and the four edges of a border onto a PowerPoint
 * table cell through Aspose.Slides.
 */
using System.Drawing;

using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class ICellExtensions
    {
        public static void SetBackgroundColor(this ICell cell, CssKit.IInheritedStyle style)
        {
            cell.FillFormat.FillType = FillType.Solid;
            // An empty colour still gets a solid fill, but Color.Transparent has zero alpha, so
            // IsTransparent later reports the cell as transparent.
            cell.FillFormat.SolidFillColor.Color = style.BackgroundColor.IsEmpty ? Color.Transparent : style.BackgroundColor.RGBColor;
        }

        public static void SetBorders(this ICell cell, TELTATRO.AppKit.Border border)
        {
            cell.BorderTop.SetBorderProperties(border.Top);
            cell.BorderRight.SetBorderProperties(border.Right);
            cell.BorderBottom.SetBorderProperties(border.Bottom);
            cell.BorderLeft.SetBorderProperties(border.Left);
        }
    }
}
