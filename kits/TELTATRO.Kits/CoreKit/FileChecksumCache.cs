using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The checksums of a set of source files (a folder stands for every file in it): two caches
    /// are equal when they hold the same files with the same contents, so an unchanged set need
    /// not be scanned again.
    /// </summary>
    public class FileChecksumCache
    {
        private readonly SortedDictionary<string, string> _checksums = new SortedDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public FileChecksumCache(IEnumerable<IUrl> files)
        {
            using (var md5 = MD5.Create())
            {
                foreach (var url in files ?? Enumerable.Empty<IUrl>())
                {
                    string path = url.ToFileSystemPath();
                    if (File.Exists(path))
                        Add(md5, path);
                    else if (Directory.Exists(path))
                    {
                        foreach (string file in Directory.GetFiles(path, "*", SearchOption.AllDirectories))
                            Add(md5, file);
                    }
                    else
                        _checksums[path] = string.Empty;
                }
            }
        }

        private void Add(MD5 md5, string path)
        {
            using (var stream = File.OpenRead(path))
                _checksums[Path.GetFullPath(path)] = Convert.ToBase64String(md5.ComputeHash(stream));
        }

        public override bool Equals(object obj)
        {
            var other = obj as FileChecksumCache;
            return other != null && _checksums.Count == other._checksums.Count &&
                   _checksums.All(pair => other._checksums.TryGetValue(pair.Key, out string sum) && sum == pair.Value);
        }

        public override int GetHashCode()
        {
            return _checksums.Aggregate(17, (hash, pair) => hash * 31 + StringComparer.OrdinalIgnoreCase.GetHashCode(pair.Key) + pair.Value.GetHashCode());
        }
    }
}
