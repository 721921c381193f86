namespace TELTATRO.CloudApiKit.Domain.Analyzer
{
    /// <summary>
    /// Mirrors BuildNotificationType but without explicit values; the lower case failed member must
    /// keep its name if it is parsed from text.
    /// </summary>
    public enum AnalyzerNotificationType
    {
        Unknown,

        /// <summary>
        /// Description of Message
        /// </summary>
        Message,

        /// <summary>
        /// Description of Warning
        /// </summary>        
        Warning,

        /// <summary>
        /// Description of Error
        /// </summary>
        Error,

        /// <summary>
        /// Describes which Topic has failed to publish
        /// </summary>
        failed
    }

    /// <summary>
    /// Message only entity for analyzer output.
    /// </summary>
    public class AnalyzerNotification : Entity
    {
        public string Message { get; set; }
    }
}
