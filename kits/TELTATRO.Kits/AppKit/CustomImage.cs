using System.Drawing;
using System.IO;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit
{
    /// <summary>
    /// A picture read from a file; Image is null when the file is missing or no picture.
    /// </summary>
    public class CustomImage
    {
        public CustomImage(IUrl url, bool keepFileOpen)
        {
            Url = url;
            string path = url?.ToFileSystemPath();
            if (path == null || !File.Exists(path))
                return;
            try
            {
                Image = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
            }
            catch (System.ArgumentException)
            {
            }
        }

        public IUrl Url { get; }
        public Image Image { get; }
    }
}
