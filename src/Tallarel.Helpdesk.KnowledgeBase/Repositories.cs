/*
 * Declares the Entity Framework article set a context must expose. Also declares the article
 * repository contract, which combines generic add, read, filter, update and remove capabilities
 * keyed by Guid.
 */
using System;
using System.Data.Entity;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.nVision.Web.DomainCore.Repository;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.KnowledgeBase
{
	public interface IArticleContext
	{
		IDbSet<Article> Articles { get;}
	}

	#region Articles

	public interface IArticleRepository:
		IAddingRepository<Guid, Article>, 
		IReadingRepository<Guid, Article>,
		IReadingAllRepository<Guid, Article>,
		IFilteringRepository<Article>,
		IReadingWithFiltersRepository<Article>,
		IReadingWithFiltersAndOrderingRepository<Guid, Article>,
		IUpdatingRepository<Guid, Article, ArticleUpdater>,
		IRemovingRepository<Guid>
	{
	    /// <summary>
	    /// Looks up an article by its integer display id rather than by the Guid key.
	    /// </summary>
	    Article Get(int displayId);
	    /// <summary>
	    /// Applies the filters without ordering; ByCategoryStatsService uses this before grouping.
	    /// </summary>
	    IQueryable<Article> GetUnordered(params IFilter<Article>[] filters);
	}
	#endregion
}
