/*
 * Keeps tickets whose related device id is in the given set. Tickets with no related device are
 * rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class RelatedDeviceFilter : IFilter<Ticket>
    {
        private readonly IEnumerable<int> _ids;

        public RelatedDeviceFilter(IEnumerable<int> ids)
        {
            _ids = ids;
        }

        /// <summary>
        /// The null check comes first so Id is never read on a missing device. _ids is enumerated
        /// when the predicate runs, not at construction.
        /// </summary>
        public Expression<Func<Ticket, bool>> Filter => ticket => ticket.RelatedDevice != null && _ids.Contains(ticket.RelatedDevice.Id);
    }
}
