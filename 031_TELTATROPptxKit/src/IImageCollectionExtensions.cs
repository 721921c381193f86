using System.Drawing;

using Aspose.Slides;

using TELTATRO.AppKit;

namespace TELTATRO.PptxKit
{
    public static class IImageCollectionExtensions
    {
        /// <summary>
        /// Returns the image as added to the collection, after possibly copying it into a bitmap
        /// with a new resolution.
        /// </summary>
        public static IPPImage AddScaledImage(this IImageCollection images, Image image)
        {
            // PowerPoint uses a resolution of 72 dpi, convert image resolution if it deviates:
            float hRes_pptX = Application.Shared.ResizeImages ? image.HorizontalResolution * 72f / 96f : 72f;
            // With resizing on, 96 dpi maps to 72 dpi, for example 144 dpi becomes 108 dpi; with
            // resizing off both axes are forced to 72.
            float vRes_pptX = Application.Shared.ResizeImages ? image.VerticalResolution * 72f / 96f : 72f;

            // PowerPoint uses a resolution of 72 dpi, convert image resolution if it deviates:
            if (image.HorizontalResolution != hRes_pptX || image.VerticalResolution != vRes_pptX)
            {
                // The copy keeps the caller's image untouched; only the copy gets the new
                // resolution.
                Bitmap bitmap = new Bitmap(image);
                bitmap.SetResolution(hRes_pptX, vRes_pptX);
                image = bitmap;
            }

            return images.AddImage(image);
        }
    }
}
