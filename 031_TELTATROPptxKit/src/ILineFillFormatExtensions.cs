/*
 * Line fills use the same transparency rule as shape fills: no fill, or a solid fill with a
 * zero-alpha colour.
 */
using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class ILineFillFormatExtensions
    {
        public static bool IsTransparent(this ILineFillFormat lineFillFormat)
        {
            return lineFillFormat.FillType == FillType.NoFill || (lineFillFormat.FillType == FillType.Solid && lineFillFormat.SolidFillColor.IsTransparent());
        }
    }
}
