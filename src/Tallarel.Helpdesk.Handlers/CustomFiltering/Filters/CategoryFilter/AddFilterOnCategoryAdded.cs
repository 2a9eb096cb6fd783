/*
 * Handles a CategoryAdded event by reloading the category from its id and building two filters for
 * it, one for tickets and one for articles. Both filters are added before one SaveChanges call, so
 * they go into the same commit. If a NotFoundException for the category leaves the try block, the
 * handler returns without saving.
 */
using Tallarel.Core.Domain;
using Tallarel.Core.Domain.Interface.EventBus;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.Categories.DomainEvents;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;
using Tallarel.nVision.Web.Exceptions;

namespace Tallarel.Helpdesk.Handlers.CustomFiltering.Filters.CategoryFilter
{
    public class AddFilterOnCategoryAdded : IHandle<CategoryAdded>
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly IFilterService _filterService;
        private readonly IUnitOfWork _unitOfWork;


        public AddFilterOnCategoryAdded(ICategoryRepository categoryRepository,
                                        IFilterService filterService,
                                        IUnitOfWork unitOfWork)
        {
            _categoryRepository = categoryRepository;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
        }


        public void Handle(CategoryAdded domainEvent)
        {
            try
            {
                // The event carries only the id, so the category is loaded here. A category that
                // no longer exists is handled by the catch below.
                var category = _categoryRepository.Get(domainEvent.Id);
                var ticketCategoryFilter = new TicketCategoryFilter(category);
                var articleCategoryFilter = new ArticleCategoryFilter(category);

                // Both filters are added before SaveChanges runs once, so they are committed
                // together.
                _filterService.AddFilter(ticketCategoryFilter);
                _filterService.AddFilter(articleCategoryFilter);

                _unitOfWork.SaveChanges();
            }
            catch (NotFoundException<DomainModel.Category>)
            {
                // A missing category leaves nothing to filter on, so the handler ends quietly
                // instead of letting the exception reach its caller.
                return;
            }
        }
    }
}
