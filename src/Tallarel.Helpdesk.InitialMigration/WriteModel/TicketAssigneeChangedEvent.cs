/*
 * Assignee change event holding the old and new assignee ids, both nullable, alongside their full
 * names.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketAssigneeChangedEvent : TicketEvent
	{
		public string NewAssigneeFullName { get; set; }

		public int? NewAssigneeId { get; set; }

		public string OldAssigneeFullName { get; set; }

		public int? OldAssigneeId { get; set; }
	}
}
