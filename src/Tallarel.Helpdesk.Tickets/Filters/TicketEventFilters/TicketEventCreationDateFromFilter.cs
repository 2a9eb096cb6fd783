/*
 * Matches ticket events created at or after the start of a chosen date range.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketEventFilters {
    public class TicketEventCreationDateFromFilter : IFilter<TicketEvent> {
        private readonly DateFilterType _dateFilterType;

        public TicketEventCreationDateFromFilter(DateFilterType dateFilterType) {
            _dateFilterType = dateFilterType;
        }

        public Expression<Func<TicketEvent, bool>> Filter {
            get {
                // The start date is computed on every read of Filter, not at construction, and
                // enters the expression as a fixed value; an event created at exactly that instant
                // matches.
                var sinceDate = _dateFilterType.GetSinceDate();
                return ticketEvent => ticketEvent.CreationDate >= sinceDate;
            }
        }
    }
}
