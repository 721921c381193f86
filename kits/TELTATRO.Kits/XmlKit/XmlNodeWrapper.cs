using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// Finding, reading, renaming and moving nodes, callable as XmlNodeWrapper.X(node, ...) or as
    /// node.X(...).
    /// </summary>
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// The first element below the node (depth first) with that name, or null.
        /// </summary>
        public static XmlNode LookupDecendant(this XmlNode node, string name)
        {
            if (node == null)
                return null;
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType == XmlNodeType.Element && child.Name == name)
                    return child;
                var found = LookupDecendant(child, name);
                if (found != null)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// The first child element with that name, or null.
        /// </summary>
        public static XmlNode LookupChild(this XmlNode node, string name)
        {
            return node?.ChildNodes.Cast<XmlNode>().FirstOrDefault(child => child.NodeType == XmlNodeType.Element && child.Name == name);
        }

        /// <summary>
        /// Every node below this one (elements, text, comments), in document order.
        /// </summary>
        public static IEnumerable<XmlNode> CollectAll(this XmlNode node)
        {
            var all = new List<XmlNode>();
            Collect(node, all);
            return all;
        }

        private static void Collect(XmlNode node, List<XmlNode> all)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                all.Add(child);
                Collect(child, all);
            }
        }

        public static IEnumerable<XmlNode> GetChildNodes(this XmlNode node)
        {
            return node.ChildNodes.Cast<XmlNode>().ToList();
        }

        public static int GetSubElementCount(this XmlNode node)
        {
            return node.ChildNodes.Cast<XmlNode>().Count(child => child.NodeType == XmlNodeType.Element);
        }

        /// <summary>
        /// A new child element of that name at the end of the node.
        /// </summary>
        public static XmlNode AddChild(this XmlNode node, string name)
        {
            var document = node as XmlDocument ?? node.OwnerDocument;
            return node.AppendChild(document.CreateElement(name));
        }

        /// <summary>
        /// Appends a deep copy of the node, which may belong to another document.
        /// </summary>
        public static XmlNode AppendChildWithClone(this XmlNode parent, XmlNode node)
        {
            var document = parent as XmlDocument ?? parent.OwnerDocument;
            return parent.AppendChild(node.OwnerDocument == document ? node.CloneNode(true) : document.ImportNode(node, true));
        }

        /// <summary>
        /// Puts the nodes of the markup in the node's place (so "&lt;b&gt;x &lt;i&gt;y&lt;/i&gt;&lt;/b&gt;"
        /// with its inner markup leaves "x &lt;i&gt;y&lt;/i&gt;"); gives the first of them, or the
        /// parent when the markup is empty.
        /// </summary>
        public static XmlNode ReplaceChildWithClone(this XmlNode node, string markup)
        {
            var parent = node.ParentNode;
            var holder = node.OwnerDocument.CreateDocumentFragment();
            holder.InnerXml = markup ?? string.Empty;
            XmlNode first = holder.FirstChild;
            parent.InsertBefore(holder, node);
            parent.RemoveChild(node);
            return first ?? parent;
        }

        /// <summary>
        /// Puts an element of another name in the node's place, with copies of its attributes and
        /// children; the node itself is left as it was, out of the document. A prefixed name gets
        /// the namespace the document declares for the prefix.
        /// </summary>
        public static XmlNode ReplaceName(this XmlNode node, string name)
        {
            var document = node.OwnerDocument;
            int colon = name.IndexOf(':');
            var element = colon > 0
                ? document.CreateElement(name.Substring(0, colon), name.Substring(colon + 1), AcquireNamespace(document, name.Substring(0, colon)))
                : document.CreateElement(name);
            foreach (XmlAttribute attribute in node.Attributes)
                element.Attributes.Append((XmlAttribute)attribute.CloneNode(true));
            foreach (XmlNode child in node.ChildNodes)
                element.AppendChild(child.CloneNode(true));
            node.ParentNode?.ReplaceChild(element, node);
            return element;
        }

        /// <summary>
        /// The namespace the document's root declares for the prefix; TorbeTra is declared on the
        /// root when it is not yet.
        /// </summary>
        internal static string AcquireNamespace(XmlDocument document, string prefix)
        {
            var root = document.DocumentElement;
            string ns = root.GetNamespaceOfPrefix(prefix);
            if (string.IsNullOrEmpty(ns) && prefix == "TorbeTra")
            {
                ns = XmlDocumentWrapper.TorbeTraURI;
                root.SetAttribute("xmlns:" + prefix, ns);
            }
            return ns;
        }

        public static void AddClass(this XmlNode node, string className)
        {
            var classes = GetAttributeString(node, "class", string.Empty).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            if (!classes.Contains(className))
                classes.Add(className);
            SetAttributeString(node, "class", string.Join(" ", classes));
        }

        /// <summary>
        /// The attribute's value; the default when the node has no such attribute.
        /// </summary>
        public static string GetAttributeString(this XmlNode node, string name, string defaultValue = null, bool ignoreCase = false, string namespaceUri = null, bool trim = false)
        {
            if (node?.Attributes == null)
                return defaultValue;
            var attribute = node.Attributes.Cast<XmlAttribute>().FirstOrDefault(a =>
                string.Equals(a.Name, name, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal) &&
                (namespaceUri == null || a.NamespaceURI == namespaceUri));
            if (attribute == null)
                return defaultValue;
            return trim ? attribute.Value.Trim() : attribute.Value;
        }

        /// <summary>
        /// The attribute's value split at the separator ("a,b" gives "a", "b"), trimmed.
        /// </summary>
        public static StringList GetAttributeStringList(this XmlNode node, string name, char separator)
        {
            var list = new StringList();
            foreach (string item in GetAttributeString(node, name, string.Empty).Split(separator))
            {
                if (item.Trim().Length > 0)
                    list.Add(item.Trim());
            }
            return list;
        }

        /// <summary>
        /// The attribute as an address resolved against the base (a relative value is taken from
        /// the base folder); the default when the node has no such attribute.
        /// </summary>
        public static IUrl GetAttributeUrl(this XmlNode node, string name, IUrl baseUrl, IUrl defaultValue)
        {
            string value = GetAttributeString(node, name);
            if (value == null)
                return defaultValue;
            var url = new Url(value);
            return url.IsRelative && baseUrl != null ? url.ToAbsolute(baseUrl) : url;
        }

        /// <summary>
        /// Sets the attribute (a prefixed name in the namespace the document declares for it).
        /// </summary>
        public static void SetAttributeString(this XmlNode node, string name, string value, bool createIfMissing = true)
        {
            var element = (XmlElement)node;
            int colon = name.IndexOf(':');
            if (colon > 0 && !name.StartsWith("xml"))
                element.SetAttribute(name.Substring(colon + 1), AcquireNamespace(element.OwnerDocument, name.Substring(0, colon)), value);
            else
                element.SetAttribute(name, value);
        }

        public static void SetAttribute(this XmlNode node, string name, object value)
        {
            SetAttributeString(node, name, Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Takes the node out of the document.
        /// </summary>
        public static void RemoveNode(this XmlNode node)
        {
            node.ParentNode?.RemoveChild(node);
        }

        /// <summary>
        /// Takes the node out of the document and puts its children in its place.
        /// </summary>
        public static void UnbindNode(this XmlNode node)
        {
            var parent = node.ParentNode;
            if (parent == null)
                return;
            while (node.FirstChild != null)
                parent.InsertBefore(node.FirstChild, node);
            parent.RemoveChild(node);
        }
    }

    /// <summary>
    /// An element made in a document of its own, such as the element a style is computed for.
    /// </summary>
    public partial class XmlNodeCreator
    {
        public XmlNodeCreator(string name)
        {
            var document = new XmlDocument();
            Node = document.CreateElement(name);
            document.AppendChild(Node);
        }

        public XmlElement Node { get; }
    }
}
