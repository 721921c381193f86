using System.Collections.Generic;

namespace TELTATRO.CoreKit
{
    public static class Extensions_UrlList
    {
        /// <summary>
        /// Adds the urls at the end, in their order (one change notification each).
        /// </summary>
        public static void AddRange(this IUrlList list, IEnumerable<Url> urls)
        {
            foreach (var url in urls)
                list.Add(url);
        }
    }
}
