/*
 * Keeps tickets created on or after a cut-off date, as a predicate expression over Ticket that can
 * be composed into a query. The cut-off comes from the DateFilterType supplied at construction.
 */
using System;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Tickets.Filters.TicketFilters
{
    public class CreationDateFilter : IFilter<Ticket>
    {
        private readonly DateFilterType _dateFilterType;

        public CreationDateFilter(DateFilterType dateFilterType)
        {
            _dateFilterType = dateFilterType;
        }
        public Expression<Func<Ticket, bool>> Filter
        {
            get
            {
                // The cut-off is computed on every read of Filter, not once in the constructor, so
                // a filter object reused later gets a fresh date.
                DateTime sinceDate = _dateFilterType.GetSinceDate();
                return t => t.CreationDate >= sinceDate;
            }
        }
    }
}
