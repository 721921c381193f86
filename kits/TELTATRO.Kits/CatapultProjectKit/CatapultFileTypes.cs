namespace TELTATRO.CatapultProjectKit
{
    /// <summary>
    /// A topic (XHTML) file of the project's content folder.
    /// </summary>
    public partial class CatapultTopicFile : CatapultFile
    {
        public CatapultTopicFile()
        {
        }

        public CatapultTopicFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "htm";
        public static string ExtensionList => "htm;html";
        public static string FilePatterns => "*.htm;*.html";
        /// <summary>
        /// The project folder that holds the topics.
        /// </summary>
        public static string TypeFolder => "Content";
    }

    /// <summary>
    /// A stylesheet of the project.
    /// </summary>
    public class CatapultCssFile : CatapultFile
    {
        public CatapultCssFile()
        {
        }

        public CatapultCssFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "css";
        public static string FilePatterns => "*.css";
        /// <summary>
        /// The folder below Content/Resources that holds the stylesheets.
        /// </summary>
        public static string TypeFolder => "Stylesheets";
    }

    /// <summary>
    /// A table of contents: a TocEntry tree with a Title and a Link ("/Content/a.htm") each.
    /// </summary>
    public partial class CatapultTocFile : CatapultFile
    {
        public CatapultTocFile()
        {
        }

        public CatapultTocFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "fltoc";
        public static string FilePatterns => "*.fltoc";
        public static string TypeFolder => "TOCs";
        public static string RootNodeMarkup => "<?xml version=\"1.0\" encoding=\"utf-8\"?><CatapultTree Version=\"1\" />";

        protected override string RootNodeName => "CatapultTree";
    }

    public class CatapultMasterPageFile : CatapultFile
    {
        public static string Extension => "flmsp";
        public static string FilePatterns => "*.flmsp";
        public static string TypeFolder => "MasterPages";
    }

    public class CatapultPageLayoutFile : CatapultFile
    {
        public static string Extension => "flpgl";
        public static string FilePatterns => "*.flpgl;*.mcpgl";
        public static string TypeFolder => "PageLayouts";
    }

    public class CatapultSnippetFile : CatapultFile
    {
        public static string Extension => "flsnp";
        public static string ExtensionList => "flsnp;mcsnp";
        public static string FilePatterns => "*.flsnp;*.mcsnp";
        public static string TypeFolder => "Snippets";
    }

    /// <summary>
    /// A user's settings in the project (the target they build by default).
    /// </summary>
    public class CatapultUserFile : CatapultFile
    {
        public CatapultUserFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "xml";

        protected override string RootNodeName => "CatapultUser";

        public string PrimaryTarget
        {
            get { return AcquireDocument().DocumentElement.GetAttribute("PrimaryTarget"); }
            set { AcquireDocument().DocumentElement.SetAttribute("PrimaryTarget", value ?? string.Empty); }
        }
    }

    /// <summary>
    /// The kinds of skin a project's output can use.
    /// </summary>
    public enum SkinType
    {
        Standard,
        HTML5,
        FlareMobileSkin,
        Flare,
        WebHelp2,
        WebHelpMobile
    }

    /// <summary>
    /// A skin of the project (its kind is the root's Type attribute).
    /// </summary>
    public partial class CatapultSkinFile : CatapultFile
    {
        public CatapultSkinFile(CatapultProject project) : base(project)
        {
        }

        public static string Extension => "flskn";
        public static string TypeFolder => "Skins";

        public SkinType SkinType
        {
            get
            {
                System.Enum.TryParse(Document?.DocumentElement?.GetAttribute("Type"), out SkinType type);
                return type;
            }
        }
    }
}
