/*
 * Builds the combined statistics by passing the same filters to the per-status and per-category
 * services and taking the total from the repository.
 */
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase.Stats.ByCategoryStats;
using Tallarel.Helpdesk.KnowledgeBase.Stats.ByStatusStats;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase.Stats
{
    public class AggregatingStatsService: IAggregatingStatsService
    {
        private readonly IArticleRepository _articleRepository;
        private readonly IByCategoryStatsService _byCategoryStatService;
        private readonly IByStatusStatsService _byStatusStatService;

        public AggregatingStatsService(
            IByCategoryStatsService byCategoryStatService,
            IByStatusStatsService byStatusStatService,
            IArticleRepository articleRepository)
        {
            _byCategoryStatService = byCategoryStatService;
            _byStatusStatService = byStatusStatService;
            _articleRepository = articleRepository;
        }


        /// <summary>
        /// Total is the count of every non-deleted article from GetAll, which takes no filters,
        /// while the two breakdowns use the supplied filters. Each of the three parts runs its own
        /// query.
        /// </summary>
        public AggregatetStatsModel Get(params IFilter<Article>[] filters)
        {
            return new AggregatetStatsModel
            {
                ByStatus = _byStatusStatService.Get(filters),
                ByCategory = _byCategoryStatService.Get(filters),
                Total = _articleRepository.GetAll().Count()
            };
        }
    }
}
