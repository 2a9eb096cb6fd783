/*
 * Tells SignalR clients about an account merge by sending MergedUserId in a UserRemovedEvent, the
 * same event type used for plain user removals, together with the merge's origin.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.SignalR;
using Tallarel.Helpdesk.SignalR.SignalREvents.Users;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.Users
{
    public class NotifyViaSignalROnUserMerged : IHandle<UserAccountMerged>
    {
        private readonly ISignalRContext _context;

        public NotifyViaSignalROnUserMerged(ISignalRContext context)
        {
            _context = context;
        }

        public void Handle(UserAccountMerged domainEvent)
        {
            _context.TrigerEvent(new UserRemovedEvent(domainEvent.Origin, domainEvent.MergedUserId));
        }
    }
}
