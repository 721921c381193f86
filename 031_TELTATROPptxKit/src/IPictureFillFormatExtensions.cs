/*
 * Places a CSS-style background image inside a picture fill. It computes the image's size and
 * offset in the box, then turns them into four stretch offsets, each a percentage of the box size.
 */
using System.Drawing;

using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public static class IPictureFillFormatExtensions
    {
        public static void SetBackgroundPosition(this IPictureFillFormat pictureFill, SizeF size, Image image, TELTATRO.CssKit.IInheritedStyle style)
        {
            var iSize = AppKit.Background.GetBackgroundImageSize(style.Style.BackgroundSizeX, style.Style.BackgroundSizeY, size, image.Size);
            var iPos = AppKit.Background.GetBackgroundImagePosition(style.Style.BackgroundPositionX, style.Style.BackgroundPositionY, size, iSize);

            pictureFill.StretchOffsetTop    = iPos.Y / size.Height * 100f;
            // Example: a box height of 200 with an image height of 100 at Y 50 gives a top of 25
            // and a bottom of (200-100-50)/200*100 = 25 percent.
            pictureFill.StretchOffsetBottom = (size.Height - iSize.Height - iPos.Y) / size.Height * 100f;
            pictureFill.StretchOffsetLeft   = iPos.X / size.Width * 100f;
            pictureFill.StretchOffsetRight  = (size.Width - iSize.Width - iPos.X) / size.Width * 100f;
        }
    }
}
