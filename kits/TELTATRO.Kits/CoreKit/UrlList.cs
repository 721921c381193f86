using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.CoreKit
{
    /// <summary>
    /// A list of Urls; equality of its items is the Url's own (by text).
    /// </summary>
    public partial class UrlList : List<Url>
    {
        public UrlList()
        {
        }

        public UrlList(IEnumerable<IUrl> urls) : base(urls.Select(item => item.ToUrl()))
        {
        }

        /// <summary>
        /// Adds the url unless an equal one is already listed; tells whether it was added.
        /// </summary>
        public bool AddUnique(Url url)
        {
            return Extensions_List.AddUnique(this, url);
        }
    }
}
