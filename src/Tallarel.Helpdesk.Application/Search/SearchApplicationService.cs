/*
 * Builds SearchQuery objects for articles and tickets and runs them through the search context
 * with the caller's offset and limit. The current user's role decides the extra filters, which the
 * two filter helpers write, and which fields advanced article search may use. Advanced ticket
 * search can also match a comment phrase. It searches comments first, looks up their tickets by
 * id, and merges those tickets after the ordinary ticket results.
 */
using Tallarel.Core.Domain.Model.Users.Helpdesk;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Search;
using Tallarel.Helpdesk.Search.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using ArticleStatus = Tallarel.Helpdesk.DomainModel.Articles.ArticleStatus;

namespace Tallarel.Helpdesk.Application.Search
{
    /// <summary>
    /// Searches articles and tickets, narrowing results for the EndUser role to public articles, their
    /// own tickets and non-internal comments.
    /// </summary>
    public class SearchApplicationService : ISearchApplicationService
    {
        private readonly ICurrentUserContext _currentUserContext;
        private readonly ISearchContext _searchContext;

        public SearchApplicationService(ICurrentUserContext currentUserContext, ISearchContext searchContext)
        {
            _currentUserContext = currentUserContext;
            _searchContext = searchContext;
        }

        public IEnumerable<Article> SearchForArticles(string query, int offset, int limit)
        {
            // Basic article search matches title and content only; its filters hold nothing but
            // the role pin.
            var searchQuery = ArticleQuery(query, CreateSimpleArticleFilters(), article => article.Title,
                article => article.Content);

            return _searchContext.Search(searchQuery, offset, limit);
        }

        public IEnumerable<Article> AdvancedSearchForArticles(string query, IDictionary<string, string> filters,
            int offset, int limit)
        {
            // Advanced article search adds the category to the searched fields.
            var fields = new List<System.Linq.Expressions.Expression<Func<Article, object>>>
            {
                article => article.Title, article => article.Content, article => article.CategoryId
            };

            // Only roles other than EndUser may search by article status; users are pinned to public
            // articles by the filters anyway.
            if (_currentUserContext.CurrentUser.UserRoleHd != UserRoleHd.EndUser)
                fields.Add(article => article.Status);

            // The caller's filters dictionary is passed on and, for the EndUser role, has its
            // status entry overwritten in place.
            var searchQuery = ArticleQuery(query, CreateSimpleArticleFilters(filters), fields.ToArray());

            return _searchContext.Search(searchQuery, offset, limit);
        }

        public IEnumerable<Ticket> SearchForTickets(string query, int offset, int limit)
        {
            // Basic ticket search matches subject, display id and description with only the role
            // filter applied.
            var searchQuery = TicketQuery(query, CreateSimpleTicketFilters(), ticket => ticket.Subject,
                ticket => ticket.DisplayId,
                ticket => ticket.Description);

            return _searchContext.Search(searchQuery, offset, limit);
        }

        public IEnumerable<Ticket> AdvancedSearchForTickets(string query, IDictionary<string, string> filters,
            int offset, int limit)
        {
            // The caller's dictionary is reused, so it also loses its "comment" key below and, for
            // the EndUser role, gains requesterId.
            filters = CreateSimpleTicketFilters(filters);
            string phrase = null;
            if (filters.ContainsKey("comment"))
            {
                phrase = filters["comment"];
                filters.Remove("comment");
                // Example: an agent sends query "*" with only {comment: "printer"}; once comment
                // is removed no filters remain, so the query is cleared. For an EndUser,
                // requesterId is still present, so "*" stays.
                var searchAll = query != null && query.Trim() == "*" && !filters.Any();
                if (searchAll)
                {
                    query = null;
                }
            }
            // Passing a literal null to the params parameter gives a null array, so TicketQuery
            // leaves Fields at its default here.
            var ticketsOnQuery = _searchContext.Search(TicketQuery(query, filters, null), offset, limit);
            // A blank or whitespace comment value is dropped without running a comment search.
            if (!string.IsNullOrWhiteSpace(phrase))
            {
                var ticketsWithComment = GetTicketsWithComment(phrase, offset, limit);
                // Union yields the ordinary results first, then comment matches. Distinct by Id
                // removes tickets that both searches return as separate objects. Take trims the
                // merged list back to limit. Example: with limit 10, 10 query hits and 4 new
                // comment hits, only the 10 query hits are returned.
                var combinedSet = ticketsOnQuery.Union(ticketsWithComment).Distinct(new TicketComparer());
                return combinedSet.Take(limit);
            }
            return ticketsOnQuery;
        }

        private SearchQuery<Ticket> GetQueryTicketsFor(IEnumerable<Guid> tickets)
        {
            // Example: ids a and b become _id:"a" OR _id:"b".
            var queryString = string.Join(" OR ", tickets.Select(t => $"_id:\"{t}\""));
            // The Filters reapply the requester restriction, so comment matches on other users'
            // tickets are dropped for the EndUser role.
            return new SearchQuery<Ticket>(queryString, true)
            {
                Filters = CreateSimpleTicketFilters(),
                ExactMatchFields = new System.Linq.Expressions.Expression<Func<Ticket, object>>[]
                {
                    ticket => ticket.RequesterId
                }
            };
        }

