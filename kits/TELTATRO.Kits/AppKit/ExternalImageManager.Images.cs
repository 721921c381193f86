using System.Drawing;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    public partial class ExternalImageManager
    {
        public Image GetImage(IUrl url)
        {
            return Image.FromFile(url.ToFileSystemPath());
        }

        /// <summary>
        /// The image, or null when the file is missing (unless asked to fail then).
        /// </summary>
        public Image GetImage(IUrl url, bool throwIfMissing)
        {
            return throwIfMissing || url.DoesFileExist() ? GetImage(url) : null;
        }

        /// <summary>
        /// The image scaled from 96 dpi to the screen's dpi.
        /// </summary>
        public Image GetImageDpiScaled(IUrl url)
        {
            var image = GetImage(url);
            if (DpiScaleHelper.ScaleX == 1f)
                return image;
            return new Bitmap(image, DpiScaleHelper.GetScaledIntX(image.Width), DpiScaleHelper.GetScaledIntY(image.Height));
        }
    }
}
