/*
 * Pushes a UserUpdatedEvent to SignalR clients with the update's origin and user id, so clients
 * learn which user changed but receive none of the changed values from this handler.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalROnUserUpdated : IHandle<UserUpdated>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnUserUpdated(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(UserUpdated domainEvent)
        {
            _context.TrigerEvent(new UserUpdatedEvent(domainEvent.Origin, domainEvent.UserId));
        }
    }
}
