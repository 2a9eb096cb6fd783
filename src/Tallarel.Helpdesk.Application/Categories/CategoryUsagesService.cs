/*
 * Finds where a category is still referenced across tickets, articles, automations and ticket
 * assignments, each through its own repository query. CheckUsage gathers all four lists into one
 * result, and the single lookups can also be called on their own, as the removal check does.
 */
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.DomainModel.Articles;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.KnowledgeBase;
using Tallarel.Helpdesk.TicketAssignments;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.nVision.Web.DomainCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using Tallarel.Helpdesk.Automations.Ordering;
using Tallarel.Helpdesk.DomainCore.Repository;

namespace Tallarel.Helpdesk.Application.Categories
{
    public partial class CategoryUsagesService : ICategoryUsagesService
    {
        private readonly IArticleRepository _articleRepository;
        private readonly IAutomationRepository _automationRepository;
        private readonly ITicketAssignmentRepository _ticketAssignmentRepository;
        private readonly ITicketRepository _ticketRepository;

        public CategoryUsagesService(ITicketRepository ticketRepository,
                                     IArticleRepository articleRepository,
                                     IAutomationRepository automationRepository,
                                     ITicketAssignmentRepository ticketAssignmentRepository)
        {
            _ticketRepository = ticketRepository;
            _articleRepository = articleRepository;
            _automationRepository = automationRepository;
            _ticketAssignmentRepository = ticketAssignmentRepository;
        }

        /// <summary>
        /// Runs four separate queries for the same category id, one per kind of user.
        /// </summary>
        public CategoryUsage CheckUsage(Guid categoryId)
        {
            return new CategoryUsage
            {
                UnclosedTickets = GetUnclosedTicketsWithCategoryUsage(categoryId),
                Articles = GetArticlesWithCategoryUsage(categoryId),
                Automations = GetAutomationsWithCategoryUsage(categoryId),
                TicketAssignments = GetTicketAssignmentsWithCategoryUsage(categoryId)
            };
        }

        public IEnumerable<Automation> GetAutomationsWithCategoryUsage(Guid categoryId)
        {
            // An automation matches if any of its conditions of either category condition type has
            // this category as its argument, or if any action sets the ticket category to it. Null
            // arguments and null categories are checked before their Id, so they never match.
            // Matches are ordered through a creation date ordering.
            return _automationRepository.Get(new[]
                {
                    new AutomationCustomFilter(a =>
                        a.Conditions.Any(c =>
                            (c is CategoryCondition && (c as CategoryCondition).Argument != null &&
                             (c as CategoryCondition).Argument.Id == categoryId) ||
                            (c is CategoryChangedCondition && (c as CategoryChangedCondition).Argument != null &&
                             (c as CategoryChangedCondition).Argument.Id == categoryId))
                        || a.Actions.Any(action =>
                            action is SetTicketCategoryAction && (action as SetTicketCategoryAction).Category != null &&
                            (action as SetTicketCategoryAction).Category.Id == categoryId))
                },
                new CreationDateOrder(true));
        }

        /// <summary>
        /// Combines a filter on this single category id with a status filter built from the Closed
        /// status and a false flag; both go to the repository in one call.
        /// </summary>
        public IEnumerable<Ticket> GetUnclosedTicketsWithCategoryUsage(Guid categoryId)
        {
            return _ticketRepository.Get(new IFilter<Ticket>[]
                {
                    new CategoryFilter(new[] { categoryId }),
                    new StatusFilter(new[] { TicketStatus.Closed }, false)
                });
        }
    }
}
