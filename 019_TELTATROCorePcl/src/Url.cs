/*
 * Wraps a System.Uri together with the exact string it was built from. Construction trims
 * surrounding double quotes and accepts both relative and absolute forms. Path-style helpers such
 * as file name, extension, existence checks and file metadata read the raw string, while ToString,
 * equality, fragment handling and ToFileSystemPath go through the Uri. AppendFolder and AppendFile
 * join a segment onto the raw string and rebuild both fields together. Assigning PublicUri or
 * OriginalString on its own changes only one of the two fields.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace TELTATRO.CorePcl
{
    public class Url
    {
        Uri _internalUri;
        string _originalStr;

        /// <summary>
        /// gets or sets the underlying Uri
        /// </summary>
        public Uri PublicUri
        {
            get { return _internalUri; }
            set { _internalUri = value; }
        }


        /// <summary>
        /// Gets or sets the string that was used to construct the URI without any conversions.
        /// </summary>
        public string OriginalString
        {
            get { return _originalStr; }
            set { _originalStr = value; }
        }


        /// <summary>
        /// Name of the file without extension.
        /// </summary>
        public string Name
        {
            get
            {
                return GetNameWithoutExtension();
            }
        }

        /// <summary>
        /// This returns true only if the URL is explicitly set to being empty.
        /// </summary>
        public bool IsEmpty { get; set; }

        /// <summary>
        /// Relative Uri instances do not expose Uri.Fragment, so the fragment is cut from the
        /// original text at the first '#'. For example, "page.htm#top" gives "#top". A
        /// fragment-only string is returned whole, and a missing Uri gives an empty string.
        /// </summary>
        public string Fragment
        {
            get
            {
                if (_internalUri == null) return String.Empty;
                if (_internalUri.OriginalString.StartsWith("#"))
                {
                    return _internalUri.OriginalString;
                }
                if (!_internalUri.IsAbsoluteUri)
                {
                    string s = _internalUri.OriginalString;
                    int hash = s.IndexOf('#');
                    if (hash == -1)
                        return String.Empty;

                    return s.Substring(hash, s.Length - hash);
                }
                return _internalUri.Fragment;
            }
        }

        #region CTORS

        public Url(string url)
        {
            // Only the Uri sees the quote-trimmed text; the original string keeps any quotes, so a
            // value like "\"a.htm\"" has a quoted OriginalString.
            _internalUri = new Uri(url.Trim(new char[]{'"'}), UriKind.RelativeOrAbsolute);
            _originalStr = url;
        }

        public Url(Url url)
        {
            // Both instances refer to the same Uri object.
            _internalUri = url.PublicUri;
            _originalStr = url.OriginalString;
        }

        public Url(Url url1, Url url2)
        {
            // The two paths are joined with no separator added, so url1 must end with one. The
            // joined text must form an absolute URI, because this Uri constructor rejects relative
            // strings with UriFormatException.
            _internalUri = new Uri(url1.ToFileSystemPath() + url2.ToFileSystemPath());
            _originalStr = _internalUri.OriginalString;
        }

        #endregion

        public string GetFileNameAndExtension()
        {
            return Path.GetFileName(OriginalString);
        }

        public string GetNameWithoutExtension()    
        {
            return Path.GetFileNameWithoutExtension(OriginalString);                    
        }

        public string GetDirectoryName()
        {
            // Returns the last path segment: "C:\docs\img" gives "img".
            var dirinfo = new DirectoryInfo(OriginalString);
            return dirinfo.Name;
        }

        public bool DoesDirectoryExist()
        {
            return Directory.Exists(_originalStr);
        }

        public bool DoesFileExist()
        {
            return File.Exists(_originalStr);
        }


        public void AppendFolder(string folder)
        {
            // Adds a trailing '/' when the joined path lacks one, so "docs" plus "img" becomes
            // "docs/img/".
            string x = AddSegment(_originalStr, folder);
            if (x.Length > 0)
            {
                char lastch = x[x.Length - 1];
                if ((lastch != '/') && (lastch != '\\'))
                {
                    x = x + "/";
                }
            }
            // Relative results are accepted, as in the string constructor.
            _internalUri = new Uri(x, UriKind.RelativeOrAbsolute);
            _originalStr = x;
        }

        public void AppendFile(string file)
        {
            string x = AddSegment(_originalStr, file);
            _internalUri = new Uri(x, UriKind.RelativeOrAbsolute);
            _originalStr = x;
        }

        /// <summary>
        /// Drops one leading slash from y and inserts a separator only if x lacks a trailing one.
        /// Backslash is chosen when x contains any backslash. For example, "C:\docs" plus "/a.htm"
        /// gives "C:\docs\a.htm", and an empty x gives "/" plus y.
        /// </summary>
        public static string AddSegment(string x, string y)
        {
            // remove leades slashes
            if (y.Length > 0)
            {
                char firstch = y[0];
                if ((firstch == '/') || (firstch == '\\'))
                {
                    y = y.Substring(1);
                }
            }
            if (x.Length > 0)
            {
                char lastch = x[x.Length - 1];
                if ((lastch == '/') || (lastch == '\\'))
                {
                    return x + y;
                }
            }
            // use the slashs appropriate for the system

            string s = "/";
            if (x.IndexOf((char)'\\') >= 0)
            {
                s = "\\";
            }
            return x + s + y;
        }

        public string ToNormalizedPlainPathString()
        {
            return _originalStr;
        }

        public string ToFolderPath()
        {
            if (IsEmpty)
            {
                return "";
            }
            // The last '\' or '/' marks the folder end, and the result always ends in '/':
            // "C:\docs\a.htm" gives "C:\docs/". A path with no separator, or a Url flagged
            // IsEmpty, gives "".
            int x = _internalUri.OriginalString.LastIndexOfAny(new char[] {'\\', '/'});
            if (x == -1)
            {
                return "";
            }
            return _internalUri.OriginalString.Substring(0, x) + "/";
        }

        public string ToFileSystemPath()
        {
            if (!_internalUri.IsAbsoluteUri)
            {
                return _internalUri.ToString();
            }

            return _internalUri.LocalPath;
        }

        public Url ToNoFragment()
        {
            // Removes as many trailing characters as the fragment has, so "a.htm#top" becomes
            // "a.htm".
            string url = ToString();
            int l = Fragment.Length;
            return new Url(url.Substring(0, url.Length - l));
        }

        public Url ToRelative(Url folder)
        {
            // Both strings must be absolute, or Uri throws UriFormatException. MakeRelativeUri
            // escapes characters such as spaces, so the result is unescaped before wrapping. A
            // folder needs a trailing '/' to act as the base: with "C:/docs/", "C:/docs/img/a.png"
            // gives "img/a.png".
            Uri url = new Uri(_originalStr, UriKind.Absolute);
            Uri urlFolder = new Uri(folder.OriginalString, UriKind.Absolute);
            return new Url(Uri.UnescapeDataString(urlFolder.MakeRelativeUri(url).ToString()));
        }

        /// <summary>
        /// checks if the file has extension that is case-insensitive equal to one of the given extensions
        /// </summary>
        /// <param name="extList">The ';'-separated list of allowable extensions</param>
        /// <returns></returns>
        public bool HasExtensionIn(string extList)
        {
            // Path.GetExtension keeps the dot, so "a.HTM" is checked as "HTM".
            return HasExtensionIn(Path.GetExtension(_originalStr).TrimStart('.'), extList);
        }

        public static bool HasExtensionIn(string ext, string extList)
        {
            // A list with no ';' is one extension compared ignoring case; otherwise it is split
            // and each entry is lower-cased and compared.
            if (extList.IndexOf(';') == -1)
            {
                return String.Compare(extList, ext, true) == 0;
            }
            return Url.HasExtensionIn(ext, new List<string>(extList.Split(new char[] {';'})));
        }

        /// <summary>
        /// Performse a case-insensitive search for the extension in the list of given extensions
        /// </summary>
        /// <param name="ext">Extension to look for</param>
        /// <param name="extList">Extensions without .</param>
        /// <returns>true if 'ext' is found</returns>
        public static bool HasExtensionIn(string ext, List<string> extList)
        {
            foreach (string s in extList)
            {
                if (s.ToLower().Equals(ext.ToLower()))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsPrefixOf(Url longer)
        {
            // Compares the text of the two file-system paths, not path segments.
            return longer.ToFileSystemPath().StartsWith(this.ToFileSystemPath());
        }

        public long TryGetByteSize()
        {
            // FileInfo.Length throws FileNotFoundException if the file does not exist.
            var fi = new FileInfo(_originalStr);
            return fi.Length;
        }

        public DateTime GetCreationTime()
        {
            var fi = new FileInfo(_originalStr);
            return fi.CreationTimeUtc;
        }

        public override bool  Equals(object obj)
        {
            if (obj == null)
                return false;
            // Case-sensitive text comparison against any object's ToString, so a plain string
            // holding the same text counts as equal.
            return String.Compare(ToString(), obj.ToString()) == 0;
        }

        public override int GetHashCode()
        {
            // Lower-casing before hashing keeps hashes equal for any two values that Equals treats
            // as equal.
            return ToString().ToLower().GetHashCode();
        }

        public override string ToString()
        {
            return _internalUri.ToString();
        }
    }
}
