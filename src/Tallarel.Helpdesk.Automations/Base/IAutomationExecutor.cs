/*
 * Contract for applying an automation to one ticket or to a set of ticket events and collecting
 * the results of its actions.
 */
using System;
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.Base
{
    public interface IAutomationExecutor
    {
        /// <summary>
        /// In AutomationExecutor both callbacks may be null. A null actionFailed lets exceptions
        /// propagate, and a null afterAutomationApplied skips the per-target callback.
        /// </summary>
        IEnumerable<TResult> ApplyForTicket<TResult>(
            Ticket ticket, 
            Automation automation,
            AutomationRun automationRun,
            Func<Exception, Ticket, AutomationAction, TResult> actionFailed,
            Action<Ticket, AutomationRun, IEnumerable<TResult>> afterAutomationApplied);
        IEnumerable<TResult> ApplyForTicketEvents<TResult>(
            IEnumerable<TicketEvent> ticketEvents, 
            Automation automation, 
            AutomationRun automationRun,
            Func<Exception, Ticket, AutomationAction, TResult> actionFailed,
            Action<Ticket, AutomationRun, IEnumerable<TResult>> afterAutomationApplied);
    }
}
