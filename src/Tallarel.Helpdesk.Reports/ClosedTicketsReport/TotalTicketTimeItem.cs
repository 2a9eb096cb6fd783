/*
 * Report cell with only a total, used for the ClosedTickets count.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	public class TotalTicketTimeItem : ITicketTimeItem
	{
		#region Properties

		[Required]
		public double? Total { get; set; }

		#endregion
	}
}
