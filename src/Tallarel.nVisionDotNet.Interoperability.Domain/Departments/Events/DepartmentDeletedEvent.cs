/*
 * Raised by the first Department.Delete call; it carries only the department id.
 */
namespace Tallarel.nVisionDotNet.Interoperability.Domain.Departments.Events
{
    public class DepartmentDeletedEvent : DepartmentDomainEvent
    {
        protected DepartmentDeletedEvent() { }

        public DepartmentDeletedEvent(int id) : base(id) { }
    }
}
