using System.IO;
using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class FileSystem
    {
        /// <summary>
        /// The files below the folder that match the pattern; with Exclude, hidden files are left
        /// out.
        /// </summary>
        public UrlList CollectFiles(IUrl folder, string pattern, FileTreeOperation operation, HiddenAttributeOperation hidden)
        {
            var files = CollectFiles(folder, pattern, operation);
            if (hidden != HiddenAttributeOperation.Exclude)
                return files;
            return new UrlList(files.Where(file => (File.GetAttributes(file.ToFileSystemPath()) & FileAttributes.Hidden) == 0));
        }

        public void CopyContents(FileCopy copy, IUrl source, IUrl target, string include, string exclude, FileTreeOperation operation,
            FolderCopy folderCopy, ReadOnlyAction readOnlyAction, PostCopyAction postCopyAction)
        {
            CopyContents(copy, source, target, include, exclude, operation, folderCopy, readOnlyAction, postCopyAction, null);
        }

        /// <summary>
        /// Copies the file into the folder under its own name, replacing one that is there.
        /// </summary>
        public void CopyFileToFolder(IUrl file, IUrl folder)
        {
            CreateDirectory(folder);
            Copy(file, folder.AddFile(file.GetFileNameAndExtension()));
        }
    }
}
