using TELTATRO.CoreKit;

namespace TELTATRO.ReplicatedFileSystemKit
{
    /// <summary>
    /// A local folder as a file system.
    /// </summary>
    public class RfsNativeFileSystem : RfsFileSystem
    {
        public RfsNativeFileSystem(IUrl root) : base(root)
        {
        }
    }
}
