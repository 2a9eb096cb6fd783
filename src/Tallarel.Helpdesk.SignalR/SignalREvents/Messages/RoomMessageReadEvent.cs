/*
 * Read notice for a room message, sent to the group named by the EventType text plus RoomId, so
 * every subscriber of that room receives it.
 */
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using System;

namespace Tallarel.Helpdesk.SignalR.SignalREvents.Messages
{
    public class RoomMessageReadEvent : ASignalREvent
    {
        public readonly Guid MessageId;
        public readonly Guid RoomId;

        public RoomMessageReadEvent(OriginSnapshot origin, Guid messageId, Guid roomId)
        {
            Origin = origin;
            MessageId = messageId;
            RoomId = roomId;
        }

        public override EventType EventType => EventType.RoomMessageRead;

        public override string SubscriptionGroupName => $"{EventType}{RoomId}";
    }
}
