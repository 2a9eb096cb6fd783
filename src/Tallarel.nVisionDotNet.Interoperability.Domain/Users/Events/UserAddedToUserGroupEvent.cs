/*
 * Domain event recording that a user joined a group: the base carries the user's id, and this
 * class adds the group's id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserAddedToUserGroupEvent : UserDomainEvent
    {
        public int UserGroupId { get; private set; }

        protected UserAddedToUserGroupEvent() : base() { }

        public UserAddedToUserGroupEvent(int id, int userGroupId) : base(id)
        {
            UserGroupId = userGroupId;
        }
    }
}
