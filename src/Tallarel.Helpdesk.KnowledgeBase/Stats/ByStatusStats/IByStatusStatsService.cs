/*
 * Contract for counting articles per ArticleStatus under zero or more article filters.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.KnowledgeBase.Stats.ByStatusStats
{
	public interface IByStatusStatsService
	{
		IDictionary<ArticleStatus, int> Get(params IFilter<Article>[] filters);
	}
}
