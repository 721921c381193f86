/*
 * Treats a colour format as transparent when its colour's alpha is exactly zero.
 */
using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class IColorFormatExtensions
    {
        public static bool IsTransparent(this IColorFormat colorFormat)
        {
            return colorFormat.Color.A == 0;
        }
    }
}
