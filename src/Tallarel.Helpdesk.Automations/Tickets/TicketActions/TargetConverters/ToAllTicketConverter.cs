using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Tickets.TicketActions.TargetConverters
{
    /// <summary>
    /// Hands on the target's ticket whatever its status, for actions that may run on closed
    /// tickets too.
    /// </summary>
    public class ToAllTicketConverter<T> : ITargetConverter<T, Ticket>
    {
        private readonly ITargetConverter<T, Ticket> _targetConverter;

        public ToAllTicketConverter(ITargetConverter<T, Ticket> targetConverter)
        {
            _targetConverter = targetConverter;
        }

        public Ticket GetTicket(T target)
        {
            return _targetConverter.GetTicket(target);
        }
    }
}
