/*
 * A user's subscription to one audit category. Each of its UserNotifications pairs a notification
 * with this subscription and keeps a read flag.
 */
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Auditing;
using TELTATRO.CloudApiKit.Domain.Identity;
using TELTATRO.CloudApiKit.Domain.Licenses;
using TELTATRO.CloudApiKit.Domain.Notifications;

namespace TELTATRO.CloudApiKit.Domain.Subscriptions
{
    public class Subscription : Entity
    {
        public string UserId { get; set; }
        public User User { get; set; }
        public int CategoryId { get; set; }
        public AuditCategory Category { get; set; }
        public ICollection<UserNotification> UserNotifications { get; set; }
    }
}
