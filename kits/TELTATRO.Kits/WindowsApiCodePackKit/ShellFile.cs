using System.Drawing;

namespace Microsoft.WindowsAPICodePack.Shell
{
    /// <summary>
    /// Plain stand-in for the Windows API Code Pack's shell file (not to be had here): the
    /// Windows shell makes no thumbnails on this system, so a file has none (Bitmap is null).
    /// </summary>
    public class ShellFile
    {
        private ShellFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public ShellThumbnail Thumbnail { get; } = new ShellThumbnail();

        public static ShellFile FromFilePath(string path) => new ShellFile(path);
    }

    public class ShellThumbnail
    {
        public Bitmap Bitmap => null;
    }
}
