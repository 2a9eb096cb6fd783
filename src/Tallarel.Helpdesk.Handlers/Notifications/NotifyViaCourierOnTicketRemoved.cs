using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Tickets.DomainEvents;
using Tallarel.Helpdesk.Tickets.Remote;

namespace Tallarel.Helpdesk.Handlers.Notifications
{
    /// <summary>
    /// Tells nVision that a ticket is gone, by the display number its agents know it by.
    /// </summary>
    public class NotifyViaCourierOnTicketRemoved : IHandle<TicketRemoved>
    {
        private readonly ITicketsRemoteModule _ticketsRemoteModule;

        public NotifyViaCourierOnTicketRemoved(ITicketsRemoteModule ticketsRemoteModule)
        {
            _ticketsRemoteModule = ticketsRemoteModule;
        }

        public void Handle(TicketRemoved domainEvent)
        {
            _ticketsRemoteModule.NotifyTicketRemoved(domainEvent.DisplayId);
        }
    }
}
