using System;
using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// Finding, rebasing and comparing the list's urls by their plain paths.
    /// </summary>
    public partial class UrlList
    {
        public UrlList(IUrl url)
        {
            Add(url.ToUrl());
        }

        /// <summary>
        /// The urls of a list separated by the delimiter ("a.htm|b.htm").
        /// </summary>
        public UrlList(string list, char delimiter)
        {
            foreach (string item in (list ?? string.Empty).Split(new[] { delimiter }, StringSplitOptions.RemoveEmptyEntries))
                Add(new Url(item));
        }

        /// <summary>
        /// The index of the url with the same plain path (any case), or -1.
        /// </summary>
        public int IndexOfNormalized(IUrl url)
        {
            if (url == null)
                return -1;
            return FindIndex(item => item.EqualsPlainNoCase(url));
        }

        public bool ContainsNormalized(IUrl url)
        {
            return IndexOfNormalized(url) >= 0;
        }

        public void AppendUnique(IEnumerable<Url> urls)
        {
            foreach (var url in urls)
                AddUnique(url);
        }

        /// <summary>
        /// Removes the urls with the same plain path as one of the others.
        /// </summary>
        public void RemoveEqual(IEnumerable<Url> urls)
        {
            if (urls == null)
                return;
            var others = urls.ToList();
            RemoveAll(item => others.Any(other => item.EqualsPlainNoCase(other)));
        }

        /// <summary>
        /// Each url below the old folder is moved to the same place below the new one.
        /// </summary>
        public void ReplacePrefix(IUrl oldFolder, IUrl newFolder)
        {
            for (int i = 0; i < Count; i++)
            {
                if (oldFolder.IsPrefixOf(this[i]))
                    this[i] = this[i].ToRelative(oldFolder).ToAbsolute(newFolder).ToUrl();
            }
        }

        /// <summary>
        /// Each url becomes relative to the folder.
        /// </summary>
        public void MakeRelative(IUrl folder)
        {
            for (int i = 0; i < Count; i++)
                this[i] = this[i].ToRelative(folder).ToUrl();
        }

        /// <summary>
        /// Each url made a path from the folder, starting with '/'.
        /// </summary>
        public void MakeRootFrom(IUrl folder)
        {
            for (int i = 0; i < Count; i++)
                this[i] = this[i].ToRootFrom(folder).ToUrl();
        }

        public StringList ToStringList()
        {
            return new StringList(this.Select(url => url.ToString()));
        }

        public StringList ToFileNameAndExtensionStringList()
        {
            return new StringList(this.Select(url => url.GetFileNameAndExtension()));
        }

        /// <summary>
        /// The first url with that file name and extension (any case), or null.
        /// </summary>
        public Url FindFileName(string fileNameAndExtension)
        {
            return this.FirstOrDefault(url => string.Equals(url.GetFileNameAndExtension(), fileNameAndExtension, StringComparison.OrdinalIgnoreCase));
        }

        public string ToString(string delimiter)
        {
            return string.Join(delimiter, this.Select(url => url.ToString()));
        }
    }
}
