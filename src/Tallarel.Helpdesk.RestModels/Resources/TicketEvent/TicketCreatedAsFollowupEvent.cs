/*
 * Creation event that also references the earlier ticket by id, display id, subject and removed
 * flag.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketCreatedAsFollowupEvent: TicketCreatedEvent
	{
		public string PreviousTicketId { get; set; }
		public int PreviousTicketDisplayId { get; set; }
		public string PreviousTicketSubject { get; set; }
		public bool PreviousTicketRemoved { get; set; }
    }
}
