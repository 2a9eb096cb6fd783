/*
 * Priority change event storing the old and new priority names as strings.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketPriorityChangedEvent : TicketEvent
    {
        public string NewPriorityName { get; set; }
        public string OldPriorityName { get; set; }
    }
}
