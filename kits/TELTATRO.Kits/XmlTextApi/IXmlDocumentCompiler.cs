using TELTATRO.CoreKit;
using TELTATRO.XmlKit;

namespace TELTATRO.XmlTextApi
{
    /// <summary>
    /// The topic compiler as the editor uses it: compiles a document for a preview, under a
    /// condition expression, into a temporary output file.
    /// </summary>
    public interface IXmlDocumentCompiler
    {
        IUrl CompilePreviewDocument(XmlDocumentWrapper document, string conditionalExpression);
    }
}
