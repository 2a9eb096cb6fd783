/*
 * A ticket filter matching one TicketStatus value and reporting the Status kind of ticket filter;
 * the protected constructor leaves the status at its default.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets
{
    public class TicketStatusFilter : Filter
    {
        public TicketStatusFilter(TicketStatus ticketStatus)
        {
            TicketStatus = ticketStatus;
        }
        protected TicketStatusFilter()
        {
        }

        public override FilterType FilterType => new FilterType(TicketFilterType.Status);

        public TicketStatus TicketStatus { get; protected set; }
    }
}
