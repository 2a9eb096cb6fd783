/*
 * Captures a room event as an event-bus payload. The constructor copies the room id, wraps the
 * whole event in a RoomEventDto and keeps the origin snapshot, and the private setters fix those
 * values after construction.
 */
using System;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class MessageAddedToRoom : IChatDomainEvent
    {
        public MessageAddedToRoom() { }
        /// <summary>
        /// No null guard here, so a null event or an event without a room throws
        /// NullReferenceException at the first dereference.
        /// </summary>
        public MessageAddedToRoom(RoomEvent @event, OriginSnapshot origin)
        {
            RoomId = @event.Room.Id;
            MessageEvent = new RoomEventDto(@event);
            Origin = origin;
        }

        public RoomEventDto MessageEvent { get; private set; }

        public OriginSnapshot Origin { get; private set; }

        public Guid RoomId { get; private set; }
    }
}
