/*
 * Subscribes to DepartmentAdded, but Handle has an empty body, so the event changes no filters.
 */
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.DepartmentFilter
{
    public class AddFilterOnDepartmentAdded :
        IHandle<DepartmentAdded>
    {
        public void Handle(DepartmentAdded domainEvent)
        {
        }
    }
}
