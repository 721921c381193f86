using System.Xml;

namespace TELTATRO.XmlKit
{
    public static partial class XmlNodeWrapper
    {
        /// <summary>
        /// The node's position among its parent's child elements (0 first), or -1 without one.
        /// </summary>
        public static int GetChildIndex(XmlNode node)
        {
            if (node?.ParentNode == null)
                return -1;
            int index = 0;
            foreach (XmlNode sibling in node.ParentNode.ChildNodes)
            {
                if (sibling == node)
                    return index;
                if (sibling.NodeType == XmlNodeType.Element)
                    index++;
            }
            return -1;
        }
    }
}
