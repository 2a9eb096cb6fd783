/*
 * Counts articles per category id, applying every given filter except CategoryFilter. As a result,
 * the counts ignore the category selection but honour the other filters. The query is built on the
 * repository's unordered queryable and materialised by ToDictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase.Stats.ByCategoryStats
{
	public class ByCategoryStatsService: IByCategoryStatsService
	{
		private readonly IArticleRepository _articleRepository;

		public ByCategoryStatsService(IArticleRepository articleRepository)
		{
			_articleRepository = articleRepository;
		}

		public IDictionary<Guid,int> Get(params IFilter<Article>[] filters)
		{			
			// For example, filters {CategoryFilter(X), StatusFilter({Published})} give
			// published-article counts for X and for every other category. Categories with no
			// matching articles get no key.
			var byCategoryStats = _articleRepository
				.GetUnordered(filters.Where(f => !(f is CategoryFilter)).ToArray())
				.GroupBy(a => a.Category)				
				.Select(grouping => new { Id = grouping.Key, Count = grouping.Count() })
				.ToDictionary(g => g.Id.Id, g => g.Count);

			return byCategoryStats;
		}
	}
}
