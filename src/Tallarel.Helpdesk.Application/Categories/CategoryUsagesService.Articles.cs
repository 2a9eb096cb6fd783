/*
 * Lists the articles and the ticket assignments that refer to a category. Each method passes a
 * single filter to the matching repository.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;
using Tallarel.Helpdesk.KnowledgeBase.Filters;
using Tallarel.Helpdesk.TicketAssignments.Filters;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Application.Categories
{
    public partial class CategoryUsagesService
    {
        /// <summary>
        /// The knowledge-base CategoryFilter takes a collection of category ids. Here it holds only
        /// the given id, so only articles of that category are returned.
        /// </summary>
        public IEnumerable<Article> GetArticlesWithCategoryUsage(Guid categoryId)
        {
            return _articleRepository.Get(new IFilter<Article>[] { new CategoryFilter(new[] { categoryId }) });
        }

        /// <summary>
        /// Ticket assignments whose category condition names the category.
        /// </summary>
        public IEnumerable<TicketAssignment> GetTicketAssignmentsWithCategoryUsage(Guid categoryId)
        {
            return _ticketAssignmentRepository.Get(new IFilter<TicketAssignment>[] { new CategoryIdUsageFilter(categoryId) });
        }
    }
}
