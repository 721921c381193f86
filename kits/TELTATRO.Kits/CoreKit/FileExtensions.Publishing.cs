/*
 * Extension lists for publishing targets: PDF comes from CorePcl, and Word and PowerPoint are
 * literal.
 */
namespace TELTATRO.CoreKit
{
    public static partial class FileExtensions
    {
        public static string PDF => TELTATRO.CorePcl.FileExtensions.Pdf;

        public static string MsWord => "doc;docx";

        public static string MsPowerPoint => "pptx";
    }
}
