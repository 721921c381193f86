/*
 * A fill counts as transparent when it has no fill, or when it has a solid fill whose colour alpha
 * is zero.
 */
using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class IFillFormatExtensions
    {
        public static bool IsTransparent(this IFillFormat fillFormat)
        {
            return fillFormat.FillType == FillType.NoFill || (fillFormat.FillType == FillType.Solid && fillFormat.SolidFillColor.IsTransparent());
        }
    }
}
