/*
 * Assignee-change email for Input.Watcher, with the same stamp shape as the merging watcher
 * template: an outgoing TicketEmailStamp built on each read from the assignee-change event, the
 * watcher and MessageId, with the sender left null.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;

public class TicketAssigneeChangedWatcherTemplate : ATicketTemplate<TicketAssigneeChangedTemplateData>
{
    public TicketAssigneeChangedWatcherTemplate(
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
