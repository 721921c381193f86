using System.IO;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A file change with the address of the file (which may be inside a package).
    /// </summary>
    public class FullFileSystemEventArgs : FileSystemEventArgs
    {
        public FullFileSystemEventArgs(WatcherChangeTypes changeType, Url source) : base(changeType, Path.GetDirectoryName(source.ToFileSystemPath()) ?? string.Empty, Path.GetFileName(source.ToFileSystemPath()))
        {
            Source = source;
        }

        public Url Source { get; }
    }
}
