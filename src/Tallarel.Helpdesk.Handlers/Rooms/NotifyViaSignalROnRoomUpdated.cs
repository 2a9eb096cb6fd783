/*
 * Handles RoomUpdated by forwarding the room id, the event's room events and its origin to SignalR
 * as one RoomUpdatedEvent, with no repository load or commit.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Rooms;

namespace Tallarel.Helpdesk.Handlers.Rooms
{
    public class NotifyViaSignalROnRoomUpdated : IHandle<RoomUpdated>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnRoomUpdated(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(RoomUpdated domainEvent)
        {
            _context.TrigerEvent(new RoomUpdatedEvent(domainEvent.RoomId, domainEvent.RoomEvents, domainEvent.Origin));
        }
    }
}
