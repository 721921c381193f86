/*
 * Extension lists for import sources: the Markdown and Excel lists are literal here, while the
 * HTML and image lists come from CorePcl.
 */
namespace TELTATRO.CoreKit
{
    public static partial class FileExtensions
    {
        public static string MarkdownFile => "md;markdown";

        public static string ExcelFile => "xls;xlsx;csv";

        public static string HtmlFile => TELTATRO.CorePcl.FileExtensions.HtmlFile;

        public static string Image => TELTATRO.CorePcl.FileExtensions.Image;
    }
}
