using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CssKit
{
    /// <summary>
    /// How a topic uses a stylesheet it links: as its own (Include) or only for print output.
    /// </summary>
    public enum StylesheetType
    {
        Include,
        Print
    }

    /// <summary>
    /// A stylesheet in the order of a cascade.
    /// </summary>
    public class CssStylesheetLink
    {
        public CssStylesheetLink(CssStylesheet stylesheet)
        {
            Stylesheet = stylesheet;
        }

        public CssStylesheet Stylesheet { get; }

        public IUrl SourceUrl => Stylesheet.SourceUrl;
    }

    /// <summary>
    /// Stylesheets in cascade order (a later one wins), and the link elements of a topic's head
    /// that name stylesheets.
    /// </summary>
    public class CssStylesheetLinkList : List<CssStylesheetLink>
    {
        /// <summary>
        /// The head's link element of that type whose href (taken from the root folder) is the
        /// stylesheet, or null.
        /// </summary>
        public static XmlNode FindHtmlStylesheetLink(IUrl stylesheet, IUrl rootUrl, XmlNode head, string media, StylesheetType type)
        {
            if (head == null)
                return null;
            foreach (XmlNode link in head.ChildNodes.Cast<XmlNode>().Where(n => n.Name == "link"))
            {
                if (link.GetAttributeString("rel", string.Empty, true) != "stylesheet" || TypeOf(link) != type)
                    continue;
                var href = link.GetAttributeUrl("href", rootUrl, null);
                if (href != null && href.EqualsPlainNoCase(stylesheet))
                    return link;
            }
            return null;
        }

        /// <summary>
        /// Adds a link element to the head for each stylesheet, its href relative to the root
        /// folder; a non-Include type is marked with TorbeTra:stylesheetType.
        /// </summary>
        public static void InsertHtmlStylesheets(IUrl rootUrl, XmlNode head, string media, StylesheetType type, UrlList stylesheets)
        {
            foreach (var stylesheet in stylesheets)
            {
                var link = head.AddChild("link");
                link.SetAttributeString("href", stylesheet.ToRelative(rootUrl).ToUrl().OriginalString);
                link.SetAttributeString("rel", "stylesheet");
                link.SetAttributeString("type", "text/css");
                if (!string.IsNullOrEmpty(media))
                    link.SetAttributeString("media", media);
                if (type != StylesheetType.Include)
                    link.SetAttributeString("TorbeTra:stylesheetType", type.ToString().ToLowerInvariant());
            }
        }

        private static StylesheetType TypeOf(XmlNode link)
        {
            string type = link.Attributes.Cast<XmlAttribute>().FirstOrDefault(a => a.LocalName == "stylesheetType")?.Value;
            return string.IsNullOrEmpty(type) ? StylesheetType.Include : StylesheetType.Print;
        }
    }
}
