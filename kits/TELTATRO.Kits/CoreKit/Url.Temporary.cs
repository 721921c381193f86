using System;

namespace TELTATRO.CoreKit
{
    public partial class Url
    {
        /// <summary>
        /// A new, not yet existing file in the folder, its name the prefix and a unique part
        /// ("MCSP3f2a....xlsx").
        /// </summary>
        public static Url GenerateTemporary(IUrl folder, string prefix, string extension)
        {
            return folder.AddFile(prefix + Guid.NewGuid().ToString("N"), extension).ToUrl();
        }
    }

    public static partial class UrlNameExtensions
    {
        /// <summary>
        /// The address as the user reads it: a local file's path, else the address.
        /// </summary>
        public static string ToUIString(this IUrl url)
        {
            return url.ToFileSystemPath();
        }
    }
}
