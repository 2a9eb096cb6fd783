/*
 * Report cell with both an average and a total, used for ticket status durations, total time and
 * working time.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	public class TicketTimeItem : ITicketTimeItem
	{
		#region Properties

		[Required]
		public double? Average { get; set; }

		[Required]
		public double? Total { get; set; }

		#endregion
	}
}
