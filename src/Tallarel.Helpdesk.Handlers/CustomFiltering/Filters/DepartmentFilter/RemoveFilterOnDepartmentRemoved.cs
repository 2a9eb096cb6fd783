/*
 * Handles a DepartmentRemoved event by removing the department filter keyed by the event's id,
 * then commits the change with SaveChanges.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DevicesAndDepartments.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.DepartmentFilter
{
    public class RemoveFilterOnDepartmentRemoved : IHandle<DepartmentRemoved>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;


        public RemoveFilterOnDepartmentRemoved(IFilterService filterService,
                                               IUnitOfWork unitOfWork)
        {
            _filterService = filterService;
            _unitOfWork = unitOfWork;
        }


        public void Handle(DepartmentRemoved domainEvent)
        {
            // Only the id from the event is needed, so no department is loaded before the removal.
            _filterService.RemoveDepartmentFilter(domainEvent.Id);

            _unitOfWork.SaveChanges();
        }
    }
}
