/*
 * Handles a PriorityRemoved event by removing the priority filter keyed by the event's id, then
 * commits the change with SaveChanges.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.Priorities.DomainEvents;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.PriorityFilter
{
    public class RemoveFilterOnPriorityRemoved : IHandle<PriorityRemoved>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;


        public RemoveFilterOnPriorityRemoved(IFilterService filterService,
                                             IUnitOfWork unitOfWork)
        {
            _filterService = filterService;
            _unitOfWork = unitOfWork;
        }


        public void Handle(PriorityRemoved domainEvent)
        {
            // Only the event's id is passed on, so the priority itself is never loaded here.
            _filterService.RemovePriorityFilter(domainEvent.Id);

            _unitOfWork.SaveChanges();
        }
    }
}
