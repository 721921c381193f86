/*
 * Turns a System.Drawing image into a WPF image by saving it as PNG to memory and decoding that
 * into a BitmapFrame; Convert serves bindings one way, and ConvertBack throws.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// Shows a System.Drawing image (as the Windows Forms side holds them) in WPF.
    /// </summary>
    public class ImageToImageSourceConverter : IValueConverter
    {
        public static ImageSource ConvertDrawingImageToWpfImageSource(System.Drawing.Image image)
        {
            if (image == null)
                return null;
            using (var stream = new MemoryStream())
            {
                image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                stream.Position = 0;
                // OnLoad decodes everything now, so the frame outlives the stream disposed right
                // after.
                return BitmapFrame.Create(stream, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Anything that isn't a System.Drawing image becomes null, so nothing shows.
            return ConvertDrawingImageToWpfImageSource(value as System.Drawing.Image);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
