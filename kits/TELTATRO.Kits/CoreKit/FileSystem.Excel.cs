using System.IO;

namespace TELTATRO.CoreKit
{
    public partial class FileSystem
    {
        /// <summary>
        /// Makes an empty file (and its folder), replacing one that is there.
        /// </summary>
        public void CreateFile(IUrl file)
        {
            CreateDirectory(file.ToBaseUrl());
            File.WriteAllBytes(file.ToFileSystemPath(), new byte[0]);
        }

        /// <summary>
        /// The file's length in bytes; 0 when there is no file.
        /// </summary>
        public long GetByteSize(IUrl file)
        {
            var info = new FileInfo(file.ToFileSystemPath());
            return info.Exists ? info.Length : 0;
        }

        public byte[] ReadBytesFromDisk(IUrl file)
        {
            return File.ReadAllBytes(file.ToFileSystemPath());
        }

        /// <summary>
        /// Moves a file, replacing the target.
        /// </summary>
        public void MoveFile(IUrl source, IUrl target)
        {
            if (File.Exists(target.ToFileSystemPath()))
                File.Delete(target.ToFileSystemPath());
            CreateDirectory(target.ToBaseUrl());
            File.Move(source.ToFileSystemPath(), target.ToFileSystemPath());
        }

        public void Move(IUrl source, IUrl target)
        {
            MoveFile(source, target);
        }

        /// <summary>
        /// Whether the stylesheet is a table style (CssStylesheet.IsTableStyle).
        /// </summary>
        public static bool IsTableStyle(IUrl url)
        {
            return TELTATRO.CssKit.CssStylesheet.IsTableStyle(url);
        }

        /// <summary>
        /// Whether the address is a SharePoint library's (an http(s) address).
        /// </summary>
        public bool IsSharePointUrl(IUrl url)
        {
            string text = url.ToString();
            return text.StartsWith("http://") || text.StartsWith("https://");
        }
    }
}
