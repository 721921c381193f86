namespace TELTATRO.AppKit
{
    /// <summary>
    /// A meta tag of a target (a document property of the output): its name and the content with
    /// its variables evaluated.
    /// </summary>
    public class MetaTagModel
    {
        public string Name { get; set; }
        public string Content { get; set; }
        public string EvaluatedContent { get; set; }
    }
}
