/*
 * Domain event that carries only the id of a user and signals that an activation notification is
 * needed.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserActivatedNotificationRequired : IDomainEvent
    {
        public UserActivatedNotificationRequired(int userId)
        {
            UserId = userId;
        }

        public int UserId { get; private set; }
    }
}
