/*
 * Event recording that an automation action failed on a ticket, optionally with its list of
 * errors.
 */
using System.Collections.Generic;
using System.Linq;
using Tallarel.Helpdesk.DomainModel.Automations;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.TicketEvents
{
    public class TicketAutomationActionFailed : TicketEvent
    {
        /// <summary>
        /// This overload leaves AutomationActionRunErrors null.
        /// </summary>
        public TicketAutomationActionFailed(Origin origin, Ticket ticket, AutomationAction action)
            : base(origin, ticket, TicketEventType.AutomationActionFailed, false)
        {
            Action = action;
        }
        public TicketAutomationActionFailed(Origin origin, Ticket ticket, AutomationAction action, IEnumerable<TicketAutomationActionError> errors)
            : base(origin, ticket, TicketEventType.AutomationActionFailed, false)
        {
            Action = action;
            // A null errors sequence also leaves the collection null; otherwise ToList stores a
            // copy, so later changes to the caller's sequence aren't seen.
            if (errors != null)
            {
                AutomationActionRunErrors = errors.ToList();
            }
        }
        protected TicketAutomationActionFailed() { }
        public virtual ICollection<TicketAutomationActionError> AutomationActionRunErrors
        {
            get;
            protected set;
        }
    }
}
