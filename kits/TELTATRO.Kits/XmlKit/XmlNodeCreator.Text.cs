using System.Security;

namespace TELTATRO.XmlKit
{
    public partial class XmlNodeCreator
    {
        /// <summary>
        /// The text escaped for XML content ("a &lt; b" gives "a &amp;lt; b").
        /// </summary>
        public static string ToXmlText(string text)
        {
            return SecurityElement.Escape(text ?? string.Empty);
        }
    }
}
