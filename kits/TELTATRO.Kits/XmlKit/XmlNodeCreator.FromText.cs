using System.Net;

namespace TELTATRO.XmlKit
{
    public partial class XmlNodeCreator
    {
        /// <summary>
        /// XML content text decoded to plain characters ("a &amp;lt; b" gives "a &lt; b"); the
        /// reverse of <see cref="ToXmlText"/>.
        /// </summary>
        public static string FromXmlText(string text)
        {
            return WebUtility.HtmlDecode(text ?? string.Empty);
        }
    }
}
