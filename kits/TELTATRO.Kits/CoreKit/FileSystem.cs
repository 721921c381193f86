using System.IO;
using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// How far a file-tree operation reaches.
    /// </summary>
    public enum FileTreeOperation
    {
        /// <summary>The folder's own files only.</summary>
        Flat,
        /// <summary>The folder and all its subfolders.</summary>
        Recurse,
        /// <summary>The spelling most parts use for Recurse.</summary>
        Recursive = Recurse,
        /// <summary>The spelling some parts use for Flat.</summary>
        Files = Flat
    }

    /// <summary>
    /// The framework's file operations on Urls, built on CorePcl's FileSystem.
    /// </summary>
    public partial class FileSystem : TELTATRO.CorePcl.FileSystem
    {
        public static FileSystem Shared { get; } = new FileSystem();

        /// <summary>
        /// Writes the stream to the file, creating its folder and replacing an existing file.
        /// </summary>
        public void WriteToDisk(Stream stream, IUrl file)
        {
            string path = file.ToFileSystemPath();
            AcquireDirectory(Path.GetDirectoryName(path));
            using (var output = File.Create(path))
                stream.CopyTo(output);
        }

        public string ReadStringFromDisk(IUrl file)
        {
            return File.ReadAllText(file.ToFileSystemPath());
        }

        /// <summary>
        /// Deletes the file if it exists.
        /// </summary>
        public void DeleteFile(IUrl file)
        {
            string path = file.ToFileSystemPath();
            if (File.Exists(path))
                File.Delete(path);
        }

        /// <summary>
        /// Copies a file, creating the target's folder and replacing an existing target.
        /// </summary>
        public void Copy(IUrl source, IUrl target)
        {
            string path = target.ToFileSystemPath();
            AcquireDirectory(Path.GetDirectoryName(path));
            File.Copy(source.ToFileSystemPath(), path, true);
        }

        /// <summary>
        /// The files of the folder (and its subfolders with Recurse) as absolute Urls, sorted by
        /// path; a missing folder gives an empty list.
        /// </summary>
        public UrlList CollectFiles(IUrl folder, FileTreeOperation operation)
        {
            string path = folder.ToFileSystemPath();
            var list = new UrlList();
            if (!Directory.Exists(path))
                return list;
            var option = operation == FileTreeOperation.Recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
            foreach (string file in Directory.GetFiles(path, "*", option).OrderBy(f => f, System.StringComparer.Ordinal))
                list.Add(new Url(Path.GetFullPath(file)));
            return list;
        }
    }
}
