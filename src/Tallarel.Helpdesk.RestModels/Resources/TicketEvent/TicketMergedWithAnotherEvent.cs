/*
 * Merge event referencing the other ticket by id, display id, subject and removed flag, plus the
 * id of a related status-change event.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketMergedWithAnotherEvent : TicketEvent
	{
		public string AnotherTicketId { get; set; }
		public int AnotherTicketDisplayId { get; set; }
		public string AnotherTicketSubject { get; set; }
		public bool AnotherTicketRemoved { get; set; }
		public string RelatedStatusChangeEventId { get; set; }
    }
}
