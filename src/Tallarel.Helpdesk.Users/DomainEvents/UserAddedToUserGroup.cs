/*
 * Domain event pairing a user id with the id of the user group the user was added to.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserAddedToUserGroup : IDomainEvent
    {
        public UserAddedToUserGroup(int userId, int userGroupId)
        {
            UserId = userId;
            UserGroupId = userGroupId;
        }

        public int UserGroupId { get; private set; }

        public int UserId { get; private set; }
    }
}
