/*
 * Ticket email for the new assignee in TicketAssigneeChangedTemplateData. Each read of EmailStamp
 * builds a fresh outgoing TicketEmailStamp linking Input.TicketAssigneeChangedEvent, MessageId and
 * this receiver, with no sender; the event is passed even when null, since nothing falls back to
 * the base stamp.
 */
using Tallarel.Helpdesk.DomainModel.Email;
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.TicketAssigneeChanged;

public class TicketAssigneeChangedByMergingNewAssigneeTemplate : ATicketTemplate<TicketAssigneeChangedTemplateData>
{
    public TicketAssigneeChangedByMergingNewAssigneeTemplate(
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
