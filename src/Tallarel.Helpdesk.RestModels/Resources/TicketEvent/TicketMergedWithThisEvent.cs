/*
 * Counterpart merge event that references the merged ticket by id, display id, subject and removed
 * flag.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketMergedWithThisEvent : TicketEvent
    {
        public string MergedTicketId { get; set; }
        public int MergedTicketDisplayId { get; set; }
        public string MergedTicketSubject { get; set; }
        public bool MergedTicketRemoved { get; set; }
    }
}
