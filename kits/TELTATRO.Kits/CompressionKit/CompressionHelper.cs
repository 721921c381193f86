using System.IO;
using System.IO.Compression;
using TELTATRO.CoreKit;

namespace TELTATRO.CompressionKit
{
    /// <summary>
    /// Zip archives of files and folders.
    /// </summary>
    public static class CompressionHelper
    {
        /// <summary>
        /// Zips the folder's contents (paths relative to the folder) into a new temporary .zip file
        /// and returns it.
        /// </summary>
        public static IUrl CompressFolder(IUrl folder)
        {
            IUrl zip = Url.GenerateTemporary("zip");
            string path = zip.ToFileSystemPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.Delete(path);
            ZipFile.CreateFromDirectory(folder.ToFileSystemPath().TrimEnd('/', '\\'), path, CompressionLevel.Optimal, false);
            return zip;
        }
    }
}
