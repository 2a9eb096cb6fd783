/*
 * Counts current tickets per TicketStatus value by giving the shared grouping base a key selector
 * that reads each ticket's Status; the base applies the filters and builds the counts.
 */
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using System;
using System.Linq.Expressions;

namespace Tallarel.Helpdesk.Application.Tickets.Stats.Current.ByStatus
{

    public class TicketByStatusStatsService : ACurrentByGroupTicketStats<TicketStatus>, ITicketByStatusStatsService
    {
        public TicketByStatusStatsService(ITicketRepository ticketRepository) : base(ticketRepository)
        {
        }

        protected override Expression<Func<Ticket, TicketStatus>> GroupByExpression
        {
            get { return t => t.Status; }
        }
    }
}
