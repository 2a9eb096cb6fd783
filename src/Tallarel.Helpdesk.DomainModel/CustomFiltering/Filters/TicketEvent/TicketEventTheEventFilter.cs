/*
 * Ticket event filter on one event type, reported under the EventType sub-type. Its public
 * parameterless constructor leaves EventType at its enum default.
 */
using Tallarel.Helpdesk.DomainModel.CustomFiltering.FilterTypes;
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.TicketEvent
{
    public class TicketEventTheEventFilter : Filter
    {
        public TicketEventType EventType { get; protected set; }
        public override FilterType FilterType => new FilterType(TicketEventFilterType.EventType);

        public TicketEventTheEventFilter(TicketEventType ticketEventType)
        {
            EventType = ticketEventType;
        }

        public TicketEventTheEventFilter()
        {
        }
    }
}
