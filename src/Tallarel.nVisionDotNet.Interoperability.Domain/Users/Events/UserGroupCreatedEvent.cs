/*
 * Domain event marking that a user group was created, or restored after soft deletion, by
 * UserGroup.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserGroupCreatedEvent : UserGroupDomainEvent
    {
        protected UserGroupCreatedEvent() : base() { }
        public UserGroupCreatedEvent(int id) : base(id) { }
    }
}
