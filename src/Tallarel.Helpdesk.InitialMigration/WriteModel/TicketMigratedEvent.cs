/*
 * Marker event type that adds no fields to TicketEvent.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketMigratedEvent : TicketEvent
	{
	}
}
