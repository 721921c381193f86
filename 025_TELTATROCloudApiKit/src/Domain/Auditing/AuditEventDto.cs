// ReSharper disable VirtualMemberCallInContructor
namespace TELTATRO.CloudApiKit.Domain.Auditing
{
    /// <summary>
    /// Transfer shape of an audit event. Its licence id is spelled LicenceId while AuditEvent uses
    /// LicenseId, so name based mapping will not pair them.
    /// </summary>
    public class AuditEventDto : Entity
    {
        /// <summary>
        /// Gets or sets the text message for the audit event
        /// </summary>
        public virtual string Message { get; set; }

        /// <summary>
        /// Foreign key to Audit Category Id
        /// </summary>
        public virtual int AuditCategoryId { get; set; }

        /// <summary>
        /// Audit Category name will be for display purposes
        /// </summary>
        public virtual string AuditCategoryName { get; set; }

        /// <summary>
        /// Gets or sets the severity level of the event
        /// </summary>
        public virtual AuditSeverity Severity { get; set; }

        /// <summary>
        /// Gets or sets the additional body that the audit event might want to attach
        /// </summary>
        public virtual string Body { get; set; }

        /// <summary>
        /// Gets or sets the user Id of who performed the Auditing; i.e. pushing a license + project to the cloud creating, etc.
        /// </summary>
        public string InvokerUserId { get; set; }

        /// <summary>
        /// Gets or sets any specific user AuditEvent is for. Could be set to Invoker User Id as well.
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// Gets or sets any project Id that needs to be audited
        /// </summary>
        public int? ProjectId { get; set; }

        /// <summary>
        /// Gets or sets any team id that needs to be audited
        /// </summary>
        public int? TeamId { get; set; }
            
        /// <summary>
        /// Gets or sets any license id that needs to be audited
        /// </summary>
        public int? LicenceId { get; set; }

        /// <summary>
        /// Gets or sets any task object id that needs to be audited
        /// </summary>
        public int? TaskId { get; set; }

        /// <summary>
        /// Parameterless constructor kept for serializers and proxy creation.
        /// </summary>
        public AuditEventDto()
        {
        }
    }
}
