/*
 * Works out the periods during which one user belonged to a room, using that room's events read
 * oldest first. Each UserAddedEvent for the user starts a period, which ends at the first later
 * UserLeftEvent for that user, or at DateTime.MaxValue if none follows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Chat.Filters.RoomEventFilters;
using Tallarel.Helpdesk.Chat.Ordering.RoomEvents;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.HelpDesk.Domain.Chat.Rooms;

namespace Tallarel.Helpdesk.Chat.Rooms
{
    internal class UserRoomPeriodsProvider : IUserRoomPeriodsProvider
    {
        private readonly IRoomEventRepository _repository;

        public UserRoomPeriodsProvider(IRoomEventRepository repository)
        {
            _repository = repository;
        }

        public IEnumerable<ChatUserMemberPeriod> GetInclusivePeriods(Guid roomId, int userId)
        {
            // The method is an iterator, so this query runs only when the caller enumerates the
            // result.
            var roomEvents = _repository
                .Get(filters: new[]
                {
                    new RoomFilter(roomId)
                }, ordering: new CreationDateOrder());

            var userAddedEvents = roomEvents
                .OfType<UserAddedEvent>()
                .Where(x => x.UserAdded.Id == userId)
                .ToList();

            var userLeftEvents = roomEvents
                .OfType<UserLeftEvent>()
                .Where(x => x.UserLeft.Id == userId)
                .ToList();

            foreach (var userAddedEvent in userAddedEvents)
            {
                // The comparison is strict, so a leave stamped at the same instant as the add is
                // ignored; for example, added 10:00, left 11:00, then added 12:00 gives the
                // periods 10:00–11:00 and 12:00–MaxValue.
                var userLeftEvent = userLeftEvents.FirstOrDefault(e => e.CreationDate > userAddedEvent.CreationDate);
                var start = userAddedEvent.CreationDate;
                var end = userLeftEvent?.CreationDate ?? DateTime.MaxValue;

                yield return new ChatUserMemberPeriod(start, end);
            }
        }
    }
}
