using System;

namespace TELTATRO.CloudApiKit.Models.Notifications
{
    /// <summary>
    /// An event message about a licence or project, and who caused it.
    /// </summary>
    public class NotificationModel
    {
        public int Id { get; set; }

        public string Message { get; set; }

        public int? LicenseId { get; set; }

        public int? ProjectId { get; set; }

        public string UserId { get; set; }

        public string InvokerUserId { get; set; }

        public DateTime? CreatedOn { get; set; }
    }
}
