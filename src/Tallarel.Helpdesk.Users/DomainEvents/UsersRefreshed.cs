/*
 * Domain event with no data that only signals users were refreshed.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UsersRefreshed : IDomainEvent
    {
    }
}
