/*
 * Creates a ticket category filter for each category from the repository that no existing category
 * filter refers to, adds each one through the filter service, and saves the unit of work once
 * after all additions.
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
    public class CategoryFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public CategoryFiltersCreationService(ICustomFilteringContext context,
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
            var categories = _categoryRepository.GetAll();

            var categoryFilters = _context.Filters.OfType<TicketCategoryFilter>();

            // The group join pairs each category with the filters that have its id, and an empty
            // group means no filter exists yet: for categories 1, 2 and 3 with filters for 1 and
            // 3, only category 2 is kept.
            var newCategoryFilters = categories.GroupJoin(categoryFilters,
                category => category.Id,
                filter => filter.Category.Id,
                (category, filters) => new { category, filters })
                .Where(joined => !joined.filters.Any())
                .Select(joined => joined.category)
                .ToList()
                .Select(category =>
                {
                    // This Select runs lazily after the ToList, so Count and the foreach each
                    // build their own filter instances; the filters added are the ones created in
                    // the foreach.
                    return new TicketCategoryFilter(category);
                });

            _logger.Info(string.Format("New ticket category filters: {0}", newCategoryFilters.Count()));

            foreach (var filter in newCategoryFilters)
            {
                _filterService.AddFilter(filter);
            }

            _unitOfWork.SaveChanges();
        }
    }
}
