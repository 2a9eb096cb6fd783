/*
 * Issue-opening message event whose constructor accepts only a ComplaintRoom. Otherwise it is the
 * same as BaseCreateIssueEvent.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
	public class IssueCreatedEvent : BaseCreateIssueEvent
	{
		public IssueCreatedEvent(ComplaintRoom room, User sender, string content, ICollection<File> attachments, Ticket ticket)
			: base(room, sender, content, attachments, ticket)
		{
		}

		protected IssueCreatedEvent()
		{
		}
	}
}
