/*
 * Creation event that carries the subject of the ticket.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketCreatedEvent : TicketEvent
	{
		public string Subject { get; set; }
	}
}
