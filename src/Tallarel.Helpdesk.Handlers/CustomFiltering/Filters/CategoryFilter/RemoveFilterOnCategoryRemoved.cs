/*
 * Handles a CategoryRemoved event by asking the filter service to remove the category filter for
 * the event's id, then commits the change.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Helpdesk.CustomFiltering.Filters;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.CategoryFilter
{
    public class RemoveFilterOnCategoryRemoved : IHandle<CategoryRemoved>
    {
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;


        public RemoveFilterOnCategoryRemoved(IFilterService filterService,
                                             IUnitOfWork unitOfWork)
        {
            _filterService = filterService;
            _unitOfWork = unitOfWork;
        }


        public void Handle(CategoryRemoved domainEvent)
        {
            // Only the id is used, so unlike the add handler no category is loaded and no
            // not-found case is caught.
            _filterService.RemoveCategoryFilter(domainEvent.Id);

            _unitOfWork.SaveChanges();
        }
    }
}
