/*
 * Message event tied to a ticket: it passes room, sender, content and attachments to MessageEvent,
 * then sets Ticket.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
	public class BaseIssueEvent : MessageEvent
	{
		public BaseIssueEvent(Room room, User sender, string content, ICollection<File> attachments, Ticket ticket)
			: base(room, sender, content, attachments)
		{
			Ticket = ticket;
		}

		protected BaseIssueEvent()
		{
		}
	}
}
