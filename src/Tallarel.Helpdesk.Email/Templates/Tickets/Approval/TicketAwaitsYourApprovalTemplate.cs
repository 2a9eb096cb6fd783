/*
 * Ticket template sent to Input.Receiver that derives from ATicketTemplate directly, so its stamp
 * is ATicketTemplate's own rather than TicketTemplate's event-based one.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class TicketAwaitsYourApprovalTemplate : ATicketTemplate<TicketTemplateData>
{
    public TicketAwaitsYourApprovalTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override User Receiver => Input.Receiver;
}
