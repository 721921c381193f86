/*
 * Tests whether a line would show, and copies CSS border edges onto PowerPoint lines so that table
 * cell borders follow the source style.
 */
using Aspose.Slides;

using TELTATRO.CssKit;

namespace TELTATRO.PptxKit
{
    public static class ILineFormatExtensions
    {
        public static bool IsTransparent(this ILineFormat lineFormat)
        {
            // A zero width counts as transparent even when the fill itself is visible.
            return lineFormat.FillFormat.IsTransparent() || lineFormat.Width == 0;
        }

        public static void SetBorderProperties(this ILineFormat lineFormat, BorderEdge borderEdge)
        {
            if(lineFormat == null || borderEdge == null)
            {
                return;
            }

            // An edge that is not visible leaves the line's existing settings unchanged.
            if (borderEdge.Visible)
            {
                lineFormat.SetBorderProperties(borderEdge.Style, borderEdge.Width, borderEdge.Color);
            }
        }

        public static void SetBorderProperties(this ILineFormat lineFormat, CssBorderStyle borderStyle, float borderWidth, TELTATRO.CssKit.CssColor borderColor)
        {
            // None and Hidden return before anything is set, so the line keeps whatever fill,
            // width and dash it already had.
            if (lineFormat == null || borderStyle == CssBorderStyle.None || borderStyle == CssBorderStyle.Hidden)
            {
                return;
            }

            lineFormat.DashStyle = borderStyle.ToLineDashStyle();
            lineFormat.FillFormat.FillType = FillType.Solid;
            lineFormat.FillFormat.SolidFillColor.Color = borderColor.ToBorderColor(borderStyle);
            lineFormat.Width = borderWidth;
        }
    }
}
