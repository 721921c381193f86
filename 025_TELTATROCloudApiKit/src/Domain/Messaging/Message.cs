/*
 * A single message, with its sender and its conversation (by ConversationId) and body text. It
 * also holds attached file assets and the read and archive rows for each user.
 */
using System.Collections.Generic;
using TELTATRO.CloudApiKit.Domain.Identity;

namespace TELTATRO.CloudApiKit.Domain.Messaging
{
    public class Message : Entity
    {
        public string SenderId { get; set; }
        public User Sender { get; set; }
        public int ConversationId { get; set; }
        public Conversation Conversation { get; set; }
        public string Body { get; set; }

        public ICollection<MessageAsset> MessageAssets { get; set; }
        public ICollection<UserMessage> UserMessages { get; set; }
    }
}
