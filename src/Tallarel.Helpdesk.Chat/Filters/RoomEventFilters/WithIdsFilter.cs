/*
 * Builds a predicate that keeps room events whose id appears in a given set of ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Chat;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Chat.Filters.RoomEventFilters
{
    public class WithIdsFilter : IFilter<RoomEvent>
    {
        private readonly IEnumerable<Guid> _ids;

        public WithIdsFilter(IEnumerable<Guid> ids)
        {
            // The sequence is kept as given, not copied, so its contents at query time decide the
            // result. An empty sequence matches no event.
            _ids = ids;
        }

        public Expression<Func<RoomEvent, bool>> Filter
        {
            get { return re => _ids.Contains(re.Id); }
        }
    }
}
