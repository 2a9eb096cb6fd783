using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters
{
    /// <summary>
    /// The ticket an automation target stands for: a ticket itself, or the ticket of a ticket
    /// event.
    /// </summary>
    public class ToTicketConverter : ITargetConverter<Ticket, Ticket>, ITargetConverter<TicketEvent, Ticket>
    {
        public Ticket GetTicket(Ticket target)
        {
            return target;
        }

        public Ticket GetTicket(TicketEvent target)
        {
            return target.Ticket;
        }
    }
}
