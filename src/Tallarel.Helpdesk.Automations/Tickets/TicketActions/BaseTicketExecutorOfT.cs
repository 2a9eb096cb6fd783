/*
 * Base for generic ticket handlers that need the ticket behind a target that is either a ticket or
 * a ticket event. Both helpers branch on the same two cases and throw NotSupportedException for
 * any other type argument.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions
{
    public abstract class BaseTicketExecutor<T>
    {
        protected Guid GetTicketId(T target)
        {
            // The test compares the type parameter, not the runtime type of target, so T must be
            // exactly Ticket or TicketEvent; a type argument derived from either still reaches the
            // throw.
            if (typeof(T) == typeof(Ticket))
            {
                return (target as Ticket).Id;
            }
            if (typeof(T) == typeof(TicketEvent))
            {
                return (target as TicketEvent).Ticket.Id;
            }
            throw new NotSupportedException();
        }

        protected DomainModel.Tickets.Ticket GetTicket(T target)
        {
            if (typeof(T) == typeof(Ticket))
            {
                return target as Ticket;
            }
            if (typeof(T) == typeof(TicketEvent))
            {
                return (target as TicketEvent).Ticket;
            }
            throw new NotSupportedException();
        }
    }
}
