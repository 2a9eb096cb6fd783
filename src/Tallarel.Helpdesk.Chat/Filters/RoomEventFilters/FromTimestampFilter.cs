/*
 * Keeps room events created at or after a given instant. The bound is inclusive, so an event
 * stamped exactly at From passes.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class FromTimestampFilter : IFilter<RoomEvent>
    {
        private readonly DateTime _from;

        public FromTimestampFilter(DateTime from)
        {
            _from = from;
        }

        public Expression<Func<RoomEvent, bool>> Filter => e => e.CreationDate >= _from;
    }
}
