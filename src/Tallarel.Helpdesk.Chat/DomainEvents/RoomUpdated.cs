/*
 * Chat domain event announcing that a room changed. It carries the room id, the origin snapshot
 * and each affected room event reduced to a RoomEventDto.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Core.Domain.Model.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.Chat.Rooms;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.DomainEvents;
using Tallarel.HelpDesk.Domain.Interface.Chat;

namespace Tallarel.Helpdesk.Chat.DomainEvents
{
    public class RoomUpdated : IChatDomainEvent
    {
        public RoomUpdated(RoomUpdater updater, IEnumerable<RoomEvent> roomEvents, OriginSnapshot origin)
        {
            RoomId = updater.Id;
            Origin = origin;
            // ToList runs the projection once, here at construction, so later changes to the
            // source sequence don't show in the event.
            RoomEvents = roomEvents.Select(x => new RoomEventDto(x)).ToList();
        }

        public RoomUpdated(Guid id, RoomEvent roomEvent, OriginSnapshot origin)
        {
            RoomId = id;
            Origin = origin;
            // Single-event form, for callers that have only a room id and one event; it yields a
            // one-element list.
            RoomEvents = new[] { new RoomEventDto(roomEvent) }.ToList();
        }

        /// <summary>
        /// Leaves every property unset, RoomEvents included, so code reading such an instance must
        /// allow null.
        /// </summary>
        public RoomUpdated()
        {
        }

        public OriginSnapshot Origin { get; private set; }
        public IEnumerable<RoomEventDto> RoomEvents { get; private set; }
        public Guid RoomId { get; private set; }
    }
}
