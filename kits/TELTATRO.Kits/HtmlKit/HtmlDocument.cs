using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;
using Hap = HtmlAgilityPack;

namespace TELTATRO.HtmlKit
{
    /// <summary>
    /// Which links CollectLinks gathers.
    /// </summary>
    public enum CollectionMethod
    {
        /// <summary>The src of img elements.</summary>
        ImgSrc,
        /// <summary>The href of a elements.</summary>
        Href
    }

    /// <summary>
    /// An HTML page (as loose as browsers take it) read into a tree whose links the importers
    /// rewrite, and saved as an XHTML topic. The parsing is HtmlAgilityPack's.
    /// </summary>
    public class HtmlDocument
    {
        private static readonly string[] LinkAttributes = { "href", "src" };
        private Hap.HtmlDocument _document = new Hap.HtmlDocument();

        /// <summary>
        /// Where the page came from.
        /// </summary>
        public IUrl SourceUrl { get; private set; }

        public void Load(IUrl url, string html)
        {
            SourceUrl = url;
            _document = new Hap.HtmlDocument();
            _document.LoadHtml(html);
        }

        /// <summary>
        /// Every element of the page, in document order.
        /// </summary>
        public IEnumerable<HtmlElementNode> Elements =>
            _document.DocumentNode.Descendants().Where(n => n.NodeType == Hap.HtmlNodeType.Element).Select(n => new HtmlElementNode(n)).ToList();

        public UrlList CollectLinks(CollectionMethod method)
        {
            string tag = method == CollectionMethod.ImgSrc ? "img" : "a";
            string attribute = method == CollectionMethod.ImgSrc ? "src" : "href";
            var links = new UrlList();
            foreach (var element in _document.DocumentNode.Descendants(tag))
            {
                var url = ToUrl(element.GetAttributeValue(attribute, null));
                if (url != null && !url.IsAnchorName)
                    links.Add(url);
            }
            return links;
        }

        /// <summary>
        /// Makes every relative link absolute against the base address (a site-relative one
        /// against its server).
        /// </summary>
        public void ToResolvedLinks(IUrl baseUrl)
        {
            var server = baseUrl.ToUrl().PublicUri;
            foreach (var element in _document.DocumentNode.Descendants().Where(n => n.NodeType == Hap.HtmlNodeType.Element))
            {
                foreach (string name in LinkAttributes)
                {
                    // A site-relative link ("/wiki/a") is resolved as text: a Url would take it
                    // for a file path.
                    string value = Hap.HtmlEntity.DeEntitize(element.GetAttributeValue(name, string.Empty).Trim());
                    if (value.StartsWith("/") && !value.StartsWith("//"))
                        element.SetAttributeValue(name, new Uri(server, new Uri(value, UriKind.Relative)).AbsoluteUri);
                }
            }
            RewriteLinks(url => url.IsAnchorName || !url.IsRelative ? null : url.ToResolved(baseUrl).ToUrl().ToFullStringWithQuery());
        }

        /// <summary>
        /// Replaces each link the filter accepts by its bare file name (made safe for a file
        /// system when asked), so that the file can be put beside the topic or below a folder.
        /// </summary>
        public void ToFileNameOnlyLinks(bool useSafeFilenames, Func<Url, bool> filter)
        {
            RewriteLinks(url => filter(url) ? FileName(url, useSafeFilenames) : null);
        }

        /// <summary>
        /// Makes each relative link an absolute address below the folder.
        /// </summary>
        public void ToAbsoluteLinks(IUrl baseFolder, bool useSafeFilenames)
        {
            RewriteLinks(url =>
            {
                if (url.IsAnchorName || !url.IsRelative || url.IsRoot)
                    return null;
                var folder = string.IsNullOrEmpty(url.ToFolderPath()) ? baseFolder : baseFolder.AddFolder(url.ToFolderPath().TrimEnd('/'));
                return folder.AddFile(FileName(url, useSafeFilenames)).ToUrl().ToFullStringWithQuery();
            });
        }

