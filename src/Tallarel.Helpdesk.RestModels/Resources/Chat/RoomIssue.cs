using Tallarel.Helpdesk.DomainModel.Tickets;
using System;
using System.ComponentModel.DataAnnotations;

namespace Tallarel.Helpdesk.RestModels.Resources.Chat
{
	public class RoomIssue
	{
		[Required]
		public int IssueDisplayId { get; set; }
		[Required]
		public DateTime CreationDate { get; set; }
		public DateTime? ResolveDate { get; set; }
	}
	
	/// <summary>
	/// Maps a ticket to the issue summary shown inside a chat room.
	/// </summary>
	public static class RoomIssueExtensions
	{
		/// <summary>
		/// New tickets never report a resolve date. Solved or closed tickets without
		/// FinishDate fall back to LastUpdateDate, so they always show one. Any other status passes
		/// FinishDate through, which may be null.
		/// </summary>
		public static DateTime? ToRoomIssueResolveDate(this Tallarel.Helpdesk.DomainModel.Tickets.Ticket ticket)
		{
			switch (ticket.Status)
			{
				case TicketStatus.New:
					return null;
				case TicketStatus.Solved:
				case TicketStatus.Closed:
					return ticket.FinishDate ?? ticket.LastUpdateDate;
				default:
					return ticket.FinishDate;
			}
		}
		
		public static RoomIssue ToRoomIssue(this Tallarel.Helpdesk.DomainModel.Tickets.Ticket ticket)
		{
			return new RoomIssue()
			{
				IssueDisplayId = ticket.DisplayId,
				CreationDate = ticket.CreationDate,
				ResolveDate = ticket.ToRoomIssueResolveDate()
			};
		}
	}
}
