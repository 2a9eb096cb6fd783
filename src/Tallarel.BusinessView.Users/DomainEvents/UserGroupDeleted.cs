/*
 * Domain event carrying only a user group id, set once in the constructor.
 */
using Tallarel.BusinessView.Domain.Model.EventBus;

namespace Tallarel.BusinessView.Users.DomainEvents
{
    public class UserGroupDeleted : IDomainEvent
    {
        public UserGroupDeleted(int groupId)
        {
            GroupId = groupId;
        }

        public int GroupId { get; private set; }
    }
}
