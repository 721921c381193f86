using System;
using System.Collections;
using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A set of Urls keyed by their path, ignoring case: what a job has already seen.
    /// </summary>
    public partial class UrlDictionary : ICollection<IUrl>
    {
        private readonly Dictionary<string, IUrl> _urls = new Dictionary<string, IUrl>(StringComparer.OrdinalIgnoreCase);

        public int Count => _urls.Count;

        public bool IsReadOnly => false;

        /// <summary>
        /// Adds the url unless it is there; false when it was.
        /// </summary>
        public bool AddUnique(IUrl url)
        {
            if (Contains(url))
                return false;
            _urls[Key(url)] = url;
            return true;
        }

        public void Add(IUrl url)
        {
            AddUnique(url);
        }

        public bool Contains(IUrl url)
        {
            return _urls.ContainsKey(Key(url));
        }

        public bool Remove(IUrl url)
        {
            return _urls.Remove(Key(url));
        }

        public void Clear()
        {
            _urls.Clear();
        }

        public void CopyTo(IUrl[] array, int arrayIndex)
        {
            _urls.Values.CopyTo(array, arrayIndex);
        }

        IEnumerator<IUrl> IEnumerable<IUrl>.GetEnumerator()
        {
            return _urls.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private static string Key(IUrl url)
        {
            return url.IsLocalFile ? url.ToFileSystemPath() : url.ToString();
        }
    }
}
