/*
 * Common base for user-group events: it passes the group id and the fixed label "User" to
 * DomainEvent<int>.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public abstract class UserGroupDomainEvent : DomainEvent<int>
    {
        protected UserGroupDomainEvent() : base() { }

        protected UserGroupDomainEvent(int entityId) : base(entityId, "User")
        {

        }
    }
}
