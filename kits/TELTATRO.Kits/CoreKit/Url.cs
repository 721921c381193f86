using System;
using System.IO;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The framework's address of a file, folder or web resource, built on CorePcl's Url. A rooted
    /// file-system path becomes a file: address, text without a scheme stays relative (with '/' as
    /// the separator), and "resources:X/Y" names a file shipped with the build under
    /// <see cref="ResourcesFolder"/>. A folder is an address whose path ends with '/'.
    /// </summary>
    public partial class Url : TELTATRO.CorePcl.Url, IUrl
    {
        public const string ResourcesScheme = "resources";

        public Url(string url) : this(url, UrlParseOptions.Default, UriKind.RelativeOrAbsolute)
        {
        }

        public Url(string url, UrlParseOptions options) : this(url, options, UriKind.RelativeOrAbsolute)
        {
        }

        public Url(string url, UrlParseOptions options, UriKind kind) : base(Prepare(url, kind))
        {
            IsEmpty = string.IsNullOrEmpty(url);
            // A site-relative address with a query ("/sys_attachment.do?sys_id=1") stays relative
            // (Mono would read any rooted text as a file).
            if (IsSiteRelative(OriginalString))
                PublicUri = new Uri(OriginalString, UriKind.Relative);
        }

        /// <summary>
        /// A rooted address with a query, or one whose first folder is not at the file system's
        /// root ("/Content/a.htm", a project's link), is site-relative, not a file.
        /// </summary>
        private static bool IsSiteRelative(string s)
        {
            if (!s.StartsWith("/") || s.StartsWith("//"))
                return false;
            int end = s.IndexOfAny(new[] { '/', '?', '#' }, 1);
            return s.IndexOf('?') > 0 || (end > 1 && !Directory.Exists(s.Substring(0, end)));
        }

        public Url(Uri uri) : base(uri.IsAbsoluteUri ? uri.AbsoluteUri : uri.OriginalString)
        {
        }

        /// <summary>
        /// The folder that "resources:" addresses resolve to: the build output's resources folder.
        /// </summary>
        public static string ResourcesFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "resources");

        /// <summary>
        /// The folder for the framework's temporary files; created on first use.
        /// </summary>
        public static IUrl ApplicationTempPath
        {
            get
            {
                string folder = Path.Combine(Path.GetTempPath(), "TorbeTra");
                Directory.CreateDirectory(folder);
                return new Url(folder + "/");
            }
        }

        /// <summary>
        /// A new, not yet existing file in the temporary folder; an empty extension gives a name
        /// without one.
        /// </summary>
        public static Url GenerateTemporary(string extension)
        {
            return GenerateTemporary(ApplicationTempPath, string.Empty, extension);
        }

        private static string Prepare(string url, UriKind kind)
        {
            string s = (url ?? string.Empty).Trim();
            if (s.Length == 0)
                return s;
            // Rooted file-system paths ("/tmp/a", "C:\a") become file: addresses; everything else
            // with a scheme is kept, and scheme-less text is relative.
            if (!s.StartsWith("//") && Path.IsPathRooted(s) && !HasScheme(s) && !IsSiteRelative(s))
            {
                string uri = new Uri(Path.GetFullPath(s)).AbsoluteUri;
                return uri.EndsWith("/") || !(s.EndsWith("/") || s.EndsWith("\\")) ? uri : uri + "/";
            }
            // "applanguage:" names a file of the language folder shipped with the build.
            if (s.StartsWith(AppLanguageScheme + ":", StringComparison.OrdinalIgnoreCase))
                return new Uri(Path.GetFullPath(Path.Combine(AppLanguageFolder, s.Substring(AppLanguageScheme.Length + 1).Replace('\\', '/').TrimStart('/')))).AbsoluteUri;
            if (s.StartsWith(ResourcesScheme + ":", StringComparison.OrdinalIgnoreCase))
                return s.Replace('\\', '/');
            if (!HasScheme(s))
            {
                s = s.Replace('\\', '/');
                if (kind == UriKind.Absolute)
                    return new Uri(Path.GetFullPath(s)).AbsoluteUri;
            }
            return s;
        }

        private static bool HasScheme(string s)
        {
            int colon = s.IndexOf(':');
            // A drive letter ("C:") is a path, not a scheme.
            return colon > 1 && Uri.CheckSchemeName(s.Substring(0, colon));
        }

        private bool IsAbsolute => PublicUri.IsAbsoluteUri;

        private bool IsResource => IsAbsolute && string.Equals(PublicUri.Scheme, ResourcesScheme, StringComparison.OrdinalIgnoreCase);

        public string Host => IsAbsolute && !PublicUri.IsFile && !IsResource ? PublicUri.Authority : string.Empty;

        public string Scheme => IsAbsolute ? PublicUri.Scheme : string.Empty;

        public bool IsRelative => !IsAbsolute;

        public bool IsLocalFile => IsAbsolute && (PublicUri.IsFile || IsResource);

        public bool IsHttp => IsAbsolute && (PublicUri.Scheme == Uri.UriSchemeHttp || PublicUri.Scheme == Uri.UriSchemeHttps);

        public bool IsAnchorName => OriginalString.StartsWith("#");

        public bool IsFolder => PlainPath.EndsWith("/");

        /// <summary>
        /// The path without query and fragment: the local path of a file, the resolved file of a
        /// resource, the unescaped path of a web address, or the relative text itself.
        /// </summary>
        public string PlainPath
        {
            get
            {
                if (!IsAbsolute)
                {
                    string s = OriginalString;
                    int cut = s.IndexOfAny(new[] { '#', '?' });
                    return cut >= 0 ? s.Substring(0, cut) : s;
                }
                if (PublicUri.IsFile)
                    return PublicUri.LocalPath + (PublicUri.AbsolutePath.EndsWith("/") && !PublicUri.LocalPath.EndsWith("/") ? "/" : string.Empty);
                if (IsResource)
                    return Path.Combine(ResourcesFolder, Uri.UnescapeDataString(PublicUri.AbsolutePath).TrimStart('/'));
                return Uri.UnescapeDataString(PublicUri.AbsolutePath);
            }
        }

        public string Extension
        {
            get { return Path.GetExtension(PlainPath.TrimEnd('/')).TrimStart('.'); }
            set { SetFileName(GetFileName() + (string.IsNullOrEmpty(value) ? string.Empty : "." + value.TrimStart('.'))); }
        }

        /// <summary>
        /// The file name with its extension (NameWithoutExtension is the bare name); setting it
        /// renames the file part of the address.
        /// </summary>
        public new string Name
        {
            get { return GetFileNameAndExtension(); }
            set { SetFileName(value); }
        }

        public string FileName => GetFileNameAndExtension();

        public string GetFileName()
        {
            return Path.GetFileNameWithoutExtension(PlainPath.TrimEnd('/'));
        }

        public new string GetFileNameAndExtension()
        {
            return Path.GetFileName(PlainPath.TrimEnd('/'));
        }

        public new string ToFileSystemPath()
        {
            if (IsAbsolute && !PublicUri.IsFile && !IsResource)
                return ToString();
            return PlainPath;
        }

        public new bool DoesFileExist()
        {
            return File.Exists(ToFileSystemPath());
        }

        public new bool DoesDirectoryExist()
        {
            return Directory.Exists(ToFileSystemPath());
        }

        public bool DoesExist()
        {
            return DoesFileExist() || DoesDirectoryExist();
        }

        public new bool HasExtensionIn(string extList)
        {
            return TELTATRO.CorePcl.Url.HasExtensionIn(Extension, extList);
        }

        /// <summary>
        /// The file (or, with a trailing '/', the folder) at the given path below this folder;
        /// this address is taken as a folder whether or not it ends with '/'. A leading '/' of the
        /// path is dropped and "." and ".." are resolved; the fragment is kept.
        /// </summary>
        public IUrl AddFile(string file)
        {
            string rel = (file ?? string.Empty).Replace('\\', '/').TrimStart('/');
            if (IsAbsolute)
            {
                string folder = PublicUri.AbsoluteUri;
                int cut = folder.IndexOfAny(new[] { '#', '?' });
                if (cut >= 0)
                    folder = folder.Substring(0, cut);
                if (!folder.EndsWith("/"))
                    folder += "/";
                return new Url(new Uri(new Uri(folder), rel));
            }

            string baseText = PlainPath;
            if (baseText.Length > 0 && !baseText.EndsWith("/"))
                baseText += "/";
            Uri root = new Uri("file:///relative-root/");
            Uri combined = new Uri(new Uri(root, baseText), rel);
            return new Url(Uri.UnescapeDataString(root.MakeRelativeUri(combined).ToString()));
        }

        public IUrl AddFolder(string folder)
        {
            string f = (folder ?? string.Empty).Replace('\\', '/');
            return AddFile(f.EndsWith("/") || f.Length == 0 ? f : f + "/");
        }

        /// <summary>
        /// The folder that holds this file, or this address itself when it is a folder.
        /// </summary>
        public IUrl ToFolder()
        {
            if (IsFolder)
                return this;
            return Parent();
        }

        /// <summary>
        /// One level up: the folder of a file, the parent of a folder.
        /// </summary>
        public IUrl ToBaseUrl()
        {
            if (!IsFolder)
                return Parent();
            string trimmed = PlainPath.TrimEnd('/');
            if (IsAbsolute)
                return new Url(new Uri(new Uri(PublicUri.GetLeftPart(UriPartial.Path)), ".."));
            int slash = trimmed.LastIndexOf('/');
            return new Url(slash >= 0 ? trimmed.Substring(0, slash + 1) : string.Empty);
        }

        private IUrl Parent()
        {
            if (IsAbsolute)
                return new Url(new Uri(new Uri(PublicUri.GetLeftPart(UriPartial.Path)), "."));
            string s = PlainPath;
            int slash = s.LastIndexOf('/');
            return new Url(slash >= 0 ? s.Substring(0, slash + 1) : string.Empty);
        }

        /// <summary>
        /// This address relative to the folder (taken as a folder whether or not it ends with
        /// '/'), with '/' separators and unescaped; a relative address is returned as it is.
        /// </summary>
        public Url ToRelative(IUrl folder)
        {
            if (!IsAbsolute)
                return this;
            Url f = folder.ToUrl();
            if (!f.PublicUri.IsAbsoluteUri)
                return this;
            string folderText = f.PublicUri.GetLeftPart(UriPartial.Path);
            if (!folderText.EndsWith("/"))
                folderText += "/";
            Uri relative = new Uri(folderText).MakeRelativeUri(new Uri(PublicUri.GetLeftPart(UriPartial.Path)));
            string text = Uri.UnescapeDataString(relative.ToString());
            return new Url(text + Fragment);
        }

        IUrl IUrl.ToNormalizedPlainPath() => ToNormalizedPlainPath();

        public Url ToNormalizedPlainPath()
        {
            if (!IsAbsolute)
                return new Url(PlainPath);
            return new Url(new Uri(PublicUri.GetLeftPart(UriPartial.Path)));
        }

        public Url ToUrl()
        {
            return this;
        }
    }
}
