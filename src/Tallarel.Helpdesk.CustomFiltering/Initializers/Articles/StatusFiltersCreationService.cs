/*
 * Makes sure every ArticleStatus value has an article status filter. Initialize builds a candidate
 * filter for each enum value and drops those whose status already has a filter in the context. It
 * adds the rest through the filter service and saves once through the unit of work.
 */
using Tallarel.Core.Domain;
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.CustomFiltering.Filters;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.CustomFiltering.Filters.Articles;
using Tallarel.nVision.Web.DomainCore.Logging;

namespace Tallarel.Helpdesk.CustomFiltering.Initializers.Articles
{
    public class StatusFiltersCreationService : ICustomFilteringInitializer
    {
        private readonly ICustomFilteringContext _context;
        private readonly IFilterService _filterService;
        private readonly ILogger _logger;
        private readonly IUnitOfWork _unitOfWork;

        public StatusFiltersCreationService(ICustomFilteringContext context, IFilterService filterService, IUnitOfWork unitOfWork, ILoggerFactory loggerFactory)
        {
            _context = context;
            _filterService = filterService;
            _unitOfWork = unitOfWork;
            _logger = loggerFactory.Get();
        }

        public void Initialize()
        {
            // The Where clause enumerates the context's status filters again for each candidate.
            // Example: with filters for two of five statuses, three new filters are built and the
            // log reports 3.
            List<ArticleStatusFilter> requiredActionTypeFilters =
                ((IEnumerable<ArticleStatus>)Enum.GetValues(typeof(ArticleStatus)))
                .Select(x => new ArticleStatusFilter(x))
                .Where(sf => !_context.Filters.OfType<ArticleStatusFilter>().Select(f => f.ArticleStatus).Contains(sf.ArticleStatus))
                .ToList();
            _logger.Info($"New article status filters: {requiredActionTypeFilters.Count}");
            foreach (ArticleStatusFilter asc in requiredActionTypeFilters)
            {  
                _filterService.AddFilter(asc);
            }
            _unitOfWork.SaveChanges();
        }
    }
}
