using System;
using System.IO;
using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The path, naming and combining members of an address that the importers and the project
    /// model use.
    /// </summary>
    public partial interface IUrl
    {
        string NameWithoutExtension { get; }
        bool IsFolderPath { get; }
        bool IsWebScheme { get; }
        string NormalizedPlainPath { get; }
        string UnescapedNormalizedPlainPath { get; }

        string ToFolderPath();
        IUrl ToRootFrom(IUrl root);
        IUrl ToAbsolute(IUrl folder);
        IUrl AddExtension(string extension);
        string ToFullStringWithQuery();
        string ToRelativeFileNameAndExtension(IUrl folder);
        bool IsPrefixOf(IUrl longer);
        bool EqualsPlainNoCase(IUrl other);
        bool DoesDirectoryExist();
        Url Clone();
    }

    public partial class Url
    {
        /// <summary>
        /// A copy of the address.
        /// </summary>
        public Url(IUrl url) : base(Copy(url).OriginalString)
        {
            Url source = Copy(url);
            PublicUri = source.PublicUri;
            IsEmpty = source.IsEmpty;
            Tag = source.Tag;
        }

        /// <summary>
        /// The path below the folder (the folder is taken as one whether or not it ends with '/'),
        /// or, for a path that starts with '#', the address with that fragment.
        /// </summary>
        public Url(IUrl folder, string relative) : this(Combine(folder, relative))
        {
        }

        public Url(string folder, string relative) : this(Combine(new Url(folder), relative))
        {
        }

        /// <summary>
        /// The file of that name and extension in the folder.
        /// </summary>
        public Url(IUrl folder, string name, string extension) : this(Combine(folder, name + (string.IsNullOrEmpty(extension) ? string.Empty : "." + extension.TrimStart('.'))))
        {
        }

        private static Url Copy(IUrl url)
        {
            return url?.ToUrl() ?? new Url(string.Empty);
        }

        private static Url Combine(IUrl folder, string relative)
        {
            Url result;
            if (string.IsNullOrEmpty(relative))
                result = folder.ToUrl().Clone();
            else if (relative.StartsWith("#"))
            {
                result = folder.ToUrl().Clone();
                result.Fragment = relative;
            }
            else
                result = folder.AddFile(relative).ToUrl();
            return result;
        }

        /// <summary>
        /// "applanguage:X/Y" names a file of the program's language folder (its templates),
        /// shipped with the build under AppLanguageFolder.
        /// </summary>
        public const string AppLanguageScheme = "applanguage";

        public static string AppLanguageFolder { get; set; } = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "applanguage");

        /// <summary>
        /// What the caller attached to the address (such as the sheet or topic it came from).
        /// </summary>
        public object Tag { get; set; }

        public string NameWithoutExtension => GetFileName();

        public bool IsFolderPath => IsFolder;

        public bool IsWebScheme => IsHttp || Scheme == Uri.UriSchemeFtp || Scheme == Uri.UriSchemeMailto;

        public string NormalizedPlainPath => PlainPath;

        public string UnescapedNormalizedPlainPath => IsAbsolute ? PlainPath : Uri.UnescapeDataString(PlainPath);

        /// <summary>
        /// The fragment with its '#' ("" when there is none); it may be set with or without the
        /// '#', and an empty value removes it.
        /// </summary>
        public new string Fragment
        {
            get { return base.Fragment; }
            set
            {
                string text = ToFullStringWithQuery();
                int hash = text.IndexOf('#');
                if (hash >= 0)
                    text = text.Substring(0, hash);
                if (!string.IsNullOrEmpty(value))
                    text += "#" + value.TrimStart('#');
                PublicUri = IsAbsolute ? new Uri(text) : new Uri(text, UriKind.Relative);
                OriginalString = IsAbsolute ? PublicUri.OriginalString : text;
            }
        }

        private void SetFileName(string name)
        {
            string fragment = Fragment;
            Url renamed = ToFolder().AddFile(name).ToUrl();
            PublicUri = renamed.PublicUri;
            OriginalString = renamed.OriginalString;
            if (!string.IsNullOrEmpty(fragment))
                Fragment = fragment;
        }

        /// <summary>
        /// The folder part as text: the folder's path ending with '/', or "" for a bare name.
        /// </summary>
        public new string ToFolderPath()
        {
            return ToFolder().ToUrl().PlainPath;
        }

        /// <summary>
        /// The address as a path from the root folder, starting with '/' ("/Content/a.htm").
        /// </summary>
        public IUrl ToRootFrom(IUrl root)
        {
            IUrl relative = ToRelative(root);
            if (!relative.IsRelative)
                return this;
            return Relative("/" + relative.ToUrl().OriginalString.TrimStart('/'));
        }

        /// <summary>
        /// A relative address made absolute below the folder; an absolute one as it is.
        /// </summary>
        public IUrl ToAbsolute(IUrl folder)
        {
            if (IsAbsolute)
                return this;
            return new Url(folder, OriginalString);
        }

        /// <summary>
        /// The address with ".extension" added to its file name (the fragment is kept).
        /// </summary>
        public IUrl AddExtension(string extension)
        {
            Url url = Clone();
            url.Name = Name + "." + extension.TrimStart('.');
            return url;
        }

        /// <summary>
        /// The whole address with its query and fragment, in a form that reads back as the same
        /// address.
        /// </summary>
        public string ToFullStringWithQuery()
        {
            return IsAbsolute ? PublicUri.ToString() : OriginalString;
        }

        /// <summary>
        /// The relative path from the folder to this file, with the fragment.
        /// </summary>
        public string ToRelativeFileNameAndExtension(IUrl folder)
        {
            return ToRelative(folder).ToUrl().OriginalString;
        }

        /// <summary>
        /// This address relative to the folder of the other file.
        /// </summary>
        public Url ToRelativeFile(IUrl file)
        {
            return ToRelative(file.ToFolder()).ToUrl();
        }

        /// <summary>
        /// Whether the other address lies in this folder (or is this address), without regard to
        /// case.
        /// </summary>
        public bool IsPrefixOf(IUrl longer)
        {
            if (longer == null)
                return false;
            return longer.ToUrl().PlainPath.StartsWith(PlainPath, StringComparison.OrdinalIgnoreCase);
        }

        public bool EqualsPlainNoCase(IUrl other)
        {
            return other != null && string.Equals(PlainPath.TrimEnd('/'), other.ToUrl().PlainPath.TrimEnd('/'), StringComparison.OrdinalIgnoreCase);
        }

        public Url Clone()
        {
            return new Url(this);
        }

        private static Url Relative(string text)
        {
            var url = new Url(string.Empty);
            url.PublicUri = new Uri(text, UriKind.Relative);
            url.OriginalString = text;
            url.IsEmpty = false;
            return url;
        }

        /// <summary>
        /// Changes this address to a folder below it.
        /// </summary>
        public new void AppendFolder(string folder)
        {
            Url url = AddFolder(folder).ToUrl();
            PublicUri = url.PublicUri;
            OriginalString = url.OriginalString;
            IsEmpty = false;
        }

        /// <summary>
        /// Changes this address to a file below it.
        /// </summary>
        public new void AppendFile(string file)
        {
            Url url = AddFile(file).ToUrl();
            PublicUri = url.PublicUri;
            OriginalString = url.OriginalString;
            IsEmpty = false;
        }

        public static bool IsNullOrEmpty(IUrl url)
        {
            return url == null || url.IsEmpty;
        }

        /// <summary>
        /// A new, empty folder in the temporary folder, named after the prefix.
        /// </summary>
        public static Url GenerateTemporaryDirectory(string prefix)
        {
            return GenerateTemporaryDirectory(ApplicationTempPath, prefix);
        }

        /// <summary>
        /// A new, empty folder in the given folder, named after the prefix.
        /// </summary>
        public static Url GenerateTemporaryDirectory(IUrl root, string prefix)
        {
            Url folder = root.AddFolder(prefix + "_" + Guid.NewGuid().ToString("N").Substring(0, 8)).ToUrl();
            Directory.CreateDirectory(folder.ToFileSystemPath());
            return folder;
        }

        /// <summary>
        /// The user's documents folder.
        /// </summary>
        public static string UserDocumentsPath => Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

        /// <summary>
        /// The folder the program runs from.
        /// </summary>
        public static Url CodeBaseFolder => new Url(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + "/");

        /// <summary>
        /// "png;jpg" gives "*.png;*.jpg".
        /// </summary>
        public static string ExtensionListToPatternList(string extensions)
        {
            return string.Join(";", (extensions ?? string.Empty).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(e => "*." + e.Trim().TrimStart('*', '.')));
        }

        /// <summary>
        /// The text with the characters a file name cannot hold left out.
        /// </summary>
        public static string ToSafeFilename(string name)
        {
            char[] invalid = Path.GetInvalidFileNameChars().Concat(new[] { '?', '*', '\\', '/', ':', '<', '>', '|', '"', '%', '#' }).ToArray();
            return new string((name ?? string.Empty).Where(c => !invalid.Contains(c)).ToArray()).Trim();
        }
    }
}
