using System.Xml;

namespace TELTATRO.XmlKit
{
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// The attribute as a bool; false when it is missing or not a bool.
        /// </summary>
        public static bool GetAttributeBool(this XmlNode node, string name)
        {
            return GetAttributeBool(node, name, false);
        }
    }
}
