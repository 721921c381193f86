using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.ReplicatedFileSystemKit
{
    /// <summary>
    /// A tree of folders and files that the file browsers show, rooted somewhere: a local folder
    /// (Create) or a remote store that a subclass reaches. Paths are relative to the root, with '/'.
    /// </summary>
    public class RfsFileSystem
    {
        protected RfsFileSystem(IUrl root)
        {
            Root = root;
        }

        public IUrl Root { get; }

        /// <summary>
        /// The local folder as a file system.
        /// </summary>
        public static RfsFileSystem Create(IUrl root)
        {
            return new RfsFileSystem(root);
        }

        /// <summary>
        /// The names of the folders in the folder at the path ("" for the root).
        /// </summary>
        public virtual IEnumerable<string> CollectFolders(string path)
        {
            string folder = Path.Combine(Root.ToFileSystemPath(), path ?? string.Empty);
            if (!Directory.Exists(folder))
                return Enumerable.Empty<string>();
            return Directory.GetDirectories(folder).Select(Path.GetFileName).OrderBy(name => name).ToList();
        }

        /// <summary>
        /// The folder at the path as a Url.
        /// </summary>
        public virtual IUrl ToUrl(string path)
        {
            return Root.AddFolder(path ?? string.Empty);
        }
    }
}
