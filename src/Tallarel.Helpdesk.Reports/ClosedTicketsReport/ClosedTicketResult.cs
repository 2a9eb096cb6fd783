/*
 * Report result with the per-row Items and a separate Total list. Both lists are created in the
 * constructor and have no setter, so builders add to them rather than replace them.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	public class ClosedTicketResult : IReportResult
	{
		#region Constructors

		public ClosedTicketResult()
		{
			Items = new List<ClosedTicketItem>();
			Total = new List<ClosedTicketItem>();
		}

		#endregion

		#region Properties

		[Required]
		public List<ClosedTicketItem> Items { get; }
		[Required]
		public List<ClosedTicketItem> Total { get; }

		#endregion
	}
}
