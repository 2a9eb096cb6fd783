using Tallarel.Helpdesk.Automations.Tickets.TicketActions.Exceptions;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters
{
    /// <summary>
    /// Hands on the target's ticket only while it is not closed; a closed ticket refuses the
    /// action.
    /// </summary>
    public class ToUnclosedTicketConverter<T> : ITargetConverter<T, Ticket>
    {
        private readonly ITargetConverter<T, Ticket> _targetConverter;

        public ToUnclosedTicketConverter(ITargetConverter<T, Ticket> targetConverter)
        {
            _targetConverter = targetConverter;
        }

        public Ticket GetTicket(T target)
        {
            var ticket = _targetConverter.GetTicket(target);
            if (ticket.Status == TicketStatus.Closed)
            {
                throw new TicketClosedCannotExecuteActionException(ticket.Id);
            }

            return ticket;
        }
    }
}
