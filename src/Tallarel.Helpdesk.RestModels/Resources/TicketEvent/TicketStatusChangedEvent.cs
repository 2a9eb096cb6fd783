/*
 * Status change event holding the old and new status strings.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketStatusChangedEvent : TicketEvent
	{
		public string NewStatus { get; set; }
		public string OldStatus { get; set; }
    }
}
