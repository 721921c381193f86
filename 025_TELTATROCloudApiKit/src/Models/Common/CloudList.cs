using System.Collections.Generic;

namespace TELTATRO.CloudApiKit.Models.Common
{
    /// <summary>
    /// One page of a list the server pages by token: the items and the token of the next page
    /// (null on the last page).
    /// </summary>
    public class CloudList<T>
    {
        public List<T> Items { get; set; }

        public string NextPageToken { get; set; }
    }

    /// <summary>
    /// One numbered page (from 0) of a list, with the total count of items.
    /// </summary>
    public class PageModel<T>
    {
        public List<T> Items { get; set; }

        public int Page { get; set; }

        public int PerPage { get; set; }

        public int TotalCount { get; set; }
    }
}
