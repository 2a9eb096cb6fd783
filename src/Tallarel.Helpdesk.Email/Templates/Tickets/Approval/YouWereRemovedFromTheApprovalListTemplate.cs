/*
 * Targets Input.Receiver with a TicketTemplate email, whose stamp records Input.TicketEvent and
 * the receiver when the event is present.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class YouWereRemovedFromTheApprovalListTemplate : TicketTemplate
{
    public YouWereRemovedFromTheApprovalListTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override User Receiver => Input.Receiver;
}
