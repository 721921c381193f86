namespace TELTATRO.CoreKit
{
    /// <summary>
    /// The framework's extension lists (';'-separated, no dots); the lists and Union are CorePcl's.
    /// </summary>
    public static partial class FileExtensions
    {
        /// <summary>
        /// Topic files of a project and of its HTML output.
        /// </summary>
        public static string Topic => TELTATRO.CorePcl.FileExtensions.HtmlFile;

        public static string JavaScript => TELTATRO.CorePcl.FileExtensions.JavaScript;

        public static string StyleSheet => TELTATRO.CorePcl.FileExtensions.StyleSheet;

        public static string Union(params string[] fileExtensions)
        {
            return TELTATRO.CorePcl.FileExtensions.Union(fileExtensions);
        }
    }
}
