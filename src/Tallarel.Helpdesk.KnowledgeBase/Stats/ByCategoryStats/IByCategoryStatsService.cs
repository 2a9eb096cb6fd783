/*
 * Contract for counting articles per category Guid under zero or more article filters.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.nVision.Web.DomainCore;
using Tallarel.Helpdesk.DomainModel.Articles;

namespace Tallarel.Helpdesk.KnowledgeBase.Stats.ByCategoryStats
{
	public interface IByCategoryStatsService
	{
		IDictionary<Guid, int> Get(params IFilter<Article>[] filters);
	}
}
