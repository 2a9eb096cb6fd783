/*
 * A Connected message with no fields beyond its fixed type.
 */
namespace Tallarel.Courier.Internals.Messages
{
    sealed internal class ConnectedMessage: Message
    {
        public override MessageType Msg => MessageType.Connected;

        public ConnectedMessage() { }
    }
}