        /// <summary>
        /// Makes the links to local files relative to the topic file that will hold the page.
        /// </summary>
        public void ToRelativeLinks(IUrl topic)
        {
            RewriteLinks(url => url.IsLocalFile ? url.ToRelativeFile(topic).OriginalString : null);
        }

        /// <summary>
        /// Saves the page as an XHTML topic: its body (and its title) in the topic template.
        /// </summary>
        public void SaveAsXhtml(IUrl url)
        {
            var topic = new XmlDocument();
            XmlDocumentWrapper.Load(topic, new Url("resources:ProjectImport/Template.htm"));
            var html = _document.DocumentNode.Descendants("html").FirstOrDefault() ?? _document.DocumentNode;
            var body = html.Descendants("body").FirstOrDefault() ?? html;
            var title = html.Descendants("title").FirstOrDefault() ?? body.Descendants("h1").FirstOrDefault();
            if (title != null)
                topic.SelectSingleNode("/html/head/title").InnerText = Hap.HtmlEntity.DeEntitize(title.InnerText);
            var topicBody = topic.SelectSingleNode("/html/body");
            foreach (var node in body.ChildNodes)
                Append(topicBody, node);
            topic.SaveAsXhtml(url);
        }

        private static void Append(XmlNode parent, Hap.HtmlNode node)
        {
            var document = parent.OwnerDocument;
            switch (node.NodeType)
            {
                case Hap.HtmlNodeType.Text:
                    parent.AppendChild(document.CreateTextNode(Hap.HtmlEntity.DeEntitize(((Hap.HtmlTextNode)node).Text)));
                    break;
                case Hap.HtmlNodeType.Element:
                    var element = document.CreateElement(XmlName(node.Name));
                    foreach (var attribute in node.Attributes)
                    {
                        string name = XmlName(attribute.Name);
                        if (!element.HasAttribute(name))
                            element.SetAttribute(name, Hap.HtmlEntity.DeEntitize(attribute.Value ?? string.Empty));
                    }
                    foreach (var child in node.ChildNodes)
                        Append(element, child);
                    parent.AppendChild(element);
                    break;
            }
        }

        private static string XmlName(string name)
        {
            return XmlConvert.EncodeLocalName(name.ToLowerInvariant().Replace(':', '_'));
        }

        /// <summary>
        /// Replaces each link (href, src) by what the function gives for it, or leaves it when
        /// that is null.
        /// </summary>
        public void RewriteLinks(Func<Url, string> rewrite)
        {
            foreach (var element in _document.DocumentNode.Descendants().Where(n => n.NodeType == Hap.HtmlNodeType.Element))
            {
                foreach (string name in LinkAttributes)
                {
                    var url = ToUrl(element.GetAttributeValue(name, null));
                    string value = url == null ? null : rewrite(url);
                    if (value != null)
                        element.SetAttributeValue(name, value);
                }
            }
        }

        private static Url ToUrl(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return null;
            try
            {
                var url = new Url(Hap.HtmlEntity.DeEntitize(value.Trim()), UrlParseOptions.PreserveFragment, UriKind.RelativeOrAbsolute);
                return url.Scheme == "mailto" || url.Scheme == "javascript" ? null : url;
            }
            catch (UriFormatException)
            {
                return null;
            }
        }

        private static string FileName(Url url, bool useSafeFilenames)
        {
            string name = Uri.UnescapeDataString(url.Name);
            return useSafeFilenames ? Url.ToSafeFilename(name) : name;
        }
    }

    /// <summary>
    /// An element of an HtmlDocument, its attributes read and written without regard to case.
    /// </summary>
    public class HtmlElementNode
    {
        private readonly Hap.HtmlNode _node;

        public HtmlElementNode(Hap.HtmlNode node)
        {
            _node = node;
        }

        public string Name => _node.Name;

        public string GetAttributeValueNoCase(string name)
        {
            return _node.Attributes.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase))?.Value;
        }

        public void SetAttributeValueNoCase(string name, string value)
        {
            var attribute = _node.Attributes.FirstOrDefault(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
            if (attribute != null)
                attribute.Value = value;
            else
                _node.SetAttributeValue(name, value);
        }
    }
}
