/*
 * Ticket email whose receiver is Input.Receiver; the stamp follows TicketTemplate and uses the
 * ticket event when TicketEvent is non-null.
 */
using Tallarel.Helpdesk.DomainModel.Users;
using Tallarel.Helpdesk.Email.TemplateProcessors;
using Tallarel.HelpDesk.Domain.Interface.Utils.Emails;

namespace Tallarel.Helpdesk.Email.Templates.Tickets.Approval;

public class YourDecisionWasWithdrawnTemplate : TicketTemplate
{
    public YourDecisionWasWithdrawnTemplate(
        IEmailDbContext emailDbContext,
        MessageIdGenerator messageIdGenerator
    ) : base(emailDbContext, messageIdGenerator)
    {
    }

    protected override User Receiver => Input.Receiver;
}
