/*
 * Turns a UserTicketVisibilitySettingsChanged domain event into a SignalR
 * UserTicketVisibilityUpdatedEvent. It loads the changed settings from the repository by the ids
 * the event carries, takes the owning user's id from them, and triggers the event with the domain
 * event's origin. It writes nothing, so no unit of work is involved.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.UserTicketVisibilitySettings;
using Tallarel.Helpdesk.TicketVisibilityConditions;
using Tallarel.Helpdesk.TicketVisibilityConditions.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.UserTicketVisibilitySettings
{
    public class
        NotifyViaSignalROnTicketVisibilitySettingsChanged : IHandle<UserTicketVisibilitySettingsChanged>
    {
        private readonly ISignalRContext _context;
        private readonly IUserTicketVisibilitySettingsRepository _ticketVisibilitySettingsRepository;

        public NotifyViaSignalROnTicketVisibilitySettingsChanged(
            IUserTicketVisibilitySettingsRepository ticketVisibilitySettingsRepository,
            ISignalRContext context)
        {
            _ticketVisibilitySettingsRepository = ticketVisibilitySettingsRepository;
            _context = context;
        }

        public void Handle(UserTicketVisibilitySettingsChanged domainEvent)
        {
            // Get takes the event's ids and returns a settings object whose User identifies whom
            // to notify.
            var settings = _ticketVisibilitySettingsRepository.Get(domainEvent.TicketVisibilitySettingsIds);

            var signalrEvent = new UserTicketVisibilityUpdatedEvent(settings.User.Id, domainEvent.Origin);

            _context.TrigerEvent(signalrEvent);
        }
    }
}
