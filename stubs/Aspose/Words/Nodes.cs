// Stand-in for Aspose.Words (see Aspose.Words.csproj): the document tree - nodes, composite
// nodes, live node collections and ranges.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DocumentFormat.OpenXml;
using Aspose.Words.Saving;

namespace Aspose.Words
{
    public enum NodeType
    {
        Any,
        Document,
        Section,
        Body,
        HeaderFooter,
        Table,
        Row,
        Cell,
        Paragraph,
        BookmarkStart,
        BookmarkEnd,
        Run,
        FieldStart,
        FieldSeparator,
        FieldEnd,
        Footnote,
        Comment,
        CommentRangeStart,
        CommentRangeEnd,
        Shape,
        OfficeMath,
        SpecialChar,
        StructuredDocumentTag,
    }

    public abstract class Node
    {
        protected Node(Document doc)
        {
            Document = doc;
        }

        public abstract NodeType NodeType { get; }

        public Document Document { get; internal set; }

        public CompositeNode ParentNode { get; internal set; }

        public Node NextSibling => Sibling(1);

        public Node PreviousSibling => Sibling(-1);

        public Range Range => new Range(this);

        /// <summary>
        /// The element this node was read from, written back as it was (bookmarks, comments,
        /// pictures, equations, section properties).
        /// </summary>
        internal OpenXmlElement Xml { get; set; }

        public virtual string GetText() => string.Empty;

        /// <summary>
        /// The nodes of a type among this node's children (or descendants); none for a leaf node.
        /// </summary>
        public NodeCollection GetChildNodes(NodeType type, bool isDeep) => new NodeCollection(this as CompositeNode, type, isDeep);

        /// <summary>
        /// The library returns the node's content written in the format the options name; this stub
        /// always throws instead.
        /// </summary>
        public virtual string ToString(SaveOptions options)
        {
            throw new NotSupportedException("The Aspose.Words stand-in does not write single nodes.");
        }

        Node Sibling(int step)
        {
            if (ParentNode == null)
            {
                return null;
            }

            int i = ParentNode.Children.IndexOf(this) + step;
            return i >= 0 && i < ParentNode.Children.Count ? ParentNode.Children[i] : null;
        }
    }

    public abstract class CompositeNode : Node, IEnumerable<Node>
    {
        internal readonly List<Node> Children = new List<Node>();

        protected CompositeNode(Document doc)
            : base(doc)
        {
        }

        public NodeCollection ChildNodes => new NodeCollection(this, NodeType.Any, false);

        public Node FirstChild => Children.FirstOrDefault();

        public override string GetText() => string.Concat(Children.Select(c => c.GetText()));

        /// <summary>
        /// The index-th node of the type among this node's children (or descendants); null past the end.
        /// </summary>
        public Node GetChild(NodeType type, int index, bool isDeep)
        {
            List<Node> nodes = new NodeCollection(this, type, isDeep).Items();
            if (index < 0)
            {
                index += nodes.Count;
            }

            return index >= 0 && index < nodes.Count ? nodes[index] : null;
        }

        public int IndexOf(Node child) => Children.IndexOf(child);

        public Node AppendChild(Node newChild) => Insert(newChild, Children.Count);

        public Node InsertBefore(Node newChild, Node refChild) => Insert(newChild, refChild == null ? Children.Count : Children.IndexOf(refChild));

        public Node InsertAfter(Node newChild, Node refChild) => Insert(newChild, refChild == null ? 0 : Children.IndexOf(refChild) + 1);

        public Node RemoveChild(Node oldChild)
        {
            if (Children.Remove(oldChild))
            {
                oldChild.ParentNode = null;
            }

            return oldChild;
        }

        /// <summary>
        /// The library throws an ArgumentException when newChild was created from another document,
        /// is an ancestor of this node, or is a type this parent cannot hold. This stub checks none
        /// of these and takes in a node from another document by overwriting its Document.
        /// </summary>
        Node Insert(Node newChild, int index)
        {
            if (index < 0)
            {
                throw new ArgumentException("The reference node is not a child of this node.");
            }

            if (newChild.ParentNode != null)
            {
                CompositeNode oldParent = newChild.ParentNode;
                int oldIndex = oldParent.Children.IndexOf(newChild);
                oldParent.RemoveChild(newChild);
                if (oldParent == this && oldIndex < index)
                {
                    index--;
                }
            }

            Children.Insert(System.Math.Min(index, Children.Count), newChild);
            newChild.ParentNode = this;
            newChild.Document = Document;
            return newChild;
        }

        internal void Collect(NodeType type, bool isDeep, List<Node> into)
        {
            foreach (Node child in Children)
            {
                if (type == NodeType.Any || child.NodeType == type)
                {
                    into.Add(child);
                }

                if (isDeep && child is CompositeNode composite)
                {
                    composite.Collect(type, true, into);
                }
            }
        }

        public IEnumerator<Node> GetEnumerator() => Children.ToList().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// The nodes of a type under a node, read afresh on each use (live, like the library's).
    /// </summary>
    public class NodeCollection : IEnumerable
    {
        readonly CompositeNode mOwner;
        readonly NodeType mType;
        readonly bool mDeep;

        internal NodeCollection(CompositeNode owner, NodeType type, bool isDeep)
        {
            mOwner = owner;
            mType = type;
            mDeep = isDeep;
        }

        internal List<Node> Items()
        {
            var list = new List<Node>();
            mOwner?.Collect(mType, mDeep, list);
            return list;
        }

        public int Count => Items().Count;

        public Node this[int index] => Items()[index];

        public bool Contains(Node node) => Items().Contains(node);

        public int IndexOf(Node node) => Items().IndexOf(node);

        public Node[] ToArray() => Items().ToArray();

