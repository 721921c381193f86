using System.Net;

namespace TELTATRO.CoreKit
{
    public static partial class StringHelpers
    {
        /// <summary>
        /// The text with its HTML character references decoded ("&amp;lt;" gives "&lt;").
        /// </summary>
        public static string HtmlDecode(string text)
        {
            return WebUtility.HtmlDecode(text);
        }
    }
}
