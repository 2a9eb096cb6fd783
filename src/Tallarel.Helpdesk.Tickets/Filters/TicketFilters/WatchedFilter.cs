/*
 * Supplies a predicate keeping tickets that have at least one watcher whose id is among the
 * watcher ids given to the constructor.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.nVision.Web.DomainCore;
using TicketModel = Tallarel.Helpdesk.DomainModel.Tickets.Ticket;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class WatchedFilter : IFilter<TicketModel>
    {
        private readonly int[] _watcherIds;

        public WatchedFilter(int[] watcherIds)
        {
            _watcherIds = watcherIds;
        }

        public Expression<Func<TicketModel, bool>> Filter
        {
            get
            {
                // One id is tested directly against each ticket's watcher ids; otherwise every
                // watcher is checked against the array, so an empty array matches no ticket.
                if (_watcherIds.Length == 1)
                {
                    var watcherId = _watcherIds.First();
                    return t => t.Watchers.Select(w => w.Id).Contains(watcherId);
                }
                else
                {
                    return t => t.Watchers.Any(w => _watcherIds.Contains(w.Id));
                }
            }
        }
    }
}
