/*
 * Domain event marking the creation of the user whose id it carries.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserCreatedEvent : UserDomainEvent
    {
        protected UserCreatedEvent() : base() { }
        public UserCreatedEvent(int id) : base(id) { }
    }
}
