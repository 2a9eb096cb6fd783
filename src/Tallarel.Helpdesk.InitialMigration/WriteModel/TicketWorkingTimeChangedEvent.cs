/*
 * Working time change event with nullable old and new integer values.
 */
namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class TicketWorkingTimeChangedEvent : TicketEvent
	{
		public int? NewWorkingTime { get; set; }

		public int? OldWorkingTime { get; set; }
	}
}
