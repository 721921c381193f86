using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;
using TELTATRO.CoreKit;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// Shows the image file at an address (a resources: one, shipped with the program).
    /// </summary>
    public class UrlToImageSourceConverter : IValueConverter
    {
        public static ImageSource ConvertToImageSource(IUrl url)
        {
            return WpfImageManager.LoadApplicationResource(url);
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is IUrl url ? ConvertToImageSource(url) : null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
