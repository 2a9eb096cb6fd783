/*
 * Per-ticket record of a closed ticket that the builders filter into rows. Assignee, CategoryId,
 * DepartmentId and ClosedDate are the keys that their FilterPredicate overrides match on.
 */
using System;
using Tallarel.Helpdesk.DomainModel.TicketEvents;
using Tallarel.Helpdesk.DomainModel.Users;

namespace Tallarel.Helpdesk.Reports.ClosedTicketsReport
{
	internal class ClosedTicket
	{
		#region Properties

		public User Assignee { get; set; }

		public Guid CategoryId { get; set; }

		public DateTime ClosedDate { get; set; }

		public DateTime CreationDate { get; set; }

		/// <summary>
		/// Null when the ticket has no department. Such tickets match no department row and are
		/// gathered into the department builder's unassigned item.
		/// </summary>
		public int? DepartmentId { get; set; }

		public Guid PriorityId { get; set; }

		public TicketEvent ReactionEvent { get; set; }

		public int RequesterComments { get; set; }

		public DateTime? StartDate { get; set; }

		public Guid TicketId { get; set; }

		public long WorkingTime { get; set; }

		#endregion
	}
}
