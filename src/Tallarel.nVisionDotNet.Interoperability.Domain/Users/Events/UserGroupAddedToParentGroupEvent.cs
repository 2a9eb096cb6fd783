/*
 * Domain event recording that a group joined a parent group; it derives from UserDomainEvent and
 * uses the child group's id as its entity id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserGroupAddedToParentGroupEvent : UserDomainEvent
    {
        public int ParentGroupId { get; private set; }

        protected UserGroupAddedToParentGroupEvent() : base() { }

        public UserGroupAddedToParentGroupEvent(int id, int parentGroupId) : base(id)
        {
            ParentGroupId = parentGroupId;
        }
    }
}
