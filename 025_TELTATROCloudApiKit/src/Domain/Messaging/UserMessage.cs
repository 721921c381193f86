/*
 * State of one message for one recipient, pairing a user with a message and whether that user has
 * read or archived it.
 */
using TELTATRO.CloudApiKit.Domain.Identity;

namespace TELTATRO.CloudApiKit.Domain.Messaging
{
    public class UserMessage : Entity
    {
        public string UserId { get; set; }
        public User User { get; set; }
        public int MessageId { get; set; }
        public Message Message { get; set; }
        public bool IsRead { get; set; }
        public bool IsArchived { get; set; }
    }
}
