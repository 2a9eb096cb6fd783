/*
 * Domain event recording that a user left a group: the base carries the user's id, and this class
 * adds the group's id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserRemovedFromUserGroupEvent : UserDomainEvent
    {
        public int UserGroupId { get; private set; }

        protected UserRemovedFromUserGroupEvent() : base() { }

        public UserRemovedFromUserGroupEvent(int id, int userGroupId) : base(id)
        {
            UserGroupId = userGroupId;
        }
    }
}