        /// <summary>
        /// Tickets are equal when their Ids match; the hash uses Id alone so it agrees with Equals.
        /// </summary>
        private class TicketComparer : IEqualityComparer<Ticket>
        {
            public bool Equals(Ticket x, Ticket y)
            {
                return x.Id == y.Id;
            }

            public int GetHashCode(Ticket obj)
            {
                return obj.Id.GetHashCode();
            }
        }

        /// <summary>
        /// Writes into the caller's dictionary when one is given; for the EndUser role any requesterId
        /// the caller supplied is overwritten with the current user's id.
        /// </summary>
        private IDictionary<string, string> CreateSimpleTicketFilters(IDictionary<string, string> filters = null)
        {
            // With no dictionary given, a fresh one is returned, which stays empty for roles other
            // than EndUser.
            filters = filters ?? new Dictionary<string, string>();
            if (_currentUserContext.CurrentUser.UserRoleHd == UserRoleHd.EndUser)
                filters["requesterId"] = _currentUserContext.CurrentUser.Id.ToString();
            return filters;
        }

        /// <summary>
        /// For the EndUser role any status the caller supplied is overwritten with Published.
        /// </summary>
        private IDictionary<string, string> CreateSimpleArticleFilters(IDictionary<string, string> filters = null)
        {
            // Same pattern as the ticket filters, but the pinned key is the article status.
            filters = filters ?? new Dictionary<string, string>();
            if (_currentUserContext.CurrentUser.UserRoleHd == UserRoleHd.EndUser)
                filters["status"] = ArticleStatus.Published.ToString();
            return filters;
        }

        private IEnumerable<Ticket> GetTicketsWithComment(string phrase, int offset, int limit)
        {
            // Roles other than EndUser get no comment filter, so internal comments can match for
            // them.
            var commentFilters = new Dictionary<string, string>();

            if (_currentUserContext.CurrentUser.UserRoleHd == UserRoleHd.EndUser)
            {
                commentFilters["isInternal"] = "false";
            }
            // The phrase is searched only against comment content; IsInternal is listed as an
            // exact-match field for the "false" filter.
            var ticketsCommentsQuery = new SearchQuery<TicketComment>(phrase, false)
            {
                Fields = new System.Linq.Expressions.Expression<Func<TicketComment, object>>[]
                {
                    comment => comment.Content
                },
                Filters = commentFilters,
                ExactMatchFields = new System.Linq.Expressions.Expression<Func<TicketComment, object>>[]
                {
                    comment => comment.IsInternal
                }
            };
            // Comments are paged with the caller's offset and limit before their ticket ids are
            // collected.
            var ticketsCommentsSearch = _searchContext.Search(ticketsCommentsQuery, offset, limit);
            // The offset and limit page the comment search; the ticket lookup reads the matched ids
            // from the start, so paging steps through comments rather than through distinct tickets.
            return _searchContext.Search(GetQueryTicketsFor(ticketsCommentsSearch.Select(tc => tc.TicketId).Distinct()), 0, limit);
        }

        private static SearchQuery<Ticket> TicketQuery(string query, IDictionary<string, string> filters = null,
            params System.Linq.Expressions.Expression<Func<Ticket, object>>[] fields)
        {
            // Every ticket query shares this exact-match list; only filters and searched fields
            // vary per caller.
            var searchQuery = new SearchQuery<Ticket>(query, false)
            {
                ExactMatchFields = new System.Linq.Expressions.Expression<Func<Ticket, object>>[]
                {
                    ticket => ticket.Status,
                    ticket => ticket.Id,
                    ticket => ticket.PriorityId,
                    ticket => ticket.CategoryId,
                    ticket => ticket.RequesterId,
                    ticket => ticket.AssigneeId,
                    ticket => ticket.RelatedDeviceId
                }
            };

            // A null argument keeps whatever default SearchQuery holds instead of overwriting it.
            if (filters != null)
                searchQuery.Filters = filters;

            // Null here comes from AdvancedSearchForTickets, which wants no field list.
            if (fields != null)
                searchQuery.Fields = fields;

            return searchQuery;
        }

        private static SearchQuery<Article> ArticleQuery(string query, IDictionary<string, string> filters = null,
            params System.Linq.Expressions.Expression<Func<Article, object>>[] fields)
        {
            // Article counterpart of TicketQuery, with id, status and category as exact-match
            // fields.
            var searchQuery = new SearchQuery<Article>(query, false)
            {
                ExactMatchFields = new System.Linq.Expressions.Expression<Func<Article, object>>[]
                {
                    article => article.Id,
                    article => article.Status,
                    article => article.CategoryId
                }
            };

            // Null filters or fields again leave the SearchQuery defaults in place.
            if (filters != null)
                searchQuery.Filters = filters;

            if (fields != null)
                searchQuery.Fields = fields;

            return searchQuery;
        }
    }
}
