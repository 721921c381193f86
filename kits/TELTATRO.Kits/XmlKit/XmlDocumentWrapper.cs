using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// Loading and saving the product's XML files (topics, project files) at Urls. Topics are
    /// XHTML whose product elements and attributes carry the TorbeTra prefix.
    /// </summary>
    public partial class XmlDocumentWrapper
    {
        /// <summary>
        /// The namespace of the TorbeTra prefix.
        /// </summary>
        public const string TorbeTraURI = "http://www.torbetra.example/Schemas/TorbeTra.xsd";

        /// <summary>
        /// Loads the file with its whitespace: a topic's blanks (between inline elements, too)
        /// are part of its text.
        /// </summary>
        public static void Load(XmlDocument document, IUrl url)
        {
            document.PreserveWhitespace = true;
            using (var stream = File.OpenRead(url.ToFileSystemPath()))
                document.Load(stream);
        }

        /// <summary>
        /// Saves the document, indented unless it keeps its whitespace (as Load gives it): indenting
        /// would put new blanks into a topic's paragraphs.
        /// </summary>
        public static void Save(XmlDocument document, IUrl url)
        {
            string path = url.ToFileSystemPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = !document.PreserveWhitespace };
            using (var writer = XmlWriter.Create(path, settings))
                document.Save(writer);
        }

        /// <summary>
        /// Saves a topic as XHTML: elements and attributes that carry a prefix but no namespace
        /// (made with CreateElement("TorbeTra:x")) get the namespace the root declares for it
        /// (TorbeTraURI for TorbeTra), and empty non-void elements are written with an end tag.
        /// </summary>
        public static void SaveAsXhtml(XmlDocument document, IUrl url, Encoding encoding = null)
        {
            BindPrefixes(document);
            string path = url.ToFileSystemPath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var settings = new XmlWriterSettings { Encoding = encoding ?? new UTF8Encoding(false), Indent = false };
            using (var writer = new XhtmlWriter(XmlWriter.Create(path, settings)))
                document.Save(writer);
        }

        public static XmlElement CreateElement(XmlDocument document, string name)
        {
            return document.CreateElement(name);
        }

        private static void BindPrefixes(XmlDocument document)
        {
            var root = document.DocumentElement;
            if (root == null)
                return;
            foreach (var element in root.SelectNodes("//*").Cast<XmlElement>().Where(e => e.Prefix.Length > 0 && e.NamespaceURI.Length == 0).Reverse().ToList())
                element.ReplaceName(element.Name);
            foreach (var element in root.SelectNodes("//*").Cast<XmlElement>().ToList())
            {
                foreach (var attribute in element.Attributes.Cast<XmlAttribute>().Where(a => a.Prefix.Length > 0 && a.NamespaceURI.Length == 0).ToList())
                {
                    element.RemoveAttributeNode(attribute);
                    element.SetAttribute(attribute.LocalName, XmlNodeWrapper.AcquireNamespace(document, attribute.Prefix), attribute.Value);
                }
            }
        }

        /// <summary>
        /// Writes an empty element as &lt;x&gt;&lt;/x&gt; unless HTML lets it be void (br, img, ...),
        /// so that browsers read the topic as it is meant.
        /// </summary>
        private class XhtmlWriter : XmlWriterWrapper
        {
            private static readonly string[] VoidElements = { "area", "base", "br", "col", "embed", "hr", "img", "input", "link", "meta", "param", "source", "track", "wbr" };
            private readonly System.Collections.Generic.Stack<string> _open = new System.Collections.Generic.Stack<string>();

            public XhtmlWriter(XmlWriter inner) : base(inner)
            {
            }

            public override void WriteStartElement(string prefix, string localName, string ns)
            {
                _open.Push(localName);
                base.WriteStartElement(prefix, localName, ns);
            }

            public override void WriteEndElement()
            {
                string name = _open.Pop();
                if (VoidElements.Contains(name))
                    base.WriteEndElement();
                else
                    base.WriteFullEndElement();
            }

            public override void WriteFullEndElement()
            {
                _open.Pop();
                base.WriteFullEndElement();
            }
        }
    }

    /// <summary>
    /// An XmlWriter that hands everything to another one.
    /// </summary>
    public class XmlWriterWrapper : XmlWriter
    {
        protected readonly XmlWriter Inner;

        public XmlWriterWrapper(XmlWriter inner)
        {
            Inner = inner;
        }

        public override WriteState WriteState => Inner.WriteState;
        public override void Flush() => Inner.Flush();
        public override string LookupPrefix(string ns) => Inner.LookupPrefix(ns);
        public override void WriteBase64(byte[] buffer, int index, int count) => Inner.WriteBase64(buffer, index, count);
        public override void WriteCData(string text) => Inner.WriteCData(text);
        public override void WriteCharEntity(char ch) => Inner.WriteCharEntity(ch);
        public override void WriteChars(char[] buffer, int index, int count) => Inner.WriteChars(buffer, index, count);
        public override void WriteComment(string text) => Inner.WriteComment(text);
        public override void WriteDocType(string name, string pubid, string sysid, string subset) => Inner.WriteDocType(name, pubid, sysid, subset);
        public override void WriteEndAttribute() => Inner.WriteEndAttribute();
        public override void WriteEndDocument() => Inner.WriteEndDocument();
        public override void WriteEndElement() => Inner.WriteEndElement();
        public override void WriteEntityRef(string name) => Inner.WriteEntityRef(name);
        public override void WriteFullEndElement() => Inner.WriteFullEndElement();
        public override void WriteProcessingInstruction(string name, string text) => Inner.WriteProcessingInstruction(name, text);
        public override void WriteRaw(char[] buffer, int index, int count) => Inner.WriteRaw(buffer, index, count);
        public override void WriteRaw(string data) => Inner.WriteRaw(data);
        public override void WriteStartAttribute(string prefix, string localName, string ns) => Inner.WriteStartAttribute(prefix, localName, ns);
        public override void WriteStartDocument() => Inner.WriteStartDocument();
        public override void WriteStartDocument(bool standalone) => Inner.WriteStartDocument(standalone);
        public override void WriteStartElement(string prefix, string localName, string ns) => Inner.WriteStartElement(prefix, localName, ns);
        public override void WriteString(string text) => Inner.WriteString(text);
        public override void WriteSurrogateCharEntity(char lowChar, char highChar) => Inner.WriteSurrogateCharEntity(lowChar, highChar);
        public override void WriteWhitespace(string ws) => Inner.WriteWhitespace(ws);

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
