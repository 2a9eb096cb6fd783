/*
 * Domain event marking the soft deletion of a user group; UserGroup.Delete raises it once per
 * deletion.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserGroupDeletedEvent : UserGroupDomainEvent
    {
        protected UserGroupDeletedEvent() : base() { }
        public UserGroupDeletedEvent(int id) : base(id) { }
    }
}
