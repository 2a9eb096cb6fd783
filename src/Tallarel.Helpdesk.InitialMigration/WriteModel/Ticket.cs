/*
 * Ticket as written to the target model, with a Guid key and an integer DisplayId, category and
 * priority links, integer ids for creator and requester, an optional assignee, start, finish and
 * read dates, and working time.
 */
using System;

namespace Tallarel.Helpdesk.InitialMigration.WriteModel
{
	public class Ticket
	{
		/// <summary>
		/// Values run from New = 0 to Closed = 4 in declaration order, so inserting a member shifts
		/// the numbers of every member after it.
		/// </summary>
		public enum TicketStatus
		{
			New = 0,
			Open,
			WaitingForResponse,
			Suspended,
			Closed
		}

		public int? AssigneeId { get; set; }

		public Guid CategoryId { get; set; }

		public DateTime CreationDate { get; set; }

		public int CreatorUserId { get; set; }

		public string Description { get; set; }

		public int DisplayId { get; set; }

		public DateTime? FinishDate { get; set; }

		public Guid Id { get; set; }

		public DateTime? LastReadByAssignee { get; set; }

		public DateTime? LastReadByRequester { get; set; }

		public DateTime LastUpdateDate { get; set; }

		public DateTime LastUpdateDateForEndUser { get; set; }

		public Guid PriorityId { get; set; }

		public string RelatedDeviceId { get; set; }

		public int RequesterId { get; set; }

		public DateTime? StartDate { get; set; }

		public TicketStatus Status { get; set; }

		public string Subject { get; set; }

		public int WorkingTime { get; set; }
	}
}
