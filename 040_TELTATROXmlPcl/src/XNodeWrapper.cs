using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TELTATRO.XmlPcl
{
    public class XNodeWrapper
    {
        #region Node ops

        /// <summary>
        /// Pass in node, tag to find, assumed to be XPath highly this is fired with the root element.
        /// </summary>
        /// <param name="doc"></param>
        /// <param name="nodeTag"></param>
        /// <returns></returns>
        public static XNode GetNode(XDocument doc, string nodeTag)
        {
            return doc.XPathSelectElement(nodeTag);
        }

        /// <summary>
        /// For nested nodes, pass the node and child tag. Assumed to be XPath.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeTag"></param>
        /// <returns></returns>
        public static XElement GetNode(XNode node, string nodeTag)
        {
            return node.XPathSelectElement(nodeTag);
        }

        /// <summary>
        /// Returns an enumeration of sub-nodes for the node, for specified node XPath.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="nodeTag"></param>
        /// <returns></returns>
        public static IEnumerable<XElement> GetNodes(XNode node, string nodeTag)
        {
            return node.XPathSelectElements(nodeTag);
        }

        #endregion

        #region Attribute ops

        /// <summary>
        /// Returns the value of 'attr' attribute, for the specified 'node'.
        /// </summary>
        /// <returns>The attribute.</returns>
        /// <param name="node">Node.</param>
        /// <param name="attr">Attr.</param>
        /// <param name="defValue">Value returned when the attribute is missing.</param>
        public static object GetAttribute(XElement node, string attr, object defValue = null)
        {
            return (node.Attribute(attr)?.Value) ?? defValue;
        }

        public static string GetAttributeString(XElement node, string attr, string defValue = null)
        {
            // A missing attribute with no default gives an empty string, not null.
            return Convert.ToString(GetAttribute(node, attr, defValue));
        }

        public static DateTime GetAttributeDateTime(XElement node, string attr, DateTime defValue)
        {
            // A present value is parsed with the current culture, so date formats depend on the
            // machine.
            return Convert.ToDateTime(GetAttribute(node, attr, defValue));
        }


        /// <summary>
        /// Sets the attribute.
        /// </summary>
        /// <param name="node">Node to set attribute on.</param>
        /// <param name="attr">Attribute Tag (Name)</param>
        /// <param name="setValue">Value to place in attribute</param>
        public static void SetAttribute(XElement node, string attr, object setValue)
        {
            // This selects a child element by XPath and sets its text, not an attribute. It throws
            // if nothing matches.
            node.XPathSelectElement(attr).SetValue(setValue);
        }

        public static bool GetAttributeBool(XElement node, string attr, bool defValue)
        {
            // The default goes through Convert too, so a missing attribute yields it unchanged,
            // while a present value must read "True" or "False" in any case.
            return Convert.ToBoolean(GetAttribute(node, attr, defValue));
        }

        public static int GetAttributeInt(XElement node, string attr, int defValue)
        {
            // The default is not passed here, so a present but empty attribute still yields the
            // default instead of failing to convert.
            string value = (string) GetAttribute(node, attr);
            if (string.IsNullOrEmpty(value))
                return defValue;
            return Convert.ToInt32(value);
        }
        #endregion

        public static XElement AddChild(XNode node, string childNodeTag)
        {
            // Only element nodes can take children. Any other node gives null here and the next
            // Add throws.
            var el = node as XElement;
            var child = new XElement(childNodeTag);
            el.Add(child);
            return child;
        }

        /// <summary>
        /// Look for existing child node, creates child node if needed.
        /// </summary>
        /// <returns>The child.</returns>
        /// <param name="node">Parent node.</param>
        /// <param name="childNodeTag">Child node tag.</param>
        public static XElement AcquireChild(XNode node, string childNodeTag)
        {
            // The tag is an XPath query, so only a plain name gives a child that a later lookup
            // will find again.
            var child = GetNode(node, childNodeTag);
            if (child == null)
                child = AddChild(node, childNodeTag);
            return child;
        }

        public static XElement LookupChild(XNode node, string childNodeTag)
        {
            return node.XPathSelectElement(childNodeTag);
        }

        public static XElement LookupDescendantWithAttribute(XNode node, string nodeTag, string attr, string value)
        {
            // The double-slash searches from the document root, not just below the given node. Tag
            // and attribute names are inserted as they stand.
            var query = "//" + nodeTag +"[@" + attr + "="+ ToXPathLiteral(value) + "]";
            return node.XPathSelectElement(query);
        }

        private static string ToXPathLiteral(string value)
        {
            // A null value matches attributes that are present but empty.
            if (value == null)
                return "''";
            // XPath 1.0 has no escape inside a literal, so quote with whichever quote mark the
            // value lacks.
            if (!value.Contains("'"))
                return "'" + value + "'";
            if (!value.Contains("\""))
                return "\"" + value + "\"";
            // Each apostrophe closes the current quoted part, adds a double-quoted apostrophe,
            // then reopens it. For example, a'b"c becomes concat('a',"'",'b"c').
            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        /// <summary>
        /// Returns the inner XML of the node, read through an XmlReader.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        public static string GetInnerXml(XElement node)
        {
            if (node == null)
                return null;

            using (var xr = node.CreateReader())
            {
                // Positions the reader on the element itself, so that only its children are
                // returned without its own tags.
                xr.MoveToContent();
                return xr.ReadInnerXml();
            }
        }

    }
}
