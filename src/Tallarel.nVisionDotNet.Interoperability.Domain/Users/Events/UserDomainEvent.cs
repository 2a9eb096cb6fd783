/*
 * Common base for user events: it passes the entity id and the fixed label "User" to
 * DomainEvent<int>.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public abstract class UserDomainEvent : DomainEvent<int>
    {
        protected UserDomainEvent() : base() { }

        protected UserDomainEvent(int entityId) : base(entityId, "User")
        {

        }
    }
}
