/*
 * Holds the REST shape of a started VNC session event, with only the fixed event type.
 */
using Tallarel.Helpdesk.DomainModel.TicketEvents;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketStartedVncSessionEventRest : TicketEventRest
    {
        public TicketStartedVncSessionEventRest() : base(TicketEventType.TicketStartedVNCSession) { }
    }
}
