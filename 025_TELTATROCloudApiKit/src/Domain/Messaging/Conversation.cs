/*
 * Conversation record that ties messages to a license, an owning user, an optional team and a set
 * of participants. Its text form is the body of the first message.
 */
using System.Collections.Generic;
using System.Linq;
using TELTATRO.CloudApiKit.Domain.Identity;
using TELTATRO.CloudApiKit.Domain.Licenses;

namespace TELTATRO.CloudApiKit.Domain.Messaging
{
    /// <summary>
    /// Conversation is a the main container modal for user messages.
    /// </summary>
    public class Conversation : Entity
    {
        public License License { get; set; }
        public int LicenseId { get; set; }
        public string OwnerId { get; set; }
        public User Owner { get; set; }
        public System.DateTime LastMessageDate { get; set; }
        public int? TeamId { get; set; }
        public Team Team { get; set; }

        public ICollection<Message> Messages { get; set; }
        public ICollection<User> Participants { get; set; }

        public override string ToString()
        {
            // Messages must be loaded (non-null) here. An empty collection gives the default type
            // name, and otherwise the body of the first item in the collection's order is
            // returned.
            return (Messages.Count > 0) ? Messages.First().Body : base.ToString();
        }
    }
}
