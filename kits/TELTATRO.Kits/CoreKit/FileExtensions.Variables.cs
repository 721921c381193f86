/*
 * Passes through CorePcl's extension lists for variable sets, snippets, master pages and EPUB, so
 * CoreKit callers can reach them from this class.
 */
namespace TELTATRO.CoreKit
{
    public static partial class FileExtensions
    {
        public static string VariableSet => TELTATRO.CorePcl.FileExtensions.VariableSet;
        public static string Snippet => TELTATRO.CorePcl.FileExtensions.Snippet;
        public static string MasterPage => TELTATRO.CorePcl.FileExtensions.MasterPage;
        public static string EPUB => TELTATRO.CorePcl.FileExtensions.EPUB;
    }
}
