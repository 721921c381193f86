namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A file, folder or web address as the framework passes it around: absolute (file, http(s),
    /// resources:) or relative to some folder.
    /// </summary>
    public partial interface IUrl
    {
        string Host { get; }
        string Scheme { get; }
        string Fragment { get; }
        string PlainPath { get; }
        string Extension { get; }
        string Name { get; }
        string FileName { get; }
        bool IsEmpty { get; }
        bool IsRelative { get; }
        bool IsLocalFile { get; }
        bool IsHttp { get; }
        bool IsAnchorName { get; }

        IUrl AddFile(string file);
        IUrl AddFolder(string folder);
        IUrl ToFolder();
        IUrl ToBaseUrl();
        Url ToRelative(IUrl folder);
        IUrl ToNormalizedPlainPath();
        Url ToUrl();
        string GetFileName();
        string GetFileNameAndExtension();
        string ToFileSystemPath();
        bool DoesFileExist();
        bool DoesExist();
        bool HasExtensionIn(string extList);
    }
}
