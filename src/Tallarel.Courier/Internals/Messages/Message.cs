/*
 * Base message type; each subclass reports its fixed MessageType through Msg.
 */
namespace Tallarel.Courier.Internals.Messages
{
    public abstract class Message
    {
        public abstract MessageType Msg { get; }
    }

}
