/*
 * Answers three yes-or-no visibility questions about a category for a given user id, covering
 * tickets and articles.
 */
using System;

namespace Tallarel.HelpDesk.Domain.Interface.Categories
{
    public interface ICategoryVisibilityService
    {
        bool IsVisibleForTickets(Guid categoryId, int userId);

        bool IsVisibleOrHasTicket(Guid categoryId, int userId);

        bool IsVisibleForArticles(Guid categoryId, int userId);
    }
}
