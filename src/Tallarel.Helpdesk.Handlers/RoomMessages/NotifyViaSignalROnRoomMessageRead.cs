/*
 * Forwards each RoomMessageRead domain event to SignalR as a RoomMessageReadEvent with the origin,
 * the message id and the room id. The reading user's id is not passed on.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Messages;

namespace Tallarel.Helpdesk.Handlers.RoomMessages
{
    /// <summary>
    /// Pushes a room message's read receipt to the browsers watching that room.
    /// </summary>
    public class NotifyViaSignalROnRoomMessageRead : IHandle<RoomMessageRead>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnRoomMessageRead(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(RoomMessageRead domainEvent)
        {
            // Note the order: the message id comes before the room id.
            _context.TrigerEvent(new RoomMessageReadEvent(domainEvent.Origin, domainEvent.MessageId, domainEvent.RoomId));
        }
    }
}
