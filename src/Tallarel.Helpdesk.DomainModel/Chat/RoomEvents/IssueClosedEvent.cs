/*
 * Room event recording that a sender closed a ticket's issue in a complaint room. It carries no
 * content or attachments.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
	public class IssueClosedEvent : RoomEvent
	{
		public IssueClosedEvent(ComplaintRoom room, User sender, Ticket ticket)
			: base(room)
		{
			Sender = sender;
			Ticket = ticket;
		}

		protected IssueClosedEvent()
		{
		}
	}
}
