using System;
using System.Text.RegularExpressions;

namespace TELTATRO.CoreKit
{
    public partial interface IUrl
    {
        bool IsZipFile { get; }
        IUrl SplitPackageUrl(out IUrl package);
        string ToRelativeFileName(IUrl folder);
        bool EqualsNormalizedPlain(IUrl other);
    }

    public partial class Url
    {
        private static readonly Regex PackagePath = new Regex(@"^(.*?\.zip)/(.+)$", RegexOptions.IgnoreCase);

        /// <summary>
        /// Whether the address is of a file inside a zip package ("/x/Package.zip/Project/A.flvar").
        /// </summary>
        public bool IsZipFile => PackagePath.IsMatch(PlainPath);

        /// <summary>
        /// The path inside the package (relative), with the package's own address.
        /// </summary>
        public IUrl SplitPackageUrl(out IUrl package)
        {
            var match = PackagePath.Match(PlainPath);
            if (!match.Success)
            {
                package = null;
                return this;
            }
            package = new Url(match.Groups[1].Value);
            return new Url(match.Groups[2].Value);
        }

        /// <summary>
        /// The file's path below the folder without its extension ("Sub/Primary"); the folder
        /// may be relative ("Project/VariableSets"), matching where the path holds it. A file
        /// outside the folder gives its bare name.
        /// </summary>
        public string ToRelativeFileName(IUrl folder)
        {
            string path = "/" + PlainPath.Replace('\\', '/').TrimStart('/');
            string name = folder == null ? null : "/" + ((Url)folder.ToUrl()).PlainPath.Replace('\\', '/').Trim('/') + "/";
            int at = name == null ? -1 : path.IndexOf(name, StringComparison.OrdinalIgnoreCase);
            if (at < 0)
                return GetFileName();
            string relative = path.Substring(at + name.Length);
            string extension = System.IO.Path.GetExtension(relative);
            return relative.Substring(0, relative.Length - extension.Length);
        }

        /// <summary>
        /// Whether both address the same file, compared by their plain paths (case ignored).
        /// </summary>
        public bool EqualsNormalizedPlain(IUrl other)
        {
            return other != null && string.Equals(PlainPath.Replace('\\', '/'), ((Url)other.ToUrl()).PlainPath.Replace('\\', '/'), StringComparison.OrdinalIgnoreCase);
        }
    }
}
