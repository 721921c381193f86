using System.Xml;
using TELTATRO.CoreKit;

namespace TELTATRO.XmlKit.Extensions
{
    /// <summary>
    /// Reading and writing a node's attributes by name; a "TorbeTra:" prefix names the product's
    /// namespace (XmlDocumentWrapper.TorbeTraURI).
    /// </summary>
    public static class XmlAttributeExtensions
    {
        /// <summary>
        /// The attribute's value, or null when the node has no such attribute.
        /// </summary>
        public static string GetAttributeString(this XmlNode node, string name)
        {
            return Find(node, name)?.Value;
        }

        /// <summary>
        /// Sets the attribute (null removes it), or removes it.
        /// </summary>
        public static void SetAttributeString(this XmlNode node, string name, string value)
        {
            if (!(node is XmlElement element))
                return;
            string prefix = name.Contains(":") ? name.Substring(0, name.IndexOf(':')) : null;
            string localName = prefix == null ? name : name.Substring(prefix.Length + 1);
            string ns = prefix == "TorbeTra" ? XmlDocumentWrapper.TorbeTraURI : prefix == null ? string.Empty : element.GetNamespaceOfPrefix(prefix);
            if (value == null)
                element.RemoveAttribute(localName, ns);
            else if (prefix == null)
                element.SetAttribute(localName, value);
            else
                element.SetAttributeNode(localName, ns).Value = value;
        }

        /// <summary>
        /// A view model's property kept in an attribute: sets it as an undoable change (joining
        /// the open operation of the model's operation manager) and announces the property.
        /// </summary>
        public static void SetXmlAttributeProperty(this ViewModelBase model, XmlNode node, string oldValue, string newValue, string propertyName, string attributeName)
        {
            if (oldValue == newValue)
                return;
            var change = new AttributeChange(node, attributeName, oldValue, newValue, () => model.ExecutePropertyChanged(propertyName));
            var operation = model.OperationManager?.CurrentOperation;
            if (operation != null)
                operation.AddChange(change);
            change.Do();
        }

        private static XmlAttribute Find(XmlNode node, string name)
        {
            if (node?.Attributes == null)
                return null;
            int colon = name.IndexOf(':');
            if (colon > 0 && name.Substring(0, colon) == "TorbeTra")
                return node.Attributes[name.Substring(colon + 1), XmlDocumentWrapper.TorbeTraURI] ?? node.Attributes[name];
            return node.Attributes[name];
        }
    }

    /// <summary>
    /// Sets an attribute; undo puts back the earlier value.
    /// </summary>
    public class AttributeChange : Change
    {
        private readonly XmlNode _node;
        private readonly string _name, _before, _after;
        private readonly System.Action _announce;

        public AttributeChange(XmlNode node, string name, string before, string after, System.Action announce = null)
        {
            _node = node;
            _name = name;
            _before = before;
            _after = after;
            _announce = announce;
        }

        public override void Do()
        {
            _node.SetAttributeString(_name, _after);
            _announce?.Invoke();
        }

        public override void Undo()
        {
            _node.SetAttributeString(_name, _before);
            _announce?.Invoke();
        }
    }
}
