namespace TELTATRO.CloudApiKit.Domain.Auditing
{
    using Identity;

    /// <summary>
    /// Persisted audit record; all the nullable ids are optional links to the subject of the event.
    /// </summary>
    public class AuditEvent : Entity
    {
        /// <summary>
        /// Gets or sets the id of the user that invoked the action
        /// </summary>
        public string InvokerUserId { get; set; }

        /// <summary>
        /// Gets or sets the text message for the audit
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Required category; every audit event must point at an existing AuditCategory.
        /// </summary>
        public int CategoryId { get; set; }

        /// <summary>
        /// Gets or sets the category of log event
        /// </summary>
        public AuditCategory Category { get; set; }

        /// <summary>
        /// Gets or sets the severity level of the event
        /// </summary>
        public AuditSeverity Severity { get; set; }

        /// <summary>
        /// Gets or sets the additional body that the audit event might want to attach, usually in JSON format
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Gets or sets any user associated with the audit 
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets any project associated with the audit
        /// </summary>
        public int? ProjectId { get; set; }

        /// <summary>
        /// Gets or sets any team associated with the audit
        /// </summary>
        public int? TeamId { get; set; }

        /// <summary>
        /// Gets or sets any licence associated with the audit
        /// </summary>
        public int? LicenseId { get; set; }

        /// <summary>
        /// Gets or sets the OutputTargetId associated with the audit
        /// </summary>
        public int? OutputTargetId { get; set; }

        /// <summary>
        /// Gets or sets the TaskId associated with the audit
        /// </summary>
        public int? TaskId { get; set; }
    }
}