        public IEnumerator GetEnumerator() => Items().GetEnumerator();
    }

    /// <summary>
    /// A list of nodes found by <see cref="Document.SelectNodes"/>.
    /// </summary>
    public class NodeList : IEnumerable
    {
        readonly List<Node> mNodes;

        internal NodeList(List<Node> nodes)
        {
            mNodes = nodes;
        }

        public int Count => mNodes.Count;

        public Node this[int index] => mNodes[index];

        public IEnumerator GetEnumerator() => mNodes.GetEnumerator();
    }

    /// <summary>
    /// The text of a node. Replacing works on each run's own text (a match split over two runs is
    /// not found).
    /// </summary>
    public class Range
    {
        readonly Node mNode;

        internal Range(Node node)
        {
            mNode = node;
        }

        public string Text => mNode.GetText();

        /// <summary>
        /// The library honours isMatchWholeWord; this stub ignores it, so the pattern "cat" also
        /// matches inside "concatenate".
        /// </summary>
        public int Replace(string pattern, string replacement, bool isMatchCase, bool isMatchWholeWord)
        {
            if (string.IsNullOrEmpty(pattern))
            {
                return 0;
            }

            var runs = new List<Run>();
            if (mNode is Run single)
            {
                runs.Add(single);
            }
            else if (mNode is CompositeNode composite)
            {
                runs.AddRange(composite.GetChildNodes(NodeType.Run, true).Items().Cast<Run>());
            }

            int count = 0;
            var comparison = isMatchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            foreach (Run run in runs)
            {
                string text = run.Text;
                int at = text.IndexOf(pattern, comparison);
                while (at >= 0)
                {
                    text = text.Substring(0, at) + replacement + text.Substring(at + pattern.Length);
                    count++;
                    at = text.IndexOf(pattern, at + replacement.Length, comparison);
                }

                run.Text = text;
            }

            return count;
        }

        /// <summary>
        /// Fields keep their results: the stand-in makes no page layout to compute them from.
        /// </summary>
        public void UpdateFields()
        {
        }
    }

    /// <summary>
    /// A node kept as the element it was read from.
    /// </summary>
    internal class RawNode : Node
    {
        readonly NodeType mType;

        internal RawNode(Document doc, NodeType type, OpenXmlElement xml)
            : base(doc)
        {
            mType = type;
            Xml = xml;
        }

        public override NodeType NodeType => mType;
    }

    public class BookmarkStart : Node
    {
        internal BookmarkStart(Document doc, OpenXmlElement xml) : base(doc) { Xml = xml; }

        public override NodeType NodeType => NodeType.BookmarkStart;
    }

    public class BookmarkEnd : Node
    {
        internal BookmarkEnd(Document doc, OpenXmlElement xml) : base(doc) { Xml = xml; }

        public override NodeType NodeType => NodeType.BookmarkEnd;
    }

    public class CommentRangeStart : Node
    {
        internal CommentRangeStart(Document doc, OpenXmlElement xml) : base(doc) { Xml = xml; }

        public override NodeType NodeType => NodeType.CommentRangeStart;
    }

    public class CommentRangeEnd : Node
    {
        internal CommentRangeEnd(Document doc, OpenXmlElement xml) : base(doc) { Xml = xml; }

        public override NodeType NodeType => NodeType.CommentRangeEnd;
    }

    public class Footnote : Node
    {
        internal Footnote(Document doc, OpenXmlElement xml) : base(doc) { Xml = xml; }

        public override NodeType NodeType => NodeType.Footnote;
    }

    public class Body : CompositeNode
    {
        internal Body(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Body;
    }

    public class HeaderFooter : CompositeNode
    {
        internal HeaderFooter(Document doc, string partId) : base(doc) { PartId = partId; }

        public override NodeType NodeType => NodeType.HeaderFooter;

        internal string PartId { get; }
    }

    public class Paragraph : CompositeNode
    {
        public Paragraph(Document doc) : base(doc) { }

        public override NodeType NodeType => NodeType.Paragraph;

        public ParagraphFormat ParagraphFormat { get; } = new ParagraphFormat();

        /// <summary>
        /// The paragraph properties read (written back with <see cref="ParagraphFormat"/> applied).
        /// </summary>
        internal OpenXmlElement Properties { get; set; }

        public override string GetText() => base.GetText() + "\r";
    }

    /// <summary>
    /// A node inside a paragraph with character formatting.
    /// </summary>
    public abstract class Inline : Node
    {
        protected Inline(Document doc) : base(doc)
        {
            Font = new Font(doc);
        }

        public Font Font { get; internal set; }

        public Paragraph ParentParagraph
        {
            get
            {
                CompositeNode parent = ParentNode;
                while (parent != null && !(parent is Paragraph))
                {
                    parent = parent.ParentNode;
                }

                return (Paragraph)parent;
            }
        }
    }

    public class Run : Inline
    {
        public Run(Document doc) : this(doc, string.Empty) { }

        public Run(Document doc, string text) : base(doc)
        {
            Text = text;
        }

        public override NodeType NodeType => NodeType.Run;

        /// <summary>
        /// The run's text: a tab is '\t', a line break '\v', a page break '\f'.
        /// </summary>
        public string Text { get; set; }

        public override string GetText() => Text ?? string.Empty;
    }
}

namespace Aspose.Words.Math
{
    /// <summary>
    /// An equation, kept as its Office Math markup.
    /// </summary>
    public class OfficeMath : Node
    {
        internal OfficeMath(Document doc, OpenXmlElement xml) : base(doc) { Xml = xml; }

        public override NodeType NodeType => NodeType.OfficeMath;

        public override string GetText() => string.Concat(Xml.Descendants().Where(e => e.LocalName == "t").Select(e => e.InnerText));
    }
}
