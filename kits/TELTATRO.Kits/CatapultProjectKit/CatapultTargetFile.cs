namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// An output target of the project; its root's Type attribute names the output format
    /// (WebHelp2 for HTML5, PDF, MsWord, MsPowerPoint, CleanXHTML, EclipseHelp, EPUB, HtmlHelp,
    /// WebHelpMobile).
    /// </summary>
    public partial class CatapultTargetFile : CatapultFile
    {
        public CatapultTargetFile()
        {
        }

        public CatapultTargetFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "fltar";
        public static string ExtensionList => "fltar";
        public static string FilePatterns => "*.fltar";
        public static string TypeFolder => "Targets";

        protected override string RootNodeName => "CatapultTarget";

        public string Type => Document?.DocumentElement?.GetAttribute("Type") ?? string.Empty;

        public bool IsWebHelp2 => Type == "WebHelp2";

        public bool IsWebHelpMobile => Type == "WebHelpMobile";

        /// <summary>
        /// The name the user knows an output type by: "HTML5" for WebHelp2, else the type.
        /// </summary>
        public static string GetOutputTypeName(string type)
        {
            return type == "WebHelp2" ? "HTML5" : type;
        }
    }
}
