/*
 * Holds the REST shape of an automation run: the automation plus the action events it produced,
 * split into failed and succeeded lists.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.RestModels.Resources.Automation;

namespace Tallarel.Helpdesk.RestModels.Resources.Tickets.TicketEvent
{
    public class TicketAutomationRunEventRest : TicketEventRest
    {
        public TicketAutomationRunEventRest() : base(TicketEventType.AutomationRun) { }

        [Required]
        public AutomationSimple Automation { get; set; }

        /// <summary>
        /// Both lists hold the base TicketEventRest type, so any event subclass can appear in them,
        /// and neither list is required.
        /// </summary>
        public List<TicketEventRest> FailedActionEvents { get; set; }

        public List<TicketEventRest> SucceededActionEvents { get; set; }
    }
}
