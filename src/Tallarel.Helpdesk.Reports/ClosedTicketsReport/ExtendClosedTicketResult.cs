/*
 * Extends the closed-ticket result with an Additionally list for rows outside the selected
 * elements. These are the unassigned items that the assignee and department builders append.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	public class ExtendClosedTicketResult : ClosedTicketResult
	{
		#region Properties

		[Required]
		public List<ClosedTicketItem> Additionally { get; }

		#endregion

		#region Constructors

		public ExtendClosedTicketResult()
		{
			Additionally = new List<ClosedTicketItem>();
		}

		#endregion
	}
}
