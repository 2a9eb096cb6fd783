/*
 * Holds a department's name change as an old/new pair. Department.Update raises it only after the
 * name differs, so it always has Name set.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;
using Tallarel.nVisionDotNet.Common.Domain.Updates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Events
{
    public class DepartmentUpdatedEvent : DepartmentDomainEvent
    {
        public PropertyUpdated<string>? Name { get; init; }

        protected DepartmentUpdatedEvent() { }

        public DepartmentUpdatedEvent(int departmentId) : base(departmentId) { }
    }
}
