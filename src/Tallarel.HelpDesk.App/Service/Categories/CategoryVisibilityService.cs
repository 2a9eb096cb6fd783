/*
 * Decides whether a category is visible to a user, separately for tickets and for articles. A
 * missing or deleted category is hidden, and an unrestricted or default category is shown.
 * Otherwise the user must belong to at least one group on the category's allowed list.
 * IsVisibleOrHasTicket adds a fallback for categories of the user's own visible tickets. Group
 * arrays and ticket-category arrays are cached per user id in two dictionaries that nothing here
 * clears, so results stay fixed for the life of the instance.
 */
using System;
using System.Linq;
using Tallarel.HelpDesk.Domain.Interface.Categories;
using Tallarel.HelpDesk.Domain.Interface.Users;
using Tallarel.Helpdesk.Categories;
using Tallarel.Helpdesk.DomainModel;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.nVision.Web.DomainCore.Repository;
using System.Collections.Specialized;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.HelpDesk.App.Service.Categories
{
    public class CategoryVisibilityService : ICategoryVisibilityService
    {
        private readonly ILocalUserContext _localUserContext;
        private readonly ITicketContext _ticketContext;
        private readonly ICategoryRepositoryWithDeleted _categoryRepository;

        /// <summary>
        /// Keys are boxed ints; ListDictionary compares them with Equals, so lookups by the same id
        /// match.
        /// </summary>
        private ListDictionary _cacheGroups = new ListDictionary();
        private ListDictionary _cacheTicketCategories = new ListDictionary();

        public CategoryVisibilityService(
            ILocalUserContext localUserContext,
            ITicketContext ticketContext,
            ICategoryRepositoryWithDeleted categoryRepository)
        {
            _localUserContext = localUserContext;
            _ticketContext = ticketContext;
            _categoryRepository = categoryRepository;
        }

        public bool IsVisibleForTickets(Guid categoryId, int userId)
        {
            // GetWithDeleted can return deleted categories, which is why Deleted is checked
            // explicitly.
            var category = _categoryRepository.GetWithDeleted(categoryId);
            if (category == null || category.Deleted)
            {
                return false;
            }

            // Default wins over the restriction flag, so a restricted default category is still
            // shown.
            if (!category.RestrictedVisibilityForTickets || category.Default)
            {
                return true;
            }

            var userGroups = GetUserGroups(userId);
            if (!userGroups.Any())
            {
                return false;
            }

            var groupIds = category.TicketCategoryVisibleForGroups.Select(g => g.Id);
            // Example: user groups {3, 7} and allowed groups {7} give true; allowed groups {5}
            // give false.
            if (userGroups.Any(g => groupIds.Contains(g.Id)))
            {
                return true;
            }

            return false;
        }

        public bool IsVisibleForArticles(Guid categoryId, int userId)
        {
            var category = _categoryRepository.GetWithDeleted(categoryId);
            if (category == null || category.Deleted)
            {
                return false;
            }

            if (!category.RestrictedVisibilityForArticles || category.Default)
            {
                return true;
            }

            var userGroups = GetUserGroups(userId);
            if (!userGroups.Any())
            {
                return false;
            }

            // Same rule as tickets, but it checks the article-specific list of allowed groups.
            var groupIds = category.ArticleCategoryVisibleForGroups.Select(g => g.Id);
            if (userGroups.Any(g => groupIds.Contains(g.Id)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// This can return true for a deleted or restricted category when the user has a
        /// non-deleted ticket in it.
        /// </summary>
        public bool IsVisibleOrHasTicket(Guid categoryId, int userId)
        {
            if (IsVisibleForTickets(categoryId, userId))
            {
                return true;
            }

            return GetTicketCategories(userId).Contains(categoryId);
        }

        private UserGroup[] GetUserGroups(int userId)
        {
            if (_cacheGroups.Contains(userId))
            {
                return (UserGroup[]) _cacheGroups[userId];
            }

            // Resolves the user's AllGroups links to UserGroup rows by UserGroupId; an unknown
            // user id gives an empty array.
            var groups = _localUserContext.Users.Where(u => u.Id == userId)
                .SelectMany(u => u.AllGroups)
                .Join(_localUserContext.UserGroups, u => u.UserGroupId, g => g.Id, (u, g) => g)
                .ToArray();

            // Empty arrays are cached too, so a user with no groups is not queried again.
            _cacheGroups[userId] = groups;

            return groups;
        }

        private Guid[] GetTicketCategories(int userId)
        {
            if (_cacheTicketCategories.Contains(userId))
            {
                return (Guid[]) _cacheTicketCategories[userId];
            }

            var filter = new VisibleForEndUserTicketsFilter(userId);
            // Uses the end-user visibility filter expression for this user, skips deleted tickets,
            // and keeps each category id once.
            var categories = _ticketContext.Tickets
                .Where(filter.Filter)
                .Where(t => !t.Deleted)
                .Select(t => t.Category.Id)
                .Distinct()
                .ToArray();

            _cacheTicketCategories[userId] = categories;

            return categories;
        }
    }
}
