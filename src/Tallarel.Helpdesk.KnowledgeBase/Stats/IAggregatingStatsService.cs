/*
 * Contract returning one combined statistics model for filtered articles.
 */
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.KnowledgeBase.Stats
{
	public interface IAggregatingStatsService
	{
		AggregatetStatsModel Get(params IFilter<Article>[] filters);
	}
}
