/*
 * Sends SignalR clients a UserRemovedEvent with the removal's origin and the removed user's id,
 * the same event type the account-merge handler sends for MergedUserId.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalROnUserRemoved : IHandle<UserRemoved>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnUserRemoved(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(UserRemoved domainEvent)
        {
            _context.TrigerEvent(new UserRemovedEvent(domainEvent.Origin, domainEvent.UserId));
        }
    }
}
