using System.Xml;

namespace TELTATRO.XmlKit
{
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// The attribute read as a boolean ("true"/"false", any case); the default when the node
        /// has no such attribute or it is not a boolean (false unless given).
        /// </summary>
        public static bool GetAttributeBool(this XmlNode node, string name, bool defaultValue = false)
        {
            return bool.TryParse(GetAttributeString(node, name), out bool value) ? value : defaultValue;
        }
    }
}
