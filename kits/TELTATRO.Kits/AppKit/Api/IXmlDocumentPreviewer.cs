using System.Collections.Generic;
using TELTATRO.CoreKit;

namespace TELTATRO.AppKit.Api
{
    /// <summary>
    /// The topic editor as the preview sees it: the project's condition tags (it is their
    /// provider too), the expression it previews under, the topic and the project's targets.
    /// </summary>
    public interface IXmlDocumentPreviewer
    {
        bool ProjectOpen { get; }
        string ConditionalExpression { get; set; }
        Url TopicUrl { get; }
        IUrl ProjectRootUrl { get; }
        IEnumerable<string> GetTargetNames();
        bool IsTargetSupportedType(string targetName);
        bool IsTargetDeprecated(string targetName);
    }
}
