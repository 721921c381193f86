/*
 * File asset attached to one message and linked by MessageId.
 */
namespace TELTATRO.CloudApiKit.Domain.Messaging
{
    public class MessageAsset : Asset
    {
        public int MessageId { get; set; }
        public Message Message { get; set; }
    }
}
