/*
 * Matches tickets whose DisplayId equals the number given at construction, exposed as an
 * expression for repository queries.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search.Filters.Tickets
{
    public class DisplayIdFilter : IFilter<Ticket>
    {
        private readonly int _displayId;

        public DisplayIdFilter(int displayId)
        {
            _displayId = displayId;
        }

        public Expression<Func<Ticket, bool>> Filter => t => t.DisplayId == _displayId;
    }
}
