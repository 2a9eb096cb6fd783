using System;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions.Exceptions
{
    /// <summary>
    /// An action that changes a ticket was met with a closed ticket.
    /// </summary>
    public class TicketClosedCannotExecuteActionException : ACannotExecuteActionException
    {
        public TicketClosedCannotExecuteActionException(Guid ticketId)
            : base($"Ticket {ticketId} is closed, the action cannot be executed.")
        {
            TicketId = ticketId;
        }

        public Guid TicketId { get; }
    }
}
