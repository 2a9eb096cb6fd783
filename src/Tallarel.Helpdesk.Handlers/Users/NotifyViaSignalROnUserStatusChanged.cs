/*
 * Relays a chat UserStatusUpdated domain event to SignalR clients as a UserStatusUpdatedEvent,
 * passing through the origin, the user id and the new status unchanged; the handler holds no state
 * beyond the SignalR context.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Chat.DomainEvents;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Users;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalROnUserStatusChanged : IHandle<UserStatusUpdated>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnUserStatusChanged(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(UserStatusUpdated domainEvent)
        {
            _context.TrigerEvent(new UserStatusUpdatedEvent(
                domainEvent.Origin,
                domainEvent.UserId,
                domainEvent.NewStatus));
        }
    }
}
