/*
 * Sends the assignee-change email to Input.Watcher. Its stamp is always a new outgoing
 * TicketEmailStamp on Input.TicketAssigneeChangedEvent, with the watcher as recipient, a null
 * sender and MessageId; unlike TicketTemplate, no null check on the event selects a base stamp.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;

public class TicketAssigneeChangedByMergingWatcherTemplate : ATicketTemplate<TicketAssigneeChangedTemplateData>
{
    public TicketAssigneeChangedByMergingWatcherTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override EmailStamp EmailStamp => new TicketEmailStamp(
        EmailStampDirection.Outgoing,
        from: null,
        to: Receiver,
        messageId: MessageId,
        ticketEvent: Input.TicketAssigneeChangedEvent
    );

    protected override User Receiver => Input.Watcher;
}
