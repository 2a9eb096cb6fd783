/*
 * Carries optional room-event criteria that RoomEventSpecification copies one to one. A null
 * property, or a null or empty RoomEventTypes array, adds no filter there.
 */
using System;
using System.ComponentModel;
using Tallarel.Core.Domain.Helper;
using Tallarel.Helpdesk.DomainModel.Chat.RoomEvents;

namespace Tallarel.Helpdesk.Chat.Filters
{
    [TypeConverter(typeof(GenericFromJsonConverter<RoomEventFilterParams>))]
    public class RoomEventFilterParams
    {
        public DateTime? From { get; set; }
        public int? MessagesNotReadByUser { get; set; }
        public int? MessagesReadByUser { get; set; }
        public int? MessagesSentByUser { get; set; }
        public DateTime? To { get; set; }
        public RoomEventType[] RoomEventTypes { get; set; }
    }
}
