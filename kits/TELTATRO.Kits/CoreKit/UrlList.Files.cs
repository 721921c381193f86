using System.Collections.Generic;
using System.Linq;

namespace TELTATRO.CoreKit
{
    public partial class UrlList
    {
        /// <summary>
        /// The files at these paths.
        /// </summary>
        public UrlList(string[] paths) : base(paths.Select(path => new Url(path)))
        {
        }
    }
}
