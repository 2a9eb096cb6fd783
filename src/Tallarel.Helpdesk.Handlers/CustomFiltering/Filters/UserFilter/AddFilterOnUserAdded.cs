/*
 * Subscribes to UserAdded, but Handle is empty, so adding a user creates no filter.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Users.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.UserFilter
{
    public class AddFilterOnUserAdded :
        IHandle<UserAdded>
    {
        public void Handle(UserAdded domainEvent)
        {
        }
    }
}
