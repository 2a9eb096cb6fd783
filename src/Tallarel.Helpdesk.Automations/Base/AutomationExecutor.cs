/*
 * Runs an automation's ordered actions against targets. The targets provider first narrows the
 * candidates to those the automation applies to. Each target is either the given ticket or a group
 * of events of the same type on the same ticket. Every action runs through the executor registered
 * for its type, and each outcome goes into one shared result list. A failure becomes a result
 * through actionFailed, or it propagates when actionFailed is null.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Objects;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Base
{
    internal class AutomationExecutor : IAutomationExecutor
    {
        private readonly BaseAllActionExecutors _allActionExecutors;
        private readonly IAutomationActionOrder _automationActionOrder;
        private readonly IAutomationTargetsProvider _automationTargetsProvider;

        public AutomationExecutor(BaseAllActionExecutors allActionExecutors,
            IAutomationTargetsProvider automationTargetsProvider,
            IAutomationActionOrder automationActionOrder)
        {
            _allActionExecutors = allActionExecutors;
            _automationTargetsProvider = automationTargetsProvider;
            _automationActionOrder = automationActionOrder;
        }

        /// <summary>
        /// The single ticket goes through the same target filtering as events do. If it is filtered
        /// out, no action runs, afterAutomationApplied is not called, and the returned list is
        /// empty.
        /// </summary>
        public IEnumerable<TResult> ApplyForTicket<TResult>(Ticket ticket,
            Automation automation,
            AutomationRun automationRun,
            Func<Exception, Ticket, AutomationAction, TResult> actionFailed,
            Action<Ticket, AutomationRun, IEnumerable<TResult>> afterAutomationApplied)
        {
            var results = new List<TResult>();
            var tickets = new List<Ticket>(new[] { ticket }.AsQueryable());
            foreach (var t in _automationTargetsProvider.GetFilteredTargets(automation, tickets.AsQueryable()))
            {
                foreach (var action in _automationActionOrder.OrderActions(automation))
                {
                    {
                        // A missing executor for the action type, or an executor with a different
                        // result type, also fails inside this try and is handled like any other
                        // action failure.
                        try
                        {
                            // Executors are keyed by the action's entity type, looking through an
                            // Entity Framework proxy of a stored action.
                            var result = _allActionExecutors.GetActionExecutor<Ticket, TResult>(ObjectContext.GetObjectType(action.GetType()))
                                .Execute(action, t);
                            results.Add(result);
                        }
                        catch (Exception ex)
                        {
                            // With actionFailed set, the failure becomes a result and the
                            // remaining actions still run. Without it, the exception escapes and
                            // skips the later actions and the callback.
                            if (actionFailed != null)
                            {
                                results.Add(actionFailed(ex, t, action));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                }

                if (afterAutomationApplied != null)
                    afterAutomationApplied(t, automationRun, results);
            }
           
            return results;
        }

        public IEnumerable<TResult> ApplyForTicketEvents<TResult>(IEnumerable<TicketEvent> ticketEvents,
            Automation automation,
            AutomationRun automationRun,
            Func<Exception, Ticket, AutomationAction, TResult> actionFailed,
            Action<Ticket, AutomationRun, IEnumerable<TResult>> afterAutomationApplied)
        {
            var results = new List<TResult>();
            // ToList runs the filtered query once, before the events are grouped.
            var targetTicketEvents = _automationTargetsProvider.GetFilteredTargets(
                automation,
                ticketEvents.AsQueryable()).ToList();

            // Actions run once per pair of type and ticket. For example, events A on ticket 1, A
            // on ticket 1, B on ticket 1 and A on ticket 2 form three groups, so ticket 1 is acted
            // on twice. Every event needs a non-null Ticket.
            var groups = targetTicketEvents.GroupBy(e => new {e.Type, TicketId = e.Ticket.Id});
            foreach (var group in groups)
            {
                // All events in a group share the ticket id, so the first event's Ticket stands
                // for the whole group.
                var ticket = group.First().Ticket;
                foreach (var action in _automationActionOrder.OrderActions(automation))
                {
                    {
                        try
                        {
                            var result = _allActionExecutors.GetActionExecutor<Ticket, TResult>(ObjectContext.GetObjectType(action.GetType()))
                                .Execute(action, ticket);
                            results.Add(result);
                        }
                        catch (Exception ex)
                        {
                            if (actionFailed != null)
                            {
                                results.Add(actionFailed(ex, ticket, action));
                            }
                            else
                            {
                                throw;
                            }
                        }
                    }
                }
                // The callback receives the shared results list, which also holds the results of
                // earlier groups.
                if (afterAutomationApplied != null)
                    afterAutomationApplied(ticket, automationRun, results);
            }

            return results;
        }
    }
}
