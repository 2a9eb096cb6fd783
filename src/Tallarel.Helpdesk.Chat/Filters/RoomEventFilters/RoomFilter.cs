/*
 * Builds a predicate that keeps room events belonging to the room with the given id.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class RoomFilter : IFilter<RoomEvent>
    {
        private readonly Guid _roomId;

        public RoomFilter(Guid roomId)
        {
            _roomId = roomId;
        }

        public Expression<Func<RoomEvent, bool>> Filter
        {
            // The match is on the event's Room id, so an event whose Room is null cannot match
            // when run in memory.
            get { return e => e.Room.Id == _roomId; }
        }
    }
}
