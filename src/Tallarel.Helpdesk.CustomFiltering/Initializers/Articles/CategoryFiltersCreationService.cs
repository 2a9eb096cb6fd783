/*
 * Gives each category from the repository an article category filter if it has none yet.
 * Initialize matches categories to the context's existing category filters by Id and builds a
 * filter for each category with no match. It then passes those filters to the filter service and
 * saves once through the unit of work, even when nothing was added.
 */
using Tallarel.Core.Domain;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.Helpdesk.Categories;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Articles
{
    public class CategoryFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICategoryRepository _categoryRepository;
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public CategoryFiltersCreationService(ICustomFilteringContext context, ICategoryRepository categoryRepository, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _categoryRepository = categoryRepository;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // GroupJoin pairs each category with the filters whose Category.Id equals its Id, and
            // an empty group means no filter covers it. Example: categories 1, 2 and 3 with a
            // filter only for 2 yield new filters for 1 and 3, and the log reports 2.
            List<ArticleCategoryFilter> requiredFilters = _categoryRepository.GetAll()
                .GroupJoin(_context.Filters.OfType<ArticleCategoryFilter>(), category => category.Id, filter => filter.Category.Id, (category, filters) => new {category, filters})
                .Where(joined => !joined.filters.Any())
                .Select(joined => joined.category)
                .ToList()
                .Select(category => new ArticleCategoryFilter(category)).ToList();
            _logger.Info($"New article category filters: {requiredFilters.Count}");
            foreach (ArticleCategoryFilter acf in requiredFilters)
            {
                _filterService.AddFilter(acf);
            }
            _unitOfWork.SaveChanges();
        }
    }
}
