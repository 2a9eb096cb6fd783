/*
 * One report row: an identifier plus a set of metric cells. All cells are created in the
 * constructor, so none is null after construction. ReactionTime and RequesterComments carry only
 * averages. The status-duration and working-time cells carry both an average and a total.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	public class ClosedTicketItem
	{
		#region Constructors

		public ClosedTicketItem()
		{
			// Total starts at 0 rather than null, so a row with no tickets reports a count of
			// zero. The other cells keep null values until filled.
			ClosedTickets = new TotalTicketTimeItem() { Total = 0 };
			ReactionTime = new AverageTicketTimeItem();
			OpenTicketsTime = new TicketTimeItem();
			WaitingTicketsTime = new TicketTimeItem();
			SuspendedTicketsTime = new TicketTimeItem();
			InApprovalTicketsTime = new TicketTimeItem();
			SolvedTicketsTime = new TicketTimeItem();
			TotalTicketsTime = new TicketTimeItem();
			TicketsWorkingTime = new TicketTimeItem();
			RequesterComments = new AverageTicketTimeItem();
		}

		#endregion

		#region Properties

		[Required]
		public ITicketTimeItem ClosedTickets { get; set; }

		[Required]
		public object Identifier { get; set; }

		[Required]
		public ITicketTimeItem OpenTicketsTime { get; set; }

		[Required]
		public ITicketTimeItem ReactionTime { get; set; }

		[Required]
		public ITicketTimeItem RequesterComments { get; set; }

		[Required]
		public ITicketTimeItem TicketsWorkingTime { get; set; }

		[Required]
		public ITicketTimeItem TotalTicketsTime { get; set; }

		[Required]
		public ITicketTimeItem WaitingTicketsTime { get; set; }

		[Required]
		public ITicketTimeItem InApprovalTicketsTime { get; set; }

		[Required]
		public ITicketTimeItem SuspendedTicketsTime { get; set; }

		[Required]
		public ITicketTimeItem SolvedTicketsTime { get; set; }

		#endregion
	}
}
