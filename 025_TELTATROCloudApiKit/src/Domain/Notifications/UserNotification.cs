/*
 * Links a notification to a subscription and keeps a separate read flag for that link. Both keys
 * are non-nullable, so both are required.
 */
using TELTATRO.CloudApiKit.Domain.Subscriptions;
using TELTATRO.CloudApiKit.Domain.Identity;

namespace TELTATRO.CloudApiKit.Domain.Notifications
{
    public class UserNotification : Entity
    {
        public int NotificationId { get; set; }
        public Notification Notification { get; set; }
        public int SubscriptionId { get; set; }
        public Subscription Subscription { get; set; }
        public bool IsRead { get; set; }
    }
}
