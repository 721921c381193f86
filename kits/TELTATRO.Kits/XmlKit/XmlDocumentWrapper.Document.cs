using System.Text;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// A loaded document with the url it comes from, as editors and compilers pass it on.
    /// </summary>
    public partial class XmlDocumentWrapper
    {
        public XmlDocumentWrapper(XmlDocument document, IUrl sourceUrl)
        {
            Document = document;
            SourceUrl = sourceUrl;
        }

        public XmlDocument Document { get; }

        public IUrl SourceUrl { get; }
    }

    public static class XmlDocumentExtensions
    {
        /// <summary>
        /// Saves a topic as XHTML (XmlDocumentWrapper.SaveAsXhtml).
        /// </summary>
        public static void SaveAsXhtml(this XmlDocument document, IUrl url, Encoding encoding = null)
        {
            XmlDocumentWrapper.SaveAsXhtml(document, url, encoding);
        }
    }
}
