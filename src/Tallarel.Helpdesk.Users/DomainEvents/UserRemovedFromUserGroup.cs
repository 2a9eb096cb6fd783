/*
 * Domain event pairing a user id with the id of the user group the user was taken out of.
 */
using Tallarel.HelpDesk.Domain.Model.EventBus;

namespace Tallarel.Helpdesk.Users.DomainEvents
{
    public class UserRemovedFromUserGroup : IDomainEvent
    {
        public UserRemovedFromUserGroup(int userId, int userGroupId)
        {
            UserId = userId;
            UserGroupId = userGroupId;
        }

        public int UserGroupId { get; private set; }

        public int UserId { get; private set; }
    }
}
