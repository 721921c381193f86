using System.Drawing;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// The images of the user interface that are files shipped with the program (resources:).
    /// </summary>
    public partial class ExternalImageManager
    {
        public static ExternalImageManager Shared { get; } = new ExternalImageManager();

        /// <summary>
        /// The icon of a file's type (resources:Images/FileTypes/&lt;extension&gt;.png, 16 pixels,
        /// or its 32-pixel form &lt;extension&gt;32.png when small is false), or null when the
        /// program has none for it.
        /// </summary>
        public Image GetSmallImageForExtension(IUrl file, bool small)
        {
            var image = new Url("resources:Images/FileTypes/" + file.Extension.ToLowerInvariant() + (small ? string.Empty : "32") + ".png");
            return GetImage(image, false);
        }
    }
}
