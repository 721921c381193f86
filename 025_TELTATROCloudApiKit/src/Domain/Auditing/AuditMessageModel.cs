namespace TELTATRO.CloudApiKit.Domain.Auditing
{
    using System.Collections.Generic;

    /// <summary>
    /// Caller details serialized into an audit event Body; Args maps parameter names to values
    /// already turned into strings.
    /// </summary>
    public class AuditMessageModel
    {
        /// <summary>
        /// Gets or sets the class name of the method the message was logged from
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// Gets or sets the method the message was logged from
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// Gets or sets the arguments for the method and their values
        /// </summary>
        public Dictionary<string, string> Args { get; set; }
    }
}
