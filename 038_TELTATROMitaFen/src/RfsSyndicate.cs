/*
 * Presents a Folder tree as a read-only RfsFileSystem so that RFS code can browse its folders.
 * Each URL carries its Folder object in Tag. CollectFolders reads that tag and hands out child
 * URLs tagged with their subfolders, so traversal only works from URLs this class produced. Files
 * are never listed and nothing is reported hidden. Most other operations throw
 * NotSupportedException.
 */
using TELTATRO.CoreKit;
using TELTATRO.MitaFen.Models;
using TELTATRO.PublishingKit;
using TELTATRO.ReplicatedFileSystemKit;
using System.Linq;

namespace TELTATRO.MitaFen
{
    /// <summary>
    /// A wrapper class to allow use of Syndicate as an RFS file system.
    /// This is read-only.
    /// </summary>
    public class RfsSyndicate : RfsFileSystem
    {
        #region Constructors

        /// <summary>
        /// The root URL is named only by the folder's name. The Folder rides along in Tag, and
        /// CollectFolders needs it there.
        /// </summary>
        public RfsSyndicate(Folder rootFolder)
            : base(null)
        {
            Root = new Url(rootFolder.Name) { Tag = rootFolder };
        }

        #endregion

        /// <summary>
        /// Returns this same instance for any root, so every subsystem shares the one Folder-backed
        /// tree.
        /// </summary>
        public override RfsFileSystem OpenSubsystem(IUrl root)
        {
            return this;
        }

        /// <summary>
        /// Check-out, write and existence or metadata queries all throw NotSupportedException, so
        /// callers may only collect folders.
        /// </summary>
        public override bool CanCheckOut(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override void CheckOut(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns an empty list for any folder and pattern. The tree exposes folders only.
        /// </summary>
        public override UrlList CollectFiles(IUrl folder, string pattern)
        {
            return new UrlList();
        }

        public override UrlList CollectFilesWithEvaluator(IUrl root, FileSystem.CollectorDelegate evaluator)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Ignores pattern and hidden. A URL without a Folder in Tag fails here: a null tag throws
        /// NullReferenceException and a different type throws InvalidCastException.
        /// </summary>
        public override UrlList CollectFolders(IUrl folder, string pattern, HiddenAttributeOperation hidden)
        {
            UrlList urlList = new UrlList();
            Folder rootFolder = (Folder)folder.Tag;
            if(rootFolder.Subfolders != null)
            {
                // Root "Docs" with subfolders A and B gives Docs/A and Docs/B, each tagged with
                // its subfolder so the next call can descend.
                urlList.AddRange(rootFolder.Subfolders.Select(subfolder => new Url(folder, subfolder.Name) { Tag = subfolder }));
            }
            return urlList;
        }

        public override bool Copy1(IUrl fromUrl, IUrl toUrl)
        {
            throw new System.NotSupportedException();
        }

        public override bool CreateDirectory(IUrl folder)
        {
            throw new System.NotSupportedException();
        }

        public override bool Delete1(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override bool DoesDirectoryExist(IUrl folder)
        {
            throw new System.NotSupportedException();
        }

        public override bool DoesFileExist(IUrl file)
        {
            throw new System.NotSupportedException();
        }

        public override long GetByteSize(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override System.DateTime GetCreationDate(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override System.DateTime GetLastWriteDate(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override bool IsCheckedOut(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Always false, and checkExists is ignored, so no entry is filtered out as hidden.
        /// </summary>
        public override bool IsFileHidden(IUrl url, bool checkExists = true)
        {
            return false;
        }
        public override bool IsFileWithinHidden(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override bool IsReadOnly(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override bool Move1(IUrl fromUrl, IUrl toUrl)
        {
            throw new System.NotSupportedException();
        }

        public override bool Recycle1(IUrl url)
        {
            throw new System.NotSupportedException();
        }

        public override void SetFileHidden(IUrl url, bool flag)
        {
            throw new System.NotSupportedException();
        }

        public override void SetReadOnly(IUrl url, bool flag)
        {
            throw new System.NotSupportedException();
        }

        public override void StartWatchingRoot1(IUrl url, bool includeSubFolders)
        {
            throw new System.NotSupportedException();
        }

        public override void StopWatchingRoot1(IUrl url)
        {
            throw new System.NotSupportedException();
        }
    }
}
