/*
 * Requester change event storing the old and new requester full names.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketRequesterChangedEvent : TicketEvent
    {
        public string NewRequesterFullName { get; set; }
        public string OldRequesterFullName { get; set; }
    }
}
