using System.Collections.Generic;
using System.Linq;
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// One answer of a micro-content set: &lt;MicroContent Conditions="Set.Tag,..."&gt;
    /// &lt;Phrase&gt;...&lt;/Phrase&gt;&lt;Response LinkTo="/Content/a.htm"&gt;XHTML&lt;/Response&gt;
    /// &lt;/MicroContent&gt;.
    /// </summary>
    public class MicroContentModel
    {
        public XmlElement Node { get; set; }
        public string Conditions { get; set; }
        public string LinkTo { get; set; }

        /// <summary>
        /// The response's markup (the Response element's inner XML).
        /// </summary>
        public string Response { get; set; }
    }

    /// <summary>
    /// The answers of a micro-content set file, read from and written back to its document.
    /// </summary>
    public class MicroContentSetModel : List<MicroContentModel>
    {
        public void Load(XmlDocument document)
        {
            Clear();
            foreach (XmlElement node in document.DocumentElement.SelectNodes("MicroContent").Cast<XmlElement>())
            {
                var response = node.SelectSingleNode("Response") as XmlElement;
                Add(new MicroContentModel
                {
                    Node = node,
                    Conditions = node.GetAttribute("Conditions"),
                    LinkTo = response?.GetAttribute("LinkTo"),
                    Response = response?.InnerXml
                });
            }
        }

        /// <summary>
        /// Writes the answers back: those removed from the model leave the document, the others
        /// get their response.
        /// </summary>
        public void Save(XmlDocument document)
        {
            foreach (XmlElement node in document.DocumentElement.SelectNodes("MicroContent").Cast<XmlElement>().ToList())
            {
                var model = this.FirstOrDefault(m => m.Node == node);
                if (model == null)
                {
                    node.ParentNode.RemoveChild(node);
                    continue;
                }
                var response = node.SelectSingleNode("Response") as XmlElement;
                if (response != null && model.Response != null && string.IsNullOrWhiteSpace(model.LinkTo))
                    XmlNodeWrapper.SetChildren(response, model.Response, true);
            }
        }
    }

    public static class MicroContentHelper
    {
        /// <summary>
        /// A response's markup as an XHTML document (html/body) to condition.
        /// </summary>
        public static XmlDocument ResponseToDocument(string response, IUrl sourceUrl)
        {
            var document = new XmlDocument();
            document.LoadXml("<html xmlns:TorbeTra=\"" + XmlDocumentWrapper.TorbeTraURI + "\"><body/></html>");
            XmlNodeWrapper.SetChildren(document.DocumentElement.FirstChild, response, true);
            return document;
        }

        public static string DocumentToResponse(XmlDocument document)
        {
            return document.DocumentElement.SelectSingleNode("body")?.InnerXml ?? document.DocumentElement.InnerXml;
        }
    }
}
