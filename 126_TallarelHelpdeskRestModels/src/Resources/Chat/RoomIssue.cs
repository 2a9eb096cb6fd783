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
		/// Tickets not yet opened never report a resolve date. Resolved or closed tickets without
		/// FinishDate fall back to LastUpdateDate, so they always show one. Any other status passes
		/// FinishDate through, which may be null.
		/// </summary>
		public static DateTime? ToRoomIssueResolveDate(this Ticket ticket)
		{
			switch (ticket.Status)
			{
				case TicketStatus.SpamNotOpened:
				case TicketStatus.NewNotOpened:
					return null;
				case TicketStatus.Resolved:
				case TicketStatus.Closed:
					return ticket.FinishDate ?? ticket.LastUpdateDate;
				default:
					return ticket.FinishDate;
			}
		}
		
		public static RoomIssue ToRoomIssue(this Ticket ticket)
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
