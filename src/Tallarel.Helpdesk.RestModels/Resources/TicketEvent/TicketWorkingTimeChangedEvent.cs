/*
 * Working time change event holding the old and new values as integers.
 */
namespace Tallarel.Helpdesk.RestModels.Resources.TicketEvent
{
    public class TicketWorkingTimeChangedEvent: TicketEvent
	{
		public int NewWorkingTime { get; set; }
		public int OldWorkingTime { get; set; }
    }
}
