/*
 * Holds the standard document metadata and copies all nine values onto an Aspose document
 * properties object in one call.
 */
using Aspose.Slides;

namespace TELTATRO.PptxKit
{
    public class PptxPresentationProperties
    {
        public string Title { get; set; }
        public string Author { get; set; }
        public string Subject { get; set; }
        public string Keywords { get; set; }
        public string Category { get; set; }
        public string Comments { get; set; }
        public string Company { get; set; }
        public string Manager { get; set; }
        public string HyperlinkBase { get; set; }

        public void SetDocumentProperties(IDocumentProperties documentProperties)
        {
            // Every value is assigned without a check, null ones included; the method never reads
            // the target's existing values.
            documentProperties.Title            = this.Title;
            documentProperties.Author           = this.Author;
            documentProperties.Subject          = this.Subject;
            documentProperties.Keywords         = this.Keywords;
            documentProperties.Category         = this.Category;
            documentProperties.Comments         = this.Comments;
            documentProperties.Company          = this.Company;
            documentProperties.Manager          = this.Manager;
            documentProperties.HyperlinkBase    = this.HyperlinkBase;
        }
    }
}
