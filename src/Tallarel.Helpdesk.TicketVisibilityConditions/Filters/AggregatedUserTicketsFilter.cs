/*
 * Folds the Filter expressions of several ticket filters into a single expression using
 * OrExpressionsAggregator.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.nVision.Web.DomainCore.Filtering;

namespace Tallarel.Helpdesk.TicketVisibilityConditions.Filters
{
    internal class AggregatedUserTicketsFilter : IFilter<Ticket>
    {
        public AggregatedUserTicketsFilter(IEnumerable<IFilter<Ticket>> filters)
        {
            // The combined expression is computed once here and stored in a get-only property, so
            // it is not rebuilt on later reads.
            Filter = new OrExpressionsAggregator<Ticket>(filters.Select(f => f.Filter)).Aggregate();
        }

        public Expression<System.Func<Ticket, bool>> Filter { get; }
    }
}
