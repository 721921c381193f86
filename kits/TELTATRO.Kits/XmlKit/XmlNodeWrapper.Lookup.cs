using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace TELTATRO.XmlKit
{
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// The elements below the node (at any depth) with that local or qualified name
        /// ("TorbeTra:keyword"), in document order.
        /// </summary>
        public static XmlNodeArray LookupDecendants(this XmlNode node, string name)
        {
            return new XmlNodeArray(node.SelectNodes(".//*").Cast<XmlNode>().Where(child => child.LocalName == name || child.Name == name));
        }

        /// <summary>
        /// The child elements with that local name.
        /// </summary>
        public static XmlNodeArray LookupChildren(this XmlNode node, string name)
        {
            return new XmlNodeArray(node.ChildNodes.Cast<XmlNode>().Where(child => child.NodeType == XmlNodeType.Element && child.LocalName == name));
        }

        /// <summary>
        /// The node's attribute of that name ("ss:Name", or its local name), in the namespace
        /// when one is given; null when it has none.
        /// </summary>
        public static XmlAttribute GetAttribute(this XmlNode node, string name, bool ignoreCase, string namespaceUri)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            string local = name.Substring(name.IndexOf(':') + 1);
            return node.Attributes?.Cast<XmlAttribute>().FirstOrDefault(attribute =>
                (namespaceUri == null || attribute.NamespaceURI == namespaceUri) &&
                (string.Equals(attribute.Name, name, comparison) || (name.IndexOf(':') < 0 && string.Equals(attribute.LocalName, local, comparison))));
        }

        public static XmlNode AppendChild(XmlNode parent, XmlNode child)
        {
            return parent.AppendChild(child);
        }
    }
}
