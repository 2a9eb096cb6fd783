/*
 * Carries the changed properties of a user group as old and new pairs. UserGroup.Update fills only
 * the properties whose values differ and leaves every unchanged one null.
 */
using Tallarel.nVisionDotNet.Common.Domain.Updates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Users.Events
{
    public class UserGroupUpdatedEvent : UserGroupDomainEvent
    {
        public PropertyUpdated<string>? Name { get; init; }

        public PropertyUpdated<string>? Description { get; init; }

        public PropertyUpdated<int?>? IdSupervisor { get; init; }

        public PropertyUpdated<bool>? HasSupervisorAccessToProductivity { get; init; }

        public PropertyUpdated<bool>? IsImportedFromActiveDirectory { get; init; }

        protected UserGroupUpdatedEvent() : base() { }

        public UserGroupUpdatedEvent(int userGroupId) : base(userGroupId)
        {

        }
    }
}
