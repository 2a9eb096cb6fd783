/*
 * Finds where a priority is still referenced: in tickets that match a priority and status filter,
 * and in automations whose conditions or actions point at it. CheckUsage runs the two repository
 * queries one after the other and wraps both results in a PriorityUsage. Each query builds its own
 * filters for the given id and orders its results by creation date. The queries are independent
 * and share nothing but the injected repositories.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.Automations;
using Tallarel.Helpdesk.DomainCore.Repository;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;
using Tallarel.Helpdesk.Tickets;
using Tallarel.Helpdesk.Tickets.Filters.TicketFilters;
using Tallarel.Helpdesk.Tickets.Ordering.TicketsOrdering;
using Tallarel.Helpdesk.Automations.Filters;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Actions;
using Tallarel.Helpdesk.DomainModel.Automations.Tickets.Conditions;
using Tallarel.nVision.Web.DomainCore;

namespace Tallarel.Helpdesk.Application.Priorities
{
    /// <summary>
    /// Result of CheckUsage, holding the matching tickets and automations exactly as the
    /// repositories return them.
    /// </summary>
    public class PriorityUsage
    {
        public IEnumerable<Automation> Automations { get; set; }
        public IEnumerable<Ticket> UnclosedTickets { get; set; }
    }

    public class PriorityUsagesService : IPriorityUsagesService
    {
        private readonly IAutomationRepository _automationRepository;
        private readonly ITicketRepository _ticketRepository;

        public PriorityUsagesService(ITicketRepository ticketRepository, IAutomationRepository automationRepository)
        {
            _ticketRepository = ticketRepository;
            _automationRepository = automationRepository;
        }

        /// <summary>
        /// The tickets query runs before the automations query; neither result is checked or
        /// changed here.
        /// </summary>
        public PriorityUsage CheckUsage(Guid priorityId)
        {
            return new PriorityUsage()
            {
                UnclosedTickets = GetUnclosedTicketsWithPriorityUsage(priorityId),
                Automations = GetAutomationsWithPriorityUsage(priorityId),
            };
        }

        public IEnumerable<Ticket> GetUnclosedTicketsWithPriorityUsage(Guid priorityId)
        {
            // The priority filter gets a one-element array holding only this id, and the status
            // filter gets Closed with a false flag; both filters go to the repository together.
            var filters = new IFilter<Ticket>[] { new PriorityFilter(new[] {priorityId}), new StatusFilter(new[] {TicketStatus.Closed}, false) };
            // This CreationDateOrder comes from the ticket ordering namespace imported above.
            var ticketsOrder = new CreationDateOrder(true);
            return _ticketRepository.Get(filters, ticketsOrder);
        }

        private IEnumerable<Automation> GetAutomationsWithPriorityUsage(Guid priorityId)
        {
            // A single custom filter matches an automation when any condition is a
            // PriorityCondition or PriorityChangedCondition whose Argument has this Id, or when
            // any action is a SetTicketPriorityAction whose Priority has this Id. Because && binds
            // tighter than ||, each type check pairs only with its own null and Id checks. The
            // null checks keep unset arguments from throwing on .Id; for example, an automation
            // whose only reference is a SetTicketPriorityAction with a null Priority is not
            // matched.
            var filters = new AutomationCustomFilter[] {
                new AutomationCustomFilter(automation =>
                    automation.Conditions.Any(c =>
                        c is PriorityCondition && (c as PriorityCondition).Argument != null &&
                        (c as PriorityCondition).Argument.Id == priorityId
                        || c is PriorityChangedCondition && (c as PriorityChangedCondition).Argument != null &&
                        (c as PriorityChangedCondition).Argument.Id == priorityId
                    )
                    || automation.Actions.Any(action =>
                        action is SetTicketPriorityAction && (action as SetTicketPriorityAction).Priority != null &&
                        (action as SetTicketPriorityAction).Priority.Id == priorityId)),
            };
            // Fully qualified because the unqualified CreationDateOrder name already refers to the
            // ticket ordering type through the using directives.
            var automationsOrdering = new Tallarel.Helpdesk.Automations.Ordering.CreationDateOrder(true);
            return _automationRepository.Get(filters, automationsOrdering);
        }
    }
}
