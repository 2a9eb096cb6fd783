/*
 * Issue event that opens an issue. It adds nothing to BaseIssueEvent and is the shared base of
 * IssueCreatedEvent and IssueReopenEvent, and the input IssueResolvedEvent expects.
 */
using System.Collections.Generic;
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
	public class BaseCreateIssueEvent : BaseIssueEvent
	{
		public BaseCreateIssueEvent(Room room, User sender, string content, ICollection<File> attachments, Ticket ticket)
			: base(room, sender, content, attachments, ticket)
		{
		}

		protected BaseCreateIssueEvent()
		{
		}
	}
}
