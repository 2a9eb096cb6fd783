/*
 * Assignee-change email for Input.NewAssignee. EmailStamp is rebuilt on every read as an outgoing
 * TicketEmailStamp carrying the assignee-change event, the new assignee as recipient and
 * MessageId, so several reads yield separate stamp objects.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;

public class TicketAssigneeChangedNewAssigneeTemplate : ATicketTemplate<TicketAssigneeChangedTemplateData>
{
    public TicketAssigneeChangedNewAssigneeTemplate(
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

    protected override User Receiver => Input.NewAssignee;
}
