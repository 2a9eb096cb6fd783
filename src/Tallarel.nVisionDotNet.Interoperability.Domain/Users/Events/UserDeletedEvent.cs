/*
 * Domain event marking the deletion of the user whose id it carries.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserDeletedEvent : UserDomainEvent
    {
        protected UserDeletedEvent() : base() { }
        public UserDeletedEvent(int id) : base(id) { }
    }
}
