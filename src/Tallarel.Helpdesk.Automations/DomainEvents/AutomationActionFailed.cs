/*
 * A domain event that identifies a failed automation action run and its target ticket by their ids
 * only.
 */
using System;
using Tallarel.HelpDesk.Domain.Model.EventBus;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.Automations.DomainEvents
{
    public class AutomationActionFailed : IDomainEvent
    {
        public AutomationActionFailed(AutomationActionRun automationActionRun, Ticket target)
        {
            // Both arguments must be non-null, and only their Id values are kept.
            TicketId = target.Id;
            AutomationActionRunId = automationActionRun.Id;
        }

        private AutomationActionFailed()
        {
        }

        public Guid AutomationActionRunId { get; private set; }

        public Guid TicketId { get; private set; }
    }
}
