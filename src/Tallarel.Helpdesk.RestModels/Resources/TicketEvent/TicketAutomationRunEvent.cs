/*
 * Automation run event that names the automation and whether it was removed, and splits the ids of
 * other event records into succeeded and failed lists.
 */
using System.Collections.Generic;

namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketAutomationRunEvent : TicketEvent
    {
        public string AutomationId { get; set; }
        public string AutomationName { get; set; }
        public bool AutomationRemoved { get; set; }
        public List<string> SucceededActionEventIds { get; set; }
        public List<string> FailedActionEventIds { get; set; }
    }
}
