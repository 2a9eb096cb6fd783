/*
 * Announces a newly added user to SignalR clients by triggering a UserAddedEvent with the domain
 * event's origin and user id; nothing is read from or written to storage.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalROnUserAdded : IHandle<UserAdded>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnUserAdded(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(UserAdded domainEvent)
        {
            _context.TrigerEvent(new UserAddedEvent(domainEvent.Origin, domainEvent.UserId));
        }
    }
}
