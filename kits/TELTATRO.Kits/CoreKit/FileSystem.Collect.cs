using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class FileSystem
    {
        /// <summary>
        /// Tells whether a file is collected.
        /// </summary>
        public delegate bool CollectorDelegate(IUrl url);

        /// <summary>
        /// Folders whose files CollectFilesWithExtensions leaves out (with their subfolders).
        /// </summary>
        public UrlList ExcludeFolders { get; } = new UrlList();

        /// <summary>
        /// When set, CollectFilesWithExtensions keeps only the files it accepts.
        /// </summary>
        public CollectorDelegate Evaluator { get; set; }

        /// <summary>
        /// The files below the folder (recursively) with one of the ';'-separated extensions
        /// ("htm;html"), outside ExcludeFolders and accepted by Evaluator.
        /// </summary>
        public UrlList CollectFilesWithExtensions(IUrl folder, string extensions)
        {
            var excluded = ExcludeFolders.Select(f => f.ToFileSystemPath().TrimEnd('/', '\\') + Path.DirectorySeparatorChar).ToList();
            return new UrlList(CollectFiles(folder, FileTreeOperation.Recurse)
                .Where(file => file.HasExtensionIn(extensions))
                .Where(file => !excluded.Any(prefix => file.ToFileSystemPath().StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase)))
                .Where(file => Evaluator == null || Evaluator(file)));
        }

        /// <summary>
        /// The first file (by name) of the folder matching the pattern ("*.zip"); null when none.
        /// </summary>
        public IUrl FindFirstFile(IUrl folder, string pattern)
        {
            return CollectFiles(folder, pattern, FileTreeOperation.Flat).FirstOrDefault();
        }

        /// <summary>
        /// Moves the file, replacing the target; false when it could not.
        /// </summary>
        public bool TryMoveFile(IUrl source, IUrl target)
        {
            try
            {
                MoveFile(source, target);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }
    }
}
