/*
 * Base for department events: the int constructor passes the id and the literal "Department" to
 * DomainEvent<int>.
 */
using Tallarel.nVisionDotNet.Common.Domain.Aggregates;

namespace Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Events
{
	public abstract class DepartmentDomainEvent : DomainEvent<int>
    {
        protected DepartmentDomainEvent() { }
        protected DepartmentDomainEvent(int entityId) : base(entityId, "Department") { }
    }
}
