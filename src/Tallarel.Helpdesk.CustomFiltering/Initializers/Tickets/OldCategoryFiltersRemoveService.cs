/*
 * Removes ticket category filters that no longer point at a live category, asking the filter
 * service to remove each one by category id, then saves the unit of work once. A category counts
 * as live only when the repository returns it and it is not marked deleted.
 */
using Tallarel.Core.Domain;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Tickets;

using Tallarel.nVision.Web.DomainCore.Logging;

using System;
using System.Linq;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Tickets
{
    public class OldCategoryFiltersRemoveService : ICustomFilteringInitializer
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public OldCategoryFiltersRemoveService(ICustomFilteringContext context,
            ICategoryRepository categoryRepository,
            IFilterService filterService,
            IUnitOfWork unitOfWork,
            ILoggerFactory loggerFactory)
        {
            _context = context;
            _categoryRepository = categoryRepository;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            var filters = _context.Filters.OfType<TicketCategoryFilter>();
            var allCategories = _categoryRepository.GetAll();

            var classficationFiltersToRemove = filters.GroupJoin(allCategories,
                filter => filter.Category.Id,
                category => category.Id,
                (filter, categories) => new { filter, hasCategories = categories.Any(c => !c.Deleted) })
                .Where(joined => !joined.hasCategories)
                .Select(joined => joined.filter)
                .ToList();
           
            _logger.Info(string.Format("Category filters to remove: {0}", classficationFiltersToRemove.Count));

            foreach(var filter in classficationFiltersToRemove)
            {
                _filterService.RemoveCategoryFilter(filter.Category.Id);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
