/*
 * Parses markup into a node's children, removes an attribute when the node is an element, and
 * collects descendant elements by name and attribute. SetChildren reads the whole fragment before
 * it touches the node, so markup that fails to parse leaves the node's old children in place.
 */
using System.Linq;
using System.Xml;

namespace TELTATRO.XmlKit
{
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// Replaces the node's children with the markup (a fragment); with inheritNamespaces the
        /// fragment's prefixes read as the document declares them.
        /// </summary>
        public static void SetChildren(this XmlNode node, string markup, bool inheritNamespaces)
        {
            var document = node as XmlDocument ?? node.OwnerDocument;
            var manager = new XmlNamespaceManager(document.NameTable);
            // Only the TorbeTra prefix is bound here; without this, a TorbeTra prefix that the
            // markup does not declare itself makes the parse fail.
            if (inheritNamespaces)
                manager.AddNamespace("TorbeTra", XmlDocumentWrapper.TorbeTraURI);
            var context = new XmlParserContext(document.NameTable, manager, null, XmlSpace.None);
            var fragment = document.CreateDocumentFragment();
            using (var reader = XmlReader.Create(new System.IO.StringReader(markup ?? string.Empty), new XmlReaderSettings { ConformanceLevel = ConformanceLevel.Fragment }, context))
            {
                reader.MoveToContent();
                while (!reader.EOF)
                {
                    var child = document.ReadNode(reader);
                    // A null node ends the reading.
                    if (child == null)
                        break;
                    fragment.AppendChild(child);
                }
            }
            while (node.FirstChild != null)
                node.RemoveChild(node.FirstChild);
            // Appending a fragment moves all of its nodes into the node, in their order.
            node.AppendChild(fragment);
        }

        public static void RemoveAttribute(this XmlNode node, string name)
        {
            (node as XmlElement)?.RemoveAttribute(name);
        }

        /// <summary>
        /// The elements below the node with that (qualified) name that carry the attribute.
        /// </summary>
        public static XmlNodeArray LookupDescendantsWithAttribute(this XmlNode node, string name, string attribute)
        {
            // Unlike LookupDecendants, the name is matched only against the qualified name,
            // exactly and with case.
            return new XmlNodeArray(node.SelectNodes(".//*").Cast<XmlElement>().Where(e => e.Name == name && e.HasAttribute(attribute)));
        }
    }
}
