/*
 * Keeps tickets in which any of the given user ids appears as requester, assignee or watcher. A
 * single id is compared directly, while several ids are tested with Contains and, for watchers,
 * with Intersect.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class RelatedFilter : IFilter<Ticket>
    {
        private readonly int[] _ids;

        public RelatedFilter(int[] ids)
        {
            _ids = ids;
        }

        public Expression<Func<Ticket, bool>> Filter
        {
            get
            {
                // For ids [5], a ticket matches when its requester is 5, its assignee is 5, or any
                // watcher has id 5. Any one of the three is enough.
                if (_ids.Length == 1)
                {
                    int id = _ids[0];
                    return
                        ticket =>
                        ticket.Requester.Id == id ||
                        ticket.Assignee.Id == id ||
                        ticket.Watchers.Select(w => w.Id).Contains(id);
                }
                // An empty array reaches this branch and matches no ticket, because Contains and
                // Intersect find nothing.
                return
                    ticket =>
                    _ids.Contains(ticket.Requester.Id) ||
                    _ids.Contains(ticket.Assignee.Id) ||
                    ticket.Watchers.Select(w => w.Id).Intersect(_ids).Any();
            }
        }
    }
}
