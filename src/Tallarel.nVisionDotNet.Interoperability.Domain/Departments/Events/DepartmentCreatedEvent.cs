/*
 * Raised by Department.Create, and by Update on a deleted department; it carries only the id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Events
{
    public class DepartmentCreatedEvent : DepartmentDomainEvent
    {
        protected DepartmentCreatedEvent() { }

        public DepartmentCreatedEvent(int id) : base(id) { }
    }
}
