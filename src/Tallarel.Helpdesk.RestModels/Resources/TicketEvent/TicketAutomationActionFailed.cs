/*
 * Event for one failed automation action, naming the action, its type, the automation, and whether
 * that automation was removed.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketAutomationActionFailed : TicketEvent
    {
        public string ActionId { get; set; }
        public string AutomationId { get; set; }
        public string AutomationName { get; set; }
        public bool AutomationRemoved { get; set; }
        public string ActionType { get; set; }
    }
}
