/*
 * Counts current tickets per priority Guid by giving the shared grouping base a key selector that
 * reads each ticket's Priority.Id; the base applies the filters and builds the counts.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current.ByPriority
{

    public class TicketByPriorityStatsService : ACurrentByGroupTicketStats<Guid>, ITicketByPriorityStatsService
    {
        public TicketByPriorityStatsService(ITicketRepository ticketRepository) : base(ticketRepository)
        {
        }

        protected override Expression<Func<Ticket, Guid>> GroupByExpression
        {
            get { return t => t.Priority.Id; }
        }
    }

}
