/*
 * A Pong message naming the ping it answers through PingId, which the parameterless constructor
 * leaves null.
 */
namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class PongMessage : Message
    {
        public override MessageType Msg => MessageType.Pong;
        public string PingId { get; set; }

        internal PongMessage(string pingId)
        {
            PingId = pingId;
        }

        internal PongMessage() { }
    }
}
