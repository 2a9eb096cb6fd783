/*
 * Handles MessageAddedToRoom by pushing a RoomUpdatedEvent over SignalR that wraps the single new
 * message event in a one-item list, with the room id and origin, reusing the event type used for
 * room updates.
 */
using System.Collections.Generic;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Rooms;

namespace Tallarel.Helpdesk.Handlers.Rooms
{
    public class NotifyViaSignalROnMessageAddedToRoom : IHandle<MessageAddedToRoom>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnMessageAddedToRoom(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(MessageAddedToRoom domainEvent)
        {
            _context.TrigerEvent(new RoomUpdatedEvent(domainEvent.RoomId, new List<RoomEventDto>
            {
                domainEvent.MessageEvent
            }, domainEvent.Origin));
        }
    }
}
