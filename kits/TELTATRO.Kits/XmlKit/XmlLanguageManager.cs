using System.Globalization;
using System.Linq;
using System.Net;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// The languages content can be written in, by their names ("de-de").
    /// </summary>
    public partial class XmlLanguageManager
    {
        public static XmlLanguageManager Shared { get; } = new XmlLanguageManager();

        /// <summary>
        /// The language's full name in itself ("Deutsch (Deutschland)" for "de-de"), with the
        /// characters outside ASCII as HTML character references; the name itself when it names no
        /// known culture.
        /// </summary>
        public string GetFullNativeNameHtmlCoded(string language)
        {
            string name;
            try
            {
                name = CultureInfoCache.Shared.GetCultureInfo(language).NativeName;
            }
            catch (CultureNotFoundException)
            {
                name = language;
            }
            return string.Concat(WebUtility.HtmlEncode(name).Select(c => c < 128 ? c.ToString() : "&#" + (int)c + ";"));
        }
    }
}
