/*
 * Defines the output formats a build can produce and a constant start file or extension for each
 * format. It also defines the OutputTargetType entity, which stores one format together with its
 * display and startup page settings.
 */
namespace TELTATRO.CloudApiKit.Domain
{
    using System.ComponentModel;

    public enum OutputType
    {
        [Description("DITA")]
        DITA,

        [Description("DotNet Help")]
        DotNetHelp,

        [Description("FrameMaker")]
        FrameMaker,

        [Description("HTML Help")]
        HtmlHelp,

        [Description("PDF")]
        PDF,

        [Description("WebHelp")]
        WebHelp,

        /// <summary>
        /// WebHelp2 carries the label HTML5, so its display text differs from the member name.
        /// </summary>
        [Description("HTML5")]
        WebHelp2,

        [Description("WebHelp AIR")]
        WebHelpAir,

        [Description("WebHelp Mobile")]
        WebHelpMobile,

        [Description("WebHelp Plus")]
        WebHelpPlus,

        [Description("Word")]
        MsWord,

        /// <summary>
        /// HTML carries the label XHTML Book and pairs with the .mcbook constant.
        /// </summary>
        [Description("XHTML Book")]
        HTML,

        [Description("XPS")]
        XPS,

        [Description("EPUB")]
        EPUB,

        [Description("Eclipse Help")]
        EclipseHelp
    }

    /// <summary>
    /// Start file or extension per output type. Several are empty strings.
    /// </summary>
    public struct OutputTypeExtensions
    {
        /// <summary>
        /// Each constant matches an OutputType member only by having the same name.
        /// </summary>
        public const string HTML = ".mcbook";

        /// <summary>
        /// DotNetHelp holds a suffix with no leading dot, unlike the other non-empty extensions.
        /// </summary>
        public const string DotNetHelp = "cb.mchelp";

        public const string MsWord = ".doc";

        public const string XPS = ".xps";

        public const string PDF = ".pdf";

        public const string EPUB = ".epub";

        public const string HtmlHelp = ".chm";

        /// <summary>
        /// FrameMaker, WebHelpAir and EclipseHelp are empty strings, so appending one to a name
        /// such as "Guide" leaves "Guide" unchanged.
        /// </summary>
        public const string FrameMaker = "";

        public const string WebHelpAir = "";

        public const string EclipseHelp = "";

        public const string DITA = ".ditamap";

        /// <summary>
        /// The four WebHelp variants all hold the same start file name rather than an extension.
        /// </summary>
        public const string WebHelp = "Default.htm";

        public const string WebHelp2 = "Default.htm";

        public const string WebHelpMobile = "Default.htm";

        public const string WebHelpPlus = "Default.htm";
    }
}

namespace TELTATRO.CloudApiKit.Domain.Builds
{
    public class OutputTargetType : Entity
    {
        public OutputType OutputType { get; set; }

        public string Title { get; set; }

        public string Alias { get; set; }

        /// <summary>
        /// A format string for the startup page file name.
        /// </summary>
        public string StartUpPageFilenameFormat { get; set; }

        public string Description { get; set; }

        public bool IsSupported { get; set; }

        public bool IsCHM { get; set; }
    }
}
