using System;

namespace TELTATRO.CoreKit
{
    public partial interface IUrl
    {
        /// <summary>
        /// The fragment with its escapes undone ("#My%20Anchor" gives "#My Anchor").
        /// </summary>
        string UnescapedFragment { get; }
    }

    public partial class Url
    {
        public string UnescapedFragment => string.IsNullOrEmpty(Fragment) ? null : Uri.UnescapeDataString(Fragment);
    }
}
