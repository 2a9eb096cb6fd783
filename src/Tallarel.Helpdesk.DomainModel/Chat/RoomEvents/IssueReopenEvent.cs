/*
 * Reopens an issue by copying room and ticket from an earlier opening event. The current user is
 * the sender, with no content and an empty attachment array, so HasAttachments ends up false.
 */
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
	public class IssueReopenEvent : BaseCreateIssueEvent
	{
		public IssueReopenEvent(BaseCreateIssueEvent issueEvent, User currentUser)
			: base(issueEvent.Room, currentUser, null, new File[0], issueEvent.Ticket)
		{
		}

		protected IssueReopenEvent()
		{
		}
	}
}
