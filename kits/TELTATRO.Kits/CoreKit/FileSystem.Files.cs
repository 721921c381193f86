/*
 * File operations on IUrl values, each mapped to a system path through ToFileSystemPath: existence
 * checks, writes that first acquire the containing folder, read-only flag handling, deletes,
 * unique naming, collection filtered by wildcard patterns, and tree copies. The collection methods
 * build on one another: pattern filtering runs over the plain recursive or flat collection, and
 * CopyContents uses the pattern collection, placing each file below the target at its path
 * relative to the source root. The Try forms catch exceptions and return false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Copying, writing, collecting and naming files, as the importers and the project model use
    /// them. The Try... forms report failure as false instead of throwing.
    /// </summary>
    public partial class FileSystem
    {
        public bool DoesFileExist(IUrl file)
        {
            return file != null && File.Exists(file.ToFileSystemPath());
        }

        public bool DoesDirectoryExist(IUrl folder)
        {
            return folder != null && Directory.Exists(folder.ToFileSystemPath());
        }

        public bool TryDoesFileExist(IUrl file)
        {
            // Any exception raised during the check is reported as no file.
            try { return DoesFileExist(file); }
            catch { return false; }
        }

        public bool TryDoesDirectoryExist(IUrl folder)
        {
            try { return DoesDirectoryExist(folder); }
            catch { return false; }
        }

        public void CreateDirectory(IUrl folder)
        {
            Directory.CreateDirectory(folder.ToFileSystemPath());
        }

        /// <summary>
        /// Copies a file, creating the target's folder; an existing target is replaced unless it
        /// is read-only.
        /// </summary>
        public void CopyFile(IUrl source, IUrl target)
        {
            Copy(source, target);
        }

        public bool TryCopyFile(IUrl source, IUrl target)
        {
            try
            {
                CopyFile(source, target);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void WriteToDisk(string text, IUrl file)
        {
            // The default encoding is UTF-8 without a byte-order mark.
            WriteToDisk(text, file, new UTF8Encoding(false));
        }

        public void WriteToDisk(string text, IUrl file, Encoding encoding)
        {
            string path = file.ToFileSystemPath();
            // The containing folder is acquired first because File.WriteAllText throws when the
            // folder is missing.
            AcquireDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text, encoding);
        }

        public void WriteToDisk(byte[] bytes, IUrl file)
        {
            string path = file.ToFileSystemPath();
            AcquireDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Writes the stream from its start.
        /// </summary>
        public bool TryWriteToDisk(Stream stream, IUrl file)
        {
            try
            {
                // Rewinding makes a stream that was already read or written get saved whole; a
                // stream that cannot seek throws here, and the call returns false.
                stream.Position = 0;
                WriteToDisk(stream, file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public bool IsReadOnly(IUrl file)
        {
            string path = file.ToFileSystemPath();
            // A missing file counts as not read-only, so a target can be tested before it exists.
            return File.Exists(path) && (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;
        }

        public void SetReadOnly(IUrl file, bool readOnly)
        {
            string path = file.ToFileSystemPath();
            var attributes = File.GetAttributes(path);
            // Only the ReadOnly bit changes, and all other attributes are kept. File.GetAttributes
            // throws when the file is missing.
            File.SetAttributes(path, readOnly ? attributes | FileAttributes.ReadOnly : attributes & ~FileAttributes.ReadOnly);
        }

        public void SetLastWriteTime(IUrl file, DateTime time)
        {
            File.SetLastWriteTime(file.ToFileSystemPath(), time);
        }

        public bool TryDeleteFile(IUrl file)
        {
            try
            {
                DeleteFile(file);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void Delete(IUrl file)
        {
            DeleteFile(file);
        }

        /// <summary>
        /// Deletes the folder with everything in it.
        /// </summary>
        public bool TryDeleteFolder(IUrl folder)
        {
            try
            {
                string path = folder.ToFileSystemPath();
                // A folder that is not there counts as deleted and returns true. The delete is
                // recursive.
                if (Directory.Exists(path))
                    Directory.Delete(path, true);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The url itself when no file or folder has its name; otherwise the first free
        /// "name_1.ext", "name_2.ext", ...
        /// </summary>
        public Url GenerateUniqueUrl(IUrl url)
        {
            Url candidate = url.ToUrl();
            // Each try builds the name from the original url, so suffixes never pile up: with
            // "report.htm" and "report_1.htm" taken, the result is "report_2.htm". A name with no
            // extension gets no trailing dot.
            for (int i = 1; candidate.DoesExist(); i++)
            {
                candidate = url.ToUrl().Clone();
                candidate.Name = url.NameWithoutExtension + "_" + i + (string.IsNullOrEmpty(url.Extension) ? string.Empty : "." + url.Extension);
            }
            return candidate;
        }

        /// <summary>
        /// All files of the folder and its subfolders.
        /// </summary>
        public UrlList CollectFiles(IUrl folder)
        {
            return CollectFiles(folder, FileTreeOperation.Recurse);
        }

        /// <summary>
        /// The files of the folder and its subfolders that match one of the ';'-separated
        /// patterns ("*.htm;*.css").
        /// </summary>
        public UrlList CollectFiles(IUrl folder, string patterns)
        {
            return CollectFiles(folder, patterns, FileTreeOperation.Recurse);
        }

        public UrlList CollectFiles(IUrl folder, string patterns, FileTreeOperation operation)
        {
            // Patterns are tested against the file name and extension only, not the folder path.
            // With no patterns, whether null or empty, every collected file is kept.
            var matchers = SplitPatterns(patterns).Select(StringHelpers.GetRegexFromWildcard).ToList();
            var list = new UrlList();
            foreach (var file in CollectFiles(folder, operation))
            {
                if (matchers.Count == 0 || matchers.Any(m => m.IsMatch(file.GetFileNameAndExtension())))
                    list.Add(file);
            }
            return list;
        }

        /// <summary>
        /// The folder's direct subfolders, as folder Urls.
        /// </summary>
        public UrlList CollectFolders(IUrl folder)
        {
            var list = new UrlList();
            string path = folder.ToFileSystemPath();
            if (!Directory.Exists(path))
                return list;
            // Ordinal sorting gives the same order on every run. Each path ends in exactly one
            // "/", whatever trailing separator it had.
            foreach (string sub in Directory.GetDirectories(path).OrderBy(f => f, StringComparer.Ordinal))
                list.Add(new Url(Path.GetFullPath(sub).TrimEnd('/', '\\') + "/"));
            return list;
        }

        /// <summary>
        /// Copies the files of the source tree that match the include patterns and none of the
        /// exclude patterns to the same places below the target folder.
        /// </summary>
        public void CopyContents(FileCopy copy, IUrl source, IUrl target, string include, string exclude, FileTreeOperation operation,
            FolderCopy folderCopy, ReadOnlyAction readOnlyAction, PostCopyAction postCopyAction, object progress)
        {
            // Like the include patterns, exclude patterns test only the file name, so they cannot
            // leave out a whole subfolder.
            var excluded = SplitPatterns(exclude).Select(StringHelpers.GetRegexFromWildcard).ToList();
            // A file source is copied relative to its own folder. Trailing separators are trimmed
            // so that the relative paths cut below start right after the root.
            string sourceRoot = (source.DoesDirectoryExist() ? source : source.ToFolder()).ToFileSystemPath().TrimEnd('/', '\\');
            // Only FolderCopy.All creates the source's folders ahead of the files, empty ones
            // included.
            if (folderCopy == FolderCopy.All && Directory.Exists(sourceRoot))
            {
                var option = operation == FileTreeOperation.Recurse ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                foreach (string dir in Directory.GetDirectories(sourceRoot, "*", option))
                    Directory.CreateDirectory(Path.Combine(target.ToFileSystemPath(), dir.Substring(sourceRoot.Length).TrimStart('/', '\\')));
            }
            foreach (var file in CollectFiles(source, include, operation))
            {
                if (excluded.Any(m => m.IsMatch(file.GetFileNameAndExtension())))
                    continue;
                // For example, root "C:\src" and file "C:\src\img\a.png" give "img\a.png", placed
                // at the same spot below target. This assumes the collected paths begin with
                // sourceRoot as written.
                string relative = file.ToFileSystemPath().Substring(sourceRoot.Length).TrimStart('/', '\\');
                var targetFile = target.AddFile(relative);
                bool readOnly = IsReadOnly(targetFile);
                // FileCopy.Copy leaves read-only targets alone, while OverwriteReadonly and
                // AlwaysOverwrite clear the flag first so the copy can replace them.
                if (copy == FileCopy.Copy && readOnly)
                    continue;
                if (readOnly)
                    SetReadOnly(targetFile, false);
                Copy(file, targetFile);
                // Any post-copy action other than None makes the copied file writable if it came
                // out read-only.
                if (postCopyAction != PostCopyAction.None && IsReadOnly(targetFile))
                    SetReadOnly(targetFile, false);
            }
        }

        public bool TryCopyContents(FileCopy copy, IUrl source, IUrl target, string include, string exclude, FileTreeOperation operation,
            FolderCopy folderCopy, ReadOnlyAction readOnlyAction, PostCopyAction postCopyAction)
        {
            try
            {
                CopyContents(copy, source, target, include, exclude, operation, folderCopy, readOnlyAction, postCopyAction, null);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Hands the file to the program the system opens it with.
        /// </summary>
        public void SendFile(string verb, IUrl file)
        {
            // The verb "default" maps to an empty verb, which asks the shell for the file's
            // default action.
            try { Process.Start(new ProcessStartInfo(file.ToFileSystemPath()) { UseShellExecute = true, Verb = verb == "default" ? string.Empty : verb }); } catch (System.ComponentModel.Win32Exception) { /* no program opens it here */ }
        }

        private static IEnumerable<string> SplitPatterns(string patterns)
        {
            // Splits on ';', trims each pattern and drops blanks, so " *.htm ; ;*.css" gives
            // "*.htm" and "*.css".
            return (patterns ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()).Where(p => p.Length > 0);
        }
    }
}
