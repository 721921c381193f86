// Stands in for the product's topic compiler (IXmlDocumentCompiler), a renderer that is not
// rebuilt here: a preview compile writes the topic's XHTML with the condition expression
// applied (the elements it excludes taken out) to a temporary .htm file. It applies no
// stylesheets, snippets, variables or output formats.
using System.Xml;
using TELTATRO.CoreKit;
using TELTATRO.XmlConditionsKit;
using TELTATRO.XmlKit;
using TELTATRO.XmlTextApi;

namespace Stubs.TopicCompiler
{
    public class PreviewCompiler : IXmlDocumentCompiler
    {
        public IUrl CompilePreviewDocument(XmlDocumentWrapper document, string conditionalExpression)
        {
            var doc = (XmlDocument)document.Document.CloneNode(true);
            if (!string.IsNullOrWhiteSpace(conditionalExpression))
                new ConditionApplyer(conditionalExpression).ApplyConditions(doc);
            var output = Url.GenerateTemporary("htm");
            XmlDocumentWrapper.SaveAsXhtml(doc, output);
            return output;
        }
    }
}
