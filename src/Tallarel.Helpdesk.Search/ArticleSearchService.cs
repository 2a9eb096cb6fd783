/*
 * Turns a free-text query or a structured filter model into a list of article filters, restricts
 * that list for end users, and returns one page of matching articles along with the total match
 * count. Both public search methods build an ArticleSearchSpecification and materialize its
 * filters. They then append the visibility filter for the current user and pass the list to
 * PrepareSearchResult, which queries the repository once for the count and once for the page.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.Application.Search;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Tallarel.HelpDesk.Domain;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Search
{
    public class ArticleSearchService : IArticleSearchService
    {
        private readonly IArticleRepository _articleRepository;
        private readonly IOriginContext _originContext;

        public ArticleSearchService(
            IArticleRepository articleRepository,
            IOriginContext originContext
        )
        {
            _articleRepository = articleRepository;
            _originContext = originContext;
        }

        public ISearchResult<Article> AdvancedSearchForArticles(
            ArticleSearchModel filters,
            int offset,
            int limit
        )
        {
            var specification = new ArticleSearchSpecification(filters);
            var filterList = specification.AsEnumerableFilters().ToList();

            // The visibility filter is added after the specification's filters, so an end user's
            // results are limited even when no search criteria were given.
            AddUserArticleVisibilityLimitations(filterList);

            return PrepareSearchResult(filterList, offset, limit);
        }

        public ISearchResult<Article> SearchForArticles(string query, int offset, int limit)
        {
            var specification = new ArticleSearchSpecification(query);
            var filterList = specification.AsEnumerableFilters().ToList();

            AddUserArticleVisibilityLimitations(filterList);

            return PrepareSearchResult(filterList, offset, limit);
        }

        /// <summary>
        /// Reads the current user from the origin context on every call. Only the EndUser role gets
        /// an EndUserFilter; every other role sees articles limited only by the search criteria.
        /// </summary>
        private void AddUserArticleVisibilityLimitations(IList<IFilter<Article>> filters)
        {
            var currentUser = _originContext.CurrentUser();

            // Apply EndUserFilter only if user role is User
            if (currentUser.UserRoleHd == UserRoleHd.EndUser)
                filters.Add(new EndUserFilter(currentUser));
        }

        private ISearchResult<Article> PrepareSearchResult(
            IList<IFilter<Article>> filters,
            int offset,
            int limit
        )
        {
            // With no filters at all, the repository is never queried, so an empty search by a
            // non-end-user returns zero items rather than every article. An end user always has at
            // least the EndUserFilter, so this branch never applies to them.
            if (filters.Any() == false)
            {
                return new SearchResult<Article>
                {
                    From = offset,
                    Limit = limit,
                    Total = 0,
                    Items = Enumerable.Empty<Article>(),
                };
            }

            var dataset = _articleRepository.Get(filters.Select(f => f.Filter));
            // The total is counted over the whole filtered set before paging, so it reports all
            // matches, not just the page size.
            var total = dataset.Count();
            var result = new List<Article>();

            // The paged query runs only when something matched. It sorts newest LastUpdateDate
            // first and eagerly loads LastUpdateUser. For example, offset 20, limit 10 and total
            // 35 return the 21st to 30th articles in that order.
            if (total > 0)
                result = dataset
                    .Include(t => t.LastUpdateUser)
                    .OrderByDescending(t => t.LastUpdateDate)
                    .Skip(offset)
                    .Take(limit)
                    .ToList();

            return new SearchResult<Article>
            {
                From = offset,
                Limit = limit,
                Total = total,
                Items = result,
            };
        }
    }
}
