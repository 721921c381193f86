using System;
using System.IO;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.ReplicatedFileSystemKit
{
    /// <summary>
    /// The operations on the file system's files and folders by Url; these act on the local
    /// folder, and a remote store's subclass overrides them (or refuses those it cannot do).
    /// </summary>
    public partial class RfsFileSystem
    {
        /// <summary>
        /// The file system rooted at a folder of this one.
        /// </summary>
        public virtual RfsFileSystem OpenSubsystem(IUrl root) => Create(root);

        /// <summary>
        /// The folder's subfolders whose names match the pattern ("*"), hidden ones only with
        /// Include.
        /// </summary>
        public virtual UrlList CollectFolders(IUrl folder, string pattern, HiddenAttributeOperation hidden)
        {
            var match = StringHelpers.GetRegexFromWildcard(string.IsNullOrEmpty(pattern) ? "*" : pattern);
            return new UrlList(FileSystem.Shared.CollectFolders(folder)
                .Where(sub => match.IsMatch(Path.GetFileName(sub.ToFileSystemPath().TrimEnd('/', '\\'))))
                .Where(sub => hidden == HiddenAttributeOperation.Include || !IsFileHidden(sub)));
        }

        public virtual UrlList CollectFiles(IUrl folder, string pattern) => FileSystem.Shared.CollectFiles(folder, pattern, FileTreeOperation.Flat);

        public virtual UrlList CollectFilesWithEvaluator(IUrl root, FileSystem.CollectorDelegate evaluator) => new UrlList(FileSystem.Shared.CollectFiles(root).Where(file => evaluator(file)));

        public virtual bool DoesDirectoryExist(IUrl folder) => Directory.Exists(folder.ToFileSystemPath());

        public virtual bool DoesFileExist(IUrl file) => File.Exists(file.ToFileSystemPath());

        public virtual bool CreateDirectory(IUrl folder) => Directory.CreateDirectory(folder.ToFileSystemPath()).Exists;

        public virtual bool Copy1(IUrl fromUrl, IUrl toUrl) => FileSystem.Shared.TryCopyFile(fromUrl, toUrl);

        public virtual bool Move1(IUrl fromUrl, IUrl toUrl) => FileSystem.Shared.TryMoveFile(fromUrl, toUrl);

        public virtual bool Delete1(IUrl url) => DoesDirectoryExist(url) ? FileSystem.Shared.TryDeleteFolder(url) : FileSystem.Shared.TryDeleteFile(url);

        /// <summary>
        /// Local files are deleted: there is no recycle bin here.
        /// </summary>
        public virtual bool Recycle1(IUrl url) => Delete1(url);

        public virtual long GetByteSize(IUrl url) => new FileInfo(url.ToFileSystemPath()).Length;

        public virtual DateTime GetCreationDate(IUrl url) => File.GetCreationTime(url.ToFileSystemPath());

        public virtual DateTime GetLastWriteDate(IUrl url) => File.GetLastWriteTime(url.ToFileSystemPath());

        public virtual bool IsReadOnly(IUrl url) => FileSystem.Shared.IsReadOnly(url);

        public virtual void SetReadOnly(IUrl url, bool flag) => FileSystem.Shared.SetReadOnly(url, flag);

        /// <summary>
        /// Hidden: the Hidden attribute, or a name starting with '.'.
        /// </summary>
        public virtual bool IsFileHidden(IUrl url, bool checkExists = true)
        {
            string path = url.ToFileSystemPath().TrimEnd('/', '\\');
            if (checkExists && !File.Exists(path) && !Directory.Exists(path))
                return false;
            return Path.GetFileName(path).StartsWith(".") || (File.GetAttributes(path) & FileAttributes.Hidden) != 0;
        }

        /// <summary>
        /// Whether the url or one of its folders below the root is hidden.
        /// </summary>
        public virtual bool IsFileWithinHidden(IUrl url)
        {
            string root = Root.ToFileSystemPath().TrimEnd('/', '\\');
            for (string path = url.ToFileSystemPath().TrimEnd('/', '\\'); path != null && path.Length > root.Length; path = Path.GetDirectoryName(path))
            {
                if (IsFileHidden(new Url(path)))
                    return true;
            }
            return false;
        }

        public virtual void SetFileHidden(IUrl url, bool flag)
        {
            string path = url.ToFileSystemPath();
            var attributes = File.GetAttributes(path);
            File.SetAttributes(path, flag ? attributes | FileAttributes.Hidden : attributes & ~FileAttributes.Hidden);
        }

        /// <summary>
        /// Local files are not under source control: none can be checked out.
        /// </summary>
        public virtual bool CanCheckOut(IUrl url) => false;

        public virtual void CheckOut(IUrl url)
        {
        }

        public virtual bool IsCheckedOut(IUrl url) => false;

        /// <summary>
        /// The file system is not watched for changes here: the browsers reload when asked.
        /// </summary>
        public virtual void StartWatchingRoot1(IUrl url, bool includeSubFolders)
        {
        }

        public virtual void StopWatchingRoot1(IUrl url)
        {
        }
    }
}
