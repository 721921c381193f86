using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace TELTATRO.XmlKit
{
    /// <summary>
    /// A fixed list of nodes that reads as an XmlNodeList (what the node lookups hand back); it
    /// does not follow later changes of the document.
    /// </summary>
    public class XmlNodeArray : XmlNodeList, IEnumerable<XmlNode>
    {
        private readonly List<XmlNode> _nodes;

        public XmlNodeArray(IEnumerable<XmlNode> nodes)
        {
            _nodes = new List<XmlNode>(nodes);
        }

        public override int Count => _nodes.Count;

        public override XmlNode Item(int index)
        {
            return index >= 0 && index < _nodes.Count ? _nodes[index] : null;
        }

        public override IEnumerator GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }

        IEnumerator<XmlNode> IEnumerable<XmlNode>.GetEnumerator()
        {
            return _nodes.GetEnumerator();
        }
    }
}
