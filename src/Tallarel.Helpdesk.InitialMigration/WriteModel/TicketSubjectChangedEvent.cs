/*
 * Subject change event with the old and new subject text.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketSubjectChangedEvent : TicketEvent
	{
		public string NewSubject { get; set; }

		public string OldSubject { get; set; }
	}
}
