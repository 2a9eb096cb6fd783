/*
 * Counts non-deleted articles per status under the given filters, removing any status filter first
 * so that every status is counted.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase.Stats.ByStatusStats
{
    public class ByStatusStatsService : IByStatusStatsService
    {
        private readonly IArticleRepository _articleRepository;

        public ByStatusStatsService(IArticleRepository articleRepository)
        {
            _articleRepository = articleRepository;
        }

        public IDictionary<ArticleStatus, int> Get(params IFilter<Article>[] filters)
        {
            // For example, filters for category C and status Published give counts for all
            // statuses in category C. Statuses with no matching article are absent from the
            // dictionary rather than zero.
            var filtersExceptTypes = filters.Where(f => f is StatusFilter == false).ToArray();
            return _articleRepository.GetUnordered(filtersExceptTypes)
                .GroupBy(a => a.Status)
                .Select(grouping => new {grouping.Key, Count = grouping.Count()})
                .ToDictionary(g => g.Key, g => g.Count);
        }
    }
}
