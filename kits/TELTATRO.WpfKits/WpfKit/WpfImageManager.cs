using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using TELTATRO.CoreKit;

namespace TELTATRO.WpfKit
{
    /// <summary>
    /// Loads the images of the user interface.
    /// </summary>
    public static class WpfImageManager
    {
        /// <summary>
        /// The image file shipped with the program (a resources: address), or null when it is
        /// not there.
        /// </summary>
        public static ImageSource LoadApplicationResource(IUrl url)
        {
            if (url == null || !url.DoesFileExist())
                return null;
            return BitmapFrame.Create(new Uri(url.ToFileSystemPath()), BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
        }
    }
}
