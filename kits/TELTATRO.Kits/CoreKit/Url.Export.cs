using System;
using System.IO;

namespace TELTATRO.CoreKit
{
    public partial interface IUrl
    {
        IUrl ToReplacedPrefix(IUrl oldPrefix, IUrl newPrefix);
        IUrl ToOuterBaseUrl();
    }

    public partial class Url
    {
        /// <summary>
        /// The random numbers of generated names.
        /// </summary>
        public static readonly Random mRandom = new Random();

        /// <summary>
        /// The address moved from one folder to another: oldPrefix/a/b.htm gives
        /// newPrefix/a/b.htm; an address outside oldPrefix is returned as it is.
        /// </summary>
        public IUrl ToReplacedPrefix(IUrl oldPrefix, IUrl newPrefix)
        {
            if (!oldPrefix.ToFolder().ToUrl().IsPrefixOf(this))
                return this;
            return newPrefix.AddFile(ToRelative(oldPrefix.ToFolder()).ToUrl().OriginalString);
        }

        /// <summary>
        /// The folder around the address: a file's folder, a folder's parent.
        /// </summary>
        public IUrl ToOuterBaseUrl()
        {
            return ToBaseUrl();
        }

        /// <summary>
        /// Whether the address points inside a compiled help file ("mk:@MSITStore:x.chm::/a.htm"
        /// or "x.chm::/a.htm").
        /// </summary>
        public bool IsChmInternal => OriginalString.IndexOf(".chm::", StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// The compiled help file an address inside one names.
        /// </summary>
        public static Url ExtractChmUrl(string path)
        {
            int cut = path.IndexOf(".chm::", StringComparison.OrdinalIgnoreCase);
            string file = cut < 0 ? path : path.Substring(0, cut + 4);
            int store = file.IndexOf("MSITStore:", StringComparison.OrdinalIgnoreCase);
            return new Url(store < 0 ? file : file.Substring(store + "MSITStore:".Length));
        }

        /// <summary>
        /// Whether a link names a file of the program ("resources:", "applanguage:") rather than
        /// one of the project.
        /// </summary>
        public static bool HasAppReferenceScheme(string link)
        {
            return link != null && (link.StartsWith(ResourcesScheme + ":", StringComparison.OrdinalIgnoreCase) || link.StartsWith(AppLanguageScheme + ":", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Whether the address is a local file that does not exist where it points (a link to
        /// something outside the files at hand), or a web address.
        /// </summary>
        public bool IsExternalFile => IsHttp || (IsLocalFile && !DoesExist());

        /// <summary>
        /// A link resolved as a project file writes it: "/..." from the project's folder, else
        /// from the folder of the file it is in. ("/Content/a.htm" reads as a rooted file path;
        /// it is the project's file when no such rooted file exists.)
        /// </summary>
        public Url ToResolved(IUrl projectFolder, IUrl file)
        {
            if (IsRelative)
                return (OriginalString.StartsWith("/") ? projectFolder.AddFile(OriginalString) : file.ToFolder().AddFile(OriginalString)).ToUrl();
            if (IsLocalFile && !IsResource && !DoesExist())
            {
                Url inProject = projectFolder.AddFile(PlainPath).ToUrl();
                if (inProject.DoesExist())
                    return inProject;
            }
            return this;
        }

        /// <summary>
        /// A new, empty folder in the temporary folder.
        /// </summary>
        public static Url GenerateTemporaryDirectory()
        {
            return GenerateTemporaryDirectory("Temp");
        }
    }
}
