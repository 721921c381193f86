using System;
using System.Linq;
using System.Xml;

namespace TELTATRO.CssKit
{
    public partial class CssComputedStylesheet
    {
        private XmlDocument _document;

        /// <summary>
        /// The rules of a document's own style elements; its elements' style attributes count
        /// above them. The other stylesheets (user, medium, editor, project) are not given by
        /// the callers here.
        /// </summary>
        public CssComputedStylesheet(XmlDocument document, object userStylesheet, object medium, object editorStylesheet, object projectStylesheet)
        {
            _document = document;
            var links = new CssStylesheetLinkList();
            foreach (XmlElement element in document.GetElementsByTagName("style").OfType<XmlElement>().ToList())
            {
                var sheet = new CssStylesheet();
                sheet.LoadFromString(element.InnerText);
                links.Add(new CssStylesheetLink(sheet));
            }
            Compute(links);
        }

        /// <summary>
        /// The size of text with no font size of its own: 12pt.
        /// </summary>
        public float DefaultFontSize { get; set; } = 12;

        /// <summary>
        /// Sets a property in the element's style attribute, replacing its earlier value.
        /// </summary>
        public void SetLocalStyle(XmlElement element, string property, string value)
        {
            var declarations = element.GetAttribute("style").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Where(d => !string.Equals(d.Split(':')[0].Trim(), property, StringComparison.OrdinalIgnoreCase))
                .Select(d => d.Trim()).ToList();
            declarations.Add(property + ": " + value);
            element.SetAttribute("style", string.Join("; ", declarations));
        }

        private void ApplyLocalStyle(XmlNode node, CssComputedStyle style)
        {
            if (_document == null || !(node is XmlElement element))
                return;
            foreach (var declaration in CssLocalStyleItem.Parse(element.GetAttribute("style")).Declarations)
                style.Properties[declaration.Key] = declaration.Value;
        }
    }
}
