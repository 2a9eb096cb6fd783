/*
 * Counts current tickets per category Guid by giving the shared grouping base a key selector that
 * reads each ticket's Category.Id; the base applies the filters and builds the counts.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current.ByCategory
{
    public class TicketsByCategoryStatsService : ACurrentByGroupTicketStats<Guid>, ITicketsByCategoryStatsService
    {
        public TicketsByCategoryStatsService(ITicketRepository ticketRepository) : base(ticketRepository)
        {
        }

        protected override Expression<Func<Ticket, Guid>> GroupByExpression
        {
            get { return t => t.Category.Id; }
        }
    }
}
