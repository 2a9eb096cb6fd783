/*
 * Sends Input.OldAssignee the assignee-change email. The stamp is an outgoing TicketEmailStamp on
 * Input.TicketAssigneeChangedEvent, addressed to the old assignee, with MessageId and no sender,
 * so the same event can stamp mail to both old and new assignee through sibling templates.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;

public class TicketAssigneeChangedOldAssigneeTemplate : ATicketTemplate<TicketAssigneeChangedTemplateData>
{
    public TicketAssigneeChangedOldAssigneeTemplate(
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

    protected override User Receiver => Input.OldAssignee;
}
