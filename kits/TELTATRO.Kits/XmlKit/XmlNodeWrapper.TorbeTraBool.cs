using System.Xml;

namespace TELTATRO.XmlKit
{
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// Whether the product's attribute of that (unprefixed) name says "true".
        /// </summary>
        public static bool GetTorbeTraAttributeBool(this XmlNode node, string name)
        {
            return bool.TryParse(node?.Attributes?[name, XmlDocumentWrapper.TorbeTraURI]?.Value, out bool value) && value;
        }
    }
}
