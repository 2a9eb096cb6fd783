/*
 * Status change event with nullable old and new Ticket.TicketStatus values.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketStatusChangedEvent : TicketEvent
	{
		public Ticket.TicketStatus? NewStatus { get; set; }

		public Ticket.TicketStatus? OldStatus { get; set; }
	}
}
