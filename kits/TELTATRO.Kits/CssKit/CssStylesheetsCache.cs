using System;
using System.Collections.Generic;
using TELTATRO.CoreKit;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// Stylesheets read once per run, by file.
    /// </summary>
    public class CssStylesheetsCache
    {
        private readonly Dictionary<string, CssStylesheet> _stylesheets = new Dictionary<string, CssStylesheet>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Whether styles computed from the stylesheets may be kept too.
        /// </summary>
        public bool AllowComputedCache { get; set; }

        /// <summary>
        /// The stylesheet at the url, read on first use; null when it cannot be read.
        /// </summary>
        public CssStylesheet GetStylesheet(IUrl url)
        {
            string key = url.ToFileSystemPath();
            if (!_stylesheets.TryGetValue(key, out CssStylesheet stylesheet))
            {
                stylesheet = new CssStylesheet();
                try
                {
                    stylesheet.Load(url, false);
                }
                catch (Exception)
                {
                    stylesheet = null;
                }
                _stylesheets[key] = stylesheet;
            }
            return stylesheet;
        }
    }
}
