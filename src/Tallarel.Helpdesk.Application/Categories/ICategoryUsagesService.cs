/*
 * Declares queries about where a category is used. It gives an overall CategoryUsage result, plus
 * separate lists of unclosed tickets, articles, automations and ticket assignments, each looked up
 * by category Guid.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.TicketAssignments;

namespace Tallarel.Helpdesk.Application.Categories
{
    public interface ICategoryUsagesService
    {
        CategoryUsage CheckUsage(Guid categoryId);
        IEnumerable<Ticket> GetUnclosedTicketsWithCategoryUsage (Guid categoryId);
        IEnumerable<Article> GetArticlesWithCategoryUsage (Guid categoryId);
        IEnumerable<Automation> GetAutomationsWithCategoryUsage (Guid categoryId);
        IEnumerable<TicketAssignment> GetTicketAssignmentsWithCategoryUsage (Guid categoryId);
    }
}
