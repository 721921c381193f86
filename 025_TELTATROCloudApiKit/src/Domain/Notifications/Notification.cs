/*
 * Notification record holding a text message under an optional audit category. It can be tied to a
 * license, a project or a task, and it names a target user and an invoking user. UserNotifications
 * holds the rows that pair it with subscriptions.
 */
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Auditing;
using TELTATRO.CloudApiKit.Domain.Identity;
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Domain.Messaging;
using TELTATRO.CloudApiKit.Domain.Projects;
using TELTATRO.CloudApiKit.Domain.Tasks;

namespace TELTATRO.CloudApiKit.Domain.Notifications
{
    public class Notification : Entity
    {
        /// <summary>
        /// All the category and scope keys are nullable, so a notification may be bound to none of
        /// them.
        /// </summary>
        public int? CategoryId { get; set; }
        public AuditCategory Category { get; set; }
        public string Message { get; set; }
        public int? LicenseId { get; set; }
        public License License { get; set; }
        public int? ProjectId { get; set; }
        public Project Project { get; set; }
        public int? TaskId { get; set; }
        public TaskObject Task { get; set; }
        public string UserId { get; set; }
        public User User { get; set; }
        /// <summary>
        /// The invoking user is stored apart from the target UserId, so the two can differ.
        /// </summary>
        public string InvokerUserId { get; set; }
        public User InvokerUser { get; set; }

        public ICollection<UserNotification> UserNotifications { get; set; }
    }
}
