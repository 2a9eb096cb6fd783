/*
 * Agent view of a ticket: everything TicketForEndUser holds plus priority id, related device id,
 * an optional finish date and integer working time.
 */
using System;

namespace Tallarel.Helpdesk.RestModels.Resources
{
	public class TicketForAgent: TicketForEndUser
	{
		public string PriorityId { get; set; }
		public string RelatedDeviceId { get; set; }
		public DateTime? FinishDate { get; set; }
		public int WorkingTime { get; set; }
	}
}
