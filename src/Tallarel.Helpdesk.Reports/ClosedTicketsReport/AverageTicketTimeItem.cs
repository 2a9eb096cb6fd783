/*
 * Report cell that carries only an average, used for the reaction time and requester comments of a
 * row.
 */
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	public class AverageTicketTimeItem : ITicketTimeItem
	{
		#region Properties

		[Required]
		public double? Average { get; set; }

		#endregion
	}
}
