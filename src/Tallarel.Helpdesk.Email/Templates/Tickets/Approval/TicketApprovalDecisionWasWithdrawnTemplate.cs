/*
 * Ticket template whose receiver is Input.Receiver; its stamp comes from TicketTemplate, which
 * ties it to Input.TicketEvent when one is set.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class TicketApprovalDecisionWasWithdrawnTemplate : TicketTemplate
{
    public TicketApprovalDecisionWasWithdrawnTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override User Receiver => Input.Receiver;
}
