/*
 * Handles a PriorityAdded event by loading the priority by id, wrapping it in a ticket priority
 * filter and adding that filter before committing. Unlike the category handler, it creates no
 * article filter. A NotFoundException for the priority ends the handler without saving.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.Helpdesk.Priorities;
using Tallarel.Helpdesk.Priorities.DomainEvents;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.PriorityFilter
{
    public class AddFilterOnPriorityAdded : IHandle<PriorityAdded>
    {
        private readonly IFilterService _filterService;
        private readonly IPriorityRepository _priorityRepository;
        private readonly IUnitOfWork _unitOfWork;


        public AddFilterOnPriorityAdded(IPriorityRepository priorityRepository,
                                        IFilterService filterService,
                                        IUnitOfWork unitOfWork)
        {
            _priorityRepository = priorityRepository;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
        }


        public void Handle(PriorityAdded domainEvent)
        {
            try
            {
                // The event holds only the id, so the priority is reloaded. A missing priority is
                // handled by the catch below.
                var priority = _priorityRepository.Get(domainEvent.Id);
                // Priorities get only a ticket filter. There is no article counterpart here.
                var newPriorityFilter = new TicketPriorityFilter(priority);
                _filterService.AddFilter(newPriorityFilter);

                _unitOfWork.SaveChanges();
            }
            catch (NotFoundException<DomainModel.Priority>)
            {
                // With no priority there is nothing to filter on, so the handler returns and the
                // exception does not reach the caller.
                return;
            }
        }
    }
}
