/*
 * Collects optional room-event criteria and turns each one that has a value into exactly one
 * filter. The criteria can be set directly or copied from RoomEventFilterParams. Filters are
 * yielded in a fixed order: room, sender, read, not read, from, to, event types. A fresh instance
 * from the parameterless constructor yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Chat.Filters.RoomEventFilters;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class RoomEventSpecification : ISpecification<RoomEvent>
    {
        public RoomEventSpecification() { }

        /// <summary>
        /// A null filterParams leaves every criterion null, so only the room filter is produced.
        /// </summary>
        public RoomEventSpecification(Guid roomId, RoomEventFilterParams filterParams)
        {
            RoomId = roomId;

            From = filterParams?.From;
            To = filterParams?.To;
            MessagesNotReadByUser = filterParams?.MessagesNotReadByUser;
            MessagesReadByUser = filterParams?.MessagesReadByUser;
            MessagesSentByUser = filterParams?.MessagesSentByUser;
            RoomEventTypes = filterParams?.RoomEventTypes;
        }

        public DateTime? From { get; set; }
        public int? MessagesNotReadByUser { get; set; }
        public int? MessagesReadByUser { get; set; }
        public int? MessagesSentByUser { get; set; }
        public Guid? RoomId { get; set; }
        public DateTime? To { get; set; }
        public RoomEventType[] RoomEventTypes { get; set; }

        public IEnumerable<IFilter<RoomEvent>> AsEnumerableFilters()
        {
            if (RoomId.HasValue)
                yield return new RoomFilter(RoomId.Value);

            if (MessagesSentByUser.HasValue)
                yield return new MessageSentByUserFilter(MessagesSentByUser.Value);

            // The read and not-read values are user ids, because their filters compare them with
            // the ids in NotReadByUser.
            if (MessagesReadByUser.HasValue)
                yield return new MessageReadByUserFilter(MessagesReadByUser.Value);

            if (MessagesNotReadByUser.HasValue)
                yield return new MessageNotReadByUserFilter(MessagesNotReadByUser.Value);

            if (From.HasValue)
                yield return new FromTimestampFilter(From.Value);

            if (To.HasValue)
                yield return new ToTimestampFilter(To.Value);

            // An empty array is treated like null and adds no type filter.
            if (RoomEventTypes != null && RoomEventTypes.Any())
                yield return new RoomEventTypeFilter(RoomEventTypes);
        }
    }
}
