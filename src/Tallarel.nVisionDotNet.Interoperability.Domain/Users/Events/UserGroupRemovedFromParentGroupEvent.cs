/*
 * Domain event recording that a group left a parent group; UserGroup raises it only when the group
 * was actually in MemberOf.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserGroupRemovedFromParentGroupEvent : UserDomainEvent
    {
        public int ParentGroupId { get; private set; }

        protected UserGroupRemovedFromParentGroupEvent() : base() { }

        public UserGroupRemovedFromParentGroupEvent(int id, int parentGroupId) : base(id)
        {
            ParentGroupId = parentGroupId;
        }
    }
}
