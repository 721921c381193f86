using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CssKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlTextKit
{
    /// <summary>
    /// The box of an element in a box view: how it is displayed, its child boxes and its style.
    /// </summary>
    public interface IBox
    {
        XmlNode SourceNode { get; }
        string SourceName { get; }
        IBox ParentBox { get; }
        IList<IBox> ChildBoxes { get; }
        CssDisplayType UsedDisplayType { get; }
        CachedStyle CachedStyle { get; }
        BoxStyle GetStyle();
    }

    public class Box : IBox
    {
        private static readonly HashSet<string> Blocks = new HashSet<string> { "p", "div", "h1", "h2", "h3", "h4", "h5", "h6", "body", "html", "ul", "ol", "pre", "blockquote" };
        private readonly BoxView _view;
        private readonly XmlElement _element;

        public Box(BoxView view, XmlElement element)
        {
            _view = view;
            _element = element;
        }

        public XmlNode SourceNode => _element;

        public string SourceName => _element.Name;

        public IBox ParentBox => _view.GetBox(_element.ParentNode);

        public IList<IBox> ChildBoxes => _element.ChildNodes.OfType<XmlElement>().Select(e => _view.GetBox(e)).ToList();

        /// <summary>
        /// The display the view's stylesheet gives the element, else its default: a quiz
        /// question's text is a table cell, its answers "math", the HTML blocks block.
        /// </summary>
        public CssDisplayType UsedDisplayType
        {
            get
            {
                var display = CssDisplayType.inline;
                if (_element.NamespaceURI == XmlDocumentWrapper.TorbeTraURI && _element.LocalName == BoxView.QuestionName)
                    display = CssDisplayType.table_cell;
                else if (_element.NamespaceURI == XmlDocumentWrapper.TorbeTraURI && _element.LocalName == BoxView.AnswerName)
                    display = CssDisplayType.math;
                else if (Blocks.Contains(_element.LocalName) || _element.LocalName == BoxView.MultipleChoiceName)
                    display = CssDisplayType.block;
                return CssDisplayTypes.Parse(_view.Stylesheet?.GetStyle(_element)["display"], display);
            }
        }

        public CachedStyle CachedStyle => new CachedStyle(GetStyle());

        public BoxStyle GetStyle()
        {
            return new BoxStyle(_element);
        }
    }

    /// <summary>
    /// The style a box was last laid out with.
    /// </summary>
    public class CachedStyle
    {
        public CachedStyle(BoxStyle style)
        {
            Style = style;
        }

        public BoxStyle Style { get; }
    }

    /// <summary>
    /// The style of an element; its local style is the element's style attribute.
    /// </summary>
    public partial class BoxStyle
    {
        private readonly XmlElement _element;

        public BoxStyle(XmlElement element)
        {
            _element = element;
        }

        public CssRulesetItem GetLocalStyle()
        {
            return CssLocalStyleItem.Parse(_element.GetAttribute("style"));
        }
    }
}
