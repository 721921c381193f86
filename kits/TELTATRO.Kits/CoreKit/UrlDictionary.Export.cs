/*
 * Lets a UrlDictionary be walked as Url values and filled from any sequence, adding only urls
 * whose key is not yet present.
 */
using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class UrlDictionary
    {
        /// <summary>
        /// The urls as Url (what foreach gives).
        /// </summary>
        public IEnumerator<Url> GetEnumerator()
        {
            return _urls.Values.Select(url => url.ToUrl()).ToList().GetEnumerator();
        }

        public void AppendUnique(IEnumerable<IUrl> urls)
        {
            // Copied first, so the source may be this dictionary itself.
            foreach (var url in urls.ToList())
                AddUnique(url);
        }
    }
}
