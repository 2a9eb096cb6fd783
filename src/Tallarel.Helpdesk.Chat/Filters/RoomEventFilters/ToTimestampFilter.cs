/*
 * Builds a predicate that keeps room events created at or before a given moment.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class ToTimestampFilter : IFilter<RoomEvent>
    {
        private readonly DateTime _to;
        public ToTimestampFilter(DateTime to)
        {
            _to = to;
        }
        public Expression<Func<RoomEvent, bool>> Filter
        {
            get
            {
                // The comparison is inclusive: with _to at 12:00, an event created at exactly
                // 12:00 is kept.
                return e => e.CreationDate <= _to;
            }
        }
    }
}
