using System.Collections.Generic;
using System.IO;
using System.Linq;
using TELTATRO.CoreKit;

namespace TELTATRO.ReplicatedFileSystemKit
{
    /// <summary>
    /// A tree of folders and files that the file browsers show, rooted somewhere: a local folder
    /// (Create) or a remote store that a subclass reaches; files and folders are Urls below Root.
    /// </summary>
    public partial class RfsFileSystem
    {
        protected RfsFileSystem(IUrl root)
        {
            Root = root;
        }

        public IUrl Root { get; protected set; }

        /// <summary>
        /// The local folder as a file system.
        /// </summary>
        public static RfsFileSystem Create(IUrl root)
        {
            return new RfsFileSystem(root);
        }
    }
}
