using System;
using TELTATRO.CoreKit;

namespace TELTATRO.CssKit
{
    public partial class CssStylesheet
    {
        /// <summary>
        /// Whether the stylesheet is a table style: a .css file in a TableStyles folder
        /// (Content/Resources/TableStyles/).
        /// </summary>
        public static bool IsTableStyle(IUrl url)
        {
            if (url == null || !url.HasExtensionIn(FileExtensions.StyleSheet))
                return false;
            return url.ToUrl().ToFolderPath().Replace('\\', '/').TrimEnd('/').EndsWith("/TableStyles", StringComparison.OrdinalIgnoreCase);
        }
    }
}
