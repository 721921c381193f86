/*
 * A single delivery channel setting, giving the DeliveryType, whether it is active and the user it
 * belongs to.
 */
using System;
using TELTATRO.CloudApiKit.Domain.Identity;

namespace TELTATRO.CloudApiKit.Domain.Notifications
{
    public class NotificationDeliveryMethod : Entity
    {
        public DeliveryType Type { get; set; }
        public bool IsActive { get; set; }
        public string UserId { get; set; }
        public User User { get; set; }
    }
}
