/*
 * Turns optional room-event filter parameters into a lazy sequence of filters for one room,
 * yielding each filter only when its parameter is set. The constructor copies the values from
 * RoomEventFilterParams. A null params object leaves every filter value except RoomId null. It
 * also keeps a flag that is handed to the read and not-read filters. A caller enumerates
 * AsEnumerableFilters to apply the filters, which come in this order: room, sent, read, not read,
 * from, to, event types.
 */
using Tallarel.Helpdesk.DomainModel.Chat;
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;
using Tallarel.nVision.Web.DomainCore;
using System.Linq;
using Tallarel.Helpdesk.Chat.Filters.RoomEventFilters;

namespace Tallarel.Helpdesk.Chat.Filters
{
    public class ConnectProAdminRoomEventSpecification : ISpecification<RoomEvent>
    {
        /// <summary>
        /// Because roomId is a non-nullable Guid, a null filterParams still leaves the room filter
        /// active, unless RoomId is later set to null.
        /// </summary>
        public ConnectProAdminRoomEventSpecification(Guid roomId, RoomEventFilterParams filterParams, bool roomConversationStatusExists)
        {
            RoomId = roomId;
            From = filterParams?.From;
            To = filterParams?.To;
            MessagesNotReadByUser = filterParams?.MessagesNotReadByUser;
            MessagesReadByUser = filterParams?.MessagesReadByUser;
            MessagesSentByUser = filterParams?.MessagesSentByUser;
            RoomEventTypes = filterParams?.RoomEventTypes;
            _roomConversationStatusExists = roomConversationStatusExists;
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
            {
                yield return new RoomFilter(RoomId.Value);
            }
            if (MessagesSentByUser.HasValue)
            {
                yield return new MessageSentByUserFilter(MessagesSentByUser.Value);
            }

            if (MessagesReadByUser.HasValue)
            {
                // The roomConversationStatusExists flag from the constructor is passed unchanged
                // to both read-state filters; what it changes is decided inside those filters.
                yield return new MessageReadByConnectProAdminFilter(MessagesReadByUser.Value, _roomConversationStatusExists);
            }

            if (MessagesNotReadByUser.HasValue)
            {
                yield return new MessageNotReadByConnectProAdminFilter(MessagesNotReadByUser.Value, _roomConversationStatusExists);
            }

            if (From.HasValue)
            {
                yield return new FromTimestampFilter(From.Value);
            }

            if (To.HasValue)
            {
                yield return new ToTimestampFilter(To.Value);
            }

            // An empty array is treated like null and adds no event-type filter.
            if (RoomEventTypes != null && RoomEventTypes.Any())
            {
                yield return new RoomEventTypeFilter(RoomEventTypes);
            }
        }

        /// <summary>
        /// Set only at construction; unlike the public filter values it cannot be changed
        /// afterwards.
        /// </summary>
        private readonly bool _roomConversationStatusExists;
    }
}
