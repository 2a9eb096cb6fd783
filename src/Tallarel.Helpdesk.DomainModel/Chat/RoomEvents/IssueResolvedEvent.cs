/*
 * Marks an opened issue as resolved. Room and ticket come from the opening event, the current user
 * is the sender, and there is no content or attachments.
 */
using Tallarel.Helpdesk.DomainModel.Files;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.DomainModel.Tickets;

namespace Tallarel.Helpdesk.DomainModel.Chat.RoomEvents
{
    public class IssueResolvedEvent : BaseIssueEvent
    {
        public IssueResolvedEvent(BaseCreateIssueEvent issueEvent, User currentUser)
            : base(issueEvent.Room, currentUser, null, new File[0], issueEvent.Ticket)
        {
            // Links back so the opening event's ResolvedBy points here. A later resolution of the
            // same event overwrites this link.
            issueEvent.ResolvedBy = this;
        }

        protected IssueResolvedEvent()
        {
        }
    }
}
