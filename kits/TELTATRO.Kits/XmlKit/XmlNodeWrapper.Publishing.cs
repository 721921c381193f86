using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// Reading attributes, clearing and searching nodes as the publishing destinations do it.
    /// </summary>
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// The value of the node's attribute in the TorbeTra namespace (written "TorbeTra:name"),
        /// or null.
        /// </summary>
        public static string GetTorbeTraAttributeString(XmlNode node, string name)
        {
            var attributes = node?.Attributes;
            if (attributes == null)
                return null;
            var attribute = attributes[name, XmlDocumentWrapper.TorbeTraURI] ?? attributes["TorbeTra:" + name];
            return attribute?.Value;
        }

        /// <summary>
        /// The node's attribute of that name (compared without case when asked), or null.
        /// </summary>
        public static XmlAttribute GetAttribute(this XmlNode node, string name, bool ignoreCase)
        {
            var attributes = node?.Attributes;
            if (attributes == null)
                return null;
            if (!ignoreCase)
                return attributes[name];
            return attributes.Cast<XmlAttribute>().FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Removes the node's child nodes and keeps its attributes.
        /// </summary>
        public static void RemoveChildren(this XmlNode node)
        {
            while (node.FirstChild != null)
                node.RemoveChild(node.FirstChild);
        }

        /// <summary>
        /// The elements below the node, in document order, whose (qualified) name is one of the
        /// given ones, e.g. "TorbeTra:keyword".
        /// </summary>
        public static XmlNodeArray LookupDecendants(this XmlNode node, params string[] names)
        {
            return new XmlNodeArray(node.SelectNodes(".//*").Cast<XmlElement>().Where(e => names.Contains(e.Name)));
        }
    }
}
